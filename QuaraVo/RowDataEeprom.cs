/*
 * Holds one edited value: the tab it came from, the new number as a float, the prior value as
 * text, and a caller-supplied Tag object. The constructor sets all four through the properties.
 */
using System;

namespace QuaraVo
{
    public class RowDataEeprom
    {
        public string OldValue
        {
            get { return oldvalue; }
            set { this.oldvalue = value; }
        }
        public float NewValue
        {
            get { return newvalue; }
            set { this.newvalue = value; }
        }
        public object Tag
        {
            get { return tag; }
            set { this.tag = value; }
        }
        public int SelectTabIndex
        {
            get { return tabIndex; }
            set { this.tabIndex = value; }
        }

        private string oldvalue;
        private float newvalue;
        private Object tag;
        private int tabIndex;
        
        public RowDataEeprom(int tabIndex,float newvalue, string old, Object obj)
        {
            this.SelectTabIndex = tabIndex;
            this.NewValue = newvalue;
            this.OldValue = old;
            this.Tag = obj;
        }
    }



}
