/*
 * Lists per-unit-time message count settings and edits them in a form table that starts hidden.
 * The grid row command "u" loads one record into the form and sets the submit button's command
 * name to Update. The add button clears the form and sets it to Add. Because the submit button's
 * CommandName is kept across postbacks, it decides the action on submit: the form fields fill the
 * shared model, a log entry is written, and then the insert or update runs. On success the form
 * hides and the grid reloads.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace SMS.UI
{
	/// <summary>
	/// SystemUnitTimeMessageCountEdit 的摘要说明。
	/// </summary>
	public class SystemUnitTimeMessageCountEdit : SMS.Common.PageBase
	{
		protected System.Web.UI.WebControls.Button btn_add;
		protected System.Web.UI.WebControls.Button btn_submit;
		protected System.Web.UI.HtmlControls.HtmlTable Table1;
		protected System.Web.UI.HtmlControls.HtmlTableRow tr_up1;
		protected System.Web.UI.HtmlControls.HtmlTableRow tr_up3;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected System.Web.UI.WebControls.TextBox txt_ID;
		protected System.Web.UI.WebControls.TextBox txt_Name;
		protected System.Web.UI.WebControls.TextBox txt_Second;
		protected System.Web.UI.WebControls.TextBox txt_Count;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
		protected System.Web.UI.WebControls.TextBox txt_MaxTime;
		protected System.Web.UI.WebControls.TextBox txt_SpaceMinute;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator3;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator4;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator5;
	
		#region 变量
		protected SMS.DAL.SMS_UnitTimeMessageCount dal_unitcount =new SMS.DAL.SMS_UnitTimeMessageCount(); 
		protected SMS.Model.SMS_UnitTimeMessageCount model_unitcount=new SMS.Model.SMS_UnitTimeMessageCount()	;
		protected SMS.DAL.SMS_Log dal_log=new SMS.DAL.SMS_Log();
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				Table1.Visible=false;
				GridBind();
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
			this.DataGrid1.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGrid1_ItemCreated);
			this.DataGrid1.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_ItemCommand);
			this.btn_add.Click += new System.EventHandler(this.btn_add_Click);
			this.btn_submit.Click += new System.EventHandler(this.btn_submit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void DataGrid1_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
		
		}

		private void DataGrid1_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Command names are compared in lower case, so "U" and "u" both match; cell 0 holds
			// the ID used to load the record.
			if(e.CommandName.ToLower()=="u")
			{
				Table1.Visible=true;
				btn_submit.CommandName="Update";
				bindData(e.Item.Cells[0].Text);
			}
		}

		private void GridBind()
		{
			DataSet ds =dal_unitcount.GetList("");
			DataGrid1.DataSource =ds;
			DataGrid1.DataBind();
		}

		private void btn_submit_Click(object sender, System.EventArgs e)
		{
			// The duplicate-ID check runs only for Add; for Update, or any other command name, the
			// block is entered directly. For example, adding an ID that already exists makes the
			// inner test true and the negation false, so the final else shows the exists alert.
			if(!(btn_submit.CommandName.ToLower()=="add" && dal_unitcount.Exists(txt_ID.Text.Trim())))
			{

				// Convert.ToInt32 throws FormatException on empty or non-numeric text; unlike the
				// last two fields below, count and second have no fallback to 0 when blank.
				model_unitcount.MessageCount=Convert.ToInt32(txt_Count.Text);
				model_unitcount.PercentSecond=Convert.ToInt32(txt_Second.Text);
				model_unitcount.ID =Common.CommonClass.ReplaceSqlDangerCode(txt_ID.Text.Trim());
				model_unitcount.Name =Common.CommonClass.ReplaceSqlDangerCode(txt_Name.Text.Trim());
				model_unitcount.ReSendTimes=(txt_MaxTime.Text==""?0:Convert.ToInt32(txt_MaxTime.Text));
				model_unitcount.SpaceMinute=(txt_SpaceMinute.Text.Trim()==""?0:Convert.ToInt32(txt_SpaceMinute.Text));
				bool isSuccess=false;
				if(btn_submit.CommandName.ToLower()=="add")
				{
					//往数据库添加操作记录
					dal_log.OperatorITCode =base.CurrentUserCode;
					dal_log.OperatorDate=DateTime.Now;
					dal_log.OperatorType="新增";
					dal_log.OperatorContent =base.CurrentUserCode+"在"+System.DateTime.Now+"添加了"+txt_ID.Text+"短信参数和属性";
					dal_log.OperatorObj=txt_ID.Text;
					// The log is written before the insert runs, so a failed insert still leaves a
					// log entry.
					dal_log.AddLog(dal_log);
					isSuccess=dal_unitcount.Add(model_unitcount);
				}
				else if(btn_submit.CommandName.ToLower()=="update")
				{
					//往数据库添加操作记录
					dal_log.OperatorITCode =base.CurrentUserCode;
					dal_log.OperatorDate=DateTime.Now;
					dal_log.OperatorType="修改";
					dal_log.OperatorContent =base.CurrentUserCode+"在"+System.DateTime.Now+"修改了"+txt_ID.Text+"短信参数一些属性";
					dal_log.OperatorObj=txt_ID.Text;
					dal_log.AddLog(dal_log);
					isSuccess=dal_unitcount.Update(model_unitcount);
				}
				// If the command name is neither add nor update, isSuccess stays false and the
				// failure alert shows.
				if(isSuccess)
				{
					// All three alerts share the key "ssss", so at most one startup script is
					// registered per request.
					Page.RegisterStartupScript("ssss","<script>alert('提交成功!');</script>");
					Table1.Visible=false;
					GridBind();
				}
				else
					Page.RegisterStartupScript("ssss","<script>alert('提交失败,请稍后再试!');</script>");
			}
			else
				Page.RegisterStartupScript("ssss","<script>alert('该编号已经存在!');</script>");
		}

		private void btn_add_Click(object sender, System.EventArgs e)
		{
			Table1.Visible=true;
			btn_submit.CommandName="Add";
			initControl();
		}

		/// <summary>
		/// 初始化控件
		/// </summary>
		private void initControl()
		{
			txt_Count.Text="";
			txt_ID.Text="";
			txt_Second.Text="";
			txt_Name.Text="";
			txt_ID.Enabled=true;
			txt_SpaceMinute.Text="";
			txt_MaxTime.Text="";
		}

		/// <summary>
		/// 链接列绑定的数据
		/// </summary>
		/// <param name="ID"></param>
		private void bindData(string ID)
		{
			// The loaded model is kept in the field, but the field is recreated for each request,
			// so submit rebuilds the model from the form and not from this object.
			model_unitcount=dal_unitcount.GetModel(ID);
			// The ID box is locked while editing; initControl enables it again when the user
			// switches to Add.
			txt_ID.Enabled=false;

			txt_ID.Text=model_unitcount.ID;
			txt_Count.Text=model_unitcount.MessageCount.ToString();
			txt_Name.Text=model_unitcount.Name;
			txt_Second.Text=model_unitcount.PercentSecond.ToString();
			txt_SpaceMinute.Text=model_unitcount.SpaceMinute.ToString();
			txt_MaxTime.Text=model_unitcount.ReSendTimes.ToString();
		}
	}
}
