/*
 * Static helpers for the device protocols. They provide checksums (a Modbus-style CRC-16, an
 * additive sum, XOR and a hex-string LRC), readers that build integers from byte arrays in
 * big-endian, little-endian or word-swapped order, and a hex formatter. getCheckCRC and CheckedCRC
 * run the same algorithm over different ranges. The first leaves out the last two bytes, so it can
 * check or fill a frame that already reserves its CRC slots. The second covers the whole array.
 * CmdRead and RS485CommandPkg call these helpers directly while framing.
 */
using System;

namespace QuaraVo
{
    public class ComFuncation
    {

        /// <summary>
        /// 验证CRC
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static byte[] getCheckCRC(byte[] data)
        {
            // An empty array throws. A one- or two-byte array runs no loop pass and yields the
            // start value, FF FF.
            if (data.Length == 0)
            {
                throw new Exception("CRC validation failed，note：The check array is empty。");
            }
            int crcCheck = 0xFFFF;
            int crcconst = 0xa001;
            int i;

            // Stopping two bytes short lets a complete frame be passed in, so its trailing CRC can
            // be compared or overwritten.
            for (i = 0; i < data.Length - 2; i++)
            {
                crcCheck = crcCheck ^ data[i];
                byte j = 0;
                while (j < 8) //
                {
                    // Reflected CRC-16 with polynomial 0xA001 and start value 0xFFFF, one bit per
                    // pass, least significant bit first. The low bit is tested before the shift;
                    // if it was set, the shifted value is XORed with the polynomial.
                    byte temp = (byte)(crcCheck & 0x0001);
                    crcCheck = (crcCheck >> 1);
                    if (temp == 1)
                        crcCheck = crcCheck ^ crcconst; //与字符串左移16位 异或
                    j++;
                }
            }
            byte[] result = new byte[2];
            // Returned low byte first, the order in which the frame carries it.
            result[0] = (byte)(crcCheck & 0x00FF); //低位 8位
            result[1] = (byte)(crcCheck >> 8);// 高位 8位 右移
            return result;
        }

        /// <summary>
        /// Takes a string of hex digit pairs and returns the two's complement of their byte sum as
        /// uppercase hex. The length must be even, or Substring throws on the last odd character.
        /// </summary>
        public string getLRC(string str)
        {

            int sum = 0;
            string sLRC = "";
            int length = str.Length;
            for (int i = 0; i < length; i = i + 2)
            {
                string data = str.Substring(i, 2);
                sum += System.Convert.ToInt32(data, 16);
            }
            if (sum >= 256)
                sum = sum % 256;
            // ~sum + 1 is negative for any nonzero sum, and hex formatting prints eight digits, so
            // only the last two are kept. "0103" sums to 4, -4 prints as FFFFFFFC, and the result
            // is "FC". A sum that is 0 modulo 256 yields the single character "0".
            sLRC = System.Convert.ToInt32((~sum + 1)).ToString("X");
            if (sLRC.Length > 2)
                sLRC = sLRC.Substring(sLRC.Length - 2, 2);
            return sLRC;
        }

        private byte[] toAsciiData(byte[] OriginalArray)
        {

            return new byte[0];
        }

        /// <summary>
        /// 求累加和校验
        /// </summary>
        /// <param name="data"></param>
        /// <param name="len">需要减去的byte数</param>
        /// <returns></returns>
        public static byte CheckedSum(byte[] data, int len)
        {
            int sum = 0;
            int lens = data.Length;
            // The last len bytes are excluded. The sum is reduced modulo 256 only at the end, so
            // 0xFF + 0x02 gives 0x01.
            lens -= len;
            for (int i = 0; i < lens; i++)
            {
                sum += data[i];
            }
            return (byte)(sum % 256);
        }
        /// <summary>
        /// 字节数组异或校验
        /// </summary>
        /// <param name="data"></param>
        /// <param name="lastLen">需要减去的byte</param>
        /// <returns></returns>
        public static byte CheckedXOR(byte[] data, int lastLen)
        {
            int sum = 0;
            // The final lastLen bytes are excluded. An XOR of bytes never exceeds 0xFF, so the %
            // 256 does not change the result.
            int length = data.Length - lastLen;
            for (int i = 0; i < length; i++)
            {
                sum ^= data[i];
            }
            return (byte)(sum % 256);

        }

        /// <summary>
        /// Same CRC as getCheckCRC, but over every byte, for data that has no reserved CRC slots.
        /// </summary>
        public static byte[] CheckedCRC(byte[] data)
        {
            int i;
            if (data.Length == 0)
            {
                throw new Exception("CRC validation failed，note：The check array is empty。");
            }
            int crcCheck = 0xFFFF;
            int crcconst = 0xa001;
            byte j, temp;
            int n = data.Length;
            for (i = 0; i < n; i++)
            {
                crcCheck = crcCheck ^ data[i];
                j = 0;
                while (j < 8) //
                {
                    temp = (byte)(crcCheck & 0x0001);
                    crcCheck = (crcCheck >> 1);
                    if (temp == 1)
                        crcCheck = crcCheck ^ crcconst; //与字符串左移16位 异或
                    j++;
                }
            }
            byte[] result = new byte[2];
            result[0] = (byte)(crcCheck & 0x00FF); //低位 8位
            result[1] = (byte)(crcCheck >> 8);// 高位 8位 右移
            return result;
        }

        public static int getHeightLow(byte[] data, int index)
        {
            // Big-endian 16-bit: bytes 0x01 0x2C give 300.
            return (data[index] << 8) + data[index + 1];
        }
        public static int getHeightLow32(byte[] data, int index)
        {
            // Reads two big-endian 16-bit words, with the second word as the high half: bytes 00
            // 01 00 02 give 0x00020001 (131073). A byte of 0x80 or more at index+2 makes the int
            // negative.
            return (data[index+2] << 24) + (data[index+3] << 16) + (data[index] << 8) + data[index + 1];
        }

        public static string EncryptXML(string value)
        {
            return "";
        }
        public static string DEncryptXML(string value)
        {
            return "";
        }

        public static string getString(byte[] data)
        {
            string strData = "";
            if (data != null)
            {
                for (int i = 0; i < data.Length; i++)
                {
                    // Each byte becomes two uppercase hex digits plus a space, so the output ends
                    // with a space; null gives an empty string.
                    strData += data[i].ToString("X2");
                    strData += " ";
                }
            }
            return strData;
        }
        internal static int getLowHeight(byte[] data, int index)
        {
            // Little-endian 16-bit, the order the CAN frames use: 0x2C 0x01 gives 300.
            return (data[index + 1] << 8) + data[index];
        }

    }
}
