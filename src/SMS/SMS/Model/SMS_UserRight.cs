namespace SMS.Model
{
	/// <summary>
	/// 操作员的区域权限: 一条权限(UserID, Type, Value), 或查询时选中的各级区域
	/// </summary>
	public class SMS_UserRight
	{
		public string UserID;
		public string Type;
		public string Value;
		public string AreaID;
		public string SubAreaID;
		public string ProvinceID;
		public int CityAreaID;
		public string CityID;
	}
}
