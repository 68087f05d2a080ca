/*
 * Holds the English user-interface text as public static string fields, one per label, button,
 * heading or message, read by field name, for example EnglishBO.Save. The fields are neither
 * readonly nor const, so they are shared process-wide, and assigning one at run time changes the
 * text for every later reader. GujaratiBO and HindiBO declare a smaller set of captions, mostly
 * under the same names. C# names are case-sensitive, so fields differing only in case are separate
 * members with their own text.
 */
using System;
using System.Collections.Generic;

namespace SMS.BO
{
    public class EnglishBO
    {
        public static string search_keyword = "Enter Keyword";

        /// <summary>
        /// Captions for the account menu and dashboard entries.
        /// </summary>
        public static string Setting = "Setting";
        public static string Profile = "Profile";
        public static string edit_Profile = "Edit Profile";
        public static string Change_password = "Change Password";
        public static string Logout = "Logout";
        public static string Dashboard = "Dashboard";

        /// <summary>
        /// Captions for the navigation menu and its management sections; each section has a list,
        /// details and add caption.
        /// </summary>
        public static string user_group = "User Group";
        public static string user_group_rights = "User Group Rights";
        public static string User = "User";
        public static string Academic_manage = "Academic Management";
        public static string Standard_manage = "Standard Management";
        public static string Class_manage = "Class Management";
        public static string admission_manage = "Admission Management";
        public static string new_admission = "New Admission";
        public static string admission_list = "Admission List";
        public static string admission_inquiry = "Admission Inquiry";
        public static string convert_inquiry_to_admission = "Convert Admission To Inquiry";
        public static string online_admission_inquiry = "Online Admission Inquiry";
        public static string add_admission_inquiry = "Add Admission Inquiry";
        public static string Group_manage = "Group Management";
        public static string Group_detail = "Group Details";
        public static string Add_group = "Add Group";
        public static string User_manage = "User Management";
        public static string User_detail = "User Details";
        public static string Add_user = "Add User";
        public static string Standard_detail = "Standard Details";
        public static string Add_Standard = "Add Standard";
        public static string Class_detail = "Class Details";
        public static string Add_Class = "Add Class";
        public static string new_admission_inquiry = "New Admission Inquiry";

        // Student Information
                  
        public static string student_info = "Student Information";
        public static string use_camera = "Use Camera";
        public static string choose_file = "Choose File";
        public static string capture = "Capture";
        public static string captured_image = "Captured Image";
        public static string upload = "Upload";
        public static string camera = "Camera";
        public static string marksheet_detail = "Marksheet Details";
        public static string lc_detail = "Leaving Certi. Details";
        public static string user_group_list = "User-Group List";
        public static string inq_list = "Inquiry List";

        /// <summary>
        /// These names match the AdmissionInquiryBO properties surname, name, fathername, gender,
        /// dob, contact_no, pre_standard, pre_standard_perc and inquiry_status, so a label and its
        /// property share one name. Student_Photo, last_result and lc do not match their properties
        /// student_photo, last_marksheet and leaving_certi.
        /// </summary>
        public static string surname = "Surname";
        public static string name = "Name";
        public static string fathername = "Father's Name";
        public static string gender = "Gender";
        public static string dob = "DOB";
        public static string contact_no = "Contact No";
        public static string Student_Photo = "Student Photo";
        public static string pre_standard = "Prev. Standard";
        public static string pre_standard_perc = "% in pre. Standard";
        public static string inquiry_status = "Inquiry Status";
        public static string last_result = "Last Marksheet";
        public static string lc = "Leaving Certificate";


        // Misc Information

        public static string religion = "Religion";
        public static string caste = "Caste";
        public static string address = "Address";
        public static string state = "State";
        public static string city = "City";
        public static string nationality = "Nationality";
        public static string mother_tongue = "Mother Tongue";
        public static string body_illness = "Body Illness";
        public static string parents_name = "Parent Name";
        public static string parents_relation = "Parents Relation";
        public static string parents_qualification = "Parents Qualification";
        public static string parents_profession = "Parents Profession";
        public static string parents_contact_no = "Parents Contact No";
        public static string guardians_name = "Guardians Name";
        public static string guardians_relation = "Guardians Relation";
        public static string guardians_qualificaton = "Guardians Qualification";
        public static string guardians_profession = "Guardians Profession";
        public static string guardians_contact_no = "Guardians Contact No";
        public static string siblings_name = "Sibling's Name";
        public static string siblings_school = "Sibling's School";
        public static string siblings_class = "Sibling's Standard";
        public static string siblings_relation = "Sibling's Relation";
        public static string last_school_name = "Last School Name";
        public static string last_passing_year = "Last Passing Year";
        public static string reason_of_leaving_school = "Reason_of Leaving School";
        public static string joining_reason = "Reason to join this School";

        /// <summary>
        /// inquiry_list carries the same text as inq_list; either field yields "Inquiry List".
        /// </summary>
        public static string inquiry_list = "Inquiry List";
        public static string student_master = "Student Master";


        public static string add_id_card_details = "Add ID Card details";
        public static string Select_Id_Card_template = "Select Id Card template";

        public static string id_card = "ID Cards";


        /// <summary>
        /// Captions for the dialogs that edit one parent, guardian or sibling entry; update here is
        /// a different field from the button caption Update, though both read "Update".
        /// </summary>
        public static string edit_parent_detail = "Edit Parent Detail";
        public static string edit_guardian_detail = "Edit Guardian Detail";
        public static string edit_sibling_detail = "Edit Sibling Detail";
        public static string close = "Close";
        public static string update = "Update";
        public static string parent_id = "Parent ID";
        public static string guardian_id = "Guardian ID";
        public static string sibling_id = "Sibling ID";
        public static string parent_info = "Parent Info";
        public static string guardian_info = "Guardian Info";
        public static string sibling_info = "Sibling Info";
        public static string student_detail = "Student Detail";


