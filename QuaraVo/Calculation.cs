/*
 * Reads little-endian integers from a byte array and moves the caller's index past the bytes read.
 * When the mark is Yes, the value is treated as signed.
 */
namespace QuaraVo
{
    public class Calculation
    {
        /// <summary>
        /// 2字节，低位在前
        /// </summary>
        public static long get16ValueLH(byte[] data, ref int index, MyMarkType mark)
        {
            int value = ComFuncation.getLowHeight(data, index);
            index += 2;
            if (mark == MyMarkType.Yes)
                return (short)value;
            return value;
        }

        /// <summary>
        /// 4字节，低位在前
        /// </summary>
        public static long get32ValueLH(byte[] data, ref int index, MyMarkType mark)
        {
            uint value = (uint)(data[index] | (data[index + 1] << 8) | (data[index + 2] << 16) | (data[index + 3] << 24));
            index += 4;
            if (mark == MyMarkType.Yes)
                return (int)value;
            return value;
        }
    }
}
