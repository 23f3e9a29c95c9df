/*
 * Entity for one fault description: row, type and fault ids, plus text for the fault's code, name,
 * cause, handling, restore and type.
 */
using System;

namespace QuaraVo.data
{
    /// <summary>
    /// 故障注释实体
    /// </summary>
    public class TFaultComment
    {
        public int Id { get; set; }
        public int TypeId { get; set; }
        public int FaultId { get; set; }
        public String FaultCode { get; set; }
        public String FaultName { get; set; }
        public String FaultCause { get; set; }
        public String FaultHandle { get; set; }
        public String FaultRestore { get; set; }
        public String FaultType { get; set; }

        public byte[] Zlib(int index)
        {
            return null;
        }
        public byte[] UnZlib(int index)
        {
            return null;
        }

    }
}
