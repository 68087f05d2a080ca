/*
 * Changes the signed-in user's password in the users table. Button_ok_Click runs one UPDATE that
 * must match both the session's user id and the typed old password, so a wrong old password
 * changes no row. The result is judged by the affected row count, and the other buttons only
 * redirect.
 */
namespace sms
{
    using System;
    using System.Configuration;
    using System.Data;
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class updatepwd : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.CompareValidator Cv_pwd;
        protected System.Web.UI.WebControls.TextBox Textbox_oldpwd;
        protected System.Web.UI.WebControls.LinkButton LinkButton4;
        protected System.Web.UI.WebControls.LinkButton LinkButton1;
        protected System.Web.UI.WebControls.LinkButton LinkButton3;
        protected System.Web.UI.WebControls.TextBox Textbox_newpwd;
        protected System.Web.UI.WebControls.Button Button_ok;
        protected System.Web.UI.WebControls.Label Lable_note;
        protected System.Web.UI.WebControls.Button Button_back;
        protected System.Web.UI.WebControls.TextBox Textbox_newpwd2;
        protected System.Web.UI.WebControls.LinkButton LinkButton2;

        #region Web 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        protected override void OnInit(EventArgs e)
        {

            InitializeComponent();
            base.OnInit(e);
        }
        
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            LinkButton2.Click += LinkButton2_Click;
            LinkButton3.Click += LinkButton3_Click;
            LinkButton1.Click += LinkButton1_Click;
            LinkButton4.Click += LinkButton4_Click;
            Button_ok.Click += Button_ok_Click;
            Button_back.Click += Button_back_Click;
            Load += Page_Load;
        }
        #endregion

        private void Page_Load(object sender, System.EventArgs e)
        {

        }

        private void Button_ok_Click(object sender, EventArgs e)
        {
            // Returns without updating when a validator on the page, such as Cv_pwd, has failed.
            if (!Page.IsValid)
                return;
            string strcon = ConfigurationSettings.AppSettings["dsn"];
            SqlConnection connections = new SqlConnection(strcon);
            connections.Open();
            // The old password is checked in the WHERE clause rather than with a separate read, so
            // checking and updating happen in one statement.
            string strsql = "update users set User_password=@pwd where User_id=@id and User_password=@old";
            SqlCommand cmd = new SqlCommand(strsql, connections);
            cmd.Parameters.Add(new SqlParameter("@pwd", System.Data.SqlDbType.NVarChar, 50));
            cmd.Parameters["@pwd"].Value = Textbox_newpwd.Text;
            cmd.Parameters.Add(new SqlParameter("@id", System.Data.SqlDbType.NVarChar, 50));
            cmd.Parameters["@id"].Value = Session["user_id"].ToString();
            cmd.Parameters.Add(new SqlParameter("@old", System.Data.SqlDbType.NVarChar, 50));
            cmd.Parameters["@old"].Value = Textbox_oldpwd.Text;
            try
            {
                // ExecuteNonQuery returns the number of affected rows. More than 0 means the id
                // and old password matched. 0 means they did not, and it shows the same failure
                // message as a SqlException.
                Lable_note.Text = cmd.ExecuteNonQuery() > 0 ? "修改成功！" : "修改失败！";
            }
            catch (SqlException) { Lable_note.Text = "修改失败！"; }
            // The connection belongs to this handler only and is closed after either outcome.
            connections.Close();
        }

        private void Button_back_Click(object sender, EventArgs e)
        {
            Response.Redirect("first.aspx");
        }

        private void LinkButton2_Click(object sender, EventArgs e)
        {
            Response.Redirect("studentgrade.aspx");
        }

        private void LinkButton3_Click(object sender, EventArgs e)
        {
            Response.Redirect("stuchoosecourse.aspx");
        }

        private void LinkButton1_Click(object sender, EventArgs e)
        {
            Response.Redirect("studentdetail.aspx");
        }

        private void LinkButton4_Click(object sender, EventArgs e)
        {
            Response.Redirect("studentcourse.aspx");
        }
    }
}
