using System;

namespace SMS.Model
{
	/// <summary>
	/// 用户类型: a node of the user-type tree (ids are prefix-coded, 2 digits a level).
	/// </summary>
	public class SMS_UserTypeInfo
	{
		public string UserTypeID;
		public int CurrentValue;
		public string SystemID;
		public string ParentTypeID;
		public string UserTypeName;
		public string CreatedByITCODE;
		public DateTime CreatedTime;
		public string UpdatedByITCODE;
		public DateTime UpdatedTime;
	}
}
