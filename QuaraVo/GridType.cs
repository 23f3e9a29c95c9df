namespace QuaraVo
{
    /// <summary>
    /// 表格类型
    /// </summary>
    public enum GridType
    {
        /// <summary>
        /// 调节大小
        /// </summary>
        Size = 0,

        /// <summary>
        /// 调节位置
        /// </summary>
        Move
    }
}
