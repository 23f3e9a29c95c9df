/*
 * Checks the protocol and data libraries directly, without the window or a drive. The tests cover
 * configuration files, column data files, logs, the ini writer, checksums, serial settings,
 * trigger parsing, the command queue and CAN frames.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Threading.Tasks;
using DriveData;
using QuaraVo;
using QuaraVo.comm.modelbus;
using RWData;
using Xunit;

namespace RWTools.Tests
{
    /// <summary>The public calls of the protocol and data parts, on input made here.</summary>
    public class LibraryTests
    {
        /// <summary>
        /// Each call makes a new random folder, so no two tests share a file.
        /// </summary>
        static string temp(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, name);
        }

        [Fact]
        public void XmlOperatorCreatesCfgBinAndSavesWhatItReadsBack()
        {
            XmlOperator xml = new XmlOperator(temp("cfg.bin"));
            // A missing cfg.bin is created with defaults: COM1 at 9600, beat 210A, SpanTime 10, a
            // parameter.xls path and four channels.
            ConfigParam config = xml.ReadCommonCofig();
            Assert.Equal("COM1", config.CParamter.CommSerial);
            Assert.Equal(9600, config.CParamter.BaudRate);
            Assert.Equal("210A", config.beat);
            Assert.Equal(10, config.SpanTime);
            Assert.EndsWith("parameter.xls", config.Project.Path);
            Assert.Equal(4, config.ChannelSelecteds.Count);

            CommParamter comm = config.CParamter;
            comm.CommSerial = "/dev/ttyS1";
            comm.BaudRate = 19200;
            comm.Address = 3;
            comm.DataType = "4";
            // Each save writes its own part, and the second ReadCommonCofig shows that every part
            // was kept.
            xml.SaveCommParam(comm, 0);
            xml.SavePath("/tmp/other.xls");
            xml.SaveParamterCodes("real", "120,121", 0);
            List<SelectedChannels> channels = config.ChannelSelecteds;
            channels[0].ChannelName = "speed";
            // The colour is saved as the text 1,2,3 and read back as a colour whose G is 2.
            channels[0].ChannelCorlor = "1,2,3";
            channels[1].ChannelSelectedId = 2;
            channels[1].IsAddress = 1;
            channels[1].AddressValue = "2100";
            channels[1].MoveSize = 3;
            channels[1].Bits = 1;
            channels[1].Mininum = -5;
            // SpanTime is passed as the text 20 and read back as the number 20. Mininum, saved as
            // -5, comes back as the double -5.0.
            xml.SaveChannels(channels, "20");

            config = xml.ReadCommonCofig();
            Assert.Equal("/dev/ttyS1", config.CParamter.CommSerial);
            Assert.Equal(19200, config.CParamter.BaudRate);
            Assert.Equal(3, config.CParamter.Address);
            Assert.Equal("4", config.CParamter.DataType);
            Assert.Equal("/tmp/other.xls", config.Project.Path);
            Assert.Equal("120,121", config.RealCode);
            Assert.Equal("speed", config.ChannelSelecteds[0].ChannelName);
            Assert.Equal(2, config.ChannelSelecteds[0].CHCorlor.G);
            SelectedChannels saved = config.ChannelSelecteds[1];
            Assert.Equal(new object[] { 2, 1, "2100", 3, 1, -5.0 }, new object[] { saved.ChannelSelectedId, saved.IsAddress, saved.AddressValue, saved.MoveSize, saved.Bits, saved.Mininum });
            Assert.Equal(20, config.SpanTime);
        }

        [Fact]
        public void FileOperatorReadReturnsTheColumnsSaveWrote()
        {
            FileOperator file = new FileOperator(temp("data.txt"));
            // The columns have different lengths. Read returns them in the same key order, each at
            // its own length, negatives included.
            file.Save(new Dictionary<string, int[]> { { "speed", new[] { 1, -2 } }, { "torque", new[] { 40, 50, 60 } } });

            Dictionary<string, int[]> read = file.Read();

            Assert.Equal(new[] { "speed", "torque" }, read.Keys);
            Assert.Equal(new[] { 1, -2 }, read["speed"]);
            Assert.Equal(new[] { 40, 50, 60 }, read["torque"]);
        }

        [Fact]
        public void LogsAppendTimedLines()
        {
            string path = temp("error.log");
            // FileOperator and MyLogger append to the same file, one line per call. Each line ends
            // with -- and the message.
            new FileOperator(path).SaveFileLog("first");
            new MyLogger(path).SaveFileLog("second");
            string[] lines = File.ReadAllLines(path);
            Assert.Equal(2, lines.Length);
            Assert.EndsWith("--first", lines[0]);
            Assert.EndsWith("--second", lines[1]);
        }

        [Fact]
        public void SaveIniWritesNamedValues()
        {
            //its file is D:\winrw.ini: a folder "D:" in the working folder stands for the drive.
            //Under MONO_IOMAP, File.Exists does not find that name: each call writes the file anew, and readConfig
            //cannot be seen to read it back here.
            string current = Environment.CurrentDirectory;
            // temp returns a path ending in D:, so its folder becomes the working folder. The old
            // working folder is restored in finally because the setting is process-wide.
            Environment.CurrentDirectory = Path.GetDirectoryName(temp("D:"));
            Directory.CreateDirectory("D:");
            try
            {
                SaveIni ini = new SaveIni();
                ini.setConfig("port", "COM3");
                Assert.Contains("<node port=\"COM3\" />", File.ReadAllText("D:/winrw.ini"));
            }
            finally
            {
                Environment.CurrentDirectory = current;
            }
        }

        [Fact]
        public void ComFuncationChecksums()
        {
            byte[] frame = { 0x01, 0x03, 0x00, 0x00, 0x00, 0x01 };
            // The CRC of 01 03 00 00 00 01 is 84 0A. getCheckCRC on the full frame, with that CRC
            // appended, yields the same two bytes, so it leaves out the last two.
            Assert.Equal(new byte[] { 0x84, 0x0A }, ComFuncation.CheckedCRC(frame));
            Assert.Equal(new byte[] { 0x84, 0x0A }, ComFuncation.getCheckCRC(new byte[] { 0x01, 0x03, 0x00, 0x00, 0x00, 0x01, 0x84, 0x0A }));
            // 6 is 1+2+3 and 7 is 1^2^4, so in both cases the final byte is left out.
            Assert.Equal(6, ComFuncation.CheckedSum(new byte[] { 1, 2, 3, 250 }, 1));
            Assert.Equal(7, ComFuncation.CheckedXOR(new byte[] { 1, 2, 4, 8 }, 1));
            // The LRC is taken over hex pairs. For 0102, 01+02 is 3 and its two's complement is
            // FD. For the second string, 11+03+00+6B+00+03 is 0x82, which gives 7E.
            Assert.Equal("FD", new ComFuncation().getLRC("0102"));
            Assert.Equal("7E", new ComFuncation().getLRC("1103006B0003"));
        }

        [Fact]
        public void CommParamterChangeAndCombination()
        {
            CommParamter comm = new CommParamter { DataType = "4" };
            // Change sets the line settings from DataType: 4 means 8 data bits, odd parity and two
            // stop bits.
            comm.Change();
            Assert.Equal(8, comm.DataBit);
            Assert.Equal(Parity.Odd, comm.iParity);
            Assert.Equal(StopBits.Two, comm.StopBit);
            Assert.Equal(4, comm.GetCombination());

            // Type 1 gives even parity and one stop bit.
            comm.DataType = "1";
            comm.Change();
            Assert.Equal(Parity.Even, comm.iParity);
            Assert.Equal(StopBits.One, comm.StopBit);

            //each data format (CommonValues.DataType) gives back its own index
            for (int type = 0; type < CommonValues.DataType.Length; type++)
            {
                comm.DataType = type.ToString();
                comm.Change();
                Assert.Equal(type, comm.GetCombination());
            }
        }

        [Fact]
        public void TriggerParamsTextAndValues()
        {
            TriggerParams trigger = new TriggerParams { TriggerType = 1, TriggerChannel = 2, TriggerCondition = 3, TriggerValue = "0x10", Sign = 1, WaveSample = 5 };
            // GetString joins eight comma-separated values, including two that are set nowhere
            // here and appear as 0.
            Assert.Equal("1,2,3,0x10,0,1,5,0", trigger.GetString());
            // The 0x prefix is read as hex, giving 16, and with Sign 1 GetDouble returns -16.0. A
            // plain 25 is read as decimal.
            Assert.Equal(16, trigger.GetValue());
            Assert.Equal(-16.0, trigger.GetDouble());
            trigger.TriggerValue = "25";
            Assert.Equal(25, trigger.GetValue());
        }

        [Fact]
        public void MyCmdQueueKeepsOrderAndDeletes()
        {
            MyCmdQueue<string> queue = new MyCmdQueue<string>(10);
            queue.Enqueue("second");
            queue.Enqueue("third");
            // AddFirst puts an item ahead of those already queued.
            queue.AddFirst("first");
            Assert.Equal("first", queue.Dequeue());
            Assert.Equal("second", queue.Dequeue());
            queue.Delete("third");
            Assert.Equal(0, queue.Count);

            //deleting what is not queued neither blocks nor takes a queued item's turn
            Assert.True(Task.Run(() => queue.Delete("missing")).Wait(1000));
            queue.Enqueue("fourth");
            queue.Delete("missing");
            Assert.True(Task.Run(() => queue.Dequeue()).Wait(1000));

            //after Clear a consumer waits for the next item
            queue.Enqueue("a");
            queue.Enqueue("b");
            queue.Clear();
            // After Clear the queue is empty, so this Dequeue is still waiting after 300 ms and
            // then takes the next item enqueued.
            Task<string> next = Task.Run(() => queue.Dequeue());
            Assert.False(next.Wait(300));
            queue.Enqueue("c");
            Assert.Equal("c", next.Result);
        }

        [Fact]
        public void CanFramesEncodeAndDecode()
        {
            CmdCANRead read = new CmdCANRead { Number = 4, Address = 0x051A };
            // A CAN read is 8 bytes: station, 0x13, the address low byte first (0x051A as 1A 05),
            // then four zeros.
            Assert.Equal(new byte[] { 0x04, 0x13, 0x1A, 0x05, 0x00, 0x00, 0x00, 0x00 }, read.Encoder());
            read.Decoder(new byte[] { 0x04, 0x13, 0x1A, 0x05, 0x3C, 0x00 }, null);
            Assert.Equal(0x051A, read.Address);
            // The reply value 3C 00 is low byte first, giving 0x3C.
            Assert.Equal(0x3C, read.Value);
            read.Decoder(new byte[] { 0x04, 0x93, 0x02, 0x00, 0x00 }, null);
            // Function 0x93, which is 0x13 with the high bit set, marks an error and leaves Value
            // at -1.
            Assert.Equal(-1, read.Value);

            CmdCANWrite write = new CmdCANWrite { Number = 4, Address = 0x0102, Value = 0x0304 };
            // A CAN write uses 0x16, with address and value both low byte first, padded with zeros
            // to 8 bytes.
            Assert.Equal(new byte[] { 0x04, 0x16, 0x02, 0x01, 0x04, 0x03, 0x00, 0x00 }, write.Encoder());
            write.Decoder(new byte[] { 0x04, 0x16, 0x05, 0x00, 0x07, 0x00 }, null);
            Assert.Equal(5, write.Address);
            Assert.Equal(7, write.Value);
            write.Decoder(new byte[] { 0x04, 0x96, 0x02, 0x00, 0x00 }, null);
            Assert.Equal(-1, write.Value);

            CmdData data = new CmdData { Data = new byte[] { 1, 2, 3 } };
            Assert.Equal(new byte[] { 1, 2, 3 }, data.Encoder());
            // CmdData sends its bytes unchanged, and its Decoder throws NotSupportedException.
            Assert.Throws<NotSupportedException>(() => data.Decoder(data.Data, null));
        }
    }
}
