/*
 * Manages each operator's staging list of recipients, the SendMessage rows keyed by SendMan, and
 * turns that list into outgoing messages. GetList pages through the staged recipients.
 * GetListCheck pages through candidate users and flags those already staged. Delete and DeleteAll
 * remove staged rows. AddList copies every staged recipient into the send queue and the message
 * history, then empties the list, so recipients must be staged before it is called. GetCollectList
 * counts the history by system, area or subarea over one month or one year.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace SMS.DAL
{
	/// <summary>
	/// 群发短信: 操作员待发送的接收人 (table SendMessage, SendMan为操作员), 发送队列 (table SMS_MessageSendQueue)
	/// 和已收到待发的短信 (table SMS_MessageReceiveHistory)
	/// </summary>
	public class SMS_MessageSend
	{
		/// <summary>
		/// 分页的待发送接收人: Tables[0] 当前页, Tables[1] 总数 (orderField为空时按加入的顺序)
		/// </summary>
		public DataSet GetList(string strWhere, int PageSize, int PageIndex, string OrderField, int OrderType)
		{
			// Here the condition has no leading "and". Where adds " where " only when the
			// condition is not blank, and the same text filters both the page and the count.
			string where = DbHelperSQL.Where(strWhere);
			// An empty OrderField falls back to ID. OrderType 0 is ascending and any other value
			// descending. With PageSize 10 and PageIndex 2, @First is 11 and @Last is 20.
			string order = (OrderField == "" ? "ID" : OrderField) + (OrderType == 0 ? " asc" : " desc");
			return DbHelperSQL.Query("select * from (select row_number() over (order by " + order + ") as RowNum,ID,UserID,UserName,UserPhone,SendMan " +
				"from SendMessage" + where + ") T where RowNum between @First and @Last order by RowNum;select count(*) from SendMessage" + where,
				new SqlParameter("@First", (PageIndex - 1) * PageSize + 1), new SqlParameter("@Last", PageIndex * PageSize));
		}

		/// <summary>
		/// 分页的可选用户(用户表为A, 条件以" and"开头), IsAdded为1的已在操作员的待发送列表中
		/// </summary>
		public DataSet GetListCheck(string strWhere, int PageSize, int PageIndex, string OrderField, int OrderType, string SendMan)
		{
			// The condition must begin with " and " and may use the user table as A. It filters
			// both the page and the count.
			string where = " where 1=1 " + strWhere;
			// IsAdded is 1 when this operator already has a SendMessage row for the user, so the
			// page can mark users already on the list.
			return DbHelperSQL.Query("select * from (select row_number() over (order by A." + OrderField + (OrderType == 0 ? " asc" : " desc") + ") as RowNum," +
				"A.UserID,A.UserName,case when exists (select 1 from SendMessage M where M.UserID=A.UserID and M.SendMan=@SendMan) then 1 else 0 end as IsAdded," +
				"A.UserMobile,A.SystemName,A.Area,A.Province,A.City from SMS_UserInfo A" + where + ") T where RowNum between @First and @Last order by RowNum;" +
				"select count(*) from SMS_UserInfo A" + where,
				new SqlParameter("@SendMan", SendMan), new SqlParameter("@First", (PageIndex - 1) * PageSize + 1), new SqlParameter("@Last", PageIndex * PageSize));
		}

		/// <summary>
		/// Removes one staged recipient. All three values must match, so the same user staged with
		/// another phone number stays on the list.
		/// </summary>
		public void Delete(string UserID, string SendMan, string UserPhone)
		{
			DbHelperSQL.ExecuteSql("delete from SendMessage where UserID=@UserID and SendMan=@SendMan and UserPhone=@UserPhone",
				new SqlParameter("@UserID", UserID), new SqlParameter("@SendMan", SendMan), new SqlParameter("@UserPhone", UserPhone));
		}

		/// <summary>
		/// Empties the operator's whole staging list. AddList calls this after queuing.
		/// </summary>
		public void DeleteAll(string SendMan)
		{
			DbHelperSQL.ExecuteSql("delete from SendMessage where SendMan=@SendMan", new SqlParameter("@SendMan", SendMan));
		}

		/// <summary>
		/// 把短信发给操作员的全部待发送接收人: 每人一条放入发送队列并记入短信记录, 然后清空待发送列表.
		/// SendType 0 立即发送, 1 定时(SendTime)发送; 没有接收人时返回false
		/// </summary>
		public bool AddList(string MessageContent, int SendType, string SendTime, string SendLevelName, string SendMan, string ClientIP, string SystemID)
		{
			// Convert.ToDateTime throws on a non-empty text that is not a date, even when SendType
			// is 0. All seven parameters are shared by both statements of the batch below.
			SqlParameter[] p = {
				new SqlParameter("@MessageContent", MessageContent), new SqlParameter("@SendType", SendType),
				new SqlParameter("@SendTime", Convert.ToDateTime(SendTime)), new SqlParameter("@SendLevelName", SendLevelName),
				new SqlParameter("@SendMan", SendMan), new SqlParameter("@ClientIP", ClientIP), new SqlParameter("@SystemID", SystemID) };
			// Both inserts run as one batch. The queue takes UserPhone as UserMobile. The history
			// copies the recipient's region from SMS_UserInfo with IsSuccess 0 (pending), and its
			// region columns stay NULL when the user has no record there. The rows of both
			// statements are normally counted together, so three staged recipients give 6.
			int count = DbHelperSQL.ExecuteSql("insert into SMS_MessageSendQueue(UserID,UserMobile,MessageContent,SendType,SendTime,SendLevelName,SendMan,ClientIP,SystemID) " +
				"select UserID,UserPhone,@MessageContent,@SendType,@SendTime,@SendLevelName,SendMan,@ClientIP,@SystemID from SendMessage where SendMan=@SendMan;" +
				"insert into SMS_MessageReceiveHistory(UserID,UserName,UserMobile,MessageContent,SendType,SendTime,SendLevelName,SendMan,ClientIP,SystemID,IsSuccess," +
				"AreaID,Area,SubAreaID,SubArea,ProvinceID,Province,CityAreaID,CityArea,CityID,City) " +
				"select M.UserID,M.UserName,M.UserPhone,@MessageContent,@SendType,@SendTime,@SendLevelName,M.SendMan,@ClientIP,@SystemID,0," +
				"U.AreaID,U.Area,U.SubAreaID,U.SubArea,U.ProvinceID,U.Province,U.CityAreaID,U.CityArea,U.CityID,U.City " +
				"from SendMessage M left join SMS_UserInfo U on U.UserID=M.UserID where M.SendMan=@SendMan", p);
			// Zero rows means nothing was staged for this operator. The list is left as it is and
			// false is returned.
			if (count == 0)
				return false;
			// The list is cleared only after the batch returns. If the batch throws, the staged
			// rows remain.
			DeleteAll(SendMan);
			return true;
		}

		/// <summary>
		/// 短信数汇总: 按系统(0), 大区(1)或分区(2), occurtime起的一个月(selectYear为0)或一年; PValue为空时全部
		/// </summary>
		public DataSet GetCollectList(string PValue, string occurtime, int type, int selectYear)
		{
			// Both arrays are indexed by type, so type must be 0, 1 or 2. Type 0 shows system
			// names, 1 areas and 2 subareas, and a non-empty PValue filters on the matching id
			// column.
			string[] key = { "B.SystemID", "B.AreaID", "B.SubAreaID" };
			string[] name = { "S.SystemName", "B.Area", "B.SubArea" };
			DateTime start = Convert.ToDateTime(occurtime);
			// The range runs from occurtime up to one month later, or one year later when
			// selectYear is 1, with the end excluded. SuccessCount counts the rows with IsSuccess
			// 1. Rows are grouped by the name column, so ids that share a name are counted
			// together. "order by 1" sorts by that name.
			return DbHelperSQL.Query("select " + name[type] + " as Name,count(*) as MessageCount,sum(case B.IsSuccess when 1 then 1 else 0 end) as SuccessCount " +
				"from SMS_MessageReceiveHistory B left join SMS_SystemInfo S on S.SystemID=B.SystemID where B.SendTime>=@Start and B.SendTime<@End" +
				(PValue == "" ? "" : " and " + key[type] + "=@PValue") + " group by " + name[type] + " order by 1",
				new SqlParameter("@Start", start), new SqlParameter("@End", selectYear == 1 ? start.AddYears(1) : start.AddMonths(1)),
				new SqlParameter("@PValue", PValue));
		}
	}
}
