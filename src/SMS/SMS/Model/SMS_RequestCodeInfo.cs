namespace SMS.Model
{
	/// <summary>
	/// 上行短信代码: 回复内容, 执行的SQL, 所属系统, 是否回复
	/// </summary>
	public class SMS_RequestCodeInfo
	{
		public string SMSCode;
		public string SMSContent;
		public string SMSSQL;
		public string SystemID;
		public string SystemName;
		public int IsReply;
	}
}
