/*
 * Reads and writes student records in SQL Server through stored procedures. Result rows become
 * StudentMasterBO or StudentInfoBO objects, and caller strings become typed command parameters.
 * Every method follows the same path: build a SqlCommand on the shared connection, add named
 * parameters, open the connection, run Fill or ExecuteNonQuery, close it, then map the rows or
 * check the row count. Single-student, relative, medical and relation reads log exceptions and
 * return an empty list; the add methods, Updateinquiry and UpdateStudent_info log and return
 * false; the four parent, guardian, sibling and medical update methods return false without
 * logging; the two search methods let exceptions reach the caller. All methods share one
 * connection field, so calls on one instance have to run one after another.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace SMS.Model
{
    /// <summary>
    /// Each public method calls exactly one stored procedure, named where its SqlCommand is built.
    /// No query result is kept between calls; every call builds and returns new objects.
    /// </summary>
    public class StudentMasterModel
    {
        /// <summary>
        /// Created once per instance from ConnectionClass.Connection() and reused by every method,
        /// which opens it just before executing and closes it just after. SqlConnection.Open throws
        /// InvalidOperationException if the connection is already open, so two calls on the same
        /// instance must not overlap. UpdateStudent_info replaces this field with a fresh
        /// connection before using it.
        /// </summary>
        private SqlConnection con = ConnectionClass.Connection();

        /// <summary>
        /// Searches students by keyword and by optional standard, class and passing-year filters
        /// through sp_search_student, returning one StudentMasterBO per result row. The filters are
        /// passed on as received, except that "0" is rewritten. An empty result set gives an empty
        /// list.
        /// </summary>
        public List<SMS.BO.StudentMasterBO> GetSearchResult(string searchkeyword, string standard_id, string class_id, string passing_year)
        {
            List<SMS.BO.StudentMasterBO> repositories = new List<SMS.BO.StudentMasterBO>();
            SqlCommand selectCommand = new SqlCommand("sp_search_student", this.con)
            {
                CommandType = CommandType.StoredProcedure
            };
            // A "0" filter becomes an empty string before it is sent; any other value, including
            // null, goes through unchanged. Example: standard_id "0", class_id "4", passing_year
            // "0" are sent as @standard_id "", @class_id "4", @year "".
            if (standard_id == "0")
            {
                standard_id = "";
            }
            if (class_id == "0")
            {
                class_id = "";
            }
            if (passing_year == "0")
            {
                passing_year = "";
            }
            // Parameters are bound by name, so their order here does not matter, but each name
            // must match a parameter of the procedure. AddWithValue infers the SQL type from the
            // .NET value, so all four go as strings. A null argument gives a parameter whose Value
            // is null, which ADO.NET sends as DEFAULT rather than SQL NULL.
            selectCommand.Parameters.AddWithValue("@searchkeyword", searchkeyword);
            selectCommand.Parameters.AddWithValue("@standard_id", standard_id);
            selectCommand.Parameters.AddWithValue("@class_id", class_id);
            selectCommand.Parameters.AddWithValue("@year", passing_year);
            SqlDataAdapter dataAdapter = new SqlDataAdapter(selectCommand);
            DataTable dataTable = new DataTable();
            // SqlDataAdapter.Fill opens and then closes a closed connection by itself, but it
            // leaves an already open one open. Because the connection is opened here first, the
            // explicit Close after Fill is what releases it.
            this.con.Open();
            dataAdapter.Fill(dataTable);
            this.con.Close();
            // Each row is mapped field by field. Convert.ToString turns a DBNull column into an
            // empty string, but Convert.ToInt64, ToInt32 and ToDateTime throw InvalidCastException
            // on DBNull, and with no try block here that exception reaches the caller. Columns are
            // looked up by name, so a column missing from the procedure's result throws
            // ArgumentException.
            foreach (DataRow row in dataTable.Rows)
            {
                // contact_no is read as a long here and stored in con_no, while Get_Student_detail
                // reads the same column as a string.
                repositories.Add(new SMS.BO.StudentMasterBO()
                {
                    ref_id = Convert.ToString(row["ref_id"]),
                    student_photo = Convert.ToString(row["Student_photo"]),
                    name = Convert.ToString(row["name"]),
                    surname = Convert.ToString(row["surname"]),
                    standard_id = Convert.ToString(row["standard_id"]),
                    standard = Convert.ToString(row["standard_name"]),
                    class_id = Convert.ToString(row["class_id"]),
                    class_ = Convert.ToString(row["class_name"]),
                    con_no = Convert.ToInt64(row["contact_no"]),
                    roll_no = Convert.ToInt32(row["roll_no"]),
                    gr_no = Convert.ToInt32(row["gr_no"]),
                    dob = Convert.ToDateTime(row["dob"])
                });
            }
            return repositories;
        }

        /// <summary>
        /// Follows the same search path as GetSearchResult, with the same "0" rewriting and the
        /// same DBNull behavior, but calls sp_search_student_for_idcard. It also maps city, state,
        /// address and blood group, so that procedure's result must include those columns.
        /// Exceptions again reach the caller.
        /// </summary>
        public List<SMS.BO.StudentMasterBO> GetSearchIDResult(string searchkeyword, string standard_id, string class_id, string passing_year)
        {
            List<SMS.BO.StudentMasterBO> repositories = new List<SMS.BO.StudentMasterBO>();
            SqlCommand selectCommand = new SqlCommand("sp_search_student_for_idcard", this.con)
            {
                CommandType = CommandType.StoredProcedure
            };
            if (standard_id == "0")
            {
                standard_id = "";
            }
            if (class_id == "0")
            {
                class_id = "";
            }
            if (passing_year == "0")
            {
                passing_year = "";
            }
            selectCommand.Parameters.AddWithValue("@searchkeyword", searchkeyword);
            selectCommand.Parameters.AddWithValue("@standard_id", standard_id);
            selectCommand.Parameters.AddWithValue("@class_id", class_id);
            selectCommand.Parameters.AddWithValue("@year", passing_year);
            SqlDataAdapter dataAdapter = new SqlDataAdapter(selectCommand);
            DataTable dataTable = new DataTable();
            this.con.Open();
            dataAdapter.Fill(dataTable);
            this.con.Close();
            foreach (DataRow row in dataTable.Rows)
            {
                // When there is no exact match, DataTable column lookup falls back to a
                // case-insensitive match. "city_Name" and "State_Name" therefore still find
                // columns spelled in another case, as long as only one column matches.
                repositories.Add(new SMS.BO.StudentMasterBO()
                {
                    ref_id = Convert.ToString(row["ref_id"]),
                    student_photo = Convert.ToString(row["Student_photo"]),
                    name = Convert.ToString(row["name"]),
                    surname = Convert.ToString(row["surname"]),
                    standard_id = Convert.ToString(row["standard_id"]),
                    standard = Convert.ToString(row["standard_name"]),                    
                    class_id = Convert.ToString(row["class_id"]),
                    class_ = Convert.ToString(row["class_name"]),
                    roll_no = Convert.ToInt32(row["roll_no"]),
                    con_no = Convert.ToInt64(row["contact_no"]),
                    gr_no = Convert.ToInt32(row["gr_no"]),
                    city_name = Convert.ToString(row["city_Name"]),
                    state_name = Convert.ToString(row["State_Name"]),
                    address = Convert.ToString(row["address"]),
                    dob = Convert.ToDateTime(row["dob"]),
                    blood_group = Convert.ToString(row["blood_group"])
                });
            }
            return repositories;
        }

        /// <summary>
        /// Loads the full record of one student by ref_id via sp_select_single_student_detail. It
        /// returns a list, so callers index into it. An unknown ref_id gives an empty list, and so
        /// does any failure, because the catch logs the message and returns a new empty list.
        /// </summary>
        public List<SMS.BO.StudentInfoBO> Get_Student_detail(string ref_id)
        {
            // The try covers both the query and the mapping. A DBNull in dob, last_passing_year or
            // gr_no throws during conversion and also ends in the empty list.
            try
            {
                List<SMS.BO.StudentInfoBO> repositories = new List<SMS.BO.StudentInfoBO>();
                SqlCommand selectCommand = new SqlCommand("sp_select_single_student_detail", this.con)
                {
                    CommandType = CommandType.StoredProcedure
                };
                selectCommand.Parameters.AddWithValue("@ref_id", ref_id);
                SqlDataAdapter dataAdapter = new SqlDataAdapter(selectCommand);
                DataTable dataTable = new DataTable();
                this.con.Open();
                dataAdapter.Fill(dataTable);
                this.con.Close();
                foreach (DataRow row in dataTable.Rows)
                {
                    // The standard and class ids go into selectedStandardId and selectedclassId,
                    // the properties Updateinquiry sends back as @standard_id and @class_id. The
                    // state and city columns go into state and city, while Updateinquiry sends
                    // selectedStateId and selectedcityId.
                    repositories.Add(new SMS.BO.StudentInfoBO()
                    {
                        ref_id = Convert.ToString(row["ref_id"]),
                        surname = Convert.ToString(row["surname"]),
                        name = Convert.ToString(row["name"]),
                        fathername = Convert.ToString(row["fathername"]),
                        gender = Convert.ToString(row["gender"]),
                        dob = Convert.ToDateTime(row["dob"]),
                        contact_no = Convert.ToString(row["contact_no"]),
                        email = Convert.ToString(row["email"]),
                        selectedStandardId = Convert.ToString(row["standard_id"]),
                        selectedclassId = Convert.ToString(row["class_id"]),
                        student_photo = Convert.ToString(row["student_photo"]),
                        pre_standard = Convert.ToString(row["pre_standard"]),
                        pre_standard_perc = Convert.ToString(row["pre_standard_perc"]),
                        last_marksheet = Convert.ToString(row["last_marksheet"]),
                        leaving_certi = Convert.ToString(row["leaving_certi"]),
                        cdate = Convert.ToString(row["cdate"]),
                        udate = Convert.ToString(row["udate"]),
                        religion = Convert.ToString(row["religion"]),
                        caste = Convert.ToString(row["caste"]),
                        address = Convert.ToString(row["address"]),
                        state = Convert.ToString(row["state"]),
                        city = Convert.ToString(row["city"]),
                        nationality = Convert.ToString(row["nationality"]),
                        mother_tongue = Convert.ToString(row["mother_tongue"]),
                        body_illness = Convert.ToString(row["body_illness"]),
                        last_school_name = Convert.ToString(row["last_school_name"]),
                        last_passing_year = Convert.ToDateTime(row["last_passing_year"]),
                        reason_of_leaving_school = Convert.ToString(row["reason_of_leaving_school"]),
                        joining_reason = Convert.ToString(row["joining_reason"]),
                        gr_no = Convert.ToInt32(row["gr_no"])
                    });
                }
                // The list is returned only after every row has mapped. A throw partway through
                // discards the rows already added.
                return repositories;
            }
            catch (Exception ex)
            {
                // Only the exception message is passed to LOGCLASS.WriteLog; the stack trace and
                // any inner exception are not.
                LOGCLASS.WriteLog(ex.Message);
                return new List<SMS.BO.StudentInfoBO>();
            }
        }

        /// <summary>
        /// Runs the same procedure and mapping as Get_Student_detail, but takes its ref_id from a
        /// literal in the method instead of from the caller. Every call returns the record stored
        /// under that one reference, or an empty list if there is none or the call fails.
        /// </summary>
        public List<SMS.BO.StudentInfoBO> Get_selectedStudent_detail()
        {
            // Sent as @ref_id below; to make this return a different student, this literal has to
            // change.
            string refno = "STUDENT1";

            try
            {
                List<SMS.BO.StudentInfoBO> repositories = new List<SMS.BO.StudentInfoBO>();
                SqlCommand selectCommand = new SqlCommand("sp_select_single_student_detail", this.con)
                {
                    CommandType = CommandType.StoredProcedure
                };
                selectCommand.Parameters.AddWithValue("@ref_id", refno);
                SqlDataAdapter dataAdapter = new SqlDataAdapter(selectCommand);
                DataTable dataTable = new DataTable();
                this.con.Open();
                dataAdapter.Fill(dataTable);
                this.con.Close();
                foreach (DataRow row in dataTable.Rows)
                {
                    repositories.Add(new SMS.BO.StudentInfoBO()
                    {
                        ref_id = Convert.ToString(row["ref_id"]),
                        surname = Convert.ToString(row["surname"]),
                        name = Convert.ToString(row["name"]),
                        fathername = Convert.ToString(row["fathername"]),
                        gender = Convert.ToString(row["gender"]),
                        dob = Convert.ToDateTime(row["dob"]),
                        contact_no = Convert.ToString(row["contact_no"]),
                        email = Convert.ToString(row["email"]),
                        selectedStandardId = Convert.ToString(row["standard_id"]),
                        selectedclassId = Convert.ToString(row["class_id"]),
                        student_photo = Convert.ToString(row["student_photo"]),
                        pre_standard = Convert.ToString(row["pre_standard"]),
                        pre_standard_perc = Convert.ToString(row["pre_standard_perc"]),
                        last_marksheet = Convert.ToString(row["last_marksheet"]),
                        leaving_certi = Convert.ToString(row["leaving_certi"]),
                        cdate = Convert.ToString(row["cdate"]),
                        udate = Convert.ToString(row["udate"]),
                        religion = Convert.ToString(row["religion"]),
                        caste = Convert.ToString(row["caste"]),
                        address = Convert.ToString(row["address"]),
                        state = Convert.ToString(row["state"]),
                        city = Convert.ToString(row["city"]),
                        nationality = Convert.ToString(row["nationality"]),
                        mother_tongue = Convert.ToString(row["mother_tongue"]),
                        body_illness = Convert.ToString(row["body_illness"]),
                        last_school_name = Convert.ToString(row["last_school_name"]),
                        last_passing_year = Convert.ToDateTime(row["last_passing_year"]),
                        reason_of_leaving_school = Convert.ToString(row["reason_of_leaving_school"]),
                        joining_reason = Convert.ToString(row["joining_reason"]),
                        gr_no = Convert.ToInt32(row["gr_no"])
                    });
                }
                return repositories;
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                return new List<SMS.BO.StudentInfoBO>();
            }
        }

        /// <summary>
        /// Inserts one parent row for the student ref_id through sp_insert_parents_details and
        /// reports the outcome as a bool. The contact number text is converted to a long first.
        /// </summary>
        public bool addparents_details(string ref_id, string name, string relation, string qualification, string profession, string con_no)
        {
            // Conversion rules: "" skips parsing and stays 0; null passes the check, and
            // Convert.ToInt64 of a null string also gives 0; "12345" becomes 12345. This parsing
            // sits before the try, so text that is not a whole number, or is outside the Int64
            // range, throws FormatException or OverflowException to the caller instead of
            // returning false.
            long contactNo = 0;
            if (con_no != "")
            {
                contactNo = Convert.ToInt64(con_no);
            }
            try
            {
                // @stu_master_id carries the student's ref_id, tying the new parent row to that
                // student.
                SqlCommand insertCommand = new SqlCommand("sp_insert_parents_details", this.con)
                {
                    CommandType = CommandType.StoredProcedure
                };
                insertCommand.Parameters.AddWithValue("@stu_master_id", ref_id);
                insertCommand.Parameters.AddWithValue("@parent_name", name);
                insertCommand.Parameters.AddWithValue("@parent_relation", relation);
                insertCommand.Parameters.AddWithValue("@parent_qualification", qualification);
                insertCommand.Parameters.AddWithValue("@parent_profession", profession);
                insertCommand.Parameters.AddWithValue("@parent_contact_no", contactNo);
                this.con.Open();
                int rowsAffected = insertCommand.ExecuteNonQuery();
                this.con.Close();
                // Returns true when at least one row is reported changed. ExecuteNonQuery returns
                // -1 when the procedure suppresses row counts, and that value also lands on false.
                if (rowsAffected >= 1)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                // Any database or conversion error inside the try is logged and mapped to false,
                // so callers see the same result as a zero-row insert.
                LOGCLASS.WriteLog(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Guardian counterpart of addparents_details. It uses the same contact-number handling,
        /// done before the try, and calls sp_insert_guardians_details with guardian_-prefixed
        /// parameter names.
        /// </summary>
        public bool addguardian_details(string ref_id, string name, string relation, string qualification, string profession, string con_no)
        {
            long contactNo = 0;
            if (con_no != "")
            {
                contactNo = Convert.ToInt64(con_no);
            }
            try
            {
                SqlCommand insertCommand = new SqlCommand("sp_insert_guardians_details", this.con)
                {
                    CommandType = CommandType.StoredProcedure
                };
                insertCommand.Parameters.AddWithValue("@stu_master_id", ref_id);
                insertCommand.Parameters.AddWithValue("@guardian_name", name);
                insertCommand.Parameters.AddWithValue("@guardian_relation", relation);
                insertCommand.Parameters.AddWithValue("@guardian_qualification", qualification);
                insertCommand.Parameters.AddWithValue("@guardian_profession", profession);
                insertCommand.Parameters.AddWithValue("@guardian_contact_no", contactNo);
                this.con.Open();
                int rowsAffected = insertCommand.ExecuteNonQuery();
                this.con.Close();
                if (rowsAffected >= 1)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Inserts a sibling row. No parsing is done, so every value is sent as a string, and any
        /// failure is logged and gives false. The arguments run relation, school, standard here,
        /// while updatesiblinginfo takes school, standard, relation.
        /// </summary>
        public bool addsibling_details(string ref_id, string name, string relation, string school, string standard)
        {
            try
            {
                SqlCommand insertCommand = new SqlCommand("sp_insert_sibling_details", this.con)
                {
                    CommandType = CommandType.StoredProcedure
                };
                insertCommand.Parameters.AddWithValue("@stu_master_id", ref_id);
                insertCommand.Parameters.AddWithValue("@sibling_name", name);
                insertCommand.Parameters.AddWithValue("@sibling_school", school);
                insertCommand.Parameters.AddWithValue("@sibling_standard", standard);
                insertCommand.Parameters.AddWithValue("@sibling_relation", relation);
                this.con.Open();
                int rowsAffected = insertCommand.ExecuteNonQuery();
                this.con.Close();
                if (rowsAffected >= 1)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Inserts a medical record for the student. Height, weight and the text fields are sent
        /// unchanged as strings.
        /// </summary>
        public bool addmedical_details(string ref_id, string gr_no, string height, string weight, string blood_group, string body_weakness, string weakness_description, string remark, string report_date)
        {
            // gr_no and report_date are parsed before the try, so unparsable text throws to the
            // caller. A null gr_no gives 0, and a null report_date gives DateTime.MinValue.
            int grNo = Convert.ToInt32(gr_no);
            // Convert.ToDateTime parses with the current culture, so a day/month string can read
            // differently under different culture settings. DateTime.MinValue is outside the range
            // AddWithValue's inferred SQL datetime type accepts, so it fails at execution and is
            // logged as false.
            DateTime reportDate = Convert.ToDateTime(report_date);
            try
            {
                SqlCommand insertCommand = new SqlCommand("sp_insert_medical_detail", this.con)
                {
                    CommandType = CommandType.StoredProcedure
                };
                insertCommand.Parameters.AddWithValue("@student_id", ref_id);
                insertCommand.Parameters.AddWithValue("@gr_no", grNo);
                insertCommand.Parameters.AddWithValue("@height", height);
                insertCommand.Parameters.AddWithValue("@weight", weight);
                insertCommand.Parameters.AddWithValue("@blood_group", blood_group);

                insertCommand.Parameters.AddWithValue("@body_weakness", body_weakness);
                insertCommand.Parameters.AddWithValue("@weakness_description", weakness_description);
                insertCommand.Parameters.AddWithValue("@Remark", remark);
                insertCommand.Parameters.AddWithValue("@Report_date", reportDate);
                this.con.Open();
                int rowsAffected = insertCommand.ExecuteNonQuery();
                this.con.Close();
                if (rowsAffected >= 1)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Returns every parent row for the student from sp_parent_info, one StudentInfoBO per
        /// parent. Only the parent_ fields are filled; all other properties keep their defaults.
        /// Each row's own ref_id is stored as parent_id, not as the student's ref_id.
        /// </summary>
        public List<SMS.BO.StudentInfoBO> Get_parents_detail(string ref_id)
        {
            try
            {
                List<SMS.BO.StudentInfoBO> repositories = new List<SMS.BO.StudentInfoBO>();
                SqlCommand selectCommand = new SqlCommand("sp_parent_info", this.con)
                {
                    CommandType = CommandType.StoredProcedure
                };
                selectCommand.Parameters.AddWithValue("@student_id", ref_id);
                SqlDataAdapter dataAdapter = new SqlDataAdapter(selectCommand);
                DataTable dataTable = new DataTable();
                this.con.Open();
                dataAdapter.Fill(dataTable);
                this.con.Close();
                foreach (DataRow row in dataTable.Rows)
                {
                    repositories.Add(new SMS.BO.StudentInfoBO()
                    {
                        parent_id = Convert.ToString(row["ref_id"]),
                        parent_name = Convert.ToString(row["parent_name"]),
                        parent_relation = Convert.ToString(row["parent_relation"]),
                        parent_qualification = Convert.ToString(row["parent_qualification"]),
                        parent_profession = Convert.ToString(row["parent_profession"]),
                        parent_contact_no = Convert.ToString(row["parent_contact_no"])
                    });
                }
                return repositories;
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                return new List<SMS.BO.StudentInfoBO>();
            }
        }

        /// <summary>
        /// Guardian version of Get_parents_detail, using sp_guardian_info. Each row's ref_id
        /// becomes guardian_id, and the guardian_qualification column is stored in the
        /// guardian_qualificaton property.
        /// </summary>
        public List<SMS.BO.StudentInfoBO> Get_Guardian_detail(string ref_id)
        {
            try
            {
                List<SMS.BO.StudentInfoBO> repositories = new List<SMS.BO.StudentInfoBO>();
                SqlCommand selectCommand = new SqlCommand("sp_guardian_info", this.con)
                {
                    CommandType = CommandType.StoredProcedure
                };
                selectCommand.Parameters.AddWithValue("@student_id", ref_id);
                SqlDataAdapter dataAdapter = new SqlDataAdapter(selectCommand);
                DataTable dataTable = new DataTable();
                this.con.Open();
                dataAdapter.Fill(dataTable);
                this.con.Close();
                foreach (DataRow row in dataTable.Rows)
                {
                    repositories.Add(new SMS.BO.StudentInfoBO()
                    {
                        guardian_id = Convert.ToString(row["ref_id"]),
                        guardian_name = Convert.ToString(row["guardian_name"]),
                        guardian_relation = Convert.ToString(row["guardian_relation"]),
                        guardian_qualificaton = Convert.ToString(row["guardian_qualification"]),
                        guardian_profession = Convert.ToString(row["guardian_profession"]),
                        guardian_contact_no = Convert.ToString(row["guardian_contact_no"])
                    });
                }
                return repositories;
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                return new List<SMS.BO.StudentInfoBO>();
            }
        }

        /// <summary>
        /// Sibling version of Get_parents_detail, using sp_sibling_info. Each row's ref_id becomes
        /// sibling_id; only the five sibling fields are set.
        /// </summary>
        public List<SMS.BO.StudentInfoBO> Get_Sibling_detail(string ref_id)
        {
            try
            {
                List<SMS.BO.StudentInfoBO> repositories = new List<SMS.BO.StudentInfoBO>();
                SqlCommand selectCommand = new SqlCommand("sp_sibling_info", this.con)
                {
                    CommandType = CommandType.StoredProcedure
                };
                selectCommand.Parameters.AddWithValue("@student_id", ref_id);
                SqlDataAdapter dataAdapter = new SqlDataAdapter(selectCommand);
                DataTable dataTable = new DataTable();
                this.con.Open();
                dataAdapter.Fill(dataTable);
                this.con.Close();
                foreach (DataRow row in dataTable.Rows)
                {
                    repositories.Add(new SMS.BO.StudentInfoBO()
                    {
                        sibling_id = Convert.ToString(row["ref_id"]),
                        sibling_name = Convert.ToString(row["sibling_name"]),
                        sibling_standard = Convert.ToString(row["sibling_standard"]),
                        sibling_school = Convert.ToString(row["sibling_school"]),
                        sibling_relation = Convert.ToString(row["sibling_relation"])
                    });
                }
                return repositories;
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                return new List<SMS.BO.StudentInfoBO>();
            }
        }

        public List<SMS.BO.StudentInfoBO> Get_Medical_detail(string ref_id)
        {
            try
            {
                List<SMS.BO.StudentInfoBO> repositories = new List<SMS.BO.StudentInfoBO>();
                SqlCommand selectCommand = new SqlCommand("sp_get_medical_detail", this.con)
                {
                    CommandType = CommandType.StoredProcedure
                };
                selectCommand.Parameters.AddWithValue("@ref_id", ref_id);
                SqlDataAdapter dataAdapter = new SqlDataAdapter(selectCommand);
                DataTable dataTable = new DataTable();
                this.con.Open();
                dataAdapter.Fill(dataTable);
                this.con.Close();
                foreach (DataRow row in dataTable.Rows)
                {
                    repositories.Add(new SMS.BO.StudentInfoBO()
                    {
                        medical_detail_id = Convert.ToString(row["ref_id"]),
                        height = Convert.ToString(row["height"]),
                        weight = Convert.ToString(row["weight"]),
                        blood_group = Convert.ToString(row["blood_group"]),
                        body_weakness = Convert.ToString(row["body_weakness"]),
                        weakness_description = Convert.ToString(row["weakness_description"]),
                        remark = Convert.ToString(row["Remark"]),
                        report_date = Convert.ToDateTime(row["Report_date"])
                    });
                }
                return repositories;
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                return new List<SMS.BO.StudentInfoBO>();
            }
        }

        /// <summary>
        /// Reads the parent relation values from sp_get_parent_relation, which takes no parameters.
        /// There is one object per row, with only parent_relation set, and duplicate values are
        /// kept as separate entries.
        /// </summary>
        public List<SMS.BO.StudentInfoBO> Get_parent_relationlist()
        {
            try
            {
                List<SMS.BO.StudentInfoBO> repositories = new List<SMS.BO.StudentInfoBO>();
                // The command is built inline and handed straight to the adapter, which holds it
                // as its SelectCommand for the Fill below.
                SqlDataAdapter dataAdapter = new SqlDataAdapter(new SqlCommand("sp_get_parent_relation", this.con)
                {
                    CommandType = CommandType.StoredProcedure
                });
                DataTable dataTable = new DataTable();
                this.con.Open();
                dataAdapter.Fill(dataTable);
                this.con.Close();
                foreach (DataRow row in dataTable.Rows)
                {
                    repositories.Add(new SMS.BO.StudentInfoBO()
                    {
                        parent_relation = Convert.ToString(row["parent_relation"])
                    });
                }
                return repositories;
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                return new List<SMS.BO.StudentInfoBO>();
            }
        }

        /// <summary>
        /// Guardian counterpart of Get_parent_relationlist, reading guardian_relation from
        /// sp_get_guardian_relation.
        /// </summary>
        public List<SMS.BO.StudentInfoBO> Get_guardian_relationlist()
        {
            try
            {
                List<SMS.BO.StudentInfoBO> repositories = new List<SMS.BO.StudentInfoBO>();
                SqlDataAdapter dataAdapter = new SqlDataAdapter(new SqlCommand("sp_get_guardian_relation", this.con)
                {
                    CommandType = CommandType.StoredProcedure
                });
                DataTable dataTable = new DataTable();
                this.con.Open();
                dataAdapter.Fill(dataTable);
                this.con.Close();
                foreach (DataRow row in dataTable.Rows)
                {
                    repositories.Add(new SMS.BO.StudentInfoBO()
                    {
                        guardian_relation = Convert.ToString(row["guardian_relation"])
                    });
                }
                return repositories;
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                return new List<SMS.BO.StudentInfoBO>();
            }
        }

        public bool Updateinquiry(SMS.BO.StudentInfoBO obj, string student_file_name, string result_file_name, string le_cert_file_name)
        {
            try
            {
                // The fixed value 2 is always sent as @inquiry_status; this method offers no way
                // to pass another status.
                int status = 2;
                SqlCommand insertCommand = new SqlCommand("sp_update_admission_inquiry1", this.con)
                {
                    CommandType = CommandType.StoredProcedure
                };
                insertCommand.Parameters.AddWithValue("@ref_id", obj.ref_id);
                insertCommand.Parameters.AddWithValue("@surname", obj.surname);
                insertCommand.Parameters.AddWithValue("@name", obj.name);
                insertCommand.Parameters.AddWithValue("@fathername", obj.fathername);
                insertCommand.Parameters.AddWithValue("@gender", obj.gender);
                insertCommand.Parameters.AddWithValue("@dob", obj.dob);
                insertCommand.Parameters.AddWithValue("@contact_no", obj.contact_no);
                insertCommand.Parameters.AddWithValue("@email", obj.email);
                insertCommand.Parameters.AddWithValue("@student_photo", student_file_name);
                insertCommand.Parameters.AddWithValue("@standard_id", obj.selectedStandardId);
                insertCommand.Parameters.AddWithValue("@class_id", obj.selectedclassId);
                insertCommand.Parameters.AddWithValue("@pre_standard", obj.pre_standard);
                insertCommand.Parameters.AddWithValue("@pre_standard_perc", obj.pre_standard_perc);
                insertCommand.Parameters.AddWithValue("@last_marksheet", result_file_name);
                insertCommand.Parameters.AddWithValue("@leaving_certi", le_cert_file_name);
                insertCommand.Parameters.AddWithValue("@inquiry_status", status);
                insertCommand.Parameters.AddWithValue("@religion", obj.religion);
                insertCommand.Parameters.AddWithValue("@caste", obj.caste);
                insertCommand.Parameters.AddWithValue("@address", obj.address);
                // State and city come from selectedStateId and selectedcityId, not from the state
                // and city properties that Get_Student_detail fills. A record loaded that way
                // needs those ids set before it is passed here.
                insertCommand.Parameters.AddWithValue("@state", obj.selectedStateId);
                insertCommand.Parameters.AddWithValue("@city", obj.selectedcityId);
                insertCommand.Parameters.AddWithValue("@nationality", obj.nationality);
                insertCommand.Parameters.AddWithValue("@mother_tongue", obj.mother_tongue);
                insertCommand.Parameters.AddWithValue("@body_illness", obj.body_illness);
                insertCommand.Parameters.AddWithValue("@last_school_name", obj.last_school_name);


                insertCommand.Parameters.AddWithValue("@last_passing_year", obj.last_passing_year);

                insertCommand.Parameters.AddWithValue("@reason_of_leaving_school", obj.reason_of_leaving_school);
                insertCommand.Parameters.AddWithValue("@joining_reason", obj.joining_reason);
                this.con.Open();
                int rowsAffected = insertCommand.ExecuteNonQuery();
                this.con.Close();
                if (rowsAffected >= 1)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Updates the student master row from loose strings via sp_update_Student_master. dob,
        /// contact_no and last_passing_year are parsed inside the try, so bad text here is logged
        /// and returns false. In the add methods, the same kind of bad text throws to the caller
        /// instead.
        /// </summary>
        public bool UpdateStudent_info(string surname, string ref_id, string name, string fathername, string dob, string gender, string email, string contact_no, string student_photo, string standard_id, string class_id, string pre_standard, string pre_standard_perc, string last_marksheet, string leaving_certi, string religion, string caste, string address, string selectedStateId, string selectedcityId, string nationality, string mother_tongue, string body_illness, string last_school_name, string last_passing_year, string reason_of_leaving_school, string joining_reason, string resultfile, string lcfile, string student_file, string marksheet_file, string lc_file, string student_file_name, string result_file_name, string le_cert_file_name)
        {
            try
            {
                // Replaces the shared connection field with a new object from
                // ConnectionClass.Connection(). This call and all later calls on the instance use
                // the new connection rather than the one made at construction.
                this.con = ConnectionClass.Connection();
                DateTime dateOfBirth = Convert.ToDateTime(dob);
                // An empty contact_no is not mapped to 0 here, unlike the parent and guardian
                // methods. Convert.ToInt64("") throws FormatException, which the catch logs, and
                // the method returns false.
                long con_no = Convert.ToInt64(contact_no);
                // The same fixed inquiry status 2 that Updateinquiry sends.
                int status = 2;
                // Built with an object initializer instead of the (text, connection) constructor;
                // the resulting command is equivalent.
                SqlCommand command = new SqlCommand
                {
                    CommandType = CommandType.StoredProcedure,
                    Connection = this.con,
                    CommandText = "sp_update_Student_master"
                };
                command.Parameters.AddWithValue("@ref_id", ref_id);
                command.Parameters.AddWithValue("@surname", surname);
                command.Parameters.AddWithValue("@name", name);
                command.Parameters.AddWithValue("@fathername", fathername);
                command.Parameters.AddWithValue("@gender", gender);
                command.Parameters.AddWithValue("@dob", dateOfBirth);
                command.Parameters.AddWithValue("@contact_no", con_no);
                command.Parameters.AddWithValue("@email", email);
                command.Parameters.AddWithValue("@student_photo", student_file_name);
                command.Parameters.AddWithValue("@standard_id", standard_id);
                command.Parameters.AddWithValue("@class_id", class_id);
                command.Parameters.AddWithValue("@pre_standard", pre_standard);
                command.Parameters.AddWithValue("@pre_standard_perc", pre_standard_perc);
                command.Parameters.AddWithValue("@last_marksheet", result_file_name);
                command.Parameters.AddWithValue("@leaving_certi", le_cert_file_name);
                command.Parameters.AddWithValue("@inquiry_status", status);
                command.Parameters.AddWithValue("@religion", religion);
                command.Parameters.AddWithValue("@caste", caste);
                command.Parameters.AddWithValue("@address", address);
                command.Parameters.AddWithValue("@state", selectedStateId);
                command.Parameters.AddWithValue("@city", selectedcityId);
                command.Parameters.AddWithValue("@nationality", nationality);
                command.Parameters.AddWithValue("@mother_tongue", mother_tongue);
                command.Parameters.AddWithValue("@body_illness", body_illness);
                command.Parameters.AddWithValue("@last_school_name", last_school_name);
                // Parsed inline inside the try. A null string becomes DateTime.MinValue, which is
                // outside the SQL datetime range and fails at execution, logged as false.
                command.Parameters.AddWithValue("@last_passing_year", Convert.ToDateTime(last_passing_year));
                command.Parameters.AddWithValue("@reason_of_leaving_school", reason_of_leaving_school);
                command.Parameters.AddWithValue("@joining_reason", joining_reason);
                this.con.Open();
                int rowsAffected = command.ExecuteNonQuery();
                this.con.Close();
                if (rowsAffected >= 1)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                return false;
            }
        }

        public bool updateparentinfo(string ref_id, string name, string relation, string qualification, string profession, string con_no)
        {
            long contactNo = 0;
            if (con_no != "")
            {
                contactNo = Convert.ToInt64(con_no);
            }
            try
            {
                SqlCommand command = new SqlCommand("sp_update_parents_details", this.con)
                {
                    CommandType = CommandType.StoredProcedure
                };
                command.Parameters.AddWithValue("@ref_id", ref_id);
                command.Parameters.AddWithValue("@parent_name", name);
                command.Parameters.AddWithValue("@parent_relation", relation);
                command.Parameters.AddWithValue("@parent_qualification", qualification);
                command.Parameters.AddWithValue("@parent_profession", profession);
                command.Parameters.AddWithValue("@parent_contact_no", contactNo);
                this.con.Open();
                int rowsAffected = command.ExecuteNonQuery();
                this.con.Close();
                if (rowsAffected >= 1)
                {
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                // No log entry is written here, so a failed update leaves no trace beyond the
                // false result.
                return false;
            }
        }

        /// <summary>
        /// Guardian counterpart of updateparentinfo, calling sp_update_guardian_details with the
        /// same contact parsing and the same unlogged false on failure.
        /// </summary>
        public bool updateguardianinfo(string ref_id, string name, string relation, string qualification, string profession, string con_no)
        {
            long contactNo = 0;
            if (con_no != "")
            {
                contactNo = Convert.ToInt64(con_no);
            }
            try
            {
                SqlCommand command = new SqlCommand("sp_update_guardian_details", this.con)
                {
                    CommandType = CommandType.StoredProcedure
                };
                command.Parameters.AddWithValue("@ref_id", ref_id);
                command.Parameters.AddWithValue("@guardian_name", name);
                command.Parameters.AddWithValue("@guardian_relation", relation);
                command.Parameters.AddWithValue("@guardian_qualification", qualification);
                command.Parameters.AddWithValue("@guardian_profession", profession);
                command.Parameters.AddWithValue("@guardian_contact_no", contactNo);
                this.con.Open();
                int rowsAffected = command.ExecuteNonQuery();
                this.con.Close();
                if (rowsAffected >= 1)
                {
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Updates a sibling row through sp_update_sibling_info. Arguments run (ref_id, name,
        /// school, standard, relation), a different order from addsibling_details. Because every
        /// argument is a string, swapped arguments at a call site compile and are stored in the
        /// wrong columns without any error.
        /// </summary>
        public bool updatesiblinginfo(string ref_id, string name, string school, string standard, string relation)
        {
            try
            {
                SqlCommand command = new SqlCommand("sp_update_sibling_info", this.con)
                {
                    CommandType = CommandType.StoredProcedure
                };
                command.Parameters.AddWithValue("@ref_id", ref_id);
                command.Parameters.AddWithValue("@sibling_name", name);
                command.Parameters.AddWithValue("@sibling_school", school);
                command.Parameters.AddWithValue("@sibling_standard", standard);
                command.Parameters.AddWithValue("@sibling_relation", relation);
                this.con.Open();
                int rowsAffected = command.ExecuteNonQuery();
                this.con.Close();
                if (rowsAffected >= 1)
                {
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool updatemedicalinfo(string medical_id, string ref_id, string gr_no, string height, string weight, string blood_group, string body_weakness, string weakness_description, string remark, string report_date)
        {
            // As in addmedical_details, gr_no and report_date are parsed before the try, so
            // unparsable text throws to the caller. Null gives 0 and DateTime.MinValue.
            int grNo = Convert.ToInt32(gr_no);
            DateTime reportDate = Convert.ToDateTime(report_date);
            try
            {
                SqlCommand command = new SqlCommand("sp_update_medical_detail", this.con)
                {
                    CommandType = CommandType.StoredProcedure
                };
                command.Parameters.AddWithValue("@medical_id", medical_id);
                command.Parameters.AddWithValue("@gr_no", grNo);
                command.Parameters.AddWithValue("@height", height);
                command.Parameters.AddWithValue("@weight", weight);
                command.Parameters.AddWithValue("@blood_group", blood_group);
                command.Parameters.AddWithValue("@body_weakness", body_weakness);
                command.Parameters.AddWithValue("@weakness_description", weakness_description);
                command.Parameters.AddWithValue("@Remark", remark);
                command.Parameters.AddWithValue("@Report_date", reportDate);
                this.con.Open();
                int rowsAffected = command.ExecuteNonQuery();
                this.con.Close();
                if (rowsAffected >= 1)
                {
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
