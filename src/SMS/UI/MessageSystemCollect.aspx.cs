/*
 * Shows message-send totals grouped by system, area or subarea for either one month or a whole
 * year. The first request fills the year list, defaults year and month to today, loads the area
 * and system lists, then binds the grid. The search button rebinds it with the current choices.
 * GridBind turns the grouping choice, an optional filter value and the period into one
 * GetCollectList call. Changing the area reloads the subarea list.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data;
using SMS.Common;
namespace SMS.UI
{
    public class MessageSystemCollect : SMS.Common.PageBase
    {
        protected DropDownList dpl_System;
        protected DropDownList dpl_area;
        protected DropDownList dpl_SubArea;
        /// <summary>
        /// A month value of "-1" switches GridBind to whole-year totals.
        /// </summary>
        protected DropDownList dpl_Year;
        protected DropDownList dpl_Month;
        protected Button btn_select;
        protected DropDownList dpl_Type;
        protected DataGrid DataGrid1;

        protected SMS.DAL.SMS_COMMONDATA dal_commondata = new SMS.DAL.SMS_COMMONDATA();
        protected SMS.DAL.SMS_MessageSend dal_messagesend = new SMS.DAL.SMS_MessageSend();
       

        private void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                DateBind();
                initdata();
                GridBind();
            }
        }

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
            this.dpl_area.SelectedIndexChanged += new EventHandler(this.dpl_area_SelectedIndexChanged);
            this.btn_select.Click += new EventHandler(this.btn_select_Click);
            this.Load += new EventHandler(this.Page_Load);
        }

        /// <summary>
        /// 初始化日期
        /// </summary>
        private void DateBind()
        {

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
            // The month list must hold two-digit values such as "03" for this assignment to find
            // the current month.
            this.dpl_Year.SelectedValue = curyear.ToString().PadLeft(2, '0');
            this.dpl_Month.SelectedValue = DateTime.Now.Month.ToString().PadLeft(2, '0');
        }


        /// <summary>
        /// 数据初始化
        /// </summary>
        private void initdata()
        {
            // The subarea list holds only the placeholder until an area is chosen.
            this.dpl_SubArea.Items.Insert(0, new ListItem("--请选择--", "-1"));
            BindClass.BindDropDownList(this.dpl_area, CommonClass.GetAreaList(this.CurrentUserCode.ToString()), "areaname", "areaid", "--请选择--", "-1", true);

            BindClass.BindDropDownList(this.dpl_System, CommonClass.GetSystemList(this.CurrentUserCode.ToString()), "SystemName", "SystemID", "--请选择--", "-1", true);
        }
        private void btn_select_Click(object sender, EventArgs e)
        {
            GridBind();
        }
        private void GridBind()
        {

            DataSet ds = new DataSet();
            // Stays empty when the matching list is on its placeholder, so GetCollectList receives
            // "" rather than "-1".
            string pvalue = "";
            string occurtime = "";
            int select_year = 0;
            // For a chosen month, the period is the first of that month with flag 0, for example
            // year value plus "-05-01". For "-1" it is the first of January with flag 1.
            if (this.dpl_Month.SelectedValue != "-1")
            {
                occurtime = this.dpl_Year.SelectedValue + "-" + this.dpl_Month.SelectedValue + "-01";
                select_year = 0;
            }
            else
            {
                occurtime = this.dpl_Year.SelectedValue + "-01-01";
                select_year = 1;
            }
            // dpl_Type "0", "1" and "2" pick the grouping code passed as the third argument and
            // rename the first grid column. Any other value leaves ds as the empty DataSet created
            // above.
            switch (this.dpl_Type.SelectedValue)
            {
                case "0":
                    this.DataGrid1.Columns[0].HeaderText = "系统名称";
                    if (this.dpl_System.SelectedValue != "-1")
                    {
                        pvalue = this.dpl_System.SelectedValue;
                    }
                    ds = this.dal_messagesend.GetCollectList(pvalue, occurtime, 0, select_year);
                    break;
                case "1":
                    if (this.dpl_area.SelectedValue != "-1")
                    {
                        pvalue = this.dpl_area.SelectedValue;
                    }
                    this.DataGrid1.Columns[0].HeaderText = "大区名称";

                    ds = this.dal_messagesend.GetCollectList(pvalue, occurtime, 1, select_year);
                    break;
                case "2":
                    if (this.dpl_SubArea.SelectedValue != "-1")
                    {
                        pvalue = this.dpl_SubArea.SelectedValue;
                    }
                    this.DataGrid1.Columns[0].HeaderText = "分区名称";
                    ds = this.dal_messagesend.GetCollectList(pvalue, occurtime, 2, select_year);
                    break;
            }
            this.DataGrid1.DataSource = ds;
            this.DataGrid1.DataBind();

        }
        private void dpl_area_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.dpl_area.SelectedItem.Value != "-1")
            {
                // Refills subareas for the chosen area, or resets the list to its placeholder when
                // the area is cleared.
                BindClass.BindDropDownList(this.dpl_SubArea, CommonClass.GetSubAreaList(this.CurrentUserCode.ToString(), this.dpl_area.SelectedValue), "subareaname", "subareaid", "--请选择--", "-1", true);
            }
            else
            {
                this.dpl_SubArea.Items.Clear();
                this.dpl_SubArea.Items.Insert(0, new ListItem("--请选择--", "-1"));
            }
        }
    }
}
