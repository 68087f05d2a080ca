/*
 * Shared helpers for the web pages. They quote and check input text, and list the systems, send
 * levels, user types and regions an operator may pick from. They also move tables to and from
 * Excel with ClosedXML, or straight to the browser. All five region lists go through Regions, so
 * each level is filtered both by the operator's rights and by the level above it, which lets pages
 * chain area, sub-area, province, city area and city dropdowns.
 */
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Web;
using ClosedXML.Excel;
using SMS.DAL;

namespace SMS.Common
{
	/// <summary>
	/// 公用方法
	/// </summary>
	public class CommonClass
	{
		/// <summary>
		/// 使文本可以放在SQL的'…'中
		/// </summary>
		public static string ReplaceSqlDangerCode(string str)
		{
			if (str == null)
				return "";
			// Doubles single quotes, e.g. it's becomes it''s; null gives "".
			return str.Replace("'", "''");
		}

		/// <summary>
		/// 输入的文本(去掉首尾空白)
		/// </summary>
		public static string InputText(string text)
		{
			return text == null ? "" : text.Trim();
		}

		/// <summary>
		/// 是否为手机号(1开头的11位数字)
		/// </summary>
		public static bool IsMobile(string mobile)
		{
			return mobile != null && System.Text.RegularExpressions.Regex.IsMatch(mobile, @"^1\d{10}$");
		}

		#region 操作员可用的系统, 用户类型和区域
		public static DataSet GetSystemList(string UserCode)
		{
			return DbHelperSQL.Query("select SystemID,SystemName from SMS_SystemInfo order by SystemID");
		}

		public static DataSet GetUserProductList(string UserCode)
		{
			return DbHelperSQL.Query("select ProductID,ProductName from SMS_ProductInfo order by ProductID");
		}

		/// <summary>
		/// 短信的发送级别(优先级)
		/// </summary>
		public static DataSet GetSendLevel(string UserCode)
		{
			return DbHelperSQL.Query("select SendLevelName,LevelMark from SMS_SendLevel order by SendLevelName");
		}

		/// <summary>
		/// 系统的第一级用户类型
		/// </summary>
		public static DataSet GetSystemTypeList(string UserCode, string SystemID)
		{
			// Top-level types are those with ParentTypeID '-1'; the columns come back aliased in
			// lower case.
			return DbHelperSQL.Query("select UserTypeID as usertypeid,UserTypeName as usertypename from SMS_UserTypeInfo " +
				"where ParentTypeID='-1' and SystemID=@SystemID order by UserTypeID", new SqlParameter("@SystemID", SystemID));
		}

		/// <summary>
		/// 上级类型的子类型; 上级为"0"时为系统的全部类型
		/// </summary>
		public static DataSet GetUserTypeList(string UserCode, string SystemID, string ParentTypeID)
		{
			// A type belongs to the system when its ID starts with the ID of one of the system's
			// top-level types, e.g. 0103 under 01; ParentTypeID "0" drops the parent filter and
			// returns all of them.
			return DbHelperSQL.Query("select T.UserTypeID as usertypeid,T.UserTypeName as usertypename from SMS_UserTypeInfo T " +
				"where exists (select 1 from SMS_UserTypeInfo P where P.ParentTypeID='-1' and P.SystemID=@SystemID and T.UserTypeID like concat(P.UserTypeID,'%')) " +
				"and (T.ParentTypeID=@ParentTypeID or @ParentTypeID='0') order by T.UserTypeID",
				new SqlParameter("@SystemID", SystemID), new SqlParameter("@ParentTypeID", ParentTypeID));
		}

		// 区域 (view v_region: each city with its city area, province, sub-area and area) within the
		// operator's rights: all for an administrator, else the regions of its SMS_UserRight rows.
		static DataSet Regions(string columns, string UserCode, string parentColumn, string parentValue)
		{
			// Administrators (a row in SMS_Admin) see every region. Anyone else sees a city row
			// when any right matches it at any level, so an AREA right opens every sub-area,
			// province, city area and city inside that area.
			string sql = "select distinct " + columns + " from v_region V where (exists (select 1 from SMS_Admin where UserID=@UserCode) " +
				"or exists (select 1 from SMS_UserRight R where R.UserID=@UserCode and ((R.Type='AREA' and R.Value=V.areaid) or " +
				"(R.Type='SUBAREA' and R.Value=V.subareaid) or (R.Type='PROVINCE' and R.Value=V.provinceid) or " +
				"(R.Type='CITYAREA' and R.Value=concat(V.cityareaid,'')) or (R.Type='CITY' and R.Value=V.cityid))))";
			// concat(...,'') turns the parent column into text so it compares with the string
			// parameter.
			if (parentColumn != null)
				sql += " and concat(V." + parentColumn + ",'')=@Parent";
			// The null test uses the first column's expression before any alias; e.g. for
			// GetProvinceList it is V.provinceid, and order by 1 sorts on it.
			sql += " and " + columns.Split(',')[0].Split(' ')[0] + " is not null order by 1";
			// A null operator or parent is sent as "".
			return DbHelperSQL.Query(sql, new SqlParameter("@UserCode", (object)UserCode ?? ""), new SqlParameter("@Parent", (object)parentValue ?? ""));
		}

