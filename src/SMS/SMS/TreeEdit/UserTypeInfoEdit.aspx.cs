/*
 * Edits one node of the user-type tree picked by the id query value, and refreshes a sibling frame
 * named leftframe after each change. PageData shows the stored row read-only. btn_add_Click and
 * btn_update_Click switch to an edit form and record the pending action in btn_Submit.CommandName,
 * which ASP.NET keeps in view state. That lets btn_Submit_Click insert or update on the next
 * postback and then clear the action. Deletion is refused for the node "-1" and for nodes that
 * have children. Changes are logged through dal_log and end with a script that reloads
 * TreeLeft.aspx at the affected id.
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
using SMS.BLL;
using SMS.DAL;

namespace SMS.UI
{
	public class UserTypeInfoEdit : SMS.Common.PageBase
	{
		protected System.Web.UI.WebControls.Button btn_Submit;
		protected System.Web.UI.WebControls.Label lbl_UpdatedByITCODE;
		protected System.Web.UI.WebControls.Label lbl_CreatedByITCODE;
		protected System.Web.UI.WebControls.Label lbl_UpdatedTime;
		protected System.Web.UI.WebControls.Label lbl_CreatedTime;
		protected System.Web.UI.WebControls.TextBox txt_UserTypeName;
		protected System.Web.UI.WebControls.Label lbl_ParentName;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.Button btn_add;
		protected System.Web.UI.WebControls.Button btn_update;
		protected System.Web.UI.WebControls.Button btn_del;
		protected System.Web.UI.WebControls.Button btn_cancel;
		protected System.Web.UI.WebControls.Label lbl_UserTypeName;
		protected System.Web.UI.WebControls.DropDownList dpl_System;
		protected System.Web.UI.HtmlControls.HtmlTableRow tr_System;
		protected SMS.DAL.SMS_Log dal_log  = new SMS.DAL.SMS_Log();
		
		DAL.SMS_UserTypeInfo dal_usertypeinfo = new DAL.SMS_UserTypeInfo();
		Model.SMS_UserTypeInfo model_usertypeinfo = new Model.SMS_UserTypeInfo();
		private DAL.SMS_SystemInfo dal_systeminfo = new DAL.SMS_SystemInfo();

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			this.btn_del.Attributes["onclick"] = "javascript:return confirm('确定要删除么?');";

			// Only the first request loads data; on postbacks the click handlers decide what is
			// shown.
			if(!IsPostBack)
			{
				btn_Submit.Visible=false;
				txt_UserTypeName.Visible=false;
				if((Request["id"] == null) || (Request.QueryString["id"] == "")){
					tr_System.Visible = false;
					return;
				}

				tr_System.Visible = false;
				PageData(Request.QueryString["id"]);
			}

		}

		/// <summary>
		/// Doubles single quotes so a value stays inside a quoted SQL literal, e.g. O'Neil becomes
		/// O''Neil; null passes through as null.
		/// </summary>
		private static string SqlQuote(string value){
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// URL-encodes a value for the single-quoted href in the startup scripts. UrlEncode leaves
		/// the apostrophe as it is, so it is replaced by %27, e.g. a'b becomes a%27b. Null gives an
		/// empty string.
		/// </summary>
		private static string ScriptUrlValue(string value){
			return value == null ? "" : HttpUtility.UrlEncode(value).Replace("'", "%27");
		}

		/// <summary>
		/// Fills the read-only view from the first row for id and decides whether the system row
		/// shows; an id with no row gets the fixed caption in all three name fields.
		/// </summary>
		private void PageData(string id){
			DataSet ds_usertypeinfo = dal_usertypeinfo.GetAllList(" A.UserTypeID ='" + SqlQuote(id) + "' ");
			btn_Submit.Visible=false;
			if(ds_usertypeinfo.Tables[0].Rows.Count > 0){
				txt_UserTypeName.Text = ds_usertypeinfo.Tables[0].Rows[0]["UserTypeName"].ToString();
				// A row named Sales with id 0102 shows as Sales(0102); btn_add_Click later copies
				// this text into the parent label.
				lbl_UserTypeName.Text = ds_usertypeinfo.Tables[0].Rows[0]["UserTypeName"].ToString() + "(" + ds_usertypeinfo.Tables[0].Rows[0]["UserTypeID"].ToString() + ")";
				lbl_ParentName.Text = ds_usertypeinfo.Tables[0].Rows[0]["ParentTypeName"].ToString()==""?"根":ds_usertypeinfo.Tables[0].Rows[0]["ParentTypeName"].ToString();
				lbl_CreatedTime.Text = ds_usertypeinfo.Tables[0].Rows[0]["CreatedTime"].ToString();
				lbl_CreatedByITCODE.Text = ds_usertypeinfo.Tables[0].Rows[0]["CreatedByITCODE"].ToString();
				lbl_UpdatedByITCODE.Text = ds_usertypeinfo.Tables[0].Rows[0]["UpdatedByITCODE"].ToString();
				lbl_UpdatedTime.Text = ds_usertypeinfo.Tables[0].Rows[0]["UpdatedTime"].ToString();
				txt_UserTypeName.Visible = false;
				lbl_UserTypeName.Visible = true;
				// The system row is shown for the node "-1" only while an add is pending.
				if(id=="-1" && btn_Submit.CommandName=="add"){
					tr_System.Visible = true;
				}
				// Nodes whose parent is "-1" carry a SystemID, so the list is bound and
				// preselected for them, and the row is shown only in update mode.
				if(ds_usertypeinfo.Tables[0].Rows[0]["ParentTypeID"].ToString()=="-1"){
					if(btn_Submit.CommandName == "update"){
						tr_System.Visible = true;
					}
					
					dpl_System.DataSource = dal_systeminfo.GetList("");
					dpl_System.DataTextField = "SystemName";
					dpl_System.DataValueField = "SystemID";
					dpl_System.DataBind();
					dpl_System.SelectedValue = ds_usertypeinfo.Tables[0].Rows[0]["SystemID"].ToString();
				}else{
					tr_System.Visible = false;
				}
			}else{
				txt_UserTypeName.Text = "用户类型";
				lbl_UserTypeName.Text = "用户类型";
				lbl_ParentName.Text = "用户类型";
				txt_UserTypeName.Visible = false;
				lbl_UserTypeName.Visible = true;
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
			this.btn_add.Click += new System.EventHandler(this.btn_add_Click);
			this.btn_update.Click += new System.EventHandler(this.btn_update_Click);
			this.btn_del.Click += new System.EventHandler(this.btn_del_Click);
			this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
			this.btn_Submit.Click += new System.EventHandler(this.btn_Submit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Performs the action chosen earlier by btn_add_Click or btn_update_Click; any other
		/// CommandName, including empty, does nothing but reach the reset at the end.
		/// </summary>
		private void btn_Submit_Click(object sender, System.EventArgs e)
		{
			switch(btn_Submit.CommandName)
			{
				case "add"://添加
					//插入之前要检查一下重复
					if(txt_UserTypeName.Text.Trim()=="")
					{
						Page.RegisterStartupScript("sss","<script>alert('用户类型不能为空!!');</script>");
						return;
					}
					if(dal_usertypeinfo.Exists(txt_UserTypeName.Text.Trim())){
						Page.RegisterStartupScript("sss","<script>alert('用户类型重复!!');</script>");
						return;
					}
					
					// New ids extend the parent id by a two-digit part from CurrentValue: under
					// "-1" a value of 3 gives 03, and under 01 it gives 0103. PadLeft never
					// shortens, so 123 stays three digits, and Convert.ToInt32 throws on a
					// non-numeric value.
					if((Request["id"] != null) && (Request.QueryString["id"] != "")){
						string temp = dal_usertypeinfo.CurrentValue(Request.QueryString["id"]);
						if(Request.QueryString["id"]=="-1"){
							model_usertypeinfo.UserTypeID=temp.PadLeft(2,'0');
						}else{
							model_usertypeinfo.UserTypeID=Request.QueryString["id"]+temp.PadLeft(2,'0');
						}
						model_usertypeinfo.CurrentValue=Convert.ToInt32(temp);
					}
					if(tr_System.Visible){
						model_usertypeinfo.SystemID = dpl_System.SelectedValue;
					}else{
						model_usertypeinfo.SystemID=dpl_System.SelectedValue;
					}
					model_usertypeinfo.CreatedByITCODE = CurrentUserCode;
					model_usertypeinfo.CreatedTime = System.DateTime.Now;
					model_usertypeinfo.ParentTypeID=Request.QueryString["id"];
					model_usertypeinfo.UpdatedByITCODE = CurrentUserCode;
					model_usertypeinfo.UpdatedTime = System.DateTime.Now;
					model_usertypeinfo.UserTypeName = txt_UserTypeName.Text;
					dal_log.OperatorObj = "";
					dal_log.OperatorITCode = CurrentUserCode;
					dal_log.OperatorDate = System.DateTime.Now;
					dal_log.OperatorType = "新增";
					dal_log.OperatorContent = CurrentUserCode + "在" + System.DateTime.Now.ToString() + "添加了" + txt_UserTypeName.Text + "用户类型";
					dal_log.AddLog(dal_log);
					if(dal_usertypeinfo.Add(model_usertypeinfo)){
						Page.RegisterStartupScript("sss","<script>alert('添加成功!');parent.frames['leftframe'].location.href='TreeLeft.aspx?id=" + ScriptUrlValue(model_usertypeinfo.UserTypeID) + "';</script>");
						// Reloads the view from the new id so the new node shows read-only.
						PageData(model_usertypeinfo.UserTypeID);
					}
				break;
				case "update":
					model_usertypeinfo.UserTypeID = Request.QueryString["id"];
					model_usertypeinfo.UpdatedByITCODE = CurrentUserCode;
					model_usertypeinfo.UpdatedTime = System.DateTime.Now;
					model_usertypeinfo.UserTypeName = txt_UserTypeName.Text;
					// In update mode tr_System is visible only for nodes whose parent is "-1", per
					// PageData; other nodes are saved with an empty SystemID.
					if(tr_System.Visible){
						model_usertypeinfo.SystemID = dpl_System.SelectedValue;
					}else{
						model_usertypeinfo.SystemID = "";
					}
					
					bool is_success = dal_usertypeinfo.Update(model_usertypeinfo);
					dal_log.OperatorITCode = CurrentUserCode;
					dal_log.OperatorDate = System.DateTime.Now;
					dal_log.OperatorType = "修改";
					dal_log.OperatorContent = CurrentUserCode + "在" + System.DateTime.Now.ToString() + "修改了" + txt_UserTypeName.Text + "用户类型";
					dal_log.NewInfo = txt_UserTypeName.Text;
					// The label still holds the Name(ID) text set by PageData, so the logged old
					// value includes the id.
					dal_log.OldInfo = lbl_UserTypeName.Text;
					dal_log.AddLog(dal_log);
					if(is_success){
						Page.RegisterStartupScript("sss","<script>alert('修改成功!');parent.frames['leftframe'].location.href='TreeLeft.aspx?id=" + ScriptUrlValue(model_usertypeinfo.UserTypeID.ToString()) + "';</script>");
						PageData(model_usertypeinfo.UserTypeID.ToString());
					}
					break;
			}
			// Clearing the command means a repeated click of the submit button takes the no-op
			// path instead of inserting or updating again.
			btn_Submit.CommandName="";
		}

		private void btn_add_Click(object sender, System.EventArgs e)
		{
			if((Request["id"] == null) || (Request.QueryString["id"] == "")){
				Page.RegisterStartupScript("sss","<script>alert('必须从左边选择一个节点!!');</script>");
				return;
			}
			
			btn_Submit.CommandName="add";
			txt_UserTypeName.Visible=true;
			lbl_UserTypeName.Visible=false;
			// This must run before the label is cleared below, because the selected node's caption
			// becomes the parent shown for the new node.
			lbl_ParentName.Text=lbl_UserTypeName.Text;
			txt_UserTypeName.Text="";
			lbl_CreatedByITCODE.Text="";
			lbl_CreatedTime.Text="";
			lbl_UpdatedByITCODE.Text="";
			lbl_UserTypeName.Text="";
			lbl_UpdatedTime.Text="";
			if(Request.QueryString["id"]=="-1"){
				tr_System.Visible = true;
				dpl_System.DataSource = dal_systeminfo.GetList("");
				dpl_System.DataTextField = "SystemName";
				dpl_System.DataValueField = "SystemID";
				dpl_System.DataBind();
			}else{
				tr_System.Visible = false;
			}
			
			btn_Submit.Visible=true;
		}

		private void btn_update_Click(object sender, System.EventArgs e)
		{
			if((Request["id"] == null) || (Request.QueryString["id"] == "")){
				Page.RegisterStartupScript("sss","<script>alert('必须从左边选择一个节点!!');</script>");
				return;
			}
			if(Request.QueryString["id"]=="-1"){
				Page.RegisterStartupScript("sss","<script>alert('该节点不能修改!');</script>");
				return;
			}
			
			// Set before PageData, whose update-mode check decides whether the system row shows;
			// PageData also hides the text box, so it is turned back on afterwards.
			btn_Submit.CommandName="update";
			PageData(Request.QueryString["id"]);
			txt_UserTypeName.Visible=true;
			lbl_UserTypeName.Visible=false;
			btn_Submit.Visible=true;
		}

		private void btn_del_Click(object sender, System.EventArgs e)
		{

			if((Request["id"] == null) || (Request.QueryString["id"] == "")){
				Page.RegisterStartupScript("sss","<script>alert('必须从左边选择一个节点!!');</script>");
				return;
			}
			if(Request.QueryString["id"]=="-1"){
				Page.RegisterStartupScript("sss","<script>alert('该节点不能删除!');</script>");
				return;
			}
			
			//if a node have children, then don't delete
			DataSet ds_usertypeinfo = dal_usertypeinfo.GetList(" parentTypeID='" + SqlQuote(Request.QueryString["id"]) + "'");
			if(ds_usertypeinfo.Tables[0].Rows.Count > 0){
				Page.RegisterStartupScript("sss","<script>alert('该节下有节点不能删除!');</script>");
				return;
			}
			
			// Any result other than "-2" is taken as done and used as the id the left frame is
			// moved to; on "-2" nothing is logged or shown.
			string new_usertypeid = dal_usertypeinfo.Delete2(Request.QueryString["id"]);
			if(new_usertypeid != "-2"){
				dal_log.OperatorITCode = CurrentUserCode;
				dal_log.OperatorDate = System.DateTime.Now;
				dal_log.OperatorType = "删除";
				dal_log.OperatorContent = CurrentUserCode + "在" + System.DateTime.Now.ToString() + "删除了" + lbl_UserTypeName.Text + "用户类型";
				dal_log.AddLog(dal_log);
				Page.RegisterStartupScript("sss","<script>alert('删除成功!!');parent.frames['leftframe'].location.href='TreeLeft.aspx?id=" + ScriptUrlValue(new_usertypeid) + "';</script>");
			}
		}

		/// <summary>
		/// Drops the pending action and returns to the read-only view of the current id, if there
		/// is one.
		/// </summary>
		private void btn_cancel_Click(object sender, System.EventArgs e)
		{
			btn_Submit.CommandName="";
			tr_System.Visible = false;
			if(Request["id"] == null)
				return;
			if(Request.QueryString["id"] == "")
				return;

			PageData(Request.QueryString["id"]);
		}
	}
}
