/*
 * Assigns a course to a teacher for a term by inserting a tabtea_cour row with an assignment id
 * the user types. The first request fills the teacher and course drop-downs from tabtea and
 * tabcour, and later posts rely on view state for those items. CustomV_id_ServerValidate asks the
 * seltcid procedure whether the assignment id is already used. Button_ok_Click inserts the row and
 * reports the outcome on the page instead of redirecting. Each handler opens and closes its own
 * local connection, so no connection state is shared between them.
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
	/// assigncourse 的摘要说明。
	/// </summary>
	public class assigncourse : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.RequiredFieldValidator Rv_year;
		protected System.Web.UI.WebControls.DropDownList Dropdownlist_teacher;
		protected System.Web.UI.WebControls.RequiredFieldValidator Rv_teacher;
		protected System.Web.UI.WebControls.RequiredFieldValidator Rv_course;
		protected System.Web.UI.WebControls.DropDownList Dropdownlist_course;
		protected System.Web.UI.WebControls.Button Button_ok;
		protected System.Web.UI.WebControls.Label Lable_note;
		protected System.Web.UI.WebControls.Button Button_back;
		protected System.Web.UI.WebControls.TextBox Textbox_id;
		protected System.Web.UI.WebControls.CustomValidator CustomV_id;
		protected System.Web.UI.WebControls.TextBox Textbox_year;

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
			this.CustomV_id.ServerValidate += new System.Web.UI.WebControls.ServerValidateEventHandler(this.CustomV_id_ServerValidate);
			this.Button_ok.Click += new System.EventHandler(this.Button_ok_Click);
			this.Button_back.Click += new System.EventHandler(this.Button_back_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{

			string connectionString=System.Configuration.ConfigurationSettings.AppSettings["dsn"];//获取连接字符串
			SqlConnection connection=new SqlConnection(connectionString);
			if(!IsPostBack)
			{
				connection.Open();//连接数据库
				string str="select * from tabtea";
				SqlCommand thecommand=new SqlCommand(str,connection);
				SqlDataReader thereader=thecommand.ExecuteReader();
				while(thereader.Read())
				{
					// The display text is the teacher name and the posted value is Tid.
					Dropdownlist_teacher.Items.Add(new ListItem(thereader["Tname"].ToString(),thereader["Tid"].ToString()));
				}
				connection.Close();
				
				// The connection is closed and reopened between the two queries so the course
				// reader does not run while the teacher reader still holds it.
				connection.Open();
				string str2="select * from tabcour";
				SqlCommand thecommand2=new SqlCommand(str2,connection);
				SqlDataReader thereader2=thecommand2.ExecuteReader();
				while(thereader2.Read())
				{
					Dropdownlist_course.Items.Add(new ListItem(thereader2["Crname"].ToString(),thereader2["Crid"].ToString()));
				}
				connection.Close();
			}
		}

		private void Button_ok_Click(object sender, System.EventArgs e)//分配课程ok
		{
			string connectionString=System.Configuration.ConfigurationSettings.AppSettings["dsn"];//获取连接字符串
			SqlConnection connection=new SqlConnection(connectionString);
			connection.Open();

			//插入t_c表
			string insert="insert into tabtea_cour(TCid,Tid,Crid,Cryear) values(@TCid,@Tid,@Crid,@Cryear)";
			SqlCommand thecommand=new SqlCommand(insert,connection);
			thecommand.Parameters.Add(new SqlParameter("@TCid",SqlDbType.Int,4));
			// The id is typed Int but taken from text; conversion happens when the insert
			// executes.
			thecommand.Parameters["@TCid"].Value=Textbox_id.Text;
			thecommand.Parameters.Add(new SqlParameter("@Tid",SqlDbType.VarChar,50));
			thecommand.Parameters["@Tid"].Value=Dropdownlist_teacher.SelectedItem.Value;
			thecommand.Parameters.Add(new SqlParameter("@Crid",SqlDbType.VarChar,50));
			thecommand.Parameters["@Crid"].Value=Dropdownlist_course.SelectedItem.Value;
		
			thecommand.Parameters.Add(new SqlParameter("@Cryear",SqlDbType.VarChar,50));
			thecommand.Parameters["@Cryear"].Value=Textbox_year.Text;
		
			
			try
			{
				// Success stays on this page, and Button_back_Click is the way back to
				// managecourse.aspx.
				thecommand.ExecuteNonQuery();
				Lable_note.Text="添加成功，请返回!";
			}
			catch(SqlException se)
			{
				Lable_note.Text="添加失败,请重试!";
				Lable_note.Style["color"]="red";
				// The server's error text is written straight into the response after the note.
				Response.Write(se.Message);
			}
			connection.Close();
		}

		private void Button_back_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("managecourse.aspx");
		}


		
		//验证teacher course是否被添加的函数
		private void CustomV_id_ServerValidate(object source, System.Web.UI.WebControls.ServerValidateEventArgs args)
		{
			string connectionString=System.Configuration.ConfigurationSettings.AppSettings["dsn"];//获取连接字符串
			SqlConnection connection=new SqlConnection(connectionString);
			connection.Open();//连接数据库
			
			SqlCommand findcommand=new SqlCommand("seltcid",connection);
			findcommand.CommandType=CommandType.StoredProcedure;
			// The parameter name has to match the one the seltcid procedure declares, not the TCid
			// column name.
			findcommand.Parameters.Add("@t_c_id",SqlDbType.Int,4);
			findcommand.Parameters["@t_c_id"].Value=Textbox_id.Text;
			SqlDataReader findreader=findcommand.ExecuteReader();	
			// Any row for this id means the assignment id is already used, so the page is invalid.
			if(findreader.Read())//用户存在
				args.IsValid=false;
			else
				args.IsValid=true;
		
			connection.Close();
		}
	}
}
