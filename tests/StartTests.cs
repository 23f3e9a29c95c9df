/*
 * Checks the main window right after start-up: its two pages, the parameter tabs built from the
 * loaded workbook with their row counts, the first common parameter, the default baud rate, and
 * how a connection to a port that does not exist is reported and leaves the button ready to
 * connect again.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace RWTools.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowHostsBothPagesWithTheWorkbooksTabs()
        {
            TabControl main = Ui.Find<TabControl>("tabControlMain");
            Assert.Equal(new[] { "Param R/W", "Fault" }, Ui.Run(() => main.TabPages.Cast<TabPage>().Select(p => p.Text).ToArray()));

            TabControl param = Ui.Find<TabControl>("tabControlParam");
            Assert.Equal(new[] { "Com Param", "Basic", "Gain", "Different parameters" },
                Ui.Run(() => param.TabPages.Cast<TabPage>().Select(p => p.Text).ToArray()));
            // Skips Com Param and counts the rows of Basic and Gain.
            Assert.Equal(new[] { 3, 3 }, Ui.Run(() => param.TabPages.Cast<TabPage>().Skip(1).Take(2)
                .Select(p => ((DataGridView)p.Controls.Find("dataGridView1", true)[0]).Rows.Count).ToArray()));
            Assert.Equal("Speed limit", Ui.Run(() => ((DataGridView)param.TabPages[0].Controls.Find("dataGridView1", true)[0]).Rows[0].Cells[2].Value));
            Assert.Equal("9600", Ui.Run(() => Ui.Find<ComboBox>("cbBaudRate").Text));
        }

        [Fact]
        public void ConnectWithNoDriveLogsTheFailure()
        {
            Ui.Connect("/nonexistent/ttyNONE");
            Assert.Contains("Connection failed", Ui.Log);
            // getConnect returns 0 when no link is open, and the button keeps its Connect text.
            Assert.Equal(0, CommuncateManager.Create().getConnect());
            Assert.Equal("Connect", Ui.Run(() => Ui.Find<Button>("btnConnect").Text));
        }
    }
}
