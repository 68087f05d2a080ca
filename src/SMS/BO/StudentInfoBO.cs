/*
 * Serves as a single view model for a whole student admission record: personal, parent, guardian,
 * sibling and medical fields, plus uploaded files. Dropdowns come in pairs: a list of options
 * filled by the caller, and a selected-id string that the posted form binds back. The class is
 * also reused as the row type of its own list properties, so one instance can carry a student
 * together with lists of parent, guardian, sibling and medical rows.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.ComponentModel.DataAnnotations;
using System.Data.SqlClient;
using System.Web.Mvc;

namespace SMS.BO
{
    public class StudentInfoBO
    {
        public string student_id { get; set; }

        public string ref_id { get; set; }

        [DataType(DataType.Text)]
        [Required(ErrorMessage = "FirstName is required.")]
        public string surname { get; set; }

        [Required(ErrorMessage = "Name is required.")]
        public string name { get; set; }

        [Required(ErrorMessage = "fathersName is required.")]
        public string fathername { get; set; }

        [Required(ErrorMessage = "Please Select Gender")]
        public string gender { get; set; }

        [DataType(DataType.Date)]
        [Required(ErrorMessage = "Please Select Date of Birth")]
        public DateTime dob { get; set; }

        /// <summary>
        /// Accepts ten digits starting with 7, 8 or 9, optionally preceded by +91, 91, 091 or 0091
        /// (with an optional hyphen) or by a single 0. For example, +91-9876543210 and 09876543210
        /// pass, while 6123456789 fails on its first digit.
        /// </summary>
        [DataType(DataType.PhoneNumber)]
        [Required(ErrorMessage = "Contact Number is required.")]
        [RegularExpression(@"^(?:(?:\+|0{0,2})91(\s*[\-]\s*)?|[0]?)?[789]\d{9}$", ErrorMessage = "Invalid Mobile Number format")]

        public string contact_no { get; set; }

        /// <summary>
        /// email has no Required attribute, so it is optional; DataType only hints rendering and
        /// does not check the address format.
        /// </summary>
        [DataType(DataType.EmailAddress)]
        public string email { get; set; }

        public string student_photo { get; set; }

        [Required(ErrorMessage = "Please select Previous Standard")]
        public string pre_standard { get; set; }

        [Required(ErrorMessage = "Enter % of Previous standard")]
        public string pre_standard_perc { get; set; }

        [Required(ErrorMessage = "Please Select Previous standard Marksheet to upload")]
        public string last_marksheet { get; set; }

        public string leaving_certi { get; set; }

        /// <summary>
        /// Required here applies to the option list, while selectedStandardId below carries the
        /// user's choice on post-back.
        /// </summary>
        [Required(ErrorMessage = "Please Select Standard")]
        public List<StandardBO> standardname { get; set; }

        public string standard_id { get; set; }

        [Required(ErrorMessage = "Please Select Standard")]
        public string selectedStandardId { get; set; }

        [Required(ErrorMessage = "Please Select Class")]
        public List<ClassBO> classname { get; set; }

        [Required(ErrorMessage = "Please Select Class")]
        public string selectedclassId { get; set; }


        //For Pulldown
        public List<StateBO> Statename { get; set; }

        public string selectedStateId { get; set; }

        public List<StateBO> cityname { get; set; }

        public string selectedcityId { get; set; }

        //Upload Photo
        public HttpPostedFileBase file { get; set; }

        //End for Pulldown

        public string cdate { get; set; }
        public string udate { get; set; }

        public DateTime last_passing_year { get; set; }

        public string reason_of_leaving_school { get; set; }
        public string joining_reason { get; set; }

        //Personal Details
        public string religion { get; set; }
        public string caste { get; set; }
        public string address { get; set; }
        public string state { get; set; }
        public string city { get; set; }
        public string nationality { get; set; }
        public string mother_tongue { get; set; }
        public string body_illness { get; set; }
        /// <summary>
        /// roll_no and gr_no are ints, so a new instance holds 0 until they are assigned.
        /// </summary>
        public int roll_no { get; set; }
        public int gr_no { get; set; }

        //for action
        public bool status { get; set; }

        public string last_school_name { get; set; }

        //Parents details

        [DataType(DataType.Date)]
        public string parent_id { get; set; }

        public string parent_name { get; set; }

        public string parent_relation { get; set; }

        public string parent_qualification { get; set; }

        public string parent_profession { get; set; }
        /// <summary>
        /// Uses the same mobile-number pattern as contact_no but without Required;
        /// RegularExpression treats an empty value as valid, so the field may be left blank.
        /// </summary>
        [RegularExpression(@"^(?:(?:\+|0{0,2})91(\s*[\-]\s*)?|[0]?)?[789]\d{9}$", ErrorMessage = "Invalid Mobile Number format")]
        public string parent_contact_no { get; set; }

        //gaurdian details

        public string guardian_id { get; set; }

        public string guardian_name { get; set; }

        public string guardian_relation { get; set; }

        public string guardian_qualificaton { get; set; }

        public string guardian_profession { get; set; }
        /// <summary>
        /// Guardian contact follows the same optional mobile-number rule as parent_contact_no.
        /// </summary>
        [RegularExpression(@"^(?:(?:\+|0{0,2})91(\s*[\-]\s*)?|[0]?)?[789]\d{9}$", ErrorMessage = "Invalid Mobile Number format")]
        public string guardian_contact_no { get; set; }

        //sibling details


        public string sibling_id { get; set; }

        public string sibling_name { get; set; }

        public string sibling_school { get; set; }

        public string sibling_standard { get; set; }
        public string sibling_relation { get; set; }

        //medical details 

        public string medical_detail_id { get; set; }

        /// <summary>
        /// Height and weight are free-form strings, so units and number format are not checked
        /// here.
        /// </summary>
        public string height { get; set; }

        public string weight { get; set; }

        public string blood_group { get; set; }

        public string body_weakness { get; set; }

        public string weakness_description { get; set; }

        public string remark { get; set; }

        public DateTime report_date { get; set; }

       
        //Save Student details
        public List<StudentInfoBO> Student_detail { get; set; }
        

        /// <summary>
        /// parents_info, guardians_info, siblings_info and medical_info each hold StudentInfoBO
        /// rows, reusing this class's fields rather than a separate row type.
        /// </summary>
        public List<StudentInfoBO> parents_info { get; set; }

        public List<StudentInfoBO> parents_relation_list { get; set; }
        public List<StudentInfoBO> guardian_relation_list { get; set; }

        //Show guardians
        public List<StudentInfoBO> guardians_info { get; set; }

        public List<StudentInfoBO> siblings_info { get; set; }

        public List<StudentInfoBO> medical_info { get; set; }


        public List<StudentInfoBO> ref_id_listt { get; set; }
    }
}
