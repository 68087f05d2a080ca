/*
 * Changes a user's password through one stored procedure, passing the username, the old password
 * and the confirmed new password.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using SMS.BO;

namespace SMS.Model
{
    public class LogoutModel
    {
        SqlConnection con = ConnectionClass.Connection();

        /// <summary>
        /// Only conf_new_password is sent as the new password. Returns true when the procedure
        /// reports any row changed, and false for 0 or -1.
        /// </summary>
        public bool Change_password(LogoutBO obj, string username)
        {
            try
            {
                SqlCommand cmd = new SqlCommand("sp_change_password", con);
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@username", username);
                cmd.Parameters.AddWithValue("@oldpassword", obj.oldpassword);
                cmd.Parameters.AddWithValue("@password", obj.conf_new_password);
                con.Open();
                int i = cmd.ExecuteNonQuery();
                con.Close();
                if (i > 0)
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
        }
    }
}
