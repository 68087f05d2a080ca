/*
 * Stores the codes in SMS_RequestCodeInfo, keyed by SMSCode, each with its content, SQL text,
 * system and reply flag. GetList takes an optional condition without a leading "and". Exists,
 * GetModel, Add, Update and Delete each work on one code. Add and Update share one parameter
 * builder, so both statements bind the same names.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace SMS.DAL
{
	/// <summary>
	/// 上行短信代码 (table SMS_RequestCodeInfo)
	/// </summary>
	public class SMS_RequestCodeInfo
	{
		public DataSet GetList(string strWhere)
		{
			return DbHelperSQL.Query("select SMSCode,SMSContent,IsReply,SystemName,SMSSQL,SystemID from SMS_RequestCodeInfo" +
				DbHelperSQL.Where(strWhere) + " order by SMSCode");
		}

		/// <summary>
		/// Add does not check for an existing code itself, so callers can call this first.
		/// </summary>
		public bool Exists(string SMSCode)
		{
			return Convert.ToInt32(DbHelperSQL.GetSingle("select count(*) from SMS_RequestCodeInfo where SMSCode=@SMSCode",
				new SqlParameter("@SMSCode", SMSCode))) > 0;
		}

		public SMS.Model.SMS_RequestCodeInfo GetModel(string SMSCode)
		{
			DataTable dt = DbHelperSQL.Query("select * from SMS_RequestCodeInfo where SMSCode=@SMSCode", new SqlParameter("@SMSCode", SMSCode)).Tables[0];
			// Returns null for an unknown code. SMS_MessageReceiveHistory.GetModel returns an
			// empty model in that case instead.
			if (dt.Rows.Count == 0)
				return null;
			SMS.Model.SMS_RequestCodeInfo model = new SMS.Model.SMS_RequestCodeInfo();
			model.SMSCode = dt.Rows[0]["SMSCode"].ToString();
			model.SMSContent = dt.Rows[0]["SMSContent"].ToString();
			model.SMSSQL = dt.Rows[0]["SMSSQL"].ToString();
			model.SystemID = dt.Rows[0]["SystemID"].ToString();
			model.SystemName = dt.Rows[0]["SystemName"].ToString();
			// Convert.ToInt32 throws when IsReply is NULL. NULL text columns become empty strings.
			model.IsReply = Convert.ToInt32(dt.Rows[0]["IsReply"]);
			return model;
		}

		public bool Add(SMS.Model.SMS_RequestCodeInfo model)
		{
			return DbHelperSQL.ExecuteSql("insert into SMS_RequestCodeInfo(SMSCode,SMSContent,SMSSQL,SystemID,SystemName,IsReply) " +
				"values(@SMSCode,@SMSContent,@SMSSQL,@SystemID,@SystemName,@IsReply)", Parameters(model)) > 0;
		}

		/// <summary>
		/// SMSCode is not changed and only finds the row. False means no row has that code.
		/// </summary>
		public bool Update(SMS.Model.SMS_RequestCodeInfo model)
		{
			return DbHelperSQL.ExecuteSql("update SMS_RequestCodeInfo set SMSContent=@SMSContent,SMSSQL=@SMSSQL,SystemID=@SystemID," +
				"SystemName=@SystemName,IsReply=@IsReply where SMSCode=@SMSCode", Parameters(model)) > 0;
		}

		public bool Delete(string SMSCode)
		{
			return DbHelperSQL.ExecuteSql("delete from SMS_RequestCodeInfo where SMSCode=@SMSCode", new SqlParameter("@SMSCode", SMSCode)) > 0;
		}

		/// <summary>
		/// Null strings are sent as DBNull. A new array is built on every call because an
		/// SqlParameter can belong to only one command at a time.
		/// </summary>
		static SqlParameter[] Parameters(SMS.Model.SMS_RequestCodeInfo model)
		{
			return new SqlParameter[] {
				new SqlParameter("@SMSCode", (object)model.SMSCode ?? DBNull.Value), new SqlParameter("@SMSContent", (object)model.SMSContent ?? DBNull.Value),
				new SqlParameter("@SMSSQL", (object)model.SMSSQL ?? DBNull.Value), new SqlParameter("@SystemID", (object)model.SystemID ?? DBNull.Value),
				new SqlParameter("@SystemName", (object)model.SystemName ?? DBNull.Value), new SqlParameter("@IsReply", model.IsReply) };
		}
	}
}
