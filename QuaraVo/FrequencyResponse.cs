namespace QuaraVo
{
    /// <summary>
    /// Plain data holder: a record count, four decimal readings, four bool flags and a tick stamp.
    /// No property checks or links to another, so callers must keep them consistent.
    /// </summary>
    public class FrequencyResponse
    {
        /// <summary>
        /// 记录总个数
        /// </summary>
        public int Count { get; set; }
        /// <summary>
        /// Q-Ld   q  d,Q   U  q VFeedback
        /// </summary>
        public decimal Value1 { get; set; }
        /// <summary>
        /// Q-Lq   d  q,D   U  d
        /// </summary>
        public decimal Value2 { get; set; }
        /// <summary>
        /// Q-ΨPM  UPG
        /// </summary>
        public decimal Value3 { get; set; }
        /// <summary>
        /// Zs  UPG
        /// </summary>
        public decimal Value4 { get; set; }
        /// <summary>
        /// Lq
        /// </summary>
        public bool Flag1 { get; set; }
        /// <summary>
        /// Ld
        /// </summary>
        public bool Flag2 { get; set; }
        /// <summary>
        /// Ψpm
        /// </summary>
        public bool Flag3 { get; set; }
        /// <summary>
        /// Zs
        /// </summary>
        public bool Flag4 { get; set; }
        /// <summary>
        /// 记录的时间（为了容易标识或得到是在同一分钟内获取的
        /// </summary>
        public long recordTicks { get; set; }
    }
}
