using SMS.BO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Web;

namespace SMS.Model
{
    public class AdmissionInquiryModel
    {
        SqlConnection con = ConnectionClass.Connection();

        public bool AddAdmissionInquiry(AdmissionInquiryBO obj, string student_file_name, string result_file_name, string le_cert_file_name)
        {
            try
            {
                SqlCommand cmd = new SqlCommand("sp_insert_admission_inquiry", con);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@surname", obj.surname);
                cmd.Parameters.AddWithValue("@name", obj.name);
                cmd.Parameters.AddWithValue("@fathername", obj.fathername);
                cmd.Parameters.AddWithValue("@gender", obj.gender);
                cmd.Parameters.AddWithValue("@dob", obj.dob);
                cmd.Parameters.AddWithValue("@contact_no", obj.contact_no);
                cmd.Parameters.AddWithValue("@email", obj.email);
                cmd.Parameters.AddWithValue("@student_photo", student_file_name);
                cmd.Parameters.AddWithValue("@standard_id", obj.selectedStandardId);
                cmd.Parameters.AddWithValue("@class_id", obj.selectedclassId);
                cmd.Parameters.AddWithValue("@pre_standard", obj.pre_standard);
                cmd.Parameters.AddWithValue("@pre_standard_perc", obj.pre_standard_perc);
                cmd.Parameters.AddWithValue("@last_marksheet", result_file_name);
                cmd.Parameters.AddWithValue("@leaving_certi", le_cert_file_name);
                cmd.Parameters.AddWithValue("@inquiry_status", obj.inquiry_status);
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
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                return false;
            }
        }
        public List<FilterBO> GetPassingYear()
        {
            List<FilterBO> li = new List<FilterBO>();
            SqlCommand cmd1 = new SqlCommand("sp_select_year_from_student_master", con);
            cmd1.CommandType = CommandType.StoredProcedure;
            SqlDataAdapter da = new SqlDataAdapter(cmd1);
            DataTable dt = new DataTable();
            con.Open();
            da.Fill(dt);
            con.Close();


            foreach (DataRow dr in dt.Rows)
            {

                li.Add(new FilterBO
                {

                    last_passing_year = Convert.ToInt32(dr["last_passing_year"]),

                });
            }
            return li;
        }

        public List<FilterBO> GetYear()
        {
            List<FilterBO> li = new List<FilterBO>();
            SqlCommand cmd1 = new SqlCommand("sp_year_from_student_master", con);
            cmd1.CommandType = CommandType.StoredProcedure;
            SqlDataAdapter da = new SqlDataAdapter(cmd1);
            DataTable dt = new DataTable();
            con.Open();
            da.Fill(dt);
            con.Close();


            foreach (DataRow dr in dt.Rows)
            {

                li.Add(new FilterBO
                {

                    year = Convert.ToInt32(dr["year"]),

                });
            }
            return li;
        }

