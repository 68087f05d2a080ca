/*
 * Searches users by the same cascading area, subsystem, user type and text filters as
 * UserAreaConfig, and adds them to the role named by RoleID in the query string. Bind queries with
 * flag 0, shows 15 rows per page and saves the whole result DataSet in Session["DataSet"]. The
 * add-all button reads that saved set back, so it needs an earlier query in the same session. Both
 * add buttons build a comma-terminated list of user IDs and pass it to Insert. Insert calls the
 * DAL and then rebinds page 1, which refreshes the saved set.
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
	///		UserAreaSearch 的摘要说明。
	/// </summary>
	public class UserAreaSearch : SMS.Common.PageBase
	{

		protected System.Web.UI.WebControls.Button btn_AddNew;
		protected System.Web.UI.WebControls.Button btn_Query;
		
		protected System.Web.UI.WebControls.DropDownList ddl_Area;
		
		protected System.Web.UI.WebControls.DropDownList ddl_SubArea;
		protected System.Web.UI.WebControls.DropDownList ddl_Province;
		
		protected System.Web.UI.WebControls.DropDownList ddl_CityArea;
		protected System.Web.UI.WebControls.DropDownList ddl_City;
		
		
		protected System.Web.UI.WebControls.TextBox txt_UserId;
		protected System.Web.UI.WebControls.TextBox txt_UserName;
		protected System.Web.UI.WebControls.Label lbl_PageCount;
		protected System.Web.UI.WebControls.Label lbl_DataCount;
		protected System.Web.UI.WebControls.DataGrid dg_UserRelation;
		
		protected System.Web.UI.WebControls.DropDownList ddl_UserType;
		protected System.Web.UI.WebControls.DropDownList ddl_SystemInfo;
		protected System.Web.UI.WebControls.Button btn_AddSelected;
		protected System.Web.UI.WebControls.DropDownList ddl_PageNo;

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Handlers, including Page_Load, are wired in InitializeComponent before base.OnInit
		/// raises anything further.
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
            this.btn_AddSelected.Click += new System.EventHandler(this.btn_AddSelected_Click);
            this.btn_AddNew.Click += new System.EventHandler(this.btn_AddNew_Click);
            this.ddl_PageNo.SelectedIndexChanged += new System.EventHandler(this.ddl_PageNo_SelectedIndexChanged);
            this.dg_UserRelation.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dg_UserRelation_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);
        
        }
		#endregion

		#region 页面加载
        /// <summary>
        /// 页面加载事件处理
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">事件参数</param>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!this.Page.IsPostBack)
			{
				// RoleID is required in the query string, or ToString throws. ViewState carries it
				// to Bind and Insert on later postbacks.
				ViewState["RoleID"] = Page.Request.QueryString["RoleID"].ToString();
				
				ReturnInfo returnInfo = new ReturnInfo();
				SMS_RoleAndUserRelationDAL smsRoleAndUserRelationDAL = new SMS_RoleAndUserRelationDAL();
				// An empty parent with AreaType.Root loads the top area level, with "-1" as the
				// "not chosen" value.
				returnInfo = smsRoleAndUserRelationDAL.SelectAreaInfo(string.Empty, AreaType.Root);
				if (returnInfo.isSuccess)
				{
					BindClass.BindDropDownList(ddl_Area, returnInfo.returnValue, "name", "id", "请选择", "-1", true);
				}
				else
				{
					WebFunction.Common.Alert(returnInfo.message);
				}

				// Subsystems are limited to those returned for the signed-in user's code.
				DataSet ds= CommonClass.GetSystemList(CurrentUserCode.ToString());

				BindClass.BindDropDownList(ddl_SystemInfo, ds, "SystemName", "SystemID", "请选择", "-1", true);


			}
		}
		#endregion

		#region 绑定角色的用户信息

        /// <summary>
        /// 绑定数据
        /// </summary>
        /// <param name="Pageindex">页码</param>
		public void Bind(int Pageindex)
		{

			// Both are output values filled through ref by BindDataGrid.
			string recordCount = "";
			string pageCount = "";
			
			SMS.Model.SMS_UserInfo userInfo = new SMS.Model.SMS_UserInfo();
			userInfo.AreaID = ddl_Area.SelectedValue;
			userInfo.SubAreaID = ddl_SubArea.SelectedValue;
			userInfo.ProvinceID = ddl_Province.SelectedValue;
			userInfo.CityAreaID = ddl_CityArea.SelectedValue;
			userInfo.CityID = ddl_City.SelectedValue;

            // Typed text passes through CommonClass.InputText, while list values such as "-1" go
            // in unchanged.
            userInfo.UserID = CommonClass.InputText(txt_UserId.Text);
            userInfo.UserName = CommonClass.InputText(txt_UserName.Text);

			userInfo.RoleID = System.Int32.Parse(ViewState["RoleID"].ToString());
			userInfo.UserTypeID = ddl_UserType.SelectedValue;
			userInfo.SystemID = ddl_SystemInfo.SelectedValue;

			SMS_RoleAndUserRelationDAL smsRoleAndUserRelationDAL = new SMS_RoleAndUserRelationDAL();

			// Flag 0 selects the search result set, as opposed to the 1 used by UserAreaConfig.
			ReturnInfo returnInfo = smsRoleAndUserRelationDAL.SelectRelationUser(userInfo, 0);
			if (returnInfo.isSuccess)
			{
				// The page size is 15 here, against 20 on UserAreaConfig.
				BindClass.BindDataGrid(returnInfo.returnValue, ddl_PageNo, dg_UserRelation, ref pageCount, Pageindex, 15, ref recordCount);
				lbl_DataCount.Text = recordCount.ToString();
				lbl_PageCount.Text = pageCount.ToString();

				// The full result is stored, not just the visible page, so add-all covers every
				// matching row. Each query overwrites it.
				Session["DataSet"] = returnInfo.returnValue;
			}
			else
			{
				WebFunction.Common.Alert(returnInfo.message);
			}
		}

        /// <summary>
        /// 查询按钮点击事件处理
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">事件参数</param>
		private void btn_Query_Click(object sender, System.EventArgs e)
		{
			this.Bind(1);
		}

        /// <summary>
        /// 选择页码号发生改变事件处理
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">事件参数</param>
		private void ddl_PageNo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Page numbers are read from the item text. A failed parse or a failing Bind is
			// silently ignored.
			if (ddl_PageNo.SelectedIndex >= 0)
			{
				try
				{
					this.Bind(int.Parse(ddl_PageNo.Items[ddl_PageNo.SelectedIndex].Text));
				}
				catch
				{

				}
			}
		}

		#endregion

        #region 地区选择
        
        /// <summary>
        /// 清除相应下拉框选项
        /// </summary>
        /// <param name="dropDownList">下拉框</param>
        private void DropDownListClear(DropDownList dropDownList)
        {
            // Resets a list to just the "-1" placeholder so that stale children of an earlier
            // parent disappear.
            dropDownList.Items.Clear();
            dropDownList.Items.Insert(0, new ListItem("请选择", "-1"));
        }

        /// <summary>
        /// 地区选择
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">事件参数</param>
        private void ddl_Area_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ReturnInfo returnInfo = new ReturnInfo();
            SMS_RoleAndUserRelationDAL smsRoleAndUserRelationDAL = new SMS_RoleAndUserRelationDAL();

            // The sender's ID selects the level: every level below the changed one is cleared,
            // then the next level is filled with the selected value's children. A change in
            // ddl_CityArea only refills ddl_City.
            if (((DropDownList)sender).ID == "ddl_Area")
            {
                DropDownListClear(ddl_SubArea);
                DropDownListClear(ddl_Province);
                DropDownListClear(ddl_CityArea);
                DropDownListClear(ddl_City);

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

		#region 插入数据
        /// <summary>
        /// 添加查询出的全部用户
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">事件参数</param>
		private void btn_AddNew_Click(object sender, System.EventArgs e)
		{
			// The set is null if no query has run in this session, and the method then quietly
			// does nothing.
			DataSet dataSet = (DataSet)Session["DataSet"];
			string UserIDs = string.Empty;
			if (dataSet == null || dataSet.Tables.Count == 0)
			{
				return;
			}
			// More than 380 rows is refused with an alert, and nothing is inserted; exactly 380
			// passes.
			if (dataSet.Tables[0].Rows.Count > 380) 
			{
				WebFunction.Common.Alert("新增用户数量超出范围，请将用户数量控制在380条以内。");
				return;
			}
			if (dataSet.Tables[0].Rows.Count > 0)
			{
				for (int i=0; i < dataSet.Tables[0].Rows.Count; i++ )
				{
					// Every ID gets a trailing comma, so rows U1 and U2 give "U1,U2,", and Insert
					// receives it in that form.
					UserIDs +=  dataSet.Tables[0].Rows[i]["UserID"].ToString() + ",";
				}
				Insert(UserIDs);
			}
		}

        /// <summary>
        /// 添加选中的用户
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">事件参数</param>
		private void btn_AddSelected_Click(object sender, System.EventArgs e)
		{
			string UserIDs = string.Empty;
			// Only the rows on the current page are checked. Each data row needs a chk_One
			// CheckBox in its first cell, or the as-cast yields null and the Checked read throws.
			if(dg_UserRelation.Items.Count > 0)
			{
				CheckBox chkOne;
				for(int i = 0; i < dg_UserRelation.Items.Count; i++)
				{
					chkOne = dg_UserRelation.Items[i].Cells[0].FindControl("chk_One") as CheckBox;
					if (chkOne.Checked)
					{
						// The second cell's text is taken as the user ID.
						UserIDs += dg_UserRelation.Items[i].Cells[1].Text + ",";
					}
				} 

				// An empty string means no box was ticked.
				if (UserIDs.Length > 0)
				{
					Insert(UserIDs);
				}
				else
				{
					WebFunction.Common.Alert("请选择要添加的用户。");
				}
			}
		}

        /// <summary>
        /// 在指定角色下添加用户
        /// </summary>
        /// <param name="UserIDs">以逗号分隔的用户ID</param>
		private void  Insert(string UserIDs)
		{
			
			ReturnInfo returnInfo = new ReturnInfo();
			SMS_RoleAndUserRelationDAL smsRoleAndUserRelationDAL = new SMS_RoleAndUserRelationDAL();
			// The role ID is parsed from ViewState. After a success, Bind(1) runs the query again
			// and refreshes Session["DataSet"].
			returnInfo = smsRoleAndUserRelationDAL.Insert(int.Parse(ViewState["RoleID"].ToString()), UserIDs);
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
		#endregion

        /// <summary>
        /// 子系统选择发生改变事件
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">事件参数</param>
		private void ddl_SystemInfo_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The user type list is emptied first, so types from the previous subsystem never stay
			// behind.
			this.ddl_UserType.Items.Clear();
			DataSet ds = CommonClass.GetUserTypeList(CurrentUserCode.ToString(), ddl_SystemInfo.SelectedValue, "0");
			BindClass.BindDropDownList(ddl_UserType, ds, "UserTypeName", "UserTypeID", "请选择", "-1", true);
		}

        /// <summary>
        /// 数据子项数据绑定事件
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">事件参数</param>
		private void dg_UserRelation_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			// Only the header row carries chk_All, which is hooked to the client selectAll
			// function with the grid's ID.
			if(e.Item.ItemType == ListItemType.Header)
			{
				((CheckBox)e.Item.Cells[0].FindControl("chk_All")).Attributes.Add("onclick", "selectAll('dg_UserRelation')");
			}
		}


	}
}
