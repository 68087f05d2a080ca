/*
 * Pages through the messages received from users, filtered by part of a mobile number and by a
 * range of receipt dates. It returns every cell of the page as text, together with the total
 * count.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace SMS.DAL
{
	/// <summary>
	/// 用户发来的短信 (table SMS_MessageRequireFromUser: 手机号, 内容, 收到时间, 获取时间)
	/// </summary>
	public class SMS_MessageRequireFromUser
	{
		/// <summary>
		/// 按手机号(模糊)和收到日期(含两端)分页: Tables[0] 当前页(各列为文本), Tables[1] 总数
		/// </summary>
		public static DataSet GetList(string UserMobile, int PageIndex, int PageSize, string StartDate, string EndDate)
		{
			// The end bound is the day after EndDate's date part and is exclusive, so a message
			// received at any time on EndDate is included.
			string from = " from SMS_MessageRequireFromUser where UserMobile like @UserMobile and SubmitTime>=@Start and SubmitTime<@End";
			DataSet ds = DbHelperSQL.Query("select UserMobile,MessageContent,SubmitTime,RequestTime from (select row_number() over (order by SubmitTime,ID) as RowNum," +
				"UserMobile,MessageContent,SubmitTime,RequestTime" + from + ") T where RowNum between @First and @Last order by RowNum;select count(*)" + from,
				new SqlParameter("@UserMobile", "%" + UserMobile + "%"), new SqlParameter("@Start", DateTime.Parse(StartDate).Date),
				new SqlParameter("@End", DateTime.Parse(EndDate).Date.AddDays(1)),
				new SqlParameter("@First", (PageIndex - 1) * PageSize + 1), new SqlParameter("@Last", PageIndex * PageSize));
			// Clone copies the columns without the rows. A column's type can only be changed while
			// the table holds no data, so the types are switched to string before any row is
			// added.
			DataTable text = ds.Tables[0].Clone();
			foreach (DataColumn column in text.Columns)
				column.DataType = typeof(string);
			foreach (DataRow row in ds.Tables[0].Rows)
				text.Rows.Add(Array.ConvertAll(row.ItemArray, v => (object)v.ToString()));
			DataSet result = new DataSet();
			DataTable count = ds.Tables[1];
			// A DataTable can belong to only one DataSet, so the count table is taken out of ds
			// before it is added to result.
			ds.Tables.Remove(count);
			result.Tables.Add(text);
			result.Tables.Add(count);
			return result;
		}
	}
}
