/*
 * Registers a student in two steps. The first request lists every tabclas row in the class
 * drop-down. On OK, the addstu stored procedure runs, and then insertstudent creates a login in
 * users for the new id. Cv_id_ServerValidate checks the id with the selstu procedure and marks it
 * invalid if a row comes back. The validator swaps in a new connection object, which the insert
 * and insertstudent reuse, opening and closing it themselves. A failed user insert shows its own
 * red note, and the student row already added is not undone.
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
	/// addstudent 的摘要说明。
	/// </summary>
	public class addstudent : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.CustomValidator Cv_id;
		protected System.Web.UI.WebControls.Label Lbl_note;
		protected System.Web.UI.WebControls.Button Button_back;
		protected System.Web.UI.WebControls.TextBox Textbox_id;
		protected System.Web.UI.WebControls.TextBox Textbox_name;
		protected System.Web.UI.WebControls.TextBox Textbox_nation;
		protected System.Web.UI.WebControls.TextBox Textbox_birthday;
		protected System.Web.UI.WebControls.TextBox Textbox_time;
		protected System.Web.UI.WebControls.TextBox Textbox_home;
		protected System.Web.UI.WebControls.TextBox Textbox_else;
		protected System.Web.UI.WebControls.DropDownList Dropdownlist_sex;
		protected System.Web.UI.WebControls.DropDownList Dropdownlist_class;
		protected System.Web.UI.WebControls.Button Button_ok;
		protected System.Web.UI.WebControls.Button Button_reset;
		private SqlConnection connections;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			string connectionString=System.Configuration.ConfigurationSettings.AppSettings["dsn"];//获取连接字符串
			SqlConnection connection=new SqlConnection(connectionString);
			// Only on the first request; on postback the drop-down keeps its items from view
			// state, so filling it again would duplicate them.
			if(!IsPostBack)
			{
				connection.Open();
				string cmdstr="select * from tabclas";
				SqlCommand cmddel=new SqlCommand(cmdstr,connection);
				SqlDataReader dr=cmddel.ExecuteReader();
				while(dr.Read())
				{
					// Shows the class name and posts back the class id.
					Dropdownlist_class.Items.Add(new ListItem(dr["Cname"].ToString(),dr["Cid"].ToString()));
				}
				connection.Close();
			}
			
			// A fresh, unopened connection for the handlers that run later in this request.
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
			this.Cv_id.ServerValidate += new System.Web.UI.WebControls.ServerValidateEventHandler(this.Cv_id_ServerValidate);
			this.Textbox_birthday.TextChanged += new System.EventHandler(this.Textbox_birthday_TextChanged);
			this.Button_ok.Click += new System.EventHandler(this.Button_ok_Click);
			this.Button_reset.Click += new System.EventHandler(this.Button_reset_Click);
			this.Button_back.Click += new System.EventHandler(this.Button_back_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		//添加学生的点击OK事件
		private void Button_ok_Click(object sender, System.EventArgs e)
		{
			//创建insert命令
			SqlCommand insertcommand=new SqlCommand("addstu",connections);
			insertcommand.CommandType=CommandType.StoredProcedure;
		try
		{
			insertcommand.Parameters.Add(new SqlParameter("@sid",SqlDbType.VarChar,50));
			insertcommand.Parameters["@sid"].Value=Textbox_id.Text;
			insertcommand.Parameters.Add(new SqlParameter("@sname",SqlDbType.VarChar,50));
			insertcommand.Parameters["@sname"].Value=Textbox_name.Text;
			insertcommand.Parameters.Add(new SqlParameter("@ssex",SqlDbType.Char,10));
			insertcommand.Parameters["@ssex"].Value=Dropdownlist_sex.SelectedItem.Value;
			insertcommand.Parameters.Add(new SqlParameter("@snati",SqlDbType.Char,10));
			insertcommand.Parameters["@snati"].Value=Textbox_nation.Text;
			insertcommand.Parameters.Add(new SqlParameter("@sbir",SqlDbType.VarChar,50));
			insertcommand.Parameters["@sbir"].Value=Textbox_birthday.Text;
			insertcommand.Parameters.Add(new SqlParameter("@stime",SqlDbType.VarChar,50));
			insertcommand.Parameters["@stime"].Value=Textbox_time.Text;
			insertcommand.Parameters.Add(new SqlParameter("@sclaid",SqlDbType.VarChar,50));
			insertcommand.Parameters["@sclaid"].Value=Dropdownlist_class.SelectedItem.Value;
			insertcommand.Parameters.Add(new SqlParameter("@saddr",SqlDbType.VarChar,50));
			insertcommand.Parameters["@saddr"].Value=Textbox_home.Text;
			insertcommand.Parameters.Add(new SqlParameter("@selse",SqlDbType.VarChar,50));
			insertcommand.Parameters["@selse"].Value=Textbox_else.Text;
			insertcommand.Connection.Open();
			insertcommand.ExecuteNonQuery();
			insertcommand.Connection.Close();//执行语句后即使关闭
			// Called only after addstu has succeeded and the connection is closed, since
			// insertstudent opens the same connection again.
			insertstudent();
		}
			catch
		{
			// The bare catch takes any exception from building the parameters or running addstu.
			Lbl_note.Text="添加学生失败,请重新输入！";
			Lbl_note.Style["color"]="red";
		}
		}
		
		//添加学生，加为用户
		public void insertstudent()
		{
			// The new login uses the student id as both user id and password, with User_power
			// fixed at 0.
			string insertstr="insert into users(User_id,User_password,User_power) values(@User_id,@User_pwd,0)";
			SqlCommand insertcommand=new SqlCommand(insertstr,connections);
			try
			{
				insertcommand.Parameters.Add(new SqlParameter("@User_id",SqlDbType.VarChar,50));
				insertcommand.Parameters["@User_id"].Value=Textbox_id.Text;
				insertcommand.Parameters.Add(new SqlParameter("@User_pwd",SqlDbType.VarChar,50));
				insertcommand.Parameters["@User_pwd"].Value=Textbox_id.Text;
				insertcommand.Connection.Open();
				insertcommand.ExecuteNonQuery();
				Response.Redirect("managestudent.aspx");	
				insertcommand.Connection.Close();
			}
			catch(SqlException)
			{	
				// Reached when the users insert raises a SqlException; the student row added by
				// addstu stays in place.
				Lbl_note.Text="插入用户添加失败，此生不能登陆";
				Lbl_note.Style["color"]="red";
			}
		}

		private void Button_reset_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("adstut.aspx");
		}


		//检测学号是否存在的事件处理程序
		private void Cv_id_ServerValidate(object source, System.Web.UI.WebControls.ServerValidateEventArgs args)
		{
			string connectionString=System.Configuration.ConfigurationSettings.AppSettings["dsn"];//获取连接字符串
			// Replaces the connection Page_Load made; Button_ok_Click and insertstudent use this
			// one afterward.
			connections=new SqlConnection(connectionString);
			connections.Open();
			//建立查找数据库的命令
			SqlCommand findcommand=new SqlCommand("selstu",connections);
			findcommand.CommandType=CommandType.StoredProcedure;
			findcommand.Parameters.Add("@sid",SqlDbType.VarChar,50);
			findcommand.Parameters["@sid"].Value=Textbox_id.Text;//参数获得输入信息
			SqlDataReader findreader=findcommand.ExecuteReader();
			// Any row returned by selstu marks the id as taken.
			if(findreader.Read())//用户存在
				args.IsValid=false;
			else
				args.IsValid=true;
			connections.Close();
		}

		private void Button_back_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("managestudent.aspx");
		
		}

		private void Textbox_birthday_TextChanged(object sender, System.EventArgs e)
		{
		
		}
	}
}
