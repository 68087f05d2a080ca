/*
 * Reads the region tree one level at a time and manages which users belong to a role. The order of
 * AreaType's values matches the query array in SelectAreaInfo, so each value picks the query that
 * lists the children of a parent. SelectRelationUser finds the users inside or outside a role,
 * with optional region, system and type filters. Insert, Delete and DeleteAll change role
 * membership and report the outcome through ReturnInfo.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using SMS.Common;

namespace SMS.DAL
{
	/// <summary>
	/// 区域的级别
	/// </summary>
	public enum AreaType
	{
		/// <summary>
		/// SelectAreaInfo uses each value's number as an array index, so the order of these values
		/// must not change. Root lists the areas, and each later value lists the children of a
		/// parent from the level before it.
		/// </summary>
		Root,
		SubArea,
		Province,
		CityArea,
		City
	}

	/// <summary>
	/// 角色的用户 (table SMS_RoleAndUserRelation)
	/// </summary>
	public class SMS_RoleAndUserRelationDAL
	{
		/// <summary>
		/// 上级区域parentID下一级的区域(name, id); Root为全部大区
		/// </summary>
		public ReturnInfo SelectAreaInfo(string parentID, AreaType areaType)
		{
			// The city area id is turned into text with concat, both when it is returned and when
			// it is matched against the parent, so a string parent id matches it.
			string[] sql = {
				"select areaname as name,areaid as id from e04_area",
				"select subareaname as name,subareaid as id from e04_subarea where areaid=@Parent",
				"select provincename as name,provinceid as id from e04_province where subareaid=@Parent",
				"select cityareaname as name,concat(cityareaid,'') as id from e04_cityarea where provinceid=@Parent",
				"select cityname as name,cityid as id from e04_city_new where concat(cityareaid,'')=@Parent" };
			ReturnInfo info = new ReturnInfo();
			// The Root query has no @Parent. A null parentID is sent as an empty string. "order by
			// 2" sorts by id.
			info.returnValue = DbHelperSQL.Query(sql[(int)areaType] + " order by 2", new SqlParameter("@Parent", parentID ?? ""));
			// isSuccess is always set to true. A database error throws instead of returning false.
			info.isSuccess = true;
			return info;
		}

		/// <summary>
		/// 角色filter.RoleID中(mode 1)或不在其中(mode 0)的用户; 条件为空或"-1"时不限, 用户和姓名模糊查询
		/// </summary>
		public ReturnInfo SelectRelationUser(SMS.Model.SMS_UserInfo filter, int mode)
		{
			string sql = "select A.UserID,A.UserName,A.SystemName,A.UserTypeID,A.Area,A.SubArea,A.Province,A.CityArea,A.City from SMS_UserInfo A where " +
				"A.UserID " + (mode == 1 ? "in" : "not in") + " (select UserID from SMS_RoleAndUserRelation where RoleID=@RoleID)";
			List<SqlParameter> parameters = new List<SqlParameter>();
			parameters.Add(new SqlParameter("@RoleID", filter.RoleID));
			string[] columns = { "AreaID", "SubAreaID", "ProvinceID", "CityAreaID", "CityID", "SystemID" };
			string[] values = { filter.AreaID, filter.SubAreaID, filter.ProvinceID, filter.CityAreaID, filter.CityID, filter.SystemID };
			for (int i = 0; i < columns.Length; i++)
			{
				// A filter that is empty or "-1" is skipped. Each applied filter compares the
				// column as text through concat, so it matches the string value.
				if (string.IsNullOrEmpty(values[i]) || values[i] == "-1")
					continue;
				sql += " and concat(A." + columns[i] + ",'')=@" + columns[i];
				parameters.Add(new SqlParameter("@" + columns[i], values[i]));
			}
			if (!string.IsNullOrEmpty(filter.UserTypeID) && filter.UserTypeID != "-1")
			{
				// A user matches the type through their own UserTypeID or through a row in
				// SMS_DLXUserType.
				sql += " and (A.UserTypeID=@UserTypeID or A.UserID in (select UserID from SMS_DLXUserType where UserTypeID=@UserTypeID))";
				parameters.Add(new SqlParameter("@UserTypeID", filter.UserTypeID));
			}
			// UserID and UserName always filter with like. A null or empty value gives "%%", which
			// matches every non-NULL value.
			sql += " and A.UserID like @UserID and A.UserName like @UserName order by A.UserID";
			parameters.Add(new SqlParameter("@UserID", "%" + filter.UserID + "%"));
			parameters.Add(new SqlParameter("@UserName", "%" + filter.UserName + "%"));
			ReturnInfo info = new ReturnInfo();
			info.returnValue = DbHelperSQL.Query(sql, parameters.ToArray());
			info.isSuccess = true;
			return info;
		}

		/// <summary>
		/// 把用户(逗号分隔)加入角色, 已在角色中的不重复加入
		/// </summary>
		public ReturnInfo Insert(int RoleID, string UserIDs)
		{
			int count = 0;
			// Each id is trimmed, and blank ones are skipped, so "a, b,,c" handles a, b and c. Ids
			// already in the role are skipped, and count includes only the rows actually inserted.
			foreach (string UserID in UserIDs.Split(','))
			{
				if (UserID.Trim() == "" || Convert.ToInt32(DbHelperSQL.GetSingle("select count(*) from SMS_RoleAndUserRelation where RoleID=@RoleID and UserID=@UserID",
					new SqlParameter("@RoleID", RoleID), new SqlParameter("@UserID", UserID.Trim()))) > 0)
					continue;
				count += DbHelperSQL.ExecuteSql("insert into SMS_RoleAndUserRelation(RoleID,UserID) values(@RoleID,@UserID)",
					new SqlParameter("@RoleID", RoleID), new SqlParameter("@UserID", UserID.Trim()));
			}
			ReturnInfo info = new ReturnInfo();
			info.isSuccess = true;
			info.message = "成功添加" + count + "个用户。";
			return info;
		}

		public ReturnInfo Delete(int RoleID, string UserID)
		{
			ReturnInfo info = new ReturnInfo();
			// isSuccess is false when no row matched.
			info.isSuccess = DbHelperSQL.ExecuteSql("delete from SMS_RoleAndUserRelation where RoleID=@RoleID and UserID=@UserID",
				new SqlParameter("@RoleID", RoleID), new SqlParameter("@UserID", UserID)) > 0;
			info.message = info.isSuccess ? "删除成功。" : "该用户不在角色中。";
			return info;
		}

		public ReturnInfo DeleteAll(int RoleID)
		{
			ReturnInfo info = new ReturnInfo();
			// Deleting zero users is still reported as success, with the count in the message.
			int count = DbHelperSQL.ExecuteSql("delete from SMS_RoleAndUserRelation where RoleID=@RoleID", new SqlParameter("@RoleID", RoleID));
			info.isSuccess = true;
			info.message = "已删除" + count + "个用户。";
			return info;
		}
	}
}
