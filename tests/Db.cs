using System.Data.SqlClient;

namespace SMS.Tests
{
    // Reads what a job stored where no page shows it (the operation log), through the SQL Server stand-in.
    public static class Db
    {
        public static object Scalar(string database, string sql, params object[] values)
        {
            using (var con = new SqlConnection("Data Source=127.0.0.1,1433;Initial Catalog=" + database + ";User ID=sms;Password=sms"))
            {
                var cmd = new SqlCommand(sql, con);
                for (int i = 0; i < values.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, values[i]);
                con.Open();
                return cmd.ExecuteScalar();
            }
        }
    }
}
