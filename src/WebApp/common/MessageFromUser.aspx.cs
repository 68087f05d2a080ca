/*
 * Queries messages from users by mobile number and date range, shows them 100 per page and exports
 * the whole result as an Excel sheet. IntialData fetches one page together with the total count.
 * It then rebuilds the page list with a placeholder at index 0, so the dropdown index equals the
 * page number. Query and page change both call it and then reselect the page, because rebuilding
 * clears the selection. Export first re-queries to refresh the count, then fetches everything as a
 * single page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DLX.Web.UI;
using Lenovo.Web.UI.DataControls;
using SMS.DAL;
using SMS.Common;
namespace SMS.UI
{
	/// <summary>
	/// MessageFromUser 的摘要说明。
	/// </summary>
	public class MessageFromUser : PageBase
	{
		protected System.Web.UI.WebControls.Button bt_down;
		protected System.Web.UI.WebControls.TextBox tb_mobile;
		protected System.Web.UI.WebControls.TextBox tb_sdt;
		protected System.Web.UI.WebControls.TextBox tb_edt;
		protected System.Web.UI.WebControls.DropDownList ddl_page;
		protected System.Web.UI.WebControls.Button bt_query;
		protected System.Web.UI.WebControls.Label L_Count;
		protected System.Web.UI.WebControls.DataGrid dg_List;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)  
			{
				// The default range is the current month: the start is the 1st, and the end is one
				// month later minus one day, so in a 30-day month it is the 30th.
				tb_sdt.Text=System.DateTime.Now.Date.ToString("yyyy-MM")+"-01";
				tb_edt.Text=DateTime.Parse(tb_sdt.Text).AddMonths(1).AddDays(-1).ToShortDateString();				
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
		/// 设计器支持所需的 - 不要使用
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.bt_query.Click += new System.EventHandler(this.bt_query_Click);
			this.bt_down.Click += new System.EventHandler(this.bt_down_Click);
			this.ddl_page.SelectedIndexChanged+=new EventHandler(ddl_page_SelectedIndexChanged);
			this.dg_List.ItemDataBound+=new DataGridItemEventHandler(dg_List_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void IntialData(int Pageindex ,int PageSize)
		{
			// Page numbers below 1 are clamped to 1.
			if(Pageindex<1)
				Pageindex=1;
			DataSet ds=SMS_MessageRequireFromUser.GetList(tb_mobile.Text.Trim(),Pageindex,PageSize,tb_sdt.Text,tb_edt.Text);
			dg_List.DataSource= ds.Tables[0];
			dg_List.DataBind();
			// The second table holds the total row count for the filters, which sizes the page
			// list and the export.
			int Rows=Convert.ToInt32(ds.Tables[1].Rows[0][0]);
			this.L_Count.Text=Rows.ToString();
			int mod;
			int pages= Math.DivRem(Rows,PageSize,out mod);
			if(mod >0)
			{  
				pages +=1;
			}
			this.ddl_page.Items.Clear();
			ddl_page.Items.Add(new ListItem("-请选择页码-","0"));
			for(int i=1;i<=pages;i++)
			{
				ddl_page.Items.Add(i.ToString());
			}
         
		}
		private void ddl_page_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The placeholder at index 0 maps to page 1.
			int index=ddl_page.SelectedIndex<1?1:ddl_page.SelectedIndex;
			IntialData(index,100);
			this.ddl_page.SelectedIndex=index;
		}

		private void bt_query_Click(object sender, System.EventArgs e)
		{
			IntialData(1,100);
			if(ddl_page.Items.Count>1)
				ddl_page.SelectedIndex=1;
            

		}

		private void bt_down_Click(object sender, System.EventArgs e)
		{
			string date1=tb_sdt.Text.Trim();
			string date2=tb_edt.Text.Trim();
			if(date1=="" || date2=="")
			{
				this.RegisterClientScriptBlock("","<script>alert('请填写起止日期！');</script>");
				return ;
			}

			// This refreshes L_Count, so the export size matches the current filters.
			this.IntialData(1,100);

			DataSet ds=SMS_MessageRequireFromUser.GetList(tb_mobile.Text.Trim(),1,Int32.Parse(this.L_Count.Text),date1,date2);
			DataTable newTb=ds.Tables[0];
            
			// The column titles are inserted as the first data row because the export grid hides
			// its header; its columns come from the table itself.
			DataRow dr=newTb.NewRow();        
			dr["UserMobile"]="手机号";
			dr["MessageContent"]="消息";
			dr["SubmitTime"]="收到日期";
			dr["RequestTime"]="获取日期";
			newTb.Rows.InsertAt(dr,0);
            
			DataGrid tdg=new DataGrid();
			tdg.ShowHeader=false;
			tdg.AutoGenerateColumns=true;
			tdg.DataSource=newTb;
			tdg.DataBind();
			CommonClass.DataGridToExcel(tdg,CurrentUserCode,this.Page);
		}



		private void dg_List_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem)
			{
				// Row numbers restart at 1 on every page, since ItemIndex counts only the rows of
				// this bind.
				int Rindex=e.Item.ItemIndex+1;
				e.Item.Cells[0].Text=Rindex.ToString();
				e.Item.Cells[2].Text=Server.HtmlEncode(Convert.ToString(DataBinder.Eval(e.Item.DataItem,"MessageContent")));	// a message as it was sent
			}
		}
	}
}
