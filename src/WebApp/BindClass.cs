/*
 * Binds the first table of a DataSet to Web Forms list controls and a DataGrid, paging the grid in
 * memory.
 */
using System;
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
			// The extra item is inserted after DataBind, so it stays at index 0.
			if (insertFirst)
				ddl.Items.Insert(0, new ListItem(firstText, firstValue));
		}

		public static void BindListBox(ListBox lb, DataSet ds, string textField, string valueField)
		{
			lb.DataSource = ds.Tables[0];
			lb.DataTextField = textField;
			lb.DataValueField = valueField;
			lb.DataBind();
		}

		/// <summary>
		/// 绑定复选框列表, 项的顺序与表中行的顺序相同
		/// </summary>
		public static void BindCheckBoxList(CheckBoxList cbl, DataSet ds, string textField, string valueField)
		{
			cbl.DataSource = ds.Tables[0];
			cbl.DataTextField = textField;
			cbl.DataValueField = valueField;
			cbl.DataBind();
		}

		/// <summary>
		/// 绑定表格的第pageIndex页(从1开始), 页码下拉框为各页的页码; 返回总页数和总记录数
		/// </summary>
		public static void BindDataGrid(DataSet ds, DropDownList ddlPageNo, DataGrid dg, ref string pageCount, int pageIndex, int pageSize, ref string recordCount)
		{
			DataTable dt = ds.Tables[0];
			// Ceiling division: 23 rows with pageSize 10 give 3 pages. A requested page 5 is
			// clamped to 3, which shows rows 20 to 22. An empty table clamps to page 1, with no
			// rows and no page numbers.
			int pages = (dt.Rows.Count + pageSize - 1) / pageSize;
			pageIndex = Math.Max(1, Math.Min(pageIndex, pages));
			// Clone copies the columns only, so the grid sees just this page's rows.
			DataTable page = dt.Clone();
			for (int i = (pageIndex - 1) * pageSize; i < dt.Rows.Count && i < pageIndex * pageSize; i++)
				page.ImportRow(dt.Rows[i]);
			dg.DataSource = page;
			dg.DataBind();
			ddlPageNo.Items.Clear();
			for (int i = 1; i <= pages; i++)
				ddlPageNo.Items.Add(i.ToString());
			if (pages > 0)
				ddlPageNo.SelectedIndex = pageIndex - 1;
			pageCount = pages.ToString();
			recordCount = dt.Rows.Count.ToString();
		}
	}
}
