/*
 * Runs one configured serial port and its framing for a request/reply protocol. Before sending,
 * Write picks a read timeout from the command byte and baud rate, discards stale input, and sends
 * the frame. Read then pulls bytes one at a time until a length worked out from the first bytes is
 * reached. Connect retries opening the port, and a failed write closes the port so a later Connect
 * reopens it. SetTimeOut must run before Write, because the timeout choice indexes m_TimeOut.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.Ports;
using System.Threading;

using QuaraVo;

namespace DriveCommuncation
{
    public class ModbusCommunicate : ICommunicate
    {
        private MyCommPort m_CommPort;

        /// <summary>
        /// Entries 0 to 6 are per-baud timeouts (2400 to 115200) for ordinary commands, and entries
        /// 7 and 8 serve a listed set of commands. The array is null until SetTimeOut runs.
        /// </summary>
        public int[] m_TimeOut;

        /// <summary>
        /// whether listening 
        /// </summary>
        private bool isListening = false;

        /// <summary>
        /// The station address that Read waits for as the first byte of a reply; comm.Address
        /// replaces the default of 1.
        /// </summary>
        private int address = 1;

        public ModbusCommunicate(CommParamter comm)
        {
            m_CommPort = new MyCommPort(comm.CommSerial);
            m_CommPort.PortName = comm.CommSerial;
            m_CommPort.BaudRate = comm.BaudRate;
            m_CommPort.DataBits = comm.DataBit;
            m_CommPort.Parity = comm.iParity;
            m_CommPort.StopBits = comm.StopBit;
            address = comm.Address;
            // Applies only until the first Write sets a timeout for its command.
            m_CommPort.ReadTimeout = 100;
        }

        /// <summary> 
        /// Serial port open 
        /// </summary>
        public int Connect()
        {
            int times = 0;
            if (!m_CommPort.IsOpen)
            {
                // Each attempt waits 100 ms first. After the third failed Open, times is 3, which
                // is more than 2, so the exception is thrown. A port that is already open returns
                // 1 at once.
                while (true)
                {
                    try
                    {
                        Thread.Sleep(100);
                        times++;
                        m_CommPort.Open();
                    }
                    catch (Exception)
                    {
                        // Closes the port after a failed Open so the next attempt starts from a
                        // closed port.
                        m_CommPort.Close();
                        if(times>2)
                        {
                            throw new Exception("Please check the serial port configuration parameters");
                        }
                        continue;
                    }
                    break;
                }
            }
            return 1;
        }

        /// <summary> 
        /// Serial port close 
        /// </summary>
        public int DisConnect()
        {
            // A port that is already closed still returns 1.
            if (m_CommPort.IsOpen)
            {
                m_CommPort.Close();
                Thread.Sleep(500);
            }
            return 1;
        }

        /// <summary> 
        /// Serial port writing 
        /// </summary>
        /// <param name="data">data</param>
        public int Write(byte[] data, int type)
        {
            try
            {
                // Returns 0 without sending when the port is closed.
                if (!m_CommPort.IsOpen) return 0;
                // Set before sending, so the Read that follows uses the timeout chosen for this
                // command.
                setReadTimeOut(data);
                // Clears leftover input so that Read only sees bytes that arrive after this
                // request.
                m_CommPort.DiscardInBuffer();
                m_CommPort.DiscardInBuffer();
                if (data[1]==0x34)
                {
                    //RW parallel communication instructions, interval 30ms, to avoid serial port buffer data piling.
                    m_CommPort.DiscardOutBuffer();
                }
                m_CommPort.Write(data, 0, data.Length);
            }
            catch (Exception ex)
            {
                // Closing the port makes the next Connect call, made by GetPkgBytes, reopen it.
                Thread.Sleep(200);
                m_CommPort.Close();
                Thread.Sleep(200);
                throw new Exception("An exception occurred in the send" + ex.Message);
            }
            return 1;
        }

        /// <summary>
        /// Set serial read timeout
        /// </summary>
        /// <param name="data"></param>
        private void setReadTimeOut(byte[] data)
        {
            // Commands 0x22, 0x31, CMD_Read and CMD_Write use entry 8 at 2400 or 4800 baud and
            // entry 7 at faster rates. Other commands use one entry per baud rate; for example,
            // 9600 baud with the default array gives m_TimeOut[2], which is 250 ms. A baud rate
            // not listed keeps the previous ReadTimeout.
            if (data[1] == 0x22||data[1]==0x31||data[1]==CommandCode.CMD_Read||data[1]==CommandCode.CMD_Write)
            {
                switch (m_CommPort.BaudRate)
                {
                    case 2400:
                    case 4800:
                        m_CommPort.ReadTimeout = m_TimeOut[8];
                        break;
                    case 9600:
                    case 19200:
                    case 38400:
                    case 57600:
                    case 115200:
                        m_CommPort.ReadTimeout = m_TimeOut[7];
                        break;
                }
            }
            else
            {
                switch (m_CommPort.BaudRate)
                {
                    case 2400:
                        m_CommPort.ReadTimeout = m_TimeOut[0];
                        break;
                    case 4800:
                        m_CommPort.ReadTimeout = m_TimeOut[1];
                        break;
                    case 9600:
                        m_CommPort.ReadTimeout = m_TimeOut[2];
                        break;
                    case 19200:
                        m_CommPort.ReadTimeout = m_TimeOut[3];
                        break;
                    case 38400:
                        m_CommPort.ReadTimeout = m_TimeOut[4];
                        break;
                    case 57600:
                        m_CommPort.ReadTimeout = m_TimeOut[5];
                        break;
                    case 115200:
                        m_CommPort.ReadTimeout = m_TimeOut[6];
                        break;
                }
            }
            // 0x34 frames always get 30 ms, overriding the value picked by baud rate.
            if(data[1] == 0x34)
            {
                 m_CommPort.ReadTimeout =30;
            }
        }

        /// <summary> 
        /// Serial port reading 
        /// </summary>
        /// <param name="count">Requested byte count</param> 
        public byte[] Read(int count, int type)
        {
            // ReadByte throws once ReadTimeout passes with no byte. The catch turns that into
            // "Read data exception", which GetPkgBytes counts as a failed attempt.
            try
            {
                isListening = true;

                List<byte> buffer = new List<byte>();
                int readCount = 0;
                int byteCount = 0;
                int length = 0;
                while (true)
                {
                    if (!m_CommPort.IsOpen)
                    {
                        isListening = false;
                        throw new Exception("The serial port state shutdown cannot perform read operations");
                    }
                    readCount = m_CommPort.ReadByte();

					//drive det：skip bytes until the address byte arrives
                    if (byteCount == 0 && readCount != address && type != 1)
                        continue;
                    else
                        buffer.Add((byte)readCount);

                    //drive det calculate the length of data
                    if (type == 1)
                    {
                        // For type 1, a reply starting with the address uses byte 1 as the total
                        // length. Values 49 to 51 map to 8 and 52 maps to 4, and 0 stops at once
                        // with two bytes. A reply starting with 0x5a 0xa5 expects 76 bytes.
                        if (byteCount == 1 && buffer[0] == address)
                        {
                            length = buffer[1];
                            switch (length)
                            {
                                case 49:
                                case 50:
                                case 51:
                                    length = 8;
                                    break;
                                case 52:
                                    length = 4;
                                    break;
                            }
                            if (length == 0) break;
                        }
                        else if(byteCount == 1 && buffer[0] == 0x5a && buffer[1] == 0xa5)
                        {
                            //rw data
                            length = 76;
                        }
                        else if((count==52)&&(buffer[0] != address&&count!= buffer[1]))
                        {
                        }
                    }
                    else
                    {
                        // For other types, bytes are skipped until one equals the address. Byte 1
                        // (command) and byte 2 (count) then set the total; for example, CMD_Read
                        // with a count of 4 gives 5 + 4 = 9 bytes.
                        if (byteCount == 2)
                        {
                            length = buffer[1];
                            length = getLength(length, buffer[2]);
                        }
                    }
                    byteCount++;
                    if (byteCount == length)
                    {
                        break;
                    }
                    // If no length could be worked out, for example for an unknown command,
                    // reading stops after 101 bytes.
                    if(byteCount>100&&length==0)
                    {
                        break;
                    }
                }
                isListening = false;
                return buffer.ToArray();
            }
            catch (Exception)
            {
                isListening = false;
                throw new Exception("Read data exception");
            }
        }

        /// <summary>
        /// commId is reply byte 1 and length is byte 2. CMD_Read totals 5 plus the byte count,
        /// CMD_Write is fixed at 8, both error replies are 5, and anything else returns 0.
        /// </summary>
        private int getLength(int commId,int length)
        {
            int count = 0;
            switch(commId)
            {
                case CommandCode.CMD_Read:
                    count = 5 + length;
                    break;
                case CommandCode.CMD_Write:
                    count = 8;
                    break;
                case CommandCode.CMD_Read_Error:
                case CommandCode.CMD_Write_Error:
                    count = 5;
                    break;
            }
            return count;
        }

        public int SetTimeOut(int[] timeout)
        {
            // An array with fewer than 9 entries is replaced by the defaults, so setReadTimeOut
            // can always index entries 0 to 8. Longer arrays are stored as given.
            if (timeout.Length < 9)
            {
                m_TimeOut = new int[] { 4000, 1000, 250, 600, 300, 150, 50, 50, 100 };
            }
            else
            {
                m_TimeOut = timeout;
            }
            return 1;
        }

    }


}
