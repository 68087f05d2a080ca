/*
 * On first load, shows the content of one received message, looked up by the id query value,
 * HTML-encoded into a label.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using SMS.DAL;
using SMS.Model;
namespace SMS.UI
{
	/// <summary>
	/// MessageDetail 的摘要说明。
	/// </summary>
	public class MessageDetail : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lbl_Content;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;

		protected SMS.DAL.SMS_MessageReceiveHistory dal_history =new SMS.DAL.SMS_MessageReceiveHistory();
		protected SMS.Model.SMS_MessageReceiveHistory model_history=new Model.SMS_MessageReceiveHistory();


		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack && Request["id"]!=null)
			{
				// An empty id leaves the label blank; any other value is passed as it stands to
				// GetModel.
				if(Request.QueryString["id"].Length==0)
					return;
          				
				model_history=this.dal_history.GetModel(Request.QueryString["id"]);
				// Encoding makes markup in the message text display as plain text.
				this.lbl_Content.Text=Server.HtmlEncode(this.model_history.MessageContent);
			}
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

		private void btn_select_Click(object sender, System.EventArgs e)
		{


		}
	}
}
