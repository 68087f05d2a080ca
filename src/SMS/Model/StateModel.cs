/*
 * Lists states and cities, reusing StateBO for both. State rows fill State_Id and State_Name; city
 * rows fill city_Id and city_Name, plus State_Id when filtered by state. Each method runs one
 * stored procedure on the instance's shared connection, filling a DataTable between Open and Close
 * before copying the rows.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Web;
using SMS.BO;

namespace SMS.Model
{
    public class StateModel
    {
        SqlConnection con = ConnectionClass.Connection();

        /// <summary>
        /// Each state entry sets only State_Id and State_Name; the city fields keep their defaults.
        /// </summary>
        public List<StateBO> GetAllState()
        {
            List<StateBO> li = new List<StateBO>();
            SqlCommand cmd = new SqlCommand("sp_selectall_state", con);
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            SqlDataAdapter adp = new SqlDataAdapter(cmd);
            System.Data.DataTable dt = new System.Data.DataTable();
            con.Open();
            adp.Fill(dt);
            con.Close();
            foreach (System.Data.DataRow dr in dt.Rows)
            {
                li.Add(new StateBO
                {
                    State_Id = Convert.ToInt32(dr["State_Id"]),
                    State_Name = Convert.ToString(dr["State_Name"])
                });
            }
            return li;
        }

        /// <summary>
        /// City entries leave the state fields at their defaults, so this list does not show which
        /// state a city belongs to.
        /// </summary>
        public List<StateBO> GetAllCity()
        {
            List<StateBO> li = new List<StateBO>();
            SqlCommand cmd = new SqlCommand("sp_get_all_city", con);
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            SqlDataAdapter adp = new SqlDataAdapter(cmd);
            System.Data.DataTable dt = new System.Data.DataTable();
            con.Open();
            adp.Fill(dt);
            con.Close();
            foreach (System.Data.DataRow dr in dt.Rows)
            {
                li.Add(new StateBO
                {
                    city_Id = Convert.ToInt32(dr["city_Id"]),
                    city_Name = Convert.ToString(dr["city_Name"])
                });
            }
            return li;
        }

        /// <summary>
        /// Passes the state id string to the procedure and reads State_Id back from each row. An id
        /// that matches nothing yields an empty list.
        /// </summary>
        public List<StateBO> GetSelectedCityList(string selectedStateId)
        {
            List<StateBO> li = new List<StateBO>();
            SqlCommand cmd = new SqlCommand("sp_select_City_by_state_id", con);
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@state_id", selectedStateId);
            SqlDataAdapter adp = new SqlDataAdapter(cmd);
            System.Data.DataTable dt = new System.Data.DataTable();
            con.Open();
            adp.Fill(dt);
            con.Close();
            foreach (System.Data.DataRow dr in dt.Rows)
            {
                li.Add(new StateBO
                {
                    city_Id = Convert.ToInt32(dr["city_Id"]),
                    State_Id = Convert.ToInt32(dr["State_Id"]),
                    city_Name = Convert.ToString(dr["city_Name"])
                });
            }
            return li;
        }
    }
}
