/*
 * Lists users' region rights from SMS_UserRight.GetRightListByHR on a page open only to admins,
 * filtered by a cascading region choice and by user id and name, with paging and an Excel
 * download. Page_Load checks the admin flag on every request. On first load it binds the area list
 * for the current user and seeds the Fliter and PageIndex view-state values. The four upper lists
 * share one change handler that clears the lower lists and binds the next level. btn_Query and the
 * page selector call Bind, which rebuilds the SQL filter from the controls, stores it in view
 * state and binds one page of the grid; Bt_Excel_Click builds the same filter and writes all rows
 * as a spreadsheet.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Text;

namespace SMS
{
	public class UserRightList : SMS.Common.PageBase
	{
		protected System.Web.UI.WebControls.TextBox txt_UserId;
		protected System.Web.UI.WebControls.TextBox txt_UserName;
		protected System.Web.UI.WebControls.DropDownList ddl_Area;
		protected System.Web.UI.WebControls.DropDownList ddl_SubArea;
		protected System.Web.UI.WebControls.DropDownList ddl_Province;
		protected System.Web.UI.WebControls.DropDownList ddl_CityArea;
		protected System.Web.UI.WebControls.DropDownList ddl_City;
		protected System.Web.UI.WebControls.Button btn_Query;
		protected System.Web.UI.WebControls.Button Bt_Excel;
		protected System.Web.UI.WebControls.Label lbl_PageCount;
		protected System.Web.UI.WebControls.Label lbl_DataCount;
		protected System.Web.UI.WebControls.DropDownList ddl_PageNo;
		protected System.Web.UI.WebControls.DataGrid dg_Users;
		protected System.Web.UI.WebControls.Button bt_Reset;
		/// <summary>
		/// Current page number, kept in view state across postbacks; before it is set,
		/// Convert.ToInt32 of the missing entry gives 0.
		/// </summary>
		private int PageIndex
		{
			set{ this.ViewState["pageIndex"]=value;}
			get{ return	Convert.ToInt32(this.ViewState["pageIndex"]);}
		}
	   /// <summary>
	   /// Last filter built by Bind or Bt_Excel_Click, kept in view state; the getter calls
	   /// ToString on the stored value, so Page_Load sets it to "" before any read.
	   /// </summary>
	   private string Fliter
		{ 
			set{ this.ViewState["fliter"]=value; }
			get{ return this.ViewState["fliter"].ToString();}
		}


		private void Page_Load(object sender, System.EventArgs e)
		{
			if( IsPostBack && !SMS.DAL.SMS_UserInfo.IsAdmin(this.CurrentUserCode)) throw new Exception("您不是管理员,页面拒绝访问");	// a postback is refused as the first load is
			if( ! IsPostBack )
			{

				//判断申请者UserID是管理员
				if(!SMS.DAL.SMS_UserInfo.IsAdmin(this.CurrentUserCode)) throw new Exception("您不是管理员,页面拒绝访问");
                                 	
				Fliter = "";
				// Area choices come from CommonClass.GetAreaList keyed by the current user code,
				// and each lower level is fetched the same way, so the choices depend on who is
				// logged in.
				SMS.Common.BindClass.BindDropDownList(this.ddl_Area,SMS.Common.CommonClass.GetAreaList(this.CurrentUserCode.ToString()), "areaname", "areaid","--请选择--","",true);

				PageIndex=1;
			}
		}

		#region Web 窗体设计器生成的代码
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
			this.ddl_Area.SelectedIndexChanged += new System.EventHandler(this.ddl_Area_SelectedIndexChanged);
			this.ddl_SubArea.SelectedIndexChanged += new System.EventHandler(this.ddl_Area_SelectedIndexChanged);
			this.ddl_Province.SelectedIndexChanged += new System.EventHandler(this.ddl_Area_SelectedIndexChanged);
			this.ddl_CityArea.SelectedIndexChanged += new System.EventHandler(this.ddl_Area_SelectedIndexChanged);
			this.btn_Query.Click += new System.EventHandler(this.btn_Query_Click);
			this.bt_Reset.Click += new System.EventHandler(this.bt_Reset_Click);
			this.Bt_Excel.Click += new System.EventHandler(this.Bt_Excel_Click);
			this.ddl_PageNo.SelectedIndexChanged += new System.EventHandler(this.ddl_PageNo_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Shared handler for ddl_Area, ddl_SubArea, ddl_Province and ddl_CityArea that switches on
		/// the sender's ID, so renaming a control without updating the case labels leaves that
		/// level without a cascade; ddl_City is not wired to it.
		/// </summary>
		private void ddl_Area_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			DropDownList ddlTemp = (DropDownList) sender;
			switch (ddlTemp.ID)
			{
				case "ddl_Area":
					DropDownListClear(ddl_SubArea);
					DropDownListClear(ddl_Province);
					DropDownListClear(ddl_CityArea);
					DropDownListClear(ddl_City);
					SMS.Common.BindClass.BindDropDownList(this.ddl_SubArea,SMS.Common.CommonClass.GetSubAreaList(this.CurrentUserCode.ToString(),ddlTemp.SelectedValue), "subareaname", "subareaid","--请选择--","",true);			
					break;
				case "ddl_SubArea":
					DropDownListClear(ddl_Province);
					DropDownListClear(ddl_CityArea);
					DropDownListClear(ddl_City);
					SMS.Common.BindClass.BindDropDownList(this.ddl_Province,SMS.Common.CommonClass.GetProvinceList(this.CurrentUserCode.ToString(),ddlTemp.SelectedValue), "provinceName", "provinceId","--请选择--","",true);			
					break;
				case "ddl_Province":
					DropDownListClear(ddl_CityArea);
					DropDownListClear(ddl_City);
					SMS.Common.BindClass.BindDropDownList(this.ddl_CityArea,SMS.Common.CommonClass.GetCityAreaList(this.CurrentUserCode.ToString(),ddlTemp.SelectedValue), "cityareaname", "cityareaid","--请选择--","",true);			
					break;
				case "ddl_CityArea":
					DropDownListClear(ddl_City);
					SMS.Common.BindClass.BindDropDownList(this.ddl_City,SMS.Common.CommonClass.GetCityList(this.CurrentUserCode.ToString(),ddlTemp.SelectedValue), "CityName", "CityID","--请选择--","",true);			
					break;
				default:
					break;	
			}
		
		}
		/// <summary>
		/// Leaves a single entry whose value is "", which Bind and Bt_Excel_Click treat as no
		/// filter for that level.
		/// </summary>
		private void DropDownListClear(DropDownList dropDownList)
		{
			dropDownList.Items.Clear();
			dropDownList.Items.Insert(0, new ListItem("请选择",""));
		}

		private void btn_Query_Click(object sender, System.EventArgs e)
		{
			// A new query always starts at page 1, so a page number left over from an earlier,
			// larger result is not reused.
			PageIndex=1;
			Bind();
		}

		/// <summary>
		/// Each non-empty choice appends an and-clause; CityAreaID is compared unquoted, the user
		/// id is upper-cased, and both text fields are like-matched with their quotes doubled. E.g.
		/// area A1 plus user id ab yields " and u.AreaID = 'A1' and u.UserId like '%AB%'".
		/// </summary>
		private void Bind()
		{
			try
			{
				// This local hides the Fliter property; the assignment through this.Fliter below
				// copies it into view state.
				string Fliter ="";			   		    
				string strTemp="";
			
				    			
				strTemp=ddl_Area.SelectedValue.Trim();
				if(strTemp.Length>0)Fliter = Fliter + " and u.AreaID = '" + strTemp+ "'";
			
				strTemp=ddl_SubArea.SelectedValue.Trim();
				if(strTemp.Length>0)Fliter = Fliter + " and u.SubAreaID = '" + strTemp+ "'";
			    
				strTemp=ddl_Province.SelectedValue.Trim();
				if(strTemp.Length>0)Fliter = Fliter + " and u.ProvinceID = '" + strTemp+ "'";

				strTemp=ddl_CityArea.SelectedValue.Trim();
				if(strTemp.Length>0)Fliter = Fliter + " and u.CityAreaID = " + strTemp ;
  
				strTemp=ddl_City.SelectedValue.Trim();
				if(strTemp.Length>0)Fliter = Fliter + " and u.CityID = '" + strTemp + "'";

				//工号		
				strTemp=txt_UserId.Text.Trim().Replace("'","''");
				if(strTemp.Length>0)Fliter = Fliter + " and u.UserId like '%" + strTemp.ToUpper() + "%'";



				//姓名
				strTemp=txt_UserName.Text.Trim().Replace("'","''");
				if(strTemp.Length>0)Fliter = Fliter + " and u.UserName like '%" + strTemp + "%'";


				this.Fliter = Fliter;
 

				string totalNum="";      
				string totalPage="";
				DataSet ds=SMS.DAL.SMS_UserRight.GetRightListByHR(Fliter);
				//去掉显示人机关系表中第一天数据
				ds.Tables[0].Rows.RemoveAt(0);
				// BindDataGrid gets page size 20 and the current PageIndex, fills ddl_PageNo, and
				// returns the row and page totals by ref for the two labels.
				SMS.Common.BindClass.BindDataGrid(ds,ddl_PageNo,dg_Users,ref totalPage,this.PageIndex,20,ref totalNum);
				this.lbl_DataCount.Text=totalNum;
				this.lbl_PageCount.Text=totalPage;
			}
			catch(Exception ex)
			{
				// A failure while building, querying or binding is shown to the user as an alert
				// with the exception message instead of failing the page.
				SMS.WebFunction.Common.Alert (ex.Message);
			}
		}

		private void ddl_PageNo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.ddl_PageNo.SelectedIndex >= 0)
			{

				try
				{
					
					// The page number is parsed from the selected item's text; if that text is not
					// a number, the empty catch leaves the grid as it was.
					int index = int.Parse(this.ddl_PageNo.Items[this.ddl_PageNo.SelectedIndex].Text);
					PageIndex = index;
					Bind();
				}
				catch
				{
				}
			}
		}

		private void bt_Reset_Click(object sender, System.EventArgs e)
		{
			// Selecting index 0 returns the area list to its first entry, and the lower lists go
			// back to a single empty entry; the grid is not rebound until the next query.
			ddl_Area.SelectedIndex=0;
			txt_UserId.Text=txt_UserName.Text="";
			DropDownListClear(ddl_SubArea);
			DropDownListClear(ddl_Province);
			DropDownListClear(ddl_CityArea);
			DropDownListClear(ddl_City);

		}

		private void Bt_Excel_Click(object sender, System.EventArgs e)
		{
			string Fliter ="";			   		    
			string strTemp="";
			
			    			
			strTemp=ddl_Area.SelectedValue.Trim();
			if(strTemp.Length>0)Fliter = Fliter + " and u.AreaID = '" + strTemp+ "'";
			
			strTemp=ddl_SubArea.SelectedValue.Trim();
			if(strTemp.Length>0)Fliter = Fliter + " and u.SubAreaID = '" + strTemp+ "'";
			    
			strTemp=ddl_Province.SelectedValue.Trim();
			if(strTemp.Length>0)Fliter = Fliter + " and u.ProvinceID = '" + strTemp+ "'";

			strTemp=ddl_CityArea.SelectedValue.Trim();
			if(strTemp.Length>0)Fliter = Fliter + " and u.CityAreaID = " + strTemp ;
  
			strTemp=ddl_City.SelectedValue.Trim();
			if(strTemp.Length>0)Fliter = Fliter + " and u.CityID = '" + strTemp + "'";

			//工号		
			strTemp=txt_UserId.Text.Trim().Replace("'","''");
			if(strTemp.Length>0)Fliter = Fliter + " and u.UserId like '%" + strTemp.ToUpper() + "%'";



			//姓名
			strTemp=txt_UserName.Text.Trim().Replace("'","''");
			if(strTemp.Length>0)Fliter = Fliter + " and u.UserName like '%" + strTemp + "%'";


			this.Fliter = Fliter;

			DataGrid dg = new DataGrid();
			dg.AutoGenerateColumns = true;
			dg.ShowHeader = false;
			dg.DataSource =SMS.DAL.SMS_UserRight.GetRightListByHR(Fliter).Tables[0];
			dg.DataBind();   
			System.Web.HttpContext curContext = System.Web.HttpContext.Current;
			System.IO.StringWriter strWriter =null;
			System.Web.UI.HtmlTextWriter htmlWriter = null;
	 
			// The rendered HTML is sent as an Excel attachment named after the current user code,
			// encoded as gb2312 with Charset cleared.
			curContext.Response.ContentType = "application/vnd.ms-excel";//导出设置为excel表	
			Page.Response.AddHeader("Content-Disposition", "attachment; filename="+this.CurrentUserCode+".xls"); //设置文件保存名称
			curContext.Response.ContentEncoding= System.Text.Encoding.GetEncoding("gb2312");
			curContext.Response.Charset ="";

			strWriter = new StringWriter();
			htmlWriter = new HtmlTextWriter(strWriter); 
			dg.RenderControl(htmlWriter); 
			curContext.Response.Write(strWriter.ToString());   
			// Response.End stops the request after the grid HTML, so the page's own markup is not
			// appended to the download.
			curContext.Response.End();
		}

	}
}
