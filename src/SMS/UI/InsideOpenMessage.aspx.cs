/*
 * Lists the current user's system relations in a grid and lets the user switch SMS receipt on or
 * off for each system. On first load dagagridBind fetches the relations for the current user code.
 * The ItemDataBound handler clears one of two action cells, 5 or 6, depending on whether the
 * status cell contains "开". The "open" command flips ReceiveMessage and stamps the matching time
 * on the shared model_userrelation, which carries only the ID and those fields. It then writes a
 * log entry, updates the record and rebinds.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DLX.Web.UI;
using SMS.DAL;
using SMS.Model;

namespace SMS.UI
{
	/// <summary>
	/// InsideOpenMessage 的摘要说明。
	/// </summary>
	public class InsideOpenMessage : DLX.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DataGrid dg_UserOpenMessage;


		protected DAL.SMS_UserSystemRelation dal_userrelation =new DAL.SMS_UserSystemRelation();
		protected Model.SMS_UserSystemRelation model_userrelation =new Model.SMS_UserSystemRelation();

		protected SMS.DAL.SMS_Log dal_log=new SMS.DAL.SMS_Log();
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
				dagagridBind(this.CurrentUserCode);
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
			this.dg_UserOpenMessage.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dg_UserOpenMessage_ItemCommand);
			this.dg_UserOpenMessage.ItemDataBound+=new System.Web.UI.WebControls.DataGridItemEventHandler(dg_UserOpenMessage_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dagagridBind(string userid)
		{
			// Single quotes are doubled so the code stays inside the SQL string literal; a null
			// code queries UserID=''.
			DataSet ds=dal_userrelation.GetList(" UserID='"+(userid==null?"":userid.Replace("'","''"))+"'") ;
			this.dg_UserOpenMessage.DataSource=ds;
			this.dg_UserOpenMessage.DataBind();

		}

		private void dg_UserOpenMessage_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			// Header and footer rows have ItemIndex -1, so only data rows are changed.
			if(e.Item.ItemIndex>-1)
			{
				// Only one of cells 5 and 6 keeps its text on each row, chosen by the status text
				// in cell 4.
				if(e.Item.Cells[4].Text.IndexOf("开")>-1)
					e.Item.Cells[6].Text="";
				else
					e.Item.Cells[5].Text="";
			}
		}
		private void dg_UserOpenMessage_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if(e.CommandName.ToLower()=="open")
			{
				// CommandArgument carries the relation ID; a non-numeric value makes Convert throw
				// before anything is logged.
				this.model_userrelation.ID=Convert.ToInt32(e.CommandArgument.ToString());
				this.dal_log.OperatorITCode = CurrentUserCode; 
				// The rule is the same as in ItemDataBound: a row whose status contains "开" is
				// switched off, with a close time; any other row is switched on, with an open
				// time.
				if(e.Item.Cells[4].Text.IndexOf("开")>-1)
				{
					e.Item.Cells[6].Text="";
					this.dal_log.OperatorContent = CurrentUserCode + "在" + DateTime.Now.ToString() + "关闭了" + e.Item.Cells[2].Text + "系统短信的接收!";
					this.model_userrelation.ReceiveMessage =0;
					this.model_userrelation.SMSCloseTime=DateTime.Now.ToString();
				}
				else
				{

					this.dal_log.OperatorContent = CurrentUserCode + "在" + DateTime.Now.ToString() + "开通了" + e.Item.Cells[2].Text + "系统短信的接收!";
					this.model_userrelation.ReceiveMessage =1;
				
					this.model_userrelation.SMSOpenTime=DateTime.Now.ToString();
				}
				this.dal_log.OperatorType="修改";
				this.dal_log.OperatorObj =CurrentUserCode;
				// The log is written before Update runs, so a failing update still leaves its log
				// entry.
				this.dal_log.AddLog(this.dal_log);
 
			
				dal_userrelation.Update(this.model_userrelation);
				// Rebinding refreshes cell 4, so the next click reads the new state.
				this.dagagridBind(CurrentUserCode);
			}
		}

	}
}
