/*
 * Holds the data objects of a parameter table, with Param carrying the conversion between raw
 * integer values and the text shown to a user. A Function owns a list of Params, and a Param may
 * own a list of Mselect choices; when that list has entries the parameter acts as an enumeration
 * and values map to and from choice text by index. Otherwise the hex code picks a number format
 * and ratio scales the raw value. getRatioValue writes its result into select, which getShowValue,
 * getDiff and the bool overload of getIntValue later read, so it has to run before them.
 */
using System;
using System.Collections.Generic;

namespace QuaraVo
{
    //故障控制
    public class FaultHeader
    {
        private Name name;
        public Name Name
        {
            get { return name; }
            set { name = value; }
        }
        private Code code;
        public Code Code
        {
            get { return code; }
            set { code = value; }
        }
    }
    //名称表达
    public class Name
    {
        private string _width;
        public string width
        {
            get { return _width; }
            set { _width = value; }
        }
        private string _text;
        public string text
        {
            get { return _text; }
            set { _text = value; }
        }
    }
    //编码表达
    public class Code 
    {
        private string _first;
        public string first
        {
            get { return _first; }
            set { _first = value; }
        }
        private string _text;

        public string text
        {
            get { return _text; }
            set { _text = value; }
        }
    }
    //输入输出
    public class InOutput
    {
        private string input;

        public string Input
        {
            get { return input; }
            set { input = value; }
        }
        private string output;

        public string Output
        {
            get { return output; }
            set { output = value; }
        }
    }
    //监控参数
    public class Mproperty
    {
        private string setColName;
        public string SetColumnName
        {
            get { return setColName; }
            set { setColName = value; }
        }
        private string setColSize;
        public string SetColumnSize
        {
            get { return setColSize; }
            set { setColSize = value; }
        }
        private string micon;
        public string Micon
        {
            get { return micon; }
            set { micon = value; }
        }
        /// <summary>
        /// Index 0, 1 or 2 picks column names, column sizes or Micon, and the chosen text is split
        /// on commas with empty pieces dropped, so "a,,b" gives {"a","b"}. Any other index splits
        /// "" and returns an empty array, while a chosen property that is null throws
        /// NullReferenceException.
        /// </summary>
        public string[] getSubStrings(int index)
        {
            string str = "";
            switch (index)
            {
                case 0:str=SetColumnName; break;
                case 1: str = SetColumnSize; break;
                case 2: str = Micon; break;
            }
            return str.Split(new char[] { ','},StringSplitOptions.RemoveEmptyEntries);
           
        }
    }
    //功能函数
    public class Function
    {
        private int _index;
        public int index
        {
            get { return _index; }
            set { _index = value; }
        }
        private string _name;

        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        private int _read;

        public int read
        {
            get { return _read; }
            set { _read = value; }
        }

        /// <summary>
        /// Starts as an empty list, so parameters can be added to a new Function without further
        /// setup.
        /// </summary>
        public List<Param> Param = new List<Param>();

      
    }
    //参数类
    public class Param
    {
        private int _index;

        public int index
        {
            get { return _index; }
            set { _index = value; }
        }
        private string _name;

        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        private string _address;

        public string address
        {
            get { return _address; }
            set { _address = value; }
        }
        private decimal _ratio;

        public decimal ratio
        {
            get { return _ratio; }
            set { _ratio = value; }
        }
        private int _read;

        public int read
        {
            get { return _read; }
            set { _read = value; }
        }
        /// <summary>
        /// hex picks the number format used by getRatioValue, setRatioValue and getHex; each
        /// handles its own set of codes, e.g. 10 is parsed by setRatioValue and labeled by getHex
        /// but yields empty text from getRatioValue.
        /// </summary>
        private int _hex;

        public int hex
        {
            get { return _hex; }
            set { _hex = value; }
        }
        private string _unit;

        public string unit
        {
            get { return _unit; }
            set { _unit = value; }
        }
        /// <summary>
        /// select holds the current value as text: the raw choice index for enumerated parameters,
        /// otherwise the formatted display value, and getRatioValue overwrites it.
        /// </summary>
        private string _select;
        public string select
        {
            get { return _select; }
            set { _select = value; }
        }
        /// <summary>
        /// An empty list means Count is 0, which sends getRatioValue, getIntValue and getShowValue
        /// down their numeric paths instead of the choice lookup.
        /// </summary>
        public List<Mselect> Mselect = new List<Mselect>();
        private string _init;

