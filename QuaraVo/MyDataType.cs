namespace QuaraVo
{
    /// <summary>
    /// 数据类型
    /// </summary>
    public enum MyDataType
    {
       /// <summary>
       /// 两字节
       /// </summary>
        Two=2,
        /// <summary>
        /// 四字节
        /// </summary>
        Four=4,

        /// <summary>
        /// Two and Four equal their byte length. None is 0, which is also the default value.
        /// </summary>
        None=0
    }
}
