/*
 * Carries a flattened student row for listing, search and ID-card display: name, class and
 * standard names, address and blood group. ref_id_list holds result rows of the same type, and
 * searchkeyword carries the search input.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.ComponentModel.DataAnnotations;
using System.Data.SqlClient;
using System.Web.Mvc;


namespace SMS.BO
{
    public class StudentMasterBO
    {

        public string ref_id { get; set; }
        public string student_photo { get; set; }

        public string searchkeyword { get; set; }

        public string name { get; set; }

        public string surname { get; set; }

        public int roll_no { get; set; }

        public int gr_no { get; set; }

        public string standard_id { get; set; }
        
        public string standard { get; set; }

        /// <summary>
        /// A long holds values above int's 2,147,483,647 limit, such as a ten-digit number starting
        /// with 3 or more.
        /// </summary>
        public long con_no { get; set; }

        public List<StandardBO> standard_name { get; set; }

        public string class_id { get; set; }

        public string class_ { get; set; }
        public string class_name { get; set; }

        public List<StudentMasterBO> ref_id_list { get; set; }

        public string city_name { get; set; }
        public string state_name { get; set; }
        public string address { get; set; }
        public DateTime dob { get; set; }
        public string blood_group { get; set; }

        /// <summary>
        /// The four id_* colour values are plain strings with no format check.
        /// </summary>
        public string id_border_color { get; set; }
        public string id_background_color { get; set; }
        public string id_caption_color { get; set; }
        public string id_value_color { get; set; }
    }
}
