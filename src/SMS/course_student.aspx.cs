/*
 * Shows the signed-in student's enrolled courses in a paged grid, and can fill the same grid from
 * the course table by number or name instead. Page_Load builds a new SqlConnection on every
 * request and keeps it in a field, so the grid handlers that run later in that request reuse it.
 * Bindgrid binds the enrolment join for the session's user, and the search handler binds plain
 * course rows.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
namespace sms
{
	public  class course_student : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox Tbx_name;
		protected System.Web.UI.WebControls.TextBox Tbx_id;
		protected System.Web.UI.WebControls.Button Btn_search;
		protected System.Web.UI.WebControls.Label Lbl_note;
		protected System.Web.UI.WebControls.Button Btn_exit;
		/// <summary>
		/// Replaced by each Page_Load; SqlDataAdapter.Fill opens and closes it itself when it is
		/// closed.
		/// </summary>
		SqlConnection connections;


		private void Page_Load(object sender, System.EventArgs e)
		{
			// Response.Redirect ends the response, so nothing below runs without a user id.
			if (Session["user_id"] == null)	// not signed in, or the session ended
				Response.Redirect("Default.aspx");
			string constring=ConfigurationSettings.AppSettings["dsn"];
			connections=new SqlConnection(constring);
			// Only the first load binds; on postbacks the grid's view state keeps its rows until a
			// handler rebinds them.
			if(!IsPostBack)
				Bindgrid();
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN:This call is required by the ASP.NET Web Form Designer.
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
			this.LinkButton2.Click += new System.EventHandler(this.LinkButton2_Click);
			this.LinkButton3.Click += new System.EventHandler(this.LinkButton3_Click);
			this.LinkButton1.Click += new System.EventHandler(this.LinkButton1_Click);
			this.LinkButton4.Click += new System.EventHandler(this.LinkButton4_Click);
			this.Btn_search.Click += new System.EventHandler(this.Btn_search_Click);
			this.Datagridd_course.SelectedIndexChanged += new System.EventHandler(this.Datagridd_course_SelectedIndexChanged);
			this.Btn_exit.Click += new System.EventHandler(this.Btn_exit_Click);
			this.Button_all.Click += new System.EventHandler(this.Button_all_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		/// <summary>
		/// Query text of the latest search; Bindgrid uses its own local instead.
		/// </summary>
		string strsql;
		protected System.Web.UI.WebControls.LinkButton LinkButton2;
		protected System.Web.UI.WebControls.LinkButton LinkButton3;
		protected System.Web.UI.WebControls.LinkButton LinkButton1;
		protected System.Web.UI.WebControls.Button Button_all;
		protected System.Web.UI.WebControls.LinkButton LinkButton4;
		protected System.Web.UI.WebControls.DataGrid Datagridd_course;
		/// <summary>
		/// Changing pages always rebinds the enrolled-course list, not the last search result.
		/// </summary>
		public void DataGrid_Page(object sender,DataGridPageChangedEventArgs e)
		{
			Datagridd_course.CurrentPageIndex=e.NewPageIndex;
			Bindgrid();
		}
		public void Bindgrid()
		{
			string strsql="select * from tabstu_cour,tabcour where tabstu_cour.Crid=tabcour.Crid and Sid=@sid";
			SqlDataAdapter sda=new SqlDataAdapter(strsql,connections);
			// Session keys ignore case, so "User_id" reads the entry Page_Load checked.
			sda.SelectCommand.Parameters.Add(new SqlParameter("@sid",Session["User_id"].ToString()));
			DataSet ds=new DataSet();
			sda.Fill(ds);
			Datagridd_course.DataSource=ds;
			Datagridd_course.DataBind();
		}
	
		private void Btn_search_Click(object sender, System.EventArgs e)
		{
			// Back to the first page so an index from a longer earlier result cannot exceed the
			// new page count.
			Datagridd_course.CurrentPageIndex=0;
			// A row matches when either box equals its column exactly; an empty box is still
			// compared, as an empty string.
			strsql="select * from tabcour  where Crid=@crid or Crname=@crname";
			SqlDataAdapter sda=new SqlDataAdapter(strsql,connections);
			sda.SelectCommand.Parameters.Add(new SqlParameter("@crid",Tbx_id.Text));
			sda.SelectCommand.Parameters.Add(new SqlParameter("@crname",Tbx_name.Text));
			DataSet ds=new DataSet();
			sda.Fill(ds);
			Datagridd_course.DataSource=ds;
			Datagridd_course.DataBind();
		}

		
		private void Btn_exit_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("first.aspx");
		}

		private void LinkButton2_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("studentgrade.aspx");
		}

		private void LinkButton3_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("stuchoosecourse.aspx");
		}

		private void LinkButton1_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("studentdetail.aspx");
		}

		private void Button_all_Click(object sender, System.EventArgs e)
		{
			// Restores the enrolled-course list after a search.
			Bindgrid();
		}

		private void LinkButton4_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("stucorrectpwd.aspx");
		}

		private void Datagridd_course_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}
	}
}
