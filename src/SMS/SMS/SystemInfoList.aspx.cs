/*
 * Lists system records in a grid and sends the user to the edit page to add or change one. On
 * first load, gridBind fills the grid from the first table of an unfiltered list query. While each
 * row binds, the edit link in cell 13 gets that row's cell 0 value, and the ItemCommand handler
 * passes it on as the id query value.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace SMS.UI
{
	/// <summary>
	/// SystemInfoList 的摘要说明。
	/// </summary>
	public class SystemInfoList : SMS.Common.PageBase
	{
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected System.Web.UI.WebControls.Button btn_add;
		protected SMS.DAL.SMS_SystemInfo dal_system =new SMS.DAL.SMS_SystemInfo(); 
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				gridBind();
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
			this.DataGrid1.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_ItemCommand);
			this.DataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGrid1_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void DataGrid1_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if(e.CommandName.ToLower()=="up")
			{
				Response.Redirect("SystemInfoEdit.aspx?id="+e.CommandArgument.ToString());
			}
		}

		private void gridBind()
		{
			DataSet ds= dal_system.GetList("");
			DataGrid1.DataSource=ds.Tables[0];
			DataGrid1.DataBind();
		}

		private void DataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and separator items have index -1 and are skipped, so only data rows
			// get the link argument and the status text.
			if(e.Item.ItemIndex>-1)
			{
				LinkButton lnk_edit=(LinkButton)e.Item.Cells[13].Controls[0];
				lnk_edit.CommandArgument=e.Item.Cells[0].Text;
				//0:未开启系统; 1:开启系统;
				e.Item.Cells[4].Text=(e.Item.Cells[4].Text=="0"?"关闭":"开启");
			}
		}

		private void btn_add_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("SystemInfoEdit.aspx");
		}

	}
}
