/*
 * Form that reads the device's current fault and can send a fault-reset command through the shared
 * CommuncateManager. The constructor subscribes to both manager result events and builds two
 * request parameters: one for address "210B", used for reading, and one for address "2000"
 * carrying value 7, used for reset. btnRead_Click queues a read of the "210B" parameter. Results
 * come back on the events, are moved to the UI thread, and are filtered by form type. Read results
 * are matched by FaultId against the fault comments loaded at construction, which fill the code,
 * name, cause and handling fields. Write results only produce status messages.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DataGridCtrl;
using RWCommnucation;
using QuaraVo;
using QuaraVo.data;

namespace RWTools
{
    public partial class frmFault : frmBase
    {
        /// <summary>
        /// Each inner list is one read request; only index 0 is filled, holding the single fault
        /// parameter.
        /// </summary>
        Functions m_Functions;
        private List<List<Param>> m_CodeParam = new List<List<Param>>()
            ;

        private Param m_FaultReset;
        private Param m_DeleteFault;
        /// <summary>
        /// Lookup table searched by FaultId in handleRead.
        /// </summary>
        List<TFaultComment> m_FaultComment = new List<TFaultComment>();
        public frmFault()
        {
            InitializeComponent();
            panellog.BackColor = Color.FromArgb(51, 102, 204);
            panellog.ForeColor = Color.FromArgb(255, 255, 255);
            m_frmType = FrmTypeEnum.Fault;

            FunConfigParam funConfigParam = FunConfigParam.Create();
            m_Functions = funConfigParam.getFunctions();
            m_FaultComment = funConfigParam.getFaultComments();

            CommuncateManager communcate = CommuncateManager.Create();
            // Both events are routed to the same showResult path, so normal and real-time results
            // are handled identically.
            communcate.DelegateResult += responseResult;
            communcate.DelegateRealResult += responseResultReal;

            // Index 19900 is the marker handleRead uses to pick this parameter out of a returned
            // list.
            Param paramFault = new Param()
            {
                index = 19900,
                    address = "210B",
                    name = "fault",
                    remark = "",
                    max = "",
                    min = "",
                    ratio = 1,
                    read = 0,
                    unit = "",
                    run = "0",
                    hex = 0,
                    image = "",
                    select = "0",
                    init = "0",
                    Mselect = new List<Mselect>()
            };

            List<Param> params1 = new List<Param>()
                ;
            params1.Add(paramFault);
            m_CodeParam.Add(params1);

            // select and init are "7", which matches the value btnFaultset_Click sends.
            m_FaultReset = new Param()
            {
                index = 19800,
                    address = "2000",
                    name = "fault",
                    remark = "",
                    max = "",
                    min = "",
                    ratio = 1,
                    read = 0,
                    unit = "",
                    run = "0",
                    hex = 0,
                    image = "",
                    select = "7",
                    init = "7",
                    Mselect = new List<Mselect>()
            };
        }

        private void btnRead_Click(object sender, EventArgs e)
        {
            try
            {
                btnRead.Enabled = false;
                CommuncateManager communcate = CommuncateManager.Create();
                if (communcate.getConnect() > 0)
                {
                    sendWriteIndex(0, false);
                }
                else
                {
                    showmessage(string.Format("comm connect fail, read fault fail"), 1);
                }
            }
            catch (Exception ex)
            {
                showmessage(string.Format("Read fault：{0}", ex.Message), 1);
            }
            finally
            {
                // Runs when this handler returns, on success or failure, not when the read result
                // arrives.
                btnRead.Enabled = true;
            }
        }


        void sendWriteIndex(int index, bool bEnd)
        {
            if (index < m_CodeParam.Count)
            {
                CommuncateManager communcate = CommuncateManager.Create();
                // The request index travels in remark so handleRead can recover it with
                // int.Parse(list[0].remark).
                m_CodeParam[index][0].remark = index.ToString();//index1为索引
                communcate.AddToCommand(m_frmType, 9998, OperType.Read, m_CodeParam[index]);//1.读取fault 当前故障列表报告
            }
            else
            {
                // Any index other than 0 ends here, because m_CodeParam holds one list.
                showmessage("read fault fail", 0);
            }
        }

        private delegate void DelegateShowResult(CommandResult result);
        private void responseResult(CommandResult result)
        {
            DelegateShowResult del = showResult;
            // Invoke runs showResult on the thread that owns the form's controls and waits for it
            // to finish.
            this.Invoke(del, result);
        }
        private void responseResultReal(CommandResult result)
        {
            DelegateShowResult del = showResult;
            this.Invoke(del, result);
        }
        void showResult(CommandResult result)
        {
            // The manager is shared, so results queued by other forms arrive here and are ignored.
            if (result.FrmType != m_frmType)
                return;

            switch (result.CmdType)
            {
                case OperType.Write:
                case OperType.WRITEOPEN:
                    handleWrite(result);
                    break;
                case OperType.Read:
                    handleRead(result);
                    break;
            }
        }

        void handleRead(CommandResult result)
        {
            List<Param> list = (List<Param>) result.Tag;

            int index = 0;
            if (list.Count > 0)
            {
                index = int.Parse(list[0].remark);
                foreach (Param param in list)
                {
                    if (param.index == 19900)
                    {
                        // "--" means the parameter has no usable selected value; see getValue.
                        string sFaultValue = getValue(param);
                        if (sFaultValue == "--")
                        {
                            MessageBox.Show("Fault read failed");
                            continue;
                        }
                        bool bFind = false;
                        foreach (TFaultComment fault in this.m_FaultComment)
                        {
                            // int.Parse throws if the converted value is not an integer string.
                            if (fault.FaultId == int.Parse(sFaultValue))
                            {
                                this.tbFaultCode.Text = fault.FaultCode;
                                this.tbFaultName.Text = fault.FaultName;
                                this.richTextBox1.Text = fault.FaultCause;
                                this.richTextBox2.Text = fault.FaultHandle;
                                bFind = true;
                                break;
                            }
                        }
                        if (!bFind)//无对应故障说明时，不保留上一个故障
                            this.tbFaultCode.Text = this.tbFaultName.Text = this.richTextBox1.Text = this.richTextBox2.Text = "";

                    }
                }
            }
        }

        private static string getValue(Param param)
        {
            if (param.select == "--" || string.IsNullOrEmpty(param.select))
                return "--";

            // select holds the raw value as text; it is parsed and passed to getRatioValue for
            // conversion.
            return param.getRatioValue(int.Parse(param.select));
        }

        void handleWrite(CommandResult result)
        {
            byte[] bData = result.Data;
            if (bData.Length > 0)
            {
                //故障复位时
                if (bData[1] == CommandCode.CMD_Write)
                {
                    if(result.SelectTabIndex == CommonValues.FaultReset)//故障复位
                    {
                        showmessage("The fault reset command has been sent", 0);
                    }
                    else if (result.SelectTabIndex == CommonValues.FaultDelete) //清除故障记录
                    {
                        showmessage("Send clear fault log instruction completed", 0);
                    }
                    else if(result.SelectTabIndex == CommonValues.FaultWriteEnd)
                    {
                        
                    }
                    return;
                }
                else if (bData.Length > 4)
                {
                    // A reply whose first four bytes are all 0xff, such as
                    // {0xff,0xff,0xff,0xff,0x00}, is treated as a failed fault read.
                    if (bData[1] == bData[0] && bData[1] == bData[2] && bData[2] == bData[3] && bData[0] == 0xff)
                    {
                        showmessage("Failed to read fault message", 1);
                        btnRead.Enabled = true;
                        return;
                    }
                }
            }
        }

        private void btnFaultset_Click(object sender, EventArgs e)
        {
            try
            {
                if (MessageBox.Show("Fault reset?", "Warm prompt", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    CommuncateManager communcate = CommuncateManager.Create();
                    if (communcate.getConnect() > 0)
                    {
                        int value = 7;
                        List<DataGridViewRow> listCells = new List<DataGridViewRow>();
                        DataGridViewRow row = new DataGridViewRow();
                        // The command takes its parameter from the row's Tag, so a bare row is
                        // enough to carry m_FaultReset.
                        row.Tag = m_FaultReset;
                        listCells.Add(row);

                        List<String> list = new List<string>();
                        list.Add(value.ToString());

                        // CommonValues.FaultReset is the same value that handleWrite compares
                        // against result.SelectTabIndex to choose the reset message.
                        communcate.AddToCommand(m_frmType, CommonValues.FaultReset, OperType.Write, listCells, list, false, 0);//发送故障复位指令
                    }
                    else
                    {
                        showmessage(string.Format("Communication connection failed and cannot be reset"), 1);
                    }
                }
            }
            catch (Exception ex)
            {
                showmessage(string.Format("Failure to reset：" + ex.Message), 1);
            }
        }
    }
}
