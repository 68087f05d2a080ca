/*
 * Edits a single role identified by the RoleID query value, where "-1" means a new role. On the
 * first request the page binds the send-level dropdown, then either seeds empty ID lists or loads
 * the saved row, shows names for each ID list and records a snapshot string of the old values in
 * ViewState. Raw ID lists are kept in ViewState, while the text boxes hold display names. A
 * RoleDataListStruct in Session carries each list's IDs and names; each picker button first opens
 * a client dialog, then on postback copies the struct's values back into the form. Save validates
 * the input, builds a model from ViewState and the controls, inserts or updates it, writes an
 * operation log and redirects to RoleList.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using SMS.DAL;

namespace SMS.UI
{
	/// <summary>
	/// RoleDataEdit 的摘要说明。
	/// </summary>
	public class RoleDataEdit : SMS.Common.PageBase
	{
		protected System.Web.UI.WebControls.Button btn_Save;
		protected System.Web.UI.WebControls.TextBox txt_RoleName;
		protected System.Web.UI.WebControls.TextBox txt_AreaIDList;
		protected System.Web.UI.WebControls.Button btn_Area;
		protected System.Web.UI.WebControls.TextBox txt_SubareaIDList;
		protected System.Web.UI.WebControls.Button btn_Subarea;
		protected System.Web.UI.WebControls.TextBox txt_ProvinceIDList;
		protected System.Web.UI.WebControls.Button btn_Province;
		protected System.Web.UI.WebControls.TextBox txt_CityAreaIDList;
		protected System.Web.UI.WebControls.Button btn_CityArea;
		protected System.Web.UI.WebControls.TextBox txt_CityIDList;
		protected System.Web.UI.WebControls.Button btn_City;
		protected System.Web.UI.WebControls.TextBox txt_SystemIDList;
		protected System.Web.UI.WebControls.Button btn_System;
		protected System.Web.UI.WebControls.Button btn_Product;
        /// <summary>
        /// Log writer used by both the insert and the update branch of btn_Save_Click; the page
        /// object, and so this instance, is created anew on every request.
        /// </summary>
        protected SMS.DAL.SMS_Log dal_log = new SMS.DAL.SMS_Log();

		protected System.Web.UI.WebControls.TextBox txt_TypeList;
		protected System.Web.UI.WebControls.Button btn_Type;
		protected System.Web.UI.WebControls.TextBox txt_LevelList;
		protected System.Web.UI.WebControls.Button btn_Level;
		protected System.Web.UI.WebControls.DropDownList ddl_IsValid;
        protected System.Web.UI.WebControls.DropDownList ddl_SendLevel;
		protected System.Web.UI.WebControls.TextBox txt_ProductIDList;
		protected System.Web.UI.WebControls.TextBox txt_SendLimitCount;
		/// <summary>
		/// Snapshot of the role's shown values, set in SetTextValue and kept in ViewState across
		/// postbacks. btn_Save_Click compares it with a string built with the same labels and order
		/// to decide whether to log an update. For a new role it is never set, and only the insert
		/// branch runs, which never reads it.
		/// </summary>
		private string OLDinfo
		{
			get{return this.ViewState["OLD"].ToString();}
			set{this.ViewState["OLD"]=value;}
		}
		protected System.Web.UI.WebControls.Label lbl_Message;
		protected System.Web.UI.WebControls.Button btn_Back;

		protected override void OnInit(EventArgs e)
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
			this.btn_System.Click += new System.EventHandler(this.btn_System_Click);
			this.btn_Type.Click+=new System.EventHandler(this.btn_System_Click);
			this.btn_Level.Click += new System.EventHandler(this.btn_System_Click);
			this.btn_Product.Click += new System.EventHandler(this.btn_System_Click);
			this.btn_Area.Click += new System.EventHandler(this.btn_System_Click);
			this.btn_Subarea.Click+= new System.EventHandler(this.btn_System_Click);
			this.btn_Province.Click += new System.EventHandler(this.btn_System_Click);
			this.btn_CityArea.Click += new System.EventHandler(this.btn_System_Click);
			this.btn_City.Click += new System.EventHandler(this.btn_System_Click);
			this.btn_Save.Click += new System.EventHandler(this.btn_Save_Click);
			this.btn_Back.Click += new System.EventHandler(this.btn_Back_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		#region 绑定页面值
		/// <summary>
		/// Fills the form from the first row of the first table. For each ID list column it stores
		/// the raw IDs in ViewState, shows the names returned by SelectNameStringById, and copies
		/// both into a new struct in Session so the pickers start from the saved selection. Any
		/// exception, such as an empty table, is shown as an alert and leaves the form partly
		/// filled.
		/// </summary>
		private void SetTextValue(DataSet ds)
		{
			try
			{
                // Cleared first so the appends below build the snapshot from nothing.
                OLDinfo = "";
				//系统包含字符串
				SMS.DAL.SMS_RoleInfoDAL dalRole=new SMS.DAL.SMS_RoleInfoDAL();
				RoleDataListStruct userDataListStruct=new RoleDataListStruct();			
				DataRow row=ds.Tables[0].Rows[0];
				txt_RoleName.Text=row["RoleName"].ToString();
                OLDinfo = OLDinfo + "角色:"+ txt_RoleName.Text.Trim();
				// "1" selects index 0 and any other value selects index 1, so the dropdown's item
				// order must match this mapping.
				ddl_IsValid.SelectedIndex=row["IsValid"].ToString()=="1"?0:1;
                OLDinfo = OLDinfo + ";是否有效:" + ddl_IsValid.SelectedItem.Text;
                // When no item has the saved value, FindByValue yields null and IndexOf gives -1.
                ddl_SendLevel.SelectedIndex = ddl_SendLevel.Items.IndexOf(ddl_SendLevel.Items.FindByValue(row["SendLevelName"].ToString()));
                OLDinfo = OLDinfo + ";发送级别:" + ddl_SendLevel.SelectedItem.Text.Trim();
                this.txt_SendLimitCount.Text = row["SendLimitCount"].ToString();
                OLDinfo = OLDinfo + ";发送限制:" + txt_SendLimitCount.Text;

				this.ViewState["SystemIDList"]=row["SystemIDList"].ToString();				
				txt_SystemIDList.Text=dalRole.SelectNameStringById(row["SystemIDList"].ToString(),ListType.System);
                OLDinfo = OLDinfo + ";系统列表:" + txt_SystemIDList.Text;
				userDataListStruct.SystemIDList=row["SystemIDList"].ToString();
				userDataListStruct.SystemNameList=txt_SystemIDList.Text;

				this.ViewState["ProductIDList"]=row["ProductIDList"].ToString();				
				txt_ProductIDList.Text=dalRole.SelectNameStringById(row["ProductIDList"].ToString(),ListType.Product);
				OLDinfo = OLDinfo + ";产品组列表:" +txt_ProductIDList.Text.Trim();
				userDataListStruct.ProductIDList=row["ProductIDList"].ToString();				
				userDataListStruct.ProductNameList=txt_ProductIDList.Text;				
				

				// Type and level lists have no ViewState copy; GetModel saves the text box
				// contents directly.
				txt_TypeList.Text=row["TypeList"].ToString();
                userDataListStruct.TypeList = row["TypeList"].ToString();
                OLDinfo = OLDinfo + ";用户类型列表:" + txt_TypeList.Text.Trim();		

				// The level list is left out of OLDinfo and out of the update log string, so a
				// change to levels alone does not make the two strings differ.
				txt_LevelList.Text=row["LevelList"].ToString();
				userDataListStruct.LevelList=row["LevelList"].ToString();			
			
				
				this.ViewState["AreaIDList"]= row["AreaIDList"].ToString();				
				txt_AreaIDList.Text=dalRole.SelectNameStringById(row["AreaIDList"].ToString(),ListType.Area);
				userDataListStruct.AreaIDList=row["AreaIDList"].ToString();
				userDataListStruct.AreaNameList=txt_AreaIDList.Text;
                OLDinfo = OLDinfo + ";大区列表:" +txt_AreaIDList.Text;				

				this.ViewState["SubareaIDList"]= row["SubareaIDList"].ToString();				
			    txt_SubareaIDList.Text=dalRole.SelectNameStringById(row["SubareaIDList"].ToString(),ListType.Subarea);
				userDataListStruct.SubareaIDList=row["SubareaIDList"].ToString();
				userDataListStruct.SubareaNameList=txt_SubareaIDList.Text;
                OLDinfo = OLDinfo + ";分区列表:" +txt_SubareaIDList.Text;			

				this.ViewState["ProvinceIDList"]= row["ProvinceIDList"].ToString();				
				txt_ProvinceIDList.Text=dalRole.SelectNameStringById(row["ProvinceIDList"].ToString(),ListType.Province);
				userDataListStruct.ProvinceIDList=row["ProvinceIDList"].ToString();
				userDataListStruct.ProvinceNameList=txt_ProvinceIDList.Text;
                OLDinfo = OLDinfo + ";省份列表:" +txt_ProvinceIDList.Text;					

				this.ViewState["CityAreaIDList"]= row["CityAreaIDList"].ToString();				
				txt_CityAreaIDList.Text=dalRole.SelectNameStringById(row["CityAreaIDList"].ToString(),ListType.CityArea);
				userDataListStruct.CityAreaIDList=row["CityAreaIDList"].ToString();
				userDataListStruct.CityAreaNameList=txt_CityAreaIDList.Text;
                OLDinfo = OLDinfo + ";地市列表:" +txt_CityAreaIDList.Text;					

				this.ViewState["CityIDList"]= row["CityIDList"].ToString();				
				txt_CityIDList.Text=dalRole.SelectNameStringById(row["CityIDList"].ToString(),ListType.City);
				userDataListStruct.CityIDList=row["CityIDList"].ToString();
				userDataListStruct.CityNameList=txt_CityIDList.Text;
                OLDinfo = OLDinfo + ";城市列表:" + txt_CityIDList.Text;					

				// Replaces any earlier struct, so the pickers reflect this role rather than one
				// edited before.
				this.Session["RoleDataListStruct"]=userDataListStruct;

			}
			catch(Exception ex)
			{
				SMS.WebFunction.Common.Alert(ex.Message);
			}
		}
		#endregion

		#region 获取model信息
		/// <summary>
		/// Builds the model for Insert or Update. ID lists come from ViewState, because the text
		/// boxes hold display names, while type and level come straight from their boxes. Created
		/// and Updated fields both get the current user and time. int.Parse throws on non-numeric
		/// text; btn_Save_Click checks the limit with the same trimming before calling this.
		/// </summary>
		private SMS.Model.SMS_RoleInfo GetModel()
		{
			
			SMS.Model.SMS_RoleInfo ModelUserInfo=new SMS.Model.SMS_RoleInfo();
			ModelUserInfo.RoleID=int.Parse(this.ViewState["RoleID"].ToString());
			ModelUserInfo.RoleName=SMS.Common.CommonClass.InputText(txt_RoleName.Text);
			ModelUserInfo.CreatedByITCODE=CurrentUserCode.ToString();
			ModelUserInfo.CreatedTime=System.DateTime.Now;
			ModelUserInfo.UpdatedByItcode=CurrentUserCode.ToString();
			ModelUserInfo.UpdatedTime=System.DateTime.Now;

			//地区Id字符串
			ModelUserInfo.AreaIDList=this.ViewState["AreaIDList"].ToString();
			ModelUserInfo.SubareaIDList=this.ViewState["SubareaIDList"].ToString();
			ModelUserInfo.ProvinceIDList=this.ViewState["ProvinceIDList"].ToString();
			ModelUserInfo.CityAreaIDList=this.ViewState["CityAreaIDList"].ToString();
			ModelUserInfo.CityIDList=this.ViewState["CityIDList"].ToString();

			ModelUserInfo.SystemIDList=this.ViewState["SystemIDList"].ToString();
			ModelUserInfo.TypeList=txt_TypeList.Text;
			ModelUserInfo.LevelList=txt_LevelList.Text;
			ModelUserInfo.ProductIDList=this.ViewState["ProductIDList"].ToString();
			
			ModelUserInfo.IsValid=int.Parse(ddl_IsValid.SelectedValue.ToString());
		    ModelUserInfo.SendLevelName =ddl_SendLevel.SelectedItem.Value;
            ModelUserInfo.SendLimitCount = int.Parse(this.txt_SendLimitCount.Text.Trim());

			return ModelUserInfo;

		}
		#endregion “GetModel”

		#region 加载
		/// <summary>
		/// Setup runs only on the first request; postbacks depend on the ViewState keys and the
		/// Session struct set here.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
                // Each picker opens RoleDataDisplay.aspx with its list type name. The value
                // ShowDialog returns decides whether the button still posts back to
                // btn_System_Click.
                this.btn_System.Attributes.Add("onClick","return ShowDialog('RoleDataDisplay.aspx?ListType="+SMS.DAL.ListType.System.ToString()+"');");
                this.btn_Product.Attributes.Add("onClick","return ShowDialog('RoleDataDisplay.aspx?ListType="+SMS.DAL.ListType.Product.ToString()+"');");
                this.btn_Type.Attributes.Add("onClick","return ShowDialog('RoleDataDisplay.aspx?ListType="+SMS.DAL.ListType.Type.ToString()+"');");
                this.btn_Level.Attributes.Add("onClick","return ShowDialog('RoleDataDisplay.aspx?ListType="+SMS.DAL.ListType.Level.ToString()+"');");
                this.btn_Area.Attributes.Add("onClick","return ShowDialog('RoleDataDisplay.aspx?ListType="+SMS.DAL.ListType.Area.ToString()+"');");
                this.btn_Subarea.Attributes.Add("onClick","return ShowDialog('RoleDataDisplay.aspx?ListType="+SMS.DAL.ListType.Subarea.ToString()+"');");
                this.btn_Province.Attributes.Add("onClick","return ShowDialog('RoleDataDisplay.aspx?ListType="+SMS.DAL.ListType.Province.ToString()+"');");
                this.btn_CityArea.Attributes.Add("onClick","return ShowDialog('RoleDataDisplay.aspx?ListType="+SMS.DAL.ListType.CityArea.ToString()+"');");
                this.btn_City.Attributes.Add("onClick","return ShowDialog('RoleDataDisplay.aspx?ListType="+SMS.DAL.ListType.City.ToString()+"');");

				//页面初始化
				this.ViewState["RoleID"]=Request.QueryString["RoleID"].ToString();

				SMS.Common.ReturnInfo rtInfo=new SMS.Common.ReturnInfo();

                //绑定发送级别
                SMS.DAL.SMS_RoleInfoDAL dal_role = new SMS.DAL.SMS_RoleInfoDAL();
                DataSet ds_SendLevel = new DataSet();

                try
                {
                    // If loading send levels fails, the alert is followed by a return, so RoleID
                    // is the only ViewState key set by this request.
                    ds_SendLevel = dal_role.SelectDataList("-1",ListType.SendLevel); 
                    SMS.Common.BindClass.BindDropDownList(this.ddl_SendLevel, ds_SendLevel, "longname", "shortname", "未选择", "-1",false);

                }
                catch(Exception ex)
                {
                    SMS.WebFunction.Common.Alert(ex.Message);
                    return;
                }
				

				// New role: every ID list gets an empty string, so GetModel's ToString calls
				// succeed, and an empty struct goes to Session so the pickers start blank.
				if(this.ViewState["RoleID"].ToString()=="-1")
				{
					this.ViewState["EditMode"]=SMS.Common.EditMode.New.ToString();
					//初始化控件

                    ddl_SendLevel.SelectedIndex = 0;
                	// A limit of 0 passes the integer check in btn_Save_Click.
                	txt_SendLimitCount.Text = "0";

					this.ViewState["AreaIDList"]= string.Empty;				
					this.ViewState["SubareaIDList"]= string.Empty;						
					this.ViewState["ProvinceIDList"]= string.Empty;					
					this.ViewState["CityAreaIDList"]= string.Empty;				
					this.ViewState["CityIDList"]= string.Empty;				
					this.ViewState["SystemIDList"]= string.Empty;						
					this.ViewState["ProductIDList"]=string.Empty;
					RoleDataListStruct roleData =new RoleDataListStruct();
					Session["RoleDataListStruct"]=roleData;
				}
				else
				{
					this.ViewState["EditMode"]=SMS.Common.EditMode.Edit.ToString();
				    // If SelectById fails, the message is alerted and neither the ID-list
				    // ViewState keys nor OLDinfo are set.
				    rtInfo=dal_role.SelectById(int.Parse(this.ViewState["RoleID"].ToString()));
					if(rtInfo.isSuccess)
					{

                        SetTextValue(rtInfo.returnValue);

					}
					else
					{
						SMS.WebFunction.Common.Alert(rtInfo.message);
					}
				}
			}
		}
		#endregion

		#region 保存
		/// <summary>
		/// Validates the name and limit, then inserts when RoleID is "-1" and updates otherwise. On
		/// success it logs and redirects; on failure it alerts the data layer's message and stays
		/// on the page. Response.Redirect ends the response, so nothing after it runs.
		/// </summary>
		private void btn_Save_Click(object sender, System.EventArgs e)
		{
			if(txt_RoleName.Text.Trim()==string.Empty)
			{
				SMS.WebFunction.Common.Alert("角色名称不能为空。");
				return;
			}
			if(txt_SendLimitCount.Text.Trim()==string.Empty)
			{
				SMS.WebFunction.Common.Alert("短信发送限量不能为空。");
				return;
			}
			try
			{
				// Only checks that the text converts. For example, "12a" throws FormatException
				// and "99999999999" throws OverflowException, and both lead to the alert; the
				// parsed value is discarded.
				int i=Convert.ToInt32(txt_SendLimitCount.Text.Trim());
			}
			catch
			{
				SMS.WebFunction.Common.Alert("短信发送限量不是合法的整数。");
				return;
			}


			SMS.Common.ReturnInfo rtInfo=new SMS.Common.ReturnInfo();
			SMS.DAL.SMS_RoleInfoDAL dal_Role=new SMS.DAL.SMS_RoleInfoDAL();
			SMS.Model.SMS_RoleInfo modelRole=GetModel();

			if(this.ViewState["RoleID"].ToString()=="-1")
			{
				//插入	
				rtInfo=dal_Role.Insert(modelRole);
                if(rtInfo.isSuccess)
                {
                    dal_log.OperatorITCode = this.CurrentUserCode;
                    dal_log.OperatorDate = DateTime.Now;
                    dal_log.OperatorType = "新增";
                    // The model still carries RoleID -1 here, so the entry names the role instead.
                    dal_log.OperatorContent = "新增角色" + modelRole.RoleName;
                    dal_log.OperatorObj = "RoleDataEdit";
                    dal_log.AddLog(dal_log);

                    Response.Redirect("RoleList.aspx");;
                }
				else
				{
					SMS.WebFunction.Common.Alert(rtInfo.message);
				}
			}
			else
			{
				//修改
				rtInfo=dal_Role.Update(modelRole);
                if(rtInfo.isSuccess)
                {
                    // Uses the same labels and order as OLDinfo in SetTextValue, so an unchanged
                    // role gives an equal string. For example, changing only the limit from 10 to
                    // 20 makes the strings differ in the limit segment, and an entry is written.
                    dal_log.NewInfo = "角色:" + modelRole.RoleName;
                    dal_log.NewInfo = dal_log.NewInfo + ";是否有效:" + ddl_IsValid.SelectedItem.Text;
                    dal_log.NewInfo = dal_log.NewInfo + ";发送级别:" + this.ddl_SendLevel.SelectedItem.Text.Trim();
                    dal_log.NewInfo = dal_log.NewInfo + ";发送限制:" + txt_SendLimitCount.Text;
                    dal_log.NewInfo = dal_log.NewInfo + ";系统列表:" + txt_SystemIDList.Text;
                    dal_log.NewInfo = dal_log.NewInfo +";产品组列表:" +txt_ProductIDList.Text.Trim();   
                    dal_log.NewInfo = dal_log.NewInfo +";用户类型列表:" + txt_TypeList.Text.Trim();
                    dal_log.NewInfo = dal_log.NewInfo + ";大区列表:" +txt_AreaIDList.Text.Trim();					
                    dal_log.NewInfo = dal_log.NewInfo + ";分区列表:" +txt_SubareaIDList.Text.Trim();	
                    dal_log.NewInfo = dal_log.NewInfo + ";省份列表:" +txt_ProvinceIDList.Text.Trim();						
                    dal_log.NewInfo = dal_log.NewInfo + ";地市列表:" +txt_CityAreaIDList.Text.Trim();						
                    dal_log.NewInfo = dal_log.NewInfo + ";城市列表:" + txt_CityIDList.Text.Trim();

                    // When nothing changed, the log entry is skipped, but the redirect still
                    // happens.
                    if(dal_log.NewInfo !=this.OLDinfo)
                    {
                        dal_log.OldInfo = this.OLDinfo;
                        dal_log.OperatorITCode = this.CurrentUserCode;
                        dal_log.OperatorDate = DateTime.Now;
                        dal_log.OperatorType = "修改";
                        // Update entries identify the role by its ID rather than its name.
                        dal_log.OperatorContent = "修改角色" + modelRole.RoleID;
                        dal_log.OperatorObj = "RoleDataEdit";
                        dal_log.AddLog(dal_log);
                    }
                    Response.Redirect("RoleList.aspx");;
                }
				else
				{
					SMS.WebFunction.Common.Alert(rtInfo.message);
				}
			}
			
		}

		//返回
		private void btn_Back_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("RoleList.aspx");
		}

		#endregion

		#region 控件服务程序
		/// <summary>
		/// Shared handler for every picker button, dispatched on the sender's ID. It copies the
		/// chosen lists from the Session struct into the matching text box and ViewState entry. For
		/// type, area, subarea, province and city area, it acts only when the shown names differ
		/// from the struct, and then clears the lower lists. If the Session struct is gone,
		/// roleData is null and the first member access throws.
		/// </summary>
		private void btn_System_Click(object sender, System.EventArgs e)
		{
			RoleDataListStruct roleData=(RoleDataListStruct)Session["RoleDataListStruct"];
            if (((Button)sender).ID== "btn_System")
			{
				txt_SystemIDList.Text=roleData.SystemNameList;
				this.ViewState["SystemIDList"]=roleData.SystemIDList;
			}
			else if(((Button)sender).ID=="btn_Product")
			{
				txt_ProductIDList.Text=roleData.ProductNameList;
				this.ViewState["ProductIDList"]=roleData.ProductIDList;
			}
			else if(((Button)sender).ID=="btn_Type")
			{
				// Comparing display text means a new selection with identical names counts as no
				// change, and the levels are kept.
				if(txt_TypeList.Text!=roleData.TypeList)
				{
					txt_TypeList.Text=roleData.TypeList;
					ChildListClear(ListType.UserType,roleData);
					
				}
			}
			else if(((Button)sender).ID=="btn_Level")
			{
				// Level has no ViewState entry; GetModel saves its text as is.
				txt_LevelList.Text=roleData.LevelList;
				
			}
			else if(((Button)sender).ID=="btn_Area")
			{
				if(txt_AreaIDList.Text!=roleData.AreaNameList)
				{
					txt_AreaIDList.Text=roleData.AreaNameList;
					this.ViewState["AreaIDList"]=roleData.AreaIDList;				

					ChildListClear(ListType.Area,roleData);
				}
				
			}
			else if(((Button)sender).ID=="btn_Subarea")
			{
				if(txt_SubareaIDList.Text!=roleData.SubareaNameList)
				{
					txt_SubareaIDList.Text=roleData.SubareaNameList;
					this.ViewState["SubareaIDList"]=roleData.SubareaIDList;						

					ChildListClear(ListType.Subarea,roleData);
				}
			}
			else if(((Button)sender).ID=="btn_Province")
			{
				if(txt_ProvinceIDList.Text!=roleData.ProvinceNameList)
				{
					txt_ProvinceIDList.Text=roleData.ProvinceNameList;
					this.ViewState["ProvinceIDList"]=roleData.ProvinceIDList;					
					
					ChildListClear(ListType.Province,roleData);
				}
			}
			else if(((Button)sender).ID=="btn_CityArea")
			{
				if(txt_CityAreaIDList.Text!=roleData.CityAreaNameList)
				{
					txt_CityAreaIDList.Text=roleData.CityAreaNameList;
					this.ViewState["CityAreaIDList"]=roleData.CityAreaIDList;				
					
                    ChildListClear(ListType.CityArea, roleData);
				}

			}
			else if(((Button)sender).ID=="btn_City")
			{
				txt_CityIDList.Text=roleData.CityNameList;
				this.ViewState["CityIDList"]=roleData.CityIDList;
			}
		}
		
		/// <summary>
		/// 上级行政区域修改时清空子列表
		/// </summary>
		/// <param name="listType"></param>
		/// <param name="DataListStruct"></param>
        public void ChildListClear(ListType listType, RoleDataListStruct DataListStruct)
		{
			if(listType==ListType.UserType)
			{
				txt_LevelList.Text=string.Empty;
				DataListStruct.LevelList=string.Empty;
				Session["RoleDataListStruct"]=DataListStruct;
			}
			if(listType==ListType.Area)
			{
				txt_SubareaIDList.Text=string.Empty;
				this.ViewState["SubareaIDList"]=string.Empty;
				DataListStruct.SubareaIDList=string.Empty;
				DataListStruct.SubareaNameList=string.Empty;
				Session["RoleDataListStruct"]=DataListStruct;
			}
			if(listType==ListType.Area||listType==ListType.Subarea)
			{
				txt_ProvinceIDList.Text=string.Empty;
				this.ViewState["ProvinceIDList"]=string.Empty;
				DataListStruct.ProvinceIDList=string.Empty;
				DataListStruct.ProvinceNameList=string.Empty;
				Session["RoleDataListStruct"]=DataListStruct;
			}
			if(listType==ListType.Area||listType==ListType.Subarea||listType==ListType.Province)
			{
				txt_CityAreaIDList.Text=string.Empty;
				this.ViewState["CityAreaIDList"]=string.Empty;
				DataListStruct.CityAreaNameList=string.Empty;
				DataListStruct.CityAreaIDList=string.Empty;
				Session["RoleDataListStruct"]=DataListStruct;
			}
			if(listType==ListType.Area||listType==ListType.Subarea||listType==ListType.Province||listType==ListType.CityArea)
			{
				txt_CityIDList.Text=string.Empty;
				this.ViewState["CityIDList"]=string.Empty;
				DataListStruct.CityIDList=string.Empty;
				DataListStruct.CityNameList=string.Empty;
				Session["RoleDataListStruct"]=DataListStruct;
			}
		}
		#endregion
	}

	/// <summary>
	/// RoleDataListStruct 的摘要说明。
	/// </summary>
    public class RoleDataListStruct
    {
        /// <summary>
        /// Each list is carried as a raw ID string paired with its display-name string, except type
        /// and level, which have one string each. All fields start empty, so a new instance shows
        /// no selection.
        /// </summary>
        public string SystemIDList=string.Empty;
        public string SystemNameList=string.Empty;

        public string ProductIDList=string.Empty;
        public string ProductNameList=string.Empty;

        public string TypeList=string.Empty;
        public string LevelList=string.Empty;

        public string AreaIDList=string.Empty;
        public string AreaNameList=string.Empty;

        public string SubareaIDList=string.Empty;
        public string SubareaNameList=string.Empty;

        public string ProvinceIDList=string.Empty;
        public string ProvinceNameList=string.Empty;

        public string CityAreaIDList=string.Empty;
        public string CityAreaNameList=string.Empty;

        public string CityIDList=string.Empty;
        public string CityNameList=string.Empty;
    }
}
