/*
 * Holds scope trigger settings and converts them to text and numbers. GetString joins the eight
 * settings with commas in a fixed order. GetValue parses TriggerValue as decimal or 0x-prefixed
 * hex, and GetDouble applies the Sign flag to that result.
 */
using System;

namespace QuaraVo
{
    public class TriggerParams
    {
        private int _TriggerType;

        public int TriggerType
        {
            get { return _TriggerType; }
            set { _TriggerType = value; }
        }

        /// <summary>
        /// Kept as text so that it can hold either a decimal number or a 0x-prefixed hex value.
        /// </summary>
        private string _TriggerValue;

        public string TriggerValue
        {
            get { return _TriggerValue; }
            set { _TriggerValue = value; }
        }

        private int _TriggerChannel;

        public int TriggerChannel
        {
            get { return _TriggerChannel; }
            set { _TriggerChannel = value; }
        }
        private int _TriggerCondition;

        public int TriggerCondition
        {
            get { return _TriggerCondition; }
            set { _TriggerCondition = value; }
        }


        private int _Myself;

        public int Myself
        {
            get { return _Myself; }
            set { _Myself = value; }
        }

        private int _Sign;
        /// <summary>
        /// 是否带符号 1 是 0不是
        /// </summary>
        public int Sign
        {
            get { return _Sign; }
            set { _Sign = value; }
        }

        private int _WaveSample;

        public int WaveSample
        {
            get { return _WaveSample; }
            set { _WaveSample = value; }
        }

        private int _BeatCheck = 0;
        /// <summary>
        /// 脉波检测 0 是上升 1是下降
        /// </summary>
        public int BeatCheck
        {
            get { return _BeatCheck; }
            set { _BeatCheck = value; }
        }


        /// <summary>
        /// 获取触发参数字符串
        /// </summary>
        /// <returns></returns>
        public string GetString()
        {
            // The field order here is TriggerType, TriggerChannel, TriggerCondition, TriggerValue,
            // Myself, Sign, WaveSample, BeatCheck, which differs from the declaration order; any
            // reader of this string must split it in the same order.
            return string.Format("{0},{1},{2},{3},{4},{5},{6},{7}",
                this.TriggerType,
                this.TriggerChannel,
                this.TriggerCondition,
                this.TriggerValue,
                this.Myself,
                this.Sign,
                this.WaveSample,
                this.BeatCheck);
        }

        /// <summary>
        /// 获取数值，不带符号位
        /// </summary>
        /// <returns></returns>
        public int GetValue()
        {
            string strValue = TriggerValue;
            // A null TriggerValue throws here; when 0x is present, the first two characters are
            // dropped, so the prefix is expected at the start.
            if (TriggerValue.Contains("0x"))
            {
                strValue = TriggerValue.Substring(2, TriggerValue.Length - 2);
                // The hex text is turned into decimal text so both paths end in the same
                // int.Parse; e.g. "0x1A" becomes "1A", then 26, then "26".
                strValue = int.Parse(strValue, System.Globalization.NumberStyles.HexNumber).ToString();
            }
            
            // Text that is not a number throws FormatException, and the Sign flag is not applied
            // here.
            int value = int.Parse(strValue);
           
            return value;
        }

        public double GetDouble()
        {

            int value = GetValue();
            // Only Sign equal to 1 negates; any other value keeps the number positive, e.g. "0x10"
            // with Sign 1 gives -16.0.
            if (this.Sign == 1)
            {
                value = -value;
            }

            // The int converts implicitly to double, so the result never has a fractional part.
            return value;
        }
    }
}
