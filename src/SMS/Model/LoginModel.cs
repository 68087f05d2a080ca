/*
 * Checks user credentials and resolves a group's name, each through one stored procedure on a
 * per-instance connection. UserLogin hands back the raw result rows for the caller to interpret,
 * while GetGroupName returns one scalar value as a string.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using SMS.BO;

namespace SMS.Model
{
    public class LoginModel
    {
        SqlConnection con = ConnectionClass.Connection();

        /// <summary>
        /// No explicit Open is needed, because SqlDataAdapter.Fill opens a closed connection and
        /// closes it again afterwards. An empty table means the procedure returned no row for these
        /// credentials.
        /// </summary>
        public System.Data.DataTable UserLogin(LoginBO obj)
        {
            try
            {
                SqlCommand cmd = new SqlCommand("user_login", con);
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@username", obj.username);
                cmd.Parameters.AddWithValue("@password", obj.password);
                SqlDataAdapter a = new SqlDataAdapter(cmd);
                System.Data.DataTable t = new System.Data.DataTable();
                a.Fill(t);
                return t;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the first column of the first row. With no row, ExecuteScalar gives null, the
        /// ToString call throws, and that exception reaches the caller.
        /// </summary>
        public string GetGroupName(string GroupReferenceID)
        {
            try
            {
                SqlCommand cmd = new SqlCommand("sp_select_GroupName", con);
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@RefID", GroupReferenceID);
                con.Open();
                string name = cmd.ExecuteScalar().ToString();
                con.Close();
                return name;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
