/*
 * Checks that a value is not yet used in a column of a table, using a count(*) query on the
 * model's own connection. Table and column names go into the SQL text inside brackets with every ]
 * doubled. The value itself is passed as a parameter.
 */
using System;
using System.Data.SqlClient;
using System.Web;

namespace SMS.Model
{
    public class ValidationModel
    {
        SqlConnection con = ConnectionClass.Connection();

        // True when no row of the table has the value in the column.
        public bool Isunique(string TableName, string FieldName, string FieldValue)
        {
            try
            {
                // For example, a table name a]b becomes [a]]b].
                SqlCommand cmd = new SqlCommand("select count(*) from [" + TableName.Replace("]", "]]") + "] where [" + FieldName.Replace("]", "]]") + "] = @value", con);
                cmd.Parameters.AddWithValue("@value", FieldValue);
                con.Open();
                int i = Convert.ToInt32(cmd.ExecuteScalar());
                con.Close();
                if (i == 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                con.Close();
            }
        }
    }
}
