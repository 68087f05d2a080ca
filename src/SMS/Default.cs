/*
 * Logs a user in. The button handler looks up the users table for a row matching the typed id and
 * password. On a match it stores the user's id and power level in session state and sends the user
 * to one of two pages by that level. On no match it shows a red failure note and stays on the
 * page.
 */
using System;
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
	public class _default :System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.RadioButtonList RadioButtonList1;
		protected System.Web.UI.WebControls.Button Button_enter;
		protected System.Web.UI.WebControls.TextBox Textbox_userid;
		protected System.Web.UI.WebControls.TextBox Textbox_userpwd;
		protected System.Web.UI.WebControls.Label Lable_note;
        
		private void Page_Load(object sender, System.EventArgs e)
		{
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.RadioButtonList1.SelectedIndexChanged += new System.EventHandler(this.RadioButtonList1_SelectedIndexChanged);
			this.Button_enter.Click += new System.EventHandler(this.Button_enter_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Button_enter_Click(object sender, System.EventArgs e)
		{
			string connectionstring=ConfigurationSettings.AppSettings["dsn"];
			SqlConnection objConnection = new SqlConnection(connectionstring);
            objConnection.Open();
			// Both inputs go in as VarChar(50) parameters, so their text is never spliced into the
			// SQL.
			string sqlstring="select * from users where User_id=@userid and User_password=@userpwd";
		    SqlCommand objCommand= new SqlCommand(sqlstring,objConnection); 
			objCommand.Parameters.Add(new SqlParameter("@userid",SqlDbType.VarChar,50));
			objCommand.Parameters["@userid"].Value=Textbox_userid.Text;
			objCommand.Parameters.Add(new SqlParameter("@userpwd",SqlDbType.VarChar,50));
			objCommand.Parameters["@userpwd"].Value=Textbox_userpwd.Text;
            SqlDataReader objDataReader=objCommand.ExecuteReader();
			// Only the first matching row is read; any matching row at all counts as a successful
			// login.
			if (objDataReader.Read()) 
			{
			     
				    Session["User_id"]=objDataReader["User_id"];
				    Session["user_power"]=objDataReader["User_power"];
				    // Closed before Response.Redirect, which ends the response by throwing, so no
				    // statement after the redirect would run.
				    objConnection.Close();
				    // The unboxing cast needs User_power to arrive as an int; 0 goes to
				    // studentdetail.aspx and any other value to manage.aspx.
				    if( (int)Session["User_power"]==0)
						Response.Redirect("studentdetail.aspx");
					else
						Response.Redirect("manage.aspx");
			}
			else
				{Lable_note.Text="登陆失败！";
				objConnection.Close();
				Lable_note.Style["color"]="red";
				}
		
 
		}

		private void RadioButtonList1_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}
	}
}
