/*
 * Builds and checks packets made of a sub-address byte, a command byte, the payload and a one-byte
 * XOR of all bytes before it. Decoding returns a DataPkgMessage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace QuaraVo
{
    /// <summary>
    /// RS232也用这个协议解析
    /// </summary>
    public class RS485CommandPkg : ICommandPkg
    {
        /// <summary>
        /// [子地址]+[命令]+[数据内容]+[XOR校验 子地址开始到数据域的异或校验]
        /// </summary>
        /// <param name="subAddress">子地址</param>
        /// <param name="command">命令</param>
        /// <param name="data">数据</param>
        /// <returns></returns>
        public byte[] Encoder(int subAddress, int command, byte[] data)
        {
            List<byte> sendData = new List<byte>();
            sendData.Add((byte)subAddress);
            sendData.Add((byte)command);
            sendData.AddRange(data);
            // Computed over the list so far, before the check byte is appended: 01 03 0A gives
            // 01^03^0A = 08, so the frame is 01 03 0A 08.
            byte db = ComFuncation.CheckedXOR(sendData.ToArray(), 0);
            sendData.Add(db);
            return sendData.ToArray();
        }


        /// <summary>
        /// 不需要计算XOR 的要从第二位开始 其他不用变化
        /// 子地址+命令+数据内容+XOTR校验子地址开始到校验前一字节异或
        /// </summary>
        /// <param name="data">输入</param>
        /// <returns> 返回任务的父类 子类实例</returns>
        public object Decoder(byte[] data)
        {
            DataPkgMessage dp = new DataPkgMessage();
            // 需要截取数据 将第二个字 及 倒数第二个字节后的数据获取
            try
            {
                int length = data.Length;
                // XOR of every byte except the last, compared with the last byte.
                byte xorb = ComFuncation.CheckedXOR(data, 1);
                //XORCHECK
                if (data[length - 1] == xorb)
                {
                    int index = 0;
                    // A frame of two or fewer bytes that passes the check returns a DataPkgMessage
                    // with nothing set.
                    if (data.Length > 2)
                    {
                        dp.SubAddress = data[index++];
                        dp.CommandId = data[index++];
                        // The payload is everything between the two header bytes and the check
                        // byte: length minus 3 bytes.
                        byte[] datai = new byte[data.Length - 3];
                        Array.Copy(data, index, datai, 0, data.Length - 3);
                        dp.Data = datai;
                    }
                }
                else
                {
                    throw new Exception("异或校验失败");
                }
            }
            catch (Exception e)
            {
                // Every failure is rethrown as a plain Exception with this prefix, including a
                // check mismatch and an empty or null array, so the original exception type is
                // lost.
                throw new Exception("解析报文异常:" + e.Message);
            }


            return dp;
        }
    }
}
