/*
 * A data package made of a sub-address, a command id and payload bytes.
 */
namespace QuaraVo
{
    public class DataPkgMessage
    {
        public int SubAddress { get; set; }

        public int CommandId { get; set; }

        public byte[] Data { get; set; }
    }
}
