/*
 * Protocol whose Encoder yields an empty byte array and whose Decoder throws NotSupportedException
 * for any input.
 */
using System;
using System.Text;

namespace QuaraVo
{
    public class RequestRSCmdCommon : IProtocol
    {  
        public byte[] Encoder()
        {
            return new byte[0];
        }

        public object Decoder(byte[] data, DataSignal signal)
        {
            throw new NotSupportedException();

        }
    }
}
