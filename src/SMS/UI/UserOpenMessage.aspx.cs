/*
 * Lets a user switch SMS reception on or off for each linked system and logs each change. The user
 * ID comes from the smsuserid query value, is moved into Session, and the grid lists that user's
 * system relations. A grid "open" command flips the row's state, writes a log entry, updates the
 * relation and rebinds the grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using SMS.Common;
using SMS.Model;
using SMS.DAL;
namespace SMS.UI
{
	/// <summary>
	/// UserOpenMessage 的摘要说明。
	/// </summary>
	public class UserOpenMessage : System.Web.UI.Page
	{
		public string CurrentUserCode="";
		protected SMS.DAL.SMS_UserSystemRelation dal_userrelation=new SMS.DAL.SMS_UserSystemRelation();
		protected SMS.Model.SMS_UserSystemRelation model_userlation=new SMS.Model.SMS_UserSystemRelation();
		protected SMS.DAL.SMS_Log dal_log=new SMS.DAL.SMS_Log();


		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DataGrid dg_MessageOpen;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// A smsuserid value is copied into Session, and the page redirects to itself without
			// it; the true argument ends this request there.
			if (Request["smsuserid"]!="" &&  Request["smsuserid"]!=null)
			{
				Session["UserID"]=Request["smsuserid"].ToString();
				Response.Redirect("UserOpenMessage.aspx",true);

			}

			// With no session user, an alert script is written and nothing is bound.
			if(Convert.ToString(Session["UserID"])=="")
			{   
				Response.Write("<script>alert('非法操作，请登陆后再操作！');</script>");
				return;
			}
			
			if(!Page.IsPostBack)
			{
				dagagridBind(Session["UserID"].ToString());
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
			this.dg_MessageOpen.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dg_MessageOpen_ItemCommand);
			this.dg_MessageOpen.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dg_MessageOpen_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dg_MessageOpen_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if(Convert.ToString(Session["UserID"])=="")
				return;	// the session ended: Page_Load has said so
			CurrentUserCode=Session["UserID"].ToString();
			if (e.CommandName.ToLower()=="open")
			{
				model_userlation.ID=Convert.ToInt32(e.CommandArgument.ToString());
				dal_log.OperatorITCode=CurrentUserCode;
				// A fourth-cell text containing 开 means reception is on, so the command turns it
				// off and records the close time; otherwise it turns reception on and records the
				// open time.
				if (e.Item.Cells[4].Text.IndexOf("开")>-1)
				{
					e.Item.Cells[6].Text="";
					dal_log.OperatorContent=CurrentUserCode+"在"+DateTime.Now.ToString()+"关闭了"+e.Item.Cells[2].Text+"系统短信的接收!";
					model_userlation.ReceiveMessage=0;
					model_userlation.SMSCloseTime=DateTime.Now.ToString();
				}
				else
				{
					dal_log.OperatorContent=CurrentUserCode+"在"+DateTime.Now.ToString()+"开通了"+e.Item.Cells[2].Text+"系统短信的接收!";
					model_userlation.ReceiveMessage=1;
					model_userlation.SMSOpenTime=DateTime.Now.ToString();
				}
				dal_log.OperatorType="修改";
				dal_log.OperatorObj=CurrentUserCode;
				// The log entry is written before the relation update.
				dal_log.AddLog(dal_log);

				dal_userrelation.Update(model_userlation);
				// Rebinding shows the new state and reapplies the cell blanking in ItemDataBound.
				dagagridBind(CurrentUserCode);
			}
		}

		private void dagagridBind(string userid)
		{
			// Filters relations by user ID, with single quotes doubled.
			DataSet ds=dal_userrelation.GetList(" UserID='"+(userid==null?userid:userid.Replace("'","''"))+"'");
			dg_MessageOpen.DataSource=ds;
			dg_MessageOpen.DataBind();

		}

		private void dg_MessageOpen_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only one of the two action cells stays visible: the sixth is blanked when reception
			// is on, and the fifth when it is off.
			if(e.Item.ItemIndex>-1)
			{
				if (e.Item.Cells[4].Text.IndexOf("开")>-1)
				{
					e.Item.Cells[6].Text="";	 
				}
				else
				{
					e.Item.Cells[5].Text="";	 
				}
			} 
		}

	}
}
