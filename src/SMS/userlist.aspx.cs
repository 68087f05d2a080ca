/*
 * Lets an administrator list the users whose user_power is 1, change such a user's password in the
 * grid, and delete one. New users are added through the insert_manager stored procedure with
 * user_power fixed at 1, so each new row appears in the same list. Bindgrid is the only grid fill,
 * and the paging, edit, cancel, update, delete and add handlers each finish by calling it.
 * Page_Load makes the SqlConnection on every request, and each command opens and closes it.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;


/// <summary>
/// 系统管理员 查询和管理（添加，修改和删除）其他管理员的用户信息
/// </summary>
namespace sms
{
 public class userlist : System.Web.UI.Page
 {
  protected System.Web.UI.HtmlControls.HtmlGenericControl FONT1;

  protected System.Web.UI.WebControls.DataGrid Datagrid_userinformation;

  protected System.Web.UI.WebControls.Label Lable_show;
  protected System.Web.UI.WebControls.TextBox TextBox_name;
  protected System.Web.UI.WebControls.TextBox TextBox_password;
  protected System.Web.UI.WebControls.Button Button_add;
  private System.Data.SqlClient.SqlConnection connections;

  private void Page_Load(object sender, System.EventArgs e)
  {
   string connectstring;
   connectstring=System.Configuration.ConfigurationSettings.AppSettings["dsn"];
   connections=new System.Data.SqlClient.SqlConnection(connectstring);
   // Binds only on the first request. On postbacks, the handler that fires does the rebind.
   if (!Page.IsPostBack)
    Bindgrid();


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
   this.Datagrid_userinformation.SelectedIndexChanged += new System.EventHandler(this.Datagrid_userinformation_SelectedIndexChanged);
   this.Button_add.Click += new System.EventHandler(this.Button_add_Click);
   this.Load += new System.EventHandler(this.Page_Load);

  }
  #endregion


  public  void  DataGrid_Page(object sender,DataGridPageChangedEventArgs e)
  {
   Datagrid_userinformation.CurrentPageIndex=e.NewPageIndex;
   Bindgrid();

  }
  public  void  DataGrid_cancel(object sender,DataGridCommandEventArgs e)
  {

   // Leaves edit mode without writing anything, then rebinds.
   Datagrid_userinformation.EditItemIndex=-1;

   Bindgrid();
  }


  public  void  DataGrid_edit(object sender,DataGridCommandEventArgs e)
  {
   Datagrid_userinformation.EditItemIndex=e.Item.ItemIndex;
   Bindgrid();


  }



  /// <summary>
  /// Changes only User_password, taking the new value from the textbox in cell 1 of the row in edit
  /// mode. The row is found by the User_id held in DataKeys rather than in a cell, so the id is not
  /// changed here. Only a SqlException is caught.
  /// </summary>
  public  void  DataGrid_update(object sender,DataGridCommandEventArgs e)
  {
   string updatesgring;
   updatesgring="update users set User_password=@word where User_id=@userid";
   SqlCommand updatecomm=new SqlCommand(updatesgring,connections);
   updatecomm.Parameters.Add(new SqlParameter("@userid",SqlDbType.VarChar,50));
   updatecomm.Parameters.Add(new SqlParameter("@word",SqlDbType.VarChar,50));
   string txt=((TextBox)e.Item.Cells[1].Controls[0]).Text;
   updatecomm.Parameters["@word"].Value=txt;
   updatecomm.Parameters["@userid"].Value=Datagrid_userinformation.DataKeys[e.Item.ItemIndex];


   updatecomm.Connection.Open();
   try
   {
    updatecomm.ExecuteNonQuery();
    Lable_show.Text="编辑成功";
    Datagrid_userinformation.EditItemIndex=-1;
   }
   catch( System.Data.SqlClient.SqlException )
   {

    Lable_show.Text="编辑失败，请检查输入！";
    Lable_show.Style["color"]="red";

   }


   updatecomm.Connection.Close();
   Bindgrid();




  }




  /// <summary>
  /// Deletes by the User_id held in DataKeys. The page adjustment is computed inside the try, from
  /// the grid as rendered before the delete. A single row on the last of several pages steps the
  /// index back one, and a single row on the only page gives index 0.
  /// </summary>
  public  void  DataGrid_delete(object sender,DataGridCommandEventArgs e)
  {
   string sstr="delete from users where User_id=@userid";
   SqlCommand comm=new SqlCommand(sstr,connections);
   comm.Parameters.Add(new SqlParameter("@userid",SqlDbType.VarChar,50));
   comm.Parameters["@userid"].Value=Datagrid_userinformation.DataKeys[e.Item.ItemIndex];



   comm.Connection.Open();
   try
   {
    int pageindex=Datagrid_userinformation.CurrentPageIndex;

    if( Datagrid_userinformation.PageCount-Datagrid_userinformation.CurrentPageIndex==1 && (Datagrid_userinformation.Items.Count==1))
     if(Datagrid_userinformation.PageCount>1)
      pageindex--;
     else
      pageindex=0;

    Datagrid_userinformation.CurrentPageIndex=pageindex;

    comm.ExecuteNonQuery();
    Lable_show.Text="删除成功!";
   }
   catch( System.Data.SqlClient.SqlException )
   {
    Lable_show.Text="删除失败!";
    Lable_show.Style["color"]="red";

   }

   comm.Connection.Close();



   Bindgrid();


  }




  /// <summary>
  /// 查询管理员信息，并显示在DATAGRID中
  /// </summary>
  public void Bindgrid()
  {

   // The user_power=1 condition limits the list to rows like those the add button creates. Users
   // with any other user_power never appear here.
   string rowssql="select users.* from users where user_power=1";


   SqlDataAdapter dataadapter=new SqlDataAdapter(rowssql,connections);
   DataSet ObjDataSet=new DataSet();
   dataadapter.Fill(ObjDataSet);
   Datagrid_userinformation.DataSource=ObjDataSet;
   Datagrid_userinformation.DataBind();






  }

  private void Datagrid_userinformation_SelectedIndexChanged(object sender, System.EventArgs e)
  {

  }

  /// <summary>
  /// 插入一条管理员信息和一条用户信息
  /// </summary>
  private void Button_add_Click(object sender, System.EventArgs e)
  {

   // The procedure receives the name and password boxes as @user_id and @user_password, with
   // @user_power always set to 1.
   SqlCommand cmd =new System.Data.SqlClient.SqlCommand("insert_manager",connections);
   cmd.CommandType=CommandType.StoredProcedure;
   try
   {
    cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@user_id", System.Data.SqlDbType.VarChar ,50  ));
    cmd.Parameters["@user_id"].Value = TextBox_name.Text;

    cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@user_password", System.Data.SqlDbType.VarChar ,50  ));
    cmd.Parameters["@user_password"].Value = TextBox_password.Text;

    cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@user_power", System.Data.SqlDbType.Int  ));
    cmd.Parameters["@user_power"].Value =1;

    cmd.Connection.Open();


    cmd.ExecuteNonQuery();
    Lable_show.Text="添加成功！";
    Lable_show.Style["color"]="red";

   }
   catch
   {
    // The bare catch handles any failure with the same message, including the Open call and an
    // error raised by the procedure.
    Lable_show.Text="添加失败,请检查输入数据！";
    Lable_show.Style["color"]="red";

   }
   // Bindgrid may run while the connection is still open from the insert. Fill leaves an open
   // connection open, and the Close follows. If the connection failed to open, Fill opens and
   // closes it by itself.
   Bindgrid();
   cmd.Connection.Close();
  }
 }
}
