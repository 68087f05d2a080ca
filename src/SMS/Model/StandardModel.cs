/*
 * Creates, lists, updates and deletes standards through stored procedures and copies rows onto
 * StandardBO. Each instance owns one SqlConnection that every method opens for its command and
 * closes afterwards, so calls on one instance must run one at a time. Write methods report success
 * as a bool taken from the affected-row count, and true needs at least one row.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Web;
using SMS.BO;
using System.Data;

namespace SMS.Model
{
    public class StandardModel
    {
        SqlConnection con = ConnectionClass.Connection();

        /// <summary>
        /// Only name and flag are sent. The id, ref_id and dates that GetAllStandard reads are set
        /// on the database side.
        /// </summary>
        public bool AddStandard(StandardBO obj)
        {
            try
            {
                SqlCommand cmd = new SqlCommand("sp_insert_standard", con);
                cmd.CommandType = System.Data.CommandType.StoredProcedure;              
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
        /// An empty table gives an empty list. A null Id or flag fails conversion, while null text
        /// columns become "".
        /// </summary>
        public List<StandardBO> GetAllStandard()
        {
            List<StandardBO> li = new List<StandardBO>();
            SqlCommand cmd = new SqlCommand("sp_selectall_standard", con);
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            SqlDataAdapter adp = new SqlDataAdapter(cmd);
            DataTable dt = new DataTable();
            con.Open();
            adp.Fill(dt);
            con.Close();
            foreach (DataRow dr in dt.Rows)
            {
                li.Add(new StandardBO
                {
                    id = Convert.ToInt32(dr["Id"]),
                    ref_id = Convert.ToString(dr["ref_id"]),
                    name = Convert.ToString(dr["name"]),                    
                    flag=Convert.ToBoolean(dr["flag"]),
                    cdate = Convert.ToString(dr["cdate"]),
                    udate = Convert.ToString(dr["udate"])
                });
            }
            return li;
        }


        public StandardBO ListOfWord()
        {
            var xml = HttpContext.Current.Server.MapPath("~/Language/English.xml");
            DataSet ds = new DataSet();
            ds.ReadXml(xml);
            StandardBO objStudents = new StandardBO();
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
            }
            return objStudents;
        }


        /// <summary>
        /// Finds the standard by ref_id and sends only name and flag; no dates are passed, so any
        /// change to udate happens on the database side.
        /// </summary>
        public bool UpdateStandard(StandardBO obj)
        {
            SqlCommand cmd = new SqlCommand("sp_update_Standard", con);
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@ref_id", obj.ref_id);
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
        /// Deletes by ref_id; returns false when no row was reported removed.
        /// </summary>
        public bool DeleteStandard(string ref_id)
        {
            SqlCommand cmd = new SqlCommand("sp_delete_standard", con);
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
