/*
 * Keeps two code address strings, one for parameters and one for sampled data, together with the
 * communication parameters.
 */
namespace QuaraVo
{
    /// <summary>
    /// Both strings start null until set, while CParamter gets a new instance with every object.
    /// </summary>
    public class CommonCofig
    {
        /// <summary>
        /// 真实的参数公共代码地址
        /// </summary>
        private string _CommonCode;
        /// <summary>
        /// 公共代码地址
        /// </summary>

        public string CommonCode
        {
            get { return _CommonCode; }
            set { _CommonCode = value; }
        }

        private string _RealCode;
        /// <summary>
        /// 真实采样数据公共代码地址
        /// </summary>
        public string RealCode
        {
            get { return _RealCode; }
            set { _RealCode = value; }
        }


        /// <summary>
        /// 波特率等参数配置
        /// </summary>
        public CommParamter CParamter = new CommParamter();

    }
}
