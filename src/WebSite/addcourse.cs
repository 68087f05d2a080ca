/*
 * Adds a course record through the addcour stored procedure, after checking that its id is not
 * already in tabcour. Page_Load opens one shared SqlConnection on every request.
 * Cv_id_ServerValidate reads from that connection and then closes it. Button_ok_Click closes and
 * reopens it before the insert, so the click works whether or not the validator ran first, and
 * Page_Unload closes it at the end of each request. A successful insert redirects to
 * managecourse.aspx, while a SqlException leaves the user on the page with a red note and the
 * server's message.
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
	/// addcourse 的摘要说明。
	/// </summary>
	public class addcourse : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList Ddl_kind;
		protected System.Web.UI.WebControls.CustomValidator Cv_id;
		protected System.Web.UI.WebControls.TextBox Textbox_id;
		protected System.Web.UI.WebControls.TextBox Textbox_name;
		protected System.Web.UI.WebControls.TextBox Textbox_period;
		protected System.Web.UI.WebControls.TextBox Textbox_credit;
		protected System.Web.UI.WebControls.TextBox Textbox_else;
		protected System.Web.UI.WebControls.Button Button_ok;
		protected System.Web.UI.WebControls.Button Button_reset;
		protected System.Web.UI.WebControls.Label Lable_note;
		protected System.Web.UI.WebControls.Label Lable_note2;
		/// <summary>
		/// Shared by the validator and the click handler within one request; Page_Load replaces it
		/// with a new opened connection on every request.
		/// </summary>
		private SqlConnection connections;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			string connectionString=System.Configuration.ConfigurationSettings.AppSettings["dsn"];//获取连接字符串
			connections=new SqlConnection(connectionString);
			connections.Open();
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
			this.Button_ok.Click += new System.EventHandler(this.Button_ok_Click);
			this.Button_reset.Click += new System.EventHandler(this.Button_reset_Click);
			this.Load += new System.EventHandler(this.Page_Load);
			this.Unload += new System.EventHandler(this.Page_Unload);

		}
		#endregion

		// the connection Page_Load opened is closed when the page is done
		private void Page_Unload(object sender, System.EventArgs e)
		{
			connections.Close();
		}

		private void Button_ok_Click(object sender, System.EventArgs e)
		{
			// Cv_id's result is read here, so a course id already in tabcour stops the insert
			// before any parameter is built.
			if (!Page.IsValid)
				return;
			SqlCommand thecommand=new SqlCommand("addcour",connections);
			thecommand.CommandType=CommandType.StoredProcedure;
			try
			{
				thecommand.Parameters.Add(new SqlParameter("@Crid",SqlDbType.VarChar,50));
				thecommand.Parameters["@Crid"].Value=Textbox_id.Text;
				thecommand.Parameters.Add(new SqlParameter("@Crname",SqlDbType.VarChar,50));
				thecommand.Parameters["@Crname"].Value=Textbox_name.Text;
				thecommand.Parameters.Add(new SqlParameter("@Crper",SqlDbType.Int,4));
				// Period and credit are typed Int but are given the raw text; SqlClient converts
				// it only when the command executes.
				thecommand.Parameters["@Crper"].Value=Textbox_period.Text;
				thecommand.Parameters.Add(new SqlParameter("@Crcre",SqlDbType.Int,4));
				thecommand.Parameters["@Crcre"].Value=Textbox_credit.Text;
				thecommand.Parameters.Add(new SqlParameter("@Crkind",SqlDbType.VarChar,50));
				thecommand.Parameters["@Crkind"].Value=Ddl_kind.SelectedItem.Value;
				thecommand.Parameters.Add(new SqlParameter("@Crelse",SqlDbType.VarChar,50));
				thecommand.Parameters["@Crelse"].Value=Textbox_else.Text;
				thecommand.Connection.Close();	// open still from Page_Load when the validator did not run
				thecommand.Connection.Open();
				thecommand.ExecuteNonQuery();
				thecommand.Connection.Close();	// the redirect ends the page here
				Response.Redirect("managecourse.aspx");
			}
			catch(SqlException se)
			{
				// Reached only for a SqlException, such as one raised by addcour; the error text
				// is also written straight into the response.
				Lable_note2.Text="添加失败,请检查输入数据！";
				Lable_note2.Style["color"]="red";
				Response.Write(se.Message);
			}
			// Runs only after the catch, because on success the redirect has already left the
			// method.
			thecommand.Connection.Close();
		}

		private void Button_reset_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("adcose.aspx");
		}


		//检测课程号是否存在的事件处理程序
		private void Cv_id_ServerValidate(object source, System.Web.UI.WebControls.ServerValidateEventArgs args)
		{
			//建立查找数据库的命令
			SqlCommand findcommand=new SqlCommand("select * from tabcour where Crid=@Crid",connections);
			findcommand.Parameters.Add("@Crid",SqlDbType.VarChar,50);
			findcommand.Parameters["@Crid"].Value=Textbox_id.Text;//参数获得输入信息
			SqlDataReader findreader=findcommand.ExecuteReader();
			// Any returned row makes the id a duplicate, so an id absent from tabcour, including
			// any id when the table is empty, passes.
			if(findreader.Read())//课程存在
				args.IsValid=false;
			else
				args.IsValid=true;
			// Closes the shared connection that the reader used, which is why the click handler
			// must reopen it before the insert.
			connections.Close();
		}
		
	}
}
