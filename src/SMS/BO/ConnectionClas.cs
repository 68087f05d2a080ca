/*
 * Creates a SQL Server connection from the connection string stored in configuration under the
 * name constr.
 */
using System.Data.SqlClient;
using System.Web;
using System.Configuration;


namespace SMS.BO
{
    public class ConnectionClas
    {
        private void Connection()
        {
            SqlConnection con = new SqlConnection(ConfigurationManager.ConnectionStrings["constr"].ToString());
        }
    }
}
