/*
 * Lists, searches, pages, edits and deletes student records in tabstu. Bindgrid is where the grid
 * gets its rows. It loads every student unless a search left an id and name in view state, and in
 * that case it repeats the search, so paging, editing and deleting keep working on the searched
 * rows. Each grid handler first changes the page index or edit index and then calls Bindgrid.
 * Deleting a student also removes the users row with the same id.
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

    public class student : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Label Lbl_note;
        protected System.Web.UI.WebControls.LinkButton Lbtn_student;
        protected System.Web.UI.WebControls.LinkButton Linkbutton_back;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.TextBox TextBox＿studentid;
        protected System.Web.UI.WebControls.TextBox TextBox_studentname;
        protected System.Web.UI.WebControls.Button Button_search;
        protected System.Web.UI.WebControls.Button Button＿showall;
        protected System.Web.UI.WebControls.DataGrid Datagrid_student;
        protected System.Web.UI.WebControls.LinkButton Linkbutton_add;
        /// <summary>
        /// Created from the dsn setting in every Page_Load; update and delete open it through their
        /// commands and close it before rebinding.
        /// </summary>
        private System.Data.SqlClient.SqlConnection connections;
        protected System.Web.UI.WebControls.Label Lable_note;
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
            Linkbutton_back.Click += Linkbutton_back_Click;
            Datagrid_student.SelectedIndexChanged += Datagrid_student_SelectedIndexChanged;
            Button_search.Click += Button_search_Click;
            Linkbutton_add.Click += Linkbutton_add_Click;
            Button＿showall.Click += Button＿showall_Click;
            Load += Page_Load;
        }
        #endregion

        private void Page_Load(object sender, System.EventArgs e)
        {
            String strcon = ConfigurationSettings.AppSettings["dsn"];
            connections = new SqlConnection(strcon);
            // Only the first request loads the grid here; on postbacks the handlers that change
            // the grid bind it themselves.
            if (!IsPostBack)
            {
                Bindgrid();
            }
        }

        private void Btn_all_Click(object sender, EventArgs e)
        {
            Bindgrid();
        }
        /**************************DataGrid的事件响应开始****************************/
        public void DataGrid_Page(Object sender, DataGridPageChangedEventArgs e)
        {
            // The new index must be set before Bindgrid, because DataBind renders the page that
            // CurrentPageIndex names.
            Datagrid_student.CurrentPageIndex = e.NewPageIndex;
            Bindgrid();

        }

        public void DataGrid_cancel(Object sender, DataGridCommandEventArgs e)
        {
            // -1 ends edit mode, so every row renders read-only again.
            Datagrid_student.EditItemIndex = -1;
            Bindgrid();
        }

        public void DataGrid_edit(Object sender, DataGridCommandEventArgs e)
        {
            // ItemIndex is the row's position on the current page, and the same index is used into
            // DataKeys by update and delete.
            Datagrid_student.EditItemIndex = e.Item.ItemIndex;
            Bindgrid();
        }

        public void DataGrid_update(Object sender, DataGridCommandEventArgs e)
        {
            string tmpsql = "update tabstu set Sname=@Sname,Ssex=@Ssex,Snati=@Snati,Sbir=@Sbir,Stime=@Stime,Sclaid=@Sclaid,Saddr=@Saddr,Selse=@Selse where Sid=@Sid";
            SqlCommand tmpcommand = new SqlCommand(tmpsql, connections);
            try
            {
                tmpcommand.Parameters.Add(new SqlParameter("@sname", System.Data.SqlDbType.NVarChar, 50));
                tmpcommand.Parameters.Add(new SqlParameter("@ssex", System.Data.SqlDbType.Char, 10));
                tmpcommand.Parameters.Add(new SqlParameter("@snati", System.Data.SqlDbType.Char, 10));
                tmpcommand.Parameters.Add(new SqlParameter("@sbir", System.Data.SqlDbType.NVarChar, 50));
                tmpcommand.Parameters.Add(new SqlParameter("@stime", System.Data.SqlDbType.NVarChar, 50));
                tmpcommand.Parameters.Add(new SqlParameter("@sclaid", System.Data.SqlDbType.NVarChar, 50));
                tmpcommand.Parameters.Add(new SqlParameter("@saddr", System.Data.SqlDbType.NVarChar, 50));
                tmpcommand.Parameters.Add(new SqlParameter("@selse", System.Data.SqlDbType.NVarChar, 50));
                tmpcommand.Parameters.Add(new SqlParameter("@sid", System.Data.SqlDbType.NVarChar, 50));

                // Cells 1 to 8 are read in order for Sname, Ssex, Snati, Sbir, Stime, Sclaid,
                // Saddr and Selse. Cell 0 is not read. mySid is reused for every field, and each
                // cast expects a TextBox as the cell's first control in edit mode.
                string mySid = ((TextBox)e.Item.Cells[1].Controls[0]).Text;
                tmpcommand.Parameters["@sname"].Value = mySid;

                mySid = ((TextBox)e.Item.Cells[2].Controls[0]).Text;
                tmpcommand.Parameters["@ssex"].Value = mySid;

                mySid = ((TextBox)e.Item.Cells[3].Controls[0]).Text;
                tmpcommand.Parameters["@snati"].Value = mySid;

                mySid = ((TextBox)e.Item.Cells[4].Controls[0]).Text;
                tmpcommand.Parameters["@sbir"].Value = mySid;

                mySid = ((TextBox)e.Item.Cells[5].Controls[0]).Text;
                tmpcommand.Parameters["@stime"].Value = mySid;

                mySid = ((TextBox)e.Item.Cells[6].Controls[0]).Text;
                tmpcommand.Parameters["@sclaid"].Value = mySid;

                mySid = ((TextBox)e.Item.Cells[7].Controls[0]).Text;
                tmpcommand.Parameters["@saddr"].Value = mySid;

                mySid = ((TextBox)e.Item.Cells[8].Controls[0]).Text;
                tmpcommand.Parameters["@selse"].Value = mySid;

                // The key comes from DataKeys and not from a cell, so the student id cannot be
                // changed through the edit row.
                tmpcommand.Parameters["@sid"].Value = Datagrid_student.DataKeys[e.Item.ItemIndex];
                tmpcommand.Connection.Open();
                tmpcommand.ExecuteNonQuery();
                Lable_note.Text = "编辑成功";
                // Edit mode ends only when the update succeeds. Because the bare catch takes any
                // exception, a failed cast and a database error both leave the row editable with
                // the red note.
                Datagrid_student.EditItemIndex = -1;
            }
            catch
            {
                Lable_note.Text = "编辑失败，请检查输入！";
                Lable_note.Style["color"] = "red";
            }

            tmpcommand.Connection.Close();
            Bindgrid();
        }

        public void DataGrid_delete(Object sender, DataGridCommandEventArgs e)
        {
            int mypage = Datagrid_student.CurrentPageIndex;
            string strsql1 = "delete from tabstu where sid=@userid";
            string strsql2 = "delete from users where user_id=@userid";
            SqlCommand tmpCommand1 = new SqlCommand(strsql1, connections);
            SqlCommand tmpCommand2 = new SqlCommand(strsql2, connections);
            tmpCommand1.Parameters.Add(new SqlParameter("@userid", System.Data.SqlDbType.NVarChar, 50));
            tmpCommand1.Parameters["@userid"].Value = Datagrid_student.DataKeys[e.Item.ItemIndex];
            tmpCommand1.Connection.Open();
            tmpCommand2.Parameters.Add(new SqlParameter("@userid", System.Data.SqlDbType.NVarChar, 50));
            tmpCommand2.Parameters["@userid"].Value = Datagrid_student.DataKeys[e.Item.ItemIndex];
            try
            {
                // When this is the last page and the row being deleted is its only row, that page
                // would be empty afterwards, so the index steps back one page, or stays 0 when
                // there is only one page. For example, PageCount 3, CurrentPageIndex 2 and one row
                // gives mypage 1.
                if (Datagrid_student.PageCount - Datagrid_student.CurrentPageIndex == 1 && Datagrid_student.Items.Count == 1)
                    if (Datagrid_student.PageCount > 1)
                        mypage--;
                    else
                        mypage = 0;
                Datagrid_student.CurrentPageIndex = mypage;
                // The tabstu row is deleted before the users row with the same id; if the first
                // delete throws, the second one does not run.
                tmpCommand1.ExecuteNonQuery();

                tmpCommand2.ExecuteNonQuery();
                Lable_note.Text = "删除成功";
            }
            catch (SqlException ex)
            {
                Lable_note.Text = "删除失败";
                Lable_note.Style["color"] = "red";
                // The SqlException text is written directly into the response, in addition to the
                // red note.
                Response.Write(ex.Message);
            }
            tmpCommand1.Connection.Close();
            Bindgrid();
        }


        public void Bindgrid()
        {
            strsql = "select * from tabstu";
            SqlDataAdapter mycommand = new SqlDataAdapter(strsql, connections);
            if (ViewState["sid"] != null) // a search's rows stay the grid's rows for paging and editing
            {
                // Appends the same sid-or-sname match that Button_search_Click uses, taking the
                // values saved in view state; they stay in effect across postbacks until
                // Button＿showall removes them.
                mycommand.SelectCommand.CommandText += " where sid=@sid or sname=@sname";
                mycommand.SelectCommand.Parameters.AddWithValue("@sid", ViewState["sid"]);
                mycommand.SelectCommand.Parameters.AddWithValue("@sname", ViewState["sname"]);
            }
            DataSet mydataset = new DataSet();
            mycommand.Fill(mydataset);
            Datagrid_student.DataSource = mydataset;
            Datagrid_student.DataBind();
        }

        private void Linkbutton_add_Click(object sender, EventArgs e)
        {
            Response.Redirect("adstut.aspx");
        }

        private void Linkbutton_back_Click(object sender, EventArgs e)
        {
            Response.Redirect("manage.aspx");
        }

        private void Button_search_Click(object sender, EventArgs e)
        {
            // Starts at page 0 so that a shorter result is not asked for a page past its end.
            Datagrid_student.CurrentPageIndex = 0;
            string strsql = "select * from tabstu where sid=@sid or sname=@sname";
            SqlDataAdapter mycommand = new SqlDataAdapter(strsql, connections);
            mycommand.SelectCommand.Parameters.Add(new SqlParameter("@sid", System.Data.SqlDbType.NVarChar, 50));
            mycommand.SelectCommand.Parameters["@sid"].Value = TextBox＿studentid.Text;
            mycommand.SelectCommand.Parameters.Add(new SqlParameter("@sname", System.Data.SqlDbType.NVarChar, 50));
            mycommand.SelectCommand.Parameters["@sname"].Value = TextBox_studentname.Text;
            DataSet mydataset = new DataSet();
            mycommand.Fill(mydataset);
            Datagrid_student.DataSource = mydataset;
            Datagrid_student.CurrentPageIndex = 0;
            Datagrid_student.DataBind();
            // Saved after binding so that later Bindgrid calls repeat this search. If both boxes
            // are empty, the empty strings are saved too and still count as a search, so only rows
            // whose sid or sname equals an empty string match.
            ViewState["sid"] = TextBox＿studentid.Text;
            ViewState["sname"] = TextBox_studentname.Text;
        }

        private void Button＿showall_Click(object sender, EventArgs e)
        {
            // Removing only sid is enough, because Bindgrid checks that key alone and then ignores
            // the leftover sname.
            ViewState.Remove("sid");
            Bindgrid();
        }

        private void Datagrid_student_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
    }
}
