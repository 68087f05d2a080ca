using System.Data;
using System.Web.UI.WebControls;

namespace SMS.Common
{
	/// <summary>
	/// 绑定控件
	/// </summary>
	public class BindClass
	{
		/// <summary>
		/// 绑定下拉框, insertFirst时在最前面加一项(firstText, firstValue)
		/// </summary>
		public static void BindDropDownList(DropDownList ddl, DataSet ds, string textField, string valueField, string firstText, string firstValue, bool insertFirst)
		{
			ddl.Items.Clear();
			ddl.DataSource = ds.Tables[0];
			ddl.DataTextField = textField;
			ddl.DataValueField = valueField;
			ddl.DataBind();
			if (insertFirst)
				ddl.Items.Insert(0, new ListItem(firstText, firstValue));
		}
	}
}
