/*
 * Plain data: an int receive flag, plus open and close times kept as strings.
 */
namespace SMS.Model
{
	/// <summary>
	/// 用户在一个系统中的短信接收
	/// </summary>
	public class SMS_UserSystemRelation
	{
		public int ID;
		public int ReceiveMessage;
		public string SMSOpenTime;
		public string SMSCloseTime;
	}
}
