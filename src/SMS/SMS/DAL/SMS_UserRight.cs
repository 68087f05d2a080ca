/*
 * Handles operators' region rights, each a row of UserID, Type and Value. GetUserRightList finds
 * the users holding a right on any of the chosen regions. Insert adds a right unless it already
 * exists. GetRightListByHR lists users of the HR system with their regions and rights, with a
 * caption row first.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace SMS.DAL
{
	/// <summary>
	/// 操作员的区域权限 (table SMS_UserRight: Type AREA, SUBAREA, PROVINCE, CITYAREA or CITY, Value the region's id)
	/// </summary>
	public class SMS_UserRight
	{
		/// <summary>
		/// 在选中的任一级区域上有权限的用户
		/// </summary>
		public static DataSet GetUserRightList(SMS.Model.SMS_UserRight model)
		{
			// Each level is compared only with its own id. A null id is sent as an empty string,
			// which matches only a right whose Value is empty. Distinct lists a user with several
			// matching rights once.
			return DbHelperSQL.Query("select distinct U.UserID as userid,U.UserName as username from SMS_UserRight R join SMS_UserInfo U on U.UserID=R.UserID " +
				"where (R.Type='AREA' and R.Value=@AreaID) or (R.Type='SUBAREA' and R.Value=@SubAreaID) or (R.Type='PROVINCE' and R.Value=@ProvinceID) " +
				"or (R.Type='CITYAREA' and R.Value=@CityAreaID) or (R.Type='CITY' and R.Value=@CityID) order by U.UserName",
				new SqlParameter("@AreaID", model.AreaID ?? ""), new SqlParameter("@SubAreaID", model.SubAreaID ?? ""),
				new SqlParameter("@ProvinceID", model.ProvinceID ?? ""), new SqlParameter("@CityAreaID", model.CityAreaID.ToString()),
				new SqlParameter("@CityID", model.CityID ?? ""));
		}

		/// <summary>
		/// 增加一条权限(已有的不重复增加)
		/// </summary>
		public static bool Insert(SMS.Model.SMS_UserRight model)
		{
			// The check and the insert use separate connections. False means the right already
			// existed or nothing was inserted.
			if (Convert.ToInt32(DbHelperSQL.GetSingle("select count(*) from SMS_UserRight where UserID=@UserID and Type=@Type and Value=@Value",
				new SqlParameter("@UserID", model.UserID), new SqlParameter("@Type", model.Type), new SqlParameter("@Value", model.Value))) > 0)
				return false;
			return DbHelperSQL.ExecuteSql("insert into SMS_UserRight(UserID,Type,Value) values(@UserID,@Type,@Value)",
				new SqlParameter("@UserID", model.UserID), new SqlParameter("@Type", model.Type), new SqlParameter("@Value", model.Value)) > 0;
		}

		/// <summary>
		/// HR系统的用户(表u)的区域和权限; 第一行为列的中文名称(导出Excel时作表头)
		/// </summary>
		public static DataSet GetRightListByHR(string strWhere)
		{
			// The condition is appended after the HR filter, so it must begin with " and ". The
			// left join gives one row per right, plus a row with NULL right columns for a user who
			// has none.
			DataSet ds = DbHelperSQL.Query("select u.UserID,u.UserName,u.Area,u.SubArea,u.Province,u.CityArea,u.City,R.Type as RightType,R.Value as RightValue " +
				"from SMS_UserInfo u left join SMS_UserRight R on R.UserID=u.UserID where u.SystemID='HR'" + strWhere + " order by u.UserID,R.Type,R.Value");
			DataTable dt = ds.Tables[0];
			// The captions are a data row, not column names. After InsertAt they are row 0, ahead
			// of the sorted results, and anyone reading Rows must skip them.
			DataRow caption = dt.NewRow();
			caption.ItemArray = new object[] { "工号", "姓名", "大区", "分区", "省份", "地市", "城市", "权限类型", "权限" };
			dt.Rows.InsertAt(caption, 0);
			return ds;
		}
	}
}
