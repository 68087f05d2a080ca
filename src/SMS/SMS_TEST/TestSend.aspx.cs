/*
 * Manual test page that sends XML typed into a text box to SOAP services through the generated
 * client classes, each time over a fixed HTTP proxy. Button1 sends TextBox1 to SMSDispose.Receive,
 * and Button2 sends TextBox1 to ReturnResult of the SMS.ReReply client. Button5 sends TextBox2 to
 * that client's Receive. The replies are not displayed.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using SMS.SMSWS;
using SMS.Reply;
using SMS.ReReply;


namespace SMS
{	
	/// <summary>
	/// TestSend 的摘要说明。
	/// </summary>
	public class TestSend : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Button Button3;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected System.Web.UI.WebControls.DataGrid DataGrid2;
		protected System.Web.UI.WebControls.Button Button4;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.Button Button5;
		/// <summary>
		/// Client objects are created with each page instance, so every postback reads their
		/// endpoint URLs from configuration again.
		/// </summary>
		SMSDispose ser = new SMSDispose();
		SMS.Reply.SMSReply reply = new SMS.Reply.SMSReply();
		private SMS.ReReply.SMSReply smsreply = new SMS.ReReply.SMSReply();

		private void Page_Load(object sender, System.EventArgs e)
		{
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
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.Button3.Click += new System.EventHandler(this.Button3_Click);
			this.Button4.Click += new System.EventHandler(this.Button4_Click);
			this.Button5.Click += new System.EventHandler(this.Button5_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Button1_Click(object sender, System.EventArgs e)
		{
				// Line breaks are removed before sending, e.g. a CR LF between two elements
				// disappears and the XML ends up on one line.
				string XMLDOCSTR = TextBox1.Text.Replace("\r","").Replace("\n","");
				// The second argument is BypassProxyOnLocal, so local addresses skip the proxy.
				System.Net.IWebProxy webProxy = new WebProxy("10.99.60.201:8080",true); 
				ser.Proxy=webProxy;
				ser.Receive(XMLDOCSTR);		
		}

		private void Button2_Click(object sender, System.EventArgs e)
		{
			string XMLDOCSTR = TextBox1.Text.Replace("\r","").Replace("\n","");
			
				System.Net.IWebProxy webProxy = new WebProxy("10.99.60.201:8080",true); 
				smsreply.Proxy=webProxy;
				smsreply.ReturnResult(XMLDOCSTR);
		}

		private void Button3_Click(object sender, System.EventArgs e)
		{

		}

		private void Button4_Click(object sender, System.EventArgs e)
		{

		}

		private void Button5_Click(object sender, System.EventArgs e)
		{
			string XMLDOCSTR = TextBox2.Text.Replace("\r","").Replace("\n","");
			
			System.Net.IWebProxy webProxy = new WebProxy("10.99.60.201:8080",true); 
			smsreply.Proxy=webProxy;			
			smsreply.Receive(XMLDOCSTR);

		}
	}
}
