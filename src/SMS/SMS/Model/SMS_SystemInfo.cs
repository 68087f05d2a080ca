using System;

namespace SMS.Model
{
	/// <summary>
	/// A business system that sends SMS through the platform.
	/// </summary>
	public class SMS_SystemInfo
	{
		public string SystemID;
		public string SystemName;
		public string SystemDesc;
		public string SystemIP;
		public int IsOpen;
		public string UnitTimeID;
		public string ContactName;
		public string ContactPhone;
		public string ContactEmail;
		public string CreatedByITCODE;
		public DateTime CreatedTime;
		public string UpdatedByITCODE;
		public DateTime UpdatedTime;
	}
}
