/*
 * Reads and writes tables of integer arrays keyed by name as tab-separated text, and appends
 * timestamped lines to a log file. Every method works on the one path fixed at construction. Save
 * writes a header row of keys and then one row per array index, and Read parses that same layout
 * back into a dictionary. Save0 writes one row per key instead, a layout that Read does not parse
 * back. ReadList returns the raw lines of the file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace DriveData
{
    public class FileOperator
    {
        /// <summary>
        /// Target path shared by every method; set once by a constructor and never changed
        /// afterwards.
        /// </summary>
        string m_FileName;
        public FileOperator(string fileName)
        {
            m_FileName = fileName;
        }
        public FileOperator()
        {
            // CurrentDirectory is the process working directory, which need not be the
            // executable's folder.
            m_FileName = Environment.CurrentDirectory + @"\error.log";
        }
        public int SaveFileLog(string log)
        {
            FileStream fs = null;
            try
            {
                // Each entry is the local time, "--", the text and CRLF, so repeated calls build
                // up one entry per line.
                log = string.Format("{0}--{1}\r\n", DateTime.Now.ToString(), log);
                // Append creates the file if it is missing and writes at its end, so earlier
                // entries are kept.
                fs = new FileStream(m_FileName, FileMode.Append);
                StreamWriter sw = new StreamWriter(fs);
                sw.Write(log);
                sw.Flush();
                sw.Close();
                fs.Close();
            }
            catch (Exception)
            { }
            finally
            {
                // Closes the stream when an exception was thrown after it was opened; closing it
                // again after the normal path does no harm.
                if (fs != null)
                    fs.Close();
            }
            // The result is 1 whether or not the write succeeded, because any exception above is
            // swallowed.
            return 1;
        }
        /// <summary>
        /// Column layout: {"a":[1,2], "b":[5]} gives the header "a\tb\t", then rows "1\t5\t" and
        /// "2\t\t". Shorter arrays are padded with empty cells, so each value stays under its key.
        /// </summary>
        public int Save(Dictionary<string, int[]> data)
        {
            // Passing false overwrites any existing file, and the text is encoded as gb2312.
            StreamWriter outstream = new StreamWriter(m_FileName, false, Encoding.GetEncoding("gb2312"));
            StringBuilder sb = new StringBuilder();
            StringBuilder ssb = new StringBuilder();
            List<string> keys = new List<string>();
            int m = 0;
            foreach (var kv in data)
            {
                sb.Append(kv.Key).Append("\t");
                keys.Add(kv.Key);
                // m ends as the longest array length, which is the number of data rows written.
                m = kv.Value.Length > m ? kv.Value.Length : m;
            }
            outstream.WriteLine(sb.ToString());
            for (int i = 0; i < m; i++)
            {
                foreach (string st in keys)
                {
                    if (i < data[st].Length)
                    {
                        ssb.Append(data[st][i]).Append("\t");
                    }
                    else
                    {
                        // An empty cell keeps the later columns of this row aligned with the
                        // header.
                        ssb.Append("\t");
                    }
                }
                outstream.WriteLine(ssb.ToString());
                // Clears the builder so that each row starts empty.
                ssb.Length = 0;
            }
            outstream.Flush();
            if (outstream != null)
            {
                outstream.Close();
            }
            return 1;
        }
        /// <summary>
        /// Writes one line per key, the key followed by its values, e.g. "a\t1\t2\t"; arrays may
        /// differ in length.
        /// </summary>
        public int Save0(Dictionary<string, int[]> data)
        {
            StreamWriter outstream = new StreamWriter(m_FileName, false, Encoding.GetEncoding("gb2312"));
            StringBuilder sb = new StringBuilder();
            sb.Length = 0;
            foreach (var p in data)
            {
                sb.Append(p.Key).Append("\t");
                int n = p.Value.Length;
                for (int i = 0; i < n; i++)
                {
                    sb.Append(p.Value[i]).Append("\t");
                }
                outstream.WriteLine(sb.ToString());
                sb.Length = 0;
            }
            outstream.Flush();
            if (outstream != null)
            {
                outstream.Close();
            }
            return 1;
        }
        /// <summary>
        /// Parses the layout Save writes. The first line supplies the keys, and in each later line
        /// cell j is added to key j's list, skipping empty cells. The lists are then converted to
        /// int arrays. An empty file gives an empty dictionary.
        /// </summary>
        public Dictionary<string, System.Int32[]> Read()
        {
            Dictionary<string, List<string>> lines = new Dictionary<string, List<string>>();
            List<string> dat = new List<string>();
            string tem;
            System.IO.FileStream fs = new System.IO.FileStream(m_FileName, System.IO.FileMode.Open);
            System.IO.StreamReader sr = new System.IO.StreamReader(fs);
            while ((tem = sr.ReadLine()) != null)
            {
                dat.Add(tem);
            }
            sr.Close();
            if (dat.Count > 0)
            {
                // RemoveEmptyEntries drops the empty piece after the header's trailing tab. A
                // duplicate key makes Dictionary.Add throw.
                string[] keys = dat[0].Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < keys.Length; i++)
                {
                    lines.Add(keys[i], new List<string>());
                }
                for (int i = 1; i < dat.Count; i++)
                {
                    // TrimEnd removes trailing tabs, so "2\t\t" yields just ["2"]. An empty cell
                    // in the middle still takes its index, which keeps later cells under the right
                    // key.
                    string[] dataLine = dat[i].TrimEnd().Split(new char[] { '\t' });
                    for (int j = 0; j < dataLine.Length; j++)
                    {
                        if (!String.IsNullOrEmpty(dataLine[j]))
                        {
                            lines[keys[j]].Add(dataLine[j]);
                        }
                    }
                }
            }
            fs.Close();
            // int.Parse throws FormatException for any cell that is not an integer.
            return lines.ToDictionary(kv => kv.Key, kv => kv.Value.Select(int.Parse).ToArray());
        }

        /// <summary>
        /// Any failure, such as a missing file, is replaced by a plain "Read error" exception, so
        /// the original message is not passed on.
        /// </summary>
        public List<string> ReadList()
        {
            List<string> rs = new List<string>();
            try
            {
                string tem;
                FileStream fs = new FileStream(m_FileName, FileMode.Open);
                StreamReader sr = new StreamReader(fs);
                while ((tem = sr.ReadLine()) != null)
                {
                    rs.Add(tem);
                }
                sr.Close();
                fs.Close();
            }
            catch (Exception)
            {
                throw new Exception("Read error");
            }
            return rs;
        }
    }
}
