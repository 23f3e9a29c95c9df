/*
 * Encodes a request to bytes and decodes replies using signal definitions.
 */
using System.Text;

namespace QuaraVo
{
    public interface IProtocol
    {
        byte[] Encoder();

        object Decoder(byte[] data, DataSignal signal);
    }
}
