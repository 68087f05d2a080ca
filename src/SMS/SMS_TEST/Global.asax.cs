/*
 * Turns unhandled exceptions into a plain message page. Application_Error stores the innermost
 * exception's message in Application["error"] and redirects to error.aspx, whose page class writes
 * it out. Because application state is shared by every request, the page shows the most recent
 * message from any user.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using SMS.BLL;
using SMS.Model;
using SMS.DAL;
using System.Data.SqlClient;

namespace SMS
{
	public class error : System.Web.UI.Page 
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			// HtmlEncode makes any markup in the message appear as text.
			Response.Write(Server.HtmlEncode(Application["error"].ToString()));
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
	/// <summary>
	/// Global 的摘要说明。
	/// </summary>
	public class Global : System.Web.HttpApplication
	{
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public Global()
		{
			InitializeComponent();
		}	
		
		protected void Application_Start(Object sender, EventArgs e)
		{

		}
 
		protected void Session_Start(Object sender, EventArgs e)
		{

		}

		protected void Application_BeginRequest(Object sender, EventArgs e)
		{

		}

		protected void Application_EndRequest(Object sender, EventArgs e)
		{

		}

		protected void Application_AuthenticateRequest(Object sender, EventArgs e)
		{

		}

		protected void Application_Error(Object sender, EventArgs e)
		{
			Exception ex = Server.GetLastError();// 抓取最近一个错误
			// GetBaseException follows InnerException to the end, so an exception wrapped by the
			// page framework yields the underlying message.
			Exception bex = ex.GetBaseException();//跟踪到最具体的错误信息
			string msg = bex.Message;
			// Clearing the error before redirecting keeps ASP.NET from rendering its own error
			// page.
			Server.ClearError();// 清除异常，要不然会被asp.net抛到前台去的
			Application["error"] = msg;//保留错误信息，在error.aspx使用
			Response.Redirect("~/error.aspx");// 转到事先创建好的error.aspx文件
		}

		protected void Session_End(Object sender, EventArgs e)
		{

		}

		protected void Application_End(Object sender, EventArgs e)
		{

		}
			
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
