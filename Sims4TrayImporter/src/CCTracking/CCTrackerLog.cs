/*
 * Accumulates timestamped log text in memory and counts error entries. Save overwrites the given
 * file with everything collected.
 */
using System;
using System.IO;
using System.Text;

namespace Sims4TrayImporter.CCTracking
{
    internal class CCTrackerLog
    {

        StringBuilder _logBuilder = new StringBuilder();

        private int _errorCount;
        public int ErrorCount => _errorCount;

        public void AddLine(params string[] lines)
        {
            if (lines == null || lines.Length == 0)
                return;

            // The first line gets a local-time stamp in brackets and a tab; later lines are
            // indented with three tabs. For example, AddLine("a", "b") writes a stamped line
            // ending in a, then three tabs and b.
            _logBuilder.Append('[').Append(DateTime.Now.ToString()).Append(']').Append('\t').AppendLine(lines[0]);
            for (var i = 1; i < lines.Length; i++)
            {
                _logBuilder.Append("\t\t\t").AppendLine(lines[i]);
            }
        }

        public void AddError(params string[] errors)
        {
            if (errors == null || errors.Length == 0)
                return;

            _logBuilder.Append('[').Append(DateTime.Now.ToString()).Append(']').Append('\t').AppendLine("[Error] >>>>>>>>>>>>>>>>>>>>>>>>");
            for (var i = 0; i < errors.Length; i++)
            {
                _logBuilder.Append("\t\t\t").AppendLine(errors[i]);
            }
            // ErrorCount rises once per call, however many messages the call carries; null or
            // empty calls count nothing.
            _errorCount++;
        }

        public void Save(string filename)
        {
            File.WriteAllText(filename, ToString());
        }

        public override string ToString() => _logBuilder.ToString();
    }
}
