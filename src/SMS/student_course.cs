/*
 * Shows which students took a chosen course in a chosen year with a chosen teacher, with a head
 * count, and lets a row be removed from tabstu_cour. On the first request Page_Load fills the
 * teacher and course lists from tabtea and tabcour. Every request then sets up an unopened
 * connection that Binddatagrid and DataGrid_delete share, opening and closing it per command. The
 * grid is filled only when the button is pressed or after a delete.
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
	public class student_course :System.Web.UI.Page
	{   
		private SqlConnection connections;
		protected System.Web.UI.WebControls.Label Lbl_note;
		protected System.Web.UI.WebControls.DropDownList Dropdownlist_course;
		protected System.Web.UI.WebControls.DropDownList Dropdownlist_teacher;
		protected System.Web.UI.WebControls.TextBox Textbox_year;
		protected System.Web.UI.WebControls.Label Lable_all;
		protected System.Web.UI.WebControls.Button Button_student;
		protected System.Web.UI.WebControls.Button Button_back;
		protected System.Web.UI.WebControls.DataGrid Datagrid_choose;






		private void Page_Load(object sender, System.EventArgs e)
		{
		 string connectionstring=ConfigurationSettings.AppSettings["dsn"];
         SqlConnection objConnection = new SqlConnection(connectionstring);
	    
			if (!IsPostBack )
			{
				objConnection.Open();
				string sqlstring="select * from tabtea";
				SqlCommand objCommand= new SqlCommand(sqlstring,objConnection);
				SqlDataReader objDataReader = objCommand.ExecuteReader();
				while(objDataReader.Read())
				Dropdownlist_teacher.Items.Add(new ListItem(objDataReader["Tname"].ToString(),objDataReader["Tid"].ToString()));   
				objConnection.Close();
 
				string stringsql="select * from tabcour";
				// Reopening works because the connection was closed on the line before.
				objConnection.Open();
				SqlCommand objCommand2= new SqlCommand(stringsql,objConnection);
				SqlDataReader objDataReader2 = objCommand2.ExecuteReader();
				while(objDataReader2.Read())
				Dropdownlist_course.Items.Add(new ListItem(objDataReader2["Crname"].ToString(),objDataReader2["Crid"].ToString()));   
				objConnection.Close();
			
				
		 
			}

			// Created on every request, postbacks included, but not opened.
			connections=new SqlConnection(connectionstring);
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
			this.Dropdownlist_course.SelectedIndexChanged += new System.EventHandler(this.Dropdownlist_course_SelectedIndexChanged);
			this.Button_student.Click += new System.EventHandler(this.Button_student_Click);
			this.Datagrid_choose.SelectedIndexChanged += new System.EventHandler(this.Datagrid_choose_SelectedIndexChanged);
			this.Button_back.Click += new System.EventHandler(this.Button_back_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Button_student_Click(object sender, System.EventArgs e)
		{
			Binddatagrid();
		}
 
		public void DataGrid_delete(Object sender,DataGridCommandEventArgs e)
		{
			 
			// t starts at the current page and steps back when the removed row is the only one on
			// the last page. With PageCount 2, CurrentPageIndex 1 and one item, it becomes 0.
			int t=Datagrid_choose.CurrentPageIndex;
			string strdelete="delete from tabstu_cour where SCID=@scid";
			SqlCommand cmddelete=new SqlCommand(strdelete,connections);
			cmddelete.Parameters.Add(new SqlParameter("@SCID",SqlDbType.BigInt,8));
            // The key is the row's SCID from DataKeys, sent as a bigint.
            cmddelete.Parameters["@scid"].Value=Datagrid_choose.DataKeys[e.Item.ItemIndex];
			
			cmddelete.Connection.Open();
			try
			{
				if(Datagrid_choose.PageCount-Datagrid_choose.CurrentPageIndex==1&&Datagrid_choose.Items.Count==1)
					if(Datagrid_choose.PageCount>1)
						t--;
					else
						t=0;

				Datagrid_choose.CurrentPageIndex=t;
				cmddelete.ExecuteNonQuery();
				Lbl_note.Text="删除成功";
				Lbl_note.Style["color"]="red";
			}
			catch(SqlException)
			{
				Lbl_note.Text="删除失败";
				Lbl_note.Style["color"]="red";
			}
			cmddelete.Connection.Close();
			Binddatagrid();
		}

		public void Binddatagrid()
		{
			// Each bind starts on the first page.
			Datagrid_choose.CurrentPageIndex=0;
			// Rows must match the chosen course and typed year and have a tabtea_cour row for the
			// same course and year with the chosen teacher. tabstu supplies the name and Sclaid
			// for each scid.
			string strsql="select tabstu_cour.scid,tabstu.Sid,tabstu.Sname,tabstu.Sclaid from tabstu_cour,tabstu,tabtea_cour where tabstu_cour.Crid=@crid and tabstu_cour.Cryear=tabtea_cour.Cryear and tabstu_cour.Cryear=@cryear and tabtea_cour.Tid=@tid and tabstu_cour.Crid=tabtea_cour.Crid and tabstu.Sid=tabstu_cour.Sid";
 
			SqlDataAdapter myadapter=new SqlDataAdapter(strsql,connections);
			myadapter.SelectCommand.Parameters.Add(new SqlParameter("@crid",SqlDbType.VarChar,50));
			myadapter.SelectCommand.Parameters["@crid"].Value=Dropdownlist_course.SelectedItem.Value;
			myadapter.SelectCommand.Parameters.Add(new SqlParameter("@cryear",SqlDbType.VarChar,50));
			myadapter.SelectCommand.Parameters["@cryear"].Value=Textbox_year.Text;
			myadapter.SelectCommand.Parameters.Add(new SqlParameter("@tid",SqlDbType.VarChar,50));
			myadapter.SelectCommand.Parameters["@tid"].Value=Dropdownlist_teacher.SelectedItem.Value;
			DataSet datasets=new DataSet();
			// Fill opens the closed connection for this query and closes it again, so the count
			// below has to open it explicitly.
			myadapter.Fill(datasets);
			Datagrid_choose.DataSource=datasets;
			Datagrid_choose.DataBind();

			// Uses the same joins and filters as the grid query, so the count covers all matching
			// rows, not just those on the shown page.
			string strall="select COUNT(*) from tabstu_cour,tabstu,tabtea_cour where tabstu_cour.Crid=@crid and tabstu_cour.Cryear=tabtea_cour.Cryear and tabstu_cour.Cryear=@cryear and tabtea_cour.Tid=@tid and tabstu_cour.Crid=tabtea_cour.Crid and tabstu.Sid=tabstu_cour.Sid";
			SqlCommand cmdall=new SqlCommand(strall,connections);
			cmdall.Parameters.Add(new SqlParameter("@crid",SqlDbType.VarChar,50));
			cmdall.Parameters["@crid"].Value=Dropdownlist_course.SelectedItem.Value;
			cmdall.Parameters.Add(new SqlParameter("@cryear",SqlDbType.VarChar,50));
			cmdall.Parameters["@cryear"].Value=Textbox_year.Text;
			cmdall.Parameters.Add(new SqlParameter("@tid",SqlDbType.VarChar,50));
			cmdall.Parameters["@tid"].Value=Dropdownlist_teacher.SelectedItem.Value;
			connections.Open();
		    SqlDataReader objDataReader=cmdall.ExecuteReader();
		
			// The first column of the COUNT row is shown as the total.
			if(objDataReader.Read())
				Lable_all.Text="选课总人数为："+ objDataReader[0].ToString();
			else
				Lable_all.Text="无人选此课";
			connections.Close();
		}


		private void Button_back_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("manage.aspx");
		}

		private void Dropdownlist_course_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}

		private void Datagrid_choose_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}
	}
}
