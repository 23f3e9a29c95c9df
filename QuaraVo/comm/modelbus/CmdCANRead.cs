/*
 * CAN register-read command matching the Type 1 path of CmdRead. Encoder builds a 0x13 request
 * frame. Decoder fills CommId, Address and Value from the reply on this same object and returns
 * it.
 */
using System;
using System.Linq;
using System.Text;

namespace QuaraVo.comm.modelbus
{
    public class CmdCANRead : IProtocol
    {
        public int Number { get; set; }
        public int Address { get; set; }
        public int Value { get; set; }
        public int CommId { get; set; }
        public int Count { get; set; }

        public byte[] Encoder()
        {
            byte[] cmd = new byte[8];
            // Count is reset to 0 on every call, so the frame's count field is always 00 00
            // whatever the caller set. With Number 4 and Address 0x031A the frame is 04 13 1A 03
            // 00 00 00 00.
            Count = 0;
            int index = 0;
            cmd[index++] = (byte)Number;
            cmd[index++] = 0x13;
            cmd[index++] = (byte)(Address & 0xff);
            cmd[index++] = (byte)(Address >> 8);
            cmd[index++] = (byte)(Count & 0xff);
            cmd[index++] = (byte)(Count >> 8);
            return cmd;
        }


        public object Decoder(byte[] data, DataSignal signal)
        {
            int index = 0;
            int length = data.Length;
            if (length > 4)
            {
                int number = data[index++];
                CommId = data[index++];
                // A 0x93 command byte sets Value to -1 and leaves Address untouched. Otherwise
                // both come from little-endian pairs at offsets 2 and 4. The signal argument is
                // not read.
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

        /// <summary>
        /// Each byte in decimal, zero-padded to two digits, concatenated.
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
    }
}
