namespace SMS.Common
{
	/// <summary>
	/// 公用方法
	/// </summary>
	public class CommonClass
	{
		/// <summary>
		/// 使文本可以放在SQL的'…'中
		/// </summary>
		public static string ReplaceSqlDangerCode(string str)
		{
			if (str == null)
				return "";
			return str.Replace("'", "''");
		}
	}
}
