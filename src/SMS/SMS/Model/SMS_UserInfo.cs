/*
 * Carries one SMS recipient: contact details, owning system, level and type, and its place in the
 * five-level region hierarchy, each level as an ID with a name.
 */
namespace SMS.Model
{
	/// <summary>
	/// 短信用户
	/// </summary>
	public class SMS_UserInfo
	{
		public string UserID;
		public string UserName;
		public string UserMobile;
		public string Email;
		public int IsValid;
		public string SystemID;
		public string SystemName;
		public string UserLevel;
		public string UserTypeID;
		public string AreaID;
		public string Area;
		public string SubAreaID;
		public string SubArea;
		public string ProvinceID;
		public string Province;
		public string CityAreaID;
		public string CityArea;
		public string CityID;
		public string City;
		public int RoleID;
	}
}
