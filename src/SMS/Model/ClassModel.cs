/*
 * Reads and writes class records through stored procedures and copies each result row onto a
 * ClassBO. Each instance holds one SqlConnection, created when the model is built. Every method
 * opens that connection just before its command and closes it right after. Calls on one instance
 * must therefore run one at a time, because Open on a connection that is already open throws.
 * Write methods turn the reported affected-row count into a bool, and read methods fill a
 * DataTable or a reader, then copy columns across by name.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Web;
using SMS.BO;

namespace SMS.Model
{
    public class ClassModel
    {
        /// <summary>
        /// Shared by every method of this instance; it stays closed between calls.
        /// </summary>
        SqlConnection con = ConnectionClass.Connection();

        /// <summary>
        /// Inserts a class under the standard held in obj.SelectedFieldId and returns true only
        /// when at least one row is reported affected. A count of 0 gives false, and so does the -1
        /// that SqlClient reports when the procedure turns row counting off.
        /// </summary>
        public bool AddClass(ClassBO obj)
        {
            try
            {
                SqlCommand cmd = new SqlCommand("sp_insert_class", con);
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@standard_id", obj.SelectedFieldId);
                cmd.Parameters.AddWithValue("@name", obj.name);           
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
            catch(Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Loads every class row. Columns are read by name, so a missing column throws. A null Id
        /// or flag fails conversion, while null text columns become empty strings.
        /// </summary>
        public List<ClassBO> GetAllClass()
        {
            List<ClassBO> li = new List<ClassBO>();
            SqlCommand cmd = new SqlCommand("sp_selectall_class", con);
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            SqlDataAdapter adp = new SqlDataAdapter(cmd);
            System.Data.DataTable dt = new System.Data.DataTable();
            con.Open();
            adp.Fill(dt);
            con.Close();
            foreach (System.Data.DataRow dr in dt.Rows)
            {
                li.Add(new ClassBO
                {
                    id=Convert.ToInt32(dr["Id"]),
                    ref_id=Convert.ToString(dr["ref_id"]),
                    standard_id=Convert.ToString(dr["standard_id"]),
                    name=Convert.ToString(dr["name"]),                  
                    flag=Convert.ToBoolean(dr["flag"]),
                    cdate=Convert.ToString(dr["cdate"]),
                    udate=Convert.ToString(dr["udate"])
                });
            }
            return li;
        }


        /// <summary>
        /// Each ClassBO here has only name set; id, ref_id, flag and the dates keep their defaults,
        /// so callers can rely on the name alone.
        /// </summary>
        public List<ClassBO> GetDistinctClass()
        {
            List<ClassBO> b = new List<ClassBO>();
            SqlCommand cmd = new SqlCommand("sp_select_distinct_class", con);
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            SqlDataAdapter adp = new SqlDataAdapter(cmd);
            System.Data.DataTable dt = new System.Data.DataTable();
            con.Open();
            adp.Fill(dt);
            con.Close();
            foreach (System.Data.DataRow dr in dt.Rows)
            {
                b.Add(new ClassBO
                {
                    name=Convert.ToString(dr["name"])
                });
            }
            return b;
        }

        /// <summary>
        /// Maps rows the same way as GetAllClass, but passes the given standard id to the
        /// procedure; an id that matches nothing yields an empty list.
        /// </summary>
        public List<ClassBO> GetSelectedClassList(string selectedStandardId)
        {
            List<ClassBO> li = new List<ClassBO>();
            SqlCommand cmd = new SqlCommand("sp_select_Class_by_standard_id", con);
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@standard_id", selectedStandardId);
            SqlDataAdapter adp = new SqlDataAdapter(cmd);
            System.Data.DataTable dt = new System.Data.DataTable();
            con.Open();
            adp.Fill(dt);
            con.Close();
            foreach (System.Data.DataRow dr in dt.Rows)
            {
                li.Add(new ClassBO
                {
                    id = Convert.ToInt32(dr["Id"]),
                    ref_id = Convert.ToString(dr["ref_id"]),
                    standard_id = Convert.ToString(dr["standard_id"]),
                    name = Convert.ToString(dr["name"]),                    
                    flag = Convert.ToBoolean(dr["flag"]),
                    cdate = Convert.ToString(dr["cdate"]),
                    udate = Convert.ToString(dr["udate"])
                });
            }
            return li;
        }


        /// <summary>
        /// Looks up one class by ref_id. When the reader finds no row, it returns a new ClassBO
        /// with default fields instead of null, so callers must check a field to detect a miss.
        /// </summary>
        public ClassBO GetSingleClass(string ref_id)
        {
            ClassBO l = new ClassBO();
            SqlCommand cmd = new SqlCommand("sp_selectone_class", con);
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@ref_id", ref_id);
            con.Open();
            SqlDataReader dr = cmd.ExecuteReader();
            // Only the first row is read; any further rows from the procedure are ignored.
            if (dr.Read())
            {
                l.id = Convert.ToInt32(dr["Id"]);
                l.ref_id = Convert.ToString(dr["ref_id"]);
                l.standard_id = dr["standard_id"].ToString();
                l.name = dr["name"].ToString();             
                l.flag = Convert.ToBoolean(dr["flag"]);
                l.cdate = Convert.ToString(dr["cdate"]);
                l.udate = Convert.ToString(dr["udate"]);
            }
            // Closing the connection also closes the reader opened above.
            con.Close();
            return l;
        }

        /// <summary>
        /// Updates the class found by ref_id. The standard comes from obj.standard_id, not from
        /// SelectedFieldId as in AddClass. Returns true when one or more rows are reported changed.
        /// </summary>
        public bool UpdateClass(ClassBO obj)
        {
            SqlCommand cmd = new SqlCommand("sp_update_Class", con);
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@ref_id", obj.ref_id);
            cmd.Parameters.AddWithValue("@standard_id", obj.standard_id);
            cmd.Parameters.AddWithValue("@name", obj.name);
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

        /// <summary>
        /// Deletes the class with this ref_id; returns false when no row was reported removed, for
        /// example for an unknown ref_id.
        /// </summary>
        public bool DeleteClass(string ref_id)
        {
            SqlCommand cmd = new SqlCommand("sp_delete_class", con);
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@ref_id", ref_id);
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
    }
}
