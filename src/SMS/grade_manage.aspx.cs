/*
 * Searches student course grades by one of several keys, with an optional year, and shows them in
 * a paged, editable grid where a row's score can be changed or the row removed. Page_Load builds
 * the SqlConnection on every request. The search button and the paging, edit, cancel, update and
 * delete handlers all end by calling Datagridbind, which rebuilds the query from the current
 * dropdown and textbox values and refills the grid. The page shown and the row being edited live
 * in the DataGrid's CurrentPageIndex and EditItemIndex, which the handlers set before they rebind.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace sms
{
 public class grade_manage : System.Web.UI.Page
 {

  /// <summary>
  /// Built anew on every request in Page_Load and shared by the query, update and delete commands,
  /// each of which opens and closes it itself.
  /// </summary>
  private SqlConnection connections;
  protected System.Web.UI.WebControls.DropDownList Dropdownlist_way;
  protected System.Web.UI.WebControls.TextBox Textbox_name;
  protected System.Web.UI.WebControls.TextBox Textbox_year0;
  protected System.Web.UI.WebControls.Button Btn_search;
  protected System.Web.UI.WebControls.DataGrid Datagrid_grade;
  protected System.Web.UI.WebControls.Label Label_note;
  protected System.Web.UI.WebControls.LinkButton Link_adgrd;
  protected System.Web.UI.WebControls.LinkButton Link_back;

  /// <summary>
  /// Holds the select text chosen in Datagridbind. It is rebuilt on each call, so its value does
  /// not carry over between requests.
  /// </summary>
  string sqlstring;

  /// <summary>
  /// Only sets up the connection and does not bind the grid, so the grid stays empty until a search
  /// or a grid event calls Datagridbind. Load runs before the postback event handlers, so they can
  /// rely on the field being set.
  /// </summary>
  private void Page_Load(object sender, System.EventArgs e)
  {
   string connectstring;
   connectstring=System.Configuration.ConfigurationSettings.AppSettings["dsn"];
   connections=new SqlConnection(connectstring);



  }

  protected override void OnInit(EventArgs e)
  {
   //
   // CODEGEN: This call is required by the ASP.NET Web Form Designer.
   //
   InitializeComponent();
   base.OnInit(e);
  }

  /// <summary>
  /// Wires the search button, the two links and Load. The grid's public paging and command handlers
  /// are not attached here.
  /// </summary>
  private void InitializeComponent()
  {

   this.Btn_search.Click += new System.EventHandler(this.Btn_search_Click);
   this.Link_adgrd.Click += new System.EventHandler(this.Link_adgrd_Click);
   this.Link_back.Click += new System.EventHandler(this.Link_back_Click);
   this.Load += new System.EventHandler(this.Page_Load);
  }



  private void Link_addgrade_Click(object sender, System.EventArgs e)
  {
   Response.Redirect("adgrd.aspx");
  }



  /// <summary>
  /// A search keeps whatever CurrentPageIndex and EditItemIndex the grid already has.
  /// </summary>
  private void Btn_search_Click(object sender, System.EventArgs e)
  {
   Datagridbind();

  }




  /// <summary>
  /// Stores the new page, then re-runs the search with the textbox values posted on this request.
  /// </summary>
  public  void  DataGrid_Page(object sender,System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
  {
   Datagrid_grade.CurrentPageIndex=e.NewPageIndex;
   Datagridbind();
  }

  /// <summary>
  /// Picks the select by the displayed text of the chosen dropdown item. The four labelled cases
  /// filter on tabstu_cour.Sid, tabcour.Crname, tabstu_cour.Crid and tabtea.Tid, and any other text
  /// falls to default, which filters on tabstu.Sclaid. Every variant joins the same five tables and
  /// returns eight columns in the same order: SCID, Sid, Sname, Sclaid, Crid, Crname, Tname, Score.
  /// The update handler reads cells 1, 4 and 7, the positions of Sid, Crid and Score in that list.
  /// </summary>
  public void Datagridbind()
  {
   switch(Dropdownlist_way.SelectedItem.Text)
   {
    case "学号":

     // An empty year box picks the variant without the Cryear condition, so all years come back.
     // Otherwise tabstu_cour.Cryear must equal the typed text.
     if(this.Textbox_year0.Text=="")
      sqlstring="select tabstu_cour.SCID,tabstu_cour.Sid,tabstu.Sname,tabstu.Sclaid,tabstu_cour.Crid,tabcour.Crname,tabtea.Tname,tabstu_cour.Score from tabcour,tabstu,tabtea,tabstu_cour,tabtea_cour where tabstu_cour.Sid=@name and tabstu_cour.Crid=tabtea_cour.Crid and tabstu_cour.Sid=tabstu.Sid and tabstu_cour.Crid=tabcour.Crid  and tabtea_cour.Tid=tabtea.Tid ";
     else
      sqlstring="select tabstu_cour.SCID,tabstu_cour.Sid,tabstu.Sname,tabstu.Sclaid,tabstu_cour.Crid,tabcour.Crname,tabtea.Tname,tabstu_cour.Score from tabcour,tabstu,tabtea,tabstu_cour,tabtea_cour where tabstu_cour.Sid=@name and tabstu_cour.Cryear=@year and tabstu_cour.Sid=tabstu.Sid and tabstu_cour.Crid=tabcour.Crid and  tabtea_cour.Tid=tabtea.Tid and tabstu_cour.Crid=tabtea_cour.Crid";
     break;
    case "课程名":
     if(this.Textbox_year0.Text=="")
      sqlstring="select tabstu_cour.SCID,tabstu_cour.Sid,tabstu.Sname,tabstu.Sclaid,tabstu_cour.Crid,tabcour.Crname,tabtea.Tname,tabstu_cour.Score from tabcour,tabstu,tabtea,tabstu_cour,tabtea_cour where tabcour.Crname=@name and tabstu_cour.Crid=tabcour.Crid and tabstu_cour.Sid=tabstu.Sid and tabstu_cour.Crid=tabtea_cour.Crid and tabtea_cour.Tid=tabtea.Tid ";
     else
      sqlstring="select tabstu_cour.SCID,tabstu_cour.Sid,tabstu.Sname,tabstu.Sclaid,tabstu_cour.Crid,tabcour.Crname,tabtea.Tname,tabstu_cour.Score from tabcour,tabstu,tabtea,tabstu_cour,tabtea_cour where tabcour.Crname=@name and tabstu_cour.Cryear=@year and tabstu_cour.Crid=tabcour.Crid and tabstu_cour.Sid=tabstu.Sid and tabstu_cour.Crid=tabtea_cour.Crid and tabtea_cour.Tid=tabtea.Tid ";
     break;
    case "课号":

     if(this.Textbox_year0.Text=="")
      sqlstring="select tabstu_cour.SCID,tabstu_cour.Sid,tabstu.Sname,tabstu.Sclaid,tabstu_cour.Crid,tabcour.Crname,tabtea.Tname,tabstu_cour.Score from tabcour,tabstu,tabtea,tabstu_cour,tabtea_cour where tabstu_cour.Crid=@name and tabstu_cour.Crid=tabcour.Crid and tabstu_cour.Sid=tabstu.Sid and tabstu_cour.Crid=tabtea_cour.Crid and tabtea_cour.Tid=tabtea.Tid ";
     else
      sqlstring="select tabstu_cour.SCID,tabstu_cour.Sid,tabstu.Sname,tabstu.Sclaid,tabstu_cour.Crid,tabcour.Crname,tabtea.Tname,tabstu_cour.Score from tabcour,tabstu,tabtea,tabstu_cour,tabtea_cour where tabstu_cour.Crid=@name and tabstu_cour.Cryear=@year and tabstu_cour.Crid=tabcour.Crid and tabstu_cour.Sid=tabstu.Sid and tabstu_cour.Crid=tabtea_cour.Crid and tabtea_cour.Tid=tabtea.Tid ";
     break;
    case "教师号":

     if(this.Textbox_year0.Text=="")
      sqlstring="select tabstu_cour.SCID,tabstu_cour.Sid,tabstu.Sname,tabstu.Sclaid,tabstu_cour.Crid,tabcour.Crname,tabtea.Tname,tabstu_cour.Score from tabcour,tabstu,tabtea,tabstu_cour,tabtea_cour where tabtea.Tid=@name and tabstu_cour.Crid=tabcour.Crid and tabstu_cour.Sid=tabstu.Sid and tabstu_cour.Crid=tabtea_cour.Crid and tabtea_cour.Tid=tabtea.Tid";
     else
      sqlstring="select tabstu_cour.SCID,tabstu_cour.Sid,tabstu.Sname,tabstu.Sclaid,tabstu_cour.Crid,tabcour.Crname,tabtea.Tname,tabstu_cour.Score from tabcour,tabstu,tabtea,tabstu_cour,tabtea_cour where tabtea.Tid=@name and tabstu_cour.Cryear=@year and tabstu_cour.Crid=tabcour.Crid and tabstu_cour.Sid=tabstu.Sid and tabstu_cour.Crid=tabtea_cour.Crid and tabtea_cour.Tid=tabtea.Tid";
     break;


    // Reached for any dropdown text not matched by the cases above.
    default:
     if(this.Textbox_year0.Text=="")
      sqlstring="select tabstu_cour.SCID,tabstu_cour.Sid,tabstu.Sname,tabstu.Sclaid,tabstu_cour.Crid,tabcour.Crname,tabtea.Tname,tabstu_cour.Score from tabcour,tabstu,tabtea,tabstu_cour,tabtea_cour where tabstu.Sclaid=@name and tabstu_cour.Crid=tabcour.Crid and tabstu_cour.Sid=tabstu.Sid and tabstu_cour.Crid=tabtea_cour.Crid and tabtea_cour.Tid=tabtea.Tid";
     else
      sqlstring="select tabstu_cour.SCID,tabstu_cour.Sid,tabstu.Sname,tabstu.Sclaid,tabstu_cour.Crid,tabcour.Crname,tabtea.Tname,tabstu_cour.Score from tabcour,tabstu,tabtea,tabstu_cour,tabtea_cour where tabstu.Sclaid=@name and tabstu_cour.Cryear=@year and tabstu_cour.Crid=tabcour.Crid and tabstu_cour.Sid=tabstu.Sid and tabstu_cour.Crid=tabtea_cour.Crid and tabtea_cour.Tid=tabtea.Tid";
     break;

   }//switch结束

   // Both parameters are added in every case. The year-less queries simply do not refer to @year.
   SqlCommand sqlcom=new SqlCommand(sqlstring,connections);
   sqlcom.Parameters.Add(new SqlParameter("@name",SqlDbType.VarChar));
   sqlcom.Parameters["@name"].Value=Textbox_name.Text;
   sqlcom.Parameters.Add(new SqlParameter("@year",SqlDbType.VarChar));
   sqlcom.Parameters["@year"].Value=this.Textbox_year0.Text;

   connections.Open();

   // The reader only tests whether at least one row matches. Its rows are never read.
   SqlDataReader DataRead=sqlcom.ExecuteReader();
   if(DataRead.Read())
   {
    Datagrid_grade.Visible=true;

    // Closing the connection also ends the open reader, so the command can run again on this
    // connection. Fill uses the reopened connection and leaves it open for the Close after the if.
    connections.Close();
    connections.Open();
    SqlDataAdapter dataadapter=new SqlDataAdapter(sqlcom);
    DataSet ObjDataSet=new DataSet();
    dataadapter.Fill(ObjDataSet);
    Datagrid_grade.DataSource=ObjDataSet;
    Datagrid_grade.DataBind();
   }
   else
   {
    // With no match the grid is hidden rather than rebound, and the note reports that nothing was
    // found.
    Datagrid_grade.Visible=false;
    Label_note.Text="无纪录！";

   }
   connections.Close();



  }






  /// <summary>
  /// Leaves edit mode by clearing EditItemIndex and rebinding. Nothing typed into the row is
  /// written.
  /// </summary>
  public  void  DataGrid_cancel(object sender,DataGridCommandEventArgs e)
  {

   Datagrid_grade.EditItemIndex=-1;

   Datagridbind();
  }

  /// <summary>
  /// The index is relative to the current page. Because the rebind re-runs the search, the row put
  /// into edit mode is whatever row sits at that position in the new result.
  /// </summary>
  public  void  DataGrid_edit(object sender,DataGridCommandEventArgs e)
  {
   Datagrid_grade.EditItemIndex=e.Item.ItemIndex;
   Datagridbind();

  }





  /// <summary>
  /// Writes a new score for one enrollment row. The row is matched on Sid and Crid, read from
  /// displayed cells 1 and 4, and on SCID, taken from the grid's DataKeys at the row's index. On
  /// success the row leaves edit mode; on failure it stays in edit mode with the failure note
  /// shown. The grid is rebound in both cases.
  /// </summary>
  public  void  DataGrid_update(object sender,DataGridCommandEventArgs e)
  {
   string updatesgring;
   updatesgring="update tabstu_cour set Score=@Score where Sid=@Sid and Crid=@Crid and SCID=@SCid";
   SqlCommand updatecomm=new SqlCommand(updatesgring,connections);
   updatecomm.Parameters.Add(new SqlParameter("@Score",SqlDbType.Int,4));
   updatecomm.Parameters.Add(new SqlParameter("@Crid",SqlDbType.VarChar,50));
   updatecomm.Parameters.Add(new SqlParameter("@Sid",SqlDbType.VarChar,50));
   updatecomm.Parameters.Add(new SqlParameter("@SCid",SqlDbType.Char,10));


   // Cell 7 holds a TextBox as its first control only while the row is in edit mode. The score
   // text is passed unchanged to the Int parameter and converted when the command executes, inside
   // the try.
   string txt=((TextBox)e.Item.Cells[7].Controls[0]).Text;
   updatecomm.Parameters["@Score"].Value=txt;
   updatecomm.Parameters["@Sid"].Value=e.Item.Cells[1].Text;
   updatecomm.Parameters["@Crid"].Value=e.Item.Cells[4].Text;
   updatecomm.Parameters["@SCid"].Value=Datagrid_grade.DataKeys[e.Item.ItemIndex];

   // updatecomm.Connection is the shared connections field.
   updatecomm.Connection.Open();
   try
   {
    updatecomm.ExecuteNonQuery();
    Label_note.Text="编辑成功";
    Label_note.Style["color"]="red";
    Datagrid_grade.EditItemIndex=-1;
   }
   catch( System.Exception ) // a score that is no number fails too
   {

    Label_note.Text="编辑失败";
    Label_note.Style["color"]="red";

   }
   updatecomm.Connection.Close();
   Datagridbind();
  }




  /// <summary>
  /// Removes one enrollment row by its SCID key. When the deleted row is the only one on the last
  /// page, it moves back a page so the rebind does not ask for a page that no longer exists.
  /// </summary>
  public  void  DataGrid_delete(object sender,DataGridCommandEventArgs e)
  {
   int pageindex=Datagrid_grade.CurrentPageIndex;


   string delstring;
   delstring="delete from tabstu_cour where SCID=@SCid";


   SqlCommand delcomm=new SqlCommand(delstring,connections);
   delcomm.Parameters.Add(new SqlParameter("@SCid",SqlDbType.Char,10));

   delcomm.Parameters["@SCid"].Value=Datagrid_grade.DataKeys[e.Item.ItemIndex];

   delcomm.Connection.Open();

   try
   {
    // Uses the grid as last rendered, before the delete. With PageCount 3, CurrentPageIndex 2 and
    // one item, 3-2 is 1, so the index drops to 1. With a single page holding one row, it becomes
    // 0. The else pairs with the inner if.
    if( Datagrid_grade.PageCount-Datagrid_grade.CurrentPageIndex==1 && (Datagrid_grade.Items.Count==1))
     if(Datagrid_grade.PageCount>1)   //该页不是唯一的一页且只有一行数据
      pageindex--;
     else         //该页是唯一一页且只有一行数据
      pageindex=0;
    // Set before ExecuteNonQuery, so the new index holds whether or not the delete succeeds.
    Datagrid_grade.CurrentPageIndex=pageindex;

    delcomm.ExecuteNonQuery();
    Label_note.Text="删除成功";
   }
   catch( System.Data.SqlClient.SqlException )
   {
    Label_note.Text="删除失败";
    Label_note.Style["color"]="red";
   }

   delcomm.Connection.Close();

   Datagridbind();
  }



  private void Link_back_Click(object sender, System.EventArgs e)
  {
   Response.Redirect("manage.aspx");
  }

  private void Datagrid_grade_SelectedIndexChanged(object sender, System.EventArgs e)
  {

  }

  /// <summary>
  /// Same target as Link_addgrade_Click. This is the handler wired to Link_adgrd.
  /// </summary>
  private void Link_adgrd_Click(object sender, System.EventArgs e)
  {
   Response.Redirect("adgrd.aspx");
  }
 }
}
