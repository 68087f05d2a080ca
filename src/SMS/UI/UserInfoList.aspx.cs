/*
 * Shows a paged, filterable list of users in a DataGrid, limited to the areas the current operator
 * may see. On first load it stores the operator's area filter in ViewState and fills the area and
 * system drop-down lists. Cascading SelectedIndexChanged handlers then refill each child list and
 * reset the lists below it. The search button turns the controls into a SQL WHERE fragment through
 * GetStrWhere and keeps it in ViewState["where"]; databind then fetches one page of rows plus the
 * total count, and paging reuses that saved fragment. Each row's edit button carries its row
 * index, so ItemCommand can read the user code and open the edit page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Lenovo.Web;
using SMS.Common;
using SMS.Business;
using SMS.Model;
namespace SMS.UI
{
    /// <summary>
    /// UserInfoList 的摘要说明。
    /// </summary>
    public class UserInfoList : PageBase
    {


        /// <summary>
        /// Pager control; databind sets its page size, record count and info text, and
        /// AspNetPager1_PageChanged moves its current page.
        /// </summary>
        protected Wuqi.Webdiyer.AspNetPager AspNetPager1;

        /// <summary>
        /// Data-access objects are created with each page instance, so every request gets new ones.
        /// </summary>
        protected SMS.DAL.SMS_UserInfo dal_userinfo = new SMS.DAL.SMS_UserInfo();
        protected SMS.DAL.SMS_UserTypeInfo dal_usertypeinfo = new SMS.DAL.SMS_UserTypeInfo();
        protected SMS.DAL.SMS_COMMONDATA dal_commondata = new SMS.DAL.SMS_COMMONDATA();
        protected System.Web.UI.WebControls.TextBox txt_UserID;
        protected System.Web.UI.WebControls.TextBox txt_UserName;
        protected System.Web.UI.WebControls.CheckBox chk_;
        protected System.Web.UI.WebControls.DropDownList ddl_System;
        protected System.Web.UI.WebControls.DropDownList ddl_AreaType;
        protected System.Web.UI.WebControls.TextBox txt_areatype;
        protected System.Web.UI.WebControls.DropDownList ddl_area;
        protected System.Web.UI.WebControls.DropDownList ddl_SubArea;
        protected System.Web.UI.WebControls.DropDownList ddl_Province;
        protected System.Web.UI.WebControls.DropDownList ddl_CityArea;
        protected System.Web.UI.WebControls.DropDownList ddl_City;
        protected System.Web.UI.WebControls.DropDownList ddl_type;
        protected System.Web.UI.WebControls.DropDownList ddl_SystemType;
        protected System.Web.UI.WebControls.Button btn_UpdatePL;
        protected System.Web.UI.WebControls.Button btn_select;
        protected System.Web.UI.WebControls.DataGrid dg_UserList;
        /// <summary>
        /// Maps user type IDs to names; GetUserTypeList fills it and saves it in ViewState, and
        /// Page_Load reloads it from there on every request.
        /// </summary>
        System.Collections.Hashtable ht = new System.Collections.Hashtable();

        private void Page_Load(object sender, System.EventArgs e)
        {
            // The operator's area filter and the initial drop-down contents are built only on the
            // first request; on postbacks they come back from ViewState.
            if (!Page.IsPostBack)
            {
                //操作员对应的区域权限
                ViewState["RightUser"] = dal_userinfo.GetFliterStringByUserID(CurrentUserCode);
                Session["aa"] = "ssss";
                // Starts as an empty fragment, so the pager handler's
                // ViewState["where"].ToString() has a value even before the first search.
                ViewState["where"] = "";
                InitPageData();
            }
            // Runs on every request, so ht is whatever was last stored under "ht"; if nothing was
            // stored, the cast yields null.
            ht = (System.Collections.Hashtable)ViewState["ht"];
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
            this.ddl_System.SelectedIndexChanged += new System.EventHandler(this.ddl_System_SelectedIndexChanged);
            this.ddl_SystemType.SelectedIndexChanged += new System.EventHandler(this.ddl_SystemType_SelectedIndexChanged);
            this.ddl_area.SelectedIndexChanged += new System.EventHandler(this.ddl_area_SelectedIndexChanged);
            this.ddl_SubArea.SelectedIndexChanged += new System.EventHandler(this.ddl_SubArea_SelectedIndexChanged);
            this.ddl_Province.SelectedIndexChanged += new System.EventHandler(this.ddl_Province_SelectedIndexChanged);
            this.ddl_CityArea.SelectedIndexChanged += new System.EventHandler(this.ddl_CityArea_SelectedIndexChanged);
            this.btn_select.Click += new System.EventHandler(this.btn_select_Click);
            this.btn_UpdatePL.Click += new System.EventHandler(this.btn_UpdatePL_Click);
            this.dg_UserList.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dg_UserList_ItemCommand);
            this.dg_UserList.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dg_UserList_ItemDataBound);
            this.AspNetPager1.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.AspNetPager1_PageChanged);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        #region 生成列表
        /// <summary>
        /// Loads one page of users for the given WHERE fragment and refreshes the pager's totals
        /// and info text.
        /// </summary>
        private void databind(string strWhere)
        {
            // The page size is set before the query, because GetList receives it as the number of
            // rows to return.
            AspNetPager1.PageSize = 20;
            // The result has two tables: table 0 holds the current page's rows, and table 1 holds
            // a single cell with the total count of matching rows.
            DataSet ds = dal_userinfo.GetList(strWhere, AspNetPager1.PageSize, AspNetPager1.CurrentPageIndex, "UserID", 0);
            // The record count must be set before the info text is built, because the pager
            // derives PageCount from it; for example, 45 rows at 20 per page gives 3 pages.
            AspNetPager1.RecordCount = Convert.ToInt32(ds.Tables[1].Rows[0][0].ToString());
            dg_UserList.DataSource = ds.Tables[0];
            dg_UserList.DataBind();
            // With 45 records on page 2, the text reads 共 45 项, 当前页：2, /3.
            AspNetPager1.CustomInfoText = "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;共&nbsp;<font color=\"blue\">" + AspNetPager1.RecordCount.ToString() + "</font>&nbsp;项";
            AspNetPager1.CustomInfoText += " 当前页：<font color=\"red\">" + AspNetPager1.CurrentPageIndex.ToString() + "</font>";
            AspNetPager1.CustomInfoText += " /<font color=\"blue\">" + AspNetPager1.PageCount.ToString() + "</font>";

        }
        #endregion
        /// <summary>
        /// 初始绑定数据
        /// </summary>
        private void InitPageData()
        {
            // Each child list starts with only the "-1" placeholder, which GetStrWhere treats as
            // "no filter", until its parent is chosen.
            ddl_City.Items.Insert(0, new ListItem("--请选择--", "-1"));
            ddl_CityArea.Items.Insert(0, new ListItem("--请选择--", "-1"));
            ddl_Province.Items.Insert(0, new ListItem("--请选择--", "-1"));
            ddl_SubArea.Items.Insert(0, new ListItem("--请选择--", "-1"));
            ddl_type.Items.Insert(0, new ListItem("--请选择--", "-1"));
            ddl_SystemType.Items.Insert(0, new ListItem("--请选择--", "-1"));

            // Area and system lists are limited to what CurrentUserCode may see; the other lists
            // are filled later by the cascade handlers.
            BindClass.BindDropDownList(ddl_area, CommonClass.GetAreaList(CurrentUserCode.ToString()), "areaname", "areaid", "--请选择--", "-1", true);
            BindClass.BindDropDownList(ddl_System, CommonClass.GetSystemList(CurrentUserCode.ToString()), "SystemName", "SystemID", "--请选择--", "-1", true);
        }
        /// <summary>
        /// 绑定应用系统下拉列表
        /// </summary>
        private void ddl_SystemBind()
        {
            ddl_System.Items.Clear();
            DataSet ds = dal_commondata.GetSystem("");
            ddl_System.DataSource = ds;
            ddl_System.DataTextField = "SystemName";
            ddl_System.DataValueField = "SystemID";
            ddl_System.DataBind();
            // The placeholder is inserted after DataBind, because DataBind replaces the list's
            // items and would otherwise drop it.
            ddl_System.Items.Insert(0, new ListItem("--请选择--", "-1"));
        }
        /// <summary>
        /// 绑定口小区下拉列表
        /// </summary>
        /// <param name="where"></param>
        private void ddl_SubAreaBind(string where)
        {
            ddl_SubArea.Items.Clear();
            // The where argument is passed straight to the data layer to filter sub-areas; the
            // same clear, bind and placeholder pattern repeats in the province, city-area, city
            // and user-type binders below.
            DataSet ds = dal_commondata.Gete04_subareaList(where);
            ddl_SubArea.DataSource = ds;
            ddl_SubArea.DataTextField = "subareaname";
            ddl_SubArea.DataValueField = "subareaid";
            ddl_SubArea.DataBind();
            ddl_SubArea.Items.Insert(0, new ListItem("--请选择--", "-1"));
        }
        /// <summary>
        /// 绑定省分下拉列表
        /// </summary>
        /// <param name="where"></param>
        private void ddl_ProvinceBind(string where)
        {
            ddl_Province.Items.Clear();
            DataSet ds = dal_commondata.Gete04_provinceList(where);
            ddl_Province.DataSource = ds;
            ddl_Province.DataTextField = "provinceName";
            ddl_Province.DataValueField = "provinceId";
            ddl_Province.DataBind();
            ddl_Province.Items.Insert(0, new ListItem("--请选择--", "-1"));
        }
        /// <summary>
        /// 绑定地区下拉列表
        /// </summary>
        /// <param name="where"></param>
        private void ddl_CityAreaBind(string where)
        {
            ddl_CityArea.Items.Clear();
            DataSet ds = dal_commondata.Gete04_cityareaList(where);
            ddl_CityArea.DataSource = ds;
            ddl_CityArea.DataTextField = "cityareaname";
            ddl_CityArea.DataValueField = "cityareaid";
            ddl_CityArea.DataBind();
            ddl_CityArea.Items.Insert(0, new ListItem("--请选择--", "-1"));
        }
        /// <summary>
        /// 绑定城市下拉列表
        /// </summary>
        /// <param name="where"></param>
        private void ddl_CityBind(string where)
        {
            ddl_City.Items.Clear();
            DataSet ds = dal_commondata.Gete04_city_newList(where);
            ddl_City.DataSource = ds;
            ddl_City.DataTextField = "CityName";
            ddl_City.DataValueField = "CityID";
            ddl_City.DataBind();
            ddl_City.Items.Insert(0, new ListItem("--请选择--", "-1"));
        }
        /// <summary>
        /// 绑定用户类别下拉列表
        /// </summary>
        private void ddl_usertypebind()
        {
            ddl_type.Items.Clear();
            DataSet ds = dal_commondata.GetUserType("");
            ddl_type.DataSource = ds;
            ddl_type.DataTextField = "UserTypeName";
            ddl_type.DataValueField = "UserTypeID";
            ddl_type.DataBind();
            ddl_type.Items.Insert(0, new ListItem("--请选择--", "-1"));
        }
        /// <summary>
        /// Second-level cascade for systems: choosing a system loads its system types, and the
        /// placeholder leaves only "-1".
        /// </summary>
        private void ddl_System_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (ddl_System.SelectedItem.Value != "-1")
            {
                BindClass.BindDropDownList(ddl_SystemType, CommonClass.GetSystemTypeList(CurrentUserCode.ToString(), ddl_System.SelectedValue), "usertypename", "usertypeid", "--请选择--", "-1", true);

            }
            else
            {
                ddl_SystemType.Items.Clear();
                ddl_SystemType.Items.Insert(0, new ListItem("--请选择--", "-1"));
            }

            // The user-type list depends on both system and system type, so it is always reset
            // here; a stale type from another system would otherwise stay in the filter.
            ddl_type.Items.Clear();
            ddl_type.Items.Insert(0, new ListItem("--请选择--", "-1"));
        }
        private void ddl_SystemType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ddl_SystemType.SelectedItem.Value != "-1")
            {
                // Needs both the selected system and the selected system type; the result goes
                // into the third-level list.
                BindClass.BindDropDownList(ddl_type, CommonClass.GetUserTypeList(CurrentUserCode.ToString(), ddl_System.SelectedValue, ddl_SystemType.SelectedValue), "usertypename", "usertypeid", "--请选择--", "-1", true);
            }
            else
            {
                ddl_type.Items.Clear();
                ddl_type.Items.Insert(0, new ListItem("--请选择--", "-1"));
            }
        }
        /// <summary>
        /// Top of the area cascade (area, sub-area, province, city area, city): the direct child is
        /// rebound or reset, and every deeper level is cleared.
        /// </summary>
        private void ddl_area_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (ddl_area.SelectedItem.Value != "-1")
            {
                BindClass.BindDropDownList(ddl_SubArea, CommonClass.GetSubAreaList(CurrentUserCode.ToString(), ddl_area.SelectedValue), "subareaname", "subareaid", "--请选择--", "-1", true);
            }
            else
            {
                ddl_SubArea.Items.Clear();
                ddl_SubArea.Items.Insert(0, new ListItem("--请选择--", "-1"));
            }
            // Deeper levels are cleared even when a real area is chosen, because their old values
            // would belong to the previous area.
            ddl_Province.Items.Clear();
            ddl_Province.Items.Insert(0, new ListItem("--请选择--", "-1"));
            ddl_CityArea.Items.Clear();
            ddl_CityArea.Items.Insert(0, new ListItem("--请选择--", "-1"));
            ddl_City.Items.Clear();
            ddl_City.Items.Insert(0, new ListItem("--请选择--", "-1"));

        }
        /// <summary>
        /// Same pattern one level down: province is rebound from the sub-area, and city area and
        /// city are reset.
        /// </summary>
        private void ddl_SubArea_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (ddl_SubArea.SelectedValue != "-1")
            {
                BindClass.BindDropDownList(ddl_Province, CommonClass.GetProvinceList(CurrentUserCode.ToString(), ddl_SubArea.SelectedValue), "provinceName", "provinceId", "--请选择--", "-1", true);
            }
            else
            {
                ddl_Province.Items.Clear();
                ddl_Province.Items.Insert(0, new ListItem("--请选择--", "-1"));
            }
            ddl_CityArea.Items.Clear();
            ddl_CityArea.Items.Insert(0, new ListItem("--请选择--", "-1"));
            ddl_City.Items.Clear();
            ddl_City.Items.Insert(0, new ListItem("--请选择--", "-1"));

        }
        /// <summary>
        /// Province change rebinds city areas and resets the city list.
        /// </summary>
        private void ddl_Province_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (ddl_Province.SelectedValue != "-1")
            {
                BindClass.BindDropDownList(ddl_CityArea, CommonClass.GetCityAreaList(CurrentUserCode.ToString(), ddl_Province.SelectedValue), "CityAreaName", "CityAreaId", "--请选择--", "-1", true);
            }
            else
            {
                ddl_CityArea.Items.Clear();
                ddl_CityArea.Items.Insert(0, new ListItem("--请选择--", "-1"));
            }
            ddl_City.Items.Clear();
            ddl_City.Items.Insert(0, new ListItem("--请选择--", "-1"));
        }
        /// <summary>
        /// Last level of the cascade; only the city list depends on the city area.
        /// </summary>
        private void ddl_CityArea_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (ddl_CityArea.SelectedValue != "-1")
            {
                BindClass.BindDropDownList(ddl_City, CommonClass.GetCityList(CurrentUserCode.ToString(), ddl_CityArea.SelectedValue), "CityName", "CityId", "--请选择--", "-1", true);
            }
            else
            {
                ddl_City.Items.Clear();
                ddl_City.Items.Insert(0, new ListItem("--请选择--", "-1"));
            }
        }
        #region 分页控件方法
        /// <summary>
        /// NextPageClick 事件处理程序
        /// </summary>
        /// <param name="src"></param>
        /// <param name="e"></param>
        private void AspNetPager1_PageChanged(Object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            // The new index is set before rebinding, and the saved WHERE fragment is reused, so
            // paging keeps the filter of the last search.
            AspNetPager1.CurrentPageIndex = e.NewPageIndex;
            databind(ViewState["where"].ToString());
        }
        #endregion
        private void btn_select_Click(object sender, System.EventArgs e)
        {
            // The fragment is kept in ViewState so later page changes query with the same filter.
            ViewState["where"] = GetStrWhere();
            databind(ViewState["where"].ToString());

        }
        private static string EscapeSql(string value)
        {
            // Doubles single quotes so the text stays inside its quoted SQL literal; O'Neil
            // becomes O''Neil. Null is returned unchanged.
            return value == null ? value : value.Replace("'", "''");
        }
        private string GetStrWhere()
        {
            string strWhere;
            // Begins with 1=1 so every later clause can start with " and "; the operator's area
            // filter is always included.
            strWhere = " 1=1  and " + ViewState["RightUser"].ToString();

            // When the check box is ticked, only the area-type text search applies, and all other
            // inputs are ignored.
            if (chk_.Checked)
            {
                // Values 0 to 4 choose the Area, SubArea, Province, CityArea or City columns; any
                // other value adds nothing. Each case matches rows whose ID or name contains the
                // typed text; for example, value 2 with text "11" gives " and (ProvinceID like
                // '%11%' or Province like'%11%') ".
                switch (ddl_AreaType.SelectedValue)
                {
                    case "0":
                        strWhere += " and (AreaID like '%" + EscapeSql(txt_areatype.Text.Trim()) + "%' or Area like'%" + EscapeSql(txt_areatype.Text.Trim()) + "%') ";
                        break;
                    case "1":
                        strWhere += " and (SubAreaID like '%" + EscapeSql(txt_areatype.Text.Trim()) + "%' or SubArea like'%" + EscapeSql(txt_areatype.Text.Trim()) + "%') ";
                        break;
                    case "2":
                        strWhere += " and (ProvinceID like '%" + EscapeSql(txt_areatype.Text.Trim()) + "%' or Province like'%" + EscapeSql(txt_areatype.Text.Trim()) + "%') ";
                        break;
                    case "3":
                        strWhere += " and (CityAreaID like '%" + EscapeSql(txt_areatype.Text.Trim()) + "%' or CityArea like'%" + EscapeSql(txt_areatype.Text.Trim()) + "%') ";
                        break;
                    case "4":
                        strWhere += " and (CityID like '%" + EscapeSql(txt_areatype.Text.Trim()) + "%' or City like'%" + EscapeSql(txt_areatype.Text.Trim()) + "%') ";
                        break;


                }
            }
            else
            {
                // Text boxes become "contains" LIKE tests only when non-blank after trimming.
                if (txt_UserID.Text.Trim() != "")
                {
                    strWhere += " and UserID like '%" + EscapeSql(txt_UserID.Text.Trim()) + "%'";
                }
                if (txt_UserName.Text.Trim() != "")
                {
                    strWhere += " and UserName like '%" + EscapeSql(txt_UserName.Text.Trim()) + "%'";
                }
                if (ddl_type.SelectedValue != "-1")
                {
                    // a second-level type is the user's SMS_DLXUserType row, as below: UserTypeID is the first level's
                    strWhere += " and A.UserID in (select UserID  from  SMS_DLXUserType where UserTypeID='" + ddl_type.SelectedValue + "')";
                }
                // Each drop-down adds an equality test unless it still shows the "-1" placeholder.
                if (ddl_System.SelectedValue != "-1")
                {
                    strWhere += " and SystemID='" + ddl_System.SelectedValue + "'";
                }
                if (ddl_area.SelectedValue != "-1")
                {
                    strWhere += " and AreaID='" + ddl_area.SelectedValue + "'";
                }
                if (ddl_SubArea.SelectedValue != "-1")
                {
                    strWhere += " and SubAreaID='" + ddl_SubArea.SelectedValue + "'";
                }
                if (ddl_Province.SelectedValue != "-1")
                {
                    strWhere += " and ProvinceID='" + ddl_Province.SelectedValue + "'";
                }
                if (ddl_CityArea.SelectedValue != "-1")
                {
                    strWhere += " and CityAreaID='" + ddl_CityArea.SelectedValue + "'";
                }
                if (ddl_City.SelectedValue != "-1")
                {
                    strWhere += " and CityID='" + ddl_City.SelectedValue + "'";
                }
                if (ddl_SystemType.SelectedValue != "-1")
                {
                    // The system-type list's value is compared with the UserTypeID column of the
                    // user rows.
                    strWhere += " and UserTypeID='" + ddl_SystemType.SelectedValue + "'";
                }
                if (ddl_type.SelectedValue != "-1")
                {
                    strWhere += " and A.UserID in (select UserID  from  SMS_DLXUserType where UserTypeID='" + ddl_type.SelectedValue + "')";
                }
            }
            return strWhere;
        }
        /// <summary>
        /// 自选列表命令事件处理程序
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        private void dg_UserList_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // Sort commands are handled nowhere else in this class and return before the row
            // lookup, so they never read CommandArgument.
            if (e.CommandName.ToLower() == "sort")
            {
                return;
            }
            // CommandArgument holds the row index set in dg_UserList_ItemDataBound, and the first
            // cell of that row supplies the user code.
            String strCode = dg_UserList.Items[Convert.ToInt32(e.CommandArgument)].Cells[0].Text;
            switch (e.CommandName.ToLower())
            {
                case "u":
                    // Command "u" opens the edit page for that user code; other command names do
                    // nothing.
                    Response.Redirect("UserInfoEdit.aspx?id=" + strCode);
                    break;
            }
        }

        private void dg_UserList_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Header, footer and pager items have an ItemIndex of -1, so only data rows are
            // handled.
            if (e.Item.ItemIndex >= 0)
            {
                Button bt_update = (Button)e.Item.FindControl("btn_Update");
                // Storing the row index lets ItemCommand find this row again in dg_UserList.Items
                // on postback.
                bt_update.CommandArgument = e.Item.ItemIndex.ToString();
                // The edit button is disabled when the row's third cell reads 无效.
                if (e.Item.Cells[2].Text == "无效")
                {
                    bt_update.Enabled = false;
                }
            }

        }


        private void btn_UpdatePL_Click(object sender, System.EventArgs e)
        {
            // Moves to the UpdateUsers.aspx page without passing any selection.
            Response.Redirect("UpdateUsers.aspx");
        }

        private void GetUserTypeList()
        {
            DataTable dt = dal_usertypeinfo.GetList("").Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Hashtable.Add throws if a UserTypeID appears twice in the result.
                ht.Add(dt.Rows[i]["UserTypeID"].ToString(), dt.Rows[i]["UserTypeName"].ToString());
            }
            // Saving to ViewState is what lets Page_Load restore ht on the next postback.
            ViewState["ht"] = ht;
        }
    }
}
