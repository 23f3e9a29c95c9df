/*
 * Checks the frame codecs used to talk to the drive. CmdWrite and CmdRead build Modbus function 06
 * and 03 requests with a CRC from ComFuncation.CheckedCRC, and decode both normal and exception
 * replies into CommId and Value. RS485CommandPkg and RequestRSCmd are checked for round trips, for
 * refusing a changed byte, and for turning raw channel bytes into FrequencyResponse records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using QuaraVo;
using Xunit;

namespace RWTools.Tests
{
    public class ProtocolTests
    {
        [Fact]
        public void CmdWriteEncodesFunction06WithCrcAndDecodesItsReplies()
        {
            CmdWrite write = new CmdWrite { Number = 1, Address = 0x2000, Value = 7 };
            byte[] frame = write.Encoder();
            // Station, function 06, address 0x2000 and value 7, each high byte first, followed by
            // the two CRC bytes.
            Assert.Equal(new byte[] { 0x01, 0x06, 0x20, 0x00, 0x00, 0x07 }, frame.Take(6).ToArray());
            Assert.Equal(ComFuncation.CheckedCRC(frame.Take(6).ToArray()), frame.Skip(6).ToArray());

            CmdWrite echo = (CmdWrite)new CmdWrite().Decoder(frame, null);
            Assert.Equal(6, echo.CommId);
            Assert.Equal(0x2000, echo.Address);
            Assert.Equal(7, echo.Value);

            // An exception reply: CommId keeps 0x86 and Value holds the exception code 3.
            byte[] refused = withCrc(0x01, 0x86, 0x03);
            CmdWrite error = (CmdWrite)new CmdWrite().Decoder(refused, null);
            Assert.Equal(0x86, error.CommId);
            Assert.Equal(3, error.Value);

            // Changing one data byte leaves a CRC that no longer matches, so decoding must throw.
            frame[5] ^= 0xFF;
            Assert.ThrowsAny<Exception>(() => new CmdWrite().Decoder(frame, null));
        }

        [Fact]
        public void CmdReadEncodesFunction03AndDecodesValueAndException()
        {
            CmdRead read = new CmdRead { Number = 1, Address = 0, Count = 1 };
            Assert.Equal(new byte[] { 0x01, 0x03, 0x00, 0x00, 0x00, 0x01, 0x84, 0x0A }, read.Encoder());

            // Byte count 2, then 0x0BB8, which is 3000.
            CmdRead value = (CmdRead)new CmdRead().Decoder(withCrc(0x01, 0x03, 0x02, 0x0B, 0xB8), null);
            Assert.Equal(3, value.CommId);
            Assert.Equal(3000, value.Value);

            CmdRead error = (CmdRead)new CmdRead().Decoder(withCrc(0x01, 0x83, 0x02), null);
            Assert.Equal(0x83, error.CommId);
            Assert.Equal(2, error.Value);
        }

        [Fact]
        public void RS485CommandPkgRoundTripsAndRefusesAChangedByte()
        {
            RS485CommandPkg pkg = new RS485CommandPkg();
            byte[] data = pkg.Encoder(5, 0x31, new byte[] { 0x10, 0x20, 0x30 });
            DataPkgMessage message = (DataPkgMessage)pkg.Decoder(data);
            Assert.Equal(5, message.SubAddress);
            Assert.Equal(0x31, message.CommandId);
            Assert.Equal(new byte[] { 0x10, 0x20, 0x30 }, message.Data);

            data[2] ^= 0x01;
            Assert.ThrowsAny<Exception>(() => pkg.Decoder(data));
        }

        [Fact]
        public void RequestRSCmdDecodesTwoAndFourByteChannelsSignedAndUnsigned()
        {
            DataSignal signal = new DataSignal();
            signal.Signals.Add(new MySignal(1, MyMarkType.Yes, MyDataType.Two, 1, ModelIndexEnum.Daer));
            signal.Signals.Add(new MySignal(2, MyMarkType.No, MyDataType.Two, 0.5m, ModelIndexEnum.Daer));
            signal.Signals.Add(new MySignal(3, MyMarkType.Yes, MyDataType.Four, 1, ModelIndexEnum.Daer));
            signal.Signals.Add(new MySignal(4, MyMarkType.No, MyDataType.Four, 1, ModelIndexEnum.Daer));
            // After the first byte come the channels low byte first: FE FF is -2 signed or 65534
            // unsigned (times 0.5), FF FF FF FF is -1, and 01 00 01 80 is 0x80010001.
            byte[] data = { 0x01, 0xFE, 0xFF, 0xFE, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0x01, 0x00, 0x01, 0x80 };

            List<FrequencyResponse> values = (List<FrequencyResponse>)new RequestRSCmd().Decoder(data, signal);

            Assert.Single(values);
            Assert.Equal(-2m, values[0].Value1);
            Assert.Equal(65534m * 0.5m, values[0].Value2);
            Assert.Equal(-1m, values[0].Value3);
            Assert.Equal((decimal)0x80010001L, values[0].Value4);

            //no channel to read: no records, and the call returns
            DataSignal none = new DataSignal();
            none.Signals.Add(new MySignal(1, MyMarkType.Yes, MyDataType.None, 1, ModelIndexEnum.Daer));
            // A channel with no data type consumes no bytes, so the decode runs on its own task
            // and must end within two seconds.
            Task<object> decoded = Task.Run(() => new RequestRSCmd().Decoder(data, none));
            Assert.True(decoded.Wait(2000));
            Assert.Empty((List<FrequencyResponse>)decoded.Result);
        }

        /// <summary>
        /// Appends the two CheckedCRC bytes, so test replies pass the decoders' CRC check.
        /// </summary>
        static byte[] withCrc(params byte[] data)
        {
            List<byte> frame = new List<byte>(data);
            frame.AddRange(ComFuncation.CheckedCRC(data));
            return frame.ToArray();
        }
    }
}
