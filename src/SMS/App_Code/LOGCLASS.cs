using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Web;

public class LOGCLASS
{
    // one request at a time: a second open of the log file would fail while the first writes
    [MethodImpl(MethodImplOptions.Synchronized)]
    public static void WriteLog(string Msg)
    {

        if (Directory.Exists("D:\\temp") == false)
        {
            Directory.CreateDirectory("D:\\temp");

        }
        if (File.Exists("D:\\temp\\temp.txt") == false)

        {

            StreamWriter sw = File.CreateText("D:\\temp\\temp.txt");
            sw.WriteLine(" ");
            sw.WriteLine(" ");
            sw.WriteLine(DateTime.Now.ToString());
            sw.WriteLine(Msg);
            sw.Close();
        }
        else
        {
            StreamWriter sw = File.AppendText("D:\\temp\\temp.txt");
            sw.WriteLine(" ");
            sw.WriteLine(" ");
            sw.WriteLine(DateTime.Now.ToString());
            sw.WriteLine(Msg);
            sw.Close();

        }
    }
}
