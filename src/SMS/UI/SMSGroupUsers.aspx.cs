/*
 * Manages the members of one group, whose key comes from the GID query value and is kept in
 * L_group.ToolTip across postbacks. The whole member list is fetched into a DataView held in
 * Session "DV", and paging is done by filtering that view on its RowID column instead of by the
 * grid's own paging. ddl_Page holds a placeholder at index 0 followed by page numbers, so a
 * selected index equals a page number. Every handler that changes members (add, inline update,
 * delete, bulk upload) calls UpdateDv to refetch and rebuild the page list, then shows page 1.
 * Inline editing keeps the row's original mobile in ViewState so that the update can pass it
 * alongside the new one.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Text;
using SMSBusiness.SQLDal;
using SMS.Common;
using SMS.DAL;
namespace SMS.UI
{
	/// <summary>
	/// SMSGroupUsers 的摘要说明。
	/// </summary>
	public class SMSGroupUsers : SMS.Common.PageBase
	{
		#region 变量
		protected System.Web.UI.WebControls.Label L_group;
		protected System.Web.UI.WebControls.Button bt_DownT;
		protected System.Web.UI.WebControls.Button Bt_upload;
		protected System.Web.UI.HtmlControls.HtmlInputFile Fileup;
		protected System.Web.UI.WebControls.CheckBox cb_ISopen;
		protected System.Web.UI.WebControls.Button bt_Add;
		protected System.Web.UI.WebControls.TextBox tb_userid;
		protected System.Web.UI.WebControls.TextBox tb_user;
		protected System.Web.UI.WebControls.TextBox tb_mobile;
		protected System.Web.UI.WebControls.TextBox tb_postion;
		protected System.Web.UI.WebControls.DropDownList ddl_Page;
		protected System.Web.UI.WebControls.DataGrid dgGU;
		protected SMS.DAL.SMS_Log dal_log=new SMS.DAL.SMS_Log();
		#endregion

		#region 属性
	
		private string file
		{
			get
			{
				return 	this.ViewState["up"].ToString(); 
			}
			set
			{
				this.ViewState["up"]=value;
			}
		}
		/// <summary>
		/// BindGU sets RowFilter on the view returned here, so the filter is what decides which
		/// rows the grid shows.
		/// </summary>
		private System.Data.DataView dv
		{
			get
			{
				return (System.Data.DataView)this.Session["DV"];
			}
			set
			{
				this.Session["DV"]=value;
			}
		}
		#endregion

		#region 绑定
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!IsPostBack)
			{
				// The group key is kept in the label's tooltip so later postbacks still have it;
				// the group name is HTML-encoded before being displayed.
				this.L_group.ToolTip=Request["GID"];
				this.L_group.Text=Server.HtmlEncode(Request["G"]);
				
				this.UpdateDv();
			}
		}

		private void BindGU(int pageindex)
		{	
			int pagesize=this.dgGU.PageSize;
			// Pages are 1-based and RowID is compared as a running row number: with PageSize 10
			// and page 2, sindex is 10 and eindex is 20, so the filter keeps RowID 11 to 20.
			int sindex=(pageindex-1)*pagesize;
			int eindex=(pageindex)*pagesize;
			this.dv.RowFilter=" RowID>"+sindex.ToString()+" and RowID <="+eindex.ToString();
			this.dgGU.DataSource=this.dv;
			this.dgGU.DataBind();
		}
		/// <summary>
		/// 更新数据集
		/// </summary>
		private void UpdateDv()
		{
			// Refetches the members of the group in the tooltip for the current user, with an
			// empty second argument.
			this.dv= SMSBusiness.SQLDal.SMS_Group.GetUsersByGroupID(this.L_group.ToolTip,"",this.CurrentUserCode);
		

			int rem=0;
			// Rounds the page count up: 23 rows at PageSize 10 gives quotient 2 with remainder 3,
			// so 3 pages; 0 rows gives 0 pages and leaves only the placeholder.
			int pagecount= Math.DivRem(this.dv.Count,this.dgGU.PageSize,out rem);
			if(rem>0)
				pagecount=pagecount+1;
			this.ddl_Page.Items.Clear();
			// The placeholder at index 0 makes item i stand for page i.
			this.ddl_Page.Items.Add(new ListItem("请选页码","0"));
			for(int i=1;i<=pagecount;i++)
			{
				this.ddl_Page.Items.Add(i.ToString());
			}
		}
		#endregion
		#region 事件
		#region 编辑用户
		private void dgGU_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			//编辑
			this.dgGU.EditItemIndex=e.Item.ItemIndex;
			// Math.Max maps the placeholder index 0 to page 1.
			this.BindGU(Math.Max(this.ddl_Page.SelectedIndex,1));	// the page whose row was chosen
			// The mobile shown before editing is remembered because the update passes it as the
			// old value next to the edited one.
			this.ViewState["oldmobile"]=((Label)e.Item.Cells[1].FindControl("lm")).Text.Trim();
		}

		private void dgGU_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			//更新
			int index=e.Item.ItemIndex;
			if(index<0)return;
			// The group key comes from the edit link's CommandArgument, not from the tooltip.
			string gid=((LinkButton)e.Item.FindControl("lbedit")).CommandArgument.ToString().Trim();
			string userid=((TextBox)e.Item.Cells[0].FindControl("uide")).Text.Trim();
			string username=((TextBox)e.Item.Cells[1].FindControl("ue")).Text.Trim();
			string mobile=((TextBox)e.Item.Cells[2].FindControl("me")).Text.Trim();
			string  position=((TextBox)e.Item.Cells[3].FindControl("pe")).Text.Trim();
			int isok=((CheckBox)e.Item.Cells[4].FindControl("cbe")).Checked?1:0;
			// The final true marks this call as an update; bt_Add_Click passes false and gives the
			// same mobile twice.
			if(SMSBusiness.SQLDal.SMS_Group.AddorUpdateUserOfGroup(gid,mobile,this.ViewState["oldmobile"].ToString(),userid,username,position,isok,true))
			{
				// Leaves edit mode, refetches, and returns to page 1.
				this.dgGU.EditItemIndex=-1;
				this.UpdateDv();
				this.BindGU(1);
				this.Page.RegisterClientScriptBlock("","<script>alert('保存成功！');</script>");
			}
			else
				this.Page.RegisterClientScriptBlock("","<script>alert('保存失败！');</script>");
		}
		private void dgGU_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			//删除
			int index=e.Item.ItemIndex;
			if(index<0)return;
			string gid=((LinkButton)e.Item.FindControl("lbdel")).CommandArgument.ToString().Trim();
			string mobile=((Label)e.Item.Cells[1].FindControl("lm")).Text.Trim();
			if(SMSBusiness.SQLDal.SMS_Group.DeleteUserOfGroup(gid,mobile))
			{
				this.UpdateDv();
				this.BindGU(1);
				this.Page.RegisterClientScriptBlock("","<script>alert('删除成功！');</script>");
			}
			else
				this.Page.RegisterClientScriptBlock("","<script>alert('删除失败！');</script>");

		}
		private void dgGU_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			this.dgGU.EditItemIndex=-1;
			// Selects the entry for page 1 so the dropdown matches the page that is shown.
			this.ddl_Page.SelectedIndex=1;
			this.BindGU(1);
		}
		#endregion

		#endregion
		#region 事件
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
			this.bt_Add.Click += new System.EventHandler(this.bt_Add_Click);
			this.Bt_upload.Click += new System.EventHandler(this.Bt_upload_Click);
			this.bt_DownT.Click += new System.EventHandler(this.bt_DownT_Click);
			this.ddl_Page.SelectedIndexChanged += new System.EventHandler(this.ddl_Page_SelectedIndexChanged);
			this.dgGU.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgGU_CancelCommand);
			this.dgGU.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgGU_EditCommand);
			this.dgGU.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgGU_UpdateCommand);
			this.dgGU.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgGU_DeleteCommand);
			this.dgGU.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgGU_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgGU_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType==ListItemType.AlternatingItem||e.Item.ItemType==ListItemType.Item)
			{
				LinkButton lbd =(LinkButton)e.Item.FindControl("lbdel");
				lbd.Attributes.Add("onClick","return confirm('确认要删除该用户吗');");
			}
		}
		#region 批量导入
		private void Bt_upload_Click(object sender, System.EventArgs e)
		{
			try
			{
				string fn;
				fn= Fileup.PostedFile.FileName;
				// An empty file name means no file was chosen.
				if(Fileup.PostedFile.FileName=="")
				{
					Page.RegisterStartupScript("","<script>alert('请上传一个文件!')</script>");
					return;
				}
				// Keeps only the part after the last backslash: "C:\x\list.hex" becomes
				// "list.hex", and a name without a backslash is kept whole because LastIndexOf
				// returns -1.
				fn=fn.Substring(fn.LastIndexOf("\\")+1,fn.Length-fn.LastIndexOf("\\")-1);
				String sFileExtension = Path.GetExtension(fn).ToString();
				System.Web.HttpPostedFile myFile =Fileup.PostedFile; 
				if(myFile.FileName=="")
				{
					Page.RegisterStartupScript("","<script>alert('请上传一个文件!')</script>");
					return;
				}
				// The extension is compared after upper-casing, so ".hex" and ".HEX" are both
				// accepted.
				if (sFileExtension.ToUpper().Trim().Equals(".HEX") == false) 
				{
					Page.RegisterStartupScript("","<script>alert('文件类型必须为.HEX!')</script>");
					return;
				}
				// The upload is read into a buffer of ContentLength bytes, decoded as UTF-16
				// (Encoding.Unicode) and trimmed, then passed as text together with the group key.
				byte[] Data = new Byte[myFile.ContentLength];				
				string strType = myFile.ContentType;
				Stream st=myFile.InputStream;
				st.Read(Data,0,myFile.ContentLength);
				string fcont=Encoding.Unicode.GetString(Data).Trim();
				if(SMSBusiness.SQLDal.SMS_Group.UpdateGroupUsersUpload(this.L_group.ToolTip,fcont,"NewUploadType"))
				{
					//更新 
					this.UpdateDv();
					this.BindGU(1);
					this.file="";
					//输出成功
					this.Page.RegisterClientScriptBlock("","<script>alert('上传成功！');</script>");
				}
				else
				{
					this.Page.RegisterClientScriptBlock("","<script>alert('上传失败！');</script>");
				}
			}
			catch(Exception ex)
			{
				// Any exception is logged with its message and the user code, and the browser only
				// sees a generic alert.
				dal_log.OperatorContent=ex.Message.ToString();
				dal_log.OperatorITCode=this.CurrentUserCode.ToString();
				dal_log.OperatorType="新增";
				dal_log.AddLog(dal_log);
				this.Page.RegisterClientScriptBlock("","<script>alert('上传异常！');</script>");
			}
		}

		private void bt_DownT_Click(object sender, System.EventArgs e)
		{
			//下载模板
			string filepath=Server.MapPath("~//UI//Upload//TempleteGU.xls");
			// Sends the template file with the group key as the download name.
			CommonClass.DownFile(filepath,this.Page,this.L_group.ToolTip+".xls");
		}
		#endregion

		#region 添加修改
		private void bt_Add_Click(object sender, System.EventArgs e)
		{
			//新增
			string group=this.L_group.ToolTip;
			int IsOpen=this.cb_ISopen.Checked?1:0;
			string mobile=this.tb_mobile.Text.Trim();
			// For a new member, the mobile is passed as both the new and the old value, and false
			// marks the call as an add.
			if(SMSBusiness.SQLDal.SMS_Group.AddorUpdateUserOfGroup(group,mobile,mobile,this.tb_userid.Text.Trim(),this.tb_user.Text.Trim(),this.tb_postion.Text.Trim(),IsOpen,false))
			{
				tb_user.Text="";
				tb_mobile.Text="";
				tb_userid.Text="";
				tb_postion.Text="";
				this.cb_ISopen.Checked=false;
				this.UpdateDv();
				this.BindGU(1);
				this.Page.RegisterClientScriptBlock("","<script>alert('添加成功！');</script>");
			}
			else
				this.Page.RegisterClientScriptBlock("","<script>alert('添加失败可能手机号格式错误或重复！');</script>");
		}
		#endregion

		private void ddl_Page_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// For the placeholder the grid is emptied, but BindGU still runs with 0, giving the
			// filter RowID > -PageSize and RowID <= 0.
			if(this.ddl_Page.SelectedIndex<1)
			{
				this.dgGU.DataSource=null;
				this.dgGU.DataBind();
			}
			BindGU(this.ddl_Page.SelectedIndex);
		}
	}
}
