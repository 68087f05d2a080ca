/*
 * Calls the user stored procedures to insert, list, read one, update and delete users. It uses the
 * same pattern as the group model: one shared SqlConnection, opened around each command and closed
 * in a finally. The user name and password travel in new_username and new_password. The group id
 * comes from selectedfieldid on insert but from group_id on update. GetSingleUser returns a fresh
 * UserBO rather than null when no row matches.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Web;
using SMS.BO;

namespace SMS.Model
{
    public class UserModel
    {
        SqlConnection con = ConnectionClass.Connection();

        public bool AddUser(UserBO obj)
        {
            try
            {
                SqlCommand cmd = new SqlCommand("sp_insert_user", con);
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                // On insert the group comes from selectedfieldid. UpdateUser sends group_id
                // instead.
                cmd.Parameters.AddWithValue("@group_id", obj.selectedfieldid);
                cmd.Parameters.AddWithValue("@username", obj.new_username);
                cmd.Parameters.AddWithValue("@password", obj.new_password);
                cmd.Parameters.AddWithValue("@email", obj.email);
                cmd.Parameters.AddWithValue("@flag", obj.flag);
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
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                con.Close();
            }
        }

        public List<UserBO> GetAllUser()
        {
            List<UserBO> li = new List<UserBO>();
            SqlCommand cmd = new SqlCommand("sp_selectall_user", con);
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            SqlDataAdapter adp = new SqlDataAdapter(cmd);
            System.Data.DataTable dt = new System.Data.DataTable();
            con.Open();
            try
            {
                adp.Fill(dt);
            }
            finally
            {
                con.Close();
            }
            foreach (System.Data.DataRow dr in dt.Rows)
            {
                // The list leaves new_password unset. Only GetSingleUser reads the password
                // column.
                li.Add(new UserBO
                {
                    id = Convert.ToInt32(dr["id"]),
                    ref_id = Convert.ToString(dr["ref_id"]),
                    group_id = Convert.ToString(dr["group_id"]),
                    new_username = Convert.ToString(dr["username"]),
                    email = Convert.ToString(dr["email"]),
                    flag = Convert.ToBoolean(dr["flag"]),
                    cdate = Convert.ToString(dr["cdate"]),
                    udate = Convert.ToString(dr["udate"])
                });
            }
            return li;
        }

        public UserBO GetSingleUser(string ref_id)
        {
            // Returned even when no row matches; it is then a new UserBO that the reader never
            // touched. A miss therefore never shows up as null.
            UserBO l = new UserBO();
            SqlCommand cmd = new SqlCommand("sp_selectone_user", con);
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@ref_id", ref_id);
            con.Open();
            try
            {
                SqlDataReader dr = cmd.ExecuteReader();
                // Only the first row is read. Any further rows for the same ref_id are ignored.
                if (dr.Read())
                {
                    l.id = Convert.ToInt32(dr["id"]);
                    l.ref_id = Convert.ToString(dr["ref_id"]);
                    // ToString on DBNull gives an empty string, as Convert.ToString does. The id
                    // and flag conversions throw on DBNull instead.
                    l.group_id = dr["group_id"].ToString();
                    l.new_username = dr["username"].ToString();
                    l.new_password = dr["password"].ToString();
                    l.email = dr["email"].ToString();
                    l.flag = Convert.ToBoolean(dr["flag"]);
                    l.cdate = Convert.ToString(dr["cdate"]);
                    l.udate = Convert.ToString(dr["udate"]);
                }
            }
            finally
            {
                con.Close();    // the reader with it
            }
            return l;
        }

        public bool UpdateUser(UserBO obj)
        {
            SqlCommand cmd = new SqlCommand("sp_update_user", con);
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            // All six values are sent from obj, including the password. A UserBO taken from
            // GetAllUser has no password set.
            cmd.Parameters.AddWithValue("@ref_id", obj.ref_id);
            cmd.Parameters.AddWithValue("@group_id", obj.group_id);
            cmd.Parameters.AddWithValue("@username", obj.new_username);
            cmd.Parameters.AddWithValue("@password", obj.new_password);
            cmd.Parameters.AddWithValue("@email", obj.email);
            cmd.Parameters.AddWithValue("@flag", obj.flag);
            int i;
            con.Open();
            try
            {
                i = cmd.ExecuteNonQuery();
            }
            finally
            {
                con.Close();
            }
            if (i >= 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool DeleteUser(string ref_id)
        {
            SqlCommand cmd = new SqlCommand("sp_delete_user", con);
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@ref_id", ref_id);
            int i;
            con.Open();
            try
            {
                i = cmd.ExecuteNonQuery();
            }
            finally
            {
                con.Close();
            }
            // True only when the procedure reports at least one affected row.
            if (i >= 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
