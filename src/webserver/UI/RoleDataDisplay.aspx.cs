/*
 * A pop-up page for picking several values of one kind for a role, chosen by the ListType query
 * string: systems, products, user types, levels, areas, subareas, provinces, city areas or cities.
 * On first load it fetches the choices, keeps them in Session["RoleDataListDataset"] and ticks the
 * names already stored in the RoleDataListStruct held in Session["RoleDataListStruct"]. Several
 * kinds are filtered by the selection made one level up (levels by user types, subareas by areas,
 * provinces by subareas, city areas by provinces, cities by city areas), so those kinds depend on
 * the parent list being picked first. On OK it writes the ticked IDs and names back into that
 * struct as comma-joined strings, stores the struct back in the session, and closes the window
 * with window.returnValue set to true; Cancel closes it with false.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using SMS.Common;
using SMS.WebFunction;
using SMS.DAL;
using SMS.IDAL;


namespace SMS.UI
{
    /// <summary>
    /// 角色授权中用于编辑多权限数据的共通界面
    /// </summary>
    public class RoleDataDisplay : PageBase
    {
        protected System.Web.UI.WebControls.Button btn_Ok;
        /// <summary>
        /// Items line up one to one with the rows of the first table in the cached dataset; both
        /// CheckBoxListChecked and btn_Ok_Click rely on the same index pointing at the same row.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBoxList chk_DataList;
        protected System.Web.UI.WebControls.Button btn_Cancel;
        protected System.Web.UI.WebControls.CheckBox chk_SelectAll;
        protected System.Web.UI.WebControls.Label lbl_title;

        protected override void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            InitializeComponent();
            // Handlers are attached in InitializeComponent before base.OnInit, so Page_Load runs
            // on the Load event.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.btn_Ok.Click += new System.EventHandler(this.btn_Ok_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        #region 页面事件处理
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {
                // The page expires at once, so reopening the dialog fetches a fresh copy and shows
                // the current selections instead of a cached page.
                Response.Expires = 0;

                // Cancel is handled only in the browser: it returns false to the caller and closes
                // the window without posting back, so the session struct stays unchanged.
                btn_Cancel.Attributes.Add("onclick", "window.returnValue = false; window.close();");

                RoleDataListStruct rdls = (RoleDataListStruct)Session["RoleDataListStruct"];
                SMS_RoleInfoDAL roleinfodal = new SMS_RoleInfoDAL();
                System.Data.DataSet ds = new System.Data.DataSet();

                try
                {
                    string listtype = Request.QueryString["ListType"];
                    // The list type is kept in view state because btn_Ok_Click runs on a postback
                    // and needs to know which fields of the struct to write.
                    ViewState["ListType"] = listtype;

                    if (listtype == ListType.System.ToString())
                    {
                        ds = roleinfodal.SelectDataList(string.Empty, ListType.System);
                        // The dataset is cached in the session so btn_Ok_Click can map checked
                        // item indexes back to the id and shortname columns of the same rows.
                        Session["RoleDataListDataset"] = ds;
                        BindClass.BindCheckBoxList(chk_DataList, ds, "longname", "id");
                        CheckBoxListChecked(ds, rdls.SystemNameList);
                        lbl_title.Text = "请选择系统名称";
                    }
                    else if (listtype == ListType.Product.ToString())
                    {
                        ds = roleinfodal.SelectDataList(string.Empty, ListType.Product);
                        Session["RoleDataListDataset"] = ds;
                        BindClass.BindCheckBoxList(chk_DataList, ds, "longname", "id");
                        CheckBoxListChecked(ds, rdls.ProductNameList);
                        lbl_title.Text = "请选择产品名称";
                    }
                    else if (listtype == ListType.Type.ToString())
                    {
                        ds = roleinfodal.SelectDataList(string.Empty, ListType.Type);
                        Session["RoleDataListDataset"] = ds;
                        BindClass.BindCheckBoxList(chk_DataList, ds, "longname", "id");
                        CheckBoxListChecked(ds, rdls.TypeList);
                        lbl_title.Text = "请选择用户类型";
                    }
                    else if (listtype == ListType.Level.ToString())
                    {
                        // Levels are filtered by the chosen user-type names, because the struct
                        // stores only names for types.
                        ds = roleinfodal.SelectDataList(rdls.TypeList, ListType.Level);
                        Session["RoleDataListDataset"] = ds;
                        BindClass.BindCheckBoxList(chk_DataList, ds, "longname", "id");
                        CheckBoxListChecked(ds, rdls.LevelList);
                        lbl_title.Text = "请选择用户级别";
                    }
                    else if (listtype == ListType.Area.ToString())
                    {
                        ds = roleinfodal.SelectDataList(string.Empty, ListType.Area);
                        Session["RoleDataListDataset"] = ds;
                        BindClass.BindCheckBoxList(chk_DataList, ds, "longname", "id");
                        CheckBoxListChecked(ds, rdls.AreaNameList);
                        lbl_title.Text = "请选择大区";
                    }
                    else if (listtype == ListType.Subarea.ToString())
                    {
                        // Subareas are filtered by the chosen area IDs; the province, city-area
                        // and city branches below follow the same pattern, one level down each.
                        ds = roleinfodal.SelectDataList(rdls.AreaIDList, ListType.Subarea);
                        Session["RoleDataListDataset"] = ds;
                        BindClass.BindCheckBoxList(chk_DataList, ds, "longname", "id");
                        CheckBoxListChecked(ds, rdls.SubareaNameList);
                        lbl_title.Text = "请选择分区";
                    }
                    else if (listtype == ListType.Province.ToString())
                    {
                        ds = roleinfodal.SelectDataList(rdls.SubareaIDList, ListType.Province);
                        Session["RoleDataListDataset"] = ds;
                        BindClass.BindCheckBoxList(chk_DataList, ds, "longname", "id");
                        CheckBoxListChecked(ds, rdls.ProvinceNameList);
                        lbl_title.Text = "请选择省份";
                    }
                    else if (listtype == ListType.CityArea.ToString())
                    {
                        ds = roleinfodal.SelectDataList(rdls.ProvinceIDList, ListType.CityArea);
                        Session["RoleDataListDataset"] = ds;
                        BindClass.BindCheckBoxList(chk_DataList, ds, "longname", "id");
                        CheckBoxListChecked(ds, rdls.CityAreaNameList);
                        lbl_title.Text = "请选择地市";
                    }
                    else if (listtype == ListType.City.ToString())
                    {
                        ds = roleinfodal.SelectDataList(rdls.CityAreaIDList, ListType.City);
                        Session["RoleDataListDataset"] = ds;
                        BindClass.BindCheckBoxList(chk_DataList, ds, "longname", "id");
                        CheckBoxListChecked(ds, rdls.CityNameList);
                        lbl_title.Text = "请选择城市";
                    }
                }
                catch (Exception ex)
                {
                    // Any failure while loading is shown as a browser alert with the exception
                    // message, and the list is left as far as it got.
                    SMS.WebFunction.Common.Alert(ex.Message);
                }
            }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 绑定checkboxlist时检查选中项
        /// </summary>
        public void CheckBoxListChecked(System.Data.DataSet ds, string name)
        {
            // The stored names are a comma-joined string, as written by btn_Ok_Click; for example
            // "A,C" splits into "A" and "C", and each row whose shortname equals one of them gets
            // its checkbox ticked.
            string[] group1 = name.Split(',');
            for (int i = 0; i < group1.Length; i++)
            {
                for (int i1 = 0; i1 < ds.Tables[0].Rows.Count; i1++)
                {
                    if (ds.Tables[0].Rows[i1]["shortname"].ToString() == group1[i])
                    {
                        // Row index i1 is used as the checkbox index, which holds only while the
                        // list is bound from this same dataset in row order.
                        chk_DataList.Items[i1].Selected = true;
                    }
                }
            }
        }
        #endregion

        #region 事件处理
        private void btn_Ok_Click(object sender, System.EventArgs e)
        {
            // Reads the dataset cached by Page_Load, so the checkbox indexes refer to the same
            // rows that were shown.
            System.Data.DataSet ds = (System.Data.DataSet)Session["RoleDataListDataset"];
            System.Data.DataRowCollection drc = ds.Tables[0].Rows;
            string allid = string.Empty;
            string allname = string.Empty;

            for (int i = 0; i < chk_DataList.Items.Count; i++)
            {
                if (chk_DataList.Items[i].Selected)
                {
                    // Each ticked row adds its id and shortname followed by a comma; for example
                    // ticking rows with ids 3 and 7 builds "3,7,".
                    allid +=  drc[i]["id"].ToString() + ",";
                    allname += drc[i]["shortname"].ToString() + ",";
                }
            }
            // The trailing comma is removed only when something was ticked, so "3,7," becomes
            // "3,7", and an empty selection leaves both strings empty, which clears that kind in
            // the struct.
            if (allid.Length > 0)
            {
                allid = allid.Substring(0, allid.Length - 1);
                allname = allname.Substring(0, allname.Length - 1);
            }

            string listtype = this.ViewState["ListType"].ToString();
            RoleDataListStruct rdls = (RoleDataListStruct)Session["RoleDataListStruct"];
            if (listtype == ListType.System.ToString())
            {
                rdls.SystemIDList = allid;
                rdls.SystemNameList = allname;
            }
            else if (listtype == ListType.Product.ToString())
            {
                rdls.ProductIDList = allid;
                rdls.ProductNameList = allname;
            }
            else if (listtype == ListType.Type.ToString())
            {
                // User types and levels keep only the comma-joined names; no ID list is stored for
                // them.
                rdls.TypeList = allname;
            }
            else if (listtype == ListType.Level.ToString())
            {
                rdls.LevelList = allname;
            }
            else if (listtype == ListType.Area.ToString())
            {
                rdls.AreaIDList = allid;
                rdls.AreaNameList = allname;
            }
            else if (listtype == ListType.Subarea.ToString())
            {
                rdls.SubareaIDList = allid;
                rdls.SubareaNameList = allname;
            }
            else if (listtype == ListType.Province.ToString())
            {
                rdls.ProvinceIDList = allid;
                rdls.ProvinceNameList = allname;
            }
            else if (listtype == ListType.CityArea.ToString())
            {
                rdls.CityAreaIDList = allid;
                rdls.CityAreaNameList = allname;
            }
            else if (listtype == ListType.City.ToString())
            {
                rdls.CityIDList = allid;
                rdls.CityNameList = allname;
            }

            // The changed struct is stored back in the session, so the page that opened the dialog
            // reads the new lists from there.
            Session["RoleDataListStruct"] = rdls;
            // Setting returnValue to true before closing lets the caller tell OK apart from
            // Cancel, which returns false.
            this.Page.RegisterStartupScript("script", "<script>window.returnValue = true; window.close();</script>");

        }
        #endregion


    }
}
