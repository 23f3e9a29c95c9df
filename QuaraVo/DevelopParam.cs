/*
 * Holds the state of factory command settings: whether loading succeeded, whether factory commands
 * are enabled and shown, and their password.
 */
namespace QuaraVo
{
    public class DevelopParam
    {
        private bool _bSuccess;
        /// <summary>
        /// 当前加载是否成功
        /// </summary>
        public bool bSuccess { get { return _bSuccess; } set { _bSuccess = value; } }

        /// <summary>
        /// bOpen and bShowData start false and PassWord starts null, so factory commands stay off
        /// and hidden until a caller sets them.
        /// </summary>
        private bool _bOpen = false;
        /// <summary>
        /// 是否开启厂家指令配置
        /// </summary>
        public bool bOpen { get { return _bOpen; } set { _bOpen = value; } }

        private string _PassWord;
        /// <summary>
        /// 厂家指令密码
        /// </summary>
        public string PassWord
        {
            get { return _PassWord; }
            set { _PassWord = value; }
        }

        private bool _bShowData = false;
        /// <summary>
        /// 是否显示厂家指令
        /// </summary>
        public bool bShowData
        {
            get { return _bShowData; }
            set { _bShowData = value; }
        }
        

    }
}
