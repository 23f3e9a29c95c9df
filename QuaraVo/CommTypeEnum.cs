namespace QuaraVo
{
    /// <summary>
    /// 通讯方式
    /// </summary>
    public enum CommTypeEnum
    {
        /// <summary>
        /// 串口
        /// </summary>
        Serail = 0,
        /// <summary>
        /// CAN
        /// </summary>
        CAN = 1,
    }
}
