/*
 * Carries the application settings form and exposes three static lookups. Each lookup runs one
 * stored procedure through SqlDataAdapter against the "constr" connection string and reads only
 * the first row. When a procedure returns no rows, the lookup returns a hard-coded default, so
 * callers always get a string back.
 */
using System.Web;
using System.ComponentModel.DataAnnotations;
using System.Configuration;
using System.Data.SqlClient;
using System.Data;

namespace SMS.BO
{
    public class SettingBO
    {
        [Display(Name = "System Id")]
        public int system_id { get; set; }

        [Required(ErrorMessage = "Please Enter Your Application Name:")]
        public string Application_name { get; set; }

        [Required(ErrorMessage = "Please Enter Secondry Title")]
        public string secondry_title { get; set; }

        public string update_date { get; set; }

        public string last_updated_by { get; set; }


        /// <summary>
        /// Builds a relative URL under the LoginBanner upload folder; for example, a login_banner
        /// value of banner.png yields ../Images/UploadImages/LoginBanner/banner.png.
        /// </summary>
        public static string imagepath()
        {
            SqlConnection connection = new SqlConnection(ConfigurationManager.ConnectionStrings["constr"].ConnectionString);
            SqlDataAdapter da = new SqlDataAdapter("sp_select_login_banner", connection);
            DataTable dt = new DataTable();
            // Fill opens and closes the connection itself when it is closed, so no explicit Open
            // is needed.
            da.Fill(dt);
            if (dt.Rows.Count > 0)
            {
                //LoginBanner
                string path = "../Images/UploadImages/LoginBanner/";
                string file = dt.Rows[0]["login_banner"].ToString();
                return path + file;
            }
            return "../Images/UploadImages/LoginBanner/school.jpg";
        }

        public static string App_name()
        {
            SqlConnection connection = new SqlConnection(ConfigurationManager.ConnectionStrings["constr"].ConnectionString);
            SqlDataAdapter da = new SqlDataAdapter("sp_select_application_name", connection);
            DataTable dt = new DataTable();
            da.Fill(dt);
            if (dt.Rows.Count > 0)
            {
                // Rows after the first are ignored, even if the procedure returns several.
                return dt.Rows[0]["application_name"].ToString();
                
            }
            return "SMS";
        }

        public static string sec_title()
        {
            SqlConnection connection = new SqlConnection(ConfigurationManager.ConnectionStrings["constr"].ConnectionString);
            SqlDataAdapter da = new SqlDataAdapter("sp_select_secondry_title", connection);
            DataTable dt = new DataTable();
            da.Fill(dt);
            if (dt.Rows.Count > 0)
            {
                // Follows the same first-row rule as App_name; the default title is returned only
                // when the procedure yields zero rows.
                return dt.Rows[0]["secondry_title"].ToString();

            }
            return "School Management System";
        }


    }   
}
