/*
 * Lists roles for administrators; Page_Load throws for anyone else and binds page 1 on the first
 * request. Bind filters on the role-name text and the validity dropdown, shows 20 rows per page,
 * and fills the page dropdown and count labels. Row commands open the role editor or the area
 * configuration page, or delete the role, log the deletion and rebind page 1. Add opens the editor
 * with RoleID -1.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using SMS.DAL;


namespace SMS.UI
{
	/// <summary>
	/// RoleList 的摘要说明。
	/// </summary>
	public class RoleList : SMS.Common.PageBase
	{
		protected System.Web.UI.WebControls.Button btn_Add;
		protected System.Web.UI.WebControls.CheckBox cb_Isvalid;
		protected System.Web.UI.WebControls.Button btn_Query;
		protected System.Web.UI.WebControls.Label lbl_PageCount;
		protected System.Web.UI.WebControls.Label lbl_DataCount;
		protected System.Web.UI.WebControls.DropDownList ddl_PageNo;
        protected System.Web.UI.WebControls.DataGrid dg_RoleList;
		protected System.Web.UI.WebControls.TextBox txt_RoleName;
		protected System.Web.UI.WebControls.DropDownList ddl_Isvalid;

		protected override void OnInit(EventArgs e)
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
			this.btn_Query.Click+=new System.EventHandler(this.btn_Query_Click);
			this.btn_Add.Click += new System.EventHandler(this.btn_Add_Click);
			this.ddl_PageNo.SelectedIndexChanged += new System.EventHandler(this.ddl_PageNo_SelectedIndexChanged);
            this.dg_RoleList.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dg_RoleList_ItemCommand);
            this.dg_RoleList.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dg_RoleList_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		#region modelsetvalue
		/// <summary>
		/// Only name and validity act as filters; both timestamps are set to the current time. The
		/// validity dropdown's value must parse as an int.
		/// </summary>
		public SMS.Model.SMS_RoleInfo SetModelValue()
		{
			SMS.Model.SMS_RoleInfo ModelUserInfo=new SMS.Model.SMS_RoleInfo();
            ModelUserInfo.RoleName = SMS.Common.CommonClass.InputText(this.txt_RoleName.Text);
			ModelUserInfo.IsValid=int.Parse(ddl_Isvalid.SelectedValue.ToString());
			ModelUserInfo.CreatedTime=System.DateTime.Now;
			ModelUserInfo.UpdatedTime=System.DateTime.Now;
			return ModelUserInfo;
		}
		#endregion “modelsetvalue”

		#region 绑定
		/// <summary>
		/// If Select fails, the grid and labels keep whatever they showed before.
		/// </summary>
		public void Bind(int Pageindex)
		{
			string totalRecord = "";
			string counts="";
			
			SMS.DAL.SMS_RoleInfoDAL dal_userInfo=new SMS.DAL.SMS_RoleInfoDAL();
			SMS.Model.SMS_RoleInfo ModelUserInfo=SetModelValue();			
			SMS.Common.ReturnInfo rtInfo=dal_userInfo.Select(ModelUserInfo);
			if(rtInfo.isSuccess)
			{
				// The two ref strings come back filled and are shown in the count labels.
				SMS.Common.BindClass.BindDataGrid(rtInfo.returnValue,ddl_PageNo, dg_RoleList,ref counts,Pageindex, 20, ref totalRecord);
				lbl_DataCount.Text = totalRecord.ToString();
				lbl_PageCount.Text = counts.ToString();
			}
		}
		#endregion

		#region 查询
		private void btn_Query_Click(object sender, System.EventArgs e)
		{
			Bind(1);
		}
		#endregion

		#region 加载
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(this.Page.IsPostBack && !SMS.DAL.SMS_UserInfo.IsAdmin(CurrentUserCode))
				throw new Exception("您不是管理员,页面拒绝访问");	// a postback is refused as the first load is
			if(!this.Page.IsPostBack)
			{
				if(!SMS.DAL.SMS_UserInfo.IsAdmin(CurrentUserCode))
				{
					//非管理员拒绝访问
					throw new Exception("您不是管理员,页面拒绝访问");
				}
				Bind(1);
			}
		} 
		#endregion

		#region dg_ListItemDataBound/对删除操作加确认框
		private void dg_RoleList_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{	

			// Header and footer rows have ItemIndex -1 and are skipped.
			if(e.Item.ItemIndex>=0)
			{
				// "1" shows the valid label; any other value shows the invalid one.
				e.Item.Cells[3].Text=e.Item.Cells[3].Text=="1"? "有效" : "无效";

				// Expects a btn_Del control in column 5; without it, FindControl yields null and
				// Attributes throws.
				Button btn = (Button)(e.Item.Cells[5].FindControl("btn_Del"));
				btn.Attributes.Add("onclick", "return confirm('确定要删吗?');");	
			}

		}
		#endregion 

		#region dg_ListItemCommand
		/// <summary>
		/// Column 0 holds RoleID and column 1 the role name. "U" edits, "D" deletes and "A" opens
		/// the area configuration.
		/// </summary>
		private void dg_RoleList_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			SMS.Common.ReturnInfo rtInfo=new SMS.Common.ReturnInfo();
			//修改
			if(e.CommandName=="U")
			{
				Response.Redirect("RoleDataEdit.aspx?RoleID="+e.Item.Cells[0].Text);
			}
			//删除
			else if(e.CommandName=="D")
			{
				SMS.DAL.SMS_RoleInfoDAL dal_role=new SMS.DAL.SMS_RoleInfoDAL();
				// Reuses SetModelValue, so the model also carries the current filter values next
				// to RoleID.
				SMS.Model.SMS_RoleInfo modelRole=SetModelValue();
				modelRole.RoleID=int.Parse(e.Item.Cells[0].Text);

                rtInfo = dal_role.Delete(modelRole);

				if(rtInfo.isSuccess)
				{
					//写入日志  
					SMS.DAL.SMS_Log dal_log=new SMS.DAL.SMS_Log();  
					dal_log.OperatorContent = "删除角色" + e.Item.Cells[1].Text.Trim() ;
					dal_log.OperatorDate  =  System.DateTime.Now;
					dal_log.OperatorITCode  =  this.CurrentUserCode;
					dal_log.OperatorObj  =  "RoleList";
					dal_log.OperatorType  =  "delete"; 
					dal_log.AddLog(dal_log);

					SMS.WebFunction.Common.Alert(rtInfo.message);
					// After a delete, the grid returns to the first page.
					Bind(1);
				}
				else
				{
					SMS.WebFunction.Common.Alert(rtInfo.message);
				}
			}
			else if(e.CommandName=="A")
			{
				Response.Redirect("UserAreaConfig.aspx?RoleID="+e.Item.Cells[0].Text);
			}
		} 
		#endregion

		#region btn_Add_Click
		private void btn_Add_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("RoleDataEdit.aspx?RoleID=-1");
		}

		#endregion

		#region 页面跳转
		private void ddl_PageNo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.ddl_PageNo.SelectedIndex>=0)
			{
				try
				{
					// The page number is read from the item text; parse failures are swallowed and
					// the grid stays as it was.
					Bind(int.Parse(ddl_PageNo.Items[ddl_PageNo.SelectedIndex].Text));
				}
				catch(Exception)
				{
				}
				
			}
		}
		#endregion
	}
}
