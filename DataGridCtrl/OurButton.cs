using System.Windows.Forms;

namespace DataGridCtrl
{
    /// <summary>
    /// 按钮
    /// </summary>
    public class OurButton : Button
    {
    }
}
