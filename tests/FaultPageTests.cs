using System.Windows.Forms;
using Xunit;

namespace RWTools.Tests
{
    /// <summary>The jobs of frmFault from the main window, against the stand-in.</summary>
    public class FaultPageTests
    {
        static string text(string name)
        {
            Control control = Ui.Find<Control>(name);
            return Ui.Run(() => control.Text);
        }

        /// <summary>Shows the Fault page, as a user does before clicking its buttons.</summary>
        static void show(string page)
        {
            if (CommuncateManager.Create().getConnect() > 0)
                Ui.Click("btnConnect");
            TabControl main = Ui.Find<TabControl>("tabControlMain");
            Ui.Run(() => main.SelectedTab = main.TabPages[page]);
        }

        [Fact]
        public void ReadFaultShowsTheFaultSheetEntryAndFollowsTheDrive()
        {
            show("tabPageFault");
            Ui.Click("btnRead");
            Assert.Contains("comm connect fail, read fault fail", Ui.Log);

            using (Drive drive = new Drive("210B=3", "210A=0", "2000=0"))
            {
                Ui.Connect(drive.Port);
                Ui.Click("btnRead");
                // Register 210B holds the fault number, so 3 shows as Er.03. The name box and the
                // two text boxes are filled from the fault sheet.
                Assert.True(Ui.WaitFor(() => text("tbFaultCode") == "Er.03"), Ui.Log);
                Assert.Equal("Overcurrent", text("tbFaultName"));
                Assert.Equal("Output short circuit or gain too high", text("richTextBox1"));
                Assert.Equal("Check the motor wiring and lower the gains", text("richTextBox2"));

                // Setting 210B to 5 while the page is open changes it to Er.05 without another
                // click, so the page keeps reading the drive.
                drive.Set("210B=5");
                Assert.True(Ui.WaitFor(() => text("tbFaultCode") == "Er.05"));
                Assert.Equal("Overvoltage", text("tbFaultName"));
            }
            show("tabPageParam");
        }

        [Fact]
        public void ResetWritesSevenToRegister2000()
        {
            show("tabPageFault");
            // The reset asks for confirmation, which Ui.Answer's timer answers with Yes.
            Ui.Click("btnFaultset", DialogResult.Yes);
            Assert.Contains("Communication connection failed and cannot be reset", Ui.Log);

            using (Drive drive = new Drive("210B=3", "210A=0", "2000=0"))
            {
                Ui.Connect(drive.Port);
                Ui.Click("btnFaultset", DialogResult.Yes);
                Assert.True(Ui.WaitFor(() => Ui.Log.Contains("The fault reset command has been sent")), Ui.Log);
                Assert.Equal(1, drive.Count("06 2000 7 "));
            }
            show("tabPageParam");
        }
    }
}
