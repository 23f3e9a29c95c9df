/*
 * Passes an already built byte array unchanged through the IProtocol interface; decoding throws
 * NotSupportedException.
 */
using System;
using System.Text;

namespace QuaraVo.comm.modelbus
{
    public class CmdData : IProtocol
    {
        public byte[] Data { get; set; }

        public byte[] Encoder()
        {
            // Returns the same array, not a copy, and null if Data was never set.
            return Data;
        }

        public object Decoder(byte[] data, DataSignal signal)
        {
            throw new NotSupportedException();
        }
    }
}
