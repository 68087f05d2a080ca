/*
 * Lists the signed-in student's courses with year, score, credit and kind, and filters them by the
 * year typed in and, optionally, by an exact course name. Page_Load builds the connection and
 * binds the full list on every request, postbacks included. A filter click therefore first rebinds
 * everything, and then Btn_ok_Click replaces those rows with the filtered ones. Each query opens
 * the shared connection, fills a DataSet, binds the grid to its first table and closes the
 * connection. The link buttons redirect to other student pages.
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
	public  class grade_query : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button Btn_ok;
		protected System.Web.UI.WebControls.TextBox Tbx_course;
		protected System.Web.UI.WebControls.Label Lbl_must;
		protected System.Web.UI.WebControls.Label Lbl_sort;
		/// <summary>
		/// Holds the query text that Btn_ok_Click picks for its request.
		/// </summary>
		string strsql;
		protected System.Web.UI.WebControls.TextBox Tbx_term;
		protected System.Web.UI.WebControls.Button Btn_look;
		protected System.Web.UI.WebControls.LinkButton LinkButton2;
		protected System.Web.UI.WebControls.LinkButton LinkButton3;
		protected System.Web.UI.WebControls.LinkButton LinkButton1;
		protected System.Web.UI.WebControls.Button Button_all;
		protected System.Web.UI.WebControls.LinkButton LinkButton4;
		protected System.Web.UI.WebControls.DataGrid Datagrid_grade;
		/// <summary>
		/// Replaced on every Page_Load, and again by Button_all_Click.
		/// </summary>
		SqlConnection connections;
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (Session["user_id"] == null)	// not signed in, or the session ended
				Response.Redirect("Default.aspx");
			string constring=ConfigurationSettings.AppSettings["dsn"];
			connections=new SqlConnection(constring);
			string strsqll;
			strsqll="select tabcour.Crname,tabstu_cour.Crid,Cryear,Score,Crcre,Crkind from tabstu_cour,tabcour where tabstu_cour.Crid=tabcour.Crid and Sid=@sid";
			// Because the connection is opened before Fill, Fill leaves it open, so the Close
			// below is what ends it.
			connections.Open();
			SqlDataAdapter sda=new SqlDataAdapter(strsqll,connections);
			sda.SelectCommand.Parameters.Add(new SqlParameter("@sid",Session["User_id"].ToString()));
			DataSet ds=new DataSet();
			sda.Fill(ds);
			Datagrid_grade.DataSource=ds;
			Datagrid_grade.DataBind();
			connections.Close();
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
			this.Btn_ok.Click += new System.EventHandler(this.Btn_ok_Click);
			this.Datagrid_grade.SelectedIndexChanged += new System.EventHandler(this.Datagrid_grade_SelectedIndexChanged);
			this.Button_all.Click += new System.EventHandler(this.Button_all_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Btn_ok_Click(object sender, System.EventArgs e)
		{
			// Resets paging so the filtered rows show from their first page.
			Datagrid_grade.CurrentPageIndex=0;
			// An empty course box drops the name condition, which leaves only the year and the
			// student's id in the filter.
			if(Tbx_course.Text=="")
			{
				strsql="select tabcour.Crname,tabstu_cour.Crid,Cryear,Score,Crcre,Crkind from tabstu_cour,tabcour where Cryear=@term and tabstu_cour.Crid=tabcour.Crid and Sid=@sid";

			}
			else
			{  
				strsql="select tabcour.Crname,tabstu_cour.Crid,Cryear,Score,Crcre,Crkind from tabstu_cour,tabcour where Cryear=@term and tabcour.Crid=tabstu_cour.Crid and tabcour.Crname=@course and Sid=@sid";
			}
			connections.Open();
			SqlDataAdapter sda=new SqlDataAdapter(strsql,connections);
			// The year box is always part of the condition, even when it is empty.
			sda.SelectCommand.Parameters.Add(new SqlParameter("@term",Tbx_term.Text));
			// @course is added for both query forms; the year-only text never references it, so
			// there it has no effect.
			sda.SelectCommand.Parameters.Add(new SqlParameter("@course",Tbx_course.Text));
			sda.SelectCommand.Parameters.Add(new SqlParameter("@sid",Session["User_id"].ToString()));
			DataSet ds=new DataSet();
			sda.Fill(ds);
			Datagrid_grade.DataSource=ds;
			Datagrid_grade.DataBind();
			connections.Close();
		}

		
		private void Btn_exit_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("first.aspx");
		}
		
		
		/// <summary>
		/// Sends the student to the course-selection page.
		/// </summary>
		private void Btn_see_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("stuchoosecourse.aspx");
		}


		
		private void LinkButton2_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("studentcourse.aspx");
		}

		private void LinkButton1_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("studentdetail.aspx");
		}

		private void LinkButton3_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("stuchoosecourse.aspx");
		}

		private void Dgd_grade_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}
		
		private void Button_all_Click(object sender, System.EventArgs e)
		{
			// Builds a new connection over the one Page_Load made and reruns the same full query,
			// which undoes any year or name filter.
			string constring=ConfigurationSettings.AppSettings["dsn"];
			connections=new SqlConnection(constring);
			string strsqll;
			strsqll="select tabcour.Crname,tabstu_cour.Crid,Cryear,Score,Crcre,Crkind from tabstu_cour,tabcour where tabstu_cour.Crid=tabcour.Crid and Sid=@sid";
			connections.Open();
			SqlDataAdapter sda=new SqlDataAdapter(strsqll,connections);
			sda.SelectCommand.Parameters.Add(new SqlParameter("@sid",Session["User_id"].ToString()));
			DataSet ds=new DataSet();
			sda.Fill(ds);
			Datagrid_grade.DataSource=ds;
			Datagrid_grade.DataBind();
			connections.Close();
		}

		private void LinkButton4_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("stucorrectpwd.aspx");
		}

		private void Datagrid_grade_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}
	}
}
