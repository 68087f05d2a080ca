/*
 * Lists the current user's groups in a grid and lets one text box and one button either add a
 * group or rename an existing one. The button's CommandName ("New" or "Update") and
 * CommandArgument (the group key) carry the current mode across postbacks. The grid's "E" command
 * switches to update mode and saves the old name in ViewState "G"; the save handler later reads
 * that name for the log. Each successful add, update or delete rebinds the grid and writes one
 * record through the shared log object. Selecting a row opens the member page for that group.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using SMS.Common;
using SMSBusiness.SQLDal;
using SMS.DAL;
namespace SMS.UI
{
	/// <summary>
	/// SMSGroupInfo 的摘要说明。
	/// </summary>
	public class SMSGroupInfo : SMS.Common.PageBase
	{
		#region 字段
		protected System.Web.UI.WebControls.TextBox tb_GroupName;
		protected System.Web.UI.WebControls.Button Bt_AddGroup;
		protected System.Web.UI.WebControls.CheckBox cb_IsValid;
		protected System.Web.UI.WebControls.DataGrid dg_Group;
		/// <summary>
		/// Shared by the add, update and delete handlers; each one sets the fields it needs just
		/// before AddLog.
		/// </summary>
		protected SMS.DAL.SMS_Log dal_log=new SMS.DAL.SMS_Log();
		#endregion
		#region 绑定
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!IsPostBack)
			{
				// Put the button into add mode on first load; these button properties are kept
				// across later postbacks, so the mode set here or by the grid's "E" command lasts
				// until it is changed.
				this.Bt_AddGroup.CommandName="New";
				this.Bt_AddGroup.Text=" 添加";
				this.Bt_AddGroup.CommandArgument="";
				BindData();
			}
		}

		private void BindData()
		{
			try
			{
				// Only groups belonging to the current user are loaded.
				this.dg_Group.DataSource    =SMS_Group.GetGroup(this.CurrentUserCode);
				this.dg_Group.DataBind();
			}
			catch(Exception x)
			{
				this.Page.RegisterClientScriptBlock("","<script>alert('"+x.Message+"');</script>");
			}
		}
		#endregion		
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Bt_AddGroup.Click += new System.EventHandler(this.Bt_AddGroup_Click);
			this.dg_Group.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dg_Group_ItemCommand);
			this.dg_Group.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dg_Group_DeleteCommand);
			this.dg_Group.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dg_Group_ItemDataBound);
			this.dg_Group.SelectedIndexChanged += new System.EventHandler(this.dg_Group_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		#region 事件
		private void Bt_AddGroup_Click(object sender, System.EventArgs e)
		{
			//新增编辑组
			string groupname=this.tb_GroupName.Text.Trim();
			if(groupname.Length<1)
			{
				this.Page.RegisterClientScriptBlock("","<script>alert('组名不能为空！');</script>");
				return;
			}
			if(Bt_AddGroup.CommandName=="New")
			{
				// AddGroup's result replaces groupname: an empty result is treated as a duplicate
				// name and stops before rebinding or logging, and a non-empty one becomes the name
				// written to the log.
				groupname= SMSBusiness.SQLDal.SMS_Group.AddGroup(groupname,this.CurrentUserCode);
				if(groupname.Length<1)
				{
					this.Page.RegisterClientScriptBlock("","<script>alert('组名重复！');</script>");
					return;
				}
				BindData();
			dal_log.OperatorITCode=this.CurrentUserCode;
			dal_log.OperatorDate=System.DateTime.Now;
			dal_log.OperatorType="新增";
			dal_log.OperatorContent="新增组"+groupname;
			dal_log.OperatorObj="SMSGroupInfo";
			dal_log.AddLog(dal_log);
			}
			else
			{
				// Update mode: CommandArgument holds the group key set by the grid's "E" command,
				// and the valid checkbox is passed as 1 or 0.
				bool isup=SMSBusiness.SQLDal.SMS_Group.UpdateGroup(groupname,this.Bt_AddGroup.CommandArgument.ToString(),this.cb_IsValid.Checked?1:0);
				if(isup)
				{
					// The key is read before the button is reset, because the reset below clears
					// CommandArgument.
					string gid=this.Bt_AddGroup.CommandArgument.ToString();
					this.Bt_AddGroup.CommandName="New";
					this.Bt_AddGroup.Text=" 添加";
					this.Bt_AddGroup.CommandArgument="";
					this.tb_GroupName.Text="";
					BindData();
					dal_log.OperatorITCode=this.CurrentUserCode;
					dal_log.OperatorDate=System.DateTime.Now;
					dal_log.OperatorType="修改";
					dal_log.OperatorContent="修改组"+gid;
					// The name before the rename, stored in ViewState "G" when edit mode was
					// entered.
					dal_log.OldInfo=this.ViewState["G"].ToString();
					dal_log.NewInfo=groupname;
					dal_log.OperatorObj="SMSGroupInfo";
					dal_log.AddLog(dal_log);
				}
				else
					this.Page.RegisterClientScriptBlock("","<script>alert('修改失败可能组名重复！');</script>");
			}


		}
		#endregion

		private void dg_Group_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int index=this.dg_Group.SelectedIndex;
			if(index<0)return;
			string gid=this.dg_Group.DataKeys[index].ToString();
			string Gn=((LinkButton)this.dg_Group.Items[index].Cells[0].FindControl("LGn")).Text.Trim();
			// GID carries the row key and G the displayed name; SMSGroupUsers reads both on its
			// first load.
			Response.Redirect("SMSGroupUsers.aspx?GID="+gid+"&G="+Gn);
		}

		private void dg_Group_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			int index=e.Item.ItemIndex;
			if(index<0)return;
			string gid=this.dg_Group.DataKeys[index].ToString();
			if( SMSBusiness.SQLDal.SMS_Group.DeleteGroup(gid))
			{
				BindData();
				dal_log.OperatorITCode=this.CurrentUserCode;
				dal_log.OperatorDate=System.DateTime.Now;
				dal_log.OperatorType="删除";
				dal_log.OperatorContent="删除组"+gid;
				dal_log.OperatorObj="SMSGroupInfo";
				dal_log.AddLog(dal_log);
			
			}
			else
				this.Page.RegisterClientScriptBlock("","<script>alert('删除失败！');</script>");
		}

		private void dg_Group_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			int index=e.Item.ItemIndex;
			if(index<0)return;
			switch(e.CommandName)
			{
				case "E":
				{
					this.Bt_AddGroup.CommandArgument=this.dg_Group.DataKeys[index].ToString();
					this.Bt_AddGroup.Text="保存修改";
					this.Bt_AddGroup.CommandName="Update";
					// The chained assignment puts the same trimmed name into the text box and into
					// ViewState "G".
					this.ViewState["G"]=this.tb_GroupName.Text=((LinkButton)this.dg_Group.Items[index].Cells[0].FindControl("LGn")).Text.Trim();
					this.cb_IsValid.Checked=((CheckBox)this.dg_Group.Items[index].Cells[1].FindControl("cb")).Checked;
					break;
				}
			}
		}

		private void dg_Group_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType==ListItemType.AlternatingItem||e.Item.ItemType==ListItemType.Item)
			{
				LinkButton lbd =(LinkButton)e.Item.FindControl("del");
				// The confirm's return value decides whether the click posts back, so declining
				// stops the delete command from firing.
				lbd.Attributes.Add("onClick","return confirm('确认要删除该组吗');");
			}
		}
	}
}
