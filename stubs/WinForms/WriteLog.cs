// Stand-in for LogLib (the company's logging library, not to be had here): the two ErrorLog
// forms the SMS form calls, appending to Log/Error.log beside the program.
using System;
using System.IO;

namespace LogLib
{
    public static class WriteLog
    {
        public static void ErrorLog(Exception ex)
        {
            ErrorLog(ex.ToString());
        }

        public static void ErrorLog(string message)
        {
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
            Directory.CreateDirectory(dir);
            File.AppendAllText(Path.Combine(dir, "Error.log"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + Environment.NewLine);
        }
    }
}
