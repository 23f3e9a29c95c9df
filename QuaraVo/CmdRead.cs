/*
 * Builds and parses register-read frames for a device, in one of two framings chosen by Type. Type
 * 1 gives a CAN-style frame with little-endian fields and no checksum. Any other value gives a
 * Modbus RTU read-holding-registers request (function 0x03) with big-endian fields and a CRC-16
 * from ComFuncation.getCheckCRC. Callers set Number, Address, Count and Type, send what Encoder
 * returns, then pass the reply to Decoder with the same Type. Decoder writes CommId, Value and,
 * for CAN replies, Address back onto this object and returns it, so one instance carries both the
 * request and its answer.
 */
using System;
using System.Linq;
using System.Text;

namespace QuaraVo
{
    public class CmdRead : IProtocol
    {

        /// <summary>
        /// 机号
        /// </summary>
        public int Number { get; set; }

        /// <summary>
        /// 寄存品地址
        /// </summary>
        public int Address { get; set; }
        /// <summary>
        /// 值为0x00 0x00 00 13 AA AA 
        /// </summary>
        public int Value { get; set; }

        /// <summary>
        /// Filled by Decoder from the command byte at offset 1 of the reply; Encoder does not read
        /// it.
        /// </summary>
        public int CommId { get; set; }

        /// <summary>
        /// Number of registers to request; only its low 16 bits reach the frame.
        /// </summary>
        public int Count { get; set; }
        /// <summary>
        /// 1 selects the CAN framing in both Encoder and Decoder; every other value selects Modbus
        /// RTU.
        /// </summary>
        public int Type { get; set; }
        /// <summary>
        /// 报文转成字节数组
        /// </summary>
        /// <returns></returns>
        public byte[] Encoder()
        {
            if (Type == 1)
            {
                return canEncoder();
            }
            else
            {
                // Eight bytes: six of header and two for the CRC. getCheckCRC skips the last two
                // bytes of its input, so it runs while those slots are still zero, before they are
                // written. Example: Number 1, Address 0x0010, Count 2 gives 01 03 00 10 00 02,
                // followed by the CRC with its low byte first.
                byte[] cmd = new byte[8];
                int index = 0;
                cmd[index++] = (byte)Number;
                cmd[index++] = 0x03;
                cmd[index++] = (byte)(Address >> 8);
                cmd[index++] = (byte)(Address & 0xff);//
                cmd[index++] = (byte)(Count >> 8);
                cmd[index++] = (byte)(Count & 0xff);//
                byte[] check = ComFuncation.getCheckCRC(cmd);
                cmd[index++] = check[0];//CRC
                cmd[index++] = check[1];//CRC
                return cmd;
            }
        }

        /// <summary>
        /// can数据读取命令
        /// 重量为send:  04 13 03 1A 00 1E 并没有计算CRC校验码
        ///        后续:  04 13 06 00   00   03 3C  不返回CRC码
        ///  各箱称量均匀性: 为value:重量为send:  04 13 05 50 00 3C 并没有计算CRC校验码
        ///     后续:  04 13 20   rece : 00 00 00 C7 00 00  ..... 00 00 几个数值(这个有32个数值)（即空空空的数 虽然为3个）
        ///                                  0xffff000000000000000000000000000000000000000000
        ///  各箱补偿 重量为 send: 04 13 05 70 00 00  rece 04 13 00 00  (需要返回个数 待讨论)
        ///     后续: 发: 04 13 20   收: 00 01 00 26 00 26 00 28 00 28 00 28 00 28 00 28 00 28 00 28 00 28 00 28 00 28 00 28 00 28 00 29 00 29 00 29 00 29 00 29
        ///     00 30 00 29 00 29 00 29 00 29 (这个有32个数值)
        ///  CAN
        /// </summary>
        /// <returns></returns>
        private byte[] canEncoder()
        {
            // Six bytes are filled and the last two stay zero. Address and Count go low byte
            // first, so Number 4, Address 0x031A, Count 0x001E gives 04 13 1A 03 1E 00 00 00.
            byte[] cmd = new byte[8];
            int index = 0;
            cmd[index++] = (byte)Number;
            cmd[index++] = 0x13;
            cmd[index++] = (byte)(Address & 0xff);
            cmd[index++] = (byte)(Address >> 8);
            cmd[index++] = (byte)(Count & 0xff);
            cmd[index++] = (byte)(Count >> 8);
            return cmd;
        }


        /// <summary>
        /// Formats each byte as a decimal number padded to at least two digits, with no separator,
        /// so 5 becomes "05" and 200 becomes "200".
        /// </summary>
        private string getString(byte[] data)
        {
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < data.Length; i++)
            {
                builder.Append(data[i].ToString("00"));
            }
            return builder.ToString();
        }
        /// <summary>
        /// 解析报文
        /// </summary>
        /// <param name="data">接收到的数据</param>
        /// <returns></returns>
        public object Decoder(byte[] data, DataSignal signal)
        {
            // Branches on Type the same way Encoder does, so the reply must be decoded with the
            // Type used for the request. The signal argument is not read on either path.
            if (Type == 1)
            {
                return canDecoder(data);
            }
            else
            {
                int index = 0;
                int length = data.Length;
                //CRC 校验
                byte[] check = ComFuncation.getCheckCRC(data);
                // The CRC is recomputed over everything except the last two bytes and compared
                // with them, low byte at length-2 and high byte at length-1. A mismatch throws.
                if (check[0] == data[length - 2] && check[1] == data[length - 1])
                {
                    if (length > 4)
                    {
                        // Byte 0, the unit number, is read only to advance index.
                        int number = data[index++];
                        CommId = data[index++];
                        int datalen = data[index++];
                        // In an error reply the third byte holds a code rather than a length, so
                        // it becomes Value directly.
                        if (CommId == CommandCode.CMD_Read_Error)
                        {
                            Value = datalen;
                        }
                        else
                        {
                            //寄存器读取值
                            if (datalen == 2)
                            {
                                // Two data bytes are read big-endian: the reply 01 03 02 00 64
                                // plus CRC gives Value 100.
                                Value = ComFuncation.getHeightLow(data, index);
                            }
                            else
                            {
                                // Any other length is read as four bytes, with the high 16-bit
                                // word second; see getHeightLow32.
                                Value = ComFuncation.getHeightLow32(data, index);
                            }
                        }
                    }
                    else
                    {
                        throw new Exception("解析报文长度不够");
                    }
                }
                else
                {
                    throw new Exception("CRC校验失败");
                }
                return this;
            }
        }

        /// <summary>
        /// can 解析
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private object canDecoder(byte[] data)
        {
            int index = 0;
            int length = data.Length;
            if (length > 4)
            {
                int number = data[index++];
                CommId = data[index++];
                // A reply command of 0x93 sets Value to -1 and leaves Address unchanged. Otherwise
                // bytes 2-3 are the register address and bytes 4-5 its value, both low byte first:
                // 04 13 1A 03 64 00 gives Address 0x031A and Value 100.
                if (CommId == 0x93)
                {
                    Value = -1;
                }
                else
                {
                    Address = ComFuncation.getLowHeight(data, index);
                    index += 2;
                    Value = ComFuncation.getLowHeight(data, index);
                }
            }
            else
            {
                throw new Exception("解析报文长度不够");
            }
            return this;
        }
    }
}
