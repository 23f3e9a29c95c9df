namespace QuaraVo
{
    /// <summary>
    /// 读写错误类型
    /// </summary>
    public enum OperType
    {
        /// <summary>
        /// 读
        /// </summary>
        Read=0,
        /// <summary>
        /// 写
        /// </summary>
        Write,
        /// <summary>
        /// 错误
        /// </summary>
        Error,
        /// <summary>
        /// 批量默认
        /// </summary>
        Default,
        /// <summary>
        /// 写EEPPROM
        /// </summary>
        WriteEeprom,
        /// <summary>
        /// 写入区取消
        /// </summary>
        Cancel,

        /// <summary>
        /// 写入批量
        /// </summary>
        WriteBatch,

        /// <summary>
        /// 通信失败
        /// </summary>
        ConnectError,
        /// <summary>
        /// Values are implicit from Read = 0, so ConnectError is 7 and TYPE_NODEAL is 14. Inserting
        /// a member renumbers the rest.
        /// </summary>
        WriteInEEP,
        /// <summary>
        /// 取消发送
        /// </summary>
        AddCancel,
        WRITEOPEN,
        BreakFrm,
        Other,
        ResetParam,
        /// <summary>
        /// 不显示
        /// </summary>
        TYPE_NODEAL
    }

}
