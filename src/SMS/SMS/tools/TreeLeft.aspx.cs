/*
 * Builds client-side script for a user-type tree and exposes it in the public srcipt field for the
 * page markup to write out. Each type row adds one node keyed by parent ID and type ID. When an id
 * query value is present, the script also focuses that node and calls changeurl for it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace SMS.UI
{
	/// <summary>
	/// TreeLeft 的摘要说明。
	/// </summary>
	public class TreeLeft : SMS.Common.PageBase
	{
		public  string srcipt;
		private SMS.DAL.SMS_UserTypeInfo dal_usertypeinfo =new SMS.DAL.SMS_UserTypeInfo();

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				initTree();
			}
		}

		/// <summary>
		/// 初始化子类型树
		/// </summary>
		private void initTree()
		{
			//生成树形结构的客户端脚本
			System.Text.StringBuilder sbScript=new System.Text.StringBuilder();

			DataSet ds=dal_usertypeinfo.GetAllList("");
			for(int i=0;i<=ds.Tables[0].Rows.Count-1;i++)
			{
				// For example, parent 1 and type 5 give the key "1_5", with text from
				// UserTypeName2 and the method changeurl("5").
				sbScript.Append("tree.nodes['"+ds.Tables[0].Rows[i]["ParentTypeID"].ToString()+"_"+ds.Tables[0].Rows[i]["UserTypeID"].ToString()+"']='text:"+ds.Tables[0].Rows[i]["UserTypeName2"].ToString()+";method:changeurl(\""+ds.Tables[0].Rows[i]["UserTypeID"].ToString()+"\");';");
			}

			//打开特定的子类型分支
			if(Request["id"]!=null && Request.QueryString["id"]!="")
			{
				sbScript.Append("tree.focus(\""+JsStringEncode(Request.QueryString["id"])+"\");");
				sbScript.Append("changeurl(\""+JsStringEncode(Request.QueryString["id"])+"\");");
			}
			
			srcipt=sbScript.ToString();
		}

		/// <summary>
		/// 将字符串编码为可放入脚本字符串中的形式
		/// </summary>
		private static string JsStringEncode(string value)
		{
			if(value==null)
				return "";
			System.Text.StringBuilder sb=new System.Text.StringBuilder();
			foreach(char c in value)
			{
				if(char.IsLetterOrDigit(c) || c=='_' || c=='-')
					sb.Append(c);
				else
					sb.Append("\\u"+((int)c).ToString("x4"));
			}
			return sb.ToString();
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
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
