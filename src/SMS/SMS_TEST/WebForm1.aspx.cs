/*
 * Code-behind for a form whose declared controls no code here reads or fills. Page_Load is empty,
 * and InitializeComponent only attaches it to Load.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Security;
using SMS.Common;

namespace SMS
{
	/// <summary>
	/// WebForm1 的摘要说明。
	/// </summary>
	//产品清单
	public class WebForm1 : Evritra.Web.UI.Page
	{
		/// <summary>
		/// ASP.NET binds each field to the markup control whose ID matches its name; renaming a
		/// field without the markup leaves it null.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txt_ProductID;
		protected System.Web.UI.WebControls.TextBox txt_ProductListName;
		protected System.Web.UI.WebControls.TextBox txt_Note;
		protected System.Web.UI.WebControls.ListBox lb_PickProduct;
		protected System.Web.UI.WebControls.RadioButtonList rbl_Isvalid;
		protected System.Web.UI.WebControls.Button btn_BagSave;
		protected System.Web.UI.WebControls.Button btn_BagReset;
		protected System.Web.UI.HtmlControls.HtmlGenericControl span;
		protected System.Web.UI.WebControls.DataGrid dg_Count;
		protected System.Web.UI.WebControls.Button btn_CountSave;
		protected System.Web.UI.WebControls.Button btn_CountReset;
		protected System.Web.UI.WebControls.DropDownList ddl_ResellerType;
		protected System.Web.UI.WebControls.DropDownList ddl_ProductList;
		protected System.Web.UI.WebControls.DropDownList ddl_CityDis;
		protected System.Web.UI.WebControls.DropDownList ddl_SalePlaceLevel;
		protected System.Web.UI.WebControls.DropDownList ddl_SubArea;
		protected System.Web.UI.WebControls.DropDownList ddl_Province;
		protected System.Web.UI.WebControls.DropDownList ddl_CityArea;
		protected System.Web.UI.WebControls.DropDownList ddl_City;
		protected System.Web.UI.WebControls.TextBox txt_Q2;
		protected System.Web.UI.WebControls.TextBox txt_Q3;
		protected System.Web.UI.WebControls.TextBox txt_Q4;
		protected System.Web.UI.WebControls.Button btn_Search;
		protected System.Web.UI.WebControls.Button btn_Reset;
		protected System.Web.UI.WebControls.TextBox txt_Q1;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Button Button1;

		/// <summary>
		/// Empty, so nothing is loaded on the first request or on postback.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit raises Init, so the Load handler is attached
		/// well ahead of the Load phase.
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
