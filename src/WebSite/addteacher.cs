/*
 * Adds a teacher through the addtea stored procedure once Cv_id confirms the id is not yet in
 * tabtea. It uses the same connection sequence as the course page. Page_Load opens the shared
 * connection, the validator reads from it and closes it, the click closes and reopens it, and
 * Page_Unload closes it last. Success redirects to manageteacher.aspx.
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
	/// addteacher 的摘要说明。
	/// </summary>
	public class addteacher : System.Web.UI.Page
	{

		protected System.Web.UI.WebControls.CustomValidator Cv_id;
		protected System.Web.UI.WebControls.RequiredFieldValidator Rfv_id;
		protected System.Web.UI.WebControls.TextBox Textbox_id;
		protected System.Web.UI.WebControls.TextBox Textbox_name;
		protected System.Web.UI.WebControls.DropDownList Dropdownlist_college;
		protected System.Web.UI.WebControls.Button Buttton_add;
		protected System.Web.UI.WebControls.Label Lable_note;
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
			this.Buttton_add.Click += new System.EventHandler(this.Buttton_add_Click);
			this.Load += new System.EventHandler(this.Page_Load);
			this.Unload += new System.EventHandler(this.Page_Unload);

		}
		#endregion

		// the connection Page_Load opened is closed when the page is done
		private void Page_Unload(object sender, System.EventArgs e)
		{
			connections.Close();
		}

		//添加教师
		private void Buttton_add_Click(object sender, System.EventArgs e)
		{
			// Rfv_id and Cv_id both feed Page.IsValid, so an empty id or one already in tabtea
			// stops here.
			if (!Page.IsValid)
				return;
			SqlCommand thecommand=new SqlCommand("addtea",connections);
			thecommand.CommandType=CommandType.StoredProcedure;
			thecommand.Parameters.Add(new SqlParameter("@tid",SqlDbType.VarChar,50));
			thecommand.Parameters["@tid"].Value=Textbox_id.Text;
			thecommand.Parameters.Add(new SqlParameter("@tname",SqlDbType.VarChar,50));
			thecommand.Parameters["@tname"].Value=Textbox_name.Text;
			thecommand.Parameters.Add(new SqlParameter("@tcol",SqlDbType.VarChar,50));
			// The college is sent as the item's display text, not its value.
			thecommand.Parameters["@tcol"].Value=Dropdownlist_college.SelectedItem.Text;
			
			thecommand.Connection.Close();	// open still from Page_Load when the validator did not run
			thecommand.Connection.Open();
			try
			{
				thecommand.ExecuteNonQuery();
				thecommand.Connection.Close();	// the redirect ends the page here
				Response.Redirect("manageteacher.aspx");
				Lable_note.Text="添加成功";
			}
			catch(SqlException)
			{
				// Set only for a SqlException from addtea; the connection is still closed below.
				Lable_note.Text="添加失败";
				Lable_note.Style["color"]="red";
			}
			thecommand.Connection.Close();
		}

		private void Cv_id_ServerValidate(object source, System.Web.UI.WebControls.ServerValidateEventArgs args)
		{
			//建立查找数据库的命令
			SqlCommand findcommand=new SqlCommand("select * from tabtea where Tid=@Tid",connections);
			findcommand.Parameters.Add("@Tid",SqlDbType.VarChar,50);
			findcommand.Parameters["@Tid"].Value=Textbox_id.Text;//参数获得输入信息
			SqlDataReader findreader=findcommand.ExecuteReader();
			// A found row means the id is taken, so validation fails.
			if(findreader.Read())//教师存在
				args.IsValid=false;
			else
				args.IsValid=true;
			connections.Close();
		}
	}
}
