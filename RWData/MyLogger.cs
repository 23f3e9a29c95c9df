/*
 * Appends timestamped lines to a log file, either the given path or record.log in the current
 * working directory. Each entry is the local time, "--", the text and CRLF. Any write failure is
 * swallowed, and SaveFileLog returns 1 either way.
 */
using System;
using System.Linq;
using System.IO;

namespace RWData
{
    public class MyLogger
    {
        string m_FileName;
        public MyLogger(string fileName)
        {
            m_FileName = fileName;
        }
        public MyLogger()
        {
            m_FileName = Environment.CurrentDirectory + @"\record.log";
        }
        public int SaveFileLog(string log)
        {
            FileStream fs = null;
            try
            {
                log = string.Format("{0}--{1}\r\n", DateTime.Now.ToString(), log);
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
                // Releases the file when an exception was thrown after it was opened.
                if (fs != null)
                    fs.Close();
            }
            return 1;
        }
    }
}
