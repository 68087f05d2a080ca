/*
 * Assigns region-level rights to a set of users: the user picks a scope in five cascading lists
 * (area, subarea, province, city area, city) and a set of users, and saving stores one right row
 * per user for each level chosen. Candidate users come from a user-id search into lib_WaitAdd.
 * btn_Add and btn_Del move selected items between lib_WaitAdd and lib_HadAdd, and RemoveSameItem
 * removes candidates that already appear in lib_HadAdd. btn_ResultSearch loads into lib_HadAdd the
 * users who already hold rights for the chosen scope. Changing a list clears every list below it
 * and rebinds the next one from dal_commondata, filtered by the parent id.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace SMS.UI
{
	public class UserRightEdit : SMS.Common.PageBase
	{
		protected System.Web.UI.WebControls.Button btn_search;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Button btn_Add;
		/// <summary>
		/// Candidate users from the last search, with the user id as each item's Value; btn_Add
		/// moves selected items out of it and btn_Del moves them back.
		/// </summary>
		protected System.Web.UI.WebControls.ListBox lib_WaitAdd;
		protected System.Web.UI.WebControls.DropDownList ddl_Area;
		protected System.Web.UI.WebControls.DropDownList ddl_SubArea;
		protected System.Web.UI.WebControls.DropDownList ddl_Province;
		protected System.Web.UI.WebControls.DropDownList ddl_CityArea;
		protected System.Web.UI.WebControls.DropDownList ddl_City;
		/// <summary>
		/// Users that btn_Save_Click grants rights to; each item's Value is written as the right's
		/// UserID.
		/// </summary>
		protected System.Web.UI.WebControls.ListBox lib_HadAdd;
		protected System.Web.UI.WebControls.Button btn_ResultSearch;
		protected System.Web.UI.WebControls.TextBox txt_user;
		protected System.Web.UI.WebControls.Button btn_Del;
		protected System.Web.UI.WebControls.Button btn_Save;
		protected System.Web.UI.WebControls.Button btn_Return;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				InitPage();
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
			this.btn_search.Click += new System.EventHandler(this.btn_search_Click);
			this.btn_Add.Click += new System.EventHandler(this.btn_Add_Click);
			this.btn_Del.Click += new System.EventHandler(this.btn_Del_Click);
			this.ddl_Area.SelectedIndexChanged += new System.EventHandler(this.ddl_Area_SelectedIndexChanged);
			this.ddl_SubArea.SelectedIndexChanged += new System.EventHandler(this.ddl_SubArea_SelectedIndexChanged);
			this.ddl_Province.SelectedIndexChanged += new System.EventHandler(this.ddl_Province_SelectedIndexChanged);
			this.ddl_CityArea.SelectedIndexChanged += new System.EventHandler(this.ddl_CityArea_SelectedIndexChanged);
			this.btn_ResultSearch.Click += new System.EventHandler(this.btn_ResultSearch_Click);
			this.btn_Save.Click += new System.EventHandler(this.btn_Save_Click);
			this.btn_Return.Click += new System.EventHandler(this.btn_Return_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		/// <summary>
		/// Region lookup object used by InitPage and the four cascade handlers; a new instance is
		/// created with each page object.
		/// </summary>
		protected SMS.DAL.SMS_COMMONDATA dal_commondata=new SMS.DAL.SMS_COMMONDATA();
		public void InitPage()
		{
			// Only the area list is bound on first load; the lower lists keep a single
			// empty-valued entry until a parent is picked.
			InitData();
			SMS.Common.BindClass.BindDropDownList(this.ddl_Area,dal_commondata.Gete04_areaList(""), "areaname", "areaid", "--请选择--","",true);

		}

		private void InitData()
		{
			// Each entry has value "", so btn_ResultSearch reads an unpicked level as empty and
			// the SelectedIndex > 0 tests in btn_Save_Click skip it.
			ddl_City.Items.Insert(0,new ListItem("--请选择--", ""));	
			this.ddl_CityArea.Items.Insert(0,new ListItem("--请选择--", ""));
			this.ddl_Province.Items.Insert(0,new ListItem("--请选择--", ""));
			this.ddl_SubArea.Items.Insert(0,new ListItem("--请选择--", ""));
          

		}

		/// <summary>
		/// Compares each value in lib_HadAdd with the values in lib_WaitAdd and removes matching
		/// candidates, so a user who is already granted is not offered again; it runs after each
		/// list refresh.
		/// </summary>
		public void RemoveSameItem()
		{
			for(int i=0;i<lib_HadAdd.Items.Count;i++)
			{
				string hadadd=lib_HadAdd.Items[i].Value;
				for(int j=0;j<this.lib_WaitAdd.Items.Count;j++)
				{
					string userid=lib_WaitAdd.Items[j].Value;
					if(userid==hadadd)
					{
					 this.lib_WaitAdd.Items.Remove(this.lib_WaitAdd.Items[j]);
					}
				}

			}

		}

		private void btn_Add_Click(object sender, System.EventArgs e)
		{
			// After RemoveAt(i), the next item shifts into slot i, so i-- makes the loop test that
			// slot again; e.g. with A and B both selected at 0 and 1, A moves, B becomes index 0,
			// i drops to -1 and returns to 0, and B moves too.
			for(int i=0;i<lib_WaitAdd.Items.Count;i++)
			{
				if(lib_WaitAdd.Items[i].Selected)
				{
					lib_HadAdd.Items.Add(new ListItem(lib_WaitAdd.Items[i].Text,lib_WaitAdd.Items[i].Value));
					lib_WaitAdd.Items.RemoveAt(i);
					i--;
				}
			}
   
		

		}

		private void btn_Del_Click(object sender, System.EventArgs e)
		{
			// Works like btn_Add_Click in the other direction, returning selected granted users to
			// the candidate list with the same index step-back.
			for(int i=0;i<lib_HadAdd.Items.Count;i++)
			{
				if(lib_HadAdd.Items[i].Selected)
				{
					lib_WaitAdd.Items.Add(new ListItem(lib_HadAdd.Items[i].Text,lib_HadAdd.Items[i].Value));
					lib_HadAdd.Items.RemoveAt(i);
					i--;
				}
			}
		}

		private void btn_search_Click(object sender, System.EventArgs e)
		{
			lib_WaitAdd.Items.Clear();
			SMS.DAL.SMS_UserInfo userinfo=new SMS.DAL.SMS_UserInfo();
			// The trimmed search text has its single quotes doubled so that it stays inside the
			// quoted like pattern; matches are limited to SystemID 'HR' and sorted by username.
			SMS.Common.BindClass.BindListBox(lib_WaitAdd,userinfo.GetList("   userid like '%" + txt_user.Text.Trim().Replace("'","''") + "%' and SystemID='HR' order by username asc"), "username", "userid");
			RemoveSameItem();
			

		}

		private void btn_ResultSearch_Click(object sender, System.EventArgs e)
		{
			SMS.Model.SMS_UserRight modelRight=new SMS.Model.SMS_UserRight();
			modelRight.AreaID= this.ddl_Area.SelectedValue;
			modelRight.SubAreaID=this.ddl_SubArea.SelectedValue;
			modelRight.ProvinceID=this.ddl_Province.SelectedValue;
			// CityAreaID is numeric in the model: an unpicked or cleared list gives SelectedValue
			// "" and maps to 0; otherwise the id is parsed, so "12" becomes 12.
			modelRight.CityAreaID=this.ddl_CityArea.SelectedValue==""?0:int.Parse(this.ddl_CityArea.SelectedValue);
			modelRight.CityID=this.ddl_City.SelectedValue;
 
			lib_WaitAdd.Items.Clear();
			// Fills the granted list with the users whose existing rights match the selected
			// scope.
			SMS.Common.BindClass.BindListBox(lib_HadAdd,SMS.DAL.SMS_UserRight.GetUserRightList(modelRight), "username", "userid");
   
			RemoveSameItem();
		}

		/// <summary>
		/// Each cascade handler clears every list below its own level before it rebinds the next
		/// one, so a child choice never outlives a parent change; the lists further down stay empty
		/// (SelectedIndex -1) until their own parent is picked.
		/// </summary>
		private void ddl_Area_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ddl_SubArea.Items.Clear();
			ddl_Province.Items.Clear();
			ddl_CityArea.Items.Clear();
			ddl_City.Items.Clear();
			SMS.Common.BindClass.BindDropDownList(this.ddl_SubArea,dal_commondata.Gete04_subareaList(" and areaid='"+this.ddl_Area.SelectedValue.Trim()+"'"), "subareaname", "subareaid", "--请选择--","",true);
			
		}

		private void ddl_SubArea_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ddl_Province.Items.Clear();
			ddl_CityArea.Items.Clear();
			ddl_City.Items.Clear();
			SMS.Common.BindClass.BindDropDownList(this.ddl_Province,dal_commondata.Gete04_provinceList(" and subareaid='"+this.ddl_SubArea.SelectedValue.Trim()+"'"), "provincename", "provinceid", "--请选择--","",true);
			
		}

		private void ddl_Province_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ddl_CityArea.Items.Clear();
			ddl_City.Items.Clear();
			SMS.Common.BindClass.BindDropDownList(this.ddl_CityArea,dal_commondata.Gete04_cityareaList(" and provinceid='"+this.ddl_Province.SelectedValue.Trim()+"'"), "cityareaname", "cityareaid", "--请选择--","",true);
			
		}

		private void ddl_CityArea_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ddl_City.Items.Clear();
			SMS.Common.BindClass.BindDropDownList(this.ddl_City,dal_commondata.Gete04_city_newList(" and cityareaid='"+this.ddl_CityArea.SelectedValue.Trim()+"'"), "cityname", "cityid", "--请选择--","",true);
	
		}

		/// <summary>
		/// For each level whose list holds a real choice (index 0 is the placeholder and a cleared
		/// list gives -1), one row is inserted per user in lib_HadAdd, typed AREA, SUBAREA,
		/// PROVINCE, CITYAREA or CITY, with the selected id as Value; e.g. area and province chosen
		/// with 3 users gives 6 inserts.
		/// </summary>
		private void btn_Save_Click(object sender, System.EventArgs e)
		{
			try
			{
				SMS.Model.SMS_UserRight model=null;

				if(this.ddl_Area.SelectedIndex>0)
				{
					for(int i=0;i<lib_HadAdd.Items.Count;i++)
					{
						model=new SMS.Model.SMS_UserRight();
						model.UserID=this.lib_HadAdd.Items[i].Value;
						model.Type="AREA";
						model.Value=this.ddl_Area.SelectedValue.ToString();
						SMS.DAL.SMS_UserRight.Insert(model);
					}
				}

				if(this.ddl_SubArea.SelectedIndex>0)
				{
					for(int i=0;i<lib_HadAdd.Items.Count;i++)
					{
						model=new SMS.Model.SMS_UserRight();
						model.UserID=this.lib_HadAdd.Items[i].Value;
						model.Type="SUBAREA";
						model.Value=this.ddl_SubArea.SelectedValue.ToString();
						SMS.DAL.SMS_UserRight.Insert(model);
					}

				}

				if(this.ddl_Province.SelectedIndex>0)
				{
					for(int i=0;i<lib_HadAdd.Items.Count;i++)
					{
						model=new SMS.Model.SMS_UserRight();
						model.UserID=this.lib_HadAdd.Items[i].Value;
						model.Type="PROVINCE";
						model.Value=this.ddl_Province.SelectedValue.ToString();
						SMS.DAL.SMS_UserRight.Insert(model);
					}

				}

				if(this.ddl_CityArea.SelectedIndex>0)
				{
					for(int i=0;i<lib_HadAdd.Items.Count;i++)
					{
						model=new SMS.Model.SMS_UserRight();
						model.UserID=this.lib_HadAdd.Items[i].Value;
						model.Type="CITYAREA";
						model.Value=this.ddl_CityArea.SelectedValue.ToString();
						SMS.DAL.SMS_UserRight.Insert(model);

					}


				}
				if(this.ddl_City.SelectedIndex>0)
				{
					for(int i=0;i<lib_HadAdd.Items.Count;i++)
					{
						model=new SMS.Model.SMS_UserRight();
						model.UserID=this.lib_HadAdd.Items[i].Value;
						model.Type="CITY";
						model.Value=this.ddl_City.SelectedValue.ToString();
						SMS.DAL.SMS_UserRight.Insert(model);
					}

				}
			
			}
			catch(Exception)
			{
				// Any exception from an insert ends the loops and shows a failure alert; rows
				// inserted before it are not removed here.
				Page.RegisterStartupScript("ssss","<script>alert('保存失败,请稍后再试!');</script>");
			}

		}

		private void btn_Return_Click(object sender, System.EventArgs e)
		{
			
		}

	}
}