        public static string search_student = "Search Student";
        public static string no_records_found = "No Records Found";

        /// <summary>
        /// Captions for importing and exporting student details and ID cards.
        /// </summary>
        public static string import_stu_excel_btn = "Import Details";
        public static string export_stu_excel_btn = "Export Details";

        public static string import_id_card = "Import Identity Card";
        public static string generate_id_card = "Generate ID Card";

        /// <summary>
        /// Captions for a student's medical record fields.
        /// </summary>
        public static string Medical_id = "Medical Id";
        public static string height = "Height";
        public static string Weight = "Weight";
        public static string blood_gr = "Blood Group";
        public static string body_weakness = "Body Weakness";
        public static string weakness_desc = "Weakness Description";
        public static string remark = "Remark";
        public static string rep_date = "Report Date";

        public static string export_stu_detail = "Export Student Details";
        public static string back_to_search = "Back To Search";

        /// <summary>
        /// demo_excell and for_demo_format hold identical text.
        /// </summary>
        public static string demo_excell = "For Demo Format Please Click Here..";
        public static string import_exp_stu_info = "Import Export Student Information";
        public static string download_sample = "To Download Sample File Please";
        public static string import = "Import";
        public static string export = "Export";
        public static string import_file = "Import File";
        public static string export_file = "Export File";

        public static string import_stu_information = "Import Student Information";
        public static string import_stu_excel_note = "NOTE: Please select only Excel File with Proper Format.";
        public static string click_here = "Click Here";
        public static string sample = "Sample";
        public static string sel_file_to_upl = "Select File To Upload:";
        public static string for_demo_format = "For Demo Format Please Click Here..";

        /// <summary>
        /// total_records ends with a colon, and the two insert messages start with a space, so a
        /// count goes after the first and before the others; for example 12 followed by
        /// successfully_inserted reads "12 No. of Record Inserted Successfully..".
        /// </summary>
        public static string total_records = "Total no of records in Excell File are:";
        public static string successfully_inserted = " No. of Record Inserted Successfully..";
        public static string unsuccessfully_inserted = " No. of Record Are Not Inserted..";

        /// <summary>
        /// Captions for the sign-in page and its registration link, which is split into new_reg,
        /// here and to_register around the link word.
        /// </summary>
        public static string remember_me = "Remember Me";
        public static string Sign_in = "Sign Me In";
        public static string new_reg = "Not a Register yet? Click";
        public static string here = "here";
        public static string to_register = "to register";
        /// <summary>
        /// Sms and SMS are two distinct fields because names are case-sensitive: Sms holds the
        /// short name and SMS the full title.
        /// </summary>
        public static string Sms = "SMS";
        public static string SMS = "School Management System";
        public static string theme_desc = "Download the Color Admin app for iPhone®, iPad®, and Android™. Lorem ipsum dolor sit amet, consectetur adipiscing elit.";

        public static string Create_new = "Create New";
        public static string Create_group = "Create Group";

        // code for Group list
        public static string Group_name = "Group_name";
        /// <summary>
        /// Status reads "Current Status" while Statuss reads "Status"; pick by the text wanted.
        /// </summary>
        public static string Status = "Current Status";
        public static string Statuss = "Status";
        public static string Active = "Active";
        public static string Inactive = "Inactive";
        public static string Back_to_List = "Back to List";
        public static string Edit_details = "Edit details";
        public static string Edit_group_details = "Edit Group details";
        public static string Edit_Standard_details = "Edit Standard details";
        public static string Edit_Class_details = "Edit Class details";
        public static string Edit_user_details = "Edit User details";

        // code for Group list
        public static string Group_List = "Group List";
        public static string Sel_Group = "Select Group";
        public static string group_id = "Group Id";

        //code for Standard List
        public static string Sel_Standard = "Select Standard";


        public static string Class_details = "Class Details";
        public static string username = "Username";
        public static string Password = "Password";
        public static string old_Password = "Old Password";
        public static string new_password = "New Password";
        public static string conf_new_Password = "Confirm New Password";
        public static string Email = "Email";

        public static string standard_List = "Standard List";

        public static string class_List = "Class List";

        public static string User_List = "User List";

        /// <summary>
        /// Create_standard has the same text as Add_Standard, and Create_Class the same as
        /// Add_Class.
        /// </summary>
        public static string Create_standard = "Add Standard";

        public static string Create_Class = "Add Class";

        public static string create_user = "New User Registration";

        public static string Edit_Group = "Edit Group";
        public static string user_registration = "User Registration";

        public static string Edit_Standard = "Edit Standard";

        public static string edit_Class = "Edit Class";

        public static string edit_User = "Edit User";


       // Common Fields for all view

        public static string Reference_Id = "Reference Id";
        public static string standard_id = "Standard Id";
        public static string Standard_Name = "Standard Name";
        public static string Class_Name = "Class Name";
        public static string Group_Name = "Group Name";
        public static string Create_date = "Create date";
        public static string Update_date = "Update date";


        // common code for button

        public static string Create = "Create";
        public static string Edit = "Edit";
        public static string Update = "Update";
        public static string Delete = "Delete";
        public static string Save = "Save";
        public static string Continue = "Continue";
        public static string cancel = "Cancel";
        public static string Convert = "Convert";

       // Common code for validation 

        public static string groupnamealert_msg = "Group name already exists. Please try another name";

        public static string standardnamealert_msg = "Standard name already exists. Please try another standard name";

        public static string Classname_msg = "Class name already exists. Please try another Class name";

        public static string username_msg = "Username already exists. Please try another name";

        
    }
}
