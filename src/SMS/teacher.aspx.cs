/*
 * Lists, searches, pages, edits and deletes teacher records in tabtea, following the same pattern
 * as the student page. Bindgrid loads every teacher unless view state holds a tid from an earlier
 * search, and in that case it repeats the Tid-or-Tname match. The grid handlers set the page index
 * or edit index, run their command on the connection created in Page_Load, and then rebind. The
 * link buttons clear the search or redirect to other pages.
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

    public class teacher : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Button Btn_exit;
        private SqlConnection connections;
        protected System.Web.UI.WebControls.Button Btn_search;
        protected System.Web.UI.WebControls.TextBox Tbx_id;
        protected System.Web.UI.WebControls.TextBox Tbx_name;
        protected System.Web.UI.HtmlControls.HtmlTableCell TD1;
        protected System.Web.UI.WebControls.LinkButton LinkButton1;
        protected System.Web.UI.WebControls.LinkButton Linkbutton2;
        protected System.Web.UI.WebControls.Button Button_back;
        protected System.Web.UI.WebControls.Label Lbl_note;
        protected System.Web.UI.WebControls.DataGrid Datagrid_teacher;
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
            Btn_search.Click += Btn_search_Click;
            Datagrid_teacher.SelectedIndexChanged += Datagrid_teacher_SelectedIndexChanged;
            LinkButton1.Click += LinkButton1_Click;
            Linkbutton2.Click += Linkbutton2_Click;
            Btn_exit.Click += Btn_exit_Click;
            Button_back.Click += Button2_Click;
            Load += Page_Load;
        }
        #endregion

        private void Page_Load(object sender, System.EventArgs e)
        {
            String strcon = ConfigurationSettings.AppSettings["dsn"];
            connections = new SqlConnection(strcon);
            // Only the first request binds here; postback handlers rebind after they change the
            // grid.
            if (!IsPostBack)
            {
                Bindgrid();
            }
        }

        public void DataGrid_Page(Object sender, DataGridPageChangedEventArgs e)
        {
            // The page index is set first because Bindgrid renders whichever page CurrentPageIndex
            // names.
            Datagrid_teacher.CurrentPageIndex = e.NewPageIndex;
            Bindgrid();
        }

        public void DataGrid_edit(Object sender, DataGridCommandEventArgs e)
        {
            // ItemIndex counts rows on the current page, which is the same index that update and
            // delete use into DataKeys.
            Datagrid_teacher.EditItemIndex = e.Item.ItemIndex;
            Bindgrid();
        }

        public void DataGrid_cancel(Object sender, DataGridCommandEventArgs e)
        {
            Datagrid_teacher.EditItemIndex = -1;
            Bindgrid();
        }

        public void DataGrid_delete(Object sender, DataGridCommandEventArgs e)
        {
            int mypage = Datagrid_teacher.CurrentPageIndex;
            string tmpsql = "delete from tabtea where Tid=@tid";
            SqlCommand tmpcommand = new SqlCommand(tmpsql, connections);

            tmpcommand.Parameters.Add(new SqlParameter("@tid", System.Data.SqlDbType.NVarChar, 50));
            tmpcommand.Parameters["@tid"].Value = Datagrid_teacher.DataKeys[e.Item.ItemIndex];
            tmpcommand.Connection.Open();

            try
            {
                // If the only row on the last page is removed, the index moves back one page, or
                // to 0 when there is only one page. For example, PageCount 2, page index 1 and one
                // row gives mypage 0.
                if ((Datagrid_teacher.PageCount - Datagrid_teacher.CurrentPageIndex == 1) && (Datagrid_teacher.Items.Count == 1))
                    if (Datagrid_teacher.PageCount > 1)
                        mypage--;
                    else
                        mypage = 0;
                Datagrid_teacher.CurrentPageIndex = mypage;
                // Only the tabtea row is deleted; no other table is touched here.
                tmpcommand.ExecuteNonQuery();
                Lbl_note.Text = "删除成功";
            }
            catch (SqlException)
            {
                Lbl_note.Text = "删除失败";
                Lbl_note.Style["color"] = "red";
            }
            tmpcommand.Connection.Close();
            Bindgrid();
        }

        public void DataGrid_update(Object sender, DataGridCommandEventArgs e)
        {
            string tmpsql = "update tabtea set Tname=@tname,Tcol=@tcol where Tid=@tid";
            SqlCommand tmpcommand = new SqlCommand(tmpsql, connections);
            tmpcommand.Parameters.Add(new SqlParameter("@tname", System.Data.SqlDbType.NVarChar, 50));
            tmpcommand.Parameters.Add(new SqlParameter("@tcol", System.Data.SqlDbType.NVarChar, 50));
            tmpcommand.Parameters.Add(new SqlParameter("@tid", System.Data.SqlDbType.NVarChar, 50));
            // In edit mode cell 1 holds the Tname text box and cell 2 holds the Tcol text box; the
            // Tid comes from DataKeys, so it cannot be edited.
            string tmptitle = ((TextBox)e.Item.Cells[1].Controls[0]).Text;
            tmpcommand.Parameters["@tname"].Value = tmptitle;
            tmptitle = ((TextBox)e.Item.Cells[2].Controls[0]).Text;
            tmpcommand.Parameters["@tcol"].Value = tmptitle;
            tmpcommand.Parameters["@tid"].Value = Datagrid_teacher.DataKeys[e.Item.ItemIndex];
            tmpcommand.Connection.Open();
            try
            {
                tmpcommand.ExecuteNonQuery();
                Lbl_note.Text = "编辑成功";
                Lbl_note.Style["color"] = "red";
                // Edit mode ends only when the update succeeds; after a SqlException the row stays
                // editable.
                Datagrid_teacher.EditItemIndex = -1;
            }
            catch (SqlException)
            {
                Lbl_note.Text = "编辑失败";
                Lbl_note.Style["color"] = "red";
            }
            tmpcommand.Connection.Close();
            Bindgrid();
        }

        public void Bindgrid()
        {
            strsql = "select * from tabtea";
            SqlDataAdapter mycommand = new SqlDataAdapter(strsql, connections);
            if (ViewState["tid"] != null) // a search's rows stay the grid's rows for paging and editing
            {
                // The appended filter is the same Tid-or-Tname match that Btn_search_Click uses,
                // with the values saved in view state.
                mycommand.SelectCommand.CommandText += "  where Tid=@tid or Tname=@tname";
                mycommand.SelectCommand.Parameters.AddWithValue("@tid", ViewState["tid"]);
                mycommand.SelectCommand.Parameters.AddWithValue("@tname", ViewState["tname"]);
            }
            DataSet mydataset = new DataSet();
            mycommand.Fill(mydataset);
            Datagrid_teacher.DataSource = mydataset;
            Datagrid_teacher.DataBind();
        }

        private void Btn_search_Click(object sender, EventArgs e)
        {
            Datagrid_teacher.CurrentPageIndex = 0;
            strsql = "select * from tabtea  where Tid=@tid or Tname=@tname";
            SqlDataAdapter mycommand = new SqlDataAdapter(strsql, connections);
            mycommand.SelectCommand.Parameters.Add(new SqlParameter("@tid", System.Data.SqlDbType.NVarChar, 50));
            mycommand.SelectCommand.Parameters["@tid"].Value = Tbx_id.Text;
            mycommand.SelectCommand.Parameters.Add(new SqlParameter("@tname", System.Data.SqlDbType.NVarChar, 50));
            mycommand.SelectCommand.Parameters["@tname"].Value = Tbx_name.Text;
            DataSet mydataset = new DataSet();
            mycommand.Fill(mydataset);
            Datagrid_teacher.DataSource = mydataset;
            Datagrid_teacher.DataBind();
            // Stored after binding so that paging and editing repeat this search; an empty id box
            // still stores an empty string, which keeps the filter active.
            ViewState["tid"] = Tbx_id.Text;
            ViewState["tname"] = Tbx_name.Text;
        }

        private void Btn_exit_Click(object sender, EventArgs e)
        {

            Response.Redirect("first.aspx");
        }

        private void Datagrid_teacher_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void LinkButton1_Click(object sender, EventArgs e)
        {
            // Clearing only tid is enough, because Bindgrid checks that key alone.
            ViewState.Remove("tid");
            Bindgrid();
        }



        private void Linkbutton2_Click(object sender, EventArgs e)
        {
            Response.Redirect("adtch.aspx");
        }

        private void Button2_Click(object sender, EventArgs e)
        {
            Response.Redirect("manage.aspx");
        }
    }
}
