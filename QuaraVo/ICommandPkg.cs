/*
 * Encodes addressed commands to bytes and decodes bytes back to objects.
 */
using System.Text;

namespace QuaraVo
{
    public interface ICommandPkg
    {
        byte[] Encoder(int subAddress, int command, byte[] data);
        object Decoder(byte[] data);
    }
}
