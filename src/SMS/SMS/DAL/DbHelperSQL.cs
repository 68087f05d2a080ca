using System.Data;
using System.Data.SqlClient;

namespace SMS.DAL
{
	/// <summary>
	/// The SMS DAL classes' access to the SMS database (Connection.SMSConn).
	/// </summary>
	public abstract class DbHelperSQL
	{
		public static DataSet Query(string sql, params SqlParameter[] parameters)
		{
			using (SqlConnection con = new SqlConnection(Connection.SMSConn))
			{
				SqlCommand cmd = new SqlCommand(sql, con);
				cmd.Parameters.AddRange(parameters);
				DataSet ds = new DataSet();
				new SqlDataAdapter(cmd).Fill(ds);
				return ds;
			}
		}

		public static int ExecuteSql(string sql, params SqlParameter[] parameters)
		{
			using (SqlConnection con = new SqlConnection(Connection.SMSConn))
			{
				SqlCommand cmd = new SqlCommand(sql, con);
				cmd.Parameters.AddRange(parameters);
				con.Open();
				return cmd.ExecuteNonQuery();
			}
		}

		public static object GetSingle(string sql, params SqlParameter[] parameters)
		{
			using (SqlConnection con = new SqlConnection(Connection.SMSConn))
			{
				SqlCommand cmd = new SqlCommand(sql, con);
				cmd.Parameters.AddRange(parameters);
				con.Open();
				return cmd.ExecuteScalar();
			}
		}

		/// <summary>
		/// " where " + the condition, when there is one (a where string without a leading "and").
		/// </summary>
		public static string Where(string strWhere)
		{
			return strWhere == null || strWhere.Trim() == "" ? "" : " where " + strWhere;
		}
	}
}
