/*
 * Lets the user pick a group, page through its users with checkboxes and add the checked users to
 * SendMessage under the current user. The group's users live in a DataView in Session["DV"].
 * UpdateDv loads it and rebuilds the page list, and BindGU shows one page by filtering on RowID.
 * Before a page change or an add, cb_CheckedSave copies the visible checkboxes into the IsSelected
 * column. PrePageIndex records which page is on screen so the saved marks reach the right rows,
 * and CheckBox1 marks or clears every row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.ApplicationBlocks.Data;
using SMS.Common;
using SMSBusiness.SQLDal;

namespace SMS.UI
{
	public class GroupUserSelect : SMS.Common.PageBase
	{
		protected System.Web.UI.WebControls.DropDownList ddl_Group;
		protected System.Web.UI.WebControls.Button bt_Add;
		protected System.Web.UI.WebControls.DropDownList ddl_page;
		protected System.Web.UI.WebControls.CheckBox CheckBox1;
		protected System.Web.UI.WebControls.DataGrid dgGU;

		#region 页面加载
		private void Page_Load(object sender, System.EventArgs e)
		{	
			if(!IsPostBack)
			{
				this.ddl_Group.DataSource = SMS_Group.GetGroup(CurrentUserCode);
				this.ddl_Group.DataTextField="GroupName";
				this.ddl_Group.DataValueField ="GroupID";
				this.ddl_Group.DataBind();
				this.ddl_Group.Items.Insert(0,new ListItem("请选择组",""));
				// SysID is read later by the add handler; its getter throws if "Sys" was never
				// stored, because ToString is called on null.
				SysID=Request["sys"];
				CheckBox1.Enabled=false;
			}
		}
		#endregion		

		#region 属性
		private DataView dv
		{
			get
			{
				// Keeping the view in session state lets the IsSelected marks survive postbacks.
				return (DataView)Session["DV"];
			}
			set
			{
				Session["DV"]=value;
			}
		}
		private string SysID
		{
			get
			{
				return ViewState["Sys"].ToString();
			}
			set
			{
				ViewState["Sys"]=value;
			}
		}
		private int PrePageIndex
		{
			get
			{
				// A missing value converts to 0, the first page.
				return Convert.ToInt32(ViewState["PrePage"]);
			}
			set
			{
				ViewState["PrePage"]=value;
			}
		}
		#endregion
				
		#region 绑定数据
		private void UpdateDv(string GroupID)
		{
			dv= SMS_Group.GetUsersByGroupID(GroupID,"1",CurrentUserCode);
			int mod;
			// The page count rounds up: 45 users at PageSize 20 gives 2 remainder 5, so 3 pages;
			// an empty group gives no page items.
			int Rows= Math.DivRem(dv.Count,dgGU.PageSize,out mod);
			if(mod >0)
			{  
				Rows +=1;
			}

			this.ddl_page.Items.Clear();
			for(int i=1;i<=Rows;i++)
			{
				ddl_page.Items.Add(i.ToString());
			}
			// Both the shown page and the remembered page are reset to the first one.
			PrePageIndex=ddl_page.SelectedIndex=0;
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.ddl_Group.SelectedIndexChanged += new System.EventHandler(this.ddl_Group_SelectedIndexChanged);
			this.bt_Add.Click += new System.EventHandler(this.bt_Add_Click);
			this.ddl_page.SelectedIndexChanged += new System.EventHandler(this.ddl_page_SelectedIndexChanged);
			this.CheckBox1.CheckedChanged += new System.EventHandler(this.CheckBox1_CheckedChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion


		private void bt_Add_Click(object sender, System.EventArgs e)
		{
			try
			{
				cb_CheckedSave();

				string sql;
				int status;
				int Insert=0;
				bool IsChecked;
				string Mobile,UserName;
				string Repeat="";
				System.Text.StringBuilder sb=new System.Text.StringBuilder("");
				// Select() with no filter returns every row of the table whatever the view's
				// RowFilter is, so checks on all pages are processed.
				DataRow[] dr=dv.Table.Select();
                
				foreach(DataRow r in dr )
				{
					IsChecked=Convert.ToBoolean(r["IsSelected"]);
					if(IsChecked==false)
					{
						continue;
					}

					if(Convert.IsDBNull(r["UserMobile"]))
					{
						Mobile="";
					}
					else
					{
						Mobile=r["UserMobile"].ToString().Trim();
					}
					// Rows without a valid mobile number are skipped silently.
					if(CommonClass.IsMobile(Mobile)==false)
					{
						continue;
					}
					sql="Select count(*) from SendMessage where UserPhone =@UserPhone and SendMan=@SendMan";
					// A number this sender already has in SendMessage is not inserted again; it is
					// collected in Repeat for the alert.
					status=Convert.ToInt32(SqlHelper.ExecuteScalar(ConnectionString.SMSConn ,CommandType.Text,sql,new SqlParameter("@UserPhone",Mobile),new SqlParameter("@SendMan",CurrentUserCode==null?"":CurrentUserCode)));
					if(status >0)
					{
						Repeat +=Mobile+",";
					}
					else
					{
						sb.Remove(0,sb.Length);
						sb.Append("insert into SendMessage(UserID,UserName,UserPhone,SendMan)Values(");
						sb.Append("@UserID,");
						if(Convert.IsDBNull(r["UserName"]))
						{
							UserName="";
						}
						else
						{
							UserName=r["UserName"].ToString().Trim();
						}
						if(UserName.Length <1)
						{
							// An empty user name falls back to SysID, which is also stored as
							// UserID.
							UserName=SysID;
						}
						sb.Append("@UserName,");
						sb.Append("@UserPhone,");
						sb.Append("@SendMan);");
						SqlHelper.ExecuteNonQuery(ConnectionString.SMSConn,CommandType.Text,sb.ToString(),
							new SqlParameter("@UserID",SysID),
							new SqlParameter("@UserName",UserName),
							new SqlParameter("@UserPhone",Mobile),
							new SqlParameter("@SendMan",CurrentUserCode==null?"":CurrentUserCode));
						Insert++;
					}
				}
				// After an add, the view is reloaded, which clears all checks, and page 1 is
				// shown; when new and repeated numbers both occur, only the success alert appears.
				if(Insert>0)
				{
					UpdateDv(ddl_Group.SelectedValue);
					BindGU(dgGU.PageSize,1);
					this.RegisterClientScriptBlock("","<script>alert('添加成功！');</script>");
				}
				else if(Repeat.Length >0)
				{
					this.RegisterClientScriptBlock("","<script>alert('手机号"+Repeat+"已经添加！');</script>");
				}
			}
			catch
			{
				this.RegisterClientScriptBlock("","<script>alert('添加失败！');</script>");
			}

		}

		private void BindGU(int pagesize,int pageindex)
		{
			// Page 2 at size 20 keeps RowID 21 through 40.
			int t1=(pageindex-1)*pagesize;
			int t2=pageindex*pagesize;
			dv.RowFilter="RowID>"+t1+" and RowID <="+t2;
			this.dgGU.DataSource=dv;
			this.dgGU.DataBind();
		}

		private void ddl_Group_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string GroupID=ddl_Group.SelectedValue.Trim();
			if(GroupID.Length<1)
			{
				return;
			}
			UpdateDv(GroupID);
			 BindGU(dgGU.PageSize,1);
			// Select-all is enabled only when the first page of the group shows at least one row.
			if(dgGU.Items.Count>0)
			{
				CheckBox1.Enabled=true;
			}
			else
			{
				CheckBox1.Enabled=false;
			}
		}


		private void ddl_page_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The old page's checks must be saved before PrePageIndex moves on.
			cb_CheckedSave();
			PrePageIndex=ddl_page.SelectedIndex;
			BindGU(dgGU.PageSize,ddl_page.SelectedIndex+1);  
		}

		private void cb_CheckedSave()
		{
			// Grid item i maps to table row GrIndex+i: page index 2 at size 20 maps item 0 to row
			// 40.
			int GrIndex =PrePageIndex*this.dgGU.PageSize;
			foreach(DataGridItem dgItem in this.dgGU.Items)
			{
				CheckBox cb=dgItem.FindControl("cb") as CheckBox;
				dv.Table.Rows[GrIndex+dgItem.ItemIndex]["IsSelected"]=cb.Checked;
			}
		}

		private void CheckBox1_CheckedChanged(object sender, System.EventArgs e)
		{
			DataTable dt =dv.Table;
			DataRow[] dr=dt.Select();
			foreach(DataRow r in dr)
			{
				r["IsSelected"]=CheckBox1.Checked;
			}
			// The current page is rebound after every row has been marked.
			BindGU(dgGU.PageSize,ddl_page.SelectedIndex+1);
		}

	}
}
