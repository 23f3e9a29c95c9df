/*
 * Shows one page of device parameters in a grid and sends reads and writes through delegates that
 * the host sets. AddData builds the columns and the rows, and each row keeps its Param in Tag.
 * Menu clicks and cell edits collect rows and values and pass them to DelegateSendCmd. ShowResult
 * later applies each reply to a row: it updates value cell 3, sets the row icon, writes a log line
 * and refreshes the bottom counters. The icon key is stored in Param.image, and both the counters
 * and the three filter labels are computed from it. While m_FristFilter is set, the grid shows a
 * subset of m_function.Param. AddData must run before any other public method.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using QuaraVo;
using System.Drawing;
using System.ComponentModel;

namespace DataGridCtrl
{
    public partial class UserDataGridView : UserControl
    {
        /// <summary>
        /// index is always m_Index of the page. pList and valueList are parallel lists, and
        /// valueList is null for reads. Every caller shown here ignores the int result.
        /// </summary>
        public delegate int SendCmd(int index,OperType type,List<DataGridViewRow> pList,List<string> valueList,bool bFrist,int isBatch); //发送命令
        public delegate void AddParams(List<Param> param); //添加常用参数
        public delegate void AddDifferParams(List<Param> param,bool bDiff);//添加差值页
        public delegate void ModifyParams(List<Param> param, int index); //更新一个菜单列表内容
        public delegate void ShowMessage(string message,int index); //显示消息
        /// <summary>
        /// Asked before an interactive read or any single write. When the delegate is null, the
        /// code treats the link as down.
        /// </summary>
        public delegate bool Connected(); //连接是否中断
        public delegate void ShowComment(Param param);//显示注释

        /// <summary>
        /// 发送命令委托
        /// </summary>
        public SendCmd DelegateSendCmd;
        /// <summary>
        /// 增加常用参数委托
        /// </summary>
        public AddParams DelegateAddParams;
        /// <summary>
        /// 增加差值页委托
        /// </summary>
        public AddDifferParams DelegateAddDifferParams;
        /// <summary>
        /// 修改数组的委托
        /// </summary>
        public ModifyParams DelegateModifyParams;
        /// <summary>
        /// 显示消息
        /// </summary>
        public ShowMessage DelegateShowMsg;
        /// <summary>
        /// 是否断开连接
        /// </summary>
        public Connected DelegateConnected;
        /// <summary>
        /// 显示注释
        /// </summary>
        public ShowComment DelegateComment;

        /// <summary>
        /// m_FrmType decides whether the menu and the comment delegate are active. m_Index stays -1
        /// until AddData copies function.index into it.
        /// </summary>
        FrmTypeEnum m_FrmType;
        int m_Index=-1,m_Type;
        /// <summary>
        /// Indexed by Param.read to produce the read/write attribute column text. An empty array
        /// makes every row show "-".
        /// </summary>
        string[] m_SubAttriString;
        /// <summary>
        /// The function object passed to AddData. The filters snapshot the grid into its Param list
        /// and rebuild the grid from that list, so it is shared with the caller.
        /// </summary>
        Function m_function;

        #region  构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public UserDataGridView()
        {           
            // The designer leaves the three counter labels as "lab", so they are reset to "0" here
            // until the first ShowLableTotal.
            InitializeComponent();
            lbDiff.Text = "0";
            lbTotal.Text = "0";
            labErrorCount.Text = "0";
            setColors();
        }

        /// <summary>
        /// 设置整体颜色
        /// </summary>
        private void setColors()
        {
            this.BackColor = Color.FromArgb(255, 254, 249);
            dataGridView1.BackgroundColor = Color.FromArgb(255, 254, 249);
            lbTotal.ForeColor =Color.FromArgb(40, 176, 30);
            panel1.BackColor = Color.FromArgb(236, 233, 216);

        }
        #endregion

        #region 属性

        /// <summary>
        /// The setter keeps _showPanel and panel1.Visible in step. The getter returns the field, so
        /// it reports the requested value even while the control itself is hidden.
        /// </summary>
        [Category("Custom properties"), Description("Displays the bottom panel"), DefaultValue(true)]
        public bool ShowPanel
        {
            get { return _showPanel; }
            set { _showPanel = value; panel1.Visible = value; }
        }
        #endregion



        #region 接口函数
        /// <summary>
        /// DataGridView边框画线
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView1_Paint(object sender, PaintEventArgs e)
        {
            // Draws a one-pixel gray border. Width and height are reduced by 1 so the right and
            // bottom edges fall inside the client area.
            e.Graphics.DrawRectangle(Pens.DarkGray, new Rectangle(0, 0, dataGridView1.Width - 1, dataGridView1.Height - 1));
        }

        /// <summary>
        /// 返回数据栅格
        /// </summary>
        /// <returns></returns>
        public DataGridView getDataGridView()
        {
            return dataGridView1;
        }
        /// <summary>
        /// Counts rows whose Param.read is not 4, the value this class treats as read-only. For
        /// example, 10 rows with 3 read-only rows give 7. Every row Tag must be a Param.
        /// </summary>
        public int getDataCount()
        {
            int count = dataGridView1.Rows.Count, diff=0;
            for (int i = 0; i < count; i++)
            {
                DataGridViewRow row = dataGridView1.Rows[i];
                Param p = (Param)row.Tag;
                if (p.read == 4) continue;
                diff++;
            }
            return diff;
        }
        /// <summary>
        /// 添加数据
        /// </summary>
        public void AddData(FrmTypeEnum frmtype,int type, Mproperty proper ,Function function)
        {
            m_FrmType = frmtype;
            // Rows are cleared before columns so the grid is fully rebuilt for the new page.
            if (dataGridView1.Rows.Count > 0)
                dataGridView1.Rows.Clear();
            if (dataGridView1.Columns.Count > 0)
                dataGridView1.Columns.Clear();
             m_Type = type;
            m_Index = function.index;
            m_function = function;
            // The common page offers only "Remove from Common" and the difference page offers
            // neither item. Every other page offers only "Added to Common".
            switch (function.index)
            {
                case CommonValues.CommonParam: //常用参数菜单
                    tsMenuItemCommon.Visible = false;
                    tsMenuItemDelete.Visible = true;
                    break;
                case CommonValues.DifferParam: //单参数菜单
                    tsMenuItemCommon.Visible = false;
                    tsMenuItemDelete.Visible = false;
                    break;
                default:
                    tsMenuItemCommon.Visible = true;
                    tsMenuItemDelete.Visible = false;
                    break;
            }
            // Measurement pages switch off every item, and this overrides the page-kind choice
            // above.
            if (m_FrmType == FrmTypeEnum.measure)
            {
                //测量画面
                contextMenuStrip1.Visible = false;
                tsMenuItemDelete.Visible = false;
                tsMenuItemCommon.Visible = false;
                tsMenuItemReset.Visible = false;
                tsMenuItemRead.Visible = false;
            }
            // getSubStrings(0) gives the headers, (1) the widths and (2) the attribute texts.
            // Widths are read by header position, so there must be at least as many widths as
            // headers.
            string[] subhdr = proper.getSubStrings(0);
            string[] subwid = proper.getSubStrings(1);
            //添加featureimage字段
            DataGridViewImageColumn imgcol = new DataGridViewImageColumn();
            imgcol.Width = 30;
            imgcol.Image = imageList1.Images["ini"];
            dataGridView1.Columns.Add(imgcol);
            m_SubAttriString = proper.getSubStrings(2);  //读写属性栏
            for (int i = 0; i < subhdr.Length; i++)
            {
                DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
                column.HeaderText = subhdr[i];
                column.Name = subhdr[i];
                // int.Parse throws on a width that is not numeric, which leaves the grid partly
                // built.
                column.Width = int.Parse(subwid[i]);
                // Only header 2 (grid column 3) stays editable, and it is also made unsortable.
                if (i != 2)
                    column.ReadOnly = true;  //第2列为下拉列表
                else
                    column.SortMode = DataGridViewColumnSortMode.NotSortable;
                dataGridView1.Columns.Add(column);
            }
            // Passing true refreshes the bottom counters once the page is filled.
            addRows(function.Param,true);
        }

        /// <summary>
        /// 添加一行
        /// </summary>
        /// <param name="paramList"></param>
        private void addRows(List<Param> paramList,bool bTotal)
        {
            // Cells are added in a fixed order: icon, number, name, value, unit, initial value,
            // min, max, bit text, attribute and remark. The header list must describe the ten text
            // columns in that same order.
            foreach (Param p in paramList)
            {
                DataGridViewRow row = new DataGridViewRow();
                DataGridViewImageCell imgCell = new DataGridViewImageCell(); //图像
                string imgkey = p.image;
                // A Param with no icon key yet is shown with the "ini" image.
                if (string.IsNullOrEmpty(imgkey))
                    imgkey = "ini";
                imgCell.Value = imageList1.Images[imgkey];
                row.Cells.Add(imgCell);
                row.Cells.Add(createTextBoxcell(p.index.ToString()));//编号
                row.Cells.Add(createTextBoxcell(p.name));//名称
                // Params with choice entries get a combo box cell that shows the text of the
                // entry. Params without choice entries show the raw select string.
                if (p.Mselect.Count > 0)
                {
                    row.Cells.Add(createComboboxcell(p.select, p.Mselect));//设置值
                }
                else
                    row.Cells.Add(createTextBoxcell(p.select));//设置值
                row.Cells.Add(createTextBoxcell(p.unit));//单位
                row.Cells.Add(createTextBoxcell(p.init)); //初始值
                row.Cells.Add(createTextBoxcell(p.getMin()));//Min
                row.Cells.Add(createTextBoxcell(p.getMax()));//Max
                row.Cells.Add(createTextBoxcell(p.getBitStr()));//32位
                if (m_SubAttriString.Length > 0)//读写属性
                    row.Cells.Add(createTextBoxcell(m_SubAttriString[p.read]));
                else
                    row.Cells.Add(createTextBoxcell("-"));
                row.Cells.Add(createTextBoxcell(p.remark));//备注
                // Every other method casts Tag back to Param. setRowImage writes the icon key into
                // this same object, so the icon state survives when the filters rebuild the grid.
                row.Tag = p;
                dataGridView1.Rows.Add(row);
                // Read-only rows are locked so the value cell cannot be edited.
                // dataGridView1_CellEndEdit also rejects them.
                if (p.read == 4)   
                {
                    row.ReadOnly = true;        //只读参数，需要设置为ReadOnly
                }
            }
            // The filter paths pass false, so the counters keep describing the full list rather
            // than the filtered subset.
            if (bTotal)
            {
                ShowLableTotal();
            }
        }

        /// <summary>
        /// 显示总量
        /// </summary>
        public void ShowLableTotal()
        {
            // While a filter is active the counters are frozen at their last full-list values.
            if (m_FristFilter)
            {
                return;
            }
            int total = dataGridView1.Rows.Count ,diff = 0,cancel=0;
            for (int i = 0; i < total; i++)
            {
                DataGridViewRow row = dataGridView1.Rows[i];
                Param p = (Param)row.Tag;
                // Rows marked cancel, error or fail count only as errors and skip the difference
                // check. For example, 5 rows with one "fail" and 2 differing rows among the rest
                // show total 5, difference 2 and errors 1.
                switch (p.image)
                {
                    case "cancel":
                    case "error":
                    case "fail":
                        cancel++;
                        continue;
                }
                if (p.getDiff())
                {
                    diff++;
                }
            }
            labErrorCount.Text = cancel.ToString();
            lbTotal.Text = total.ToString();
            lbDiff.Text = diff.ToString();
        }
        #endregion

        #region  添加到Required（常用）

        /// <summary>
        /// 创建textbox,值为value
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private DataGridViewTextBoxCell createTextBoxcell(string value)
        {
            // The value is stored as given, with no conversion.
            DataGridViewTextBoxCell tb = new DataGridViewTextBoxCell();
            tb.Value = value;
            return tb;
        }
        /// <summary>
        /// 创建Combobox,值
        /// </summary>
        /// <returns></returns>
        private DataGridViewComboBoxCell createComboboxcell(string selectid, List<Mselect> valueList)
        {
            // selectid is parsed as an int and matched against Mselect.index. For example, select
            // "2" with entries (0,"Off") and (2,"On") shows "On". When nothing matches, the first
            // entry is shown. The loop has no break, so with duplicate indexes the last match
            // wins. The chosen text always comes from the list, so it is a valid value of the
            // cell's DataSource.
            DataGridViewComboBoxCell cb = new DataGridViewComboBoxCell();
            cb.FlatStyle = FlatStyle.Flat;
            cb.DropDownWidth = 200;
            List<string> list = new List<string>();
            int selectindex = int.Parse(selectid);
            string value = "";
            bool bFindvalue = false;
            foreach (Mselect select in valueList)
            {
                if (selectindex == select.index)
                {
                    value = select.text;
                    bFindvalue = true;
                }
                list.Add(select.text);
            }
            if (!bFindvalue)
            {
                value = valueList[0].text;
            }
            cb.DataSource = list;
            cb.Value = value;
            return cb;
        }

        /// <summary>
        /// 添加到常用功能页面
        /// </summary>
        /// <param name="paramList"></param>
        public void addCommonParams(List<Param> paramList)
        {
            // Drops every incoming Param whose index is already on the page, so no index appears
            // twice on the page. This removes entries from the caller's own list, and duplicates
            // inside the incoming list itself are kept.
            int total = dataGridView1.Rows.Count;
            #region 提前删除重复参数
            for (int i = 0; i < total; i++)
            {
                DataGridViewRow datarow = dataGridView1.Rows[i];
                Param p = (Param)datarow.Tag;
                for (int j = 0; j < paramList.Count; j++)
                {
                    if (p.index == paramList[j].index)
                    {
                        paramList.RemoveAt(j);
                        j--;
                    }
                }
            }
            #endregion
            // Only the Params that survive the duplicate check are added, and only those are
            // logged below.
            addRows(paramList,true);   //将数据添加到常用功能页面
            #region 添加到日志
            for (int i = 0; i < paramList.Count; i++)
            {
                showLog(string.Format("Parameter {0} added to the list of commonly used parameters", paramList[i].name), 0);
            }
            #endregion
            // Sends the whole updated list to the host so it can store the page contents.
            modifyfunctions();    //修改布局名称参数
        }

        /// <summary>
        /// 修改参数 功能区
        /// </summary>
        private void modifyfunctions()
        {
            // Builds a snapshot of the row Params in the order they appear in the grid, sends it
            // to DelegateModifyParams with m_Index, and then refreshes the counters.
            List<Param> list = new List<Param>();
            int count = dataGridView1.Rows.Count;
            for (int j = 0; j < count; j++)
            {
                DataGridViewRow datarow = dataGridView1.Rows[j];
                Param pa = (Param)datarow.Tag;
                list.Add(pa);
            }
            if (DelegateModifyParams != null)
            {
                DelegateModifyParams(list, m_Index);
            }
            ShowLableTotal();
        }

        /// <summary>
        /// 添加到常用功能
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsMenuItemCommon_Click(object sender, EventArgs e)
        {
            // This method only gathers the selected Params. Placing them on the common page is
            // left to the host through DelegateAddParams.
            List<Param> paramList = new List<Param>();
            for (int i = 0; i < dataGridView1.SelectedRows.Count; i++)
            {
                DataGridViewRow row = dataGridView1.SelectedRows[i];
                Param p = (Param)row.Tag;
                paramList.Add(p);
            }
            if (paramList.Count > 0)
            {
                if (DelegateAddParams != null)
                {
                    DelegateAddParams(paramList);
                }
            }
            else
            {
                // An empty selection is rejected with a warning instead of calling the delegate.
                MessageBox.Show("No rows are selected, please re-operate","Tips",MessageBoxButtons.OK,MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// 从常用功能中删除选中行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsMenuItemDelRows_Click(object sender, EventArgs e)
        {
            DialogResult dr = MessageBox.Show("Are you sure you want to remove the currently selected row? ", "Tips", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dr == DialogResult.Yes)
            {
                int total = dataGridView1.SelectedRows.Count;
                // Runs from the last selected row to the first. Removing a row shrinks
                // SelectedRows, and index i-1 stays valid only when working from the end.
                for (int i = total; i > 0; i--)
                {
                    DataGridViewRow row = dataGridView1.SelectedRows[i - 1];
                    Param p = (Param)row.Tag;
                    showLog(string.Format("Parameter {0} removed from the list of commonly used parameters", p.name), 0);
                    dataGridView1.Rows.Remove(dataGridView1.SelectedRows[i - 1]);
                }
                // Called once after all removals so the host receives the final list in one call.
                modifyfunctions();
            }
        }
        /// <summary>
        /// 从常用功能中删除全部
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsMenuItemDelAll_Click(object sender, EventArgs e)
        {
            DialogResult dr = MessageBox.Show("Are you sure you want to remove all current rows? ", "Tips", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dr == DialogResult.Yes)
            {
                showLog(string.Format("The list of common parameters is cleared"), 0);
                // Clears the grid, and modifyfunctions then sends an empty list to the host.
                dataGridView1.Rows.Clear();
                modifyfunctions();
            }
        }
        #endregion

        #region 参数读取和发送


        /// <summary>
        /// 读取选中参数,弹出菜单的参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsMenuItemReadRows_Click(object sender, EventArgs e)
        {
            // A missing or false DelegateConnected blocks the read and shows a warning.
            if (DelegateConnected!=null && DelegateConnected() == true)
            {
                // Selected rows get the "down" icon before sending. ShowResult later replaces it
                // with the outcome for each row.
                setIniIcon(1);
                int total = dataGridView1.SelectedRows.Count;
                List<DataGridViewRow> paramList = new List<DataGridViewRow>();
                // Collects the selected rows in the reverse of their SelectedRows order.
                for (int i = total - 1; i > -1; i--)
                {
                    paramList.Add(dataGridView1.SelectedRows[i]);
                }
                if (DelegateSendCmd != null)
                {
                    // bFrist is true for this interactive read. readAllParameters passes false.
                    DelegateSendCmd(m_Index, OperType.Read, paramList, null, true, 0);
                }
            }
            else
            {
                MessageBox.Show("Communication error, unable to read parameter", "Tips",MessageBoxButtons.OK,MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 读取该界面所有参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsMenuItemReadAll_Click(object sender, EventArgs e)
        {
            readAllParameters(0);
      }

        /// <summary>
        /// Marks every row "down" and sends every row, read-only rows included, for reading. It
        /// does not check DelegateConnected, and it always returns 1.
        /// </summary>
        public int readAllParameters(int isBatch)
        {
            int total = dataGridView1.Rows.Count;
            setIniIcon(0);
            List<DataGridViewRow> paramList = new List<DataGridViewRow>();
            for (int i = 0; i < dataGridView1.Rows.Count; i++)
            {
                paramList.Add(dataGridView1.Rows[i]);
            }
            if (DelegateSendCmd != null)
            {
                // isBatch is forwarded unchanged. tsMenuItemReadAll_Click passes 0.
                DelegateSendCmd(m_Index, OperType.Read, paramList, null,false,isBatch);
            }
            return 1;
        }

        /// <summary>
        /// 设置参数 功能区
        /// </summary>
        /// <param name="row"></param>
        /// <param name="value"></param>
        /// <param name="oldvalue"></param>
        private void setInOut(DataGridViewRow row, string value, string oldvalue)
        {
            // On measurement pages the value is only written into the value cell and nothing is
            // sent. Otherwise the method follows the same single-row write path as
            // dataGridView1_CellEndEdit.
            if (m_FrmType == FrmTypeEnum.measure)
            {
                row.Cells[3].Value = value;
            }
            else
            {
                int check = isSendWrite(row, value, false);  //发送设置，是否相同
                if (check == 0)
                {
                    if (DelegateSendCmd != null)
                    {
                        List<DataGridViewRow> list = new List<DataGridViewRow>();
                        list.Add(row);
                        List<string> valueList = new List<string>();
                        valueList.Add(value);
                        DelegateSendCmd(m_Index, OperType.Write, list, valueList, true, 0);
                    }
                }
            }
        }

        /// <summary>
        /// 设置参数 功能区
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Only grid column 3 is editable, so this is the value cell of the row.
                DataGridViewRow row = dataGridView1.Rows[e.RowIndex];
                if (row.Cells[e.ColumnIndex].Value == null)
                {
                    MessageBox.Show("This parameter value cannot be empty, enter");
                    return;
                }
                string value = row.Cells[e.ColumnIndex].Value.ToString().Trim();
                if (string.IsNullOrEmpty(value))
                {
                    MessageBox.Show("This parameter value cannot be empty, enter");
                    return;
                }
                Param param = (Param)row.Tag;
                // Read-only rows are refused here as well as by row.ReadOnly.
                if (param.read == 4)
                {
                    MessageBox.Show("This parameter is read-only and cannot be written");
                    return;
                }
                // A result of 0 means connected and not already at this value. Only then is a
                // one-row write sent with the trimmed text.
                int check = isSendWrite(row, value, false);  //发送设置，是否相同
                if (check == 0)
                {
                    if (DelegateSendCmd != null)
                    {
                        List<DataGridViewRow> list = new List<DataGridViewRow>();
                        list.Add(row);
                        List<string> valueList = new List<string>();
                        valueList.Add(value);
                        DelegateSendCmd(m_Index, OperType.Write, list, valueList, true, 0);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// 设置命令 功能区
        /// </summary>
        /// <param name="row"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private int isSendWrite(DataGridViewRow row, string value, bool bBatch)
        {
            // Returns 0 to send the write, 2 when the link is down or an error occurred, and 4
            // when the value is unchanged. A non-zero result restores the value cell and sets the
            // icon back to "ini".
            int iret = 0;
            try
            {
                this.setRowImage(row, "down");
                if (DelegateConnected != null && DelegateConnected() == true)
                {
                    Param param = (Param)row.Tag;
                    // Combo text is mapped to its index string before the comparison. For example,
                    // "On" with entry (2,"On") becomes "2". The mapping is local, so callers still
                    // hold and send the text they passed in.
                    if (param.Mselect.Count > 0)
                    {
                        foreach (Mselect select in param.Mselect)
                        {
                            if (select.text.Trim().CompareTo(value.Trim()) == 0)
                            {
                                value = select.index.ToString();
                                break;
                            }
                        }
                    }
                    // The unchanged check is skipped in batch mode, so batch and reset paths send
                    // values even when they equal select. For example, value "2" with select "2"
                    // gives 4 only when bBatch is false.
                    if (!bBatch && param.select.Trim().CompareTo(value) == 0)
                    {
                        iret = 4;  //忽略该命令，已经是这个值
                    }
                }
                else
                {
                    MessageBox.Show("Communication error, unable to write", "Tips", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    iret = 2;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tips", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                iret = 2;
                // Rethrowing skips the restore block below, so the row keeps the "down" icon set
                // at the start.
                throw;
            }
            if (iret > 0)
            {
                Param param = (Param)row.Tag;
                row.Cells[3].Value = param.getShowValue();
                this.setRowImage(row, "ini");
            }
            return iret;
        }

        /// <summary>
        /// 恢复默认设置，恢复选中行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsipMenuItemIniRows_Click(object sender, EventArgs e)
        {
            // Only rows that pass the check are added to the batch. A read-only row is skipped
            // with a message. The first row whose check is not 0 (here only a link failure, since
            // bBatch is true) stops the loop, but rows gathered before it are still sent.
            DialogResult dr = MessageBox.Show("Are you sure you want to restore the default parameters for selecting rows？", "Tips", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dr == DialogResult.Yes)
            {
                int total = dataGridView1.SelectedRows.Count;
                List<DataGridViewRow> rowList = new List<DataGridViewRow>();
                List<string> valueList = new List<string>();
                for (int i = 0; i < total; i++)
                {
                    DataGridViewRow row = dataGridView1.SelectedRows[i];
                    Param param = (Param)row.Tag;
                    if (param.read == 4)   //只读参数
                    {
                        MessageBox.Show("Read-only parameters cannot be written");
                        continue;
                    }
                    int check = isSendWrite(row, param.init, true);  //发送设置，是否相同
                    if (check == 0)
                    {
                        rowList.Add(row);
                        valueList.Add(param.init);
                    }
                    else
                        break;
                }
                if (DelegateSendCmd != null)
                {
                    // Both lists are reversed the same way, so each row stays paired with its
                    // value. The call is made even when rowList is empty.
                    DelegateSendCmd(m_Index, OperType.Write, sortRowList(rowList), sortStrList(valueList), true,0);
                }
            }
        }
        /// <summary>
        /// 将顺序颠倒
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private List<DataGridViewRow> sortRowList(List<DataGridViewRow> obj)
        {
            // Returns a reversed copy and leaves the input unchanged. For example, [a,b,c] becomes
            // [c,b,a].
            List<DataGridViewRow> list = new List<DataGridViewRow>();
            for (int i = obj.Count-1; i >-1; i--)
            {
                list.Add(obj[i]);
            }
            return list;
        }
        /// <summary>
        /// 将顺序颠倒
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private List<string> sortStrList(List<string> obj)
        {
            // Reverses in the same way as sortRowList, so two parallel lists reversed together
            // stay aligned.
            List<string> list = new List<string>();
            for (int i = obj.Count-1; i >-1; i--)
            {
                list.Add(obj[i]);
            }
            return list;
        }
        /// <summary>
        /// 恢复默认设置，恢复全部行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsMenuItemIniAll_Click(object sender, EventArgs e)
        {
            DialogResult dr = MessageBox.Show("Are you sure you want to restore the default parameters for all current rows?？", "Tips", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dr == DialogResult.Yes)
            {
                WriteCurrentPageParameters(true,0);
            }
        }
        /// <summary>
        /// 写入当前界面的设置值，写参数；isB=0 CmdWriteSingle，isB=1，CmdBroadcastValue
        /// </summary>
        public void WriteCurrentPageParameters(bool bDefault,int isB)
        {
            // Sends either select or init for every writable row. The first failed check stops
            // collecting, but rows gathered before it are still sent. bFrist is true only when isB
            // is 0. For example, isB=1 sends bFrist false and isBatch 1.
            int total = dataGridView1.Rows.Count;
            List<DataGridViewRow> rowList = new List<DataGridViewRow>();
            List<string> valueList = new List<string>();
            for (int i = 0; i < total; i++)
            {
                DataGridViewRow row = dataGridView1.Rows[i];
                Param param = (Param)row.Tag;
                if (param.read == 4)   //只读参数
                    continue;
                // bDefault chooses the initial value over the currently set value.
                string value = param.select;
                if (bDefault)
                    value = param.init;
                int check = isSendWrite(row, value, true);  //发送设置，是否相同
                if (check == 0)
                {
                    rowList.Add(row);
                    valueList.Add(value);
                }
                else
                    break;
            }
            if (DelegateSendCmd != null)
            {
                DelegateSendCmd(m_Index, OperType.Write, sortRowList(rowList), sortStrList(valueList),isB>0?false:true,isB);
            }
        }
        #endregion

        #region 连接调试
        /// <summary>
        /// 写入调试页的值
        /// </summary>
        public void WriteCurrentDebugPage()
        {
            // Sends the current text of value cell 3 from every row, read-only rows included. It
            // skips isSendWrite, so no connection check is made and no combo text is mapped to its
            // index.
            int total = dataGridView1.Rows.Count;
            List<DataGridViewRow> rowList = new List<DataGridViewRow>();
            List<string> valueList = new List<string>();
            for (int i = 0; i < total; i++)
            {
                DataGridViewRow row = dataGridView1.Rows[i];
                setRowImage(row, "down");
                string value = row.Cells[3].Value.ToString().Trim();
                rowList.Add(row);
                valueList.Add(value);
            }
            if (DelegateSendCmd != null)
            {
                DelegateSendCmd(m_Index, OperType.Write, sortRowList(rowList), sortStrList(valueList), true,0);
            }
        }


        /// <summary>
        /// 设置为旋转状态
        /// </summary>
        /// <param name="index"></param>
        private void setIniIcon(int index)
        {
            // 0 marks every row "down"; any other value marks only the selected rows.
            if (index == 0)
            {
                foreach (DataGridViewRow row in dataGridView1.Rows)
                {
                    setRowImage(row, "down");
                }
            }
            else
            {
                foreach (DataGridViewRow row in dataGridView1.SelectedRows)
                {
                    setRowImage(row, "down");
                }
            }
        }
        #endregion

        #region 返回结果

        /// <summary>
        /// 接收返回结果
        /// </summary>
        public Param ShowResult(IProtocol cmd, DataGridViewRow row, OperType type)
        {
            // Applies one reply to one row and returns the updated Param, or null when nothing was
            // updated. A null cmd returns at once without refreshing the counters. For reads, cmd
            // must be a CmdRead, and for the write kinds a CmdWrite, otherwise the cast throws.
            Param backp = null;
            if (cmd == null)
                return backp;
            switch (type)
            {
                case OperType.Read:
                    {
                        CmdRead read = (CmdRead)cmd;
                        if (read.CommId == CommandCode.CMD_Read)
                        {
                            // A read reply with Count 128 leaves the row untouched, so its icon
                            // stays as it was.
                            if (read.Count == 128)
                                break;
                            backp = setRuturnValue(row, read.Value, true, type);
                        }
                        else
                        {
                            showReturnError(row, read.Value, read.CommId);
                        }
                    }
                    break;
                case OperType.Write: //设置返回结果
                case OperType.WriteBatch:
                case OperType.ResetParam:
                    {
                        CmdWrite write = (CmdWrite)cmd;
                        if (write.CommId == CommandCode.CMD_Write)
                        {
                            // A write reply with address 0x8001 is decoded as a bit mask of errors
                            // rather than applied as a value.
                            if (write.Address == 0x8001)
                            {
                                show0x8001Error(row, write);
                                break;
                            }
                            backp = setRuturnValue(row, write.Value, false, type);
                        }
                        else
                        {
                            showReturnError(row, write.Value, write.CommId);
                        }
                    }
                    break;
                // Transport failure and cancellation only change the icon and log at level 1, and
                // the cell value is left as it was.
                case OperType.ConnectError:
                    //通信失败
                    setRowImage(row, "fail");
                    Param pp = (Param)row.Tag;
                    showLog(string.Format("Function code ({0}) communication error", pp.name), 1);

                    break;
                case OperType.AddCancel:
                    //取消发送
                    setRowImage(row, "cancel");
                    Param pp2 = (Param)row.Tag;
                    showLog(string.Format("Function code ({0}) communication canceled", pp2.name), 1);
                    break;
            }
            // Runs for every non-null reply, so the counters follow each row result unless a
            // filter is active.
            ShowLableTotal();
            return backp;
        }

        /// <summary>
        /// 编码0x8001返回的错误字段
        /// </summary>
        /// <param name="row"></param>
        /// <param name="write"></param>
        private void show0x8001Error(DataGridViewRow row, CmdWrite write)
        {
            // Checks bits 0 to 9, lowest first, and logs only the first bit that is set. For
            // example, Value 0x0A has bit 1 set before bit 3, so ReturnErrorFrames[1] is logged.
            // With no bit set, nothing is logged, but the icon and the cell are still reset.
            setRowImage(row, "error");
            Param pp = (Param)row.Tag;
            for (int i = 0; i < 10; i++)
            {
                if ((0x1 << i & write.Value) > 0)
                {
                    showLog(string.Format("Function code ({0}) returns (0x{1}): {2}", pp.name, string.Format("{0:X2}", write.Address), CommonValues.ReturnErrorFrames[i]), 1);
                    break;
                }
            }
            //恢复为原对应的值
            row.Cells[3].Value = pp.getRatioValue(int.Parse( pp.select));
        }
        /// <summary>
        /// value is a 1-based code, so code 1 reads ReturnErrorInfos[0]. cmd is printed in hex with
        /// at least two digits.
        /// </summary>
        private void showReturnError(DataGridViewRow row,int value,int cmd)
        {
            setRowImage(row, "error");
            Param pp = (Param)row.Tag;
            value -= 1;
            showLog(string.Format("Function code ({0}) returns (0x{1}): {2}", pp.name, string.Format("{0:X2}",cmd),CommonValues.ReturnErrorInfos[value]),1);
        }

        private Param setRuturnValue(DataGridViewRow row, int value, bool bRead, OperType type)
        {
            Param param = (Param)row.Tag;
            // oldvalue is captured before the cell changes so the log line can show old --> new.
            string oldvalue = param.select;
            // The raw reply number is converted by getRatioValue into the text shown in cell 3.
            row.Cells[3].Value = param.getRatioValue(value);
            if (!bRead)
            {
                showLog(string.Format("Set the function code({0})：{1}-->{2}", param.name, oldvalue, row.Cells[3].Value), 0);
            }
            else
            {
                 showLog(string.Format("Read the function code({0})：{1}", param.name, row.Cells[3].Value), 0);
            }
            bool bdiff = param.getDiff();
            // Only ordinary function pages report to the host's difference page, and they pass
            // whether the value now differs.
            if (m_Index != CommonValues.DifferParam && m_Index != CommonValues.CommonParam)
            {
                if (DelegateAddDifferParams != null)
                {
                    DelegateAddDifferParams(new List<Param>() { param },bdiff);
                }
            }
            /* 修改值，备注保留原参数*/
            if (type == OperType.Write)
            {
                // Only plain Write replies keep the previous select in remark. WriteBatch and
                // ResetParam leave remark unchanged.
                param.remark = oldvalue;
            }
            this.setRowImage(row, "success");
            return param;
        }

        /// <summary>
        /// Keeps the icon key in the Param and the image in cell 0 in step. The key should be one
        /// of the six names set in imageList1, because an unknown key makes the indexer return null
        /// and the cell shows no image.
        /// </summary>
        public void setRowImage(DataGridViewRow row, string key)
        {
            ((Param)row.Tag).image = key;
            row.Cells[0].Value = imageList1.Images[key];
        }
        #endregion

        /// <summary>
        /// 过滤测量失败的参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        bool m_FristFilter = false;
        /// <summary>
        /// The first filter click stores the full grid into m_function.Param. Later filter clicks
        /// reuse that snapshot, so filtering an already filtered view still starts from the whole
        /// list. This view keeps rows whose icon is cancel, error or fail.
        /// </summary>
        private void labErrorCount_Click(object sender, EventArgs e)
        {
          
            //根据图标变化显示结果
            if (m_FristFilter == false)
            {
                modifyFunction();   //将数据保存在m_function中
                m_FristFilter = true;
            }
            if (dataGridView1.Rows.Count > 0)
                dataGridView1.Rows.Clear();
            List<Param> paramList = new List<Param>();
            foreach (Param p in m_function.Param)
            {
                switch (p.image)
                {
                    case "cancel":
                    case "error":
                    case "fail":
                        paramList.Add(p);
                        break;
                }
            }
            addRows(paramList,false);
        }
  /// <summary>
        /// 修改该功能页的参数
        /// </summary>
        private void modifyFunction()
        {
            // Replaces the Param list of the shared function object with the grid contents in grid
            // order. Rows added or removed on the page are therefore carried into the snapshot.
            List<Param> paramList = new List<Param>();
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                paramList.Add((Param)row.Tag);
            }
            m_function.Param = paramList;
        }
        /// <summary>
        /// 过滤有差值的参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbDiff_Click(object sender, EventArgs e)
        {
            // Same snapshot rule as labErrorCount_Click, but this view keeps the rows that getDiff
            // reports as differing.
            if (m_FristFilter == false)
            {
                modifyFunction();   //将数据保存在m_function中
                m_FristFilter = true;
            }
            if (dataGridView1.Rows.Count > 0)
                dataGridView1.Rows.Clear();
            List<Param> paramList = new List<Param>();
            foreach (Param p in m_function.Param)
            {
                if (p.getDiff())
                {
                    paramList.Add(p);
                }
            }
            addRows(paramList, false);
        }

        /// <summary>
        /// 将之前的数据添加上
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbTotal_Click(object sender, EventArgs e)
        {
            // Does nothing unless a filter is active. Otherwise it clears the flag and rebuilds
            // the grid from the snapshot. The counters are not recomputed until the next
            // ShowLableTotal call.
            if (m_FristFilter == false)
            {
                return;
            }
            m_FristFilter = false;
           
            if (dataGridView1.Rows.Count > 0)
                dataGridView1.Rows.Clear();
            List<Param> paramList = new List<Param>();
            foreach (Param p in m_function.Param)
            {
                paramList.Add(p);
            }
            addRows(paramList, false);
        }
        /// <summary>
        /// 改变状态
        /// </summary>
        public void ChangeDataGridViewRow()
        {
            // Lets the host return a filtered page to its full list by reusing the label handler
            // with null arguments.
            lbTotal_Click(null, null);
        }
        /// <summary>
        /// 显示消息
        /// </summary>
        /// <param name="msg"></param>
        private void showLog(string msg,int index)
        {
            // Within this class, level 1 is used for communication errors and error replies, and
            // level 0 for everything else.
            if (DelegateShowMsg != null)
            {
                DelegateShowMsg(msg, index);
            }
        }
        /// <summary>
        /// 添加到差值页面
        /// </summary>
        public void AddToDifferPage(List<Param> paramList,bool bDiff)
        {
            // Each page row that matches an incoming index is removed from paramList, which is the
            // caller's list. With bDiff false the matching row is also deleted, and i and total
            // are stepped back so the next row is not skipped. With bDiff true the existing rows
            // stay and the remaining Params are appended. For example, a page with 5 and 7 given
            // [7] with false drops row 7, and given [7,9] with true adds only 9.
            int total = dataGridView1.Rows.Count;
            for (int i = 0; i < total; i++)
            {
                DataGridViewRow datarow = dataGridView1.Rows[i];
                Param p = (Param)datarow.Tag;
                for (int j = 0; j < paramList.Count; j++)
                {
                    if (p.index == paramList[j].index)
                    {
                        paramList.RemoveAt(j);
                        j--;
                        if (!bDiff)
                        {
                            dataGridView1.Rows.Remove(datarow);
                            total--;
                            i--;
                            ShowLableTotal();
                        }
                        // Only the first incoming entry that matches a row is consumed.
                        break;
                    }
                }
            }
            if (bDiff)
            {
                addRows(paramList,true);   //将数据添加到常用功能页面
            }
        }
        /// <summary>
        /// 选择改变事件，显示这个描述
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView1_SelectionChanged(object sender, EventArgs e)
        {
            // Only function pages send comments. The last entry in SelectedRows is the Param that
            // gets shown.
            if (m_FrmType == FrmTypeEnum.function)
            {
                if (DelegateComment != null)
                {
                    int count = dataGridView1.SelectedRows.Count;
                    if (count > 0)
                    {
                        Param pp = (Param)dataGridView1.SelectedRows[count-1].Tag;
                        DelegateComment(pp);//显示注释
                    }
                }
            }
        }
        /// <summary>
        /// 返回功能页索引
        /// </summary>
        public int getTabIndex()
        {
            return m_Index;
        }

        /// <summary>
        /// 返回写属性用于判断是否是只读
        /// </summary>
        /// <returns></returns>
        public int getReadOnly()
        {
            // Reads from the function stored by AddData, so calling this earlier throws on the
            // null m_function.
            return m_function.read;
        }

        /// <summary>
        /// Starts true to match the DefaultValue attribute of ShowPanel.
        /// </summary>
        private bool _showPanel = true;

        /// <summary>
        /// Wired to CellBeginEdit by the designer but empty, so edits start without checks and all
        /// validation happens in dataGridView1_CellEndEdit.
        /// </summary>
        private void dataGridView1_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
        }
    }
}
