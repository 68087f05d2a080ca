/*
 * Shows and edits one user record, chosen by the "id" query-string value, and lets the operator
 * switch SMS receiving on or off for each system linked to that user. On the first request,
 * Page_Load fills the lookup lists, then loads the user and selects the stored values, and then
 * binds the relation grid. The region lists form a five-level cascade: area, sub-area, province,
 * city area and city. Each selection handler rebinds the next level from the chosen ID, and when a
 * level returns to its "-1" placeholder, every level below it is reset. Submitting copies the form
 * into model_userinfo and saves it. A grid command logs the change and flips one relation's
 * ReceiveMessage flag.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Web.Mail;

namespace SMS.UI
{
	/// <summary>
	/// UserInfoEdit 的摘要说明。
    /// 功能：用户信息管理（编辑）界面    
	/// </summary>
	public class UserInfoEdit : SMS.Common.PageBase
	{
        #region 页面控件声明
        /// <summary>
        /// These fields match controls of the same ID in the markup. On first load every one is
        /// disabled except the two buttons, RadioButtonList1 and DataGrid1.
        /// </summary>
        protected System.Web.UI.WebControls.Button btn_Return;
        protected System.Web.UI.WebControls.Button btn_Submit;
        protected System.Web.UI.WebControls.RadioButtonList RadioButtonList1;
        protected System.Web.UI.WebControls.DropDownList DropDownList1;
        protected System.Web.UI.WebControls.DropDownList dpl_area;
        protected System.Web.UI.WebControls.DropDownList dpl_SubArea;
        protected System.Web.UI.WebControls.DropDownList dpl_Province;
        protected System.Web.UI.WebControls.DropDownList dpl_CityArea;
        protected System.Web.UI.WebControls.DropDownList dpl_City;
        protected System.Web.UI.WebControls.DropDownList dpl_type;
        protected System.Web.UI.WebControls.DropDownList dpl_System;
        protected System.Web.UI.WebControls.TextBox txt_UserMobile;
        protected System.Web.UI.WebControls.TextBox txt_UserID;
        protected System.Web.UI.WebControls.TextBox txt_Email;
        protected System.Web.UI.WebControls.TextBox txt_UserName;
        protected System.Web.UI.WebControls.DataGrid DataGrid1;
        #endregion

        #region 页面变量声明
        /// <summary>
        /// 用户信息业务操作类
        /// </summary>
        protected SMS.DAL.SMS_UserInfo dal_userinfo = new SMS.DAL.SMS_UserInfo();

        /// <summary>
        /// 用户信息实体类
        /// </summary>
        protected SMS.Model.SMS_UserInfo model_userinfo = new SMS.Model.SMS_UserInfo();

        /// <summary>
        /// 用户系统关联关系业务操作类
        /// </summary>
        protected SMS.DAL.SMS_UserSystemRelation dal_userrelation = new SMS.DAL.SMS_UserSystemRelation();

        /// <summary>
        /// 用户系统关联关系实体类
        /// </summary>
        protected SMS.Model.SMS_UserSystemRelation model_userlation = new SMS.Model.SMS_UserSystemRelation();

        /// <summary>
        /// 操作日志业务操作类
        /// </summary>
        protected SMS.DAL.SMS_Log dal_log = new SMS.DAL.SMS_Log();

        /// <summary>
        /// 公共数据业务操作类
        /// </summary>
        protected SMS.DAL.SMS_COMMONDATA dal_commondata = new SMS.DAL.SMS_COMMONDATA();
        #endregion

		/// <summary>
		/// Binding, loading and disabling run only on the first GET. Postbacks keep the lists and
		/// selections through view state and rely on the event handlers.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
             if (!Page.IsPostBack)
            {
            // The system and type lists must be filled before databind, because setting
            // SelectedValue to a value that is not in a list throws.
            Dpl_AreaBind(); 
            dpl_SystemBind();
            dpl_usertypebind();
            // The four lower region lists are still empty here, so each one ends up holding only
            // the "-1" placeholder until databind or a cascade handler rebinds it.
            initdata();
            databind();
            dagagridBind();
            // Everything except the validity radio list is locked. In practice the user edits only
            // IsValid and the SMS switches in the grid.
            txt_Email.Enabled = false;
            DropDownList1.Enabled = false;
            dpl_area.Enabled = false;
            dpl_SubArea.Enabled = false;
            dpl_Province.Enabled = false;
            dpl_CityArea.Enabled = false;
            dpl_City.Enabled = false;
            dpl_type.Enabled = false;
            dpl_System.Enabled = false;
            txt_UserMobile.Enabled = false;
            txt_UserID.Enabled = false;
            txt_UserName.Enabled = false;
            }
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent subscribes Page_Load and the control handlers before base.OnInit, so
		/// they are in place when the page raises its events.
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            this.dpl_area.SelectedIndexChanged += new System.EventHandler(this.dpl_area_SelectedIndexChanged);
            this.dpl_SubArea.SelectedIndexChanged += new System.EventHandler(this.dpl_SubArea_SelectedIndexChanged);
            this.dpl_Province.SelectedIndexChanged += new System.EventHandler(this.dpl_Province_SelectedIndexChanged);
            this.dpl_CityArea.SelectedIndexChanged += new System.EventHandler(this.dpl_CityArea_SelectedIndexChanged);
            this.DataGrid1.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_ItemCommand);
            this.DataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGrid1_ItemDataBound);
            this.btn_Submit.Click += new System.EventHandler(this.btn_Submit_Click);
            this.btn_Return.Click += new System.EventHandler(this.btn_Return_Click);
            this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlEscape(string value)
        {
            // Doubles each single quote so a value can sit inside a '...' SQL literal; for
            // example, O'Neil becomes O''Neil. Null passes through as null, and no other character
            // is changed.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 初始化控件
        /// </summary>
        private void initdata()
        {
            // Gives each lower region list a "-1" placeholder at index 0, the same sentinel the
            // cascade handlers and btn_Submit_Click test for.
            dpl_City.Items.Insert(0, new ListItem("--请选择--", "-1"));
            dpl_CityArea.Items.Insert(0, new ListItem("--请选择--", "-1"));
            dpl_Province.Items.Insert(0, new ListItem("--请选择--", "-1"));
            dpl_SubArea.Items.Insert(0, new ListItem("--请选择--", "-1"));
        }

        /// <summary>
        /// 区域信息绑定
        /// </summary>
        private void Dpl_AreaBind()
        {
            // The area list uses "areaname" as its text and "areaid" as its value. The placeholder
            // is inserted after DataBind, because binding replaces the list items.
            DataSet ds = dal_commondata.Gete04_areaList("");
            dpl_area.DataSource = ds;
            dpl_area.DataTextField = "areaname";
            dpl_area.DataValueField = "areaid";
            dpl_area.DataBind();
            dpl_area.Items.Insert(0, new ListItem("--请选择--", "-1"));
        }

        /// <summary>
        /// 服务大区信息绑定
        /// </summary>
        /// <param name="where">SQL查询条件参数</param>
        private void dpl_SubAreaBind(string where)
        {
            // Callers pass a fragment of the form " and areaid='x'". The rebuilt list always
            // starts with the "-1" placeholder.
            dpl_SubArea.Items.Clear();
            DataSet ds = dal_commondata.Gete04_subareaList(where);
            dpl_SubArea.DataSource = ds;
            dpl_SubArea.DataTextField = "subareaname";
            dpl_SubArea.DataValueField = "subareaid";
            dpl_SubArea.DataBind();
            dpl_SubArea.Items.Insert(0, new ListItem("--请选择--", "-1"));
        }

        /// <summary>
        /// 省区map绑定
        /// </summary>
        /// <param name="where">SQL查询条件参数</param>
        private void dpl_ProvinceBind(string where)
        {
            dpl_Province.Items.Clear();
            DataSet ds = dal_commondata.Gete04_provinceList(where);
            dpl_Province.DataSource = ds;
            dpl_Province.DataTextField = "provinceName";
            dpl_Province.DataValueField = "provinceId";
            dpl_Province.DataBind();
            dpl_Province.Items.Insert(0, new ListItem("--请选择--", "-1"));
        }

        /// <summary>
        /// 城市群绑定
        /// </summary>
        /// <param name="where">SQL查询条件参数</param>
        private void dpl_CityAreaBind(string where)
        {
            dpl_CityArea.Items.Clear();
            DataSet ds = dal_commondata.Gete04_cityareaList(where);
            dpl_CityArea.DataSource = ds;
            dpl_CityArea.DataTextField = "cityareaname";
            dpl_CityArea.DataValueField = "cityareaid";
            dpl_CityArea.DataBind();
            dpl_CityArea.Items.Insert(0, new ListItem("--请选择--", "-1"));
        }

        /// <summary>
        /// 城市绑定
        /// </summary>
        /// <param name="where">SQL查询条件参数</param>
        private void dpl_CityBind(string where)
        {
            dpl_City.Items.Clear();
            DataSet ds = dal_commondata.Gete04_city_newList(where);
            dpl_City.DataSource = ds;
            dpl_City.DataTextField = "CityName";
            dpl_City.DataValueField = "CityID";
            dpl_City.DataBind();
            dpl_City.Items.Insert(0, new ListItem("--请选择--", "-1"));
        }

        /// <summary>
        /// 应用CRM系统绑定
        /// </summary>
        private void dpl_SystemBind()
        {
            // No placeholder is added here or in the type list, so the first bound row is selected
            // until databind picks the user's value.
            dpl_System.Items.Clear();
            DataSet ds = dal_commondata.GetSystem("");
            dpl_System.DataSource = ds;
            dpl_System.DataTextField = "SystemName";
            dpl_System.DataValueField = "SystemID";
            dpl_System.DataBind();
        }
        /// <summary>
        /// 用户类型绑定
        /// </summary>
        private void dpl_usertypebind()
        {
            dpl_type.Items.Clear();
            // Only types whose ParentTypeID is '-1' are listed.
            DataSet ds = dal_commondata.GetUserType(" and ParentTypeID='-1'");
            dpl_type.DataSource = ds;
            dpl_type.DataTextField = "UserTypeName";
            dpl_type.DataValueField = "UserTypeID";
            dpl_type.DataBind(); 
        }
        /// <summary>
        /// Selecting an area rebinds only the sub-area list. Choosing the placeholder clears all
        /// four lower lists back to a single "-1" item.
        /// </summary>
        private void dpl_area_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (dpl_area.SelectedItem.Value != "-1")
            {
                dpl_SubAreaBind(" and areaid='" + SqlEscape(dpl_area.SelectedItem.Value) + "'");
            }
            else
            {
                dpl_SubArea.Items.Clear();
                dpl_SubArea.Items.Insert(0, new ListItem("--请选择--", "-1"));
                dpl_Province.Items.Clear();
                dpl_Province.Items.Insert(0, new ListItem("--请选择--", "-1"));
                dpl_CityArea.Items.Clear();
                dpl_CityArea.Items.Insert(0, new ListItem("--请选择--", "-1"));
                dpl_City.Items.Clear();
                dpl_City.Items.Insert(0, new ListItem("--请选择--", "-1"));
            }
        }
        /// <summary>
        /// Selecting a sub-area reloads the provinces under it. Choosing the placeholder resets
        /// province, city area and city.
        /// </summary>
        private void dpl_SubArea_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (dpl_SubArea.SelectedValue != "-1")
            {
                this.dpl_ProvinceBind(" and subareaid='" + SqlEscape(dpl_SubArea.SelectedValue) + "'");
            }
            else
            {
                dpl_Province.Items.Clear();
                dpl_Province.Items.Insert(0, new ListItem("--请选择--", "-1"));
                dpl_CityArea.Items.Clear();
                dpl_CityArea.Items.Insert(0, new ListItem("--请选择--", "-1"));
                dpl_City.Items.Clear();
                dpl_City.Items.Insert(0, new ListItem("--请选择--", "-1"));
            }
        }

        /// <summary>
        /// Selecting a province reloads its city areas. Choosing the placeholder resets city area
        /// and city.
        /// </summary>
        private void dpl_Province_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (dpl_Province.SelectedValue != "-1")
            {
                this.dpl_CityAreaBind(" and provinceid ='" + SqlEscape(dpl_Province.SelectedValue) + "'");
            }
            else
            {
                dpl_CityArea.Items.Clear();
                dpl_CityArea.Items.Insert(0, new ListItem("--请选择--", "-1"));
                dpl_City.Items.Clear();
                dpl_City.Items.Insert(0, new ListItem("--请选择--", "-1"));
            }        
        }
        /// <summary>
        /// Binds the user's system relations. Request["id"] looks in every request collection, but
        /// the filter value is always read from QueryString, and an empty id binds nothing.
        /// </summary>
        private void dagagridBind()
        {
            if (Request["id"] != null)
            {
                if (this.Request.QueryString["id"] == "")
                {
                    return;
                }
                // Rows are matched on UserID. Column 4 of the grid holds the on/off text that
                // DataGrid1_ItemCommand checks.
                DataSet ds = dal_userrelation.GetList(" UserID='" + SqlEscape(Request.QueryString["id"]) + "'");
                DataGrid1.DataSource = ds;
                DataGrid1.DataBind(); 
            }
        }

        /// <summary>
        /// The last level of the cascade: selecting a city area loads its cities, and the
        /// placeholder resets only the city list.
        /// </summary>
        private void dpl_CityArea_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (dpl_CityArea.SelectedValue != "-1")
            {
                this.dpl_CityBind(" and cityareaid='" + SqlEscape(dpl_CityArea.SelectedValue) + "'");
            }
            else
            {
                dpl_City.Items.Clear();
                dpl_City.Items.Insert(0, new ListItem("--请选择--", "-1"));
            }
        }
        /// <summary>
        /// Nothing is saved unless an area is selected. model_userinfo is a new instance on each
        /// request.
        /// </summary>
        private void btn_Submit_Click(object sender, System.EventArgs e)
        {     
            if (Request["id"] != null)
            {
                if (this.Request.QueryString["id"] == "")
                {
                    return;
                }              
                // Region fields are copied only down to the deepest level chosen in an unbroken
                // run. For example, area, sub-area and province chosen with the city area still at
                // "-1" fills Area, SubArea and Province, while CityArea and City keep the new
                // instance's defaults.
                if (dpl_area.SelectedValue != "-1")
                {
                    this.model_userinfo.AreaID = dpl_area.SelectedValue;
                    this.model_userinfo.Area = this.dpl_area.SelectedItem.Text; 
                    if (dpl_SubArea.SelectedValue != "-1")
                    {
                        this.model_userinfo.SubArea = this.dpl_SubArea.SelectedItem.Text;       
                        this.model_userinfo.SubAreaID = this.dpl_SubArea.SelectedValue;  
                        if (dpl_Province.SelectedValue != "-1")
                        {
                            this.model_userinfo.Province = this.dpl_Province.SelectedItem.Text;
                            this.model_userinfo.ProvinceID = this.dpl_Province.SelectedValue;
                            if (dpl_CityArea.SelectedValue != "-1")
                            {
                                this.model_userinfo.CityArea = this.dpl_CityArea.SelectedItem.Text;
                                this.model_userinfo.CityAreaID = this.dpl_CityArea.SelectedValue;
                                if (dpl_City.SelectedValue != "-1")
                                {
                                    this.model_userinfo.City = this.dpl_City.SelectedItem.Text;    
                                    this.model_userinfo.CityID = this.dpl_City.SelectedValue;
                                }
                            }
                        }
                    }
                    model_userinfo.Email = txt_Email.Text;
                    // If no radio item is selected, SelectedItem is null and this line throws. A
                    // value that is not an integer makes Convert throw as well.
                    model_userinfo.IsValid =Convert.ToInt32(RadioButtonList1.SelectedItem.Value);
                    model_userinfo.SystemID = dpl_System.SelectedItem.Value;
                    model_userinfo.SystemName = this.dpl_System.SelectedItem.Text;                   
                    model_userinfo.UserID = this.txt_UserID.Text;
                    // UserLevel is written as an empty string on every save.
                    model_userinfo.UserLevel = "";
                    model_userinfo.UserMobile = this.txt_UserMobile.Text;
                    model_userinfo.UserName = txt_UserName.Text;
                    model_userinfo.UserTypeID = dpl_type.SelectedValue;
                    // The alert appears only when Update returns true. A false result gives the
                    // user no message.
                    bool flag = dal_userinfo.Update(model_userinfo);
                    if (flag)
                    {

                        this.RegisterStartupScript("ssss",
                                          "<script>alert('修改成功!');</script>");
                    }
                }
                this.model_userinfo.Area =dpl_area.SelectedValue == "-1" ? "" : dpl_area.SelectedValue;
            }                
        }
        /// <summary>
        /// Fills the form from the stored user. It must run after the lookup lists are bound so
        /// that each SelectedValue assignment finds its item.
        /// </summary>
        private void databind()
        {
            if (Request["id"] != null)
            {
                if (this.Request.QueryString["id"] == "")
                {
                    return;
                }
                 model_userinfo = dal_userinfo.GetModel(this.Request.QueryString["id"]);

                #region 用户基本信息赋值
               // The user ID is shown read-only because it identifies the record being edited.
               this.txt_UserID.ReadOnly = true;
               this.txt_UserID.Text = this.model_userinfo.UserID;
               this.txt_UserMobile.Text = this.model_userinfo.UserMobile;
               this.txt_Email.Text = this.model_userinfo.Email;
               this.txt_UserName.Text = this.model_userinfo.UserName;
               // The SelectedValue setter throws when the value is not in the list. The catch
               // swaps the list for a single "-1000" item that tells the operator the data is out
               // of sync.
               try
               {
                   dpl_type.SelectedValue = this.model_userinfo.UserTypeID.ToString();
               }
               catch
               {
                   dpl_type.Items.Clear();
                   dpl_type.Items.Add(new ListItem("数据未同步正确","-1000"));
               }
               try
               {
                dpl_System.SelectedValue = this.model_userinfo.SystemID;
               }
               catch
               {
                   dpl_System.Items.Clear();
                   dpl_System.Items.Add(new ListItem("数据未同步正确", "-1000"));
               }
               // There is no try here, so an IsValid value that matches no radio item throws out
               // of the page load.
               this.RadioButtonList1.SelectedValue = this.model_userinfo.IsValid.ToString();   
                #endregion
               #region 用户地区信息赋值
               // The region chain is restored level by level. Each list is bound with its parent's
               // ID and then selected, stopping at the first empty ID. A CityAreaID of "0" is also
               // treated as empty.
               if (this.model_userinfo.AreaID != "")
               {
                   // Rebinding the area list is what lets the stored AreaID be selected. This line
                   // and the next are outside the try, so an unknown AreaID is not caught by the
                   // catch below.
                   this.Dpl_AreaBind();
                   this.dpl_area.SelectedValue = this.model_userinfo.AreaID;
                   try
                   {
                       if (this.model_userinfo.SubAreaID != "")
                       {
                           this.dpl_SubAreaBind(" and areaid='" + SqlEscape(this.model_userinfo.AreaID) + "'");
                           this.dpl_SubArea.SelectedValue = this.model_userinfo.SubAreaID;

                           if (this.model_userinfo.ProvinceID != "")
                           {
                               this.dpl_ProvinceBind(" and subareaid='" + SqlEscape(this.model_userinfo.SubAreaID) + "'");
                               this.dpl_Province.SelectedValue = this.model_userinfo.ProvinceID;
                               if (this.model_userinfo.CityAreaID != "0" && this.model_userinfo.CityAreaID != "")
                               {
                                   this.dpl_CityAreaBind(" and provinceid ='" + SqlEscape(this.model_userinfo.ProvinceID) + "'");
                                   this.dpl_CityArea.SelectedValue = this.model_userinfo.CityAreaID;
                                   if (this.model_userinfo.CityID != "")
                                   {
                                       this.dpl_CityBind(" and cityareaid='" + SqlEscape(this.model_userinfo.CityAreaID) + "'");
                                       this.dpl_City.SelectedValue = this.model_userinfo.CityID;
                                   }
                               }
                           }
                       }
                   }
                   catch
                   {
                       // Any lower-level ID that is missing from its freshly bound list lands
                       // here. The script shows an alert and sends the browser back to
                       // UserInfoList.aspx.
                       Page.RegisterStartupScript("ssssss",
                          "<script>alert('页面信息不同步,请联系管理员!');window.location.href='UserInfoList.aspx';</script>");
                   }
               }
                #endregion

                   
            }
        }
       

        /// <summary>
        /// Goes back to the list without saving any unsubmitted changes.
        /// </summary>
        private void btn_Return_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("UserInfoList.aspx");
        }

        /// <summary>
        /// Only the "open" command, matched without regard to case, is handled. It toggles SMS
        /// receiving for one relation row whose ID arrives as the command argument.
        /// </summary>
        private void DataGrid1_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {        
            if (e.CommandName.ToString().ToLower() == "open")
            {
                // The command argument must be an integer, or Convert.ToInt32 throws before
                // anything is logged.
                model_userlation.ID = Convert.ToInt32(e.CommandArgument.ToString());
                dal_log.OperatorITCode = this.CurrentUserCode;
                dal_log.OperatorDate = DateTime.Now;
                dal_log.OperatorType = "修改";
                dal_log.OperatorObj = "用户短信开通状态";
                // If the status cell text contains 开, receiving is treated as currently on and is
                // switched off, with a close time recorded. Any other text switches it on and
                // records an open time.
                if (e.Item.Cells[4].Text.IndexOf("开")>-1)
                {
                    dal_log.OperatorContent = this.CurrentUserCode+"在"+DateTime.Now.ToString()+"关闭了系统短信的接收";
                    model_userlation.ReceiveMessage = 0;
                    model_userlation.SMSCloseTime = DateTime.Now.ToString();
                }
                else
                {
                    dal_log.OperatorContent = this.CurrentUserCode+"在"+DateTime.Now.ToString()+"开启了系统短信的接收";
                    model_userlation.ReceiveMessage = 1;
                    model_userlation.SMSOpenTime = DateTime.Now.ToString();
                }
                 // The log entry is added before the relation update. The grid is then rebound so
                 // the status column shows the new state.
                 dal_log.AddLog(dal_log);
                dal_userrelation.Update(model_userlation);
                dagagridBind();
            }
        }

        /// <summary>
        /// Subscribed in InitializeComponent, but the handler does nothing to the bound rows.
        /// </summary>
        private void DataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
        }
    }
}