		public static DataSet GetAreaList(string UserCode)
		{
			return Regions("V.areaid,V.areaname", UserCode, null, null);
		}

		public static DataSet GetSubAreaList(string UserCode, string AreaID)
		{
			return Regions("V.subareaid,V.subareaname", UserCode, "areaid", AreaID);
		}

		public static DataSet GetProvinceList(string UserCode, string SubAreaID)
		{
			return Regions("V.provinceid as provinceId,V.provincename as provinceName", UserCode, "subareaid", SubAreaID);
		}

		public static DataSet GetCityAreaList(string UserCode, string ProvinceID)
		{
			return Regions("V.cityareaid as CityAreaId,V.cityareaname as CityAreaName", UserCode, "provinceid", ProvinceID);
		}

		public static DataSet GetCityList(string UserCode, string CityAreaID)
		{
			return Regions("V.cityid as CityId,V.cityname as CityName", UserCode, "cityareaid", CityAreaID);
		}
		#endregion

		#region Excel
		/// <summary>
		/// 读取Excel的第一个工作表, 第一行为列名
		/// </summary>
		public static DataSet ExcelToDS(string Path)
		{
			DataSet ds = new DataSet();
			DataTable dt = new DataTable();
			using (FileStream fs = File.OpenRead(Path))
			using (XLWorkbook wb = new XLWorkbook(fs))
			{
				IXLWorksheet ws = wb.Worksheet(1);
				// The column count comes from the last used cell of row 1, so cells to the right
				// of the header are not read, and a blank first row gives a table with no columns.
				int columns = ws.Row(1).LastCellUsed() == null ? 0 : ws.Row(1).LastCellUsed().Address.ColumnNumber;
				for (int c = 1; c <= columns; c++)
					dt.Columns.Add(ws.Cell(1, c).Value.ToString());
				foreach (IXLRow row in ws.RowsUsed())
				{
					// Row 1 holds the headers; rows ClosedXML reports as unused are skipped, so
					// blank lines do not become empty rows.
					if (row.RowNumber() == 1)
						continue;
					DataRow dr = dt.NewRow();
					for (int c = 1; c <= columns; c++)
						dr[c - 1] = row.Cell(c).Value.ToString();
					dt.Rows.Add(dr);
				}
			}
			ds.Tables.Add(dt);
			return ds;
		}

		/// <summary>
		/// 把表写成Excel文件 dir+fileName+".xls" (第一行为列名, 工作表名为title)
		/// </summary>
		public static void DataTableExportExcel(DataTable dt, string dir, string fileName, string title)
		{
			using (XLWorkbook wb = new XLWorkbook())
			{
				IXLWorksheet ws = wb.Worksheets.Add(title);
				for (int c = 0; c < dt.Columns.Count; c++)
					ws.Cell(1, c + 1).Value = dt.Columns[c].ColumnName;
				for (int r = 0; r < dt.Rows.Count; r++)
					for (int c = 0; c < dt.Columns.Count; c++)
						ws.Cell(r + 2, c + 1).Value = dt.Rows[r][c].ToString();
				// dir is joined by plain concatenation, so it must end with a separator; an
				// existing file is overwritten.
				using (FileStream fs = File.Create(dir + fileName + ".xls"))
					wb.SaveAs(fs);
			}
		}

		/// <summary>
		/// 把表格作为Excel文件(fileName.xls)发给浏览器
		/// </summary>
		public static void DataGridToExcel(System.Web.UI.WebControls.DataGrid dg, string fileName, System.Web.UI.Page page)
		{
			HttpResponse response = page.Response;
			response.Clear();
			response.ContentType = "application/vnd.ms-excel";
			// The grid is sent as GB2312 HTML, which Excel opens as a sheet, so Chinese text
			// survives.
			response.ContentEncoding = System.Text.Encoding.GetEncoding("gb2312");
			response.AddHeader("Content-Disposition", "attachment;filename=" + fileName + ".xls");
			StringWriter writer = new StringWriter();
			dg.RenderControl(new System.Web.UI.HtmlTextWriter(writer));
			response.Write(writer.ToString());
			// End stops the page, so nothing else is appended to the download.
			response.End();
		}

		/// <summary>
		/// 把文件作为附件发给浏览器, 页面本身不再输出
		/// </summary>
		public static void DownFile(string FilePath, System.Web.UI.Page page, string FileName)
		{
			HttpResponse response = page.Response;
			response.Clear();
			response.ContentType = "application/octet-stream";
			// The name is URL-encoded as UTF-8 so Chinese file names survive the header.
			response.AddHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode(FileName, System.Text.Encoding.UTF8));
			response.BinaryWrite(File.ReadAllBytes(FilePath));
			// Hiding the page keeps its markup from being rendered after the file bytes.
			page.Visible = false;
		}
		#endregion
	}
}
