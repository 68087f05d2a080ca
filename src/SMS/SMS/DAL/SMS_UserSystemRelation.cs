/*
 * Lists each user's systems with their receive state and updates that state together with the open
 * or close time.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace SMS.DAL
{
	/// <summary>
	/// 用户在各系统的短信接收 (table SMS_UserSystemRelation)
	/// </summary>
	public class SMS_UserSystemRelation
	{
		/// <summary>
		/// 用户的系统和接收状态("开通"/"关闭")
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			// The join is wrapped in T so the caller's condition and the sort can use its output
			// names, such as UserID or ReceiveState. The inner join leaves out relations whose
			// system is not in SMS_SystemInfo.
			return DbHelperSQL.Query("select * from (select R.ID,R.UserID,S.SystemName,R.SystemID,case R.ReceiveMessage when 1 then '开通' else '关闭' end as ReceiveState," +
				"R.ReceiveMessage,R.SMSOpenTime,R.SMSCloseTime from SMS_UserSystemRelation R join SMS_SystemInfo S on S.SystemID=R.SystemID) T" +
				DbHelperSQL.Where(strWhere) + " order by SystemID");
		}

		/// <summary>
		/// 修改接收状态及开通或关闭的时间
		/// </summary>
		public bool Update(SMS.Model.SMS_UserSystemRelation model)
		{
			// coalesce keeps the stored time when the model's time is null, so a caller can change
			// the state and set only the open time or only the close time.
			return DbHelperSQL.ExecuteSql("update SMS_UserSystemRelation set ReceiveMessage=@ReceiveMessage," +
				"SMSOpenTime=coalesce(@SMSOpenTime,SMSOpenTime),SMSCloseTime=coalesce(@SMSCloseTime,SMSCloseTime) where ID=@ID",
				new SqlParameter("@ReceiveMessage", model.ReceiveMessage),
				new SqlParameter("@SMSOpenTime", (object)model.SMSOpenTime ?? DBNull.Value),
				new SqlParameter("@SMSCloseTime", (object)model.SMSCloseTime ?? DBNull.Value),
				new SqlParameter("@ID", model.ID)) > 0;
		}
	}
}
