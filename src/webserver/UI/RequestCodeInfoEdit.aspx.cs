/*
 * Manages the list of SMS request codes: one grid of all codes plus a single form table that
 * switches between an add form, an edit form and a read-only view. ViewState["new"] records the
 * form's mode across postbacks, with "0" meaning add and "1" meaning update, and btn_submit_Click
 * reads it to choose between Add and Update. Grid buttons carry their row index as
 * CommandArgument, set in DataGrid1_ItemDataBound, and DataGrid1_ItemCommand turns that index into
 * the key in the row's first cell. Every successful add, update or delete writes an SMS_Log entry,
 * and the grid is rebound after a successful delete or submit so it shows the stored data.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using SMS.DAL;
using SMS.Common;
using SMS.WebFunction;
namespace SMS.UI
{
    public class RequestCodeInfoEdit : PageBase
    {
        protected System.Web.UI.WebControls.DropDownList dpl_type;
        protected System.Web.UI.WebControls.DropDownList dpl_System;
        protected System.Web.UI.WebControls.Button btn_add;
        protected System.Web.UI.WebControls.Label lbl_SMSCode;
        protected System.Web.UI.WebControls.Label lbl_SMSContent;
        protected System.Web.UI.WebControls.Label lbl_IsReply;
        protected System.Web.UI.WebControls.Label lbl_SystemName;
        protected System.Web.UI.WebControls.Label lbl_SMSSQL;
        protected System.Web.UI.HtmlControls.HtmlTableRow tr_up1;
        protected System.Web.UI.HtmlControls.HtmlTableRow tr_up2;
        protected System.Web.UI.HtmlControls.HtmlTableRow tr_view1;
        protected System.Web.UI.HtmlControls.HtmlTableRow tr_view2;
        protected System.Web.UI.WebControls.DataGrid DataGrid1;
        protected System.Web.UI.WebControls.TextBox txt_SMSCode;
        protected System.Web.UI.WebControls.TextBox txt_SMSContent;
        protected System.Web.UI.WebControls.TextBox txt_SMSSql;
        protected System.Web.UI.WebControls.Button btn_submit;
        protected System.Web.UI.HtmlControls.HtmlTable Table1;
        protected System.Web.UI.HtmlControls.HtmlTableRow tr_up4;
        protected System.Web.UI.HtmlControls.HtmlTableRow tr_up3;
        protected System.Web.UI.HtmlControls.HtmlTableRow tr_view3;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
        protected System.Web.UI.HtmlControls.HtmlTableCell TD1;

        protected SMS_COMMONDATA dal_commondata = new SMS_COMMONDATA();
        protected SMS_RequestCodeInfo dal_requestcodeinfo = new SMS_RequestCodeInfo();
        /// <summary>
        /// Starts as an empty model on each request; btn_submit_Click fills it from the form, and
        /// the update and view commands replace it with the record loaded by GetModel.
        /// </summary>
        protected SMS.Model.SMS_RequestCodeInfo model_requestcodeinfo = new SMS.Model.SMS_RequestCodeInfo();
        /// <summary>
        /// Shared log writer used by the add and update paths of btn_submit_Click; the delete path
        /// builds its own SMS_Log instead.
        /// </summary>
        protected SMS_Log dal_log = new SMS_Log();

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Setup runs only on the first request, because the dropdown, grid and row visibility
            // survive postbacks in view state, and rebinding here would undo the user's choices
            // before the click handlers run.
            if (!this.Page.IsPostBack)
            {
                // Starts in add mode, so a submit without first picking a grid row is treated as a
                // new code.
                this.ViewState["new"] = "0";
                this.tr_up1.Visible = false;
                this.tr_up2.Visible = false;
                this.tr_up4.Visible = false;
                this.tr_view1.Visible = false;
                this.tr_view2.Visible = false;
                this.tr_up3.Visible = false;
                this.tr_view3.Visible = false;

                dpl_SystemBind();
                gridbind();
                // The whole form stays hidden until the add button or a grid command shows it.
                this.Table1.Visible = false;
            }
        }

        private void dpl_SystemBind()
        {
            // The list is fetched with an empty-string argument, the same call shape gridbind uses
            // with GetList.
            DataSet ds = dal_commondata.GetSystem("");

            this.dpl_System.DataSource = ds;

            this.dpl_System.DataTextField = "SystemName";
            this.dpl_System.DataValueField = "SystemID";
            this.dpl_System.DataBind();
            // The placeholder is inserted after DataBind, because binding replaces the items; its
            // value "-1" is what btn_submit_Click tests to reject a submit with no system chosen.
            this.dpl_System.Items.Insert(0, new ListItem("--请选择--", "-1"));
        }

        private void gridbind()
        {
            DataSet ds = dal_requestcodeinfo.GetList("");
            this.DataGrid1.DataSource = ds;
            this.DataGrid1.DataBind();           
        }

        /// <summary>
        /// Resets the form to a blank add form: edit rows shown, view rows hidden, the code box
        /// enabled again (the update command disables it) and the mode set back to "0".
        /// </summary>
        private void btn_add_Click(object sender, System.EventArgs e)
        {
            this.Table1.Visible = true;
            this.tr_up1.Visible = true;
            this.tr_up2.Visible = true;
            this.tr_up3.Visible = true;
            this.tr_up4.Visible = true;
            this.tr_view1.Visible = false;
            this.tr_view2.Visible = false;
            this.tr_view3.Visible = false;
            this.txt_SMSCode.Enabled = true;

            this.txt_SMSCode.Text = "";
            this.txt_SMSContent.Text = "";
            this.txt_SMSSql.Text = "";
            // Selects the "-1" placeholder inserted by dpl_SystemBind, so the system check in
            // btn_submit_Click catches a submit made without a choice.
            this.dpl_System.SelectedValue = "-1";
            this.ViewState["new"] = "0";
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            InitializeComponent();
            // InitializeComponent runs before base.OnInit, so Page_Load and the control handlers
            // are attached before the Load event fires.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.DataGrid1.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_ItemCommand);
            this.DataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGrid1_ItemDataBound);
            this.btn_add.Click += new System.EventHandler(this.btn_add_Click);
            this.btn_submit.Click += new System.EventHandler(this.btn_submit_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void DataGrid1_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // Sort commands carry no row index, so they are skipped before CommandArgument is
            // parsed as a number.
            if (e.CommandName.ToLower() != "sort")
            {
                // The argument is the row's ItemIndex, stored by DataGrid1_ItemDataBound; for
                // example the delete button on the third row sends "2", and Items[2].Cells[0]
                // supplies that row's key.
                int i = Convert.ToInt32(e.CommandArgument);
                string guid = DataGrid1.Items[i].Cells[0].Text;
                if (e.CommandName.ToLower() == "u")
                {
                    this.Table1.Visible = true;
                    this.tr_up1.Visible = true;
                    this.tr_up2.Visible = true;
                    this.tr_up3.Visible = true;
                    this.tr_up4.Visible = true;
                    this.tr_view1.Visible = false;
                    this.tr_view2.Visible = false;
                    this.tr_view3.Visible = false;
                    // The code box is disabled in edit mode so the key of the loaded record cannot
                    // be changed; mode "1" makes the next submit call Update.
                    this.txt_SMSCode.Enabled = false;
                    this.ViewState["new"] = "1";
                    model_requestcodeinfo = dal_requestcodeinfo.GetModel(guid);
                    this.txt_SMSCode.Text = model_requestcodeinfo.SMSCode;
                    this.txt_SMSContent.Text = model_requestcodeinfo.SMSContent;
                    this.txt_SMSSql.Text = model_requestcodeinfo.SMSSQL;
                    this.dpl_System.SelectedValue = model_requestcodeinfo.SystemID;
                    // IsReply is an integer on the model; its string form must match a value in
                    // dpl_type for SelectedValue to be set.
                    this.dpl_type.SelectedValue = model_requestcodeinfo.IsReply.ToString();
                }
                if (e.CommandName.ToLower() == "v")
                {
                    this.tr_up1.Visible = false;
                    this.tr_up2.Visible = false;
                    this.tr_up3.Visible = false;
                    this.tr_up4.Visible = false;
                    this.tr_view1.Visible = true;
                    this.tr_view2.Visible = true;
                    this.tr_view3.Visible = true;
                    this.Table1.Visible = true;
                    model_requestcodeinfo = dal_requestcodeinfo.GetModel(guid);
                    this.lbl_SMSCode.Text = model_requestcodeinfo.SMSCode;
                    this.lbl_SMSContent.Text = model_requestcodeinfo.SMSContent;
                    this.lbl_SMSSQL.Text = model_requestcodeinfo.SMSSQL;
                    // Only an IsReply of 1 shows "是"; any other value shows "否", the same rule
                    // ItemDataBound applies to the grid's third column.
                    this.lbl_IsReply.Text = model_requestcodeinfo.IsReply.ToString() == "1" ? "是" : "否";
                    this.lbl_SystemName.Text = model_requestcodeinfo.SystemName;
                }
                if (e.CommandName.ToLower() == "d")
                {// 删除此行
                    this.tr_up1.Visible = false;
                    this.tr_up2.Visible = false;
                    this.tr_up3.Visible = false;
                    this.tr_up4.Visible = false;
                    this.tr_view1.Visible = false;
                    this.tr_view2.Visible = false;
                    this.tr_view3.Visible = false;
                    // The form is hidden before the delete, so no stale edit or view of the
                    // removed row stays on screen.
                    this.Table1.Visible = false;
                    // The log entry and the grid refresh happen only when Delete reports success;
                    // on failure the grid keeps showing the row.
                    if(dal_requestcodeinfo.Delete(guid))
                    {
                        SMS_Log log = new SMS_Log();
                        log.OperatorType = "delete";
                        log.OperatorContent = "删除短信代码"+e.Item.Cells[0].Text.Trim();
                        log.OperatorDate = DateTime.Now;
                        log.OperatorITCode = this.CurrentUserCode;
                        log.OperatorObj = "RequestCodeInfoEdit";
                        log.AddLog(log);
                        this.gridbind();
                    }
                }
            }
        }

        private void DataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Header and footer items have an ItemIndex of -1, so only data rows get their buttons
            // set up.
            if (e.Item.ItemIndex > -1)
            {
                Button btn1 = (Button)e.Item.FindControl("btn_view");
                Button btn2 = (Button)e.Item.FindControl("btn_Update");
                Button btn3 = (Button)e.Item.FindControl("btn_Del");
                // When the confirm dialog is cancelled, the handler returns false and the button
                // posts nothing back, so no delete command reaches the server.
                btn3.Attributes["onclick"] = "javascript:return confirm('确定要删除么?');";
                btn1.CommandArgument = e.Item.ItemIndex.ToString();
                btn2.CommandArgument = e.Item.ItemIndex.ToString();
                btn3.CommandArgument = e.Item.ItemIndex.ToString();
                // Turns the raw stored reply flag into a display word; for example "1" becomes "是"
                // and "0" becomes "否".
                e.Item.Cells[2].Text = e.Item.Cells[2].Text == "1" ? "是" : "否";
            }
        }

        private void btn_submit_Click(object sender, System.EventArgs e)
        {
            // The model is filled from the form before the mode check, so the add and update paths
            // both save the same field values.
            model_requestcodeinfo.IsReply = Convert.ToInt32(this.dpl_type.SelectedValue);
            model_requestcodeinfo.SMSCode = this.txt_SMSCode.Text;
            model_requestcodeinfo.SMSContent = this.txt_SMSContent.Text;
            model_requestcodeinfo.SMSSQL = this.txt_SMSSql.Text;
            model_requestcodeinfo.SystemID = this.dpl_System.SelectedValue;
            model_requestcodeinfo.SystemName = this.dpl_System.SelectedItem.Text;
            bool flag = false;
            // Input checks run only in add mode; an update is saved without them.
            if (this.ViewState["new"].ToString() == "0")
            {
                #region 判断输入数据的有效性
                if (this.txt_SMSCode.Text.Trim() == "")
                {
                    // Each message is registered under the key "ssss", and a later registration
                    // with the same key is ignored, so only the first message of a request shows.
                    this.Page.RegisterStartupScript("ssss", "<script>alert('代码编号不能为空!');</script>");
                    return;
                }
                if (this.dpl_System.SelectedValue == "-1")
                {
                    this.Page.RegisterStartupScript("ssss", "<script>alert('请选择系统所在系统!');</script>");
                    return;
                }
                #endregion
                // The duplicate check uses the trimmed code; when the code already exists, flag
                // stays false, so the failure alert further down is also registered, but under the
                // same key, so the "already exists" message is the one the user sees.
                if (!dal_requestcodeinfo.Exists(this.txt_SMSCode.Text.Trim()))
                {
                    flag = dal_requestcodeinfo.Add(model_requestcodeinfo);
                    dal_log.OperatorITCode = this.CurrentUserCode;
                    dal_log.OperatorDate = DateTime.Now;
                    dal_log.OperatorType = "新增";
                    dal_log.OperatorContent = this.CurrentUserCode + "在" + System.DateTime.Now.ToString() + "添加了" + this.txt_SMSCode.Text + "代码编号";
                    dal_log.OperatorObj = this.txt_SMSCode.Text;
                    dal_log.AddLog(dal_log);
                }
                else
                {
                    this.Page.RegisterStartupScript("ssss", "<script>alert('该代码已经存在,请更换!');</script>");
                }
            }
            else
            {
                // Update is keyed by the record loaded in edit mode; because the code box is
                // disabled there, the form cannot change which record is updated.
                flag = dal_requestcodeinfo.Update(model_requestcodeinfo);
                dal_log.OperatorITCode = this.CurrentUserCode;
                dal_log.OperatorDate = DateTime.Now;
                dal_log.OperatorType = "修改";
                dal_log.OperatorContent = this.CurrentUserCode + "在" + System.DateTime.Now.ToString() + "修改了" + this.txt_SMSCode.Text + "代码编号";
                dal_log.OperatorObj = this.txt_SMSCode.Text;
                dal_log.AddLog(dal_log);
            }
            // A successful save rebinds the grid so the new or changed code appears; a failure
            // leaves the grid as it was.
            if (flag)
            {
                this.gridbind();
                this.Page.RegisterStartupScript("ssss", "<script>alert('提交成功!');</script>");
            }
            else
            {
                this.Page.RegisterStartupScript("ssss", "<script>alert('提交失败,稍后再提交!');</script>");
            }
        }
    }
}