        public string init
        {
            get { return _init; }
            set { _init = value; }
        }
        private string _min;

        public string min
        {
            get { return _min; }
            set { _min = value; }
        }
        private string _max;

        public string max
        {
            get { return _max; }
            set { _max = value; }
        }
        private string _run;

        public string run
        {
            get { return _run; }
            set { _run = value; }
        }
        private string _remark;

        public string remark
        {
            get { return _remark; }
            set { _remark = value; }
        }
        private string _image;

        public string image
        {
            get { return _image; }
            set { _image = value; }
        }
        private string _EEPROM;

        public string EEPROM
        {
            get { return _EEPROM; }
            set { _EEPROM = value; }
        }

       /// <summary>
       /// Maps the format code to a label; 1, 2 and 10 get their own text, while 0 and every
       /// unlisted code, such as 11, 12 or 14, keep the unsigned decimal label.
       /// </summary>
       public string getHex()
        {
            string content = "无符号10进制";
            switch (hex)
            {
                case 1: content = "2进制"; break;
                case 2: content = "16进制"; break;
                case 10: content = "有符号10进制"; break;
                case 0: break;
            }
           return content;
        }

       /// <summary>
       /// getMax and getMin return the stored strings as they are, with no parsing or scaling by
       /// ratio.
       /// </summary>
       public string getMax()
       {
           return max;
       }
       public string getMin()
       {
           return min;
       }

       /// <summary>
       /// Re-parses _select on each pass and returns the text of the first choice whose index
       /// matches, or "" when none does; a null or non-numeric _select makes int.Parse throw.
       /// </summary>
       public string getSelectName()
       {
           foreach (Mselect s in Mselect)
               if (s.index == int.Parse(_select))
                   return s.text;
           return"";
       }

       /// <summary>
       /// Returns false only when the trimmed select and init compare equal with string.CompareTo,
       /// and true otherwise; a null in either makes Trim throw.
       /// </summary>
       public bool getDiff()
       {
           if(_select.Trim().CompareTo(init.Trim())==0)
               return false;
           return true;
       }

       /// <summary>
       /// Turns a raw register value into display text. Enumerated parameters yield the text of the
       /// first choice whose index equals value, or "" if none does. Numeric ones are formatted by
       /// hex code, and any code with no case, such as 10, yields "".
       /// </summary>
       public string getRatioValue(int value)
       { string str="";
           //处理枚举参数
        if(Mselect.Count>0)
        {
            foreach (Mselect s in Mselect)
                if (s.index == value)
            { str = s.text; break; }
        }
        else //根据不同格式，结算真实值
        {
            switch (hex)
            {
                case 0:
                // Codes 0 and 12 scale and round to getBit's decimals: value 1234 with ratio 0.01
                // gives 12.34, and because 0.01 lies between 0.002 and 0.02 it is formatted with
                // "F2" as "12.34".
                case 12: str = (value * ratio).ToString(getBit());
                    break;
                // The scaled decimal is truncated to int and then, in the default unchecked
                // context, reinterpreted as uint, so value -3 with ratio 1 shows as 4294967293.
                case 14: str = ((uint)(int)(value * ratio)).ToString(); break;
                // Shows at least four uppercase hex digits without scaling, so 255 becomes "00FF".
                case 2: str = String.Format("{0:X4}", value); break;
                // Pads the binary form to eight digits and reverses it so the lowest bit comes
                // first: 5 gives "00000101", then "10100000". Values above 255 give more than
                // eight digits, and negatives give the 32-bit two's complement.
                case 1: str = Convert.ToString(value, 2).PadLeft(8, '0');
                    char[] arr = str.ToCharArray();
          Array.Reverse(arr);
          str = new string(arr);
                    break;
                // The cast keeps only the low 16 bits as a signed short, so 65535 becomes -1; with
                // ratio 0.1 that is -0.1, formatted with "F1" as "-0.1".
                case 11: str = ((short)(value) * ratio).ToString(getBit()); break;

            }
        }
        // Only non-empty results are stored back: the raw value for enumerations and the shown
        // text otherwise, so a failed lookup leaves the previous select in place.
        if (!string.IsNullOrEmpty(str))
        {
            if (Mselect.Count > 0)
                _select = value.ToString();
            else
                _select = str;
        }
        return str;
        }

