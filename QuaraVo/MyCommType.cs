namespace QuaraVo
{
    /// <summary>
    /// 通讯方式
    /// </summary>
    public enum MyCommType
    {
        /// <summary>
        /// 485
        /// </summary>
        RS485=0,

        /// <summary>
        /// The values match CommTypeEnum, where 0 is serial and 1 is CAN.
        /// </summary>
        CAN = 1
    }
}
