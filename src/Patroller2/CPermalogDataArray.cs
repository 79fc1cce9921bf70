/*
 * Holds one deployment record; the constructor gives every field a value, using serial 99999999,
 * empty strings for the text fields and the current time as deployment time.
 */
using System;

namespace Patroller2
{
    public class CPermalogDataArray
    {
        public ulong Serial;
        public string LocationNumber;
        public string Address1;
        public string Address2;
        public string AdditionalInfo;
        public DateTime DeployedDateTime;
        public string DMA;

        public CPermalogDataArray()
        {
            Serial = 99999999;
            LocationNumber = "";
            Address1 = "";
            Address2 = "";
            AdditionalInfo = "";
            DeployedDateTime = System.DateTime.Now;
            DMA = "";
        }
    }
}
