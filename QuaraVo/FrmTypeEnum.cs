namespace QuaraVo
{
    /// <summary>
    /// 界面类型
    /// </summary>
    public enum FrmTypeEnum
    {
        /// <summary>
        /// 参数读取
        /// </summary>
        ParamterRW = 1,

        /// <summary>
        /// 真实重现
        /// </summary>
        RealMonitor,

        /// <summary>
        /// 波形显示
        /// </summary>
        Scope,

        /// <summary>
        /// 故障显示
        /// </summary>
        Fault,

        /// <summary>
        /// 调试界面
        /// </summary>
        Debug,

        /// <summary>
        /// 批量操作
        /// </summary>
        BacthWrite,

        /// <summary>
        /// 控制界面
        /// </summary>
        ControlPanel,
        /// <summary>
        /// 设备检测
        /// </summary>
        CheckDevice,

        /// <summary>
        /// 固件测试
        /// </summary>
        Path,

        /// <summary>
        /// Values are implicit and continue from ParamterRW = 1, so zj_can is 10 and function is
        /// 13. Inserting a member shifts every later value.
        /// </summary>
        zj_can,
        StopFrm,
        measure,
        function
    }

}
