namespace SMS.Model
{
	/// <summary>
	/// 单位时间短信数: a rate and resend parameter set.
	/// </summary>
	public class SMS_UnitTimeMessageCount
	{
		public string ID;
		public string Name;
		public int MessageCount;
		public int PercentSecond;
		public int ReSendTimes;
		public int SpaceMinute;
	}
}
