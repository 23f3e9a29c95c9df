/*
 * A single shared object keeps one ModbusCommunicate per serial port name and runs each
 * request/reply exchange through it. Open registers and connects a port, ReadData writes a frame
 * and reads the reply through GetPkgBytes with one retry, and Close disconnects the port and drops
 * it. Between calls, m_CommFlag and m_bExist record whether a read or write exchange is running,
 * and SetFlag and IsSendFlag check them before new traffic. A port must be opened before ReadData
 * or Close, or those calls throw. DelegateStatus reports a loss of contact with 10 and a recovery
 * with 11.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.IO.Ports;
using QuaraVo;

namespace DriveCommuncation
{
    public class ExecuteCommuncate
    {
        /// <summary>
        /// Created lazily by Create; m_Object is the lock used only for that creation.
        /// </summary>
        private static ExecuteCommuncate singleCommand = null;
        private static object m_Object = new object();

        /// <summary>
        /// Keyed by CommParamter.CommSerial, so each port name has at most one connection object.
        /// </summary>
        private Dictionary<string, ICommunicate> m_CommunicateInstance = new Dictionary<string, ICommunicate>();

        public delegate void ResponseStatus(int flag);

        /// <summary>
        /// Called with 10 when two attempts in a row fail while the link was normal, and with 11
        /// when an exchange succeeds after that.
        /// </summary>
        public ResponseStatus DelegateStatus;

        /// <summary>
        /// Makes each status notice fire once per change between working and failing, not on every
        /// exchange.
        /// </summary>
        private bool m_bNormal = false;

        /// <summary>
        /// Comm flag
        /// -1：no comm
        /// 0：read
        /// 1：write
        /// </summary>
        private int m_CommFlag = -1;
        /// <summary>
        /// True from the start of ReadData until changeFlag runs; IsSendFlag only blocks type 0
        /// requests while it is set.
        /// </summary>
        private bool m_bExist = false;

        /// <summary>
        /// Setting this to Close makes GetPkgBytes leave its attempt loop before the next write;
        /// only Open sets it back to Normal.
        /// </summary>
        private Excute m_Excute = Excute.Normal;

        /// <summary>
        /// Double-checked creation: the outer test skips the lock once the instance exists, and the
        /// inner test stops two threads that both passed the outer test from each building one.
        /// </summary>
        public static ExecuteCommuncate Create()
        {
            if (singleCommand == null)
            {
                lock (m_Object)
                {
                    if (singleCommand == null) singleCommand = new ExecuteCommuncate();
                }
            }

            return singleCommand;
        }

        private ExecuteCommuncate()
        {
            m_bNormal = true;
        }

        /// <summary>
        /// Open serial port
        /// </summary>
        /// <param name="paramter"></param>
        /// <returns></returns>
        public int Open(CommParamter paramter,int [] timeout)
        {
            // Reset here so a CloseStatus call made before reopening does not stop exchanges on
            // the new connection.
            m_Excute = Excute.Normal;
            int iRtn = 0;

            try
            {
                // Reopening a port name that is already registered reuses its object and only
                // updates the timeouts before connecting again.
                if (!m_CommunicateInstance.ContainsKey(paramter.CommSerial))
                {
                    ICommunicate commUnicate = new ModbusCommunicate(paramter);
                    m_CommunicateInstance.Add(paramter.CommSerial, commUnicate);
                }

                m_CommunicateInstance[paramter.CommSerial].SetTimeOut(timeout);
                iRtn = m_CommunicateInstance[paramter.CommSerial].Connect();
                m_bNormal = true;
            }
            catch (Exception ex)
            {
                // Dropping the failed entry makes the next Open build a new ModbusCommunicate
                // instead of reusing this one.
                m_CommunicateInstance.Remove(paramter.CommSerial);
            
                throw new Exception(ex.Message);
            }
            return iRtn;
        }

        /// <summary>
        /// Close serial port
        /// </summary>
        /// <param name="paramter"></param>
        /// <returns></returns>
        public int Close(CommParamter paramter)
        {
            // Returns 1 on success; a port name that is not registered throws instead of returning
            // a failure code.
            if (m_CommunicateInstance.ContainsKey(paramter.CommSerial))
            {
                m_CommunicateInstance[paramter.CommSerial].DisConnect();
                m_CommunicateInstance.Remove(paramter.CommSerial);

                return 1;
            }
            else
            {
                throw new Exception("Serial port is not registered. Closing failed");
            }
        }

        /// <summary>
        /// Close serial port flag
        /// </summary>
        /// <param name="excute"></param>
        public void CloseStatus(Excute excute)
        {
            // Takes effect at the next loop pass in GetPkgBytes and stays set until Open runs
            // again.
            m_Excute = Excute.Close;
        }

        /// <summary>
        /// Set send flag
        /// </summary>
        /// <param name="type"></param>
        public void SetFlag(int type)
        {
            // While a write exchange (1) is running, this waits one fixed 10 ms and then
            // overwrites the flag whether or not that write has ended.
            if (m_CommFlag == 1)
            {
                Thread.Sleep(10);
            }
            m_CommFlag = type;
        }

        /// <summary>
        /// Getting sending and receiving states
        /// </summary>
        /// <param name="type"></param>
        /// <returns>True:send or receive allowed</returns>
        public bool IsSendFlag(int type)
        {
            // Type 2 is refused during a write, type 1 is refused during a read (0) or state 10,
            // and type 0 is refused during a write or state 10 while ReadData runs. For example,
            // with flag 1, m_bExist true and type 0, the flag becomes 10 and false is returned, so
            // type 1 requests are also refused from then on. changeFlag keeps 10, so this lasts
            // until SetFlag or ReadData sets a new value.
            if (m_CommFlag == 1 && type == 2)
            {
                return false;
            }
            else if((m_CommFlag == 0 || m_CommFlag== 10) && type == 1)
            {
                return false;
            }
            else if (type == 0 && (m_CommFlag == 1||m_CommFlag==10) && m_bExist)
            {
                m_CommFlag = 10;
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Serial port read/write
        /// </summary>
        /// <param name="paramter"></param>
        /// <param name="data"></param>
        /// <param name="length"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public byte[] ReadData(CommParamter paramter, byte[] data, int length, int type)
        {
            // Recorded before any I/O so that IsSendFlag calls made during the exchange can see
            // it.
            m_CommFlag = type;
            m_bExist = true;
            try
            {
                // Only CommType 0 is handled; any other type returns null without touching a port.
                if (paramter.CommType == 0)
                {
                    if (m_CommunicateInstance.ContainsKey(paramter.CommSerial))
                    {
                        byte[] retData= GetPkgBytes(m_CommunicateInstance[paramter.CommSerial], data, length, type);
                        // changeFlag runs on every way out of ReadData, so m_bExist is cleared
                        // whether the exchange succeeds or fails.
                        changeFlag();
                        return retData;
                    }
                    else
                    {
                        changeFlag();
                        throw new Exception("Serial port not registered, read failed");
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                changeFlag();
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Change to read flag
        /// </summary>
        private void changeFlag()
        {
            m_bExist = false;
            // Read states 0 and 10 survive an exchange, and any other value becomes -1. For
            // example, a type 1 exchange leaves -1 behind, while a type 0 exchange leaves 0.
            if(m_CommFlag!= 0 && m_CommFlag!= 10)
            {
                m_CommFlag = -1;
            }
        }
    
        /// <summary>
        /// Serial port instructions
        /// </summary>
        /// <param name="serialCommunicate"></param>
        /// <param name="data"></param>
        /// <param name="length"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private byte[] GetPkgBytes(ICommunicate serialCommunicate, byte[] data, int length, int type)
        {
            // Stays empty if the loop breaks on Close before any read.
            byte[] revData = new byte[] { };
            // Connect reopens a closed port, and if it cannot, it throws out to ReadData.
            if (serialCommunicate.Connect() == 1)
            {
                int times = 0;
                // times works as the loop's exit control as well as a retry count: any value of 2
                // or more ends the loop.
                while (times < 2)
                {
                    try
                    {

                        if (m_Excute == Excute.Close)
                        {
                            break;
                        }
                        if (data.Length > 0)
                        {
                            serialCommunicate.Write(data, type);
                        }
                        revData = serialCommunicate.Read(length, type);
                        // For 0x34 commands, a reply whose byte 1 is neither the sent byte 1 nor
                        // 0xaa counts as a failed attempt and is sent once more. A second mismatch
                        // goes on to the checks below.
                        if (data.Length>0&&data[1] == 0x34)
                        {
                            //RW parallel communication instructions time 30ms, if communication timeout, resend once
                            //handle abnormal instruction number or length
                            if (data[1] == 0x34 && revData[1] != data[1]&&revData[1]!=0xaa)
                            {
                                times++;
                                if (times < 2)
                                {
                                    continue;
                                }
                            }
                        }
                        // A reply whose byte 1 is not 238 sets times to 10 and then 11, which ends
                        // the loop. A reply with 238 goes from 0 to 1 and is retried once, then
                        // goes to 2 and ends the loop. A reply shorter than two bytes throws here
                        // and is counted by the catch.
                        if (revData.Length > 0)
                        {
                            if (revData[1] != 238)
                            {
                                times = 10;
                            }
                            else if (times > 1)
                            {
                                times = revData[1];
                            }
                            times++;
                        }
                    }
                    catch (Exception)
                    {
                        // The first failure is retried. The second sends notice 10, but only if
                        // the link was marked normal, and then throws.
                        times++;
                        if (times > 1)
                        {
                            if(m_bNormal)
                            {
                                m_bNormal = false;
                                if (DelegateStatus != null)
                                {
                                    DelegateStatus(10);
                                }
                            }
                            throw new Exception("Sending exceptions continuously：");
                        }
                    }
                }
                // Reached only when the loop ends without an exception, so a link marked as
                // failing is restored and notice 11 is sent.
                if(!m_bNormal)
                {
                    m_bNormal = true;
                    if (DelegateStatus != null)
                    {
                        DelegateStatus(11);
                    }
                }
            }
            return revData;
        }
    }
}
