/*
 * Keeps the rows of SMS_UnitTimeMessageCount, keyed by a string ID, each with a Name and the
 * integers PercentSecond, MessageCount, ReSendTimes and SpaceMinute. It follows the same layout as
 * SMS_SystemInfo: GetList with an optional condition without a leading "and", GetModel built on
 * it, and Add and Update sharing one parameter builder.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace SMS.DAL
{
	/// <summary>
	/// 单位时间短信数 (table SMS_UnitTimeMessageCount).
	/// </summary>
	public class SMS_UnitTimeMessageCount
	{
		public DataSet GetList(string strWhere)
		{
			return DbHelperSQL.Query("select ID,Name,PercentSecond,MessageCount,ReSendTimes,SpaceMinute from SMS_UnitTimeMessageCount" +
				DbHelperSQL.Where(strWhere) + " order by ID");
		}

		public bool Exists(string ID)
		{
			// A null ID is sent as DBNull. "ID=NULL" matches no row, so the result is false.
			return Convert.ToInt32(DbHelperSQL.GetSingle("select count(*) from SMS_UnitTimeMessageCount where ID=@ID",
				new SqlParameter("@ID", (object)ID ?? DBNull.Value))) > 0;
		}

		public bool Add(SMS.Model.SMS_UnitTimeMessageCount model)
		{
			// Add catches SqlException but Update does not.
			try
			{
				return DbHelperSQL.ExecuteSql("insert into SMS_UnitTimeMessageCount(ID,Name,PercentSecond,MessageCount,ReSendTimes,SpaceMinute) " +
					"values(@ID,@Name,@PercentSecond,@MessageCount,@ReSendTimes,@SpaceMinute)", Parameters(model)) > 0;
			}
			catch (SqlException)
			{
				// Any SqlException from the insert becomes false instead of propagating. Other
				// exceptions are still thrown.
				return false;
			}
		}

		public bool Update(SMS.Model.SMS_UnitTimeMessageCount model)
		{
			// Name and the four numbers are replaced for the row with this ID. False means there
			// is no such row.
			return DbHelperSQL.ExecuteSql("update SMS_UnitTimeMessageCount set Name=@Name,PercentSecond=@PercentSecond,MessageCount=@MessageCount," +
				"ReSendTimes=@ReSendTimes,SpaceMinute=@SpaceMinute where ID=@ID", Parameters(model)) > 0;
		}

		public SMS.Model.SMS_UnitTimeMessageCount GetModel(string ID)
		{
			// Single quotes are doubled to keep the ID inside the literal. A null ID throws on
			// Replace.
			DataSet ds = GetList("ID='" + ID.Replace("'", "''") + "'");
			if (ds.Tables[0].Rows.Count == 0)
				return null;
			DataRow dr = ds.Tables[0].Rows[0];
			SMS.Model.SMS_UnitTimeMessageCount model = new SMS.Model.SMS_UnitTimeMessageCount();
			model.ID = dr["ID"].ToString();
			model.Name = dr["Name"].ToString();
			// Convert.ToInt32 throws on a NULL in any of the four number columns.
			model.PercentSecond = Convert.ToInt32(dr["PercentSecond"]);
			model.MessageCount = Convert.ToInt32(dr["MessageCount"]);
			model.ReSendTimes = Convert.ToInt32(dr["ReSendTimes"]);
			model.SpaceMinute = Convert.ToInt32(dr["SpaceMinute"]);
			return model;
		}

		SqlParameter[] Parameters(SMS.Model.SMS_UnitTimeMessageCount model)
		{
			return new SqlParameter[] {
				new SqlParameter("@ID", model.ID),
				new SqlParameter("@Name", model.Name),
				new SqlParameter("@PercentSecond", model.PercentSecond),
				new SqlParameter("@MessageCount", model.MessageCount),
				new SqlParameter("@ReSendTimes", model.ReSendTimes),
				new SqlParameter("@SpaceMinute", model.SpaceMinute) };
		}
	}
}
