/*
 * Wraps the group stored procedures for insert, list, update and delete. All methods share one
 * SqlConnection, which is created with the model, opened around each command and closed again in a
 * finally. Because a second Open on an already open SqlConnection throws, calls on one instance
 * must run one at a time. The write methods report success only when the procedure reports at
 * least one affected row. GetAllGroup maps each row of the result into a GroupBO.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Web;
using SMS.BO;

namespace SMS.Model
{
    public class GroupModel
    {
        /// <summary>
        /// Shared by every method of this instance. Each method opens it for its command and closes
        /// it before returning or throwing.
        /// </summary>
        SqlConnection con = ConnectionClass.Connection();

        public bool AddGroup(GroupBO obj)
        {
            try
            {
                SqlCommand cmd = new SqlCommand("sp_insert_group", con);
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@name", obj.name);
                cmd.Parameters.AddWithValue("@flag", obj.flag);
                con.Open();
                int i = cmd.ExecuteNonQuery();
                con.Close();
                // A count of 0, or -1 when the server reports no row count, gives false.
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

        public List<GroupBO> GetAllGroup()
        {
            List<GroupBO> li = new List<GroupBO>();
            SqlCommand cmd = new SqlCommand("sp_selectall_group", con);
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            SqlDataAdapter adp = new SqlDataAdapter(cmd);
            System.Data.DataTable dt = new System.Data.DataTable();
            // The table is filled while the connection is open. Rows are mapped only after the
            // connection is closed, because the DataTable holds them in memory.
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
                // Convert.ToInt32 and Convert.ToBoolean throw on DBNull, so id and flag must have
                // values. The string columns become empty strings for DBNull.
                li.Add(new GroupBO
                {
                    id = Convert.ToInt32(dr["id"]),
                    ref_id = Convert.ToString(dr["ref_id"]),
                    name = Convert.ToString(dr["name"]),
                    flag = Convert.ToBoolean(dr["flag"]),
                    cdate = Convert.ToString(dr["cdate"]),
                    udate = Convert.ToString(dr["udate"])
                });
            }
            return li;
        }

        public bool UpdateGroup(GroupBO obj)
        {
            SqlCommand cmd = new SqlCommand("sp_update_group", con);
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            // The row is chosen by ref_id, not by id. Its name and flag are replaced by obj's
            // values.
            cmd.Parameters.AddWithValue("@ref_id", obj.ref_id);
            cmd.Parameters.AddWithValue("@name", obj.name);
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

        public bool DeleteGroup(string ref_id)
        {
            SqlCommand cmd = new SqlCommand("sp_delete_group", con);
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
            // False when no row has this ref_id.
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
