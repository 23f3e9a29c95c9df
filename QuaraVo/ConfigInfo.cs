/*
 * Groups one connection setup: the serial port name, the selected channels, the communication
 * parameters and the chart data to plot.
 */
using System;
using System.Collections.Generic;
using QuaraVo.graph;

namespace QuaraVo
{
    public class ConfigInfo
    {
        // 串口名称
        private String _ComName;

        /// <summary>
        /// 串口名称
        /// </summary>
        public String ComName
        {
            get { return _ComName; }
            set { _ComName = value; }
        }

        // 已选通道列表
        private List<SelectedChannels> _SelectedChannels;

        /// <summary>
        /// 已选通道列表
        /// </summary>
        public List<SelectedChannels> SelectedChannels
        {
            get { return _SelectedChannels; }
            set { _SelectedChannels = value; }
        }

        // 指定参数
        private CommParamter _Paramter;

        /// <summary>
        /// 指定参数
        /// </summary>
        public CommParamter Paramter
        {
            get { return _Paramter; }
            set { _Paramter = value; }
        }


        // 指定参数
        private ChartData _ChartData;

        /// <summary>
        /// 指定参数
        /// </summary>
        public ChartData ChartData
        {
            get { return _ChartData; }
            set { _ChartData = value; }
        }

      
        /// <summary>
        /// Stores the given references as they are, without copying, so later changes to the
        /// caller's list or objects show through this instance.
        /// </summary>
        public ConfigInfo(String name, List<SelectedChannels> selChannels, CommParamter param, ChartData data)
        {
            _ComName = name;
            _SelectedChannels = selChannels;
            _Paramter = param;
            _ChartData = data;
        }

        /// <summary>
        /// Leaves all four properties null, so a caller using this constructor must set them before
        /// reading them.
        /// </summary>
        public ConfigInfo()
        { 


        }
    }
}
