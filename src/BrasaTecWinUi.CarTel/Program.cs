/*
 * Starts the SMS window with three lists split on commas: the head, body and public parameters.
 * Each list is taken from the command line or from the matching setting.
 */
using System;
using System.Configuration;
using System.Windows.Forms;

namespace Sms
{
    static class Program
    {
        /// <summary>
        /// 启动短信窗口: 报文抬头参数, 报文内容参数, 公共参数 (各为逗号分隔), 取自命令行或设置 Head, Body, Public
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            string[] keys = { "Head", "Body", "Public" };
            object[] par = new object[3];
            // Argument i takes priority over setting keys[i]. For example, with one argument, Head
            // comes from that argument and Body and Public come from the settings.
            for (int i = 0; i < 3; i++)
                par[i] = (args.Length > i ? args[i] : ConfigurationManager.AppSettings[keys[i]]).Split(',');
            Application.Run(new frmSms(par));
        }
    }
}
