/*
 * Lists the rows of tabcour in a paged, editable grid, with a search by Crid or Crname, a button
 * back to the full list, and in-row update and delete. GridBinding is the one place that refills
 * the grid from the database, and the grid handlers and the show-all button all end in it. A
 * search stores its two terms in ViewState, and GridBinding reapplies them while the crid key is
 * present. That way paging, editing and deleting after a search keep working on the searched rows.
 * Page_Load builds the connection on each request, and each command opens and closes it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
namespace sms
{
 public class manage_course : System.Web.UI.Page
 {

  /// <summary>
  /// Created per request in Page_Load, which runs before the postback handlers that use it.
  /// </summary>
  private SqlConnection connections;
  protected System.Web.UI.WebControls.TextBox Textbox_name;
  protected System.Web.UI.WebControls.TextBox Textbox_id;
  protected System.Web.UI.WebControls.Button Button_search;
  protected System.Web.UI.WebControls.Button Button_addcourse;
  protected System.Web.UI.WebControls.Button Button_assigncousr;
  protected System.Web.UI.WebControls.Button Button_back;
  protected System.Web.UI.WebControls.Button Button_exit;
  protected System.Web.UI.WebControls.DataGrid Datagrid_course;
  protected System.Web.UI.WebControls.Label Lable_note;
  protected System.Web.UI.WebControls.Button Button_showall;

  string sqlstrings;

  private void Page_Load( object sender, System.EventArgs e )
  {

   string connenctstr;
   connenctstr = System.Configuration.ConfigurationSettings.AppSettings["dsn"];
   connections=new SqlConnection(connenctstr);


   // The first request shows the full list, since ViewState holds no search yet. On postbacks, the
   // handler that fires does the binding.
   if (!Page.IsPostBack)
    GridBinding();


  }

  protected override void OnInit(EventArgs e)
  {
   //
   // CODEGEN: This call is required by the ASP.NET Web Form Designer.
   //
   InitializeComponent();
   base.OnInit(e);
  }

  private void InitializeComponent()
  {

   this.Button_search.Click += new System.EventHandler(this.Button_search_Click);
   this.Datagrid_course.SelectedIndexChanged += new System.EventHandler(this.Datagrid_course_SelectedIndexChanged);
   this.Button_showall.Click += new System.EventHandler(this.Button_showall_Click);
   this.Button_addcourse.Click += new System.EventHandler(this.Button_addcourse_Click);
   this.Button_assigncousr.Click += new System.EventHandler(this.Button_assigncousr_Click);
   this.Button_back.Click += new System.EventHandler(this.Button_back_Click);
   this.Button_exit.Click += new System.EventHandler(this.Button_exit_Click);
   this.Load += new System.EventHandler(this.Page_Load);
  }





  public  void  DataGrid_Page(object sender,System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
  {
   Datagrid_course.CurrentPageIndex=e.NewPageIndex;
   GridBinding();

  }


  /// <summary>
  /// The index is relative to the current page. The rebind keeps any stored search, so the same
  /// rows come back.
  /// </summary>
  public  void  DataGrid_edit(object sender,DataGridCommandEventArgs e)
  {
   Datagrid_course.EditItemIndex=e.Item.ItemIndex;
   GridBinding();
  }


  public  void  DataGrid_cancel(object sender,DataGridCommandEventArgs e)
  {
   Datagrid_course.EditItemIndex=-1;
   GridBinding();

  }


  /// <summary>
  /// Deletes a course by the Crid held in DataKeys for the clicked row. When the last page shows a
  /// single row, the index steps back one page, or becomes 0 if that page is the only one. For
  /// example, with PageCount 2, page index 1 and one item, the index becomes 0.
  /// </summary>
  public  void  DataGrid_delete(object sender,System.Web.UI.WebControls.DataGridCommandEventArgs e)
  {

   int pageindex=Datagrid_course.CurrentPageIndex;

   string delstring;
   delstring="delete from tabcour where Crid=@crid";


   SqlCommand delcomm=new SqlCommand(delstring,connections);
   delcomm.Parameters.Add(new SqlParameter("@crid",SqlDbType.VarChar,50));

   delcomm.Parameters["@crid"].Value=Datagrid_course.DataKeys[e.Item.ItemIndex];




   //连接数据库并执行
   delcomm.Connection.Open();

   try
   {
    //如果是最后一页，且该页只有一行数据时，删除该行时转到前一页
    if( Datagrid_course.PageCount-Datagrid_course.CurrentPageIndex==1 && (Datagrid_course.Items.Count==1))
     if(Datagrid_course.PageCount>1)
      pageindex--;
     else
      pageindex=0;
    Datagrid_course.CurrentPageIndex=pageindex;
    // A SqlException leaves the row in place and shows the failure note in red. The page index
    // already set is kept.
    delcomm.ExecuteNonQuery();

    Lable_note.Text="删除成功";
   }
   catch( System.Data.SqlClient.SqlException )
   {
    Lable_note.Text="删除失败";
    Lable_note.Style["color"]="red";
   }
   delcomm.Connection.Close();
   GridBinding();

  }




  /// <summary>
  /// Updates Crname, Crper, Crcre and Crkind from the textboxes in cells 0 to 3 of the row in edit
  /// mode. The row is keyed by its Crid from DataKeys, so Crid itself is not changed by this
  /// statement.
  /// </summary>
  public  void  DataGrid_update(object sender,DataGridCommandEventArgs e)
  {
   string updatesgring;
   updatesgring="update tabcour set Crname=@Crname,Crper=@Crper,Crcre=@Crcre,Crkind=@Crkind where Crid=@Crid";
   SqlCommand updatecomm=new SqlCommand(updatesgring,connections);
   updatecomm.Parameters.Add(new SqlParameter("@Crname",SqlDbType.VarChar,50));
   // Crper and Crcre take the textbox strings into Int parameters. The conversion happens when the
   // command executes, inside the try.
   updatecomm.Parameters.Add(new SqlParameter("@Crper",SqlDbType.Int,4));
   updatecomm.Parameters.Add(new SqlParameter("@Crcre",SqlDbType.Int,4));
   updatecomm.Parameters.Add(new SqlParameter("@Crkind",SqlDbType.VarChar,50));
   updatecomm.Parameters.Add(new SqlParameter("@Crid",SqlDbType.VarChar,50));




   string txt=((TextBox)e.Item.Cells[0].Controls[0]).Text;
   updatecomm.Parameters["@Crname"].Value=txt;


   txt=((TextBox)e.Item.Cells[1].Controls[0]).Text;
   updatecomm.Parameters["@Crper"].Value=txt;

   txt=((TextBox)e.Item.Cells[2].Controls[0]).Text;
   updatecomm.Parameters["@Crcre"].Value=txt;
   txt=((TextBox)e.Item.Cells[3].Controls[0]).Text;
   updatecomm.Parameters["@Crkind"].Value=txt;

   updatecomm.Parameters["@Crid"].Value=Datagrid_course.DataKeys[e.Item.ItemIndex];


   updatecomm.Connection.Open();
   try
   {
    updatecomm.ExecuteNonQuery();
    Lable_note.Text="编辑成功";
    Datagrid_course.EditItemIndex=-1;
   }
   catch( System.Exception ) // a period or credit that is no number fails too
   {

    Lable_note.Text="编辑失败";
    Lable_note.Style["color"]="red";

   }
   updatecomm.Connection.Close();
   GridBinding();


  }

  /// <summary>
  /// Starts from all of tabcour. While ViewState holds a crid, it appends the same OR filter the
  /// search uses, with the stored terms, so a rebind after a search shows only the searched rows.
  /// Both terms are always applied, including one whose box was left empty.
  /// </summary>
  public void GridBinding()
  {

   sqlstrings="select * from tabcour";

   SqlDataAdapter dataadapter=new SqlDataAdapter(sqlstrings,connections);
   if (ViewState["crid"] != null) // a search's rows stay the grid's rows for paging and editing
   {
    dataadapter.SelectCommand.CommandText += "  where Crid=@crid or Crname=@crname";
    // AddWithValue takes the parameter type from the stored strings, while the search binds the
    // same terms as VarChar.
    dataadapter.SelectCommand.Parameters.AddWithValue("@crid", ViewState["crid"]);
    dataadapter.SelectCommand.Parameters.AddWithValue("@crname", ViewState["crname"]);
   }
   DataSet ObjDataSet=new DataSet();
   dataadapter.Fill(ObjDataSet);
   Datagrid_course.DataSource=ObjDataSet;
   Datagrid_course.DataBind();


  }

  private void Button_exit_Click(object sender, System.EventArgs e)
  {
   Response.Redirect("first.aspx");
  }

  /// <summary>
  /// Resets to the first page, since the new result may have fewer pages than the page shown. It
  /// then binds the rows where Crid equals the id box or Crname equals the name box. Only after
  /// that are both terms recorded, so GridBinding repeats the filter on later postbacks.
  /// </summary>
  private void Button_search_Click(object sender, System.EventArgs e)
  {
   Datagrid_course.CurrentPageIndex=0;


   sqlstrings="select * from tabcour  where Crid=@crid or Crname=@crname";
   SqlDataAdapter dataadapter=new SqlDataAdapter(sqlstrings,connections);
   dataadapter.SelectCommand.Parameters.Add(new SqlParameter("@crid",SqlDbType.VarChar));
   dataadapter.SelectCommand.Parameters["@crid"].Value=this.Textbox_id.Text;
   dataadapter.SelectCommand.Parameters.Add(new SqlParameter("@crname",SqlDbType.VarChar));
   dataadapter.SelectCommand.Parameters["@crname"].Value=Textbox_name.Text;
   DataSet ObjDataSet=new DataSet();


   dataadapter.Fill(ObjDataSet);
   Datagrid_course.DataSource=ObjDataSet;
   Datagrid_course.DataBind();
   ViewState["crid"]=Textbox_id.Text;
   ViewState["crname"]=Textbox_name.Text;
  }

  private void Button_addcourse_Click(object sender, System.EventArgs e)
  {
   Response.Redirect("adcose.aspx");
  }

  private void Button_assigncousr_Click(object sender, System.EventArgs e)
  {
   Response.Redirect("asgncose.aspx");
  }

  private void Button_back_Click(object sender, System.EventArgs e)
  {


   Response.Redirect("manage.aspx");
  }

  private void Datagrid_course_SelectedIndexChanged(object sender, System.EventArgs e)
  {

  }

  /// <summary>
  /// Removing only crid is enough, because GridBinding tests that key alone. crname stays in
  /// ViewState until the next search overwrites it.
  /// </summary>
  private void Button_showall_Click(object sender, System.EventArgs e)
  {
   ViewState.Remove("crid");
   GridBinding();
  }
 }
}
