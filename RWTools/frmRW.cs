/*
 * Main window that hosts the parameter and fault pages as tabs. It edits the serial connection
 * settings held by the shared FunConfigParam and toggles the connection through CommuncateManager.
 * Messages from the pages, the config and the communication layer are collected in a log box,
 * which is updated on the UI thread.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuaraVo;

namespace RWTools
{
    public class frmRW : Form
    {
        #region --------构造函数------------
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// getCommParamter reads m_ConfigParam, so readConfigXML or openConfigFile must have run
        /// before this form is built.
        /// </summary>
        public frmRW()
        {
            InitializeComponent();
            addPage(tabPageParam, new frmParamRW());
            addPage(tabPageFault, new frmFault());
            FunConfigParam config = FunConfigParam.Create();
            config.DelegateShowMsg += new FunConfigParam.ShowMessage(showmessage);
            CommuncateManager.Create().DelegateShowMsg += new CommuncateManager.ShowMessage(showmessage);

            CommParamter param = config.getCommParamter();
            tbPort.Text = param.CommSerial;
            cbBaudRate.Items.AddRange(CommonValues.BaudRate);
            cbBaudRate.Text = param.BaudRate.ToString();
            cbDataType.Items.AddRange(CommonValues.DataType);
            // DataType holds the combo index as text; a non-numeric value makes int.Parse throw
            // here.
            cbDataType.SelectedIndex = int.Parse(param.DataType);
            tbAddress.Text = param.Address.ToString();
        }

        /// <summary>
        /// TopLevel must be false before a Form can be added to another control's Controls.
        /// </summary>
        private void addPage(TabPage page, frmBase frm)
        {
            frm.TopLevel = false;
            frm.Dock = DockStyle.Fill;
            frm.DelegateShowMsg += new frmBase.ShowMessage(showmessage);
            page.Controls.Add(frm);
            frm.Show();
        }

        /// <summary>
        /// Toggles the connection. To connect, it copies the edited fields into the parameters,
        /// saves them, then opens the port. Parse or open errors are logged, and the button text is
        /// set from the resulting connection state.
        /// </summary>
        private void btnConnect_Click(object sender, EventArgs e)
        {
            FunConfigParam config = FunConfigParam.Create();
            CommuncateManager comm = CommuncateManager.Create();
            try
            {
                if (comm.getConnect() > 0)
                {
                    comm.Close(config.getCommParamter());
                    showmessage("Disconnected", 0);
                }
                else
                {
                    CommParamter param = config.getCommParamter();
                    param.CommSerial = tbPort.Text.Trim();
                    param.BaudRate = int.Parse(cbBaudRate.Text);
                    param.DataType = cbDataType.SelectedIndex.ToString();
                    param.Address = int.Parse(tbAddress.Text.Trim());
                    config.setConfigParam(param, false);
                    comm.Open(config.getCommParamter());
                    showmessage("Connected to " + param.CommSerial, 0);
                }
            }
            catch (Exception ex)
            {
                showmessage("Connection failed: " + ex.Message, 1);
            }
            btnConnect.Text = comm.getConnect() > 0 ? "Disconnect" : "Connect";
        }

        //关闭前断开通讯，通讯线程不再回调已关闭的页面
        private void frmRW_FormClosing(object sender, FormClosingEventArgs e)
        {
            CommuncateManager comm = CommuncateManager.Create();
            if (comm.getConnect() > 0)
            {
                // The connection is open here, so the click handler takes its disconnect branch.
                btnConnect_Click(sender, e);
            }
            comm.DelegateResult = null;
            comm.DelegateRealResult = null;
        }

        //显示消息，通讯线程的消息转到界面线程
        private void showmessage(string msg, int index)
        {
            // BeginInvoke queues the call to the UI thread without blocking the caller, which may
            // be the communication thread.
            if (tbLog.InvokeRequired)
            {
                tbLog.BeginInvoke(new FunConfigParam.ShowMessage(showmessage), msg, index);
                return;
            }
            // For example, an error logs a line such as "12:03:05 [Error] Connection failed: ...",
            // while index 0 adds no prefix.
            tbLog.AppendText(string.Format("{0} {1}{2}\r\n", DateTime.Now.ToString("HH:mm:ss"), index == 0 ? "" : "[Error] ", msg));
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region ---------------------初始化------------------
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelConnect = new System.Windows.Forms.FlowLayoutPanel();
            this.tbPort = new System.Windows.Forms.TextBox();
            this.cbBaudRate = new System.Windows.Forms.ComboBox();
            this.cbDataType = new System.Windows.Forms.ComboBox();
            this.tbAddress = new System.Windows.Forms.TextBox();
            this.btnConnect = new System.Windows.Forms.Button();
            this.tabControlMain = new System.Windows.Forms.TabControl();
            this.tabPageParam = new System.Windows.Forms.TabPage();
            this.tabPageFault = new System.Windows.Forms.TabPage();
            this.tbLog = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // panelConnect
            // 
            this.panelConnect.Controls.Add(new System.Windows.Forms.Label() { Text = "Port", AutoSize = true, Margin = new System.Windows.Forms.Padding(3, 8, 0, 0) });
            this.panelConnect.Controls.Add(this.tbPort);
            this.panelConnect.Controls.Add(new System.Windows.Forms.Label() { Text = "Baud rate", AutoSize = true, Margin = new System.Windows.Forms.Padding(3, 8, 0, 0) });
            this.panelConnect.Controls.Add(this.cbBaudRate);
            this.panelConnect.Controls.Add(new System.Windows.Forms.Label() { Text = "Data format", AutoSize = true, Margin = new System.Windows.Forms.Padding(3, 8, 0, 0) });
            this.panelConnect.Controls.Add(this.cbDataType);
            this.panelConnect.Controls.Add(new System.Windows.Forms.Label() { Text = "Address", AutoSize = true, Margin = new System.Windows.Forms.Padding(3, 8, 0, 0) });
            this.panelConnect.Controls.Add(this.tbAddress);
            this.panelConnect.Controls.Add(this.btnConnect);
            this.panelConnect.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelConnect.Name = "panelConnect";
            this.panelConnect.Size = new System.Drawing.Size(884, 30);
            this.tbPort.Name = "tbPort";
            this.tbPort.Size = new System.Drawing.Size(160, 21);
            this.cbBaudRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBaudRate.Name = "cbBaudRate";
            this.cbBaudRate.Size = new System.Drawing.Size(80, 20);
            this.cbDataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDataType.Name = "cbDataType";
            this.cbDataType.Size = new System.Drawing.Size(70, 20);
            this.tbAddress.Name = "tbAddress";
            this.tbAddress.Size = new System.Drawing.Size(40, 21);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(90, 23);
            this.btnConnect.Text = "Connect";
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // tabControlMain
            // 
            this.tabControlMain.Controls.Add(this.tabPageParam);
            this.tabControlMain.Controls.Add(this.tabPageFault);
            this.tabControlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlMain.Name = "tabControlMain";
            this.tabPageParam.Name = "tabPageParam";
            this.tabPageParam.Text = "Param R/W";
            this.tabPageFault.Name = "tabPageFault";
            this.tabPageFault.Text = "Fault";
            // 
            // tbLog
            // 
            this.tbLog.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tbLog.Multiline = true;
            this.tbLog.Name = "tbLog";
            this.tbLog.ReadOnly = true;
            this.tbLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbLog.Size = new System.Drawing.Size(884, 110);
            // 
            // frmRW
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 484);
            this.Controls.Add(this.tabControlMain);
            this.Controls.Add(this.tbLog);
            this.Controls.Add(this.panelConnect);
            this.Name = "frmRW";
            this.Text = "frmRW";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmRW_FormClosing);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.FlowLayoutPanel panelConnect;
        private System.Windows.Forms.TextBox tbPort;
        private System.Windows.Forms.ComboBox cbBaudRate;
        private System.Windows.Forms.ComboBox cbDataType;
        private System.Windows.Forms.TextBox tbAddress;
        private System.Windows.Forms.Button btnConnect;
        private System.Windows.Forms.TabControl tabControlMain;
        private System.Windows.Forms.TabPage tabPageParam;
        private System.Windows.Forms.TabPage tabPageFault;
        private System.Windows.Forms.TextBox tbLog;
        #endregion
    }
}
