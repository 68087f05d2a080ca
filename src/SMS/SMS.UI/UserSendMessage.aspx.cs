/*
 * Lets a user filter a paged grid of valid users by system, user type, level, region, product, ID
 * and name, tick rows, and copy them into the SendMessage table with the current user as sender.
 * On the first load the page fills the filter lists and stores a per-user permission filter in
 * ViewState. Search turns the selections into a SQL WHERE fragment, saves it in
 * ViewState["where"], and databind pages through it ten rows at a time. User IDs ticked on one
 * grid page are kept across page changes in ViewState["ar"] and restored when rows bind, unless
 * chk_All is set, in which case Addlist inserts every row that matches the saved filter. The
 * region lists cascade: each selection rebinds the next level and resets all deeper levels to the
 * placeholder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Web;
using System.Web.Services;
using System.Web.UI.WebControls;
using System.Web.UI;
using Microsoft.ApplicationBlocks.Data;
using SMS.Common;
using SMS.DAL;


namespace SMS.UI
{
	/// <summary>
	/// Summary description for UserSendMessage.
	/// </summary>
	public class UserSendMessage : PageBase
	{
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected System.Web.UI.WebControls.Button btn_Addlist;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.DropDownList dpl_System;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DropDownList dpl_type;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.DropDownList ddl_Level;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.DropDownList dpl_area;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.DropDownList dpl_SubArea;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.DropDownList dpl_Province;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.DropDownList dpl_CityArea;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.DropDownList dpl_City;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.DropDownList ddl_Product;
		protected System.Web.UI.WebControls.Button btn_Search;
		protected System.Web.UI.WebControls.CheckBox chk_All;
		protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
		protected System.Web.UI.WebControls.TextBox txt_UserID;
		protected System.Web.UI.WebControls.TextBox txt_UserName;
		protected System.Web.UI.WebControls.DropDownList ddl_SystemType;

	
		protected SMS.DAL.SMS_COMMONDATA dal_commondata=new SMS_COMMONDATA();	
		protected SMS.DAL.SMS_UserInfo dal_userinfo=new SMS_UserInfo();
		protected SMS.DAL.SMS_MessageSend dal_messagesend=new SMS_MessageSend();
		/// <summary>
		/// Holds ticked user IDs taken from grid column 1. The field starts empty on every request,
		/// so each handler reloads it from ViewState["ar"] before using it.
		/// </summary>
		protected ArrayList ar=new ArrayList();

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
		   RegScript();

			if (!Page.IsPostBack)
			{
				// Permission fragment for the current user. GetSelectString appends it to every
				// search filter, and it survives postbacks only through ViewState.
				ViewState["RightUser"]=dal_userinfo.GetFliterStringByUserID(CurrentUserCode);
				ViewState["ar"]=null;
				
				// Starts as an empty filter because paging, chk_All and Addlist call
				// ViewState["where"].ToString(), which would throw on a null entry before the
				// first search.
				ViewState["where"]="";
				dpl_SystemBind();
				Dpl_AreaBind();
				// Runs after the two bind calls above, so InitPage binds dpl_area and dpl_System
				// again through BindClass with lists scoped to the current user.
				InitPage();
			}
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
			this.dpl_System.SelectedIndexChanged += new System.EventHandler(this.dpl_System_SelectedIndexChanged);
			this.dpl_type.SelectedIndexChanged += new System.EventHandler(this.dpl_type_SelectedIndexChanged);
			this.ddl_Level.SelectedIndexChanged += new System.EventHandler(this.ddl_Level_SelectedIndexChanged);
			this.dpl_area.SelectedIndexChanged += new System.EventHandler(this.dpl_area_SelectedIndexChanged);
			this.dpl_SubArea.SelectedIndexChanged += new System.EventHandler(this.dpl_SubArea_SelectedIndexChanged);
			this.dpl_Province.SelectedIndexChanged += new System.EventHandler(this.dpl_Province_SelectedIndexChanged);
			this.dpl_CityArea.SelectedIndexChanged += new System.EventHandler(this.dpl_CityArea_SelectedIndexChanged);
			this.dpl_City.SelectedIndexChanged += new System.EventHandler(this.dpl_City_SelectedIndexChanged);
			this.btn_Search.Click += new System.EventHandler(this.btn_Search_Click);
			this.chk_All.CheckedChanged += new System.EventHandler(this.chk_All_CheckedChanged);
			this.DataGrid1.ItemDataBound += new DataGridItemEventHandler(this.DataGrid1_ItemDataBound);
			this.AspNetPager1.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.AspNetPager1_PageChanged);
			this.btn_Addlist.Click += new System.EventHandler(this.btn_Addlist_Click);
			this.ddl_SystemType.SelectedIndexChanged += new System.EventHandler(this.ddl_SystemType_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		
		/// <summary>
		/// 本部分定义jscript函数
		/// </summary>
		private void RegScript()
		{
			
		}
		
		

		private void InitPage()
		{
			// A single placeholder item with value -1 is added to every list. The handlers and
			// GetSelectString treat -1 as "no selection".
			ListItem item=new ListItem("--请选择--","-1");
			dpl_City.Items.Add(item);
			dpl_Province.Items.Add(item);
			dpl_SubArea.Items.Add(item);
			dpl_CityArea.Items.Add(item); 
			dpl_type.Items.Add(item);
			ddl_Level.Items.Add(item);
			ddl_SystemType.Items.Add(item);

			//根据用户权限设置地区绑定
			BindClass.BindDropDownList(dpl_area,CommonClass.GetAreaList(CurrentUserCode),"areaname","areaid","--请选择--","-1",true);
			BindClass.BindDropDownList(ddl_Product,CommonClass.GetUserProductList(CurrentUserCode),"ProductName","ProductID","--请选择--","-1",true);
			BindClass.BindDropDownList(dpl_System,CommonClass.GetSystemList(CurrentUserCode.ToString()),"SystemName","SystemID","--请选择--","-1",true);
          
		}
		private void Dpl_AreaBind()
		{
			DataSet ds=this.dal_commondata.Gete04_areaList("");
			dpl_area.DataSource=ds;
			dpl_area.DataTextField="areaname";
			dpl_area.DataValueField="areaid";
			dpl_area.DataBind();
			// The placeholder is inserted after DataBind because DataBind replaces the list's
			// items.
			dpl_area.Items.Insert(0,new ListItem("--请选择--","-1"));
				

		}
		private void dpl_SubAreaBind(string where)
		{
			dpl_SubArea.Items.Clear();
			DataSet ds=this.dal_commondata.Gete04_subareaList(where);
			dpl_SubArea.DataSource=ds;
			dpl_SubArea.DataTextField="subareaname";
			dpl_SubArea.DataValueField="subareaid";
			dpl_SubArea.DataBind();
			dpl_SubArea.Items.Insert(0,new ListItem("--请选择--","-1"));
		}
		private void dpl_ProvinceBind(string where)
		{
			dpl_Province.Items.Clear();
			DataSet ds=this.dal_commondata.Gete04_provinceList(where);
			dpl_Province.DataSource=ds;
			dpl_Province.DataTextField="provinceName";
			dpl_Province.DataValueField="provinceId";
			dpl_Province.DataBind();
			dpl_Province.Items.Insert(0,new ListItem("--请选择--","-1"));
		}
		private void dpl_CityAreaBind(string where)
		{
			dpl_CityArea.Items.Clear();
			DataSet ds=this.dal_commondata.Gete04_cityareaList(where);
			dpl_CityArea.DataSource=ds;
			dpl_CityArea.DataTextField="cityareaname";
			dpl_CityArea.DataValueField="cityareaid";
			dpl_CityArea.DataBind();
			dpl_CityArea.Items.Insert(0,new ListItem("--请选择--","-1"));
		}
		private void dpl_CityBind(string where)
		{
			dpl_City.Items.Clear();
			DataSet ds=this.dal_commondata.Gete04_city_newList(where);
			dpl_City.DataSource=ds;
			dpl_City.DataTextField="CityName";
			dpl_City.DataValueField="CityID";
			dpl_City.DataBind();
			dpl_City.Items.Insert(0,new ListItem("--请选择--","-1"));
		}	
		private void dpl_SystemBind()
		{
			dpl_System.Items.Clear();
			DataSet ds=this.dal_commondata.GetSystem("");
			dpl_System.DataSource=ds;
			dpl_System.DataTextField="SystemName";
			dpl_System.DataValueField="SystemID";
			dpl_System.DataBind();
			dpl_System.Items.Insert(0,new ListItem("--请选择--","-1"));
		}
		private void dpl_usertypebind(string SystemID)
		{
			dpl_type.Items.Clear();
			DataSet ds=this.dal_commondata.GetUserType(" and  SystemID ='"+SystemID+" '");
			dpl_type.DataSource=ds;
			dpl_type.DataTextField="UserTypeName";
			dpl_type.DataValueField="UserTypeID";
			dpl_type.DataBind();
			dpl_type.Items.Insert(0,new ListItem("--请选择--","-1"));
		}
		/// <summary>
		/// Fills ddl_Level with the levels of the user type chosen in dpl_type, then puts the -1
		/// placeholder first.
		/// </summary>
		private void dpl_userlevelbind(string TypeID)
		{
			ddl_Level.Items.Clear();
			DataSet ds=this.dal_commondata.GetLevel(" and  TypeID ='"+TypeID+" '");
			ddl_Level.DataSource=ds;
			ddl_Level.DataTextField="LevelName";
			ddl_Level.DataValueField="LevelID";
			ddl_Level.DataBind();
			ddl_Level.Items.Insert(0,new ListItem("--请选择--","-1"));
		}
		/// <summary>
		/// Builds the WHERE fragment used by GetListCheck and GetList. It always starts with
		/// IsValid=1 plus the permission filter. It then adds one clause for each list not on -1
		/// and for each non-empty text box. Single quotes in values are doubled so they stay inside
		/// the SQL literal. Example: area 5 selected and name Li typed gives " and IsValid=1 and
		/// &lt;filter&gt; and AreaID='5' and A.UserName like '%Li%'".
		/// </summary>
		private string GetSelectString()
		{
			string str=@" and IsValid=1  and "+ViewState["RightUser"].ToString();
			if(ddl_Level.SelectedValue!="-1"){str+=" and UserLevel='"+ddl_Level.SelectedValue.Replace("'","''")+"'";}
			if(ddl_SystemType.SelectedValue!="-1"){str+=" and UserTypeID='"+ddl_SystemType.SelectedValue.Replace("'","''")+"'";}
			if(dpl_System.SelectedValue!="-1"){str+=" and SystemID='"+dpl_System.SelectedValue.Replace("'","''")+"'";}
			if(dpl_area.SelectedValue!="-1"){str+=" and AreaID='"+dpl_area.SelectedValue.Replace("'","''")+"'";}
			if(dpl_SubArea.SelectedValue!="-1"){str+=" and SubAreaID='"+dpl_SubArea.SelectedValue.Replace("'","''")+"'";}
			if(dpl_Province.SelectedValue!="-1"){str+=" and ProvinceID='"+dpl_Province.SelectedValue.Replace("'","''")+"'";}
			if(dpl_CityArea.SelectedValue!="-1"){str+=" and CityAreaID='"+dpl_CityArea.SelectedValue.Replace("'","''")+"'";}
			if(dpl_City.SelectedValue!="-1"){str+=" and CityID='"+dpl_City.SelectedValue.Replace("'","''")+"'";}
			if(txt_UserID.Text!="")
			{
				str+=" and A.UserID  = '"+txt_UserID.Text.Replace("'","''")+"'";
			}
			if(txt_UserName.Text!="")
			{
				// Percent signs on both sides match the typed text anywhere in the user name.
				str+=" and A.UserName like '%"+txt_UserName.Text.Replace("'","''")+"%'";
			}
			if(ddl_Product.SelectedValue!="-1")
			{
				// Product is matched through a membership subquery, because a user can be linked
				// to several products.
				str+=" and A.UserID in (select UserID  from  SMS_GARROVELUserProduct where ProductID='"+ddl_Product.SelectedValue.Replace("'","''")+"')";
			}
			if(dpl_type.SelectedValue!="-1")
			{
				// dpl_type filters through the user-type membership table. ddl_SystemType filters
				// the UserTypeID column directly, so both can apply at once.
				str+=" and A.UserID in (select UserID  from  SMS_GARROVELUserType where UserTypeID='"+dpl_type.SelectedValue.Replace("'","''")+"')";
			}
			return str;
		}
		#region 页面上各下拉列表选择触发事件
		private void dpl_area_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(dpl_area.SelectedItem.Value!="-1")
			{
				BindClass.BindDropDownList(dpl_SubArea,CommonClass.GetSubAreaList(CurrentUserCode.ToString(),dpl_area.SelectedValue),"subareaname","subareaid","--请选择--","-1",true);				
			}
			else
			{
				dpl_SubArea.Items.Clear();
				dpl_SubArea.Items.Insert(0,new ListItem("--请选择--","-1"));
			}
			// The province, city area and city lists depend on the area, so they are reset to the
			// placeholder even when the same area is chosen again.
			dpl_Province.Items.Clear();
			dpl_Province.Items.Insert(0,new ListItem("--请选择--","-1"));
			dpl_CityArea.Items.Clear();
			dpl_CityArea.Items.Insert(0,new ListItem("--请选择--","-1"));
			dpl_City.Items.Clear();
			dpl_City.Items.Insert(0,new ListItem("--请选择--","-1"));
		}

		private void dpl_SubArea_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(dpl_SubArea.SelectedValue!="-1")
			{
				// The provinces come from the chosen subarea and are scoped to the current user.
				// The two lists below it are cleared.
				BindClass.BindDropDownList(dpl_Province,CommonClass.GetProvinceList(CurrentUserCode.ToString(),dpl_SubArea.SelectedValue),"provinceName","provinceId","--请选择--","-1",true);			
			}
			else
			{
				dpl_Province.Items.Clear();
				dpl_Province.Items.Insert(0,new ListItem("--请选择--","-1"));
			}
			dpl_CityArea.Items.Clear();
			dpl_CityArea.Items.Insert(0,new ListItem("--请选择--","-1"));
			dpl_City.Items.Clear();
			dpl_City.Items.Insert(0,new ListItem("--请选择--","-1"));
	
		}

		private void dpl_Province_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(dpl_Province.SelectedValue!="-1")
			{
				// Binds the city areas of the chosen province. The city list is reset afterwards
				// either way.
				BindClass.BindDropDownList(dpl_CityArea,CommonClass.GetCityAreaList(CurrentUserCode.ToString(),dpl_Province.SelectedValue),"CityAreaName","CityAreaId","--请选择--","-1",true);			
			}
			else
			{
				dpl_CityArea.Items.Clear();
				dpl_CityArea.Items.Insert(0,new ListItem("--请选择--","-1"));
			}
			dpl_City.Items.Clear();
			dpl_City.Items.Insert(0,new ListItem("--请选择--","-1"));
		}

		private void dpl_CityArea_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(dpl_CityArea.SelectedValue!="-1")
			{
				BindClass.BindDropDownList(dpl_City,CommonClass.GetCityList(CurrentUserCode.ToString(),dpl_CityArea.SelectedValue),"CityName","CityId","--请选择--","-1",true);
			}
			else
			{
				dpl_City.Items.Clear();
				dpl_City.Items.Insert(0,new ListItem("--请选择--","-1"));
			}
		}
		#endregion

		/// <summary>
		/// Fetches one page of matching users and the total count. Tables[0] holds the rows for
		/// CurrentPageIndex, and Tables[1].Rows[0][0] holds the total, which sets RecordCount so
		/// the pager can work out PageCount. The page size of 10 appears both on the pager and in
		/// the call, and the two must match. Example: 23 matches gives 3 pages and the info "23
		/// items, page 1 / 3".
		/// </summary>
		private void databind(string strWhere)
		{
			this.AspNetPager1.PageSize=10;

			DataSet ds =dal_messagesend.GetListCheck(strWhere,10,AspNetPager1.CurrentPageIndex,"UserID",0,CurrentUserCode);
			this.AspNetPager1.RecordCount=Convert.ToInt32(ds.Tables[1].Rows[0][0].ToString());
			DataGrid1.DataSource=ds.Tables[0];	
			DataGrid1.DataBind();
			//输出统计信息
			AspNetPager1.CustomInfoText="&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;共&nbsp;<font color=\"blue\">"+AspNetPager1.RecordCount.ToString()+"</font>&nbsp;项";
			AspNetPager1.CustomInfoText+=" 当前页：<font color=\"red\">"+AspNetPager1.CurrentPageIndex.ToString()+"</font>";
			AspNetPager1.CustomInfoText+=" /<font color=\"blue\">"+AspNetPager1.PageCount.ToString()+"</font>";
		

		}
		private void btn_Search_Click(object sender, System.EventArgs e)
		{
			// Saves the filter so that later paging, chk_All and Addlist use the search as it was
			// when clicked, not whatever the lists show now.
			ViewState["where"] =GetSelectString();
			databind(ViewState["where"].ToString());
		}

		private void dpl_System_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(dpl_System.SelectedItem.Value!="-1")
			{
				BindClass.BindDropDownList(ddl_SystemType,CommonClass.GetSystemTypeList(CurrentUserCode.ToString(),dpl_System.SelectedValue),"usertypename","usertypeid","--请选择--","-1",true);				
			}
			else
			{
				ddl_SystemType.Items.Clear();
				ddl_SystemType.Items.Insert(0,new ListItem("--请选择--","-1"));
			}
			// dpl_type depends on both the system and the system type, so it is reset whenever the
			// system changes.
			dpl_type.Items.Clear();
			dpl_type.Items.Insert(0,new ListItem("--请选择--","-1"));
		}

		private void dpl_type_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			dpl_userlevelbind(dpl_type.SelectedValue);
		}

		private void AspNetPager1_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The index is set before databind so that the new page is the one fetched.
			AspNetPager1.CurrentPageIndex=e.NewPageIndex;
			//将本页的CheckBox存放起来，以免换页后丢失
			if(ViewState["ar"]!=null)
				ar=(ArrayList)ViewState["ar"];
			// Merges the ticks on the page being left into the saved ID list. Ticked IDs are added
			// once, unticked ones are removed, and IDs from other pages stay. This is skipped
			// while chk_All is set, because every row counts then.
			if(!chk_All.Checked)
			{
				for(int i=0;i<DataGrid1.Items.Count;i++)
				{
					CheckBox chkitem=(CheckBox)DataGrid1.Items[i].FindControl("chk_Single");
					if(chkitem.Checked==true)
					{
						if(!ar.Contains(DataGrid1.Items[i].Cells[1].Text))
							ar.Add(DataGrid1.Items[i].Cells[1].Text);
					}
					else
					{
						ar.Remove(DataGrid1.Items[i].Cells[1].Text);
					}
				}
			}
			// Written back even when it was loaded from ViewState, so an ID list that started
			// empty is kept for later requests.
			ViewState["ar"]=ar;
			databind(ViewState["where"].ToString());
		}

		private void DataGrid1_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
		
		}

		private void DataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			//绑定数据
			if(e.Item.ItemIndex>-1)
			{
				CheckBox chk=((CheckBox)e.Item.FindControl("chk_Single"));
				// Rows whose column 3 is "1" get a disabled checkbox. Because of the chk.Enabled
				// checks below, such a row is never ticked by chk_All or by the restore step.
				if(e.Item.Cells[3].Text=="1")
				{
					chk.Enabled=false;
				}
				//判断，反选CheckBox的值
				if(chk_All.Checked)
				{
					if(chk.Enabled)
						chk.Checked=true;
					// Returning here skips the restore from ViewState, since every enabled row is
					// already ticked.
					return;
				}
				//列表项的选中与否，从ViewState中恢复
				if(chk.Enabled && ViewState["ar"]!=null)
				{
					ar=(ArrayList)ViewState["ar"];
					string item=e.Item.Cells[1].Text;
					if(ar.Contains(item))
					{
						chk.Checked=true;
					}
				}
			}
		}
		
		/// <summary>
		/// Works in one of two ways. With chk_All set, it reruns the saved filter and inserts one
		/// SendMessage row per result, using parameters and CurrentUserCode as sender. Otherwise it
		/// merges this page's ticks into the saved IDs the same way paging does, then copies each
		/// ID's name and mobile from SMS_UserInfo. An exception stops the loop, keeps rows already
		/// inserted, and queues an alert.
		/// </summary>
		private void btn_Addlist_Click(object sender, System.EventArgs e)
		{
			DataSet ds;
			if(chk_All.Checked)//如果为选中全部,批量插入
			{
				try
				{
					// Uses the filter saved at the last search, not the current selections, so the
					// inserted rows match what the grid listed.
					ds=dal_userinfo.GetList(ViewState["where"].ToString());
					foreach(DataRow dr in ds.Tables[0].Rows)
					{
						string sqlStr=@" insert into SendMessage(UserID,UserName,UserPhone,SendMan) values(@UserID,@UserName,@UserPhone,@SendMan)";
						SqlHelper.ExecuteNonQuery(Connection.SMSConn,CommandType.Text,sqlStr,
							new SqlParameter("@UserID",dr["UserID"].ToString()),
							new SqlParameter("@UserName",dr["UserName"].ToString()),
							new SqlParameter("@UserPhone",dr["UserMobile"].ToString()),
							new SqlParameter("@SendMan",CurrentUserCode));
					}
				}
				catch(Exception)
				{
					Page.RegisterStartupScript("sss","<script>alert('部分数据插入失败!')</script>");
				}
			}
			else
			{
				try
				{
					if(this.ViewState["ar"]!=null)
						ar=(ArrayList)this.ViewState["ar"];
					for(int i=0;i<DataGrid1.Items.Count;i++)
					{
						CheckBox chk=((CheckBox)DataGrid1.Items[i].FindControl("chk_Single"));
						if(chk.Checked)
						{
							if(!ar.Contains(DataGrid1.Items[i].Cells[1].Text))
								ar.Add(DataGrid1.Items[i].Cells[1].Text);
						}
						else
						{
							ar.Remove(DataGrid1.Items[i].Cells[1].Text);
						}
					}
					// Runs one insert per saved ID. If nothing was ticked on any page, nothing is
					// inserted.
					for(int j=0;j<ar.Count;j++)
					{
						StringBuilder sqlstr=new StringBuilder();
						sqlstr.Append(" insert into SendMessage(UserID,UserName,UserPhone,SendMan) ");
						sqlstr.Append(" select  UserID,UserName,UserMobile,@SendMan from SMS_UserInfo ");
						sqlstr.Append(" where UserID=@UserID");
						SqlHelper.ExecuteNonQuery(Connection.SMSConn,CommandType.Text,sqlstr.ToString(),
							new SqlParameter("@SendMan",CurrentUserCode),
							new SqlParameter("@UserID",ar[j].ToString()));
					}
				}
				catch(Exception)
				{
					Page.RegisterStartupScript("sss","<script>alert('部分数据插入失败!')</script>");
				}
				finally
				{
						// When ar was loaded from ViewState it is the same ArrayList, so clearing
						// it also empties ViewState["ar"]. Ticks from other pages are gone after
						// each add, even a failed one.
						ar.Clear();
				}
			
			}
			// Rebinds with the saved filter so the grid shows fresh rows and no stale ticks.
			databind(ViewState["where"].ToString());
		}

		private void chk_All_CheckedChanged(object sender, System.EventArgs e)
		{
			// Rebinding makes ItemDataBound tick every enabled row, or, once unchecked, restore
			// only the IDs saved in ViewState["ar"].
			databind(ViewState["where"].ToString());
		}

		private void ddl_Level_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
		}

		private void dpl_City_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}

		private void ddl_SystemType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(ddl_SystemType.SelectedItem.Value!="-1")
			{
				// The user types depend on both the selected system and the system type, so both
				// values are passed.
				BindClass.BindDropDownList(dpl_type,CommonClass.GetUserTypeList(CurrentUserCode.ToString(),dpl_System.SelectedValue,ddl_SystemType.SelectedValue),"usertypename","usertypeid","--请选择--","-1",true);				
			}
			else
			{
				dpl_type.Items.Clear();
				dpl_type.Items.Insert(0,new ListItem("--请选择--","-1"));
			}
		}
		
	}
}
