/*
 * Builds a new, unopened SqlConnection on each call from the "constr" connection string in
 * configuration.
 */
using System.Configuration;
using System.Web;
using System.Data.SqlClient;

namespace SMS.Model
{
    public class ConnectionClass
    {
        public static SqlConnection Connection()
        {
            SqlConnection con = new SqlConnection(ConfigurationManager.ConnectionStrings["constr"].ConnectionString);
            return con;
        }
    }
}
