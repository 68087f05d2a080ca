/*
 * Lets a signed-in student browse course offerings and enroll in one. On the first request
 * Page_Load fills the course drop-down from tabcour. On every request it binds the grid to all
 * course and teacher pairings, and Button_show_Click then rebinds the grid with filters on term,
 * course name and teacher. An enrollment first passes Cv_course_ServerValidate, which rejects a
 * course the student already has, and then Button_ok_Click inserts the tabstu_cour row. The
 * database handlers open and close the shared connection that Page_Load creates, and the link
 * buttons redirect to other pages.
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
    using System.Web.UI.WebControls.WebParts;

    public class choose_course : System.Web.UI.Page
    {
        /// <summary>
        /// Created again in every Page_Load from the dsn setting, so it is closed between requests;
        /// each handler opens it and closes it around its own command.
        /// </summary>
        private System.Data.SqlClient.SqlConnection connections;
        protected System.Web.UI.WebControls.LinkButton LinkButton_studentcore;
        protected System.Web.UI.WebControls.LinkButton LinkButton_student;
        protected System.Web.UI.WebControls.LinkButton LinkButton_course;
        protected System.Web.UI.HtmlControls.HtmlGenericControl FONT1;
        protected System.Web.UI.WebControls.LinkButton Linkbutton_pwd;
        protected System.Web.UI.WebControls.DropDownList Dropdownlist_course;
        protected System.Web.UI.WebControls.TextBox Textbox_teacher;
        protected System.Web.UI.WebControls.TextBox Textbox_term;
        protected System.Web.UI.WebControls.Button Button_ok;
        protected System.Web.UI.WebControls.Button Button_reset;
        protected System.Web.UI.WebControls.Button Button_show;
        protected System.Web.UI.WebControls.DataGrid Datagrid_show;
        protected System.Web.UI.WebControls.TextBox Textbox_courseid;
        protected System.Web.UI.WebControls.TextBox Textbox_year;
        protected System.Web.UI.WebControls.CustomValidator Cv_course;
        protected System.Web.UI.WebControls.Label Lable_note;
        /// <summary>
        /// Holds the SQL text of whichever handler ran last and is only read inside that handler,
        /// so no query text passes from one request to the next.
        /// </summary>
        private string strsql;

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
            LinkButton_studentcore.Click += LinkButton_studentcore_Click;
            LinkButton_student.Click += LinkButton_student_Click;
            LinkButton_course.Click += LinkButton_course_Click;
            Linkbutton_pwd.Click += Linkbutton_pwd_Click;
            Dropdownlist_course.SelectedIndexChanged += Dropdownlist_course_SelectedIndexChanged;
            Button_show.Click += Button_show_Click;
            Cv_course.ServerValidate += Cv_course_ServerValidate;
            Button_ok.Click += Button_ok_Click;
            Button_reset.Click += Button_reset_Click;
            ID = "choose_course";
            Load += Page_Load;
        }
        #endregion

        private void Page_Load(object sender, System.EventArgs e)
        {
            String strcon = ConfigurationSettings.AppSettings["dsn"];
            connections = new SqlConnection(strcon);

            if (!IsPostBack)//只有当第一次请求页面时才执行
            {
                // A separate connection that lives only for the filling of the list; it is closed
                // again before the shared connection is used.
                SqlConnection ncon = new SqlConnection(strcon);
                ncon.Open();
                String sqlstr = "select * from tabcour";
                SqlCommand cmd = new SqlCommand(sqlstr, ncon);
                SqlDataReader sdr = cmd.ExecuteReader();
                // The blank first item stands for no course, and Button_show_Click checks for its
                // empty text to leave out the course filter.
                Dropdownlist_course.Items.Add(new ListItem("", ""));
                while (sdr.Read())
                    Dropdownlist_course.Items.Add(new ListItem(sdr["Crname"].ToString(),sdr["Crid"].ToString()));
                sdr.Close();
                ncon.Close();
            }

            // Runs on every request, postbacks included, so the grid starts out showing every
            // course with each of its teachers; a Button_show click binds again afterwards because
            // click handlers run after Load.
            string strsql1 = "select tabcour.Crname,tabcour.Crid,tabtea.Tname,tabcour.Crcre,tabcour.Crper from tabcour,tabtea,tabtea_cour where tabtea_cour.Crid=tabcour.Crid and tabtea_cour.Tid=tabtea.Tid";
            SqlDataAdapter mycommand = new SqlDataAdapter(strsql1, connections);
            DataSet mydataset = new DataSet();
            mycommand.Fill(mydataset);
            Datagrid_show.DataSource = mydataset;
            Datagrid_show.DataBind();
       }

        private void LinkButton_studentcore_Click(object sender, EventArgs e)
        {
            Response.Redirect("studentgrade.aspx");
        }

        private void LinkButton_student_Click(object sender, EventArgs e)
        {
            Response.Redirect("studentdetail.aspx");
        }

        private void LinkButton_course_Click(object sender, EventArgs e)
        {
            Response.Redirect("studentcourse.aspx");
        }

        private void Button_ok_Click(object sender, EventArgs e)
        {
            // Returns without inserting when a validator failed, for example when Cv_course found
            // the student already enrolled in this course id.
            if (!Page.IsValid)
                return;
            strsql = "insert into tabstu_cour(Sid,Crid,Cryear) values(@Sid,@Crid,@Cryear)";
            SqlCommand cmd = new SqlCommand(strsql, connections);
            cmd.Parameters.Add(new SqlParameter("@Sid", System.Data.SqlDbType.NVarChar, 50));
            cmd.Parameters.Add(new SqlParameter("@Crid", System.Data.SqlDbType.NVarChar, 50));
            cmd.Parameters.Add(new SqlParameter("@Cryear", System.Data.SqlDbType.NVarChar, 50));
            // The student id comes from the session key User_id, not from the form; the course id
            // and year come from the text boxes and not from the drop-down.
            cmd.Parameters["@Sid"].Value =Session["User_id"].ToString();
            cmd.Parameters["@Crid"].Value = Textbox_courseid.Text; 
            cmd.Parameters["@Cryear"].Value = Textbox_year.Text;
                connections.Open();
            // A SqlException from the insert produces the failure message on Lable_note instead of
            // an error page, and the connection is closed after either outcome.
            try
            {
                cmd.ExecuteNonQuery();
                Lable_note.Text = "选课成功!";
            }
            catch (SqlException)
            {
                Lable_note.Text = "选课失败!";
            }
            connections.Close();
        }

        /// <summary>
        /// Valid only when tabstu_cour has no row for this student and the typed course id. Reading
        /// a single row is enough to decide. The year is not part of the match, so an enrollment in
        /// any year blocks a new one.
        /// </summary>
        private void Cv_course_ServerValidate(Object source, ServerValidateEventArgs args)
        {
            connections.Open();
            strsql = "select * from tabstu_cour where crid=@Crid and sid=@Sid";
            SqlCommand cmd = new SqlCommand(strsql, connections);
            cmd.Parameters.Add(new SqlParameter("@Crid", System.Data.SqlDbType.NVarChar, 50));
            cmd.Parameters["@Crid"].Value = Textbox_courseid.Text;
            cmd.Parameters.Add(new SqlParameter("@Sid", System.Data.SqlDbType.NVarChar, 50));
            cmd.Parameters["@Sid"].Value =Session["User_id"].ToString() ;
            SqlDataReader dr = cmd.ExecuteReader();
            if (dr.Read()) args.IsValid = false;
            else args.IsValid = true;
            connections.Close();
        }

        private void Button_show_Click(object sender, EventArgs e)
        {
            // Picks one of four queries. The term filter always applies, the course-name filter
            // applies only when a non-blank course is selected, and the teacher-name filter
            // applies only when Textbox_teacher is not empty. For example, a blank course with a
            // typed teacher name gives the term plus teacher query.
            if (Dropdownlist_course.SelectedItem.Text == "")
                switch (Textbox_teacher.Text)
                {
                    case "":
                        strsql = "select tabcour.Crname,tabcour.Crid,tabtea.Tname,tabcour.Crcre,tabcour.Crper from tabcour,tabtea,tabtea_cour where tabtea_cour.Cryear=@term" +
                             " and tabtea_cour.Tid=tabtea.Tid and tabtea_cour.Crid=tabcour.Crid";
                        break;
                    default:
                        strsql = "select tabcour.Crname,tabcour.Crid,tabtea.Tname,tabcour.Crcre,tabcour.Crper from tabcour,tabtea,tabtea_cour where tabtea_cour.Cryear=@term" +
                            " and tabtea_cour.Tid=tabtea.Tid and tabtea_cour.Crid=tabcour.Crid and tabtea.Tname=@teacher";
                        break;
                }
            else
                switch (Textbox_teacher.Text)
                {
                    case "":
                        // Courses are matched on Crname, which is the drop-down text, not on the
                        // Crid stored as the item value.
                        strsql = "select tabcour.Crname,tabcour.Crid,tabtea.Tname,tabcour.Crcre,tabcour.Crper from tabcour,tabtea,tabtea_cour where tabtea_cour.Cryear=@term" +
                             " and tabtea_cour.Crid=tabcour.Crid and tabtea_cour.Tid=tabtea.Tid and tabcour.Crname=@crname";
                        break;
                    default:
                        strsql = "select tabcour.Crname,tabcour.Crid,tabtea.Tname,tabcour.Crcre,tabcour.Crper from tabcour,tabtea,tabtea_cour where tabtea_cour.Cryear=@term" +
                         " and tabtea_cour.Crid=tabcour.Crid and tabtea_cour.Tid=tabtea.Tid and tabcour.Crname=@crname" +
                        " and tabtea.Tname=@teacher";
                        break;
                }
            SqlDataAdapter mycommand = new SqlDataAdapter(strsql, connections);
            // All three parameters are added whichever query was chosen; each query refers only to
            // the ones it names.
            mycommand.SelectCommand.Parameters.Add(new SqlParameter("@term", System.Data.SqlDbType.NVarChar, 50));
            mycommand.SelectCommand.Parameters["@term"].Value = Textbox_term.Text;
            mycommand.SelectCommand.Parameters.Add(new SqlParameter("@teacher", System.Data.SqlDbType.NVarChar, 50));
            mycommand.SelectCommand.Parameters["@teacher"].Value = Textbox_teacher.Text;
            mycommand.SelectCommand.Parameters.Add(new SqlParameter("@crname", System.Data.SqlDbType.NVarChar, 50));
            mycommand.SelectCommand.Parameters["@crname"].Value = Dropdownlist_course.SelectedItem.Text;
            DataSet mydataset = new DataSet();
            mycommand.Fill(mydataset);
            Datagrid_show.DataSource = mydataset;
            Datagrid_show.DataBind();
        }

        private void Linkbutton_pwd_Click(object sender, EventArgs e)
        {
            Response.Redirect("stucorrectpwd.aspx");
        }

        private void Button_reset_Click(object sender, EventArgs e)
        {
            Response.Redirect("stuchoosecourse.aspx");
        }

        private void Dropdownlist_course_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void DropDownList_id_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
    }
}
