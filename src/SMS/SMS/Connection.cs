using System.Configuration;

namespace SMS
{
	/// <summary>
	/// The SMS database's connection string (setting SMSConn), under both names the pages use.
	/// </summary>
	public class Connection
	{
		public static string SMSConn
		{
			get { return ConfigurationManager.ConnectionStrings["SMSConn"].ConnectionString; }
		}
	}

	public class ConnectionString
	{
		public static string SMSConn
		{
			get { return Connection.SMSConn; }
		}
	}
}

// Layers that some pages import and take nothing from.
namespace SMS.BLL { }
namespace SMS.IDAL { }
namespace SMS.Business { }
