using System;
using System.IO;
using System.Web;

public class LOGCLASS
{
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
