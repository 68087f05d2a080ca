/*
 * Sends bulk messages and lists the current user's send records. The list is paged on the server:
 * datagridBind passes a filter, the pager's page size and its current page index to GetList, which
 * returns the rows in table 0 and the total count in table 1. The active filter is kept in
 * ViewState "str", so paging, refreshing and deleting all reuse the last search. Button3 checks
 * the system, the content and an optional scheduled time, then calls AddList and writes a log
 * entry on success.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Wuqi.Webdiyer;
using SMS.DAL;
using SMS.Common;
namespace SMS.UI
{
	/// <summary>
	/// SendMessage 的摘要说明。
	/// </summary>
	public class SendMessage : SMS.Common.PageBase
	{
		protected System.Web.UI.WebControls.Button Button4;
		protected System.Web.UI.WebControls.Button Button3;
		protected System.Web.UI.WebControls.DropDownList ddl_SendLevel;
		protected System.Web.UI.WebControls.CheckBox cb_IsTime;
		protected System.Web.UI.WebControls.Button btn_chose;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected System.Web.UI.WebControls.Button btn_Select;
		protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
		protected System.Web.UI.WebControls.LinkButton LinkButton1;
		protected System.Web.UI.WebControls.TextBox txt_UserName;
		protected System.Web.UI.WebControls.TextBox txt_MessageContent;
		protected System.Web.UI.WebControls.Label lbl_Message;
		protected System.Web.UI.WebControls.TextBox txt_Date;
		protected System.Web.UI.HtmlControls.HtmlTableRow tr_MobileID;
		protected System.Web.UI.WebControls.DropDownList ddl_UserFrom;
		protected System.Web.UI.WebControls.TextBox txt_UserMobile;
		protected System.Web.UI.WebControls.DropDownList ddl_System;
		protected System.Web.UI.WebControls.Button btn_Add;
		protected SMS.DAL.SMS_MessageSend dal_messagesend=new SMS.DAL.SMS_MessageSend();
		protected SMS.DAL.SMS_Log dal_log=new SMS.DAL.SMS_Log();

		#region ManWeb 生成的代码 -- 请不要使用代码编辑器修改此代码块

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改此方法的内容。
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
		
			this.cb_IsTime.CheckedChanged += new System.EventHandler(this.cb_IsTime_CheckedChanged);
			this.btn_Add.Click += new System.EventHandler(this.btn_Add_Click);
			this.btn_Select.Click += new System.EventHandler(this.btn_Select_Click);
			this.LinkButton1.Click += new System.EventHandler(this.LinkButton1_Click);
			this.DataGrid1.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_ItemCommand);
			this.DataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGrid1_ItemDataBound);
			this.AspNetPager1.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.AspNetPager1_PageChanged);
			this.Button3.Click += new System.EventHandler(this.Button3_Click);
			this.Button4.Click += new System.EventHandler(this.Button4_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Returning false from checkInfo stops Button3 from posting back, so its server checks
			// run only after the client checks pass.
			this.btn_chose.Attributes.Add("onclick","return Show();");
			this.ddl_UserFrom.Attributes.Add("onclick","return ShowTxt();");
			this.Button3.Attributes.Add("onclick","return checkInfo()");
			if(!Page.IsPostBack)///页面不是回发
			{
				//绑定下拉列表
				SMS.Common.BindClass.BindDropDownList(this.ddl_System,SMS.Common.CommonClass.GetSystemList(this.CurrentUserCode.ToString()),"SystemName","SystemID","--请选择--","-1",true);
				//绑定数据列表
				gridBind();
				// The filter is limited to the current user's own sends; the first datagridBind
				// call runs before PageSize is assigned below.
				datagridBind(" SendMan='"+this.CurrentUserCode+"'");
				this.ViewState["str"]=" SendMan='"+this.CurrentUserCode+"'";
				AspNetPager1.PageSize=10;
			}
		}
		/// <summary>
		/// 绑定短信优先级
		/// </summary>
		private void gridBind()
		{
			// Each level's LevelMark is shown and its SendLevelName is used as the value, which
			// Button3 passes as the send level.
			DataSet ds=CommonClass.GetSendLevel(this.CurrentUserCode.ToString());
			this.ddl_SendLevel.DataSource=ds;
			this.ddl_SendLevel.DataTextField="LevelMark";
			this.ddl_SendLevel.DataValueField="SendLevelName";
			this.ddl_SendLevel.DataBind();
		}
	
		/// <summary>
		/// 绑定列表
		/// </summary>
		/// <param name="where"></param>
		private void datagridBind(string where)
		{
			DataSet ds =dal_messagesend.GetList(where,this.AspNetPager1.PageSize,this.AspNetPager1.CurrentPageIndex,"",1);
			// Table 1 holds a single cell with the total number of matching records; the pager
			// needs it to work out its page count.
			this.AspNetPager1.RecordCount=Convert.ToInt32((ds.Tables[1].Rows[0][0]).ToString());
			this.DataGrid1.DataSource=ds.Tables[0];
			this.DataGrid1.DataBind();
			// The summary text is built after binding, so it reflects the count and page index
			// just set.
			AspNetPager1.CustomInfoText="&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;共&nbsp;<font color=\"blue\">"+AspNetPager1.RecordCount.ToString()+ "</font>&nbsp;项";  
			AspNetPager1.CustomInfoText+=" 当前页：<font color=\"red\">"+AspNetPager1.CurrentPageIndex.ToString()+"</font>";
			AspNetPager1.CustomInfoText+=" /<font color=\"blue\">"+AspNetPager1.PageCount.ToString()+"</font>";
		}
		#region 公用方法
		
		#endregion
		#region 事件
		
		#endregion

		private void btn_Select_Click(object sender, System.EventArgs e)
		{
			//查询 
			string keyword=this.txt_UserName.Text.Replace("'","''");
			string strwhere="( UserID like '%"+keyword+"%'  or UserName like '%"+keyword+"%' or  UserPhone like '%"+keyword+"%') and SendMan='"+this.CurrentUserCode+"'";
			this.ViewState["str"]=strwhere;//存储条件
			datagridBind(strwhere);
		}

		private void DataGrid1_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			//点击删除按钮
			if(e.CommandName=="d")
			{
				// Delete takes the text of cells 0 and 2 plus the user code; the rebind reuses the
				// stored filter so the current search is kept.
				dal_messagesend.Delete(e.Item.Cells[0].Text,this.CurrentUserCode,e.Item.Cells[2].Text);
				datagridBind(this.ViewState["str"].ToString());
                
			}
		}

		private void LinkButton1_Click(object sender, System.EventArgs e)
		{
			datagridBind(this.ViewState["str"].ToString());
		}

		private void AspNetPager1_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// 分页事件
			AspNetPager1.CurrentPageIndex =e.NewPageIndex;
			datagridBind(this.ViewState["str"].ToString());

		}

		private void Button3_Click(object sender, System.EventArgs e)
		{
			//发送短信
			string SendTime="";
			int ttype=0;
			// "-1" is the value given to the "--请选择--" entry when ddl_System was bound.
			if(this.ddl_System.SelectedValue=="-1")
			{
			 
				Page.RegisterStartupScript("ssss","<script>alert('请选择系统!!');</script>");
				return;

			}
			if(this.txt_MessageContent.Text.Trim()=="")
			{ 
				Page.RegisterStartupScript("ssss","<script>alert('短信内容不能为空!!');</script>");
				return;
			}
		 
			// Scheduled send: type 1, and the time must be later than now; the text itself is what
			// gets passed as SendTime.
			if(this.cb_IsTime.Checked)//计划短信
			{
				//短信类型为计划短信
				ttype=1;
				//得到计划时间
				DateTime uptime=Convert.ToDateTime(this.txt_Date.Text);
				DateTime oldtime=DateTime.Now;
				if(uptime<=oldtime)
				{
					Page.RegisterStartupScript("ssss","<script>alert('定时时间必须大于当前时间!');</script>");
					return;
				}
				SendTime=this.txt_Date.Text; 
			}
			else
			{
				ttype=0;
				// Immediate send: type 0, and the current time as a string.
				SendTime=DateTime.Now.ToString();
			}

		// Passes the content, type, time, priority level, user code, client IP and chosen system
		// id; the content first goes through ReplaceSqlDangerCode.
		bool flag=dal_messagesend.AddList(SMS.Common.CommonClass.ReplaceSqlDangerCode(this.txt_MessageContent.Text.Trim()),ttype,SendTime,this.ddl_SendLevel.SelectedItem.Value,this.CurrentUserCode,this.Request.UserHostAddress.ToString(),this.ddl_System.SelectedValue.ToString());
			if(flag)
			{
				dal_log.OperatorITCode=this.CurrentUserCode;
				dal_log.OperatorDate=System.DateTime.Now;
				dal_log.OperatorType="修改";
				dal_log.OperatorContent=this.CurrentUserCode+"在"+System.DateTime.Now.ToString()+"群发了短信,内容是:\""+CommonClass.ReplaceSqlDangerCode(this.txt_MessageContent.Text)+"\"";
				dal_log.OperatorObj="群发短信";
				dal_log.AddLog(dal_log);
				Page.RegisterStartupScript("ssss","<script>alert('发送成功!');</script>");
				this.txt_Date.Text="";
				this.cb_IsTime.Checked=false;
				this.txt_MessageContent.Text="";
                // After a send the list is emptied rather than queried again.
                this.DataGrid1.DataSource=null;
                this.DataGrid1.DataBind();
			}
			else
			{
				Page.RegisterStartupScript("ssss","<script>alert('发送失败,请稍后再试!');</script>");
			}
		}

		private void DataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header and footer items have ItemIndex -1, so only data rows get the delete
			// confirmation.
			if (e.Item.ItemIndex>-1)
			{
				Button btn_Delete = (Button)e.Item.FindControl("btn_Delete");
				btn_Delete.Attributes["onclick"]="javascript:return confirm('确定要删除吗?')";

			}
		}

		private void Button4_Click(object sender, System.EventArgs e)
		{
			//清空发送记录
			dal_messagesend.DeleteAll(this.CurrentUserCode);
			this.DataGrid1.DataSource=null;
			this.DataGrid1.DataBind();
		}

		private void cb_IsTime_CheckedChanged(object sender, System.EventArgs e)
		{
			//当被选中时,计划时间可用
			if(this.cb_IsTime.Checked)
			{
				// The date box is usable only while scheduled sending is checked.
				this.txt_Date.Enabled=true;
			}
			else
			{
				this.txt_Date.Enabled=false;
			}
		}

		private void btn_Add_Click(object sender, System.EventArgs e)
		{
			//显示手机框
			if(!this.tr_MobileID.Visible)
			{
				// Shows the mobile input row; nothing on this page hides it again.
				this.tr_MobileID.Visible=true;
			}
		}

		 
	 }
}
