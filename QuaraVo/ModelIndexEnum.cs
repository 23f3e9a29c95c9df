namespace QuaraVo
{
    /// <summary>
    /// 机型序列
    /// </summary>
    public enum ModelIndexEnum
    {
        /// <summary>
        /// VS101
        /// </summary>
        VS101 = 10,

        /// <summary>
        /// 默认机型
        /// </summary>
        Daer = 0
    }
}
