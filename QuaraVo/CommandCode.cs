namespace QuaraVo
{
    /// <summary>
    /// Failure replies are the request code with bit 0x80 set, e.g. 0x03 | 0x80 = 0x83 and 0x06 |
    /// 0x80 = 0x86. CMD_CANSend and CMD_RW need two bytes, while the other codes fit in one.
    /// </summary>
    public class CommandCode
    {
        /// <summary>
        /// can发送命令
        /// </summary>
        public const int CMD_CANSend = 0x0101;

        /// <summary>
        /// 读写命令
        /// </summary>
        public const int CMD_RW = 0x0100;

        /// <summary>
        /// 读参数区
        /// </summary>
        public const int CMD_Read = 0x03;
        /// <summary>
        /// 读参数区返回失败
        /// </summary>
        public const int CMD_Read_Error = 0x83;
        /// <summary>
        /// 写参数区
        /// </summary>
        public const int CMD_Write = 0x06;

        /// <summary>
        /// 写参数区返回失败
        /// </summary>
        public const int CMD_Write_Error = 0x86;

        /// <summary>
        /// 实时监控报文
        /// </summary>
        public const int CMD31 = 0x31;

        /// <summary>
        /// 状态监控
        /// </summary>
        public const int CMD32 = 0x32;

        /// <summary>
        /// 读触发信息命令
        /// </summary>
        public const int CMD22 = 0x22;


        /// <summary>
        /// 故障码读取
        /// </summary>
        public const int CMD33 = 0x33;

        public const int CMD34 = 0x34;

        /// <summary>
        /// 读EEPPROM命令
        /// </summary>
        public const int CMD5A = 0x5A;


        public const int CMDA5 = 0xA5;

        public const int CMD66 = 0x66;

        /// <summary>
        /// 是否带切换功能的插件
        /// </summary>
        public const int CMD88 = 0x88;

        public const int CMD99 = 0x99;

        public const int CODE91 = 0x91;

        public const int CODEB3 = 0xB3;

        public const int CODED5 = 0xD5;

        public const int CODEEE = 0xEE;
    }
}
