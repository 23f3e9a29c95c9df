/*
 * Gives forms a window type field and a message hook. showmessage passes the text and a MsgType
 * index (0 for info, 1 for error) to DelegateShowMsg.
 */
using System.Windows.Forms;
using QuaraVo;

namespace RWTools
{
    /// <summary>
    /// 消息类型
    /// </summary>
    public class MsgType
    {
        public const int MSG_INFO = 0;
        public const int MSG_ERROR = 1;
    }

    public class frmBase : Form
    {
        protected FrmTypeEnum m_frmType;

        public delegate void ShowMessage(string message, int index);
        public ShowMessage DelegateShowMsg = null;

        //显示消息
        protected void showmessage(string msg, int index)
        {
            // If no delegate is assigned, the message is dropped.
            if (DelegateShowMsg != null)
            {
                DelegateShowMsg(msg, index);
            }
        }
    }
}
