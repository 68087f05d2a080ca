/*
 * Lists, searches, edits, deletes and adds class records in the tabclas table. Page_Load opens one
 * SqlConnection per request and Page_Unload closes it; the handlers share it, and several close it
 * early, after which SqlDataAdapter.Fill reopens and closes it on its own. Bindgrid rebuilds the
 * grid from the table, narrowed by a search that Button_search_Click keeps in ViewState. That
 * keeps paging and editing on the searched rows until Button_all_Click drops the search. Adding
 * goes through the addclas stored procedure, after a server validator rejects a class id that
 * already exists.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;
using System.Data.SqlClient;


namespace sms
{
	public class classes :System.Web.UI.Page
	{ 
		protected System.Web.UI.WebControls.RequiredFieldValidator Rfv_id;
		protected System.Web.UI.WebControls.CustomValidator Cv_id;
		private SqlConnection connections;
		protected System.Web.UI.WebControls.DataGrid Datagrid_class;
		protected System.Web.UI.WebControls.TextBox Textbox_name;
		protected System.Web.UI.WebControls.TextBox Textbox_id;
		protected System.Web.UI.WebControls.Button Button_search;
		protected System.Web.UI.WebControls.Button Button_all;
		protected System.Web.UI.WebControls.Label Lable_note;
		protected System.Web.UI.WebControls.TextBox Textbox_classid;
		protected System.Web.UI.WebControls.TextBox Textbox_department;
		protected System.Web.UI.WebControls.DropDownList Dropdownlist_college;
		protected System.Web.UI.WebControls.TextBox Textbox_classname;
		protected System.Web.UI.WebControls.Button Button_add;
		protected System.Web.UI.WebControls.Label Label_note2;
		private string stringsql;
		protected System.Web.UI.WebControls.Button Button_back;

		private void Page_Load(object sender, System.EventArgs e)
		{
		 string connectionstring=ConfigurationSettings.AppSettings["dsn"];
		 connections=new SqlConnection(connectionstring);
		 connections.Open(); 

			if (!IsPostBack )
				Bindgrid();
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Button_search.Click += new System.EventHandler(this.Button_search_Click);
			this.Datagrid_class.SelectedIndexChanged += new System.EventHandler(this.Datagrid_class_SelectedIndexChanged);
			this.Button_all.Click += new System.EventHandler(this.Button_all_Click);
			this.Cv_id.ServerValidate += new System.Web.UI.WebControls.ServerValidateEventHandler(this.Cv_id_ServerValidate);
			this.Dropdownlist_college.SelectedIndexChanged += new System.EventHandler(this.Dropdownlist_college_SelectedIndexChanged);
			this.Button_add.Click += new System.EventHandler(this.Button_add_Click);
			this.Button_back.Click += new System.EventHandler(this.Button_back_Click);
			this.Load += new System.EventHandler(this.Page_Load);
			this.Unload += new System.EventHandler(this.Page_Unload);

		}
		#endregion

		// the connection Page_Load opened is closed when the page is done
		private void Page_Unload(object sender, System.EventArgs e)
		{
			connections.Close();
		}

		public void DataGrid_Page(Object sender,DataGridPageChangedEventArgs e)
		{
			// The new page index must be set before Bindgrid, since DataBind uses it to pick which
			// rows to show.
			Datagrid_class.CurrentPageIndex=e.NewPageIndex;
			Bindgrid();
		}

		public void DataGrid_edit(Object sender,DataGridCommandEventArgs e)
		{
			// ItemIndex counts rows within the current page, not within the whole table.
			Datagrid_class.EditItemIndex=e.Item.ItemIndex;
			Bindgrid();
            
		}

		public void DataGrid_cancel(Object sender,DataGridCommandEventArgs e)
		{
			Datagrid_class.EditItemIndex=-1;
			Bindgrid();
		}

		public void DataGrid_delete(Object sender,DataGridCommandEventArgs e)
		{
			string strsql="delete from tabclas where Cid=@cid";
			int pageindex;
			pageindex=Datagrid_class.CurrentPageIndex;
			SqlCommand delCmd = new SqlCommand(strsql, connections);
			delCmd.Parameters.Add(new SqlParameter("@cid", SqlDbType.VarChar, 50));
			// The row's key from DataKeys is what the where clause matches against Cid.
			delCmd.Parameters["@cid"].Value = Datagrid_class.DataKeys[e.Item.ItemIndex];
			
			try
			{
				delCmd.ExecuteNonQuery();
				// When the deleted row was the only one on the last page, that page disappears, so
				// the index steps back. With PageCount 3, CurrentPageIndex 2 and one item,
				// pageindex becomes 1; with a single page it stays 0.
				if(Datagrid_class.PageCount-Datagrid_class.CurrentPageIndex==1&&Datagrid_class.Items.Count==1)
					if(Datagrid_class.PageCount>1)
						pageindex--;
					else
						pageindex=0;
				Datagrid_class.CurrentPageIndex=pageindex;
                Lable_note.Text="删除成功";
				Lable_note.Style["color"]="red";
			}
			catch(SqlException ex)
			{
				Lable_note.Text="删除失败";
				Lable_note.Style["color"]="red";
				Response.Write(ex.Message);
			}
			// Bindgrid still works after this close because Fill opens a closed connection and
			// closes it again.
			delCmd.Connection.Close();
			Datagrid_class.EditItemIndex=-1;
			Bindgrid();
		}

		public void DataGrid_update(Object sender,DataGridCommandEventArgs e)
		{
			string strsql="update tabclas set Cname=@Cname,Cdep=@Cdep,Ccol=@Ccol where Cid=@Cid";
			
			SqlCommand upCmd = new SqlCommand(strsql, connections);
			upCmd.Parameters.Add(new SqlParameter("@Cname", SqlDbType.VarChar, 50));
			upCmd.Parameters.Add(new SqlParameter("@Cdep", SqlDbType.VarChar, 50));
			upCmd.Parameters.Add(new SqlParameter("@Ccol", SqlDbType.VarChar, 50));
			upCmd.Parameters.Add(new SqlParameter("@Cid", SqlDbType.VarChar, 50));
			string outStr;
			// In edit mode cells 1 to 3 each hold a TextBox as their first control, mapped in
			// order to Cname, Cdep and Ccol; the id is not edited and comes from DataKeys instead.
			outStr=((TextBox)e.Item.Cells[1].Controls[0]).Text;
			upCmd.Parameters["@Cname"].Value=outStr;
			outStr=((TextBox)e.Item.Cells[2].Controls[0]).Text;
			upCmd.Parameters["@Cdep"].Value=outStr;
			outStr=((TextBox)e.Item.Cells[3].Controls[0]).Text;
			upCmd.Parameters["@Ccol"].Value=outStr;
			upCmd.Parameters["@Cid"].Value = Datagrid_class.DataKeys[e.Item.ItemIndex];
					
			try
			{
				upCmd.ExecuteNonQuery();
				Lable_note.Text="编辑成功";
				//设EditItemIndex为-1，退出编辑模式
				Datagrid_class.EditItemIndex=-1;
			}
			catch(SqlException ex)
			{
				// On failure EditItemIndex is left unchanged, so the row stays in edit mode for
				// another try.
				Lable_note.Text="编辑失败";
				Lable_note.Style["color"]="red";
				Response.Write(ex.Message);
			}
			upCmd.Connection.Close();
			// 重新绑定数据表
			Bindgrid();
		}

		public void Bindgrid()
		{
			stringsql="select * from tabclas";
			SqlDataAdapter myadapter=new SqlDataAdapter(stringsql,connections);
			if (ViewState["cid"] != null)	// a search's rows stay the grid's rows for paging and editing
			{
				// A row matches on either the stored id or the stored name.
				myadapter.SelectCommand.CommandText += "  where Cid=@cid or Cname=@cname";
				myadapter.SelectCommand.Parameters.AddWithValue("@cid", ViewState["cid"]);
				myadapter.SelectCommand.Parameters.AddWithValue("@cname", ViewState["cname"]);
			}
			DataSet datasets =new DataSet();
			// The data is reloaded from the database on every call; nothing is cached between
			// postbacks.
			myadapter.Fill(datasets,"class");
			Datagrid_class.DataSource =datasets.Tables["class"].DefaultView;
			Datagrid_class.DataBind();
		}

		private void Button_search_Click(object sender, System.EventArgs e)
		{
			stringsql="select * from tabclas  where Cid=@cid or Cname=@cname";
			SqlDataAdapter myadapter=new SqlDataAdapter(stringsql,connections);
			myadapter.SelectCommand.Parameters.Add(new SqlParameter("@cid", SqlDbType.VarChar, 50));
			myadapter.SelectCommand.Parameters["@cid"].Value = Textbox_id.Text;
			myadapter.SelectCommand.Parameters.Add(new SqlParameter("@cname", SqlDbType.VarChar, 50));
			myadapter.SelectCommand.Parameters["@cname"].Value = Textbox_name.Text;
			DataSet datasets =new DataSet();
			myadapter.Fill(datasets);
			Datagrid_class.DataSource =datasets;
			// A new search can have fewer pages than the current index, so paging restarts at the
			// first page.
			Datagrid_class.CurrentPageIndex=0;
			Datagrid_class.DataBind();
			// Saved after binding, so later paging, edit and delete postbacks rebuild this same
			// filtered list through Bindgrid.
			ViewState["cid"] = Textbox_id.Text;
			ViewState["cname"] = Textbox_name.Text;
		}

		private void Button_all_Click(object sender, System.EventArgs e)
		{
			// Only the cid key is removed; Bindgrid checks that key alone, so the leftover cname
			// is ignored.
			ViewState.Remove("cid");
			Bindgrid();
		}

		private void Button_back_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("manage.aspx");	
		}

		private void Cv_id_ServerValidate(object source, System.Web.UI.WebControls.ServerValidateEventArgs args)
		{
			SqlCommand dcmd=new SqlCommand("select * from tabclas where Cid=@Cid",connections);
            dcmd.Parameters.Add("@Cid",SqlDbType.VarChar,50);
			dcmd.Parameters["@Cid"].Value=Textbox_classid.Text;
			SqlDataReader objDataReader2 = dcmd.ExecuteReader();
		
			// Any existing row with the typed id makes the check fail, which blocks adding a
			// duplicate class id.
			if (objDataReader2.Read() )
				args.IsValid=false;
			else
				args.IsValid=true;
			// This close is what lets Button_add_Click call Open again; opening an already open
			// connection throws InvalidOperationException.
			connections.Close();
		}

		private void Button_add_Click(object sender, System.EventArgs e)
		{
			// IsValid is false when any validator, the duplicate-id check included, failed, so
			// nothing is inserted then.
			if (!Page.IsValid)
				return;
			SqlCommand cmd=new SqlCommand("addclas",connections);
			cmd.CommandType=CommandType.StoredProcedure;
			cmd.Parameters.Add(new SqlParameter("@cid", SqlDbType.VarChar, 50));
			cmd.Parameters["@cid"].Value = Textbox_classid.Text;
			cmd.Parameters.Add(new SqlParameter("@cdep", SqlDbType.VarChar, 50));
			cmd.Parameters["@cdep"].Value = Textbox_department.Text;
			cmd.Parameters.Add(new SqlParameter("@ccol", SqlDbType.VarChar, 50));
            // The college's display text, not its Value, is what gets stored.
            cmd.Parameters["@ccol"].Value = Dropdownlist_college.SelectedItem.Text;
			cmd.Parameters.Add(new SqlParameter("@cname", SqlDbType.VarChar, 50));
			cmd.Parameters["@cname"].Value = Textbox_classname.Text;
			cmd.Connection.Open();
			try
			{
				cmd.ExecuteNonQuery();
				Label_note2.Text = "添加成功!";
			}
			catch (SqlException )
			{
				Label_note2.Text = "添加失败!";
				Label_note2.Style["color"]="red";
		
			}
			cmd.Connection.Close();
		}

		private void Datagrid_class_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}

		private void Dropdownlist_college_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}

	
	}
}
