/*
 * Builds and parses single-register write frames. With Type 1 the work is passed to CmdCANWrite;
 * otherwise an 8-byte serial frame is used: station, function 0x06, register, value and CRC.
 * Decoder fills this object from a reply and returns the same object, so callers cast it back to
 * CmdWrite.
 */
using System;
using QuaraVo.comm.modelbus;

namespace QuaraVo
{
    public class CmdWrite : IProtocol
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
        /// 写入值，0x86时为错误码
        /// </summary>
        public int Value { get; set; }

        public int CommId { get; set; }

        public int Type { get; set; }

        /// <summary>
        /// 报文转成字节数组
        /// </summary>
        /// <returns></returns>
        public byte[] Encoder()
        {
            // Type 1 selects the CAN layout. Any other value uses the serial layout below.
            if (Type == 1)
            {
                return new CmdCANWrite { Number = Number, Address = Address, Value = Value }.Encoder();
            }
            byte[] cmd = new byte[8];
            int index = 0;
            cmd[index++] = (byte)Number;
            cmd[index++] = 0x06;
            // Register and value go high byte first, so register 0x0102 with value 1234 (0x04D2)
            // becomes 01 02 04 D2.
            cmd[index++] = (byte)(Address >> 8);
            cmd[index++] = (byte)(Address & 0xff);
            cmd[index++] = (byte)(Value >> 8);
            cmd[index++] = (byte)(Value & 0xff);
            // The CRC is computed while the last two slots are still zero. LibraryTests shows that
            // getCheckCRC over an 8-byte frame matches the checksum of its first six bytes.
            byte[] check = ComFuncation.getCheckCRC(cmd);
            cmd[index++] = check[0];//CRC
            cmd[index++] = check[1];//CRC
            return cmd;
        }

        /// <summary>
        /// 解析报文
        /// </summary>
        /// <param name="data">接收到的数据</param>
        /// <returns></returns>
        public object Decoder(byte[] data, DataSignal signal)
        {
            if (Type == 1)
            {
                // The current Address is handed in before decoding, and every field is copied back
                // afterwards. LibraryTests shows a CAN error reply leaving Value at -1.
                CmdCANWrite can = new CmdCANWrite { Address = Address };
                can.Decoder(data, signal);
                Number = can.Number;
                CommId = can.CommId;
                Address = can.Address;
                Value = can.Value;
                return this;
            }
            int length = data.Length;
            if (length <= 4)
            {
                throw new Exception("解析报文长度不够");
            }
            //CRC 校验
            byte[] check = ComFuncation.getCheckCRC(data);
            if (check[0] != data[length - 2] || check[1] != data[length - 1])
            {
                throw new Exception("CRC校验失败");
            }
            Number = data[0];
            CommId = data[1];
            // An error reply carries only a code in byte 2, so Address keeps its earlier value.
            if (CommId == CommandCode.CMD_Write_Error)
            {
                Value = data[2];
            }
            else
            {
                Address = ComFuncation.getHeightLow(data, 2);
                Value = ComFuncation.getHeightLow(data, 4);
            }
            return this;
        }
    }
}
