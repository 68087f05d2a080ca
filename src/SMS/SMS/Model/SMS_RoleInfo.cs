/*
 * Plain data for one role, held in public fields, with audit fields for who created it, who last
 * updated it, and when.
 */
using System;

namespace SMS.Model
{
	/// <summary>
	/// 角色: 发送级别, 发送限量和数据范围(以逗号分隔的ID或名称)
	/// </summary>
	public class SMS_RoleInfo
	{
		public int RoleID;
		public string RoleName;
		public int IsValid;
		public string SendLevelName;
		public int SendLimitCount;
		public string SystemIDList;
		public string ProductIDList;
		public string TypeList;
		public string LevelList;
		public string AreaIDList;
		public string SubareaIDList;
		public string ProvinceIDList;
		public string CityAreaIDList;
		public string CityIDList;
		public string CreatedByITCODE;
		public DateTime CreatedTime;
		public string UpdatedByItcode;
		public DateTime UpdatedTime;
	}
}
