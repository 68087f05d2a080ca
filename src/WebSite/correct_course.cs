/*
 * Edits or removes the teacher assignment for one course, chosen by the Crid query string. On the
 * first request Page_Load fills the teacher list and loads the first tabtea_cour row for that
 * course into the form, preselecting its teacher. If the course has no such row, it writes a
 * notice and ends the response instead. Btn_ok_Click rewrites teacher and term for every row of
 * that course. Btn_delete_Click removes only the row that matches course, teacher and term as they
 * stand in the form.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
namespace sms
{
	/// <summary>
	/// correct_course 的摘要说明。
	/// </summary>
	public class correct_course : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList Ddl_class;
		protected System.Web.UI.WebControls.RequiredFieldValidator Rv_year;
		protected System.Web.UI.WebControls.TextBox Textbox_course;
		protected System.Web.UI.WebControls.DropDownList Dropdownlist_teacher;
		protected System.Web.UI.WebControls.TextBox Textbox_year;
		protected System.Web.UI.WebControls.Button Button_ok;
		protected System.Web.UI.WebControls.Button Button_delete;
		protected System.Web.UI.WebControls.Label Lable_note;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			string connectionString=System.Configuration.ConfigurationSettings.AppSettings["dsn"];//获取连接字符串
			SqlConnection connection=new SqlConnection(connectionString);
			if(!IsPostBack)
			{
				connection.Open();
				string str="select * from tabtea";
				SqlCommand thecommand=new SqlCommand(str,connection);
				SqlDataReader thereader=thecommand.ExecuteReader();
				while(thereader.Read())
				Dropdownlist_teacher.Items.Add(new ListItem(thereader["Tname"].ToString(),thereader["Tid"].ToString()));
				connection.Close();
				connection.Open();
				string books="select * from tabtea_cour where Crid=@Crid";
				SqlCommand bookcommand=new SqlCommand(books,connection);
				bookcommand.Parameters.Add(new SqlParameter("@Crid",SqlDbType.VarChar,50));
				// The page expects a Crid value in the query string; ToString on a missing value
				// throws before any row is read.
				bookcommand.Parameters["@Crid"].Value=Request.QueryString["Crid"].ToString();
				SqlDataReader bookreader=bookcommand.ExecuteReader();
				// Only the first matching row is shown, even when the course has several
				// assignment rows.
				if(bookreader.Read())
				{
					Textbox_course.Text=bookreader["Crid"].ToString();
					// The row's Tid must be one of the teachers just loaded, because FindByValue
					// returns null for an unknown value.
					Dropdownlist_teacher.Items.FindByValue(bookreader["Tid"].ToString()).Selected=true;
					Textbox_year.Text=bookreader["Cryear"].ToString();
				}
			
				else
				{
					Response.Write("此课程未分配教师！请返回");
					// Response.End stops the request here, so the form is never shown for a course
					// with no assignment.
					Response.End();
				}
				connection.Close();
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Button_ok.Click += new System.EventHandler(this.Btn_ok_Click);
			this.Button_delete.Click += new System.EventHandler(this.Btn_delete_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Btn_ok_Click(object sender, System.EventArgs e)
		{
			string connectionString=System.Configuration.ConfigurationSettings.AppSettings["dsn"];//获取连接字符串
			SqlConnection connection=new SqlConnection(connectionString);
			connection.Open();
			// With only Crid in the filter, a course with several assignment rows has all of them
			// set to the same teacher and term.
			string update="update tabtea_cour set Tid=@Tid,Cryear=@Cryear where Crid=@Crid";
			SqlCommand updatecommand=new SqlCommand(update,connection);
			updatecommand.Parameters.Add(new SqlParameter("@Crid",SqlDbType.VarChar,50));
			updatecommand.Parameters.Add(new SqlParameter("@Tid",SqlDbType.VarChar,50));
		
			updatecommand.Parameters.Add(new SqlParameter("@Cryear",SqlDbType.VarChar,50));

			// The course comes from the query string here, but from Textbox_course in the delete
			// handler.
			updatecommand.Parameters["@Crid"].Value=Request.QueryString["Crid"].ToString();
			updatecommand.Parameters["@Tid"].Value=Dropdownlist_teacher.SelectedItem.Value;

			updatecommand.Parameters["@Cryear"].Value=Textbox_year.Text;
		
			try
			{
				updatecommand.ExecuteNonQuery();
				Lable_note.Text="修改成功，请返回！";
			}
			catch
			{
				// The bare catch covers any exception from the update and shows no detail.
				Lable_note.Text="修改有误，请检查输入！";
			}
			connection.Close();
		}

		private void Btn_delete_Click(object sender, System.EventArgs e)
		{
			string connectionString=System.Configuration.ConfigurationSettings.AppSettings["dsn"];//获取连接字符串
			SqlConnection connection=new SqlConnection(connectionString);
			connection.Open();
			// The delete uses the currently selected teacher and the typed term, so if they were
			// changed without saving, no row matches, nothing is deleted, and the success note
			// still appears.
			string delete="delete from tabtea_cour  where Tid=@Tid  and Cryear=@Cryear and Crid=@Crid";
			SqlCommand deletecommand=new SqlCommand(delete,connection);
			deletecommand.Parameters.Add(new SqlParameter("@Crid",SqlDbType.VarChar,50));
			deletecommand.Parameters.Add(new SqlParameter("@Tid",SqlDbType.VarChar,50));
			deletecommand.Parameters.Add(new SqlParameter("@Cryear",SqlDbType.VarChar,50));


			deletecommand.Parameters["@Crid"].Value=Textbox_course.Text;
			deletecommand.Parameters["@Tid"].Value=Dropdownlist_teacher.SelectedItem.Value;
			
			deletecommand.Parameters["@Cryear"].Value=Textbox_year.Text;
		
			try
			{
				deletecommand.ExecuteNonQuery();
				Lable_note.Text="删除成功，请返回！";
				// Both buttons are disabled after a delete because the row the form shows no
				// longer exists.
				Button_ok.Enabled=false;
				Button_delete.Enabled=false;
			}
			catch(SqlException se)
			{
				Lable_note.Text="删除失败,请重试！";
				Response.Write(se.Message);
			}
			connection.Close();
		}
	}
}
