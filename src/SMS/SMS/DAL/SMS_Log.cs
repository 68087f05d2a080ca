/*
 * Holds one operation-log entry in public fields and saves an entry to SMS_Log. AddLog saves the
 * entry passed to it, not the instance it is called on.
 */
using System;
using System.Data.SqlClient;

namespace SMS.DAL
{
	/// <summary>
	/// An entry of the operation log (table SMS_Log).
	/// </summary>
	public class SMS_Log
	{
		public string OperatorITCode;
		public DateTime OperatorDate;
		public string OperatorType;
		public string OperatorContent;
		public string OperatorObj;
		public string NewInfo;
		public string OldInfo;

		/// <summary>
		/// 记录一条操作日志
		/// </summary>
		public bool AddLog(SMS_Log log)
		{
			// An unset date is DateTime.MinValue, the field's default, and becomes the current
			// time. This also changes the object the caller passed in.
			if (log.OperatorDate == DateTime.MinValue)
				log.OperatorDate = DateTime.Now;
			string sql = "insert into SMS_Log(OperatorITCode,OperatorDate,OperatorType,OperatorContent,OperatorObj,NewInfo,OldInfo) " +
				"values(@OperatorITCode,@OperatorDate,@OperatorType,@OperatorContent,@OperatorObj,@NewInfo,@OldInfo)";
			// Null text fields are sent as DBNull so their columns are stored as NULL. The result
			// is true when at least one row was inserted.
			return DbHelperSQL.ExecuteSql(sql,
				new SqlParameter("@OperatorITCode", (object)log.OperatorITCode ?? DBNull.Value),
				new SqlParameter("@OperatorDate", log.OperatorDate),
				new SqlParameter("@OperatorType", (object)log.OperatorType ?? DBNull.Value),
				new SqlParameter("@OperatorContent", (object)log.OperatorContent ?? DBNull.Value),
				new SqlParameter("@OperatorObj", (object)log.OperatorObj ?? DBNull.Value),
				new SqlParameter("@NewInfo", (object)log.NewInfo ?? DBNull.Value),
				new SqlParameter("@OldInfo", (object)log.OldInfo ?? DBNull.Value)) > 0;
		}
	}
}
