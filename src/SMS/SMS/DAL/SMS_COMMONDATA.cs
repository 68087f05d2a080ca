/*
 * Reads the region levels (area, subarea, province, city area, city), the business systems, the
 * user levels and the user types as DataSets for the pages' lists. Each query starts with "where
 * 1=1", so the caller's condition must begin with " and " and is appended as it is. An empty
 * string returns every row. Each lower region level also returns its parent's id, so a list can be
 * narrowed to the children of the item chosen one level up.
 */
using System.Data;

namespace SMS.DAL
{
	/// <summary>
	/// 公共数据: 区域, 系统, 用户类型 (conditions start with " and ")
	/// </summary>
	public class SMS_COMMONDATA
	{
		public DataSet Gete04_areaList(string strWhere)
		{
			return DbHelperSQL.Query("select areaid,areaname from e04_area where 1=1 " + strWhere + " order by areaid");
		}

		public DataSet Gete04_subareaList(string strWhere)
		{
			return DbHelperSQL.Query("select subareaid,subareaname,areaid from e04_subarea where 1=1 " + strWhere + " order by subareaid");
		}

		public DataSet Gete04_provinceList(string strWhere)
		{
			return DbHelperSQL.Query("select provinceId,provinceName,subareaid from e04_province where 1=1 " + strWhere + " order by provinceid");
		}

		public DataSet Gete04_cityareaList(string strWhere)
		{
			return DbHelperSQL.Query("select cityareaid,cityareaname,provinceid from e04_cityarea where 1=1 " + strWhere + " order by cityareaid");
		}

		public DataSet Gete04_city_newList(string strWhere)
		{
			return DbHelperSQL.Query("select CityID,CityName,cityareaid from e04_city_new where 1=1 " + strWhere + " order by cityid");
		}

		public DataSet GetSystem(string strWhere)
		{
			return DbHelperSQL.Query("select SystemID,SystemName from SMS_SystemInfo where 1=1 " + strWhere + " order by SystemID");
		}

		public DataSet GetLevel(string strWhere)
		{
			// TypeID comes back with each level, so a condition on TypeID limits the levels to one
			// user type.
			return DbHelperSQL.Query("select LevelID,LevelName,TypeID from SMS_UserLevel where 1=1 " + strWhere + " order by LevelID");
		}

		public DataSet GetUserType(string strWhere)
		{
			return DbHelperSQL.Query("select UserTypeID,UserTypeName from SMS_UserTypeInfo where 1=1 " + strWhere + " order by UserTypeID");
		}
	}
}