        public bool Updateinquiry(AdmissionInquiryBO obj, string student_file_name, string result_file_name, string le_cert_file_name)
        {
            try
            {
                int status = 2;
                SqlCommand cmd = new SqlCommand("sp_update_admission_inquiry1", con);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@ref_id", obj.ref_id);
                cmd.Parameters.AddWithValue("@surname", obj.surname);
                cmd.Parameters.AddWithValue("@name", obj.name);
                cmd.Parameters.AddWithValue("@fathername", obj.fathername);
                cmd.Parameters.AddWithValue("@gender", obj.gender);
                cmd.Parameters.AddWithValue("@dob", obj.dob);
                cmd.Parameters.AddWithValue("@contact_no", obj.contact_no);
                cmd.Parameters.AddWithValue("@email", obj.email);
                cmd.Parameters.AddWithValue("@student_photo", student_file_name);
                cmd.Parameters.AddWithValue("@standard_id", obj.selectedStandardId);
                cmd.Parameters.AddWithValue("@class_id", obj.selectedclassId);
                cmd.Parameters.AddWithValue("@pre_standard", obj.pre_standard);
                cmd.Parameters.AddWithValue("@pre_standard_perc", obj.pre_standard_perc);
                cmd.Parameters.AddWithValue("@last_marksheet", result_file_name);
                cmd.Parameters.AddWithValue("@leaving_certi", le_cert_file_name);
                cmd.Parameters.AddWithValue("@inquiry_status", status);

                cmd.Parameters.AddWithValue("@religion", obj.religion);
                cmd.Parameters.AddWithValue("@caste", obj.caste);
                cmd.Parameters.AddWithValue("@address", obj.address);
                cmd.Parameters.AddWithValue("@state", obj.selectedStateId);
                cmd.Parameters.AddWithValue("@city", obj.selectedcityId);
                cmd.Parameters.AddWithValue("@nationality", obj.nationality);
                cmd.Parameters.AddWithValue("@mother_tongue", obj.mother_tongue);
                cmd.Parameters.AddWithValue("@body_illness", obj.body_illness);

                cmd.Parameters.AddWithValue("@parents_name", obj.parents_name);
                cmd.Parameters.AddWithValue("@parents_relation", obj.parents_relation);
                cmd.Parameters.AddWithValue("@parents_qualification", obj.parents_qualification);
                cmd.Parameters.AddWithValue("@parents_profession", obj.parents_profession);
                cmd.Parameters.AddWithValue("@parents_contact_no", obj.parents_contact_no);

                cmd.Parameters.AddWithValue("@guardians_name", obj.guardians_name);
                cmd.Parameters.AddWithValue("@guardians_relation", obj.guardians_relation);
                cmd.Parameters.AddWithValue("@guardians_qualificaton", obj.guardians_qualificaton);
                cmd.Parameters.AddWithValue("@guardians_profession", obj.guardians_profession);
                cmd.Parameters.AddWithValue("@guardians_contact_no", obj.guardians_contact_no);

                cmd.Parameters.AddWithValue("@siblings_name", obj.siblings_name);
                cmd.Parameters.AddWithValue("@siblings_school", obj.siblings_school);
                cmd.Parameters.AddWithValue("@siblings_class", obj.siblings_class);
                cmd.Parameters.AddWithValue("@sibling_relation", obj.sibling_relation);


                cmd.Parameters.AddWithValue("@last_school_name", obj.last_school_name);
                cmd.Parameters.AddWithValue("@last_passing_year", obj.last_passing_year);
                cmd.Parameters.AddWithValue("@reason_of_leaving_school", obj.reason_of_leaving_school);
                cmd.Parameters.AddWithValue("@joining_reason", obj.joining_reason);
               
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
            catch (Exception ex)
            {

                LOGCLASS.WriteLog(ex.Message);
                return false;
            }
        }

        public bool insert_student_module(AdmissionInquiryBO obj)
        {
            try
            {
                int status = 2;               
                SqlCommand cmd = new SqlCommand("sp_insert_student_master", con);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@surname", obj.surname);
                cmd.Parameters.AddWithValue("@name", obj.name);
                cmd.Parameters.AddWithValue("@fathername", obj.fathername);
                cmd.Parameters.AddWithValue("@gender", obj.gender);
                cmd.Parameters.AddWithValue("@dob", obj.dob);
                cmd.Parameters.AddWithValue("@contact_no", obj.contact_no);
                cmd.Parameters.AddWithValue("@email", obj.email);
                cmd.Parameters.AddWithValue("@student_photo", obj.student_photo);               
                cmd.Parameters.AddWithValue("@pre_standard", obj.pre_standard);
                cmd.Parameters.AddWithValue("@pre_standard_perc", obj.pre_standard_perc);
                cmd.Parameters.AddWithValue("@last_marksheet", obj.last_marksheet);
                
                cmd.Parameters.AddWithValue("@leaving_certi", obj.leaving_certi);
                cmd.Parameters.AddWithValue("@inquiry_status", status);

                cmd.Parameters.AddWithValue("@religion", obj.religion);
                cmd.Parameters.AddWithValue("@caste", obj.caste);
                cmd.Parameters.AddWithValue("@address", obj.address);
                cmd.Parameters.AddWithValue("@state", obj.selectedStateId);
                cmd.Parameters.AddWithValue("@city", obj.selectedcityId);
                cmd.Parameters.AddWithValue("@nationality", obj.nationality);
                cmd.Parameters.AddWithValue("@mother_tongue", obj.mother_tongue);
                cmd.Parameters.AddWithValue("@body_illness", obj.body_illness);               

                cmd.Parameters.AddWithValue("@last_school_name", obj.last_school_name);
                cmd.Parameters.AddWithValue("@last_passing_year", obj.last_passing_year);
                cmd.Parameters.AddWithValue("@reason_of_leaving_school", obj.reason_of_leaving_school);
                cmd.Parameters.AddWithValue("@joining_reason", obj.joining_reason);
                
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
            catch (Exception ex)
            {

                LOGCLASS.WriteLog(ex.Message);
                return false;
            }
        }

        public bool AddNewAdmission(AdmissionInquiryBO obj, string student_file_name, string result_file_name, string le_cert_file_name)
        {
            try
            {
                int status = 2;
                SqlCommand cmd = new SqlCommand("sp_insert_student_master", con);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@surname", obj.surname);
                cmd.Parameters.AddWithValue("@name", obj.name);
                cmd.Parameters.AddWithValue("@fathername", obj.fathername);
                cmd.Parameters.AddWithValue("@gender", obj.gender);
                cmd.Parameters.AddWithValue("@dob", obj.dob);
                cmd.Parameters.AddWithValue("@contact_no", obj.contact_no);
                cmd.Parameters.AddWithValue("@email", obj.email);
                cmd.Parameters.AddWithValue("@student_photo", student_file_name);
                cmd.Parameters.AddWithValue("@pre_standard", obj.pre_standard);
                cmd.Parameters.AddWithValue("@pre_standard_perc", obj.pre_standard_perc);
                cmd.Parameters.AddWithValue("@last_marksheet", result_file_name);
                
                cmd.Parameters.AddWithValue("@leaving_certi", le_cert_file_name);
                cmd.Parameters.AddWithValue("@inquiry_status", status);

                cmd.Parameters.AddWithValue("@religion", obj.religion);
                cmd.Parameters.AddWithValue("@caste", obj.caste);
                cmd.Parameters.AddWithValue("@address", obj.address);
                cmd.Parameters.AddWithValue("@state", obj.selectedStateId);
                cmd.Parameters.AddWithValue("@city", obj.selectedcityId);
                cmd.Parameters.AddWithValue("@nationality", obj.nationality);
                cmd.Parameters.AddWithValue("@mother_tongue", obj.mother_tongue);
                cmd.Parameters.AddWithValue("@body_illness", obj.body_illness);

                cmd.Parameters.AddWithValue("@last_school_name", obj.last_school_name);
                cmd.Parameters.AddWithValue("@last_passing_year", obj.last_passing_year);
                cmd.Parameters.AddWithValue("@reason_of_leaving_school", obj.reason_of_leaving_school);
                cmd.Parameters.AddWithValue("@joining_reason", obj.joining_reason);             
                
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
            catch (Exception ex)
            {

                LOGCLASS.WriteLog(ex.Message);
                return false;
            }
        }

        public string get_student_master_id()
        {
            string student_master_id = "";
            try
            {

                AdmissionInquiryBO obj = new AdmissionInquiryBO();

                SqlCommand cmd = new SqlCommand("sp_select_stu_master_id", con);
                cmd.CommandType = CommandType.StoredProcedure;
                con.Open();
                SqlDataReader dr = cmd.ExecuteReader();
                if (dr.Read())
                {
                    student_master_id = Convert.ToString(dr["ref_id"]);
                }
                con.Close();
                return student_master_id;
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                return student_master_id;
            }
        }

        public bool addparents_details(AdmissionInquiryBO obj, string student_master_id)
        {
            try
            {
                SqlCommand cmd = new SqlCommand("sp_insert_parents_details", con);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@stu_master_id", student_master_id);
                cmd.Parameters.AddWithValue("@parent_name", obj.parents_name);
                cmd.Parameters.AddWithValue("@parent_relation", obj.parents_relation);
                cmd.Parameters.AddWithValue("@parent_qualification", obj.parents_qualification);
                cmd.Parameters.AddWithValue("@parent_profession", obj.parents_profession);
                cmd.Parameters.AddWithValue("@parent_contact_no", obj.parents_contact_no);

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
            catch (Exception ex)
            {

                LOGCLASS.WriteLog(ex.Message);
                return false;
            }
        }

        public bool addguardian_details(AdmissionInquiryBO obj, string student_master_id)
        {
            try
            {
                SqlCommand cmd = new SqlCommand("sp_insert_guardians_details", con);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@stu_master_id", student_master_id);
                cmd.Parameters.AddWithValue("@guardian_name", obj.guardians_name);
                cmd.Parameters.AddWithValue("@guardian_relation", obj.guardians_relation);
                cmd.Parameters.AddWithValue("@guardian_qualification", obj.guardians_qualificaton);
                cmd.Parameters.AddWithValue("@guardian_profession", obj.guardians_profession);
                cmd.Parameters.AddWithValue("@guardian_contact_no", obj.guardians_contact_no);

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
            catch (Exception ex)
            {

                LOGCLASS.WriteLog(ex.Message);
                return false;
            }
        }

        public bool addsibling_details(AdmissionInquiryBO obj, string student_master_id)
        {
            try
            {
                SqlCommand cmd = new SqlCommand("sp_insert_sibling_details", con);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@stu_master_id", student_master_id);
                cmd.Parameters.AddWithValue("@sibling_name", obj.siblings_name);
                cmd.Parameters.AddWithValue("@sibling_school", obj.siblings_school);
                cmd.Parameters.AddWithValue("@sibling_standard", obj.siblings_class);
                cmd.Parameters.AddWithValue("@sibling_relation", obj.sibling_relation);
                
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
            catch (Exception ex)
            {

                LOGCLASS.WriteLog(ex.Message);
                return false;
            }
        }

        public List<AdmissionInquiryBO> GetAllinquiry()
        {
            try
            {
                List<AdmissionInquiryBO> li = new List<AdmissionInquiryBO>();
                SqlCommand cmd1 = new SqlCommand("sp_all_inquiry_details", con);
                cmd1.CommandType = CommandType.StoredProcedure;
                SqlDataAdapter da = new SqlDataAdapter(cmd1);
                DataTable dt = new DataTable();
                con.Open();
                da.Fill(dt);
                con.Close();


                foreach (DataRow dr in dt.Rows)
                {

                    li.Add(new AdmissionInquiryBO
                    {

                        ref_id = Convert.ToString(dr["ref_id"]),
                        surname = Convert.ToString(dr["surname"]),
                        name = Convert.ToString(dr["name"]),
                        fathername = Convert.ToString(dr["fathername"]),
                        gender = Convert.ToString(dr["gender"]),
                        dob = Convert.ToDateTime(dr["dob"]),
                        contact_no = Convert.ToString(dr["contact_no"]),
                        email = Convert.ToString(dr["email"]),
                        selectedStandardId = Convert.ToString(dr["standard_id"]),
                        selectedclassId = Convert.ToString(dr["class_id"]),
                        student_photo = Convert.ToString(dr["student_photo"]),
                        pre_standard= Convert.ToString(dr["pre_standard"]),
                        pre_standard_perc = Convert.ToString(dr["pre_standard_perc"]),

                        last_marksheet = Convert.ToString(dr["last_marksheet"]),
                        leaving_certi= Convert.ToString(dr["leaving_certi"]),
                        inquiry_status = Convert.ToInt32(dr["inquiry_status"]),
                        cdate = Convert.ToString(dr["cdate"]),
                        udate = Convert.ToString(dr["udate"]),
               
                    });
                }
                return li;
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                return new List<AdmissionInquiryBO>();
            }
        }


        public AdmissionInquiryBO GetSingleinquiry(string ref_id)
        {
            try
            {
                AdmissionInquiryBO obj = new AdmissionInquiryBO();

                SqlCommand cmd = new SqlCommand("sp_select_single_inquiry", con);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@ref_id", ref_id);
                con.Open();
                SqlDataReader dr = cmd.ExecuteReader();
                if (dr.Read())
                {
                    obj.ref_id = Convert.ToString(dr["ref_id"]);
                    obj.surname = Convert.ToString(dr["surname"]);
                    obj.name = Convert.ToString(dr["name"]);
                    obj.fathername = Convert.ToString(dr["fathername"]);
                    obj.gender = Convert.ToString(dr["gender"]);
                    obj.dob = Convert.ToDateTime(dr["dob"]);
                    obj.contact_no = Convert.ToString(dr["contact_no"]);
                    obj.email = Convert.ToString(dr["email"]);

                    obj.selectedStandardId = Convert.ToString(dr["standard_id"]);
                    obj.selectedclassId = Convert.ToString(dr["class_id"]);
                    obj.student_photo = Convert.ToString(dr["student_photo"]);                   
                    obj.pre_standard = Convert.ToString(dr["pre_standard"]);
                    obj.pre_standard_perc = Convert.ToString(dr["pre_standard_perc"]);
                    obj.last_marksheet = Convert.ToString(dr["last_marksheet"]);
                    obj.leaving_certi = Convert.ToString(dr["leaving_certi"]);
                    obj.inquiry_status = Convert.ToInt32(dr["inquiry_status"]);
                    obj.cdate = Convert.ToString(dr["cdate"]);
                    obj.udate = Convert.ToString(dr["udate"]);
                }
                con.Close();
                return obj;
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                return new AdmissionInquiryBO();
            }
        }

        public bool insert_student_identity(AdmissionInquiryBO obj, string student_master_id)
        {
            try
            {
                bool status = true;     //active
                SqlCommand cmd = new SqlCommand("sp_insert_student_identity", con);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@student_id", student_master_id);
                cmd.Parameters.AddWithValue("@standard_id", obj.selectedStandardId);
                cmd.Parameters.AddWithValue("@class_id", obj.selectedclassId);
                cmd.Parameters.AddWithValue("@roll_no", obj.roll_no);
                cmd.Parameters.AddWithValue("@gr_no", obj.gr_no);
                cmd.Parameters.AddWithValue("@status", status);
               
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
            catch (Exception ex)
            {

                LOGCLASS.WriteLog(ex.Message);
                return false;
            }
        }
        public bool update_gr_no_in_student_master(AdmissionInquiryBO obj, string student_master_id)
        {
            try
            {
                SqlCommand cmd = new SqlCommand("sp_update_gr_no_in_student_master", con);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@ref_id", student_master_id);
                cmd.Parameters.AddWithValue("@standard_id", obj.selectedStandardId);
                cmd.Parameters.AddWithValue("@class_id", obj.selectedclassId);
                cmd.Parameters.AddWithValue("@roll_no", obj.roll_no);
                cmd.Parameters.AddWithValue("@gr_no", obj.gr_no);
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
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                return false;
            }
        }

        public bool change_inq_status_to_cancel(AdmissionInquiryBO obj)
        {
            try
            {
                SqlCommand cmd = new SqlCommand("sp_change_status_to_cancel_in_student_master", con);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@ref_id", obj.ref_id);
                con.Open();
                int i = cmd.ExecuteNonQuery();
                con.Close();
                if(i >= 1)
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
                LOGCLASS.WriteLog(ex.Message);
                return false;
            }
        }

        public List<AdmissionInquiryBO> GetAdmissionList()
        {
            try
            {
                List<AdmissionInquiryBO> li = new List<AdmissionInquiryBO>();
                SqlCommand cmd1 = new SqlCommand("sp_all_admission_list", con);
                cmd1.CommandType = CommandType.StoredProcedure;
                SqlDataAdapter da = new SqlDataAdapter(cmd1);
                DataTable dt = new DataTable();
                con.Open();
                da.Fill(dt);
                con.Close();


                foreach (DataRow dr in dt.Rows)
                {

                    li.Add(new AdmissionInquiryBO
                    {

                        ref_id = Convert.ToString(dr["ref_id"]),
                        surname = Convert.ToString(dr["surname"]),
                        name = Convert.ToString(dr["name"]),
                        fathername = Convert.ToString(dr["fathername"]),
                        gender = Convert.ToString(dr["gender"]),
                        dob = Convert.ToDateTime(dr["dob"]),
                        contact_no = Convert.ToString(dr["contact_no"]),
                        email = Convert.ToString(dr["email"]),

                        student_photo = Convert.ToString(dr["student_photo"]),
                        pre_standard = Convert.ToString(dr["pre_standard"]),
                        pre_standard_perc = Convert.ToString(dr["pre_standard_perc"]),
                        last_marksheet = Convert.ToString(dr["last_marksheet"]),
                        leaving_certi = Convert.ToString(dr["leaving_certi"]),
                        inquiry_status = Convert.ToInt32(dr["inquiry_status"]),
                        cdate = Convert.ToString(dr["cdate"]),
                        udate = Convert.ToString(dr["udate"]),

                        religion = Convert.ToString(dr["religion"]),
                        caste = Convert.ToString(dr["caste"]),
                        address = Convert.ToString(dr["address"]),
                        state = Convert.ToString(dr["state"]),
                        city = Convert.ToString(dr["city"]),
                        nationality = Convert.ToString(dr["nationality"]),
                        mother_tongue = Convert.ToString(dr["mother_tongue"]),
                        body_illness = Convert.ToString(dr["body_illness"]),

                        last_school_name = Convert.ToString(dr["last_school_name"]),
                        last_passing_year = Convert.ToDateTime(dr["last_passing_year"]),
                        reason_of_leaving_school = Convert.ToString(dr["reason_of_leaving_school"]),
                        joining_reason = Convert.ToString(dr["joining_reason"]),
                       

                    });
                }
                return li;
            }

            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                return new List<AdmissionInquiryBO>();
            }
        }
    }
}