        /// <summary>
        /// Chooses how many decimals to show from the size of ratio, using exclusive ranges: 0.1
        /// gives "F1", 0.001 gives "F3", and 1 or more keeps "F0".
        /// </summary>
        private string getBit()
        {
            string result = "F0";
            if (ratio > 0.02m && ratio < 0.2m)
                result = "F1";
            else if (ratio > 0.002m && ratio < 0.02m)
                result = "F2";
            else if(ratio> 0.0002m && ratio < 0.002m)
                result = "F3";
            else if (ratio > 0.00002m && ratio < 0.0002m)
                result = "F4";
            return result;
        }
        /// <summary>
        /// Uses the same thresholds as getBit but returns only the digit count as text, so changes
        /// to one set of ranges must be repeated in the other.
        /// </summary>
        public string getBitStr()
        {
            string result = "0";
            if (ratio > 0.02m && ratio < 0.2m)
                result = "1";
            else if (ratio > 0.002m && ratio < 0.02m)
                result = "2";
            else if(ratio> 0.0002m && ratio < 0.002m)
                result = "3";
            else if (ratio > 0.00002m && ratio < 0.0002m)
                result = "4";
            return result;
        }
       //实际值转原始值
        public decimal setRatioValue(string value)
        {
            // Parses display text back into a number without dividing by ratio; the decimal codes
            // (0, 10, 11, 12, 14 and 100) parse as decimal, 2 as hex, and any other code returns
            // 0.
            decimal res=0;
            switch (hex)
            {
               
                case 0:
                case 10:
                case 11:
                case 12:
                case 14:
                case 100: res = decimal.Parse(value); break;
                case 2: res = int.Parse(value, System.Globalization.NumberStyles.HexNumber); break;
                // Undoes the reversal done for display: "10100000" becomes "00000101", which
                // parses as 5.
                case 1: char[] bits = value.ToCharArray(); Array.Reverse(bits); //显示时低位在前
                    res = Convert.ToInt32(new string(bits),2); break;
                
            }
            return  res;
        }

       /// <summary>
       /// Enumerated text is first replaced by its choice index (trimmed match, text passed through
       /// if nothing matches). The result is parsed by setRatioValue, divided by ratio and rounded
       /// via "F0": "12.34" with hex 0 and ratio 0.01 gives 1234, and a ratio of 0 throws
       /// DivideByZeroException.
       /// </summary>
       public int getIntValue(string value)
        {
            if (Mselect.Count > 0)
            {
                foreach (Mselect s in Mselect)
                    if (s.text.Trim().CompareTo(value.Trim()) == 0)
                    { value = s.index.ToString(); break; }
            }
            decimal d = setRatioValue(value);
            return int.Parse((d/ratio).ToString("F0"));
        }
       /// <summary>
       /// With bRatio true, value is ignored and the stored select goes through setRatioValue; with
       /// false, value is parsed as plain decimal. Either way the result is divided by ratio and
       /// rounded to an int.
       /// </summary>
       public int getIntValue(bool bRatio,string value)
       {decimal d=0;
            if (bRatio)
                d = setRatioValue(select);
            else
                d = decimal.Parse(value);
           return int.Parse((d / ratio).ToString("F0"));
       }

       /// <summary>
       /// Returns select as it is, or for enumerated parameters the text of the first choice whose
       /// index equals select parsed as an int; a non-numeric select makes int.Parse throw.
       /// </summary>
       public string getShowValue()
       {
           string rt = select;
           if (Mselect.Count > 0)
           {
               foreach (Mselect s in Mselect)
                   if (s.index == int.Parse(select))
                   { rt = s.text; break; }
           }
           return rt;
       }
     

    }
    //元素类
    public class Mselect
    {
        /// <summary>
        /// One choice of an enumerated parameter, pairing the raw index matched against register
        /// values with the text shown for it.
        /// </summary>
        private int _index;

        public int index
        {
            get { return _index; }
            set { _index = value; }
        }
        private string _text;

        public string text
        {
            get { return _text; }
            set { _text = value; }
        }
    }
    //我的item类型
    public class MyItemView
    {
        /// <summary>
        /// Holds two Param references and an int Flag, all stored as given with no checks or logic.
        /// </summary>
        private Param param1;

        public Param Param1
        {
            get { return param1; }
            set { param1 = value; }
        }
        private Param param2;

        public Param Param2
        {
            get { return param2; }
            set { param2 = value; }
        }
        private int flag;

        public int Flag
        {
            get { return flag; }
            set { flag = value; }
        }
       
    }
}
