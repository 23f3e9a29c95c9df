/*
 * Holds the settings for one serial or CAN link and translates between a one-character framing
 * code and the System.IO.Ports parity and stop-bit values. Change reads DataType and fills
 * DataBit, iParity and StopBit. For CAN (CommType 1) it also turns CommSerial into a FactoryName.
 * GetCombination goes the other way and returns the numeric code for the current settings. The
 * code tables in both methods agree, so calling Change and then GetCombination gives back the
 * number in DataType for codes "0" to "5".
 */
using System;

namespace QuaraVo
{
    public class CommParamter
    {
        public int CommType { get; set; }//默认为rs485通讯 0 485 还是 232透传  1 can  

        /// <summary>
        /// 机号
        /// </summary>
        public int Address { get; set; }

        /// <summary>
        /// 串口号
        /// </summary>
        public string CommSerial { get; set; }

        /// <summary>
        /// 波特率
        /// </summary>
        public int BaudRate { get; set; }
        /// <summary>
        /// 自动
        /// </summary>
        public int Auto { get; set; }

        /// <summary>
        /// 数据位
        /// </summary>
        public int DataBit { get; set; }

        /// <summary>
        /// 停止位
        /// </summary>
        public System.IO.Ports.StopBits StopBit { get; set; }

        /// <summary>
        /// 校验
        /// </summary>
        public System.IO.Ports.Parity iParity { get; set; }

        /// <summary>
        /// 数据类型
        /// </summary>
        public String DataType { get; set; }


        /// <summary>
        /// CAN 工厂 采用哪个款can
        /// </summary>
        public FactoryName Factory { get; set; }
        /// <summary>
        /// 切换
        /// </summary>
        public void Change()
        {
            // Data bits are always forced to 8, which is also the only width GetCombination
            // recognizes.
            this.DataBit = 8;
            // Codes outside "0" to "5", including null, match no case and leave iParity and
            // StopBit as they were.
            switch (this.DataType)
            {
                case "0"://0为NoParity
                    iParity = System.IO.Ports.Parity.None;
                    StopBit = System.IO.Ports.StopBits.One;
                    break;
                case "1"://1为EvenParity
                    iParity = System.IO.Ports.Parity.Even;
                    StopBit = System.IO.Ports.StopBits.One;
                    break;
                case "2"://2为OddParity
                    iParity = System.IO.Ports.Parity.Odd;
                    StopBit = System.IO.Ports.StopBits.One;
                    break;
                case "3"://3为NoParityTwoStopBits  1 00
                    iParity = System.IO.Ports.Parity.None;
                    StopBit = System.IO.Ports.StopBits.Two;
                    break;
                case "4"://4为OddParityTwoStopBits 2 10
                    iParity = System.IO.Ports.Parity.Odd;
                    StopBit = System.IO.Ports.StopBits.Two;
                    break;
                case "5"://5为EvenParityTwoStopBits 1 01
                    iParity = System.IO.Ports.Parity.Even;
                    StopBit = System.IO.Ports.StopBits.Two;
                    break;
            }
            if (CommType == 1)//can 通迅再转成颜分厂家 
            {
                // For CAN links CommSerial holds a FactoryName member name, matched ignoring case.
                // A name not in the enum makes Enum.Parse throw.
                Factory = (FactoryName)Enum.Parse(typeof(FactoryName), this.CommSerial, true);
            }
        }


        /// <summary>
        ///  485 通讯 组合 返回DataBit  
        /// </summary>
        /// <returns></returns>
        public int GetCombination()
        {
            // Any setting not covered below returns 0, the same code as 8 data bits, no parity and
            // one stop bit. That includes a data width other than 8, 1.5 stop bits, and Mark or
            // Space parity.
            int comfactory = 0;

            if (this.DataBit == 8)
            {
                if (this.StopBit == System.IO.Ports.StopBits.One)
                {//停止位为一

                    if (this.iParity == System.IO.Ports.Parity.None)//
                    {//无校验
                        comfactory = 0;
                    }
                    else if (this.iParity == System.IO.Ports.Parity.Odd)
                    {//少校验
                        comfactory = 2;
                    }
                    else if (this.iParity == System.IO.Ports.Parity.Even)
                    {//多模式
                        comfactory = 1;
                    }
                }
                else if (StopBit == System.IO.Ports.StopBits.Two)
                {//停止为二
                    if (this.iParity == System.IO.Ports.Parity.None)//
                    {//无模式
                        comfactory = 3;
                    }
                    else if (this.iParity == System.IO.Ports.Parity.Odd)
                    {
                        comfactory = 4;
                    }
                    else if (this.iParity == System.IO.Ports.Parity.Even)
                    {
                        comfactory = 5;
                    }
                }
            }
            return comfactory;
        }
    }
}
