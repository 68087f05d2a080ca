/*
 * Shows the users linked to one role and lets the operator filter, page through, and delete them
 * one at a time or all at once. The role ID comes from the query string on the first request and
 * is kept in ViewState for every later postback. The first load fills the top area list and the
 * subsystem list. Picking an area level reloads the next level down and resets the levels below
 * it, and picking a subsystem reloads the user types. Bind turns every filter into one
 * SMS_UserInfo, queries SMS_RoleAndUserRelationDAL and pages the grid at 20 rows. Query, page
 * change, single delete and delete-all all finish by calling Bind.
 */
namespace SMS.UI
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using SMS.Common;
	using SMS.DAL;
	using SMS.Model;

	/// <summary>
	///		UserAreaConfig 的摘要说明。
	/// </summary>
	public class UserAreaConfig : SMS.Common.PageBase
	{
		protected System.Web.UI.WebControls.Button btn_Query;
		protected System.Web.UI.WebControls.Button btn_AddNew;
		protected System.Web.UI.WebControls.DropDownList ddl_SubArea;
		protected System.Web.UI.WebControls.DropDownList ddl_Province;
		protected System.Web.UI.WebControls.DropDownList ddl_CityArea;
		
		
		protected System.Web.UI.WebControls.DropDownList ddl_City;
		protected System.Web.UI.WebControls.TextBox txt_UserId;
		protected System.Web.UI.WebControls.TextBox txt_UserName;
		protected System.Web.UI.WebControls.Button btn_DeleteAll;
		protected System.Web.UI.WebControls.DataGrid dg_UserRelation;
		protected System.Web.UI.WebControls.DropDownList ddl_PageNo;
		protected System.Web.UI.WebControls.Label lbl_DataCount;
		protected System.Web.UI.WebControls.Label lbl_PageCount;
		protected System.Web.UI.WebControls.Button btn_Back;

        #region 添加记录的类实例化
        protected SMS_Log smslog = new SMS_Log();
        #endregion

		protected System.Web.UI.WebControls.DropDownList ddl_UserType;
		protected System.Web.UI.WebControls.DropDownList ddl_SystemInfo;
		protected System.Web.UI.WebControls.DropDownList ddl_Area;

		

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit so the control handlers, and Page_Load on
		/// the Load event, are wired before any of those events fire.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            this.ddl_Area.SelectedIndexChanged += new System.EventHandler(this.ddl_Area_SelectedIndexChanged);
            this.ddl_SubArea.SelectedIndexChanged += new System.EventHandler(this.ddl_Area_SelectedIndexChanged);
            this.ddl_Province.SelectedIndexChanged += new System.EventHandler(this.ddl_Area_SelectedIndexChanged);
            this.ddl_CityArea.SelectedIndexChanged += new System.EventHandler(this.ddl_Area_SelectedIndexChanged);
            this.ddl_SystemInfo.SelectedIndexChanged += new System.EventHandler(this.ddl_SystemInfo_SelectedIndexChanged);
            this.btn_Query.Click += new System.EventHandler(this.btn_Query_Click);
            this.btn_DeleteAll.Click += new System.EventHandler(this.btn_DeleteAll_Click);
            this.btn_Back.Click += new System.EventHandler(this.btn_Back_Click);
            this.ddl_PageNo.SelectedIndexChanged += new System.EventHandler(this.ddl_PageNo_SelectedIndexChanged);
            this.dg_UserRelation.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dg_UserRelation_ItemCommand);
            this.dg_UserRelation.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dg_UserRelation_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);
        
        }
		#endregion

		#region 页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">事件参数</param>
		private void Page_Load(object sender, System.EventArgs e)
		{
            // Setup runs only on the first request; on postbacks the lists restore from view
            // state, and rebinding them here would wipe the user's selections.
            if (!this.Page.IsPostBack)
            {
                btn_DeleteAll.Attributes.Add("onclick", "return confirm('确定要删吗?');");

                // RoleID must be in the query string, or ToString throws here. Keeping it in
                // ViewState lets Bind, Delete and DeleteAll reuse the same role on every postback.
                ViewState["RoleID"] = Page.Request.QueryString["RoleID"].ToString();

                // The int.Parse round trip forces the role ID to be numeric before it is written
                // into client script, and throws FormatException otherwise. The button opens
                // UserAreaSearch.aspx for the same role in an 800 by 500 dialog.
                btn_AddNew.Attributes.Add("onClick", "return dialog('#','UserAreaSearch.aspx?RoleID=" + int.Parse(ViewState["RoleID"].ToString()).ToString() + "','角色用户筛选',800,500);");


                ReturnInfo returnInfo = new ReturnInfo();
                SMS_RoleAndUserRelationDAL smsRoleAndUserRelationDAL = new SMS_RoleAndUserRelationDAL();
                // An empty parent ID together with AreaType.Root asks for the top level of the
                // area tree.
                returnInfo = smsRoleAndUserRelationDAL.SelectAreaInfo(string.Empty, AreaType.Root);
                if (returnInfo.isSuccess)
                {
                    // Each area list starts with the placeholder item "请选择" valued "-1", which is
                    // what Bind sends for a level left unchosen.
                    BindClass.BindDropDownList(ddl_Area, returnInfo.returnValue, "name", "id", "请选择", "-1", true);
                }
                else
                {
                    WebFunction.Common.Alert(returnInfo.message);
                }

                // The subsystems offered are those returned for the signed-in user's code.
                DataSet ds = CommonClass.GetSystemList(CurrentUserCode.ToString());

                BindClass.BindDropDownList(ddl_SystemInfo, ds, "SystemName", "SystemID", "请选择", "-1", true);


            }
		}
		#endregion

        #region 地区

        /// <summary>
        /// 清除相应的下拉框的选项
        /// </summary>
        /// <param name="dropDownList">下拉框</param>
        private void DropDownListClear(DropDownList dropDownList)
        {
            // DropDownListClear leaves only the "-1" placeholder, so a lower level shows no
            // children of an old parent and its SelectedValue reads "-1".
            dropDownList.Items.Clear();
            dropDownList.Items.Insert(0, new ListItem("请选择", "-1"));
        }

        /// <summary>
        /// 地区选择，绑定相应的地区信息
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">事件参数</param>
        private void ddl_Area_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ReturnInfo returnInfo = new ReturnInfo();
            SMS_RoleAndUserRelationDAL smsRoleAndUserRelationDAL = new SMS_RoleAndUserRelationDAL();

            // Four lists share this handler, and the sender's ID picks the level. A choice clears
            // every level below it, then loads the children of the chosen value into the next
            // list. For example, a change in ddl_SubArea clears province, city area and city, then
            // fills ddl_Province with the sub-area's children.
            if (((DropDownList)sender).ID == "ddl_Area")
            {

                DropDownListClear(ddl_SubArea);
                DropDownListClear(ddl_Province);
                DropDownListClear(ddl_CityArea);
                DropDownListClear(ddl_City);

                // If the placeholder was picked, "-1" is passed as the parent ID, and the result
                // depends on what the DAL returns for it.
                returnInfo = smsRoleAndUserRelationDAL.SelectAreaInfo(ddl_Area.SelectedItem.Value, AreaType.SubArea);
                if (returnInfo.isSuccess)
                {
                    BindClass.BindDropDownList(ddl_SubArea, returnInfo.returnValue, "name", "id", "请选择", "-1", true);
                }
                else
                {
                    WebFunction.Common.Alert(returnInfo.message);
                }
            }
            else if (((DropDownList)sender).ID == "ddl_SubArea")
            {
                DropDownListClear(ddl_Province);
                DropDownListClear(ddl_CityArea);
                DropDownListClear(ddl_City);

                returnInfo = smsRoleAndUserRelationDAL.SelectAreaInfo(ddl_SubArea.SelectedItem.Value, AreaType.Province);
                if (returnInfo.isSuccess)
                {
                    BindClass.BindDropDownList(ddl_Province, returnInfo.returnValue, "name", "id", "请选择", "-1", true);
                }
                else
                {
                    WebFunction.Common.Alert(returnInfo.message);
                }
            }
            else if (((DropDownList)sender).ID == "ddl_Province")
            {

                DropDownListClear(ddl_CityArea);
                DropDownListClear(ddl_City);

                returnInfo = smsRoleAndUserRelationDAL.SelectAreaInfo(ddl_Province.SelectedItem.Value, AreaType.CityArea);
                if (returnInfo.isSuccess)
                {
                    BindClass.BindDropDownList(ddl_CityArea, returnInfo.returnValue, "name", "id", "请选择", "-1", true);
                }
                else
                {
                    WebFunction.Common.Alert(returnInfo.message);
                }
            }
            else if (((DropDownList)sender).ID == "ddl_CityArea")
            {
                // ddl_City is the last level, so no further list is filled after it and it has no
                // change handler.
                DropDownListClear(ddl_City);

                returnInfo = smsRoleAndUserRelationDAL.SelectAreaInfo(ddl_CityArea.SelectedItem.Value, AreaType.City);
                if (returnInfo.isSuccess)
                {
                    BindClass.BindDropDownList(ddl_City, returnInfo.returnValue, "name", "id", "请选择", "-1", true);
                }
                else
                {
                    WebFunction.Common.Alert(returnInfo.message);
                }
            }

        }

        #endregion

        #region 绑定用户数据

        /// <summary>
        /// 用户数据绑定
        /// </summary>
        /// <param name="Pageindex">索引号</param>
        public void Bind(int Pageindex)
        {
            // Both strings are filled through ref by BindDataGrid and then copied to the count
            // labels.
            string recordCount = "";
            string pageCount = "";

            SMS.Model.SMS_UserInfo userInfo = new SMS.Model.SMS_UserInfo();
            userInfo.AreaID = ddl_Area.SelectedValue;
            userInfo.SubAreaID = ddl_SubArea.SelectedValue;
            userInfo.ProvinceID = ddl_Province.SelectedValue;
            userInfo.CityAreaID = ddl_CityArea.SelectedValue;
            userInfo.CityID = ddl_City.SelectedValue;
            // Text box input goes through CommonClass.InputText, while the list values go in as
            // they are, "-1" meaning not chosen.
            userInfo.UserID =CommonClass.InputText(txt_UserId.Text);
            userInfo.UserName = CommonClass.InputText(txt_UserName.Text);
            // The role ID again comes from ViewState, which Page_Load set on the first request.
            userInfo.RoleID = System.Int32.Parse(ViewState["RoleID"].ToString());
            userInfo.UserTypeID = ddl_UserType.SelectedValue;
            userInfo.SystemID = ddl_SystemInfo.SelectedValue;


            SMS_RoleAndUserRelationDAL smsRoleAndUserRelationDAL = new SMS_RoleAndUserRelationDAL();

            // The same filter object goes to SelectRelationUser with 1 here and 0 on
            // UserAreaSearch, and the DAL picks its result set by that argument.
            ReturnInfo returnInfo = smsRoleAndUserRelationDAL.SelectRelationUser(userInfo, 1);
            if (returnInfo.isSuccess)
            {
                // BindDataGrid pages the result at 20 rows, shows page Pageindex (1-based, since
                // Query passes 1) and rebuilds ddl_PageNo along with the totals.
                BindClass.BindDataGrid(returnInfo.returnValue, ddl_PageNo, dg_UserRelation, ref pageCount, Pageindex, 20, ref recordCount);
                lbl_DataCount.Text = recordCount.ToString();
                lbl_PageCount.Text = pageCount.ToString();
            }
            else
            {
                WebFunction.Common.Alert(returnInfo.message);
            }
        }

        /// <summary>
        /// 查询按钮点击事件
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">事件参数</param>
        private void btn_Query_Click(object sender, System.EventArgs e)
        {
            this.Bind(1);
        }

        /// <summary>
        /// 页码选择器索引改变事件
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">事件参数</param>
        private void ddl_PageNo_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // SelectedIndex is -1 when the page list is empty. The page number is parsed from the
            // item's text, so each item's text must be a number.
            if (ddl_PageNo.SelectedIndex >= 0)
            {
                try
                {
                    // Any exception from the parse or from Bind is swallowed, and the grid stays
                    // as it was.
                    this.Bind(int.Parse(ddl_PageNo.Items[ddl_PageNo.SelectedIndex].Text));
                }
                catch
                {

                }
            }
        }

        #endregion

        #region 用户删除

        /// <summary>
        /// 数据单行项命令处理
        /// </summary>
        /// <param name="source">源</param>
        /// <param name="e">事件参数</param>
        private void dg_UserRelation_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            // 如果点击的是删除按钮，则进行删除操作
            if (e.CommandName == "D")
            {
                // 删除指定数据行的数据库表中存储的角色所指定的用户权限
                ReturnInfo returnInfo = new ReturnInfo();
                SMS_RoleAndUserRelationDAL smsRoleAndUserRelationDAL = new SMS_RoleAndUserRelationDAL();
                // The first cell of the clicked row holds the user ID, so the markup must keep
                // that column first. The row is removed only for the current role.
                returnInfo = smsRoleAndUserRelationDAL.Delete(int.Parse(ViewState["RoleID"].ToString()), e.Item.Cells[0].Text);
                if (returnInfo.isSuccess)
                {
                    WebFunction.Common.Alert(returnInfo.message);
                    // After a delete the grid goes back to page 1, since the current page may now
                    // be empty.
                    this.Bind(1);
                }
                else
                {
                    WebFunction.Common.Alert(returnInfo.message);
                }
            }
        }

        #endregion

        /// <summary>
        /// 数据单行项数据绑定处理
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">事件参数</param>
        private void dg_UserRelation_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            // ItemIndex is -1 for the header and footer, so only data rows get the confirm prompt.
            // The seventh column's cell (index 7) must contain a Button with ID btn_Del, or the
            // cast result is null and the call throws.
            if (e.Item.ItemIndex >= 0)
            {
                ((Button)e.Item.Cells[7].FindControl("btn_Del")).Attributes.Add("onclick", "return confirm('确定要删吗?');");
            }
        }

        /// <summary>
        /// 清空按钮点击事件
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">事件参数</param>
        private void btn_DeleteAll_Click(object sender, System.EventArgs e)
        {
            // Items counts only the rows on the current page, so nothing happens before a query
            // has shown rows. Once rows are shown, DeleteAll receives only the role ID and ignores
            // the filters.
            if (this.dg_UserRelation.Items.Count > 0)
            {
                ReturnInfo returnInfo = new ReturnInfo();
                SMS_RoleAndUserRelationDAL smsRoleAndUserRelationDAL = new SMS_RoleAndUserRelationDAL();
                returnInfo = smsRoleAndUserRelationDAL.DeleteAll(int.Parse(ViewState["RoleID"].ToString()));
                if (returnInfo.isSuccess)
                {
                    WebFunction.Common.Alert(returnInfo.message);
                    this.Bind(1);
                }
                else
                {
                    WebFunction.Common.Alert(returnInfo.message);
                }
            }
        }

        /// <summary>
        /// 返回按钮点击事件
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">事件参数</param>
        private void btn_Back_Click(object sender, System.EventArgs e)
        {
            // Returns to the role list; the role ID is not passed back.
            Response.Redirect("RoleList.aspx");
        }

        /// <summary>
        /// 子系统选择发生改变事件
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">事件参数</param>
        private void ddl_SystemInfo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The user types depend on both the signed-in user and the chosen subsystem; "0" is
            // passed as it stands.
            DataSet ds = CommonClass.GetUserTypeList(CurrentUserCode.ToString(), ddl_SystemInfo.SelectedValue, "0");
            BindClass.BindDropDownList(ddl_UserType, ds, "UserTypeName", "UserTypeID", "请选择", "-1", true);
        }

        

	}
}
