using System;
using System.Web;
namespace SMS.WebFunction
{
	/// <summary>
	/// Common 的摘要说明。
	/// </summary>
	public class Common
	{
		public Common()
		{
		}
		/// <summary>
		/// 向客户端提示一个消息
		/// </summary>
		/// <param name="Msg">提示的消息</param>
		public static void Alert(String Msg)
		{
			// Escapes double quotes and CRLF so the text stays one double-quoted script argument:
			// say "hi" becomes say \"hi\".
			Msg=Msg.Replace("\"","\\\"");
			Msg=Msg.Replace("\r\n","\\r\\n");
			HttpContext.Current.Response.Write("<script>alert(\"" + Msg + "\");</script>");
		}
		/// <summary>
		/// 将焦点设置到某个控件上(该函数用于服务器端)
		/// </summary>
		/// <param name="ControlName">控件Id</param>
		public static void SetFocus(String ControlName)
		{
			HttpContext.Current.Response.Write("<script>document.getElementById(\"" + ControlName + "\").focus();</script>");
		}
		
		/// <summary>
		/// 判断一个字符串是否是纯数字构成的字符串
		/// </summary>
		/// <param name="str">判断的字符串</param>
		/// <returns>如果是返回true否则返回false</returns>
		public static bool IsNum(string str)
		{
			// ASCII digits only. An empty string returns true; null throws.
			for(int i=0;i<str.Length;i++)
			{
				if(str[i]<'0' || str[i]>'9')
					return false;
			}
			return true;
		}

		
		/// <summary>
		/// 判断字符串长度是否不超过5位
		/// </summary>
		/// <param name="str">待判断的字符串</param>
		/// <returns>如果是返回true，否则返回false</returns>
		public static bool IsLength(string str)
		{
			// Null returns false. Lengths 0 to 5 return true.
			bool type=false;
			if(str!=null)
			{
				int strLen=str.Length;
				if(strLen<=5)
				{
					type=true;
				}
			}
			return type;
		}
	}
}
