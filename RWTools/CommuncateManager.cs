/*
 * A process-wide singleton runs one background thread that sends queued one-shot read and write
 * commands, repeatedly polls a list of monitor commands, and sends a periodic heartbeat read, all
 * through the shared DriveCommuncation.ExecuteCommuncate instance. Callers queue work through the
 * AddToCommand overloads, and results return through the public delegate fields, which are invoked
 * on the worker thread. Before and after each exchange the worker checks and sets flags on the
 * executor, and resets them to Invalid when done or when an exception occurs. Open should run
 * before commands are queued, because most command builders and every send read m_CommParamter.
 * m_IsWaitSleep pauses the loop while CancelCommand or setStopModbus is in effect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using QuaraVo;
using QuaraVo.comm.modelbus;
using System.Windows.Forms;
using System.Threading;

namespace RWTools
{
    public class CommuncateManager
    {
        /// <summary>
        /// Double-checked locking. The outer test skips the lock once the instance exists. The
        /// inner test stops two threads that both saw null from each building a manager, which
        /// would also start two send threads.
        /// </summary>
        public static CommuncateManager Create()
        {
            if (SingleControl == null)
            {
                lock (lockControl)
                {
                    if (SingleControl == null)
                    {
                        SingleControl = new CommuncateManager();
                    }
                }
            }
            return SingleControl;
        }

        private static CommuncateManager SingleControl = null;
        private static object lockControl = new object();

        /// <summary>
        /// Holds the value returned by the executor's Open, which only the RS485 branch assigns.
        /// Heartbeats are sent only while it is positive, and Close sets it back to 0 only when the
        /// close succeeds.
        /// </summary>
        private int m_Connect = 0;
        /// <summary>
        /// Pending one-shot commands, with a capacity of 10000 passed to MyCmdQueue. AddFirst lets
        /// urgent commands go ahead of those added with Enqueue.
        /// </summary>
        private MyCmdQueue<SendCommand> m_CommandList = new MyCmdQueue<SendCommand>(10000);
        /// <summary>
        /// Repeating monitor commands, each carrying a List&lt;Param&gt; in Tag. Every access takes
        /// a lock, because the UI side adds and removes entries while the worker walks a snapshot.
        /// </summary>
        private List<SendCommand> m_RealSendCommand = null;

        private Thread m_sendThread=null;

        private CommParamter m_CommParamter = null;

        private ModelIndexEnum m_ModelIndex = ModelIndexEnum.Daer;
        private int m_BeatAddress = 0;

        /// <summary>
        /// While true, the loop only sleeps 300 ms per pass. CancelCommand and setStopModbus set
        /// it. The list-based AddToCommand overloads and the end of CancelCommand clear it.
        /// </summary>
        private bool m_IsWaitSleep = false;

        private CommuncateManager()
        {
            // The thread starts right away. While both queues are empty and m_Connect is 0, it
            // only idles, so the null m_CommParamter is not touched before Open.
            createThread();
            m_IsWaitSleep = false;
            
            m_RealSendCommand = new List<SendCommand>();
        }

        public void setCommAdress(int type, string address)
        {
            // The int is cast to the enum without a range check. Only Daer leads to fault
            // reporting in sendBeatCommand.
            m_ModelIndex = (ModelIndexEnum)type;
            // The address is parsed as hexadecimal, so "1A" becomes 26. A malformed string throws
            // back to the caller.
            m_BeatAddress = int.Parse(address.Trim(), System.Globalization.NumberStyles.HexNumber);
        }

        private void createThread()
        {
            m_sendThread = new Thread(new ThreadStart(sendCommand));
            // As a background thread, it does not keep the process alive on exit.
            m_sendThread.IsBackground = true;
            m_sendThread.Start();
        }

        /// <summary>
        /// Each pass tries a queued one-shot command first. If there is none, it polls the monitor
        /// list. After 31 consecutive idle passes of 300 ms each, roughly 9.3 s, it sends a
        /// heartbeat.
        /// </summary>
        private void sendCommand()
        {
            SendCommand send = null;

            int noCmdCount = 0;
            while (true)
            {
                try
                {
                    // Set when a queued command exists, even if the executor was busy. In that
                    // case the monitor list is not polled on this pass and the idle counter is
                    // reset.
                    bool bNoWait = false;
                    if (!m_IsWaitSleep)
                    {
                        if (m_CommandList.Count > 0)
                        {
                            bNoWait = true;
                            DriveCommuncation.ExecuteCommuncate excute = DriveCommuncation.ExecuteCommuncate.Create();
                            // When the executor is not free, the command is left in the queue and
                            // retried on the next pass after a 20 ms pause.
                            if (!excute.IsSendFlag((int)Excute.Real))
                            {
                                Thread.Sleep(TimeSpan.FromMilliseconds(20));
                            }
                            else
                            {
                                send = m_CommandList.Dequeue();

                                if (send.CmdType == OperType.WriteEeprom || send.CmdType == OperType.WriteInEEP)
                                {
                                    // EEPROM writes get an extra 150 ms pause before they are
                                    // sent.
                                    Thread.Sleep(TimeSpan.FromMilliseconds(150));
                                }

                                excute.SetFlag((int)Excute.Real);
                                byte[] data = excute.ReadData(m_CommParamter, send.CommandRes.Encoder(),0,0);
                                if (data == null)
                                {
                                    // A null reply is reported as five 0xFF bytes. sendResult
                                    // treats a first byte of 0xFE or higher as a filler value and
                                    // does not convert it.
                                    this.sendResult(send, new byte[] { 0xFF, 0xFF,0xFF,0xFF,0xFF });
                                }
                                else
                                {
                                    this.sendResult(send, data);
                                }
                                excute.SetFlag((int)Excute.Invalid);
                                // Cleared so the catch block does not report this command a second
                                // time.
                                send = null;
                            }
                        }
                    
                        if (!bNoWait)
                            bNoWait = sendRealCommand();
                        if (!bNoWait)
                        {
                            noCmdCount++;
                            // The counter trips on the 31st idle pass and then starts over from
                            // zero.
                            if (noCmdCount > 30)
                            {
                                noCmdCount = 0;
                                sendBeatCommand();
                            }
                            Thread.Sleep(TimeSpan.FromMilliseconds(300));
                        }
                        else
                            noCmdCount = 0;

                    }
                    else
                    {
                        Thread.Sleep(TimeSpan.FromMilliseconds(300));
                    }
                }
                catch (Exception ex)
                {
                    try
                    {
                        // If the exception happened after the dequeue, the command still produces
                        // a 0xFF failure result. Any error raised while reporting it is swallowed
                        // so the loop keeps running.
                        if (send != null)
                            sendResult(send, new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF });
                    }
                    catch (Exception) { }
                    send = null;
                    DriveCommuncation.ExecuteCommuncate excute = DriveCommuncation.ExecuteCommuncate.Create();
                    // Resets the executor flag so later passes can send again.
                    excute.SetFlag((int)Excute.Invalid);
                }
            }
        }

        /// <summary>
        /// Reads one register at m_BeatAddress. For the Daer model, a reply longer than 5 bytes
        /// raises fault code 12 when the decoded value is 4, and 13 for any other value.
        /// </summary>
        private void sendBeatCommand()
        {
            DriveCommuncation.ExecuteCommuncate excute = DriveCommuncation.ExecuteCommuncate.Create();
            try
            {
                if (m_Connect > 0)
                {
                    if (!excute.IsSendFlag((int)Excute.Hub))
                    {
                        return;
                    }

                    CmdRead readCmd = this.getSimpleCmd(m_BeatAddress);
                    readCmd.Type = this.m_CommParamter.CommType;
                    byte[] beatdata = excute.ReadData(m_CommParamter, readCmd.Encoder(),0,2);
                    if (beatdata != null && beatdata.Length > 5)
                    {
                        switch (m_ModelIndex)
                        {
                            case ModelIndexEnum.Daer:
                                {
                                    CmdRead cmd = (CmdRead)readCmd.Decoder(beatdata,null);
                                    int faultCode = 13;
                                    if (cmd.Value == 4)
                                    {
                                        faultCode = 12;
                                    }
                                    if (DelegateFaultCode != null)
                                    {
                                        DelegateFaultCode(faultCode);
                                    }
                                }
                                break;
                        }
                    }
                    // Reset after the exchange, and also in the catch block if reading or decoding
                    // throws.
                    excute.SetFlag((int)Excute.Invalid);
                }
            }
            catch (Exception ex)
            {
                excute.SetFlag((int)Excute.Invalid);
            }
        }

        /// <summary>
        /// Builds a one-register read addressed to station m_CommParamter.Address, so Open must
        /// have set the parameters.
        /// </summary>
        private CmdRead getSimpleCmd(int address)
        {
            CmdRead cmd = new CmdRead();
            cmd.Address = address;
            cmd.Number = this.m_CommParamter.Address;
            cmd.Count = 1;
            return cmd;
        }

        /// <summary>
        /// All four delegates are called on the worker thread, so Windows Forms handlers that touch
        /// controls need to marshal to the UI thread.
        /// </summary>
        public delegate void ResponseResult(CommandResult result);
        public ResponseResult DelegateResult = null;

        public delegate void ResponseRealResult(CommandResult result);
        public ResponseRealResult DelegateRealResult = null;

        public delegate void ShowMessage(string message,int index);
        public ShowMessage DelegateShowMsg = null;

        public delegate void ResponseFaultCode(int code);
        public ResponseFaultCode DelegateFaultCode = null;

        /// <summary>
        /// Walks a snapshot of the monitor list and reads every Param of each entry in turn. Each
        /// value goes into p.select as text, or "--" on a read error. The Params are returned in a
        /// CommandResult with empty Data. Returns true when the Hub flag allows sending and at
        /// least one entry exists.
        /// </summary>
        private bool sendRealCommand()
        {
            bool bNoWait = false;

            DriveCommuncation.ExecuteCommuncate excute = DriveCommuncation.ExecuteCommuncate.Create();
            if (!excute.IsSendFlag((int)Excute.Hub))
            {
                return bNoWait;
            }
            List<SendCommand> realCommands;
            // The copy is taken under the lock so the slow reads below run without holding it.
            // Entries added or removed meanwhile take effect on the next pass.
            lock (m_RealSendCommand) realCommands = m_RealSendCommand.ToList();
            for (int i = 0; i < realCommands.Count; i++)
            {
                bNoWait = true;
                SendCommand send = realCommands[i];
                List<Param> pList = send.Tag as List<Param>;
                List<Param> newPlist = new List<Param>();
                int count = pList.Count;
                foreach (Param p in pList)
                {
                    try
                    {
                        CmdRead cmd = new CmdRead();
                        cmd.Address = int.Parse(p.address.Trim(), System.Globalization.NumberStyles.HexNumber);
                        cmd.Number = m_CommParamter.Address;
                        cmd.Type = this.m_CommParamter.CommType;
                        // Params with hex 12 or 14 read two registers; all others read one.
                        cmd.Count = (p.hex == 12) ? 2 : 1;
                        cmd.Count = (p.hex == 14) ? 2 : cmd.Count;
                        byte[] data = excute.ReadData(m_CommParamter, cmd.Encoder(),0,2);
                        CmdRead cmd2 = (CmdRead)cmd.Decoder(data,null);
                        if (cmd2.CommId == CommandCode.CMD_Read_Error)
                        {
                            p.select = "--";
                        }
                        else
                        {
                            p.select = cmd2.Value.ToString();
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception while parsing, reading or decoding marks only this
                        // parameter "--", and the loop moves on to the next one.
                        p.select = "--";
                    }
                    newPlist.Add(p);
                }
                CommandResult result = new CommandResult();
                result.CmdType = send.CmdType;
                result.Tag = newPlist;
                result.FrmType = send.FrmType;
                result.Index = send.Index;
                result.Data = new byte[0];
                result.SelectTabIndex = send.SelectTabIndex;

                if (DelegateRealResult != null)
                {
                    bool bFlag = false;
                    // StopFrm entries run once. They are removed from the shared list before
                    // delivery, and the break below ends this pass, leaving the remaining snapshot
                    // entries for the next pass.
                    if (send.FrmType == FrmTypeEnum.StopFrm)
                    {
                        lock (m_RealSendCommand) m_RealSendCommand.Remove(send);
                        bFlag = true;
                    }

                    DelegateRealResult(result); 

                    // Pacing by parameter count: above 30 no pause, 21 to 30 waits 50 ms, 11 to 20
                    // waits 100 ms, and below 10 waits 150 ms. A count of exactly 10 matches no
                    // branch and does not pause. For example, 25 params wait 50 ms.
                    if(count>30){

                    }else if (count > 20)
                    {
                        System.Threading.Thread.Sleep(50);
                    }
                    else if (count > 10)
                    {
                        System.Threading.Thread.Sleep(100);
                    }
                    else if (count < 10)
                    {
                        System.Threading.Thread.Sleep(150);
                    }

                    if (bFlag)
                    {
                        break;
                    }
                }
                   
            }
            return bNoWait;
        }
    
        /// <summary>
        /// Wraps a reply into a CommandResult and copies the routing fields from the command.
        /// RealMonitor results go to DelegateRealResult and all others to DelegateResult.
        /// </summary>
        private void sendResult(SendCommand cmd,byte[] data)
        {
            CommandResult re = new CommandResult();
            re.CmdType = cmd.CmdType;

            // data[0] < 0xFE excludes the 0xFF failure and 0xFE cancel fillers. Only real CAN
            // replies are converted, except replies to the AnyCmdPanel tab with the four listed
            // second bytes, which are passed through raw.
            if (this.m_CommParamter.CommType == (int)MyCommType.CAN 
                            && data[0] < 0xFE)
            {
                if (cmd.SelectTabIndex == CommonValues.AnyCmdPanel && (data[1] == 0x13 || data[1] == 0x93 || data[1] == 0x16 || data[1] == 0x96))
                {
                    re.Data = data;
                }
                else
                    re.Data = convertToData(data);
            }
            else
            {
                re.Data = data;
            }
            re.FrmType = cmd.FrmType;
            re.Index = cmd.Index;
            re.Tag = cmd.Tag;
            re.SelectTabIndex = cmd.SelectTabIndex;
            re.IsBatch = cmd.IsBatch;

            if (cmd.FrmType == FrmTypeEnum.RealMonitor)
            {
                if (DelegateRealResult != null) DelegateRealResult(re);
            }
            else
            {
                if (DelegateResult != null) DelegateResult(re);
            }
        }

        /// <summary>
        /// Rebuilds a CAN reply in another layout. The first byte is kept, the second byte is
        /// mapped (0x13→0x03, 0x93→0x83, 0x16→0x06, 0x96→0x86), payload pairs are byte-swapped, and
        /// the result of ComFuncation.CheckedCRC is appended. Example: {01,13,00,00,34,12} becomes
        /// {01,03,02,12,34} plus the check bytes.
        /// </summary>
        private byte[] convertToData(byte[] data)
        {
            List<byte> newlist = new List<byte>();
            try
            {
                // Input of 3 bytes or fewer gives an empty array. An unlisted second byte keeps
                // only the first byte plus check bytes. An index error on a short reply clears the
                // list, so an empty array is returned.
                if (data.Length > 3)
                {
                    newlist.Add(data[0]);
                    switch (data[1])
                    {
                        case 0x13:
                            newlist.Add(0x03); newlist.Add(0x02); newlist.Add(data[5]); newlist.Add(data[4]);
                            break;
                        case 0x93:
                            newlist.Add(0x83); newlist.Add(data[5]);
                            break;
                        case 0x16:
                            newlist.Add(0x06);
                            newlist.Add(data[3]); newlist.Add(data[2]); newlist.Add(data[5]); newlist.Add(data[4]);
                            break;
                        case 0x96:
                            newlist.Add(0x86); newlist.Add(data[5]);
                            break;
                    }

                    byte[] newcrc = ComFuncation.CheckedCRC(newlist.ToArray());
                    newlist.AddRange(newcrc);
                }
            }
            catch (Exception ex)
            { newlist.Clear(); }
            return newlist.ToArray();
        }

        public int getConnect()
        {
            return this.m_Connect;
        }

        /// <summary>
        /// Only RS485 opens a connection, using the timeout from FunConfigParam. Other types store
        /// the parameters and return the current m_Connect unchanged.
        /// </summary>
        public int Open(CommParamter comm)
        {
            DriveCommuncation.ExecuteCommuncate excute = DriveCommuncation.ExecuteCommuncate.Create();
            m_CommParamter = comm;
            switch ((MyCommType)comm.CommType)
            {
                case MyCommType.RS485:
                    FunConfigParam param = FunConfigParam.Create();
                    m_Connect = excute.Open(comm,param.getTimeOut());
                    break;

            }
            return m_Connect;
        }

        public int Close(CommParamter comm)
        {
            DriveCommuncation.ExecuteCommuncate excute = DriveCommuncation.ExecuteCommuncate.Create();
            // The executor is stopped and both queues are emptied before the port closes. The 200
            // ms pause gives an exchange already in progress time to end.
            excute.CloseStatus(Excute.Close); 

            this.m_CommandList.Clear();
            lock (m_RealSendCommand) this.m_RealSendCommand.Clear();
            System.Threading.Thread.Sleep(200);

            
            int re = 0;
            switch ((MyCommType)comm.CommType)
            {
                case MyCommType.RS485:
                    re = excute.Close(comm);
                    break;
            }
            if (re > 0)
            {
                m_Connect = 0;
            }
            return re;
        }

        /// <summary>
        /// For each grid row, skips any command already pending and builds a read or write from the
        /// row's Param. valueList must line up index for index with pList. With bFirst, each row
        /// goes to the front, so rows A, B, C end up queued as C, B, A. Always returns 1.
        /// </summary>
        internal int AddToCommand(FrmTypeEnum frmtype,int tabIndex,OperType type, List<DataGridViewRow> pList, List<string> valueList,bool bFirst,int isBatch)
        {
            m_IsWaitSleep = false;

            for (int i = 0; i < pList.Count; i++)
            {
                Param param = pList[i].Tag as Param;
                //判断命令是否已经存在
                if (isExistCommand(tabIndex, frmtype, type, param, isBatch))
                {
                    continue;
                }
                switch (type)
                {
                    case OperType.Read:
                        CmdRead read = new CmdRead();
                        read.Address = int.Parse(param.address.Trim(), System.Globalization.NumberStyles.HexNumber);
                        read.Number = this.m_CommParamter.Address;
                        read.Count = (param.hex == 12) ? 2 : 1;
                        read.Count = (param.hex == 14) ? 2 : read.Count;
                        read.Type = this.m_CommParamter.CommType;
                        if(bFirst){
                            this.m_CommandList.AddFirst(new SendCommand(tabIndex, read, param.index, pList[i],
                                                                      type, frmtype, isBatch));
                        }else{
                        this.m_CommandList.Enqueue(new SendCommand(tabIndex, read, param.index, pList[i],
                                                                      type, frmtype, isBatch));
                        }
                        break;
                    case OperType.Write:
                    case OperType.WriteEeprom:
                    case OperType.WriteInEEP:
                        CmdWrite write = new CmdWrite();
                        // EEPROM writes shift the address by the param's EEPROM offset; see
                        // getChangeAddress.
                        write.Address = getChangeAddress(param.address, type, param.EEPROM);
                        write.Number = m_CommParamter.Address;
                        write.Type = m_CommParamter.CommType;
                        if (type == OperType.WriteInEEP)
                        {
                            // WriteInEEP converts the value through the getIntValue overload that
                            // takes true.
                            write.Value = param.getIntValue(true, valueList[i]);
                        }
                        else
                        {
                            write.Value = param.getIntValue(valueList[i]);
                        }

                        if (bFirst)
                        {
                            this.m_CommandList.AddFirst(new SendCommand(tabIndex, write, param.index, pList[i],
                                          type, frmtype, isBatch));
                        }
                        else
                        {
                            this.m_CommandList.Enqueue(new SendCommand(tabIndex, write, param.index, pList[i],
                                          type, frmtype, isBatch));
                        }
                        break;

                }
            }
            return 1;
        }

        /// <summary>
        /// A duplicate matches type, tab, param index, form and batch flag. Only commands still
        /// waiting in the queue count; the one being sent does not.
        /// </summary>
        private bool isExistCommand(int tabIndex,FrmTypeEnum frmtype, OperType type, Param param,int isBatch)
        {
            List<SendCommand> sendList = m_CommandList.getQueueList().ToList();
            for (int i = 0; i < sendList.Count; i++)
            {
                if (sendList[i] == null)
                    continue;
                if (sendList[i].CmdType == type
                    && tabIndex == sendList[i].SelectTabIndex 
                    && param.index == sendList[i].Index 
                    && frmtype == sendList[i].FrmType
                    && sendList[i].IsBatch==isBatch)
                {
                    return true;
                }
            }
            return false;
        }
        
      
        /// <summary>
        /// Pauses the worker and scans the queue, restarting the scan after each deletion (j = -1).
        /// Each matching command gets a 0xFE result before it is removed. Then the worker resumes.
        /// Always returns true.
        /// </summary>
        public bool CancelCommand(FrmTypeEnum frmtype, OperType type)
        {
            m_IsWaitSleep = true;
            LinkedList<SendCommand> list = m_CommandList.getQueueList();
            for (int j = 0; j < list.Count; j++)
            {
                foreach (SendCommand cmd in m_CommandList.getQueueList())
                {
                    if (frmtype == cmd.FrmType && type == cmd.CmdType)
                    {
                        sendResult(cmd, new byte[] { 0xFE, 0xFE,0xFE,0xFE,0xFE });
                        m_CommandList.Delete(cmd);
                        j = -1;
                        break;
                    }
                }
            }
            m_IsWaitSleep = false;
            return true;
        }

        /// <summary>
        /// For EEPROM writes, adds the hex EEPROM offset to the hex address: "100" with "1000"
        /// gives 0x1100 = 4352. A null or empty offset adds 0.
        /// </summary>
        private int getChangeAddress(string address, OperType type,string eeprom)
        {
            int cAddress = int.Parse(address.Trim(),System.Globalization.NumberStyles.HexNumber);
            if (type == OperType.WriteEeprom || type == OperType.WriteInEEP)
            {
                int ep = 0;
                if (!string.IsNullOrEmpty(eeprom))
                {
                    ep = int.Parse(eeprom.Trim(), System.Globalization.NumberStyles.HexNumber);
                }
                cAddress += ep;

            }
            return cAddress;
        }

        /// <summary>
        /// A BreakFrm for RealMonitor clears every monitor entry. Any other call replaces the
        /// single entry for that form; the break stops the foreach right after the removal. The new
        /// entry carries the param list in Tag.
        /// </summary>
        internal void AddToCommand(FrmTypeEnum frmTypeEnum,int tabIndex, OperType operType, List<Param> m_ParamList)
        {
            m_IsWaitSleep = false;
            lock (m_RealSendCommand)
            {
                if (operType == OperType.BreakFrm && frmTypeEnum == FrmTypeEnum.RealMonitor)
                {
                    this.m_RealSendCommand.Clear();
                    
                }
                else
                {
                    foreach (SendCommand send in m_RealSendCommand)
                    {
                        if (send.FrmType == frmTypeEnum)
                        {
                            m_RealSendCommand.Remove(send);
                            break;
                        }
                    }
                    this.m_RealSendCommand.Add(new SendCommand(tabIndex, null, 0, m_ParamList,
                                                           operType, frmTypeEnum));
                }
            }
        }

        /// <summary>
        /// Raw bytes go to the front of the queue with OperType.Other. No duplicate check is made
        /// and m_IsWaitSleep is not cleared.
        /// </summary>
        internal void AddToCommand(FrmTypeEnum frmTypeEnum,int tabIndex,byte[] data)
        {
            CmdData read = new CmdData();
            read.Data = data;
            m_CommandList.AddFirst(new SendCommand(tabIndex, read, 0, null, OperType.Other, frmTypeEnum));
        }

        /// <summary>
        /// The write frame is encoded now and stored as raw CmdData at the front of the queue, so
        /// it is sent before earlier queued commands.
        /// </summary>
        internal void AddToCommand(FrmTypeEnum frmTypeEnum, int tabIndex, int address, int value)
        {
            CmdWrite write = new CmdWrite();
            write.Address = address;
            write.CommId = CommandCode.CMD_Write;
            write.Number = this.m_CommParamter.Address;
            write.Value = value;
            CmdData data = new CmdData();
            data.Data = write.Encoder();
            m_CommandList.AddFirst(new SendCommand(tabIndex, data, 0, null, OperType.Write, frmTypeEnum));
        }

        //显示消息
        private void showmessage(string msg, int index)
        {
            if (DelegateShowMsg != null)
            {
                DelegateShowMsg(msg, index);
            }
        }

        /// <summary>
        /// Pauses the worker until a list-based AddToCommand call or the end of CancelCommand
        /// clears the flag.
        /// </summary>
        public void setStopModbus()
        {
            m_IsWaitSleep = true;
        }
    }
}
