/*
 * Writes timestamped lines to a log file in the common application data folder, opening and
 * closing the file on each call and swallowing any I/O failure. With appending off, the first
 * write of an instance recreates the file and later writes append to it.
 */
using System;
using System.IO;
using SeldaZa.Windows.Forms;

namespace Sims4TrayImporter
{
    public class LogWriter
    {
        string m_logPath = string.Empty;
        bool m_append;
        bool m_firstwrite;
        public LogWriter(string logFile)
        {
            m_logPath = Path.Combine(ApplicationHelper.CommonAppDataPath, logFile);
            m_append = true;
        }

        public LogWriter(string logFile, bool appendLastLog)
        {
            m_logPath = Path.Combine(ApplicationHelper.CommonAppDataPath, logFile);
            m_append = appendLastLog;
        }

        public void LogWrite(string logMessage)
        {
            try
            {
                // m_firstwrite records that the truncating write has happened, so only this
                // instance's first call replaces an earlier log.
                if (!m_append && !m_firstwrite)
                {
                    m_firstwrite = true;
                    using (StreamWriter w = File.CreateText(m_logPath))
                    {
                        Log(logMessage, w);
                    }
                    return;
                }

                using (StreamWriter w = File.AppendText(m_logPath))
                {
                    Log(logMessage, w);
                }
            }
            catch
            {
            }
        }

        public void Log(string logMessage, TextWriter txtWriter)
        {
            try
            {
                // Each line is the short date and the long time, then two spaces before the
                // message.
                txtWriter.WriteLine("{0} {1}:  {2}", DateTime.Now.ToShortDateString(), DateTime.Now.ToLongTimeString(), logMessage);
            }
            catch
            {
            }
        }
    }
}
