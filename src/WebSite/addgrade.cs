/*
 * Records a score on a student's existing enrolment row in tabstu_cour. When the student id text
 * changes between posts, Textbox_studentid_TextChanged lists that student's courses in the
 * drop-down. Cv_id_ServerValidate then requires the id to exist in tabstu, and Button_ok_Click
 * writes the score for the chosen course and term. The validator replaces the connections field
 * with a fresh connection that it opens and closes, and the click opens that one again for the
 * update.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace sms
{
	/// <summary>
	/// addgrade 的摘要说明。
	/// </summary>
	public class addgrade : System.Web.UI.Page
	{

		protected System.Web.UI.WebControls.CustomValidator Cv_id;
		protected System.Web.UI.WebControls.TextBox Textbox_studentid;
		protected System.Web.UI.WebControls.DropDownList Dropdownlist_course;
		protected System.Web.UI.WebControls.TextBox Textbox_term;
		protected System.Web.UI.WebControls.TextBox Textbox_grade;
		protected System.Web.UI.WebControls.Button Button_ok;
		protected System.Web.UI.WebControls.Button Button_back;
		protected System.Web.UI.WebControls.Label Lable_note;
		private SqlConnection connections;
		private void Page_Load(object sender, System.EventArgs e)
		{
			string connectionString=System.Configuration.ConfigurationSettings.AppSettings["dsn"];//获取连接字符串
			// Created but not opened; each handler that uses the field opens it itself.
			connections=new SqlConnection(connectionString);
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
			this.Textbox_studentid.TextChanged += new System.EventHandler(this.Textbox_studentid_TextChanged);
			this.Cv_id.ServerValidate += new System.Web.UI.WebControls.ServerValidateEventHandler(this.Cv_id_ServerValidate);
			this.Dropdownlist_course.SelectedIndexChanged += new System.EventHandler(this.Dropdownlist_course_SelectedIndexChanged);
			this.Button_ok.Click += new System.EventHandler(this.Button_ok_Click);
			this.Button_back.Click += new System.EventHandler(this.Button_back_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Button_ok_Click(object sender, System.EventArgs e)//添加成绩
		{
			if (!Page.IsValid)
				return;
			// Matches student, course and term together; if no row matches, ExecuteNonQuery
			// affects zero rows, raises nothing, and the page still redirects.
			string str="update tabstu_cour set Score=@Score where Sid=@Sid and  Crid=@Crid and Cryear=@Cryear";
			SqlCommand thecomand=new SqlCommand(str,connections);
			thecomand.Parameters.Add(new SqlParameter("@Sid",SqlDbType.VarChar,50));
			thecomand.Parameters["@Sid"].Value=Textbox_studentid.Text;
			thecomand.Parameters.Add(new SqlParameter("@Crid",SqlDbType.VarChar,50));
			thecomand.Parameters["@Crid"].Value=Dropdownlist_course.SelectedItem.Value;
			thecomand.Parameters.Add(new SqlParameter("@Cryear",SqlDbType.Char,10));
			thecomand.Parameters["@Cryear"].Value=Textbox_term.Text;
			thecomand.Parameters.Add(new SqlParameter("@Score",SqlDbType.Int,4));
			// The score is passed as text and converted to int only when the update executes.
			thecomand.Parameters["@Score"].Value=Textbox_grade.Text;
			thecomand.Connection.Open();
			try
			{
				thecomand.ExecuteNonQuery();
				thecomand.Connection.Close();	// the redirect ends the page here
				Response.Redirect("managegrade.aspx");
			}
			catch(SqlException)
			{
				// Shown only when the update raised a SqlException; the connection is still closed
				// below.
				Lable_note.Text="添加失败,请重试!";
				Lable_note.Style["color"]="red";
			}
			thecomand.Connection.Close();
		}

		private void Textbox_studentid_TextChanged(object sender, System.EventArgs e)
		{
			string connectionString=System.Configuration.ConfigurationSettings.AppSettings["dsn"];//获取连接字符串
			// A local connection that shadows the field, so this handler leaves connections
			// untouched.
			SqlConnection connections=new SqlConnection(connectionString);
			connections.Open();
			// Joins enrolments to tabcour for the course names, giving one list item per enrolment
			// row; a student enrolled in the same course for two terms gets it listed twice.
			string str="select tabcour.* from tabstu_cour,tabcour where tabstu_cour.Sid=@Sid and tabstu_cour.Crid=tabcour.Crid";
			SqlCommand thecommand=new SqlCommand(str,connections);
			thecommand.Parameters.Add("@Sid",SqlDbType.VarChar,50);
			thecommand.Parameters["@Sid"].Value=Textbox_studentid.Text;
			SqlDataReader thereader=thecommand.ExecuteReader();
			while(thereader.Read())
			{
					// Items are appended to whatever the list already holds; nothing here clears
					// it first.
					Dropdownlist_course.Items.Add(new ListItem(thereader["Crname"].ToString(),thereader["Crid"].ToString()));
			}
			connections.Close();
		}

		private void Button_back_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("managegrade.aspx");
		}

		private void Cv_id_ServerValidate(object source, System.Web.UI.WebControls.ServerValidateEventArgs args)
		{
			string connectionString=System.Configuration.ConfigurationSettings.AppSettings["dsn"];//获取连接字符串
			// Replaces the field, so Button_ok_Click later opens this connection rather than the
			// one Page_Load created.
			connections=new SqlConnection(connectionString);
			connections.Open();
			string str="select * from tabstu where Sid=@Sid";
			SqlCommand thescommand=new SqlCommand(str,connections);
			thescommand.Parameters.Add("@Sid",SqlDbType.VarChar,50);
			thescommand.Parameters["@Sid"].Value=Textbox_studentid.Text;
			SqlDataReader thereader=thescommand.ExecuteReader();
			// Valid only when the student id exists in tabstu, the reverse of the duplicate checks
			// on the other add pages.
			if(thereader.Read())
				args.IsValid=true;
			else
				args.IsValid=false;
			connections.Close();
		}

		private void Dropdownlist_course_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}
	}
}
