/*
 * Holds the cfg.bin settings on top of CommonCofig: project, selected channels, chart data,
 * timeout, can, heartbeat register and SpanTime. LibraryTests sees beat "210A" and SpanTime 10 in
 * a freshly created file.
 */
using System.Collections.Generic;

namespace QuaraVo
{
    /// <summary>
    /// cfg.bin 配置
    /// </summary>
    public class ConfigParam : CommonCofig
    {
        public ProjectInfo Project { get; set; }

        public List<SelectedChannels> ChannelSelecteds { get; set; }

        public ChartData ChartData { get; set; }

        /// <summary>
        /// 超时时间
        /// </summary>
        public string timeout { get; set; }

        public string can { get; set; }

        /// <summary>
        /// 心跳地址
        /// </summary>
        public string beat { get; set; }

        public int SpanTime { get; set; }
    }
}
