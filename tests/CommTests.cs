using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Windows.Forms;
using QuaraVo;
using Xunit;

namespace RWTools.Tests
{
    /// <summary>The comm thread: CommuncateManager, ExecuteCommuncate, ModbusCommunicate and MyCommPort against the stand-in.</summary>
    public class CommTests
    {
        /// <summary>
        /// Sends one command for one register and waits up to 10 seconds for its result. The test
        /// fails if no result arrives.
        /// </summary>
        static byte[] send(OperType type, string address, string value = null)
        {
            Param param = new Param { index = 9001, address = address, ratio = 1, select = "0", init = "0" };
            DataGridViewRow row = new DataGridViewRow { Tag = param };
            BlockingCollection<CommandResult> results = new BlockingCollection<CommandResult>();
            // Only Debug-window results are kept, so results meant for other pages cannot satisfy
            // the wait.
            CommuncateManager.ResponseResult handler = r => { if (r.FrmType == FrmTypeEnum.Debug) results.Add(r); };
            CommuncateManager comm = CommuncateManager.Create();
            comm.DelegateResult += handler;
            try
            {
                comm.AddToCommand(FrmTypeEnum.Debug, 1, type, new List<DataGridViewRow> { row }, new List<string> { value }, false, 0);
                CommandResult result;
                Assert.True(results.TryTake(out result, 10000), "no result");
                return result.Data;
            }
            finally
            {
                // Unsubscribing in finally stops this handler from collecting the replies of later
                // calls.
                comm.DelegateResult -= handler;
            }
        }

        [Fact]
        public void ReadAndWriteReachTheDrive()
        {
            using (Drive drive = new Drive("0101=3000", "0102=5"))
            {
                Ui.Connect(drive.Port);
                Assert.True(CommuncateManager.Create().getConnect() > 0, Ui.Log);

                CmdRead read = (CmdRead)new CmdRead().Decoder(send(OperType.Read, "0101"), null);
                Assert.Equal(3000, read.Value);

                CmdWrite write = (CmdWrite)new CmdWrite().Decoder(send(OperType.Write, "0102", "1234"), null);
                Assert.Equal(6, write.CommId);
                read = (CmdRead)new CmdRead().Decoder(send(OperType.Read, "0102"), null);
                Assert.Equal(1234, read.Value);

                // btnConnect toggles, so clicking it while connected disconnects and logs
                // Disconnected.
                Ui.Click("btnConnect");
                Assert.Equal(0, CommuncateManager.Create().getConnect());
                Assert.Contains("Disconnected", Ui.Log);
            }
        }

        [Fact]
        public void ExceptionRepliesAndSilenceReachTheResult()
        {
            using (Drive drive = new Drive("0101=3000"))
            {
                Ui.Connect(drive.Port);

                byte[] data = send(OperType.Read, "0300");
                Assert.Equal(new byte[] { 0x83, 0x02 }, new[] { data[1], data[2] });
                data = send(OperType.Write, "0300", "1");
                Assert.Equal(new byte[] { 0x86, 0x02 }, new[] { data[1], data[2] });

                drive.Stop();
                Assert.Equal(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF }, send(OperType.Read, "0101"));
            }
        }
    }
}
