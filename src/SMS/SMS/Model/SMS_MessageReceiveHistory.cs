namespace SMS.Model
{
	/// <summary>
	/// 一条短信记录
	/// </summary>
	public class SMS_MessageReceiveHistory
	{
		public string MessageContent;
	}
}
