/*
 * Reads and writes the business systems in SMS_SystemInfo, keyed by SystemID. GetList takes an
 * optional condition without a leading "and". GetModel calls it with a quoted SystemID and maps
 * the first row onto a model. Add and Update bind the same set of parameters, and Update leaves
 * the creation fields out of its SET list.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace SMS.DAL
{
	/// <summary>
	/// 业务系统 (table SMS_SystemInfo).
	/// </summary>
	public class SMS_SystemInfo
	{
		public DataSet GetList(string strWhere)
		{
			return DbHelperSQL.Query("select SystemID,SystemName,SystemDesc,SystemIP,IsOpen,UnitTimeID,ContactName,ContactPhone,ContactEmail," +
				"CreatedByITCODE,CreatedTime,UpdatedByITCODE,UpdatedTime from SMS_SystemInfo" + DbHelperSQL.Where(strWhere) + " order by SystemID");
		}

		/// <summary>
		/// Counts the rows with this id. True means at least one exists.
		/// </summary>
		public bool Exists(string SystemID)
		{
			return Convert.ToInt32(DbHelperSQL.GetSingle("select count(*) from SMS_SystemInfo where SystemID=@SystemID",
				new SqlParameter("@SystemID", SystemID))) > 0;
		}

		/// <summary>
		/// Inserts every column from the model, including the creation and update fields.
		/// </summary>
		public bool Add(SMS.Model.SMS_SystemInfo model)
		{
			return DbHelperSQL.ExecuteSql("insert into SMS_SystemInfo(SystemID,SystemName,SystemDesc,SystemIP,IsOpen,UnitTimeID,ContactName," +
				"ContactPhone,ContactEmail,CreatedByITCODE,CreatedTime,UpdatedByITCODE,UpdatedTime) values(@SystemID,@SystemName,@SystemDesc," +
				"@SystemIP,@IsOpen,@UnitTimeID,@ContactName,@ContactPhone,@ContactEmail,@CreatedByITCODE,@CreatedTime,@UpdatedByITCODE,@UpdatedTime)",
				Parameters(model)) > 0;
		}

		/// <summary>
		/// 修改系统信息 (the creation fields stay)
		/// </summary>
		public bool Update(SMS.Model.SMS_SystemInfo model)
		{
			// SystemID is only used in the where clause, so it cannot be changed here.
			// @CreatedByITCODE and @CreatedTime are bound but not written. False means no row has
			// that id.
			return DbHelperSQL.ExecuteSql("update SMS_SystemInfo set SystemName=@SystemName,SystemDesc=@SystemDesc,SystemIP=@SystemIP," +
				"IsOpen=@IsOpen,UnitTimeID=@UnitTimeID,ContactName=@ContactName,ContactPhone=@ContactPhone,ContactEmail=@ContactEmail," +
				"UpdatedByITCODE=@UpdatedByITCODE,UpdatedTime=@UpdatedTime where SystemID=@SystemID", Parameters(model)) > 0;
		}

		public SMS.Model.SMS_SystemInfo GetModel(string SystemID)
		{
			// Doubling the single quotes keeps the id inside the SQL string literal. A null
			// SystemID throws on Replace.
			DataSet ds = GetList("SystemID='" + SystemID.Replace("'", "''") + "'");
			// An unknown id returns null.
			if (ds.Tables[0].Rows.Count == 0)
				return null;
			DataRow dr = ds.Tables[0].Rows[0];
			SMS.Model.SMS_SystemInfo model = new SMS.Model.SMS_SystemInfo();
			model.SystemID = dr["SystemID"].ToString();
			model.SystemName = dr["SystemName"].ToString();
			model.SystemDesc = dr["SystemDesc"].ToString();
			model.SystemIP = dr["SystemIP"].ToString();
			// Convert.ToInt32 and Convert.ToDateTime throw when IsOpen, CreatedTime or UpdatedTime
			// is NULL. NULL text columns become empty strings.
			model.IsOpen = Convert.ToInt32(dr["IsOpen"]);
			model.UnitTimeID = dr["UnitTimeID"].ToString();
			model.ContactName = dr["ContactName"].ToString();
			model.ContactPhone = dr["ContactPhone"].ToString();
			model.ContactEmail = dr["ContactEmail"].ToString();
			model.CreatedByITCODE = dr["CreatedByITCODE"].ToString();
			model.CreatedTime = Convert.ToDateTime(dr["CreatedTime"]);
			model.UpdatedByITCODE = dr["UpdatedByITCODE"].ToString();
			model.UpdatedTime = Convert.ToDateTime(dr["UpdatedTime"]);
			return model;
		}

		/// <summary>
		/// The optional text fields become DBNull when null. IsOpen and both times are value types
		/// and are always sent.
		/// </summary>
		SqlParameter[] Parameters(SMS.Model.SMS_SystemInfo model)
		{
			return new SqlParameter[] {
				new SqlParameter("@SystemID", model.SystemID),
				new SqlParameter("@SystemName", model.SystemName),
				new SqlParameter("@SystemDesc", (object)model.SystemDesc ?? DBNull.Value),
				new SqlParameter("@SystemIP", (object)model.SystemIP ?? DBNull.Value),
				new SqlParameter("@IsOpen", model.IsOpen),
				new SqlParameter("@UnitTimeID", (object)model.UnitTimeID ?? DBNull.Value),
				new SqlParameter("@ContactName", (object)model.ContactName ?? DBNull.Value),
				new SqlParameter("@ContactPhone", (object)model.ContactPhone ?? DBNull.Value),
				new SqlParameter("@ContactEmail", (object)model.ContactEmail ?? DBNull.Value),
				new SqlParameter("@CreatedByITCODE", (object)model.CreatedByITCODE ?? DBNull.Value),
				new SqlParameter("@CreatedTime", model.CreatedTime),
				new SqlParameter("@UpdatedByITCODE", (object)model.UpdatedByITCODE ?? DBNull.Value),
				new SqlParameter("@UpdatedTime", model.UpdatedTime) };
		}
	}
}
