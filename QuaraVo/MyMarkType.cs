namespace QuaraVo
{
    /// <summary>
    /// 数据标志
    /// </summary>
    public enum MyMarkType
    {
        /// <summary>
        /// No is 0 and so is the default value. None is 2, not 0.
        /// </summary>
        No=0,
        Yes=1,
        None = 2
    }
}
