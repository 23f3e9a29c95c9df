/*
 * CAN register write. Encoder sends command byte 0x16 with the address and then the value, each
 * little-endian, in an 8-byte frame whose last two bytes stay zero. Decoder reads the device's
 * reply back into this object.
 */
using System;
using System.Text;

namespace QuaraVo.comm.modelbus
{
    /// <summary>
    /// can 写
    /// </summary>
    public class CmdCANWrite : IProtocol
    {
        public int Number { get; set; }
        public int Address { get; set; }
        public int Value { get; set; }
        public int CommId { get; set; }

        public byte[] Encoder()
        {
            byte[] cmd = new byte[8];
            int index = 0;
            cmd[index++] = (byte)Number;
            cmd[index++] = 0x16;
            cmd[index++] = (byte)(Address & 0xff);
            cmd[index++] = (byte)(Address >> 8);
            // Only the low 16 bits of Value are sent: 300 becomes 2C 01.
            cmd[index++] = (byte)(Value & 0xff);
            cmd[index++] = (byte)(Value >> 8);
            return cmd;
        }

        public object Decoder(byte[] data, DataSignal signal)
        {
            int length = data.Length;
            if (length > 4)
            {
                int index = 0;
                // Here the reply's first byte overwrites Number, which the read decoders do not
                // do.
                Number = data[index++];
                CommId = data[index++];
                // A 0x96 reply sets Value to -1 and keeps Address. Other replies carry address and
                // value as little-endian pairs.
                if (CommId == 0x96)
                {
                    Value = -1;
                }
                else
                {
                    Address = ComFuncation.getLowHeight(data, index);
                    index += 2;
                    Value = ComFuncation.getLowHeight(data, index);
                }
                return this;
            }
            else
            {
                throw new Exception("解析报文长度不够");
            }
        }
    }
}
