/*
 * Reads the messages that are queued or already sent, as a paged list joined with each recipient's
 * user record and system name, or as one message's content by ID.
 */
using System.Data;
using System.Data.SqlClient;

namespace SMS.DAL
{
	/// <summary>
	/// 收到待发和已发的短信 (table SMS_MessageReceiveHistory, 表B: 接收人及其发送时的区域; IsSuccess 0 待发送, 1 成功, 2 失败)
	/// </summary>
	public class SMS_MessageReceiveHistory
	{
		/// <summary>
		/// 分页的短信记录: Tables[0] 当前页, Tables[1] 总数. 条件以" and"开头, 可用接收人的用户信息(表A)
		/// </summary>
		public DataSet GetList(string strWhere, int PageSize, int PageIndex, string OrderField, int OrderType, string UserCode)
		{
			// The page query and the count use the same from and where text, so the total matches
			// the filtered rows.
			string from = " from SMS_MessageReceiveHistory B left join SMS_UserInfo A on A.UserID=B.UserID left join SMS_SystemInfo S on S.SystemID=B.SystemID where 1=1 " + strWhere;
			// Row numbers follow the chosen column of B, then B.ID, which keeps rows with equal
			// values in a fixed order from page to page. OrderType 0 sorts ascending and any other
			// value descending. With PageSize 20 and PageIndex 3, rows 41 to 60 are returned.
			return DbHelperSQL.Query("select * from (select row_number() over (order by B." + OrderField + (OrderType == 0 ? " asc" : " desc") + ",B.ID) as RowNum," +
				"B.UserID,B.UserName,B.UserMobile,S.SystemName,B.SendTime,case B.IsSuccess when 1 then '成功' when 2 then '失败' else '待发送' end as SendStatus," +
				"B.Area,B.ID,B.SendMan" + from + ") T where RowNum between @First and @Last order by RowNum;select count(*)" + from,
				new SqlParameter("@First", (PageIndex - 1) * PageSize + 1), new SqlParameter("@Last", PageIndex * PageSize));
		}

		public SMS.Model.SMS_MessageReceiveHistory GetModel(string ID)
		{
			// int.Parse throws when ID is not numeric.
			DataTable dt = DbHelperSQL.Query("select MessageContent from SMS_MessageReceiveHistory where ID=@ID", new SqlParameter("@ID", int.Parse(ID))).Tables[0];
			SMS.Model.SMS_MessageReceiveHistory model = new SMS.Model.SMS_MessageReceiveHistory();
			// When no row matches, the model comes back empty instead of null.
			if (dt.Rows.Count > 0)
				model.MessageContent = dt.Rows[0]["MessageContent"].ToString();
			return model;
		}
	}
}
