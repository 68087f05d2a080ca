/*
 * Lets a user export user-system records to Excel and import an edited sheet to set each user's
 * message receive flag. On first load, the user's filter string is kept in ViewState; the export
 * reuses it and can narrow it to the chosen system. The import saves the upload under a new GUID
 * name, reads it into a DataSet, runs one parameterized update per row, and shows only the failed
 * rows in the grid.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace SMS.UI
{
	/// <summary>
	/// UpdateUsers 的摘要说明。
	/// </summary>
	public class UpdateUsers : SMS.Common.PageBase
	{
		protected System.Web.UI.WebControls.Button btn_add;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected System.Web.UI.WebControls.DropDownList dpl_System;
		protected System.Web.UI.HtmlControls.HtmlInputFile up;
		protected System.Web.UI.WebControls.Button btn_Down;
		protected SMS.DAL.SMS_UserInfo dal_userinfo=new  SMS.DAL.SMS_UserInfo();
		protected SMS.DAL.SMS_Log dal_log=new  SMS.DAL.SMS_Log();

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				//取得当前用户的系统权限
				ViewState["RightUser"]=dal_userinfo.GetFliterStringByUserID(base.CurrentUserCode);
				SMS.Common.BindClass.BindDropDownList(dpl_System,SMS.Common.CommonClass.GetSystemList(base.CurrentUserCode.ToString()),"SystemName","SystemID","所有系统","-1",true);
			}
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
			this.btn_add.Click += new System.EventHandler(this.btn_add_Click);
			this.btn_Down.Click += new System.EventHandler(this.btn_Down_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void btn_add_Click(object sender, System.EventArgs e)
		{
			// Nothing happens when no file, or an empty file, is posted.
			if(up.PostedFile.ContentLength>0)
			{
				string fileName=up.PostedFile.FileName;
				string hzn=System.IO.Path.GetExtension(fileName).ToLower();
				if(hzn!=".xls" && hzn!=".xlsx")
				{
					Page.RegisterStartupScript("ssss","<script>alert('只能上传Excel文件!');</script>");
					return;
				}
				fileName=fileName.Substring(fileName.LastIndexOf("\\")+1);
				// A GUID name keeps uploads from overwriting each other in the upload folder.
				fileName=Server.MapPath("upload/"+System.Guid.NewGuid().ToString()+hzn);
				up.PostedFile.SaveAs(fileName);						
				DataSet ds =SMS.Common.CommonClass.ExcelToDS(fileName);
				// Sheet columns are read by position: 0 is the user ID, 1 is the flag and 2 is the
				// system ID.
				int rows=ds.Tables[0].Rows.Count;
				ArrayList ary=new ArrayList();
				for(int i=0;i<rows;i++)
				{
					System.Text.StringBuilder sql=new System.Text.StringBuilder();
					sql.Append(" update SMS_UserSystemRelation ");
					sql.Append(" set ");
					// Only the exact text "1" turns receiving on; any other value, including
					// blank, sets it to "0".
					if(ds.Tables[0].Rows[i][1].ToString()=="1")
					{
						sql.Append(" ReceiveMessage ='1' ");
					}
					else
					{
						sql.Append(" ReceiveMessage ='0' ");
					}
					sql.Append(" where  UserID=@UserID ");
					sql.Append(" and  SystemID=@SystemID ");
					try
					{
						// A row counts as failed when no record matches or the command throws; its
						// index is then recorded for the result grid.
						if(Microsoft.ApplicationBlocks.Data.SqlHelper.ExecuteNonQuery(Connection.SMSConn,CommandType.Text,sql.ToString(),
							new System.Data.SqlClient.SqlParameter("@UserID",ds.Tables[0].Rows[i][0].ToString().Replace("'","")),
							new System.Data.SqlClient.SqlParameter("@SystemID",ds.Tables[0].Rows[i][2].ToString().Replace("'","")))<=0)
						{
							ary.Add(i.ToString());
						}
					}
					catch
					{
						ary.Add(i.ToString());
					}
				}
				// Clone copies only the column layout, so the grid shows just the failed rows,
				// with the sheet's original columns.
				DataTable resultTable=ds.Tables[0].Clone();
				//往数据库添加操作记录
				dal_log.OperatorITCode =base.CurrentUserCode;
				dal_log.OperatorDate=DateTime.Now;
				dal_log.OperatorType="修改";
				// For example, 10 sheet rows with 2 failures logs 8 changed users.
				dal_log.OperatorContent = base.CurrentUserCode+"在"+System.DateTime.Now+"修改了"+Convert.ToString(ds.Tables[0].Rows.Count-ary.Count)+"个用户短信开通状态";
				dal_log.OperatorObj="用户短信开通状态";
				dal_log.AddLog(dal_log);
				for(int i=0;i<ary.Count;i++)
					resultTable.ImportRow(ds.Tables[0].Rows[Convert.ToInt32(ary[i])]);
				DataGrid1.DataSource=resultTable;
				DataGrid1.DataBind();
			}

		}

		private void btn_Down_Click(object sender, System.EventArgs e)
		{
			DataSet ds=new DataSet();
			string name="";
			// "-1" is the all-systems item added at load, so only the stored rights filter
			// applies; otherwise a SystemID condition, with quotes doubled, is put in front of it.
			if(dpl_System.SelectedValue=="-1")
			{
				ds=dal_userinfo.GetDownList(ViewState["RightUser"].ToString());
			}
			else
			{
				ds=dal_userinfo.GetDownList(" SystemID='"+dpl_System.SelectedValue.Replace("'","''")+"' and "+ViewState["RightUser"].ToString());
			}

			name=base.CurrentUserCode+"-"+dpl_System.SelectedItem.Text+"用户"+System.DateTime.Now.ToString("yyyy-MM-dd")+".xls";
			string file=Server.MapPath("Upload/");
			string guid=System.Guid.NewGuid().ToString();
			try

			{
				SMS.Common.CommonClass.DataTableExportExcel(ds.Tables[0],file,guid,"批量修改用户信息");
				// The GUID-named temporary file is removed after it is sent; an exception in any
				// of these steps shows the download-failed alert.
				SMS.Common.CommonClass.DownFile(file+guid+".xls",Page,name);
				System.IO.File.Delete(file+guid+".xls");
			}
			catch
			{
				Page.RegisterStartupScript("ssss","<script>alert('下载失败,请稍后在下载!');</script>");
			}
		}
	}
}
