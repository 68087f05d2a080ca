/*
 * Fills a set of labels with the signed-in student's record, looked up by the id held in the
 * session. It also offers link buttons that lead to the student's other pages. Page_Load runs the
 * lookup on every request, including the postback that a link click causes just before its
 * redirect.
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
	public class student_detail : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.LinkButton LinkButton1;
		protected System.Web.UI.WebControls.LinkButton LinkButton2;
		protected System.Web.UI.WebControls.Label Label_id;
		protected System.Web.UI.WebControls.Label Label_name;
		protected System.Web.UI.WebControls.Label Label_sex;
		protected System.Web.UI.WebControls.Label Label_nation;
		protected System.Web.UI.WebControls.Label Label_birthday;
		protected System.Web.UI.WebControls.Label Label_time;
		protected System.Web.UI.WebControls.Label Label_class;
		protected System.Web.UI.WebControls.Label Label_adress;
		protected System.Web.UI.WebControls.Label Label_else;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Redirect ends the response, so the query never runs without a session id.
			if (Session["user_id"] == null)	// not signed in, or the session ended
				Response.Redirect("Default.aspx");
			string constring=ConfigurationSettings.AppSettings["dsn"];
			SqlConnection con=new SqlConnection(constring);
			string strsql="select * from tabstu where sid=@id";
			SqlCommand cmd=new SqlCommand(strsql,con);   //传数据
			// The parameter is typed VarChar with size 50, so a longer id is cut to that size when
			// sent.
			cmd.Parameters.Add(new SqlParameter("@id",SqlDbType.VarChar,50)); //定义占位符
			cmd.Parameters["@id"].Value=Session["user_id"].ToString(); //给值
			con.Open();
			SqlDataReader dread=cmd.ExecuteReader();  //查看
			// Only the first row is read; with no matching row, every label keeps its markup text.
			if(dread.Read())
			{
				Label_id.Text=dread["sid"].ToString();
				Label_name.Text=dread["sname"].ToString();
				Label_sex.Text=dread["ssex"].ToString();
				Label_nation.Text=dread["snati"].ToString();
				// Values are shown through ToString, so a date appears in the server culture's
				// default format and a database null appears as an empty string.
				Label_birthday.Text=dread["sbir"].ToString();
				Label_time.Text=dread["stime"].ToString();
				Label_class.Text=dread["sclaid"].ToString();
				Label_adress.Text=dread["saddr"].ToString();
				Label_else.Text=dread["selse"].ToString();			
			}
			// Closed only after every field has been copied, since the reader needs the connection
			// open.
			con.Close();		
			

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
			this.LinkButton1.Click += new System.EventHandler(this.LinkButton1_Click);
			this.LinkButton2.Click += new System.EventHandler(this.LinkButton2_Click);
			this.LinkButton3.Click += new System.EventHandler(this.LinkButton3_Click);
			this.Linkbutton5.Click += new System.EventHandler(this.Linkbutton5_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void LinkButton1_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("studentgrade.aspx");
		}

		private void LinkButton2_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("studentcourse.aspx");
		}

		private void LinkButton3_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("stuchoosecourse.aspx");
		}

		private void Linkbutton5_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("stucorrectpwd.aspx");
		}
		/// <summary>
		/// Link buttons wired in InitializeComponent; their handlers open the password and
		/// course-selection pages.
		/// </summary>
		protected System.Web.UI.WebControls.LinkButton Linkbutton5;
		protected System.Web.UI.WebControls.LinkButton LinkButton3;


	}
}
