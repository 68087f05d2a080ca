/*
 * Reads and updates SMS_UserInfo rows, and builds the where conditions that limit an operator to
 * the users within their rights. Every query names its user table or derived table A, so a
 * condition from GetFliterStringByUserID fits into GetList or GetDownList. Lists come back as
 * DataSets built on Columns. GetModel maps those same columns into a model, and Update writes them
 * back by UserID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace SMS.DAL
{
	/// <summary>
	/// 短信用户 (table SMS_UserInfo)
	/// </summary>
	public class SMS_UserInfo
	{
		/// <summary>
		/// ValidName turns IsValid into a display word: 1 is valid and any other value invalid.
		/// GetModel reads the other columns by these names.
		/// </summary>
		const string Columns = "A.UserID,A.UserName,case A.IsValid when 1 then '有效' else '无效' end as ValidName,A.UserMobile,A.Email,A.IsValid," +
			"A.SystemID,A.SystemName,A.UserLevel,A.UserTypeID,A.AreaID,A.Area,A.SubAreaID,A.SubArea,A.ProvinceID,A.Province," +
			"A.CityAreaID,A.CityArea,A.CityID,A.City";

		/// <summary>
		/// 是否为管理员 (table SMS_Admin)
		/// </summary>
		public static bool IsAdmin(string UserID)
		{
			// A null UserID is sent as DBNull. Under the default ANSI null handling that matches
			// no row, so the result is false.
			return Convert.ToInt32(DbHelperSQL.GetSingle("select count(*) from SMS_Admin where UserID=@UserID",
				new SqlParameter("@UserID", (object)UserID ?? DBNull.Value))) > 0;
		}

		/// <summary>
		/// 操作员可以看到的用户的条件(用户表为A): 管理员看全部, 其他操作员看其区域权限(SMS_UserRight)内的用户
		/// </summary>
		public string GetFliterStringByUserID(string UserID)
		{
			// 1=1 is true for every row, so admins see every user.
			if (IsAdmin(UserID))
				return "1=1";
			string[] types = { "AREA", "SUBAREA", "PROVINCE", "CITYAREA", "CITY" };
			string[] columns = { "A.AreaID", "A.SubAreaID", "A.ProvinceID", "A.CityAreaID", "A.CityID" };
			List<string> parts = new List<string>();
			DataTable rights = DbHelperSQL.Query("select Type,Value from SMS_UserRight where UserID=@UserID",
				new SqlParameter("@UserID", (object)UserID ?? DBNull.Value)).Tables[0];
			foreach (DataRow dr in rights.Rows)
			{
				// Types are upper-cased before lookup, so case does not matter, and a type outside
				// the five is skipped. For example, rows (area, 3) and (CITY, 7) give
				// (A.AreaID='3' or A.CityID='7').
				int i = Array.IndexOf(types, dr["Type"].ToString().ToUpper());
				if (i >= 0)
					parts.Add(columns[i] + "='" + dr["Value"].ToString().Replace("'", "''") + "'");
			}
			// With no usable right the result is 1=0, which matches no user, rather than an empty
			// condition that would match all.
			return parts.Count == 0 ? "1=0" : "(" + string.Join(" or ", parts.ToArray()) + ")";
		}

		/// <summary>
		/// 批量修改的下载: 用户, 接收标志, 系统 (A: the user's relation to the system, with the user's region)
		/// </summary>
		public DataSet GetDownList(string strWhere)
		{
			// The join yields one row per user and system. The derived table A also carries the
			// user's region columns, so a region condition on A works here as well.
			return DbHelperSQL.Query("select UserID,ReceiveMessage,SystemID,UserName,UserMobile from (select R.UserID,R.ReceiveMessage,R.SystemID," +
				"U.UserName,U.UserMobile,U.AreaID,U.SubAreaID,U.ProvinceID,U.CityAreaID,U.CityID from SMS_UserSystemRelation R " +
				"join SMS_UserInfo U on U.UserID=R.UserID) A" + DbHelperSQL.Where(strWhere) + " order by UserID,SystemID");
		}

		/// <summary>
		/// 分页的用户列表: Tables[0] 当前页, Tables[1] 总数 (orderType 0 升序, 其他降序)
		/// </summary>
		public DataSet GetList(string strWhere, int PageSize, int PageIndex, string OrderField, int OrderType)
		{
			string where = DbHelperSQL.Where(strWhere);
			// OrderField is a column of A given without the prefix. For example, UserName with
			// OrderType 1 gives A.UserName desc.
			string order = "A." + OrderField + (OrderType == 0 ? " asc" : " desc");
			// Returns two result sets: the page's rows numbered in the chosen order, then the
			// count under the same where. For example, PageSize 20 and PageIndex 3 give rows 41 to
			// 60.
			return DbHelperSQL.Query("select * from (select row_number() over (order by " + order + ") as RowNum," + Columns +
				" from SMS_UserInfo A" + where + ") T where RowNum between @First and @Last order by RowNum;" +
				"select count(*) from SMS_UserInfo A" + where,
				new SqlParameter("@First", (PageIndex - 1) * PageSize + 1),
				new SqlParameter("@Last", PageIndex * PageSize));
		}

		/// <summary>
		/// 用户列表(用户表为A); 条件可以以"and"开头, 也可以带"order by"
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			string where = (strWhere ?? "").Trim();
			// A leading "and " is cut so that a condition built for appending also works alone.
			// For example, "and A.IsValid=1" becomes "A.IsValid=1".
			if (where.StartsWith("and ", StringComparison.OrdinalIgnoreCase))
				where = where.Substring(4);
			return DbHelperSQL.Query("select " + Columns + " from SMS_UserInfo A" + DbHelperSQL.Where(where));
		}

		public SMS.Model.SMS_UserInfo GetModel(string UserID)
		{
			DataTable dt = DbHelperSQL.Query("select " + Columns + " from SMS_UserInfo A where A.UserID=@UserID",
				new SqlParameter("@UserID", UserID)).Tables[0];
			// Returns null when no user has this id. Otherwise only the first row is used.
			if (dt.Rows.Count == 0)
				return null;
			DataRow dr = dt.Rows[0];
			SMS.Model.SMS_UserInfo model = new SMS.Model.SMS_UserInfo();
			model.UserID = dr["UserID"].ToString();
			model.UserName = dr["UserName"].ToString();
			model.UserMobile = dr["UserMobile"].ToString();
			model.Email = dr["Email"].ToString();
			// IsValid is converted, so DBNull there throws. The string columns become empty
			// strings.
			model.IsValid = Convert.ToInt32(dr["IsValid"]);
			model.SystemID = dr["SystemID"].ToString();
			model.SystemName = dr["SystemName"].ToString();
			model.UserLevel = dr["UserLevel"].ToString();
			model.UserTypeID = dr["UserTypeID"].ToString();
			model.AreaID = dr["AreaID"].ToString();
			model.Area = dr["Area"].ToString();
			model.SubAreaID = dr["SubAreaID"].ToString();
			model.SubArea = dr["SubArea"].ToString();
			model.ProvinceID = dr["ProvinceID"].ToString();
			model.Province = dr["Province"].ToString();
			model.CityAreaID = dr["CityAreaID"].ToString();
			model.CityArea = dr["CityArea"].ToString();
			model.CityID = dr["CityID"].ToString();
			model.City = dr["City"].ToString();
			return model;
		}

		public bool Update(SMS.Model.SMS_UserInfo model)
		{
			// True when at least one row has this UserID. Every listed column is replaced, and
			// null string fields are written as NULL.
			return DbHelperSQL.ExecuteSql("update SMS_UserInfo set UserName=@UserName,UserMobile=@UserMobile,Email=@Email,IsValid=@IsValid," +
				"SystemID=@SystemID,SystemName=@SystemName,UserLevel=@UserLevel,UserTypeID=@UserTypeID,AreaID=@AreaID,Area=@Area," +
				"SubAreaID=@SubAreaID,SubArea=@SubArea,ProvinceID=@ProvinceID,Province=@Province,CityAreaID=@CityAreaID,CityArea=@CityArea," +
				"CityID=@CityID,City=@City where UserID=@UserID",
				Value("@UserName", model.UserName), Value("@UserMobile", model.UserMobile), Value("@Email", model.Email),
				new SqlParameter("@IsValid", model.IsValid), Value("@SystemID", model.SystemID), Value("@SystemName", model.SystemName),
				Value("@UserLevel", model.UserLevel), Value("@UserTypeID", model.UserTypeID), Value("@AreaID", model.AreaID),
				Value("@Area", model.Area), Value("@SubAreaID", model.SubAreaID), Value("@SubArea", model.SubArea),
				Value("@ProvinceID", model.ProvinceID), Value("@Province", model.Province), Value("@CityAreaID", model.CityAreaID),
				Value("@CityArea", model.CityArea), Value("@CityID", model.CityID), Value("@City", model.City),
				Value("@UserID", model.UserID)) > 0;
		}

		static SqlParameter Value(string name, string value)
		{
			return new SqlParameter(name, (object)value ?? DBNull.Value);
		}
	}
}
