/*
 * Builds the request frame for real-time channel monitoring and turns the reply bytes into sample
 * records. Encoder packs the device address, command CMD31 and four channel addresses, then
 * appends a CRC computed over those six bytes. Decoder walks the reply once per record and reads
 * one value for each signal in the DataSignal in its listed order. The order and data types in
 * signal.Signals must therefore match the byte layout of the reply.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace QuaraVo
{
    public class RequestRSCmd : IProtocol
    {
        private int _count;
        public int Count { get { return _count; } set { _count = value; } }

        private long _CHAddress1;
        public long CHAddress1 { get { return _CHAddress1; } set { _CHAddress1 = value; } }

        private long _CHAddress2;
        public long CHAddress2 { get { return _CHAddress2; } set { _CHAddress2 = value; } }
        private long _CHAddress3;
        public long CHAddress3 { get { return _CHAddress3; } set { _CHAddress3 = value; } }
        private long _CHAddress4;
        public long CHAddress4 { get { return _CHAddress4; } set { _CHAddress4 = value; } }

        private int _Span;

        public int Span
        {
            get { return _Span; }
            set { _Span = value; }
        }

        private int _TriggerCondition;

        public int TriggerCondition
        {
            get { return _TriggerCondition; }
            set { _TriggerCondition = value; }
        }

        private int _TriggerValue;

        public int TriggerValue
        {
            get { return _TriggerValue; }
            set { _TriggerValue = value; }
        }

        private int _WaveSample;

        public int WaveSample
        {
            get { return _WaveSample; }
            set { _WaveSample = value; }
        }

        private int _Address;

        public int Address
        {
            get { return _Address; }
            set { _Address = value; }
        }

        public byte[] Encoder()
        {
            List<byte> bList = new List<byte>();
            bList.Add((byte)Address);
            bList.Add((byte)CommandCode.CMD31);
            // Casting the long channel addresses to byte keeps only their low 8 bits, e.g. 0x1234
            // is sent as 0x34.
            bList.Add((byte)CHAddress1);
            bList.Add((byte)CHAddress2);
            bList.Add((byte)CHAddress3);
            bList.Add((byte)CHAddress4);
            // The CRC covers the address, command and channel bytes added so far and is appended
            // after them.
            byte[] crc = ComFuncation.CheckedCRC(bList.ToArray());
            bList.AddRange(crc);
            return bList.ToArray();
        }

        public object Decoder(byte[] data, DataSignal signal)
        {
            List<FrequencyResponse> lstData = new List<FrequencyResponse>();
            int index = 0;
           
            try
            {
                // Parsing starts at offset 1, so the first reply byte is skipped and never
                // decoded.
                index = 1;
                if (data.Length > 0)
                {
                    int Count = data.Length;
                    // Each pass yields one FrequencyResponse; with one signal whose read consumes
                    // two bytes, a 9-byte reply gives passes starting at offsets 1, 3, 5 and 7, so
                    // four records.
                    while (index < Count)
                    { 
                     FrequencyResponse fr = new FrequencyResponse();
                        int start = index;
                        foreach (QuaraVo.MySignal sign in signal.Signals)
                        {
                            // Signals with no data type are skipped without consuming any bytes.
                            if (sign.DataType == MyDataType.None)
                            {
                                continue;
                            }

                            // Only channel numbers 1 to 4 are read, and each value is scaled by
                            // the signal's Ratio; any other CHNumber reads nothing and leaves
                            // index unchanged.
                            switch (sign.CHNumber)
                            {
                                case 1:
                                    fr.Value1 = getValue(data, ref index, sign)* sign.Ratio;
                                    fr.Flag1 = true;
                                    break;
                                case 2:
                                    fr.Value2 = getValue(data, ref index, sign)* sign.Ratio;
                                    fr.Flag2 = true;
                                    break;
                                case 3:
                                    fr.Value3 = getValue(data, ref index, sign)* sign.Ratio;
                                    fr.Flag3 = true;
                                    break;
                                case 4:
                                    fr.Value4 = getValue(data, ref index, sign) * sign.Ratio;
                                    fr.Flag4 = true;
                                    break;

                            }

                        }
                        // If no signal consumed a byte in this pass, the loop stops here instead
                        // of repeating forever at the same offset.
                        if (index == start)   //没有可解析的通道
                            break;

                        // Records are stamped with the local decode time rather than a time from
                        // the reply, so records from one call get nearly equal ticks.
                        fr.recordTicks = DateTime.Now.Ticks;

                        lstData.Add(fr);
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception during parsing, including one from a null data array, is replaced
                // by a new Exception that carries only this fixed message.
                throw new Exception("解析数据体报文出现异常");
            }

            // An empty reply yields an empty list.
            return lstData;   
        }

        /// <summary>
        /// MyDataType.Two selects the 16-bit read, and any other type selects the 32-bit read; in
        /// practice that is Four, since Decoder drops None. Both reads advance index through the
        /// ref parameter.
        /// </summary>
        private long getValue(byte[] data, ref int index, MySignal sign)
        {
            if (sign.DataType == MyDataType.Two)
            {
                return Calculation.get16ValueLH(data, ref index, sign.MarkType);
            }
            else
            {
                return Calculation.get32ValueLH(data, ref index, sign.MarkType);
            }
        }


    }
}
