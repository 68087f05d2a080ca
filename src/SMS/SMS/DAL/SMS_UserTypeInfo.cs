/*
 * Maintains the user-type tree in SMS_UserTypeInfo. Each type points to its parent through
 * ParentTypeID and carries CurrentValue, its sequence number under that parent. CurrentValue gives
 * the next number for a new child. Add inserts a node with ids built by the caller, Update renames
 * it or changes its system, and Delete2 removes it and returns its parent.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace SMS.DAL
{
	/// <summary>
	/// 用户类型 (table SMS_UserTypeInfo)
	/// </summary>
	public class SMS_UserTypeInfo
	{
		/// <summary>
		/// 类型及其上级类型名称 (A: the type)
		/// </summary>
		public DataSet GetAllList(string strWhere)
		{
			// B is the parent of A through a self-join. A type without a matching parent gets an
			// empty ParentTypeName. UserTypeName2 is the name followed by the id in parentheses,
			// so name X with id 7 gives "X(7)".
			return DbHelperSQL.Query("select A.UserTypeID,A.UserTypeName,concat(A.UserTypeName,'(',A.UserTypeID,')') as UserTypeName2,A.ParentTypeID," +
				"coalesce(B.UserTypeName,'') as ParentTypeName,A.SystemID,A.CurrentValue,A.CreatedTime,A.CreatedByITCODE,A.UpdatedTime,A.UpdatedByITCODE " +
				"from SMS_UserTypeInfo A left join SMS_UserTypeInfo B on B.UserTypeID=A.ParentTypeID" + DbHelperSQL.Where(strWhere) + " order by A.UserTypeID");
		}

		/// <summary>
		/// Reads the types without the parent's name. The condition has no leading "and".
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			return DbHelperSQL.Query("select UserTypeID,UserTypeName,ParentTypeID,SystemID,CurrentValue,CreatedByITCODE,CreatedTime,UpdatedByITCODE,UpdatedTime " +
				"from SMS_UserTypeInfo" + DbHelperSQL.Where(strWhere) + " order by UserTypeID");
		}

		/// <summary>
		/// Checks by name, not by id.
		/// </summary>
		public bool Exists(string UserTypeName)
		{
			return Convert.ToInt32(DbHelperSQL.GetSingle("select count(*) from SMS_UserTypeInfo where UserTypeName=@UserTypeName",
				new SqlParameter("@UserTypeName", UserTypeName))) > 0;
		}

		/// <summary>
		/// 上级类型下一个子类型的序号
		/// </summary>
		public string CurrentValue(string ParentTypeID)
		{
			// Returns the highest CurrentValue among the parent's children plus one, or 1 when
			// there are none. Children numbered 1, 2 and 5 give 6. The number comes back as text.
			return DbHelperSQL.GetSingle("select coalesce(max(CurrentValue),0)+1 from SMS_UserTypeInfo where ParentTypeID=@ParentTypeID",
				new SqlParameter("@ParentTypeID", ParentTypeID)).ToString();
		}

		public bool Add(SMS.Model.SMS_UserTypeInfo model)
		{
			// A null SystemID is stored as an empty string, not as NULL.
			return DbHelperSQL.ExecuteSql("insert into SMS_UserTypeInfo(UserTypeID,UserTypeName,ParentTypeID,SystemID,CurrentValue,CreatedByITCODE,CreatedTime," +
				"UpdatedByITCODE,UpdatedTime) values(@UserTypeID,@UserTypeName,@ParentTypeID,@SystemID,@CurrentValue,@CreatedByITCODE,@CreatedTime,@UpdatedByITCODE,@UpdatedTime)",
				new SqlParameter("@UserTypeID", model.UserTypeID),
				new SqlParameter("@UserTypeName", model.UserTypeName),
				new SqlParameter("@ParentTypeID", model.ParentTypeID),
				new SqlParameter("@SystemID", (object)model.SystemID ?? ""),
				new SqlParameter("@CurrentValue", model.CurrentValue),
				new SqlParameter("@CreatedByITCODE", model.CreatedByITCODE),
				new SqlParameter("@CreatedTime", model.CreatedTime),
				new SqlParameter("@UpdatedByITCODE", model.UpdatedByITCODE),
				new SqlParameter("@UpdatedTime", model.UpdatedTime)) > 0;
		}

		/// <summary>
		/// 修改名称和系统 (the rest of the node stays)
		/// </summary>
		public bool Update(SMS.Model.SMS_UserTypeInfo model)
		{
			// Only the name, the system and the update fields change. The id, parent and sequence
			// number stay as they are.
			return DbHelperSQL.ExecuteSql("update SMS_UserTypeInfo set UserTypeName=@UserTypeName,SystemID=@SystemID,UpdatedByITCODE=@UpdatedByITCODE," +
				"UpdatedTime=@UpdatedTime where UserTypeID=@UserTypeID",
				new SqlParameter("@UserTypeName", model.UserTypeName),
				new SqlParameter("@SystemID", (object)model.SystemID ?? ""),
				new SqlParameter("@UpdatedByITCODE", model.UpdatedByITCODE),
				new SqlParameter("@UpdatedTime", model.UpdatedTime),
				new SqlParameter("@UserTypeID", model.UserTypeID)) > 0;
		}

		/// <summary>
		/// 删除类型, 返回其上级类型 (the node to show next), 失败时返回"-2"
		/// </summary>
		public string Delete2(string UserTypeID)
		{
			object parent = DbHelperSQL.GetSingle("select ParentTypeID from SMS_UserTypeInfo where UserTypeID=@UserTypeID",
				new SqlParameter("@UserTypeID", UserTypeID));
			// GetSingle gives null when the type does not exist, so "-2" is returned before any
			// delete. A stored NULL parent comes back as DBNull, and the method then returns an
			// empty string.
			if (parent == null)
				return "-2";
			// "-2" also covers a delete that removed nothing. Child types are not touched here.
			if (DbHelperSQL.ExecuteSql("delete from SMS_UserTypeInfo where UserTypeID=@UserTypeID", new SqlParameter("@UserTypeID", UserTypeID)) <= 0)
				return "-2";
			return parent.ToString();
		}
	}
}
