/*
 * Translates names into stored ids: a standard name to its ref_id, a class name within a standard
 * to a class id, a state name to a state id, and a city name within a state to a city id. Each
 * method runs one stored procedure on the instance's shared connection, reads only the first row
 * and returns the id as a string. A name that matches nothing gives the empty string. So does any
 * exception, whose message goes to LOGCLASS.WriteLog instead of being thrown, so the result alone
 * cannot tell a miss from a failure. The class and city lookups take a parent id of the kind
 * get_standard_id and get_state_id return.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using SMS.BO;

namespace SMS.Model
{
    public class ExportImportInformationModel
    {
        SqlConnection con = ConnectionClass.Connection();

        /// <summary>
        /// Returns the ref_id column of the first standard whose name matches, as text.
        /// </summary>
        public string get_standard_id(string standard_name)
        {
            string ref_id = "";
            try
            {
                SqlCommand cmd1 = new SqlCommand("sp_SelectStandardId_ByStandardname", con);
                cmd1.CommandType = System.Data.CommandType.StoredProcedure;
                cmd1.Parameters.AddWithValue("standard_name", standard_name);
                con.Open();
                SqlDataReader dr1 = cmd1.ExecuteReader();
                if (dr1.Read())
                {
                    ref_id = Convert.ToString(dr1["ref_id"]);
                }
                con.Close();
                return ref_id;
            }
            catch (Exception ex)
            {
                // The error is logged rather than rethrown, and the lookup reports "" just as it
                // does for an unknown name.
                LOGCLASS.WriteLog(ex.Message);
                return ref_id;
            }
        }

        /// <summary>
        /// Uses the same procedure, column and failure handling as get_standard_id; only the
        /// argument differs.
        /// </summary>
        public string get_pre_standard_id(string pre_std)
        {
            string ref_id = "";
            try
            {
                SqlCommand cmd1 = new SqlCommand("sp_SelectStandardId_ByStandardname", con);
                cmd1.CommandType = System.Data.CommandType.StoredProcedure;
                cmd1.Parameters.AddWithValue("standard_name", pre_std);
                con.Open();
                SqlDataReader dr1 = cmd1.ExecuteReader();
                if (dr1.Read())
                {
                    ref_id = Convert.ToString(dr1["ref_id"]);
                }
                con.Close();
                return ref_id;
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                return ref_id;
            }
        }

        /// <summary>
        /// Matches the class name within the given standard_id and returns the id column as text,
        /// so an id of 12 comes back as "12".
        /// </summary>
        public string get_class_id(string class_name, string standard_id)
        {
            string id = "";
            try
            {
                SqlCommand cmd2 = new SqlCommand("sp_SelectClassId_ByClassName", con);
                cmd2.CommandType = System.Data.CommandType.StoredProcedure;
                cmd2.Parameters.AddWithValue("class_name", class_name);
                cmd2.Parameters.AddWithValue("standard_id", standard_id);
                con.Open();
                SqlDataReader dr2 = cmd2.ExecuteReader();
                if (dr2.Read())
                {
                    id = Convert.ToString(dr2["id"]);
                }
                con.Close();
                return id;
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                return id;
            }
        }

        /// <summary>
        /// Reads State_Id for the state name; an unknown name leaves "".
        /// </summary>
        public string get_state_id(string state_name)
        {
            string state_id = "";
            try
            {
                SqlCommand cmd4 = new SqlCommand("sp_selectStateid_ByStateName", con);
                cmd4.CommandType = System.Data.CommandType.StoredProcedure;
                cmd4.Parameters.AddWithValue("state_name", state_name);
                con.Open();
                SqlDataReader dr4 = cmd4.ExecuteReader();
                if (dr4.Read())
                {
                    state_id = Convert.ToString(dr4["State_Id"]);
                }
                con.Close();
                return state_id;
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                return state_id;
            }
        }

        /// <summary>
        /// Looks up the city name within the given state_id. An empty state_id from a failed
        /// get_state_id is passed through unchanged.
        /// </summary>
        public string get_city_id(string city_name, string state_id)
        {
            string id = "";
            try
            {
                SqlCommand cmd5 = new SqlCommand("sp_selectCityid_ByCityName", con);
                cmd5.CommandType = System.Data.CommandType.StoredProcedure;
                cmd5.Parameters.AddWithValue("state_id", state_id);
                cmd5.Parameters.AddWithValue("city_name", city_name);
                con.Open();
                SqlDataReader dr5 = cmd5.ExecuteReader();
                if (dr5.Read())
                {
                    id = Convert.ToString(dr5["city_Id"]);
                }
                con.Close();
                return id;
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                return id;
            }
        }
    }
}
