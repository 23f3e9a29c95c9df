namespace QuaraVo
{
    /// <summary>
    /// 操作符号
    /// </summary>
    public enum Operator
    {
        /// <summary>
        /// 加
        /// </summary>
        Add = 0,
        /// <summary>
        /// 减
        /// </summary>
        Delete,
        /// <summary>
        /// 无
        /// </summary>
        None
    }
}
