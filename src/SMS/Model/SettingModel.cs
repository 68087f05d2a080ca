/*
 * Saves application settings and looks up a user's ref_id by username, each through one stored
 * procedure on the instance's connection.
 */
using SMS.BO;
using System;
using System.Data.SqlClient;
using System.Web;

namespace SMS.Model
{
    public class SettingModel
    {
        SqlConnection con = ConnectionClass.Connection();

        /// <summary>
        /// The login banner value comes from the filename argument, not from obj. Returns true only
        /// when at least one row is reported updated.
        /// </summary>
        public bool UpdateSetting(SettingBO obj, string filename, string last_updated_by)
        {
            SqlCommand cmd = new SqlCommand("sp_update_setting", con);
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@Application_name", obj.Application_name);
            cmd.Parameters.AddWithValue("@login_banner", filename);
            cmd.Parameters.AddWithValue("@secondry_title", obj.secondry_title);
            cmd.Parameters.AddWithValue("@last_updated_by", last_updated_by);
            con.Open();
            int i = cmd.ExecuteNonQuery();
            con.Close();
            if (i >= 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the ref_id of the first matching user. With no match, it returns whatever a new
        /// SettingBO holds in last_updated_by, since SettingBO only carries the value here.
        /// </summary>
        public string selectuserid(string username)
        {
            SqlCommand cmd = new SqlCommand("sp_select_userid", con);
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@username", username);
            con.Open();
            SqlDataReader dr = cmd.ExecuteReader();
            SettingBO l = new SettingBO();
            if (dr.Read())
            {
                l.last_updated_by = Convert.ToString(dr["ref_id"]);
            }
            con.Close();
            return l.last_updated_by;
        }
    }
}
