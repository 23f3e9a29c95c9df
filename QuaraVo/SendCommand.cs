/*
 * Holds one queued command: the IProtocol object to encode, plus the tab index, sequence number,
 * free-form tag, operation type, screen type and batch flag that travel with it. The
 * seven-argument constructor sets every property; the six-argument one passes 0 for IsBatch.
 */
using System;

namespace QuaraVo
{
    public class SendCommand
    {


        /// <summary>
        /// Nothing here checks CommandRes for null, so code that encodes it must make sure it was
        /// set.
        /// </summary>
        private IProtocol _CommandRes;
        /// <summary>
        /// 发送的数据
        /// </summary>
        public IProtocol CommandRes
        {
            get { return _CommandRes; }
            set { _CommandRes = value; }
        }




        private int _Index;
        /// <summary>
        /// 发送指令序列
        /// </summary>
        public int Index
        {
            get { return _Index; }
            set { _Index = value; }
        }


        /// <summary>
        /// Tag is typed as object, so whoever reads it must cast it back to the type the sender
        /// stored.
        /// </summary>
        private object _Tag;
        /// <summary>
        /// 指令参数
        /// </summary>
        public object Tag
        {
            get { return _Tag; }
            set { _Tag = value; }
        }

        private int _SelectTabIndex;
        /// <summary>
        /// 当前界面选择
        /// </summary>
        public int SelectTabIndex
        {
            get { return _SelectTabIndex; }
            set { _SelectTabIndex = value; }
        }

        private OperType _CmdType;
        /// <summary>
        /// 操作类型
        /// </summary>
        public OperType CmdType
        {
            get { return _CmdType; }
            set { _CmdType = value; }
        }

        private FrmTypeEnum _FrmType;
        /// <summary>
        /// 界面类型
        /// </summary>
        public FrmTypeEnum FrmType
        {
            get { return _FrmType; }
            set { _FrmType = value; }
        }

        private int _IsBatch;
        /// <summary>
        /// 是否批量指令
        /// </summary>
        public int IsBatch
        {
            get { return _IsBatch; }
            set { _IsBatch = value; }
        }




        public SendCommand(int tabIndex, IProtocol cmd, int index, object obj, OperType type, FrmTypeEnum frmtype,int isBatch)
        {
            this.SelectTabIndex = tabIndex;
            this.CommandRes = cmd;
            this.Index = index;
            this.Tag = obj;
            this.CmdType = type;
            this.FrmType = frmtype;
            this.IsBatch = isBatch;
        }

        public SendCommand(int tabIndex, IProtocol cmd, int index, object obj, OperType type, FrmTypeEnum frmtype)
            : this(tabIndex, cmd, index, obj, type, frmtype, 0)
        {
        }

        /// <summary>
        /// Leaves CommandRes and Tag null and CmdType at Read; FrmType stays 0, which matches no
        /// FrmTypeEnum member because ParamterRW starts at 1.
        /// </summary>
        public SendCommand()
        {


        }
    }


}
