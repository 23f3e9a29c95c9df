/*
 * Drives the parameter page of the main window against a Drive object preloaded with register
 * values, and checks what the grids show and which requests reach the Drive. The static helpers
 * find a tab's UserDataGridView by its tab text, read column 3 (the shown value) or the Param kept
 * in each row's Tag, and run every control access inside Ui.Run. edit and menu set up the grid and
 * then invoke the form's own handlers by name, so each test takes the same path as the user. The
 * tests share one main window and one loaded configuration, so a test that changes the common list
 * or the loaded workbook puts it back before it ends.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DataGridCtrl;
using NPOI.HSSF.UserModel;
using QuaraVo;
using Xunit;

namespace RWTools.Tests
{
    /// <summary>The jobs of frmParamRW and its grids, from the main window, against the stand-in.</summary>
    public class ParamPageTests
    {
        /// <summary>
        /// Address=value pairs loaded into the Drive: Basic shows 0100 to 0102 and Gain shows 0200
        /// to 0202, and 0201 is left out, so reading or writing Speed gain gets an exception reply.
        /// </summary>
        static readonly string[] registers = { "0100=2", "0101=2500", "0102=15", "0200=40", "0202=7", "210A=0" };

        static frmParamRW page { get { return Ui.Find<frmParamRW>("frmParamRW"); } }

        /// <summary>
        /// Each parameter tab holds its UserDataGridView as its first control, and tabs are matched
        /// on their visible text.
        /// </summary>
        static UserDataGridView grid(string tab)
        {
            TabControl tabs = Ui.Find<TabControl>("tabControlParam");
            return Ui.Run(() => (UserDataGridView)tabs.TabPages.Cast<TabPage>().First(p => p.Text == tab).Controls[0]);
        }

        static void select(string tab)
        {
            TabControl tabs = Ui.Find<TabControl>("tabControlParam");
            Ui.Run(() => tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().First(p => p.Text == tab));
        }

        static string value(string tab, int row)
        {
            DataGridView rows = grid(tab).getDataGridView();
            return Ui.Run(() => Convert.ToString(rows.Rows[row].Cells[3].Value));
        }

        /// <summary>
        /// The row's Param carries the status of its last read or write; the tests see success,
        /// error (the Drive refused), fail (no reply) and down.
        /// </summary>
        static string image(string tab, int row)
        {
            DataGridView rows = grid(tab).getDataGridView();
            return Ui.Run(() => ((Param)rows.Rows[row].Tag).image);
        }

        static string[] indexes(string tab)
        {
            DataGridView rows = grid(tab).getDataGridView();
            return Ui.Run(() => rows.Rows.Cast<DataGridViewRow>().Select(r => ((Param)r.Tag).index.ToString()).ToArray());
        }

        /// <summary>
        /// Indexes of the parameters in function 0, the common group, as the loaded configuration
        /// holds them, so tests can check that a grid change reached the model as well as the Com
        /// Param tab.
        /// </summary>
        static int[] common()
        {
            return FunConfigParam.Create().getFunctions().Function.First(f => f.index == 0).Param.Select(p => p.index).ToArray();
        }

        /// <summary>
        /// Null when no frmProgressBar is open, which the read-all and write-all jobs use to signal
        /// that they have ended.
        /// </summary>
        static Form progress()
        {
            return Ui.Run(() => Application.OpenForms.OfType<frmProgressBar>().FirstOrDefault());
        }

        /// <summary>
        /// Setting Value from code does not raise CellEndEdit, so the handler is called directly;
        /// that handler is what starts the single-register write.
        /// </summary>
        static void edit(string tab, int row, string text)
        {
            UserDataGridView user = grid(tab);
            DataGridView rows = user.getDataGridView();
            Ui.Run(() => rows.Rows[row].Cells[3].Value = text);
            Ui.Call(user, "dataGridView1_CellEndEdit", rows, new DataGridViewCellEventArgs(3, row));
        }

        /// <summary>
        /// Rows are selected before the handler runs because the row menu items act on the
        /// selection; Ui.Answer answers Yes to every dialog and returns how many it answered.
        /// </summary>
        static int menu(string tab, string item, params int[] selected)
        {
            UserDataGridView user = grid(tab);
            DataGridView rows = user.getDataGridView();
            Ui.Run(() => { rows.ClearSelection(); foreach (int row in selected) rows.Rows[row].Selected = true; });
            return Ui.Answer(DialogResult.Yes, () => Ui.Call(user, item, null, EventArgs.Empty));
        }

        [Fact]
        public void ReadTheCurrentTabThenAllTabs()
        {
            using (Drive drive = new Drive(registers))
            {
                Ui.Connect(drive.Port);
                select("Basic");
                Ui.Click("btnCurrentRead");
                // Row 2 holds the raw value 15 with ratio 0.1, so it shows 1.5; row 0 holds 2,
                // which is shown as its option text.
                Assert.True(Ui.WaitFor(() => value("Basic", 2) == "1.5"), Ui.Log);
                Assert.Equal("Torque", value("Basic", 0));
                Assert.Equal("2500", value("Basic", 1));
                // A current-tab read on Basic must not touch the Gain registers, so 0200 has not
                // been read yet.
                Assert.Equal(0, drive.Count("03 0200"));

                Ui.Click("btnReadAllParam");
                Assert.True(Ui.WaitFor(() => progress() != null));
                Assert.True(Ui.WaitFor(() => progress() == null && value("Gain", 2) == "7"), Ui.Log);
                Assert.Equal(1, drive.Count("03 0200"));
                // 0201 is missing from the Drive, so the read-all marks Speed gain as error and
                // still goes on to row 2.
                Assert.Equal("error", image("Gain", 1));
            }
        }

        [Fact]
        public void CancelStopsTheRestOfReadAll()
        {
            using (Drive drive = new Drive(registers))
            {
                Ui.Connect(drive.Port);
                // The Drive stops answering, so the read-all stays on its first requests long
                // enough for Cancel to be pressed.
                drive.Stop();
                Ui.Click("btnReadAllParam");
                Assert.True(Ui.WaitFor(() => progress() != null));
                Form bar = progress();
                Ui.Run(() => ((Button)bar.Controls.Find("btnCancel", true)[0]).PerformClick());
                Assert.True(Ui.WaitFor(() => progress() == null));
                // Pumps queued UI work so the status images set as the job ended are in place
                // before they are read.
                Ui.Run(() => Application.DoEvents());
                string[] images = { image("Basic", 0), image("Basic", 1), image("Basic", 2), image("Gain", 0), image("Gain", 1), image("Gain", 2) };
                Assert.Contains("down", images);
            }
        }

        [Fact]
        public void WriteTheCurrentTabThenAllTabs()
        {
            //with the link down, restoring a page's defaults warns once: the question and one warning
            Assert.Equal(2, menu("Basic", "tsMenuItemIniAll_Click"));

            using (Drive drive = new Drive("0100=0", "0101=0", "0102=0", "0200=0", "0201=0", "0202=0", "210A=0"))
            {
                Ui.Connect(drive.Port);
                select("Basic");
                Ui.Click("btnCurrentWrite", DialogResult.Yes);
                // The trailing space ends the address field, so "06 0100 " cannot match a longer
                // address.
                Assert.True(Ui.WaitFor(() => drive.Count("06 0100 ") == 1 && drive.Count("06 0101 ") == 1 && drive.Count("06 0102 ") == 1), Ui.Log);
                Assert.Equal(0, drive.Count("06 02"));

                Ui.Click("ourButton1", DialogResult.Yes);
                // Write-all waits for the Speed gain write of 25 and for the progress window to
                // close; the read-only 0202 is never written.
                Assert.True(Ui.WaitFor(() => drive.Count("06 0201 25 ") == 1 && progress() == null), Ui.Log);
                Assert.Equal(0, drive.Count("06 0202"));
                Assert.Equal(1, drive.Count("06 0200 40 "));

                //restoring the defaults of selected rows passes over the read-only Firmware version
                menu("Gain", "tsipMenuItemIniRows_Click", 1, 2);
                // A second write of 25 to 0201 shows that 25 is its default and that row 2 is
                // skipped.
                Assert.True(Ui.WaitFor(() => drive.Count("06 0201 25 ") == 2), Ui.Log);
                Assert.Equal(0, drive.Count("06 0202"));
            }
        }

        [Fact]
        public void EditWritesOneValueAndShowsRefusalAndSilence()
        {
            using (Drive drive = new Drive(registers))
            {
                Ui.Connect(drive.Port);
                edit("Basic", 1, "2400");
                Assert.True(Ui.WaitFor(() => image("Basic", 1) == "success"), Ui.Log);
                Assert.Equal(1, drive.Count("06 0101 2400 "));

                // An empty value brings up a message box, answered OK here, and nothing is sent;
                // after the pause the count of writes to 0101 is still 1.
                Ui.Answer(DialogResult.OK, () => edit("Basic", 1, ""));
                System.Threading.Thread.Sleep(500);
                Assert.Equal(1, drive.Count("06 0101"));

                edit("Gain", 1, "33");
                Assert.True(Ui.WaitFor(() => image("Gain", 1) == "error"));
                // Exception reply 0x86 is function 06 with its high bit set, and code 02 is the
                // Modbus illegal data address, which the log shows under the parameter's name.
                Assert.Contains("Function code (Speed gain) returns (0x86): 02 Illegal data address", Ui.Log);

                drive.Stop();
                edit("Gain", 0, "41");
                Assert.True(Ui.WaitFor(() => image("Gain", 0) == "fail"));
                Assert.Contains("Function code (Position gain) communication error", Ui.Log);
            }
        }

        [Fact]
        public void DifferentParametersFollowReadsAndWrites()
        {
            using (Drive drive = new Drive(registers))
            {
                Ui.Connect(drive.Port);
                select("Basic");
                Ui.Click("btnCurrentRead");
                // After a read, 0101 holds 2500, which differs from its default, so index 101
                // joins the Different parameters tab.
                Assert.True(Ui.WaitFor(() => indexes("Different parameters").Contains("101")), Ui.Log);
                edit("Basic", 1, "3000");
                // Writing 3000, its default, takes 101 back off that tab.
                Assert.True(Ui.WaitFor(() => !indexes("Different parameters").Contains("101")), Ui.Log);
            }
        }

        [Fact]
        public void CommonMenuChangesComParamAndTheLoadedFunctions()
        {
            // Com Param already holds 101, so adding Gain row 0 (index 200) gives two rows, and
            // function 0 changes with the grid.
            menu("Gain", "tsMenuItemCommon_Click", 0);
            Assert.Equal(new[] { "101", "200" }, indexes("Com Param"));
            Assert.Equal(new[] { 101, 200 }, common());

            menu("Com Param", "tsMenuItemDelRows_Click", 1);
            Assert.Equal(new[] { "101" }, indexes("Com Param"));
            Assert.Equal(new[] { 101 }, common());

            menu("Com Param", "tsMenuItemDelAll_Click");
            Assert.Empty(indexes("Com Param"));
            Assert.Empty(common());

            // Adding Basic row 1 (index 101) back restores the common list the other tests start
            // from.
            menu("Basic", "tsMenuItemCommon_Click", 1);
            Assert.Equal(new[] { 101 }, common());
        }

        [Fact]
        public void SaveExportAndImportTheWorkbook()
        {
            FunConfigParam config = FunConfigParam.Create();
            string path = config.getProjectInfo().Path;
            menu("Gain", "tsMenuItemCommon_Click", 0);
            // The first row of the sheet holds the headers, so index cells are read from row 1 to
            // LastRowNum.
            Ui.Click("btnSaveParam");
            Assert.Contains("Save parameters successfully", Ui.Log);
            using (FileStream file = File.OpenRead(path))
            {
                var sheet = new HSSFWorkbook(file).GetSheet("Common;0");
                Assert.Equal(new[] { "101", "200" }, Enumerable.Range(1, sheet.LastRowNum).Select(r => sheet.GetRow(r).GetCell(0).ToString()).ToArray());
            }
            // Removes 200 and saves again, so the project workbook on disk is as it was.
            menu("Com Param", "tsMenuItemDelRows_Click", 1);
            Ui.Click("btnSaveParam");

            string exported = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xls");
            Assert.Equal(1, config.SaveFunctions(exported, false));
            HSSFWorkbook workbook;
            using (FileStream file = File.OpenRead(exported))
                workbook = new HSSFWorkbook(file);
            // The text before the semicolon of a sheet name becomes the tab text, so after the
            // import the Gain tab shows as Tuning.
            workbook.SetSheetName(workbook.GetSheetIndex("Gain;2"), "Tuning;2");
            using (FileStream file = File.Create(exported))
                workbook.Write(file);

            //the default save keeps each parameter's address prefix
            Param speed = config.getFunctions().Function.First(f => f.index == 1).Param[1];
            speed.EEPROM = "1000";
            string defaults = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xml");
            Assert.True(config.saveFunctions(defaults, true));
            // The shared Param is reset before the check, so later tests never see the changed
            // EEPROM value.
            speed.EEPROM = "";
            Assert.Contains("<EEPROM>1000</EEPROM>", File.ReadAllText(defaults));

            try
            {
                Assert.NotNull(config.analyzeExcel(exported));
                Assert.Equal(3, config.getFaultComments().Count);
                Assert.Equal(1, config.setPath(exported));
                Ui.Call(page, "updateFunction");
                TabControl tabs = Ui.Find<TabControl>("tabControlParam");
                Assert.Equal(new[] { "Com Param", "Basic", "Tuning", "Different parameters" },
                    Ui.Run(() => tabs.TabPages.Cast<TabPage>().Select(p => p.Text).ToArray()));
                Assert.Equal(3, grid("Tuning").getDataGridView().Rows.Count);
            }
            finally
            {
                // Reloads the project workbook and rebuilds the tabs, so Gain is back for later
                // tests even when an assertion above fails.
                config.analyzeExcel(path);
                config.setPath(path);
                Ui.Call(page, "updateFunction");
            }
        }
    }
}
