namespace QuaraVo
{
    /// <summary>
    /// 厂家名称 0是默认的测试厂家
    /// </summary>
    public enum FactoryName
    {
        /// <summary>
        /// TEST must keep value 0, because default(FactoryName) is TEST.
        /// </summary>
        TEST = 0,
        My = 1
    }
}
