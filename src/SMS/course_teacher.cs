/*
 * Shows the course named by the Crid query string value, with each teacher assigned to it and that
 * teacher's Tcol and Crelse columns. The query joins tabcour to tabtea through the tabtea_cour
 * link table. Page_Load runs it on every request and binds the repeater straight from the open
 * reader.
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
	public class course_teacher :System.Web.UI.Page
	{    
	  protected System.Web.UI.WebControls.Repeater Rp_course;

	  private void Page_Load(object sender, System.EventArgs e)
		{
		 string connectionstring=ConfigurationSettings.AppSettings["dsn"];
         SqlConnection objConnection = new SqlConnection(connectionstring);
		  string sqlstring="select Crname,Tname,Tcol,Crelse from tabcour,tabtea,tabtea_cour where tabcour.Crid=@Crid and tabtea.Tid=tabtea_cour.Tid and tabtea_cour.Crid=tabcour.Crid";
          SqlCommand objCommand= new SqlCommand(sqlstring,objConnection);
		  objCommand.Parameters.Add(new SqlParameter("@crid",SqlDbType.VarChar,50));
		  objCommand.Parameters["@crid"].Value=Request.QueryString["Crid"];
          
		  objConnection.Open();
          SqlDataReader objDataReader = objCommand.ExecuteReader();
		  // The repeater reads the rows during DataBind, so the connection has to stay open until
		  // DataBind returns and is closed only afterwards.
		  Rp_course.DataSource= objDataReader;
		  Rp_course.DataBind();
		  objConnection.Close();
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
			this.Rp_course.ItemCommand += new System.Web.UI.WebControls.RepeaterCommandEventHandler(this.Rp_course_ItemCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Btn_exit_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("managecourse.aspx");
		}

		private void Rp_course_ItemCommand(object source, System.Web.UI.WebControls.RepeaterCommandEventArgs e)
		{

		}
	}
}
