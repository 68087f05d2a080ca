/*
 * Reads and writes roles in SMS_RoleInfo and lists the items a role's data scope can be chosen
 * from. Every query goes through DbHelperSQL. Select, Insert, Update and Delete return a
 * ReturnInfo carrying isSuccess and a message. Insert and Update first refuse a name that another
 * role already has. ListSql holds one query per ListType and names the column that filters a list
 * by its parent items. SelectDataList uses that column to cascade, for example from areas to
 * subareas, provinces, city areas and cities.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using SMS.Common;

namespace SMS.DAL
{
	/// <summary>
	/// 角色的数据范围中的列表
	/// </summary>
	public enum ListType
	{
		System,
		Product,
		Type,
		Level,
		Area,
		Subarea,
		Province,
		CityArea,
		City,
		/// <summary>
		/// SendLevel has no case of its own in ListSql, so it falls to the switch's default, the
		/// SMS_SendLevel list.
		/// </summary>
		SendLevel,
		UserType
	}

	/// <summary>
	/// 角色 (table SMS_RoleInfo)
	/// </summary>
	public class SMS_RoleInfoDAL
	{
		/// <summary>
		/// 按名称(模糊)和是否有效(-1为全部)查询角色
		/// </summary>
		public ReturnInfo Select(SMS.Model.SMS_RoleInfo model)
		{
			ReturnInfo info = new ReturnInfo();
			// RoleName is wrapped in % for a contains match, so an empty or null name gives %% and
			// matches every non-null name. An IsValid of -1 skips the validity filter. The left
			// join keeps roles whose SendLevelName matches no send level; their LevelMark is null.
			info.returnValue = DbHelperSQL.Query("select R.RoleID,R.RoleName,L.LevelMark,R.IsValid,R.SendLimitCount from SMS_RoleInfo R " +
				"left join SMS_SendLevel L on L.SendLevelName=R.SendLevelName where R.RoleName like @RoleName and (@IsValid=-1 or R.IsValid=@IsValid) order by R.RoleID",
				new SqlParameter("@RoleName", "%" + model.RoleName + "%"), new SqlParameter("@IsValid", model.IsValid));
			info.isSuccess = true;
			return info;
		}

		public ReturnInfo SelectById(int RoleID)
		{
			ReturnInfo info = new ReturnInfo();
			info.returnValue = DbHelperSQL.Query("select * from SMS_RoleInfo where RoleID=@RoleID", new SqlParameter("@RoleID", RoleID));
			// Found means at least one row. The DataSet is returned either way.
			info.isSuccess = info.returnValue.Tables[0].Rows.Count > 0;
			if (!info.isSuccess)
				info.message = "角色不存在。";
			return info;
		}

		public ReturnInfo Insert(SMS.Model.SMS_RoleInfo model)
		{
			ReturnInfo info = new ReturnInfo();
			// With -1, the name is checked against every role except one with id -1, so any
			// existing role of that name blocks the insert.
			if (NameExists(model.RoleName, -1))
			{
				info.message = "角色名称已存在。";
				return info;
			}
			// Parameters(model) also supplies @RoleID, which this statement does not reference. An
			// unreferenced parameter does not stop the statement from running.
			DbHelperSQL.ExecuteSql("insert into SMS_RoleInfo(RoleName,IsValid,SendLevelName,SendLimitCount,SystemIDList,ProductIDList,TypeList,LevelList," +
				"AreaIDList,SubareaIDList,ProvinceIDList,CityAreaIDList,CityIDList,CreatedByITCODE,CreatedTime,UpdatedByItcode,UpdatedTime) " +
				"values(@RoleName,@IsValid,@SendLevelName,@SendLimitCount,@SystemIDList,@ProductIDList,@TypeList,@LevelList,@AreaIDList,@SubareaIDList," +
				"@ProvinceIDList,@CityAreaIDList,@CityIDList,@CreatedByITCODE,@CreatedTime,@UpdatedByItcode,@UpdatedTime)", Parameters(model));
			// The row count is not checked here. A failed insert surfaces as an exception from
			// ExecuteSql instead.
			info.isSuccess = true;
			info.message = "添加成功。";
			return info;
		}

		/// <summary>
		/// 修改角色 (the creation fields stay)
		/// </summary>
		public ReturnInfo Update(SMS.Model.SMS_RoleInfo model)
		{
			ReturnInfo info = new ReturnInfo();
			// Excluding the role's own id lets a role keep its current name.
			if (NameExists(model.RoleName, model.RoleID))
			{
				info.message = "角色名称已存在。";
				return info;
			}
			// Zero rows affected means no role has this RoleID.
			info.isSuccess = DbHelperSQL.ExecuteSql("update SMS_RoleInfo set RoleName=@RoleName,IsValid=@IsValid,SendLevelName=@SendLevelName," +
				"SendLimitCount=@SendLimitCount,SystemIDList=@SystemIDList,ProductIDList=@ProductIDList,TypeList=@TypeList,LevelList=@LevelList," +
				"AreaIDList=@AreaIDList,SubareaIDList=@SubareaIDList,ProvinceIDList=@ProvinceIDList,CityAreaIDList=@CityAreaIDList,CityIDList=@CityIDList," +
				"UpdatedByItcode=@UpdatedByItcode,UpdatedTime=@UpdatedTime where RoleID=@RoleID", Parameters(model)) > 0;
			info.message = info.isSuccess ? "修改成功。" : "角色不存在。";
			return info;
		}

		/// <summary>
		/// 删除角色及其用户
		/// </summary>
		public ReturnInfo Delete(SMS.Model.SMS_RoleInfo model)
		{
			ReturnInfo info = new ReturnInfo();
			// The role's user relations are deleted first. They are removed even when the role
			// itself then turns out not to exist.
			DbHelperSQL.ExecuteSql("delete from SMS_RoleAndUserRelation where RoleID=@RoleID", new SqlParameter("@RoleID", model.RoleID));
			info.isSuccess = DbHelperSQL.ExecuteSql("delete from SMS_RoleInfo where RoleID=@RoleID", new SqlParameter("@RoleID", model.RoleID)) > 0;
			info.message = info.isSuccess ? "删除成功。" : "角色不存在。";
			return info;
		}

		/// <summary>
		/// 一种列表的项(id, shortname, longname); parent为上级项的列表(逗号分隔, 用户级别为用户类型的名称), 为空时不限
		/// </summary>
		public DataSet SelectDataList(string parent, ListType listType)
		{
			string parentColumn;
			string sql = ListSql(listType, out parentColumn);
			// Only lists for which ListSql set a parent column are filtered; for the others parent
			// is ignored. Each comma item becomes a quoted literal with ' doubled. For example, a
			// Subarea list with parent "3,O'K" gets where areaid in ('3','O''K').
			if (parentColumn != null && !string.IsNullOrEmpty(parent))
				sql += " where " + parentColumn + " in ('" + string.Join("','", parent.Replace("'", "''").Split(',')) + "')";
			// order by 1 sorts by the id column.
			return DbHelperSQL.Query(sql + " order by 1");
		}

		/// <summary>
		/// 列表中各id的shortname, 以逗号分隔
		/// </summary>
		public string SelectNameStringById(string ids, ListType listType)
		{
			if (string.IsNullOrEmpty(ids))
				return "";
			// The whole list is loaded unfiltered and matched in memory. Names come out in the
			// order of ids, and an id with no row is skipped. For example, ids "2,9" with only id
			// 2 present gives just 2's shortname.
			DataTable dt = SelectDataList("", listType).Tables[0];
			List<string> names = new List<string>();
			foreach (string id in ids.Split(','))
				foreach (DataRow dr in dt.Rows)
					if (dr["id"].ToString() == id)
						names.Add(dr["shortname"].ToString());
			return string.Join(",", names.ToArray());
		}

		static string ListSql(ListType listType, out string parentColumn)
		{
			// Stays null for the lists that take no parent filter.
			parentColumn = null;
			switch (listType)
			{
				case ListType.System:
					return "select SystemID as id,SystemName as shortname,SystemName as longname from SMS_SystemInfo";
				case ListType.Product:
					return "select ProductID as id,ProductName as shortname,ProductName as longname from SMS_ProductInfo";
				case ListType.Type:
				// UserType shares the Type query.
				case ListType.UserType:
					return "select UserTypeID as id,UserTypeName as shortname,UserTypeName as longname from SMS_UserTypeInfo";
				case ListType.Level:
					// Levels are filtered by user type name, not by id. Their longname joins both
					// names, so type T and level L give T-L.
					parentColumn = "T.UserTypeName";
					return "select L.LevelID as id,L.LevelName as shortname,concat(T.UserTypeName,'-',L.LevelName) as longname from SMS_UserLevel L " +
						"join SMS_UserTypeInfo T on T.UserTypeID=L.TypeID";
				case ListType.Area:
					return "select areaid as id,areaname as shortname,areaname as longname from e04_area";
				case ListType.Subarea:
					parentColumn = "areaid";
					return "select subareaid as id,subareaname as shortname,subareaname as longname from e04_subarea";
				case ListType.Province:
					parentColumn = "subareaid";
					return "select provinceid as id,provincename as shortname,provincename as longname from e04_province";
				case ListType.CityArea:
					parentColumn = "provinceid";
					// concat with '' turns the city area id into text. City filters on the same
					// expression, so it compares as text against the quoted parent items.
					return "select concat(cityareaid,'') as id,cityareaname as shortname,cityareaname as longname from e04_cityarea";
				case ListType.City:
					parentColumn = "concat(cityareaid,'')";
					return "select cityid as id,cityname as shortname,cityname as longname from e04_city_new";
				default:
					// The send level name serves as both id and shortname, and LevelMark is the
					// longname.
					return "select SendLevelName as id,SendLevelName as shortname,LevelMark as longname from SMS_SendLevel";
			}
		}

		/// <summary>
		/// Counts other roles with this name. The RoleID passed in is left out so a role does not
		/// clash with itself.
		/// </summary>
		static bool NameExists(string RoleName, int RoleID)
		{
			return Convert.ToInt32(DbHelperSQL.GetSingle("select count(*) from SMS_RoleInfo where RoleName=@RoleName and RoleID<>@RoleID",
				new SqlParameter("@RoleName", RoleName), new SqlParameter("@RoleID", RoleID))) > 0;
		}

		/// <summary>
		/// One array serves both Insert and Update. Each statement uses only the parameter names it
		/// contains.
		/// </summary>
		static SqlParameter[] Parameters(SMS.Model.SMS_RoleInfo model)
		{
			return new SqlParameter[] {
				new SqlParameter("@RoleID", model.RoleID), Value("@RoleName", model.RoleName), new SqlParameter("@IsValid", model.IsValid),
				Value("@SendLevelName", model.SendLevelName), new SqlParameter("@SendLimitCount", model.SendLimitCount),
				Value("@SystemIDList", model.SystemIDList), Value("@ProductIDList", model.ProductIDList), Value("@TypeList", model.TypeList),
				Value("@LevelList", model.LevelList), Value("@AreaIDList", model.AreaIDList), Value("@SubareaIDList", model.SubareaIDList),
				Value("@ProvinceIDList", model.ProvinceIDList), Value("@CityAreaIDList", model.CityAreaIDList), Value("@CityIDList", model.CityIDList),
				Value("@CreatedByITCODE", model.CreatedByITCODE), new SqlParameter("@CreatedTime", model.CreatedTime),
				Value("@UpdatedByItcode", model.UpdatedByItcode), new SqlParameter("@UpdatedTime", model.UpdatedTime) };
		}

		static SqlParameter Value(string name, string value)
		{
			// A null string is sent as DBNull.Value, because a SqlParameter whose Value is null is
			// treated as not supplied.
			return new SqlParameter(name, (object)value ?? DBNull.Value);
		}
	}
}
