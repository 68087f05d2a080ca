/*
 * Carries one admission inquiry between forms and the model layer: the student's own details,
 * previous schooling, uploaded files, and flat fields for one parent, one guardian and one
 * sibling. DataAnnotations attributes drive validation. The list properties feed dropdowns, and
 * the chosen values come back in the matching selected... string fields. The class is also the
 * element type of its own parents_info, guardians_info and sibling_info lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace SMS.BO
{
    public class AdmissionInquiryBO
    {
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

        /// <summary>
        /// dob is a non-nullable DateTime, so a newly built instance holds DateTime.MinValue rather
        /// than null.
        /// </summary>
        [DataType(DataType.Date)]
        [Required(ErrorMessage = "Please Select Date of Birth")]
        public DateTime dob { get; set; }

        [DataType(DataType.PhoneNumber)]
        [Required(ErrorMessage = "Contact Number is required.")]
        [RegularExpression(@"^(?:(?:\+|0{0,2})91(\s*[\-]\s*)?|[0]?)?[789]\d{9}$", ErrorMessage = "Invalid Mobile Number format")]
        public string contact_no { get; set; }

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

        [Required(ErrorMessage = "Please select inquiry Status")]
        public int inquiry_status { get; set; }

        /// <summary>
        /// standardname feeds the standard dropdown and classname the class dropdown; the picks
        /// return as selectedStandardId and selectedclassId.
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

        /// <summary>
        /// Bound from the file part of a multipart form post; it is null when no file was sent.
        /// </summary>
        public HttpPostedFileBase file { get; set; }

        public string selectedcityId { get; set; }

        public List<ClassBO> cityname { get; set; }

        public List<StateBO> Statename { get; set; }

        public string selectedStateId { get; set; }

        public string cdate { get; set; }

        public string udate { get; set; }

        //Misc Info

        public string religion { get; set; }
        public string caste { get; set; }
        public string address { get; set; }
        public string state { get; set; }
        public string city { get; set; }
        public string nationality { get; set; }
        public string mother_tongue { get; set; }
        public string body_illness { get; set; }

        //ParentsInfo
        public string parents_name { get; set; }
        public string parents_relation { get; set; }
        public string parents_qualification { get; set; }
        public string parents_profession { get; set; }
        public string stu_master_id { get; set; }

        [DataType(DataType.PhoneNumber)]
        [RegularExpression(@"^(?:(?:\+|0{0,2})91(\s*[\-]\s*)?|[0]?)?[789]\d{9}$", ErrorMessage = "Invalid Mobile Number format")]
        public string parents_contact_no { get; set; }


        //GuardianInfo
        public string guardians_name { get; set; }
        public string guardians_relation { get; set; }
        public string guardians_qualificaton { get; set; }
        public string guardians_profession { get; set; }

        [DataType(DataType.PhoneNumber)]
        [RegularExpression(@"^(?:(?:\+|0{0,2})91(\s*[\-]\s*)?|[0]?)?[789]\d{9}$", ErrorMessage = "Invalid Mobile Number format")]
        public string guardians_contact_no { get; set; }


        //SiblingInfo

        public string siblings_name { get; set; }
        public string siblings_school { get; set; }
        public string siblings_class { get; set; }
        public string sibling_relation { get; set; }

        // Last School Info

        public string last_school_name { get; set; }

        /// <summary>
        /// This is the only required field among the last-school details; last_school_name and the
        /// two reasons may stay empty.
        /// </summary>
        [Required(ErrorMessage = "Last Passing Date/Year is required.")]
        [DataType(DataType.Date)]
        public DateTime last_passing_year { get; set; }

        public string reason_of_leaving_school { get; set; }
        public string joining_reason { get; set; }
        public int roll_no { get; set; }
        public int gr_no { get; set; }

        public bool status { get; set; }

        /// <summary>
        /// Self-referencing lists: each parent, guardian or sibling entry is a whole
        /// AdmissionInquiryBO, and only the matching group of flat fields has room for that
        /// person's data.
        /// </summary>
        public List<AdmissionInquiryBO> parents_info { get; set; }

        public List<AdmissionInquiryBO> guardians_info { get; set; }

        public List<AdmissionInquiryBO> sibling_info { get; set; }

    }
}
