/*
 * Runs the parameter read/write screen, with one tab per configured function group, each holding a
 * UserDataGridView, plus a final "Different parameters" tab. Grids send read and write requests
 * through SendToCmd to the CommuncateManager singleton. Its DelegateResult callback,
 * responseResult, decodes each reply and uses Invoke to hand it to the UI thread. There
 * showReturnResult looks up the grid for the reply's tab index in m_UserDataGridList and passes
 * the result to it. For batch operations the number of expected replies goes into m_moreTotal and
 * a modal frmProgressBar is shown; each batch reply advances that bar through delegateIncrease,
 * and cancelling the bar cancels the queued commands. Importing a spreadsheet rebuilds every tab
 * except the common one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using QuaraVo;
using RWData;
using System.Threading;
using DataGridCtrl;


namespace RWTools
{
    public partial class frmParamRW : frmBase
    {
        /// <summary>
        /// Function configuration loaded from FunConfigParam in setFunctions; its type and
        /// Mproperty are passed to every grid's AddData.
        /// </summary>
        Functions m_Functions = null;

        /// <summary>
        /// Parameters keyed by Param.index, kept by updateEepromList: Write replies add or replace
        /// an entry and WriteEeprom replies remove it.
        /// </summary>
        Dictionary<int, Param> m_EepromParam = null;

        /// <summary>
        /// Grid on the "Different parameters" tab; it must exist before the other grids are built,
        /// because they wire DelegateAddDifferParams to it.
        /// </summary>
        UserDataGridView m_userDataGridViewDiffer;
        /// <summary>
        /// Maps a function index (the tab index carried in commands and replies) to its grid;
        /// Dictionary.Add throws if two functions share an index.
        /// </summary>
        Dictionary<int, UserDataGridView> m_UserDataGridList = new Dictionary<int, UserDataGridView>();

        /// <summary>
        /// When true, SendToCmd turns Write requests into WriteEeprom, and responseResult turns
        /// WriteEeprom replies back into Write for display.
        /// </summary>
        bool m_bEerpom = false;
        /// <summary>
        /// True while a multi-page read or write is running; only then does cancelling the progress
        /// bar cancel queued commands.
        /// </summary>
        bool m_bmoreRead = false;
        frmProgressBar m_frmProcessBar = null;
        /// <summary>
        /// Points at the progress bar's Increase only while the bar is showing, and is null
        /// otherwise.
        /// </summary>
        IncreaseHandle delegateIncrease = null;
        /// <summary>
        /// Number of replies the next progress bar expects; the bar is created with this value.
        /// </summary>
        int m_moreTotal = 0;
        string m_lbshowtext = "";
        /// <summary>
        /// Chooses which queued commands a cancel removes: true cancels Write, false cancels Read.
        /// </summary>
        bool m_currentRW = false;

        /// <summary>
        /// Signature of frmProgressBar.Increase, called once per batch reply with a step of 1.
        /// </summary>
        delegate bool IncreaseHandle(int nValue);
        public frmParamRW()
        {
            InitializeComponent();
            m_frmType = FrmTypeEnum.ParamterRW;

            inicolor();

            // False means the common grid has no handlers yet, so setFunctions subscribes them
            // this one time.
            setFunctions(false);
            m_EepromParam = new Dictionary<int, Param>();
            // Mouse wheel over the tab strip moves to the next or previous tab.
            tabControlParam.MouseWheel += new MouseEventHandler(tabControlParam_MouseWheel);
        }

        /// <summary>
        /// Moves one tab per wheel event and stops at both ends instead of wrapping. With 3 tabs:
        /// at tab 0, wheel down gives (0 - 1) % 3 = -1, which is clamped to 0. At tab 2, wheel up
        /// gives 3 % 3 = 0, which is reset to 2.
        /// </summary>
        private void tabControlParam_MouseWheel(object sender, MouseEventArgs e)
        {
            TabControl ctrl = sender as TabControl;
            int currentindex = ctrl.SelectedIndex;
            int count = ctrl.TabPages.Count;
            // Math.Sign reduces any delta to -1, 0 or +1, so a fast scroll still moves only one
            // tab. C# % keeps the sign of the left operand, which is why a negative result is
            // possible.
            int index = (ctrl.SelectedIndex + Math.Sign(e.Delta)) % count;
            if (index < 0)
            {
                index = 0;
            }
            else if (currentindex == count - 1 && index == 0)
            {
                index = count - 1;
            }

            ctrl.SelectedIndex = index;
            ctrl.TabPages[index].Focus();
        }

        private void inicolor()
        {
            // Same colour as the designer's BackColor for the common grid, so the form and grid
            // background match.
            this.BackColor = Color.FromArgb(255, 254, 249);
            splitterright.BackColor = Color.FromArgb(51, 102, 204);

            this.panel1.BackColor = Color.FromArgb(51, 102, 204);
            panel1.ForeColor = Color.FromArgb(255, 255, 255);
        }

        /// <summary>
        /// Builds the grids and tabs from the function configuration. bExist is true when the
        /// common grid and its handlers survive from an earlier build (see updateFunction).
        /// </summary>
        private void setFunctions(bool bExist)
        {
            FunConfigParam funConfig = FunConfigParam.Create();
            m_Functions = funConfig.getFunctions();
            // Must run before the loop: the default branch wires each new grid to
            // m_userDataGridViewDiffer, which this call creates.
            TabPage differPage = createDifferParamPage();
            foreach (Function item in m_Functions.Function)
            {
                // The common group reuses the designer's grid and tab, the real-time group gets no
                // tab, and every other group gets a new tab.
                switch (item.index)
                {
                    case CommonValues.CommonParam:
                        // Loads the detailed definition for this one group; only its first
                        // Function is given to the common grid.
                        Functions funtemp = funConfig.getFunctions(item.name, item.index);
                        userDataGridViewCommon.AddData(FrmTypeEnum.ParamterRW, m_Functions.type, m_Functions.Mproperty, funtemp.Function[0]);
                        // Skipped on a rebuild so the same handler is not subscribed twice and
                        // called twice per event.
                        if (!bExist)
                        {
                            userDataGridViewCommon.DelegateSendCmd += new UserDataGridView.SendCmd(SendToCmd);
                            userDataGridViewCommon.DelegateShowMsg += new UserDataGridView.ShowMessage(showmessage);
                            userDataGridViewCommon.DelegateModifyParams += new UserDataGridView.ModifyParams(modifyParams);
                            userDataGridViewCommon.DelegateConnected += new UserDataGridView.Connected(connectStatus);
                            userDataGridViewCommon.DelegateComment += new UserDataGridView.ShowComment(showCodeComment);
                            userDataGridViewCommon.Dock = DockStyle.Fill;
                        }


                        //普通参数
                        m_UserDataGridList.Add(CommonValues.CommonParam, userDataGridViewCommon);
                        break;
                    case CommonValues.RealParam:
                        break;
                    default:
                        TabPage Page = new TabPage(item.name);
                        Page.Margin = new Padding(3);

                        UserDataGridView userDataGridView = createUserDataGridView(item);
                        Page.Controls.Add(userDataGridView);
                        tabControlParam.TabPages.Add(Page);
                        break;
                }
            }
            differPage.Controls.Add(m_userDataGridViewDiffer);
            // Added after the loop, so the differences tab is always the last tab.
            tabControlParam.TabPages.Add(differPage);
            CommuncateManager comm = CommuncateManager.Create();
            // Every build subscribes responseResult; updateFunction unsubscribes first, so only
            // one subscription is active.
            comm.DelegateResult += new CommuncateManager.ResponseResult(responseResult);
        }

        /// <summary>
        /// Creates the "Different parameters" tab, but the grid is added to it later in
        /// setFunctions, after the other grids are built. read = 1 is set on the function passed to
        /// the grid.
        /// </summary>
        private TabPage createDifferParamPage()
        {
            TabPage page = new TabPage("Different parameters");
            page.Margin = new Padding(3);

            Function item = new Function();
            item.index = CommonValues.DifferParam;
            item.name = "Different parameters";
            item.read = 1;

            m_userDataGridViewDiffer = createUserDataGridView(item);

            return page;
        }


        private void frmParamRW_FormClosed(object sender, FormClosedEventArgs e)
        {
            CommuncateManager comm = CommuncateManager.Create();
            // Delegates compare equal by target and method, so this new delegate removes the one
            // added in setFunctions. Without it the singleton would keep calling into a closed
            // form.
            comm.DelegateResult -= new CommuncateManager.ResponseResult(responseResult);
        }

        /// <summary>
        /// Creates a filled grid for one function, wires it to this form's handlers, and registers
        /// it under item.index.
        /// </summary>
        private UserDataGridView createUserDataGridView(Function item)
        {
            UserDataGridView userDataGridView = new UserDataGridView();
            userDataGridView.AddData(FrmTypeEnum.ParamterRW, m_Functions.type, m_Functions.Mproperty, item);
            userDataGridView.DelegateSendCmd += new UserDataGridView.SendCmd(SendToCmd);
            userDataGridView.DelegateShowMsg += new UserDataGridView.ShowMessage(showmessage);
            userDataGridView.DelegateModifyParams += new UserDataGridView.ModifyParams(modifyParams);
            userDataGridView.DelegateConnected += new UserDataGridView.Connected(connectStatus);

            // The differences grid is the target of the add-to-common and add-to-difference
            // requests, so it does not get these handlers itself.
            if (item.index != CommonValues.DifferParam)
            {
                userDataGridView.DelegateAddParams += new UserDataGridView.AddParams(this.userDataGridViewCommon.addCommonParams);
                userDataGridView.DelegateAddDifferParams += new UserDataGridView.AddDifferParams(m_userDataGridViewDiffer.AddToDifferPage);
            }
            userDataGridView.DelegateComment += new UserDataGridView.ShowComment(showCodeComment);
            userDataGridView.Dock = DockStyle.Fill;
            userDataGridView.Margin = new Padding(0);

            m_UserDataGridList.Add(item.index, userDataGridView);
            return userDataGridView;
        }

        /// <summary>
        /// Called by a grid for each request. tabIndex tells responseResult which grid a reply
        /// belongs to, and isBatch = 1 makes each reply advance the progress bar. The return value
        /// comes from the manager.
        /// </summary>
        int SendToCmd(int tabIndex, OperType type, List<DataGridViewRow> pList, List<string> valueList,bool bFirst, int isBatch)
        {
            if (m_bEerpom && type == OperType.Write)
            {
                type = OperType.WriteEeprom;
            }
            
            CommuncateManager comm = CommuncateManager.Create();
            return comm.AddToCommand(FrmTypeEnum.ParamterRW, tabIndex, type, pList, valueList, bFirst, isBatch);
        }

        /// <summary>
        /// Joins the indexes of the given parameters with commas and stores them for this screen.
        /// For indexes 3, 7 and 12 it stores "3,7,12"; an empty list stores "".
        /// </summary>
        void modifyParams(List<Param> param, int index)
        {
            StringBuilder strbuilder = new StringBuilder();
            foreach (Param item in param)
            {
                strbuilder.Append(item.index).Append(",");
            }
            if (strbuilder.Length > 0)
            {
                // Removes the trailing comma left by the loop; the length check keeps an empty
                // string from going negative.
                strbuilder.Length -= 1;
            }

            FunConfigParam funConfig = FunConfigParam.Create();
            funConfig.setFunCodes(FrmTypeEnum.ParamterRW, strbuilder.ToString());
        }

        bool connectStatus()
        {
            CommuncateManager comm = CommuncateManager.Create();
            // Any positive value from getConnect counts as connected.
            return (comm.getConnect() > 0);
        }

        void showCodeComment(Param param)
        {

        }


        /// <summary>
        /// 返回命令结果
        /// </summary>
        /// <param name="result"></param>
        void responseResult(CommandResult result)
        {
            try
            {
                // Each reply waits 100 ms before it is handled, on the thread that raised
                // DelegateResult.
                Thread.Sleep(100);
                // Every open screen gets all results, so replies for other form types are ignored
                // here.
                if (result.FrmType == FrmTypeEnum.ParamterRW)
                {
                    byte[] data = result.Data;
                    if (data != null && data.Length > 0)
                    {
                        // The grid row that issued the command comes back in Tag and is passed to
                        // the grid's ShowResult.
                        DataGridViewRow row = (DataGridViewRow)result.Tag;
                        IProtocol cmd = null;

                        OperType type = result.CmdType;
                        if (type == OperType.WriteEeprom && m_bEerpom)
                        {
                            type = OperType.Write;
                        }

                        // The second byte of a reply is the command code; read and write replies,
                        // including their error variants, are decoded into the matching protocol
                        // object.
                        switch (data[1])
                        {
                            case CommandCode.CMD_Read:
                            case CommandCode.CMD_Read_Error:
                                {
                                    CmdRead readCmd = new CmdRead();
                                    readCmd.Decoder(data, null);
                                    cmd = readCmd;
                                    break;
                                }
                            case CommandCode.CMD_Write:
                            case CommandCode.CMD_Write_Error:
                                {
                                    CmdWrite writeCmd = new CmdWrite();
                                    writeCmd.Decoder(data, null);
                                    cmd = writeCmd;
                                    break;
                                }
                            default:
                                {
                                    cmd = new CmdError();
                                    // A reply whose first five bytes are all equal is a status
                                    // marker: all 0xFF marks a connection error, and all 0xFE
                                    // marks a reply that should not be shown. Any other unknown
                                    // reply keeps its command type.
                                    if (data.Length > 4 && data[0] == data[1] && data[1] == data[2] && data[2] == data[3] && data[3]==data[4])
                                    {
                                        if (data[0] == 0xFF)
                                        {
                                            type = OperType.ConnectError;
                                        }
                                        else if (data[0] == 0xFE)  //不显示
                                        {
                                            type = OperType.TYPE_NODEAL;
                                        }
                                    }
                                    break;
                                }
                        }
                        DelegateShowResult showresult = new DelegateShowResult(showReturnResult);
                        // Invoke runs showReturnResult on the UI thread and waits for it, because
                        // grid controls may only be changed there.
                        this.Invoke(showresult, result.SelectTabIndex, cmd, row, type);
                    }
                    // && binds tighter than ||, so this holds for batch Read or Write replies and
                    // for any EepromTab reply. It uses the unadjusted CmdType and runs even when
                    // Data was empty, so every expected reply still moves the bar.
                    if (result.IsBatch == 1 && (result.CmdType == OperType.Read || result.CmdType == OperType.Write) || result.SelectTabIndex == CommonValues.EepromTab)
                    {
                        try
                        {
                            if (delegateIncrease != null)
                            {
                                this.Invoke(delegateIncrease, 1);
                            }
                            else
                            {
                                // Reached when a batch reply comes in while no progress bar is
                                // showing, such as after it was closed or cancelled.
                                showmessage("Call progress exception", MsgType.MSG_ERROR);
                            }
                        }
                        catch (Exception exc)
                        {
                            showmessage("Call progress exception：" + exc.Message, MsgType.MSG_ERROR);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                showmessage("Return data exception：" + e.Message, MsgType.MSG_ERROR);
            }
        }

        //index 命令中tabPage的编号
        delegate void DelegateShowResult(int index, IProtocol cmd, DataGridViewRow row, OperType type);
        /// <summary>
        /// Gives a decoded reply to the grid for its tab index. When the grid reports a Param, its
        /// value is also written into the function configuration, so later saves and exports
        /// contain the device value.
        /// </summary>
        void showReturnResult(int tabIndex, IProtocol cmd, DataGridViewRow row, OperType type)
        {
            UserDataGridView usergrid = getUserDataGridView(tabIndex);
            if (usergrid != null)
            {
                Param result = usergrid.ShowResult(cmd, row, type);
                if (result != null)
                {
                    FunConfigParam funconfig = FunConfigParam.Create();
                    funconfig.updateFunParamValue(result.index, result.select);
                }
            }
            else 
            {
                //批量写入
                if (tabIndex == CommonValues.EepromTab)
                {
                    CmdWrite write = cmd as CmdWrite;
                    if (write != null && write.CommId == CommandCode.CMD_Write)
                    {

                    }
                }
            }
        }

        /// <summary>
        /// Keeps m_EepromParam in step with replies: a Write adds or replaces the parameter by
        /// index, and a WriteEeprom removes it. Other types leave it unchanged.
        /// </summary>
        void updateEepromList(OperType type, Param result)
        {
            if (type == OperType.Write)
            {
                if (m_EepromParam.ContainsKey(result.index))
                {
                    m_EepromParam[result.index] = result;
                }
                else
                {
                    m_EepromParam.Add(result.index, result);
                }
            }
            else if (type == OperType.WriteEeprom)
            {
                if (m_EepromParam.ContainsKey(result.index))
                {
                    m_EepromParam.Remove(result.index);
                }
            }
        }

        /// <summary>
        /// Returns null for tab indexes with no grid, such as EepromTab, which showReturnResult
        /// handles separately.
        /// </summary>
        UserDataGridView getUserDataGridView(int index)
        {
            if (m_UserDataGridList.ContainsKey(index))
            {
                return m_UserDataGridList[index];
            }
            else
                return null;

        }

        private void tsbtnCurrentRead_Click(object sender, EventArgs e)
        {

        }

        private void tsbtnReadAllParam_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Reads every parameter on one tab. The tab's first control must be a UserDataGridView. An
        /// empty grid sends nothing and returns 0; any exception is reported and also returns 0.
        /// </summary>
        int selectCurrentPage(TabPage selpage, int isBatch)
        {
            string tabText = selpage.Text;
            try
            {
                UserDataGridView userDataGridView = (UserDataGridView)selpage.Controls[0];
                if (userDataGridView.getDataGridView().Rows.Count == 0)
                {
                    return 0;
                }
                return userDataGridView.readAllParameters(isBatch);
            }
            catch (Exception ee)
            {
                showmessage(string.Format("Select the current page({1})abnormal：{0}", ee.Message, tabText), MsgType.MSG_ERROR);
            }
            return 0;
        }

        /// <summary>
        /// Runs on the UI thread through BeginInvoke. ShowDialog blocks until the bar closes, and
        /// only then are the bar and delegateIncrease cleared, so delegateIncrease is set exactly
        /// while the dialog is open.
        /// </summary>
        void createProcessBar()
        {
            //比较耗时 主要是加载数据比较耗时
            m_frmProcessBar = new frmProgressBar(m_moreTotal);
            delegateIncrease = new IncreaseHandle(m_frmProcessBar.Increase);
            m_frmProcessBar.DelegateCancel += new frmProgressBar.CancelShow(cancleProcessBar);
            m_frmProcessBar.setLBShowTxt(m_lbshowtext);
            m_frmProcessBar.ShowDialog();

            m_frmProcessBar = null;
            delegateIncrease = null;
        }

        /// <summary>
        /// Run when the user cancels the bar. Clearing m_bmoreRead makes a second cancel do
        /// nothing. For a multi-page run it cancels queued Write or Read commands according to
        /// m_currentRW.
        /// </summary>
        void cancleProcessBar()
        {
            m_moreTotal = 0;
            if (m_bmoreRead)
            {
                m_bmoreRead = false;
                CommuncateManager comm = CommuncateManager.Create();
                comm.CancelCommand(FrmTypeEnum.ParamterRW, m_currentRW ? OperType.Write : OperType.Read);
            }
        }

        private void tsbtnCurrentWrite_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Sends parameters as one batch WriteEeprom under EepromTab. Each Param rides in the Tag
        /// of a new row, and valueList follows the same order. Each EepromTab reply advances the
        /// bar sized to pList.Count.
        /// </summary>
        int sendEepromParam(List<Param> pList)
        {
            List<DataGridViewRow> rowList = new List<DataGridViewRow>();
            List<string> valueList = new List<string>();
            foreach (Param item in pList)
            {
                DataGridViewRow row = new DataGridViewRow();
                row.Tag = item;
                valueList.Add(item.select);
                rowList.Add(row);
            }
            m_moreTotal = pList.Count;
            m_lbshowtext = "Batch writing，Wait...";
            MethodInvoker mi = new MethodInvoker(createProcessBar);
            // BeginInvoke only queues the modal dialog, so this method goes on to send the
            // commands instead of waiting for the bar to close.
            this.BeginInvoke(mi);
            Thread.Sleep(500);
            return SendToCmd(CommonValues.EepromTab, OperType.WriteEeprom, rowList, valueList, true, 1);
        }

        private void tsbtnbacthWriteall_Click(object sender, EventArgs e)
        {

        }

        private void tsbtnSaveParam_Click(object sender, EventArgs e)
        {

        }

        private void tsbtnSaveDefaultParam_Click(object sender, EventArgs e)
        {
            try
            {
                FunConfigParam funconfig = FunConfigParam.Create();
                ProjectInfo info = funconfig.getProjectInfo();
                // The true flag and the project path mark this as the default save; a success
                // message appears only when the call returns true.
                bool Bres = funconfig.saveFunctions(info.Path, true);
                if (Bres)
                {
                    showmessage(string.Format("Default saved successfully"), MsgType.MSG_INFO);
                }
            }
            catch (Exception ee)
            {
                showmessage(string.Format("Save the default exception：{0}", ee.Message), MsgType.MSG_ERROR);
            }
        }

        private void tsbtnExportParam_Click(object sender, EventArgs e)
        {
            try
            {
                SaveFileDialog sFileDialog = new SaveFileDialog();
                sFileDialog.Filter = "xml files|*.xml";
                if (sFileDialog.ShowDialog() == DialogResult.OK)
                {
                    string filename = sFileDialog.FileName;
                    FunConfigParam funconfig = FunConfigParam.Create();
                    // Writes the current configuration to the chosen XML file with the false flag.
                    bool Bres = funconfig.saveFunctions(filename, false);
                    if (Bres)
                    {
                        showmessage(string.Format("Export parameters successfully"), MsgType.MSG_INFO);
                    }
                }
            }
            catch (Exception ee)
            {
                showmessage(string.Format("Derived parameter exception：{0}", ee.Message), MsgType.MSG_ERROR);
            }
        }

        private void toolStripbtnManager_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Rebuilds the screen after an import. The designer's common tab and grid are kept; all
        /// other tabs are disposed and recreated by setFunctions(true).
        /// </summary>
        void updateFunction()
        {
            m_UserDataGridList.Clear();

            CommuncateManager comm = CommuncateManager.Create();
            // Removed here because setFunctions subscribes it again.
            comm.DelegateResult -= new CommuncateManager.ResponseResult(responseResult);

            // Iterates over a copy, because removing pages from TabPages while enumerating it
            // directly would break the loop.
            foreach (TabPage page in new System.Collections.ArrayList(tabControlParam.TabPages))
            {
                UserDataGridView userGrid = (UserDataGridView)page.Controls[0];
                if (userGrid.getTabIndex() != CommonValues.CommonParam)
                {
                    tabControlParam.TabPages.Remove(page);
                    page.Dispose();
                }
            }
            setFunctions(true);
        }


        /// <summary>
        /// Clears the row selection of the grid on the newly selected tab; an empty grid is left
        /// alone.
        /// </summary>
        private void tabControlParam_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                UserDataGridView userGrid = (UserDataGridView)tabControlParam.TabPages[tabControlParam.SelectedIndex].Controls[0];
                DataGridView m_datagrid = userGrid.getDataGridView();
                if (m_datagrid.Rows.Count == 0)
                {
                    return;
                }
                m_datagrid.ClearSelection();
            }
            catch (Exception ee)
            {
                showmessage(string.Format("Clear options exceptions when switching tabs：{0}", ee.Message), MsgType.MSG_ERROR);
            }
        }

        private void btnCurrentRead_Click(object sender, EventArgs e)
        {
            if (!connectStatus())
            {
                showmessage(string.Format("Comm conn failed. Cannot read parameters"), MsgType.MSG_ERROR);
                return;
            }
            // A single-page read is not a multi-page run, so cancelling a bar does not cancel it;
            // isBatch 0 also keeps its replies from moving any bar.
            m_bmoreRead = false;
            selectCurrentPage(tabControlParam.SelectedTab, 0);
        }

        private void btnCurrentWrite_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Batch write data?", "Warm prompt", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                string name = "";
                try
                {
                    if (!connectStatus())
                    {
                        showmessage(string.Format("Comm conn failed. Unable to batch write parameters"), MsgType.MSG_ERROR);
                        return;
                    }
                    TabPage anltabPage = tabControlParam.SelectedTab;
                    UserDataGridView usergrid = (UserDataGridView)anltabPage.Controls[0];
                    name = anltabPage.Text;
                    if (usergrid.getDataGridView().Rows.Count == 0)
                    {
                        showmessage(string.Format("Parameter list is empty. Batch write failed"), MsgType.MSG_ERROR);
                        return;
                    }
                    showmessage(string.Format("Send current page({0})Batch write command", name), MsgType.MSG_INFO);
                    // Writes the current tab without the batch flag, so no progress bar is shown
                    // or advanced.
                    usergrid.WriteCurrentPageParameters(false, 0);
                }
                catch (Exception ee)
                {
                    showmessage(string.Format("Send current group({1})Batch write exceptions：{0}", ee.Message, name), MsgType.MSG_ERROR);
                }
            }
        }

        private void btnReadAllParam_Click(object sender, EventArgs e)
        {
            if (!connectStatus())
            {
                showmessage(string.Format("Comm conn failed. Cannot read parameters in batch"), MsgType.MSG_ERROR);
                return;
            }
            // Counts the rows of every tab except the differences tab, one expected reply per row.
            // For tabs with 10 and 20 rows plus a differences tab with 5, the bar expects 30.
            int total = 0;
            for (int i = 0; i < tabControlParam.TabPages.Count; i++)
            {
                UserDataGridView usergrid = (UserDataGridView)tabControlParam.TabPages[i].Controls[0];
                if (usergrid.getTabIndex() != CommonValues.DifferParam)
                {
                    total += usergrid.getDataGridView().Rows.Count;
                }
            }
            // With no rows no bar is shown; the loop below still runs, and each empty tab sends
            // nothing.
            if (total > 0)
            {
                m_moreTotal = total;
                m_lbshowtext = "Batch reading of parameters，Wait...";
                MethodInvoker mi = new MethodInvoker(createProcessBar);
                this.BeginInvoke(mi);
                Thread.Sleep(500);
            }
            // Tells cancleProcessBar to cancel queued Read commands.
            m_currentRW = false;
            m_bmoreRead = true;
            for (int i = 0; i < tabControlParam.TabPages.Count; i++)
            {
                TabPage anltabPage = tabControlParam.TabPages[i];
                UserDataGridView usergrid = (UserDataGridView)anltabPage.Controls[0];
                if (usergrid.getTabIndex() != CommonValues.DifferParam)
                {
                    // isBatch 1 marks each reply so it advances the bar.
                    selectCurrentPage(anltabPage, 1);
                }
            }
        }

        private void btnSaveParam_Click(object sender, EventArgs e)
        {
            try
            {
                FunConfigParam funconfig = FunConfigParam.Create();
                ProjectInfo info = funconfig.getProjectInfo();
                // SaveFunctions returns a count; only a positive result shows the success message.
                int res = funconfig.SaveFunctions(info.Path, true);
                if (res > 0)
                {
                    showmessage(string.Format("Save parameters successfully"), MsgType.MSG_INFO);
                }
            }
            catch (Exception ee)
            {
                showmessage(string.Format("Save parameter exception：{0}", ee.Message), MsgType.MSG_ERROR);
            }

        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                // Disabled while the dialog and save run, and re-enabled in finally even if an
                // exception is thrown.
                btnExport.Enabled = false;
                SaveFileDialog sFileDialog = new SaveFileDialog();
                sFileDialog.Filter = "*.xls|*.xls";
                if (sFileDialog.ShowDialog() == DialogResult.OK)
                {
                    string filename = sFileDialog.FileName;
                    FunConfigParam funconfig = FunConfigParam.Create();
                    funconfig.SaveFunctions(filename, false);
                    showmessage(string.Format("Export parameters successfully"), MsgType.MSG_INFO);
                }
            }
            catch (Exception ee)
            {
                showmessage(string.Format("Derived parameter exception：{0}", ee.Message), MsgType.MSG_ERROR);
            }
            finally
            {
                btnExport.Enabled = true;
            }
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            try
            {
                btnImport.Enabled = false;
                OpenFileDialog sFileDialog = new OpenFileDialog();
                sFileDialog.Filter = "*.xls|*.xls";
                if (sFileDialog.ShowDialog() == DialogResult.OK)
                {
                    string filename = sFileDialog.FileName;
                    FunConfigParam funconfig = FunConfigParam.Create();
                    // A null result from parsing leaves the configuration and tabs unchanged and
                    // shows no message.
                    Functions funtemp = funconfig.analyzeExcel(filename);
                    if (funtemp != null)
                    {
                        // A positive result from setPath means the imported file is now the active
                        // configuration, so the tabs are rebuilt from it.
                        int res = funconfig.setPath(filename);
                        if (res > 0)
                        {
                            //更新页
                            updateFunction();
                        }
                        showmessage(string.Format("Import parameters successfully"), MsgType.MSG_INFO);
                    }
                }
            }
            catch (Exception ee)
            {
                showmessage(string.Format("Import parameter exception：{0}", ee.Message), MsgType.MSG_ERROR);
                // The exception is reported and then thrown again out of the click handler.
                throw;
            }
            finally
            {
                btnImport.Enabled = true;
            }
        }

        /// <summary>
        /// Writes every tab except the differences tab as one batch with a shared progress bar.
        /// </summary>
        private void ourButton1_Click(object sender, EventArgs e)
        {
          
            if (MessageBox.Show("Batch write all page parameters?", "Warm prompt", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                if (!connectStatus())
                {
                    showmessage(string.Format("Communication failed, batch write failed"), MsgType.MSG_ERROR);
                    return;
                }
                int total = 0;
                for (int i = 0; i < tabControlParam.TabPages.Count; i++)
                {
                    UserDataGridView usergrid = (UserDataGridView)tabControlParam.TabPages[i].Controls[0];
                    if (usergrid.getTabIndex() != CommonValues.DifferParam)
                    {
                        // Counts with getDataCount rather than the grid row count used by the
                        // batch read.
                        total += usergrid.getDataCount();
                    }
                }
                if (total > 0)
                {
                    m_moreTotal = total;
                    m_lbshowtext = "Batch writing parameters，Wait...";
                    MethodInvoker mi = new MethodInvoker(createProcessBar);
                    this.BeginInvoke(mi);
                    Thread.Sleep(500);
                }
                // m_currentRW = true makes a cancel remove queued Write commands. m_bmoreRead
                // turns on cancelling for the whole run.
                m_currentRW = true;
                m_bmoreRead = true;
                for (int i = 0; i < tabControlParam.TabPages.Count; i++)
                {
                    TabPage anltabPage = tabControlParam.TabPages[i];
                    UserDataGridView usergrid = (UserDataGridView)anltabPage.Controls[0];
                    if (usergrid.getTabIndex() != CommonValues.DifferParam)
                    {
                        // isBatch 1 makes each write reply advance the bar sized to the total
                        // above.
                        usergrid.WriteCurrentPageParameters(false, 1);
                    }
                }
            }
        }
    }

}
