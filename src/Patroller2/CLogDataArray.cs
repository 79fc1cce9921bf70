/*
 * Holds one log record, defaulting status to a CResourceHandler text, level and spread to zero,
 * time to now, serial to 99999999 and DMA to empty.
 */
using System;

namespace Patroller2
{
    public class CLogDataArray
    {
        public ulong Serial;
        public string DMA;
        public string LeakStatus;
        public Int32 Level;
        public Int32 Spread;
        public DateTime LogDateTime;

        public CLogDataArray()
        {
            LeakStatus = CResourceHandler.Instance.NameText("Gen_NoLk_Str");
            Level = 0;
            Spread = 0;
            LogDateTime = System.DateTime.Now;
            Serial = 99999999;
            DMA = "";
        }
    }
}
