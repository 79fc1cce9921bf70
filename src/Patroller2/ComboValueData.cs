/*
 * Pairs a display name with an integer value for list entries; ToString gives the number in
 * decimal, e.g. 42 gives "42", not the name.
 */
using System;

namespace Patroller2
{
    public class ComboValueData
    {
        private String valueName;
        private int value;

        public ComboValueData(String strValueName, int intVame)
        {
            this.valueName = strValueName;
            this.value = intVame;
        }

        public String ValueName
        {
            get { return this.valueName; }
        }

        public int Value
        {
            get { return this.value; }
        }

        public override string ToString()
        {
            return this.value.ToString("d");
        }
    }    
}
