// Stand-in for the servo drive (a device, not rebuilt here); not part of RWTools.
// Answers Modbus RTU on its end of a pseudo-terminal pair: function 03 reads stored registers,
// function 06 stores the value and echoes the frame. Registers are 16-bit, set on the command
// line or on standard input as HEXADDR=value (e.g. 210B=3); station=N sets the station address (1).
// When a table was given, a register outside it answers exception 02.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace DriveStub
{
    /// <summary>
    /// Simulates a Modbus RTU slave on the path given as the first argument. Registers and the
    /// station can be set from later arguments, and a background thread keeps applying settings
    /// read from standard input. The main loop scans incoming bytes for 8-byte frames whose CRC
    /// checks, dropping one byte at a time until a frame fits. A frame addressed to this station
    /// gets a register read, an echoed write or an exception reply, built under the lock shared
    /// with the settings thread.
    /// </summary>
    class Program
    {
        static readonly Dictionary<int, int> registers = new Dictionary<int, int>();
        static readonly object gate = new object();
        static int station = 1;

        static void Main(string[] args)
        {
            for (int a = 1; a < args.Length; a++)
            {
                set(args[a]);
            }
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    set(line.Trim());
                }
            }) { IsBackground = true }.Start();

            //one stream each way: a shared read/write buffer would send the request back
            using (FileStream input = new FileStream(args[0], FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (FileStream port = new FileStream(args[0], FileMode.Open, FileAccess.Write, FileShare.ReadWrite))
            {
                Console.WriteLine("drive stand-in: station {0} on {1}", station, args[0]);
                List<byte> buffer = new List<byte>();
                byte[] chunk = new byte[256];
                int n;
                while ((n = input.Read(chunk, 0, chunk.Length)) > 0)
                {
                    for (int i = 0; i < n; i++)
                    {
                        buffer.Add(chunk[i]);
                    }
                    while (buffer.Count >= 8)
                    {
                        byte[] frame = buffer.GetRange(0, 8).ToArray();
                        if (crc(frame, 6) != (frame[6] | (frame[7] << 8)))
                        {
                            buffer.RemoveAt(0);
                            continue;
                        }
                        buffer.RemoveRange(0, 8);
                        byte[] reply = answer(frame);
                        if (reply != null)
                        {
                            port.Write(reply, 0, reply.Length);
                            port.Flush();
                        }
                    }
                }
            }
        }

        static void set(string text)
        {
            string[] kv = text.Split('=');
            if (kv.Length != 2)
            {
                return;
            }
            lock (gate)
            {
                if (kv[0].Trim() == "station")
                {
                    station = int.Parse(kv[1]);
                }
                else
                {
                    registers[Convert.ToInt32(kv[0].Trim(), 16)] = int.Parse(kv[1]) & 0xFFFF;
                }
            }
        }

        static byte[] answer(byte[] frame)
        {
            if (frame[0] != station)
            {
                return null;
            }
            int function = frame[1];
            int address = (frame[2] << 8) | frame[3];
            int word = (frame[4] << 8) | frame[5];
            List<byte> reply = new List<byte> { frame[0] };
            lock (gate)
            {
                int count = function == 0x03 ? word : 1;
                bool known = registers.Count == 0;
                for (int i = 0; i < count && !known; i++)
                {
                    known = registers.ContainsKey(address + i);
                }
                if (function != 0x03 && function != 0x06)
                {
                    reply.Add((byte)(function | 0x80));
                    reply.Add(0x01);
                }
                else if (!known)
                {
                    reply.Add((byte)(function | 0x80));
                    reply.Add(0x02);
                }
                else if (function == 0x03)
                {
                    reply.Add(0x03);
                    reply.Add((byte)(count * 2));
                    for (int i = 0; i < count; i++)
                    {
                        int value;
                        registers.TryGetValue(address + i, out value);
                        reply.Add((byte)(value >> 8));
                        reply.Add((byte)value);
                    }
                }
                else
                {
                    registers[address] = word;
                    reply.AddRange(new byte[] { frame[1], frame[2], frame[3], frame[4], frame[5] });
                }
            }
            Console.WriteLine("{0:X2} {1:X4} {2} -> {3}", function, address, word, BitConverter.ToString(reply.ToArray()));
            int check = crc(reply.ToArray(), reply.Count);
            reply.Add((byte)check);
            reply.Add((byte)(check >> 8));
            return reply.ToArray();
        }

        //Modbus CRC-16
        static int crc(byte[] data, int length)
        {
            int value = 0xFFFF;
            for (int i = 0; i < length; i++)
            {
                value ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                {
                    value = (value & 1) != 0 ? (value >> 1) ^ 0xA001 : value >> 1;
                }
            }
            return value;
        }
    }
}
