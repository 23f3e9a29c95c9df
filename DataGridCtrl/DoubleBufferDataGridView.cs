/*
 * Declares a DataGridView that turns on double buffering when it is built, so redraws are painted
 * off-screen first.
 */
using System.Windows.Forms;

namespace DataGridCtrl
{
    /// <summary>
    /// 双缓冲表格
    /// </summary>
    public class DoubleBufferDataGridView : DataGridView
    {
        public DoubleBufferDataGridView()
        {
            this.DoubleBuffered = true;
        }
    }
}
