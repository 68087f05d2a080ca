/*
 * Lets an operator add a business system or edit one. On the first load the unit-time dropdown is
 * filled, and the query-string id decides the mode: with an id the form is loaded from the DAL and
 * the submit button is marked Update, otherwise Add. On submit the form is checked, copied into an
 * SMS_SystemInfo model, and added or updated. Only a successful save writes an operation log
 * through SMS_Log and sends the browser back to the list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace SMS.UI
{
	/// <summary>
	/// SystemInfoEdit: 添加和修改业务系统 (SystemInfoList 打开)
	/// </summary>
	public class SystemInfoEdit : SMS.Common.PageBase
	{
		protected System.Web.UI.WebControls.TextBox txt_SystemID;
		protected System.Web.UI.WebControls.TextBox txt_SystemName;
		protected System.Web.UI.WebControls.TextBox txt_SystemDesc;
		protected System.Web.UI.WebControls.TextBox txt_SystemIP;
		protected System.Web.UI.WebControls.DropDownList dpl_IsOpen;
		protected System.Web.UI.WebControls.DropDownList dpl_UnitTime;
		protected System.Web.UI.WebControls.TextBox txt_ContactName;
		protected System.Web.UI.WebControls.TextBox txt_ContactPhone;
		protected System.Web.UI.WebControls.TextBox txt_ContactEmail;
		protected System.Web.UI.WebControls.Button btn_submit;
		protected System.Web.UI.WebControls.Button btn_back;

		#region 变量
		protected SMS.DAL.SMS_SystemInfo dal_system = new SMS.DAL.SMS_SystemInfo();
		protected SMS.DAL.SMS_UnitTimeMessageCount dal_unitcount = new SMS.DAL.SMS_UnitTimeMessageCount();
		protected SMS.DAL.SMS_Log dal_log = new SMS.DAL.SMS_Log();
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				// Bound before bindData runs, because bindData can only select the system's
				// unit-time entry once the options exist; the leading "--请选择--" item has value "",
				// so an unchosen entry saves as "".
				SMS.Common.BindClass.BindDropDownList(dpl_UnitTime, dal_unitcount.GetList(""), "Name", "ID", "--请选择--", "", true);
				if (Request.QueryString["id"] != null && Request.QueryString["id"] != "")
				{
					// The mode rides on the button's CommandName, which the submit handler reads
					// on postback to choose Update over Add.
					btn_submit.CommandName = "Update";
					bindData(Request.QueryString["id"]);
				}
				else
					btn_submit.CommandName = "Add";
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			this.btn_submit.Click += new System.EventHandler(this.btn_submit_Click);
			this.btn_back.Click += new System.EventHandler(this.btn_back_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void bindData(string id)
		{
			SMS.Model.SMS_SystemInfo model = dal_system.GetModel(id);
			// The ID is the key Update works by, so it is locked against editing.
			txt_SystemID.Enabled = false;
			txt_SystemID.Text = model.SystemID;
			txt_SystemName.Text = model.SystemName;
			txt_SystemDesc.Text = model.SystemDesc;
			txt_SystemIP.Text = model.SystemIP;
			dpl_IsOpen.SelectedValue = model.IsOpen.ToString();
			// A UnitTimeID that is not among the options leaves the placeholder selected, instead
			// of setting a value the list lacks.
			if (dpl_UnitTime.Items.FindByValue(model.UnitTimeID) != null)
				dpl_UnitTime.SelectedValue = model.UnitTimeID;
			txt_ContactName.Text = model.ContactName;
			txt_ContactPhone.Text = model.ContactPhone;
			txt_ContactEmail.Text = model.ContactEmail;
		}

		private void btn_submit_Click(object sender, System.EventArgs e)
		{
			if (txt_SystemID.Text.Trim() == "" || txt_SystemName.Text.Trim() == "")
			{
				Page.RegisterStartupScript("ssss", "<script>alert('请输入系统编号和名称!');</script>");
				return;
			}
			SMS.Model.SMS_SystemInfo model = new SMS.Model.SMS_SystemInfo();
			// Only ID and name have quotes doubled, e.g. O'K becomes O''K.
			model.SystemID = Common.CommonClass.ReplaceSqlDangerCode(txt_SystemID.Text.Trim());
			model.SystemName = Common.CommonClass.ReplaceSqlDangerCode(txt_SystemName.Text.Trim());
			model.SystemDesc = txt_SystemDesc.Text.Trim();
			model.SystemIP = txt_SystemIP.Text.Trim();
			model.IsOpen = Convert.ToInt32(dpl_IsOpen.SelectedValue);
			model.UnitTimeID = dpl_UnitTime.SelectedValue;
			model.ContactName = txt_ContactName.Text.Trim();
			model.ContactPhone = txt_ContactPhone.Text.Trim();
			model.ContactEmail = txt_ContactEmail.Text.Trim();
			// Creator and updater fields are set alike in both modes.
			model.CreatedByITCODE = model.UpdatedByITCODE = base.CurrentUserCode;
			model.CreatedTime = model.UpdatedTime = DateTime.Now;
			bool isSuccess = false;
			if (btn_submit.CommandName.ToLower() == "add")
			{
				// Duplicate IDs are checked only when adding; an update keeps the locked ID.
				if (dal_system.Exists(model.SystemID))
				{
					Page.RegisterStartupScript("ssss", "<script>alert('该编号已经存在!');</script>");
					return;
				}
				isSuccess = dal_system.Add(model);
				dal_log.OperatorType = "新增";
				dal_log.OperatorContent = base.CurrentUserCode + "在" + System.DateTime.Now + "添加了" + model.SystemName + "系统";
			}
			else
			{
				isSuccess = dal_system.Update(model);
				dal_log.OperatorType = "修改";
				dal_log.OperatorContent = base.CurrentUserCode + "在" + System.DateTime.Now + "修改了" + model.SystemName + "系统";
			}
			// The log text is prepared for either mode but written only after a successful save,
			// with the system ID as its object.
			if (isSuccess)
			{
				//往数据库添加操作记录
				dal_log.OperatorITCode = base.CurrentUserCode;
				dal_log.OperatorDate = DateTime.Now;
				dal_log.OperatorObj = model.SystemID;
				dal_log.AddLog(dal_log);
				Page.RegisterStartupScript("ssss", "<script>alert('提交成功!');window.location.href='SystemInfoList.aspx';</script>");
			}
			else
				Page.RegisterStartupScript("ssss", "<script>alert('提交失败,请稍后再试!');</script>");
		}

		private void btn_back_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("SystemInfoList.aspx");
		}
	}
}
