/*
 * Sends a text message by posting a form to a configured HTTP endpoint and turns the reply into a
 * numeric code and a Chinese status message. SendSms first calls GetPass, which fills the account
 * name, password and endpoint from the config table when any of them is blank. Post_Info then
 * builds the form with a per-minute MD5 key and returns the raw reply, which SendSms parses. The
 * three public credential fields and the Database are shared state, so a caller can set them
 * beforehand and skip the lookup.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LUNClass;
using System.Text;
using System.Net;
using System.Security.Cryptography;
using System.IO;
using System.Web.Security;

namespace SMS
{
    public class SMS
    {
        public Database DB;
        /// <summary>
        /// Blank means not yet loaded, and GetPass reloads all three from config as soon as any one
        /// of them is blank.
        /// </summary>
        public string SmsName = "", SmsPwd = "", SmsURL = "";
        public SMS()
        {
        }
        public SMS(Database DB1)
        {
            this.DB = DB1;
        }
        /// <summary>
        /// Encodes in GB2312, then turns the lowercase escapes %3d and %26 that
        /// HttpUtility.UrlEncode produces back into = and &amp;, so a prebuilt
        /// name=value&amp;name=value string keeps its separators.
        /// </summary>
        private string URLEncoding(string StrIn)
        {
            Encoding myen = Encoding.GetEncoding("GB2312");
            string result = HttpUtility.UrlEncode(StrIn, myen);
            result = result.Replace("%3d", "=");
            result = result.Replace("%26", "&");
            return result;
        }


        /// <summary>
        /// Appends the current local time to the minute (yyyyMMddHHmm, 12 digits) to the trimmed
        /// password and returns the lowercase 32-character hex MD5 of that string, so the same
        /// password gives a different key in each minute.
        /// </summary>
        private string MD5(string SmsPwd)
        {
            string Passkey = SmsPwd.Trim() + DateTime.Now.ToString("yyyyMMddHHmm");
            Passkey = FormsAuthentication.HashPasswordForStoringInConfigFile(Passkey, "MD5");
            return Passkey.ToLower();
        }
        /// <summary>
        /// 提交数据
        /// </summary>
        private string Post_Info(string mobile, string SmsMessage, string SendTime)
        {
            string Key = MD5(SmsPwd.Trim());
            Encoding myen = Encoding.GetEncoding("GB2312");
            // Each value is percent-encoded from its GB2312 bytes, so the whole body is ASCII, and
            // the hex Key needs no encoding.
            string postdata = "SmsName=" + HttpUtility.UrlEncode(SmsName, myen) + "&Key=" + Key + "&Mobile=" + HttpUtility.UrlEncode(mobile, myen) + "&Message=" + HttpUtility.UrlEncode(SmsMessage, myen) + "&SendTime=" + HttpUtility.UrlEncode(SendTime, myen);

            WebResponse webResp = null;
            string resultStr = "";
            WebRequest webReq = WebRequest.Create(SmsURL);
            webReq.Method = "POST";
            webReq.ContentType = "application/x-www-form-urlencoded";
            // This is overwritten below with the count of bytes actually written.
            webReq.ContentLength = postdata.Length;
            if (postdata != null)
            {
                // After encoding the body is pure ASCII, so UTF-8 gives exactly one byte per
                // character.
                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(postdata);
                webReq.ContentLength = bytes.Length;
                Stream st = webReq.GetRequestStream();
                st.Write(bytes, 0, bytes.Length);
                st.Close();
            }
            else
            {
                webReq.ContentLength = 0;
            }
            webResp = webReq.GetResponse();
            Stream respStr = webResp.GetResponseStream();
            // The reply is decoded as GB2312 and returned whole, and SendSms expects it in the
            // form ret=<number>.
            Encoding enc = Encoding.GetEncoding("GB2312");
            StreamReader proxy = new StreamReader(respStr, enc);
            resultStr = proxy.ReadToEnd();
            respStr.Close();
            webResp.Close();
            return resultStr;
        }
        public string SendStateCn(int state)
        {
            // Codes not listed in the switch yield an empty string.
            string Strresult = "";
            switch (state)
            {
                case 0:
                    Strresult = "发送成功";
                    break;
                case 21:
                    Strresult = "手机号码格式不对";
                    break;
                case 22:
                    Strresult = "短信内容为空";
                    break;
                case 30:
                    Strresult = "密码错误";
                    break;
                case 40:
                    Strresult = "灵信帐号不存在";
                    break;
                case 41:
                    Strresult = "费用不足";
                    break;
                case 42:
                    Strresult = "帐号过期";
                    break;
                case 43:
                    Strresult = "达到每日最多发送量";
                    break;
                default:
                    break;
            }
            return Strresult;
        }
        public int SendSms(string mobile, string SmsMessage, string SendTime)
        {
            GetPass();
            string str=Post_Info(mobile, SmsMessage, SendTime);
            // For a reply of "ret=41\r\n", trimming and stripping the prefix leaves "41", which
            // gives 41, and SendStateCn maps that to the insufficient-fee message.
            str = str.Trim().Replace("ret=", "");
            int result = LUNConvert.ToInt32(str); 
            return result;
        }
        /// <summary>
        /// 获取系统设置的接口密码
        /// </summary>
        private void GetPass()
        {
            // The query runs only when some value is blank, and a row missing from config leaves
            // the matching field unchanged.
            if (SmsName == "" || SmsPwd == "" || SmsURL == "")
            {
                // An SMS built with the parameterless constructor gets its own Database here.
                if (this.DB == null) DB = new Database();
                string strsql = "SELECT [name],content FROM [config] WHERE name='短信帐号' OR name='短信密码' OR name='短信接口网址'";
                DataTable dt = DB.Query(strsql);
                DataRow[] drzh = dt.Select("name='短信帐号'");
                if (drzh.Length > 0) SmsName = LUNConvert.ToString(drzh[0]["content"]);
                DataRow[] drpwd = dt.Select("name='短信密码'");
                if (drpwd.Length > 0) SmsPwd = LUNConvert.ToString(drpwd[0]["content"]);
                DataRow[] drurl = dt.Select("name='短信接口网址'");
                if (drurl.Length > 0) SmsURL = LUNConvert.ToString(drurl[0]["content"]);
            }
        }
    }
}
