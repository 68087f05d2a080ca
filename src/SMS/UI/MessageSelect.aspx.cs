/*
 * Lists sent-message history one page at a time. Every query is limited by the current user's
 * access filter and by the chosen search criteria. On the first request the page saves that access
 * filter in ViewState and fills the year and cascading drop-down lists. It then shows the current
 * calendar month. The active WHERE fragment lives in ViewState["where"], so pager clicks reuse it,
 * while the search button rebuilds it through GetStrWhere and returns to page 1. Selection
 * handlers refill the next list in the system→type→subtype and
 * area→subarea→province→city-area→city chains, and each bound data row gets a client-side detail
 * button.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Wuqi.Webdiyer;
using SMS.Common;
using System.Data.Sql;
namespace SMS.UI
{
    /// <summary>
    /// 已发短信查询
    /// </summary>
    public class MessageSelect : SMS.Common.PageBase
    {
        /// <summary>
        /// These protected control fields are bound by ASP.NET to the controls with the same IDs in
        /// the page markup.
        /// </summary>
        protected TextBox txt_UserID;
        protected TextBox txt_UserName;
        protected DropDownList dpl_System;
        protected DropDownList dpl_area;
        protected DropDownList dpl_SubArea;
        protected DropDownList dpl_Province;
        protected DropDownList dpl_CityArea;
        protected DropDownList dpl_City;
        /// <summary>
        /// When checked, GetStrWhere applies only the free-text area match chosen by dpl_AreaType
        /// and txt_areatype. The user, type, region, status and date-box conditions are skipped.
        /// </summary>
        protected CheckBox chk_;
        protected DropDownList dpl_AreaType;
        protected TextBox txt_areatype;
        protected Button btn_select;
        protected DataGrid DataGrid1;
        protected DropDownList dpl_SendStatus;
        protected DropDownList dpl_Year;
        protected DropDownList dpl_Month;
        protected TextBox txt_StartTime;
        protected TextBox txt_EndTime;
        protected AspNetPager AspNetPager1;
        protected DropDownList ddl_type;
        protected DropDownList dpl_type;

        /// <summary>
        /// Source of the paged history rows and the total count used by databind.
        /// </summary>
        protected SMS.DAL.SMS_MessageReceiveHistory dal_history = new SMS.DAL.SMS_MessageReceiveHistory();
        protected SMS.DAL.SMS_UserTypeInfo dal_usertypeinfo = new SMS.DAL.SMS_UserTypeInfo();
        protected SMS.DAL.SMS_COMMONDATA dal_commondata = new SMS.DAL.SMS_COMMONDATA();
        protected SMS.DAL.SMS_UserInfo dal_userinfo = new SMS.DAL.SMS_UserInfo();
        private void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // Computed once per page visit and kept in ViewState so postbacks reuse it. It is
                // ANDed into both the default WHERE string and every string GetStrWhere builds.
                this.ViewState["RightUser"] = this.dal_userinfo.GetFliterStringByUserID(this.CurrentUserCode);
                DateBind();
                // datediff(month, SendTime, now)=0 keeps only messages sent in the current
                // calendar month, for example a March send viewed in March gives 0. Like every
                // fragment here, the string begins with " and ".
                this.ViewState["where"] = " and datediff(month,SendTime,'" + DateTime.Now.ToString() + "')=0 and " + this.ViewState["RightUser"].ToString();
                initdata();
                databind(this.ViewState["where"].ToString());
            }
        }

        /// <summary>
        /// InitializeComponent attaches the handlers before base.OnInit runs. Page_Load runs only
        /// because it is subscribed to Load there.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.dpl_System.SelectedIndexChanged += new EventHandler(this.dpl_System_SelectedIndexChanged);
            this.dpl_type.SelectedIndexChanged += new EventHandler(this.dpl_type_SelectedIndexChanged);
            this.dpl_area.SelectedIndexChanged += new EventHandler(this.dpl_area_SelectedIndexChanged);
            this.dpl_SubArea.SelectedIndexChanged += new EventHandler(this.dpl_SubArea_SelectedIndexChanged);
            this.dpl_Province.SelectedIndexChanged += new EventHandler(this.dpl_Province_SelectedIndexChanged);
            this.dpl_CityArea.SelectedIndexChanged += new EventHandler(this.dpl_CityArea_SelectedIndexChanged);
            this.btn_select.Click += new EventHandler(this.btn_select_Click);
            this.DataGrid1.ItemDataBound += new DataGridItemEventHandler(this.DataGrid1_ItemDataBound);
            this.AspNetPager1.PageChanged += new PageChangedEventHandler(this.AspNetPager1_PageChanged);
            this.Load += new EventHandler(this.Page_Load);
        }
        #region 绑定以及事件

        /// <summary>
        /// 初始化日期
        /// </summary>
        private void DateBind()
        {

            // The year list runs from 2009 up to and including the current year. If the current
            // year is two past the start year, the list has three items.
            int iniyear = 2009;
            int curyear = DateTime.Now.Year;
            ListItem li;
            for (int i = iniyear; i <= curyear; i++)
            {
                li = new ListItem();
                li.Text = i.ToString();
                li.Value = i.ToString();
                this.dpl_Year.Items.Add(li);
            }
            // PadLeft(2,'0') leaves a four-digit year unchanged but turns a month such as 3 into
            // "03". The month list's item values must therefore be two-digit strings for this
            // assignment to find a match.
            this.dpl_Year.SelectedValue = curyear.ToString().PadLeft(2, '0');
            this.dpl_Month.SelectedValue = DateTime.Now.Month.ToString().PadLeft(2, '0');
        }

        private void AspNetPager1_PageChanged(object src, PageChangedEventArgs e)
        {
            // The new index must be stored first, because databind reads CurrentPageIndex when it
            // asks for rows.
            AspNetPager1.CurrentPageIndex = e.NewPageIndex;
            // Reuses the saved WHERE string, so moving between pages keeps the last search.
            databind(this.ViewState["where"].ToString());
        }

        /// <summary>
        /// 数据绑定
        /// </summary>
        /// <param name="strWhere"></param>
        private void databind(string strWhere)
        {
            // Asks for 20 rows of the current page ordered by SendTime. Table 0 holds the page's
            // rows and table 1 holds the total count in its first cell.
            DataSet ds = this.dal_history.GetList(strWhere, 20, AspNetPager1.CurrentPageIndex, "SendTime", 0, this.CurrentUserCode);
            // RecordCount is set before the info text is built, so PageCount below reflects the
            // new total.
            AspNetPager1.RecordCount = Convert.ToInt32(ds.Tables[1].Rows[0][0].ToString());
            this.DataGrid1.DataSource = ds.Tables[0];
            this.DataGrid1.DataBind();
            // Builds the HTML info text as total items, then current page / page count.
            AspNetPager1.CustomInfoText = "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;共&nbsp;<font color=\"blue\">" + AspNetPager1.RecordCount.ToString() + "</font>&nbsp;项";
            AspNetPager1.CustomInfoText += " 当前页：<font color=\"red\">" + AspNetPager1.CurrentPageIndex.ToString() + "</font>";
            AspNetPager1.CustomInfoText += " /<font color=\"blue\">" + AspNetPager1.PageCount.ToString() + "</font>";
        }

        private void btn_select_Click(object sender, EventArgs e)
        {
            // The rebuilt filter is saved so later pager clicks keep it. The pager returns to page
            // 1 because the new result may have fewer pages than the old page index.
            this.ViewState["where"] = GetStrWhere();
            AspNetPager1.CurrentPageIndex = 1;
            databind(this.ViewState["where"].ToString());
        }

        /// <summary>
        /// 数据初始化
        /// </summary>
        private void initdata()
        {
            // "-1" is the "no selection" value that GetStrWhere and all the cascade handlers test
            // for. Each dependent list starts with only this placeholder.
            this.dpl_City.Items.Insert(0, new ListItem("--请选择--", "-1"));
            this.dpl_CityArea.Items.Insert(0, new ListItem("--请选择--", "-1"));
            this.dpl_Province.Items.Insert(0, new ListItem("--请选择--", "-1"));
            this.dpl_SubArea.Items.Insert(0, new ListItem("--请选择--", "-1"));
            this.dpl_type.Items.Insert(0, new ListItem("--请选择--", "-1"));
            this.ddl_type.Items.Insert(0, new ListItem("--请选择--", "-1"));
            // Only the two top-level lists, area and system, are loaded from the database here,
            // scoped to the current user's code. The lower levels are filled by the selection
            // handlers.
            BindClass.BindDropDownList(this.dpl_area, CommonClass.GetAreaList(this.CurrentUserCode.ToString()), "areaname", "areaid", "--请选择--", "-1", true);
            BindClass.BindDropDownList(this.dpl_System, CommonClass.GetSystemList(this.CurrentUserCode.ToString()), "SystemName", "SystemID", "--请选择--", "-1", true);

        }
        private void dpl_System_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing a system loads its types, and choosing the placeholder resets the type
            // list. Either way ddl_type is reset, because its items depend on the type selection.
            if (this.dpl_System.SelectedItem.Value != "-1")
            {
                BindClass.BindDropDownList(this.dpl_type, CommonClass.GetSystemTypeList(this.CurrentUserCode.ToString(), this.dpl_System.SelectedValue), "usertypename", "usertypeid", "--请选择--", "-1", true);
            }
            else
            {
                this.dpl_type.Items.Clear();
                this.dpl_type.Items.Insert(0, new ListItem("--请选择--", "-1"));
            }
            this.ddl_type.Items.Clear();
            this.ddl_type.Items.Insert(0, new ListItem("--请选择--", "-1"));
        }
        private void dpl_type_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.dpl_type.SelectedItem.Value != "-1")
            {
                // The subtype list is loaded using both the selected system and the selected type.
                BindClass.BindDropDownList(this.ddl_type, CommonClass.GetUserTypeList(this.CurrentUserCode.ToString(), this.dpl_System.SelectedValue, this.dpl_type.SelectedValue), "usertypename", "usertypeid", "--请选择--", "-1", true);
            }
            else
            {
                this.ddl_type.Items.Clear();
                this.ddl_type.Items.Insert(0, new ListItem("--请选择--", "-1"));
            }
        }

        #region Area级联影响
        /// <summary>
        /// A new area reloads the subarea list. Province, city area and city are always reset, so
        /// none of them keeps a value that belongs to the previous area.
        /// </summary>
        private void dpl_area_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.dpl_area.SelectedItem.Value != "-1")
            {
                BindClass.BindDropDownList(this.dpl_SubArea, CommonClass.GetSubAreaList(this.CurrentUserCode.ToString(), this.dpl_area.SelectedValue), "subareaname", "subareaid", "--请选择--", "-1", true);
            }
            else
            {
                this.dpl_SubArea.Items.Clear();
                this.dpl_SubArea.Items.Insert(0, new ListItem("--请选择--", "-1"));
            }
            this.dpl_Province.Items.Clear();
            this.dpl_Province.Items.Insert(0, new ListItem("--请选择--", "-1"));
            this.dpl_CityArea.Items.Clear();
            this.dpl_CityArea.Items.Insert(0, new ListItem("--请选择--", "-1"));
            this.dpl_City.Items.Clear();
            this.dpl_City.Items.Insert(0, new ListItem("--请选择--", "-1"));
        }
        private void dpl_SubArea_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same pattern one level down: a subarea loads provinces and clears the two levels
            // below.
            if (this.dpl_SubArea.SelectedValue != "-1")
            {
                BindClass.BindDropDownList(this.dpl_Province, CommonClass.GetProvinceList(this.CurrentUserCode.ToString(), this.dpl_SubArea.SelectedValue), "provinceName", "provinceId", "--请选择--", "-1", true);
            }
            else
            {
                this.dpl_Province.Items.Clear();
                this.dpl_Province.Items.Insert(0, new ListItem("--请选择--", "-1"));
            }
            this.dpl_CityArea.Items.Clear();
            this.dpl_CityArea.Items.Insert(0, new ListItem("--请选择--", "-1"));
            this.dpl_City.Items.Clear();
            this.dpl_City.Items.Insert(0, new ListItem("--请选择--", "-1"));
        }
        private void dpl_Province_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A province loads city areas and always clears the city list.
            if (this.dpl_Province.SelectedValue != "-1")
            {
                BindClass.BindDropDownList(this.dpl_CityArea, CommonClass.GetCityAreaList(this.CurrentUserCode.ToString(), this.dpl_Province.SelectedValue), "CityAreaName", "CityAreaId", "--请选择--", "-1", true);
            }
            else
            {
                this.dpl_CityArea.Items.Clear();
                this.dpl_CityArea.Items.Insert(0, new ListItem("--请选择--", "-1"));
            }
            this.dpl_City.Items.Clear();
            this.dpl_City.Items.Insert(0, new ListItem("--请选择--", "-1"));
        }
        private void dpl_CityArea_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The last level of the chain, so there are no lists below it to reset.
            if (this.dpl_CityArea.SelectedValue != "-1")
            {
                BindClass.BindDropDownList(this.dpl_City, CommonClass.GetCityList(this.CurrentUserCode.ToString(), this.dpl_CityArea.SelectedValue), "CityName", "CityId", "--请选择--", "-1", true);
            }
            else
            {
                this.dpl_City.Items.Clear();
                this.dpl_City.Items.Insert(0, new ListItem("--请选择--", "-1"));
            }
        }
        #endregion
        #endregion
        #region 数据帮定选择
        /// <summary>
        /// 获取选择的where条件语句
        /// </summary>
        /// <returns></returns>
        private string GetStrWhere()
        {
            // Every search starts from the user's access filter, so the criteria below can only
            // narrow it.
            string strWhere = "  and " + this.ViewState["RightUser"].ToString();
            // The year/month filter is used only when both date boxes are empty. With year Y and
            // month "03" the literal is Y-03-01, and datediff(month,...)=0 keeps sends in that
            // month.
            if (this.txt_StartTime.Text == "" && this.txt_EndTime.Text == "")
            {
                //没有发送日期时按所选年月
                strWhere = strWhere + " and datediff(month,SendTime,'" + this.dpl_Year.SelectedValue + "-" + this.dpl_Month.SelectedValue + "-01')=0";
            }
            // Checkbox mode matches one region level chosen by dpl_AreaType: "0" area, "1"
            // subarea, "2" province, "3" city area, "4" city. The trimmed text is wrapped in % and
            // can match anywhere in either the ID or the name column. Any other value adds
            // nothing.
            if (this.chk_.Checked)
            {
                //是否点击selectedcheck
                switch (this.dpl_AreaType.SelectedValue)
                {
                    case "0":
                        // The search text is trimmed and passed through ReplaceSqlDangerCode
                        // before being placed inside the LIKE patterns.
                        strWhere = strWhere + " and (B.AreaID like '%" + SMS.Common.CommonClass.ReplaceSqlDangerCode(this.txt_areatype.Text.Trim()) + "%' or B.Area like'%" + SMS.Common.CommonClass.ReplaceSqlDangerCode(this.txt_areatype.Text.Trim()) + "%') ";
                        break;
                    case "1":
                        strWhere = strWhere + " and (B.SubAreaID like '%" + SMS.Common.CommonClass.ReplaceSqlDangerCode(this.txt_areatype.Text.Trim()) + "%' or B.SubArea like'%" + SMS.Common.CommonClass.ReplaceSqlDangerCode(this.txt_areatype.Text.Trim()) + "%') ";
                        break;
                    case "2":
                        strWhere = strWhere + " and (B.ProvinceID like '%" + SMS.Common.CommonClass.ReplaceSqlDangerCode(this.txt_areatype.Text.Trim()) + "%' or B.Province like'%" + SMS.Common.CommonClass.ReplaceSqlDangerCode(this.txt_areatype.Text.Trim()) + "%') ";
                        break;
                    case "3":
                        strWhere = strWhere + " and (B.CityAreaID like '%" + SMS.Common.CommonClass.ReplaceSqlDangerCode(this.txt_areatype.Text.Trim()) + "%' or B.CityArea like'%" + SMS.Common.CommonClass.ReplaceSqlDangerCode(this.txt_areatype.Text.Trim()) + "%') ";
                        break;
                    case "4":
                        strWhere = strWhere + " and (B.CityID like '%" + SMS.Common.CommonClass.ReplaceSqlDangerCode(this.txt_areatype.Text.Trim()) + "%' or B.City like'%" + SMS.Common.CommonClass.ReplaceSqlDangerCode(this.txt_areatype.Text.Trim()) + "%') ";
                        break;
                }
            }
            else
            {
                // In normal mode each filled text box and each list not on "-1" adds its own AND
                // condition, so all chosen criteria must hold together.
                if (this.txt_UserID.Text.Trim() != "")
                {
                    strWhere = strWhere + " and B.UserID like '%" + SMS.Common.CommonClass.ReplaceSqlDangerCode(this.txt_UserID.Text.Trim()) + "%'";
                }
                if (this.txt_UserName.Text.Trim() != "")
                {
                    strWhere = strWhere + " and A.UserName like '%" + SMS.Common.CommonClass.ReplaceSqlDangerCode(this.txt_UserName.Text.Trim()) + "%'";
                }
                if (this.dpl_type.SelectedValue != "-1")
                {
                    strWhere = strWhere + " and A.UserTypeID='" + this.dpl_type.SelectedValue + "'";
                }
                if (this.ddl_type.SelectedValue != "-1")
                {
                    // The subtype is matched through user membership in SMS_DLXUserType, not
                    // through A.UserTypeID.
                    strWhere = strWhere + " and A.UserID in (select UserID from SMS_DLXUserType where UserTypeID='" + this.ddl_type.SelectedValue + "')";
                }
                if (this.dpl_System.SelectedValue != "-1")
                {
                    strWhere = strWhere + " and B.SystemID='" + this.dpl_System.SelectedValue + "'";
                }
                if (this.dpl_area.SelectedValue != "-1")
                {
                    strWhere = strWhere + " and A.AreaID='" + this.dpl_area.SelectedValue + "'";
                }
                if (this.dpl_SubArea.SelectedValue != "-1")
                {
                    strWhere = strWhere + " and A.SubAreaID='" + this.dpl_SubArea.SelectedValue + "'";
                }
                if (this.dpl_Province.SelectedValue != "-1")
                {
                    strWhere = strWhere + " and A.ProvinceID='" + this.dpl_Province.SelectedValue + "'";
                }
                if (this.dpl_CityArea.SelectedValue != "-1")
                {
                    strWhere = strWhere + " and A.CityAreaID='" + this.dpl_CityArea.SelectedValue + "'";
                }
                if (this.dpl_City.SelectedValue != "-1")
                {
                    strWhere = strWhere + " and A.CityID='" + this.dpl_City.SelectedValue + "'";
                }
                if (this.dpl_SendStatus.SelectedValue != "-1")
                {
                    // The chosen send-status value is compared with IsSuccess as a string literal.
                    strWhere = strWhere + " and IsSuccess='" + this.dpl_SendStatus.SelectedValue + "'";
                }
                // Start-date text that fails to parse adds no condition, but because the box is
                // not empty the month filter above was also skipped.
                if (this.txt_StartTime.Text != "")
                {
                    DateTime startTime;
                    if (DateTime.TryParse(this.txt_StartTime.Text, out startTime))
                    {
                        // datediff(day, SendTime, start) equals start minus send day. For example,
                        // start day 10 and send day 12 give -2, which passes ≤0, so only sends on
                        // or after the start day remain. The yyyyMMdd form is read the same way
                        // regardless of the server's date settings.
                        strWhere = strWhere + " and datediff(day,SendTime,'" + startTime.ToString("yyyyMMdd") + "')<=0 ";
                    }
                }
                if (this.txt_EndTime.Text != "")
                {
                    DateTime endTime;
                    if (DateTime.TryParse(this.txt_EndTime.Text, out endTime))
                    {
                        // The comparison is in whole days, so any send on the end day itself gives
                        // 0 and is kept.
                        strWhere = strWhere + " and datediff(day,SendTime,'" + endTime.ToString("yyyyMMdd") + "')>=0 ";
                    }
                }
            }
            return strWhere;
        }
        #endregion
        private void DataGrid1_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            if (e.CommandName.ToLower() == "sort")
            {
            }
        }
        private void DataGrid1_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            // Header, footer and pager items have ItemIndex -1, so only data rows get the button
            // script.
            if (e.Item.ItemIndex > -1)
            {
                // Each data row's template must contain a Button with ID btn_Detail, otherwise the
                // cast yields null and setting Attributes throws.
                Button btn = (Button)e.Item.FindControl("btn_Detail");
                // The text of the row's eighth cell (index 7) becomes the id query value for
                // MessageDetail.aspx. Returning the dialog result lets a false return cancel the
                // button's postback.
                btn.Attributes.Add("onclick", "return dialog('#','MessageDetail.aspx?id=" + e.Item.Cells[7].Text + "','短信内容查看',200,150);");
            }

        }

        private void btn_UpdatePL_Click(object sender, EventArgs e)
        {
            Response.Redirect("UpdateUsers.aspx");
        }
    }
}
