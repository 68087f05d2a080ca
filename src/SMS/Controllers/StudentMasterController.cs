/*
 * Serves the student master screens: searching students, viewing and editing a student with their
 * parent, guardian, sibling and medical entries, uploading photo, marksheet and
 * leaving-certificate files, and building ID cards. Each action creates fresh model objects, calls
 * one model method and returns a view or a JSON message. Exceptions are logged through
 * LOGCLASS.WriteLog and turned into an error string or a redirect to PageNotFound. Session carries
 * state between calls: Searchresult stores the filters that IdCarddetails reuses, and the ID-card
 * colour, template, header and path keys are reset by some actions and set by others.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Mvc;
using SMS.BO;
using SMS.Model;

namespace SMS.Controllers
{
    public class StudentMasterController : Controller
    {
        /// <summary>
        /// App-relative folders resolved with Server.MapPath; each ends in a slash so a generated
        /// file name can be appended directly.
        /// </summary>
        private const string StudentImagePath = "~/Images/UploadImages/student_photo/";
        private const string ResultImagePath = "~/Images/UploadImages/ResultDocument/";
        private const string LCIMAGEPATH = "~/Images/UploadImages/LeavingCertificate/";
        private const string IDBannerImagepath = "~/Images/UploadImages/IDImageBanner/";



        /// <summary>
        /// Fills a StudentMasterBO with the standard list for the search page's dropdown and
        /// renders it.
        /// </summary>
        public ActionResult Index()
        {
            ClassModel objClass = new ClassModel();
            StandardModel objstandard = new StandardModel();
            StudentMasterBO objstudent = new StudentMasterBO();
            // Clearing ModelState makes the view render from the new BO values instead of any
            // posted values still held for this request.
            ModelState.Clear();
            objstudent.standard_name = objstandard.GetAllStandard();

            return View(objstudent);
        }

        public ActionResult SelectIdCardTemplate()
        {
            // Resets the four ID-card colour keys to the same defaults IDHeaderFile uses and
            // blanks the template; setidcardparameters later overwrites the colour keys with the
            // user's picks.
            Session["id_bg"] = "#faffc1";
            Session["id_border"] = "black";
            Session["id_caption"] = "black";
            Session["id_val"] = "black";
            Session["IDtemplate"] = "";
            
            return View();
        }


        public ActionResult GetIdCard()
        {
            return View();
        }

        /// <summary>
        /// Stores the chosen template id in Session and echoes it back; AllowGet lets a GET request
        /// receive the JSON.
        /// </summary>
        public JsonResult setidcardtemplate(string template)
        {
            Session["selected_template_id"] = template;
            return Json(template, JsonRequestBehavior.AllowGet);
        }
        [HttpGet]
        public JsonResult setidcardparameters(string id_bg,string id_border,string id_caption,string id_val)
        {
            // Values are stored exactly as sent, with no checking, and the action always answers
            // "success".
            Session["id_bg"] = id_bg;
            Session["id_border"] = id_border;
            Session["id_caption"] = id_caption;
            Session["id_val"] = id_val;
            string msg="success";
            return Json(msg, JsonRequestBehavior.AllowGet);
        }



        /// <summary>
        /// Repeats the last search for ID cards using filters Searchresult saved in Session, so
        /// Searchresult must run first in the same session; otherwise a key is null, ToString
        /// throws, and the catch returns "errPageNotFound".
        /// </summary>
        public JsonResult IdCarddetails()
        {
            SMS.Model.StudentMasterModel objid = new SMS.Model.StudentMasterModel();
            ModelState.Clear();
            try
            {
                string search = Session["searchkeyword"].ToString();
                string std = (Session["standard"].ToString());
                string clas = (Session["class"].ToString());
                string year = (Session["year"].ToString());
                if (Session["selected_template_id"] != null)
                {
                    string template_id = Session["selected_template_id"].ToString();
                }

                return Json(objid.GetSearchIDResult(search, std, clas, year), JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                return Json("errPageNotFound", JsonRequestBehavior.AllowGet);
            }
        }
        [HttpGet]
        public ActionResult GetSearchResult()
        {
            // Empty strings rather than null are stored, so later ToString calls on these keys
            // succeed; this clears the previous card's header, template, save path and selected
            // student.
            Session["IdHeaderImage"] = "";
            Session["IdFieldAddress"] = "";
            Session["selected_template_id"] = "";
            Session["IDImagePath"] = "";
            Session["ref_id"] = "";

            return View();
        }
        /// <summary>
        /// Saves the filters to Session, then returns the search result as JSON. Without
        /// JsonRequestBehavior.AllowGet, MVC refuses to return this JSON to a GET request, so
        /// clients must POST.
        /// </summary>
        public JsonResult Searchresult(string searchkeyword, string standard_id, string class_id, string passing_year)
        {
            SMS.Model.StudentMasterModel objstudent = new SMS.Model.StudentMasterModel();
            ModelState.Clear();

            try
            {
                // The filters are stored before the query runs, so they stay in Session even when
                // GetSearchResult throws.
                Session["searchkeyword"] = searchkeyword;
                Session["standard"] = standard_id;
                Session["class"] = class_id;
                Session["year"] = passing_year;
                return Json(objstudent.GetSearchResult(searchkeyword, standard_id, class_id, passing_year));
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                return Json("errPageNotFound");
            }
        }

        /// <summary>
        /// addparentdetail and editparentdetail have identical bodies: both return
        /// Get_parents_detail for ref_id as JSON, or "errPageNotFound" on failure.
        /// </summary>
        public JsonResult addparentdetail(string ref_id)
        {
            SMS.Model.StudentMasterModel objstudent = new SMS.Model.StudentMasterModel();
            ModelState.Clear();
            try
            {
                return Json(objstudent.Get_parents_detail(ref_id));
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                return Json("errPageNotFound");
            }
        }

        public JsonResult editparentdetail(string ref_id)
        {
            SMS.Model.StudentMasterModel objstudent = new SMS.Model.StudentMasterModel();
            ModelState.Clear();
            try
            {
                return Json(objstudent.Get_parents_detail(ref_id));
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                return Json("errPageNotFound");
            }
        }

        /// <summary>
        /// The add actions share one pattern: the anti-forgery token is required, one model call
        /// saves the row, and the only result is a success or failure text, since any exception is
        /// logged and replaced by the failure message.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public JsonResult add_parent_detail(string ref_id, string name, string relation, string qualification, string profession, string con_no)
        {

            string msg = "";
            try
            {
                SMS.Model.StudentMasterModel objstudent = new SMS.Model.StudentMasterModel();
                objstudent.addparents_details(ref_id, name, relation, qualification, profession, con_no);
                msg = "Parent Detail saved Successfully!!";
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                msg = "Unfortunately Parent Details Couldnt be Saved. Please try again";
            }
            return Json(msg, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public JsonResult add_guardian_detail(string ref_id, string name, string relation, string qualification, string profession, string con_no)
        {
            string msg = "";
            try
            {
                SMS.Model.StudentMasterModel objstudent = new SMS.Model.StudentMasterModel();
                objstudent.addguardian_details(ref_id, name, relation, qualification, profession, con_no);
                msg = "Guardian Detail saved Successfully!!";
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                msg = "Unfortunately Guardian Details Couldnt be Saved. Please try again";
            }
            return Json(msg, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public JsonResult add_sibling_detail(string ref_id, string name, string relation, string school, string standard)
        {
            string msg = "";
            try
            {
                SMS.Model.StudentMasterModel objstudent = new SMS.Model.StudentMasterModel();
                objstudent.addsibling_details(ref_id, name, relation, school, standard);
                msg = "Sibling Detail saved Successfully!!";
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                msg = "Unfortunately Sibling Details Couldnt be Saved. Please try again";
            }
            return Json(msg, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public JsonResult add_medical_detail(string ref_id, string gr_no, string height, string weight, string blood_group, string body_weakness, string weakness_description, string remark, string report_date)
        {
            string msg = "";
            try
            {
                SMS.Model.StudentMasterModel objstudent = new SMS.Model.StudentMasterModel();
                objstudent.addmedical_details(ref_id, gr_no, height, weight, blood_group, body_weakness, weakness_description, remark, report_date);
                msg = "Medical Detail saved Successfully!!";
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                msg = "Unfortunately Medical Details Couldnt be Saved. Please try again";
            }
            return Json(msg, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Builds the full student view: lookup lists for standards, classes, states and cities,
        /// plus student, parent, guardian, sibling and medical details for one ref_id. A failure in
        /// any of these calls sends the user to the errPageNotFound action of PageNotFound.
        /// </summary>
        public ActionResult GetStudentInfo(string ref_id)
        {
            // Only null triggers the default id; an empty string is passed through as is.
            if (ref_id == null)
            {
                ref_id = "STUDENT1"; // DEFAULT STUDENT INFO TO VIEW
            }
            SMS.Model.StudentMasterModel objstudent = new SMS.Model.StudentMasterModel();
            SMS.BO.StudentInfoBO info = new SMS.BO.StudentInfoBO();
            SMS.Model.StandardModel objstandard = new StandardModel();
            SMS.Model.ClassModel objclass = new ClassModel();
            SMS.Model.StateModel objstate = new StateModel();
            try
            {
                ModelState.Clear();
                info.standardname = objstandard.GetAllStandard();
                info.classname = objclass.GetAllClass();
                info.Statename = objstate.GetAllState();
                info.cityname = objstate.GetAllCity();
                info.Student_detail = objstudent.Get_Student_detail(ref_id);
                info.parents_info = objstudent.Get_parents_detail(ref_id);
                info.guardians_info = objstudent.Get_Guardian_detail(ref_id);
                info.siblings_info = objstudent.Get_Sibling_detail(ref_id);
                info.medical_info = objstudent.Get_Medical_detail(ref_id);

                return View(info);
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                return RedirectToAction("errPageNotFound", "PageNotFound");
            }
        }

        [HttpGet]
        public ActionResult EditStudentDetails(string ref_id)
        {
            try
            {
                Session["ref_id"] = ref_id;
                ClassModel objClass = new ClassModel();
                AdmissionInquiryModel objenquiry = new AdmissionInquiryModel();
                StandardModel objstandard = new StandardModel();
                StateModel objstate = new StateModel();
                AdmissionInquiryBO objBO = new AdmissionInquiryBO();
                objBO = objenquiry.GetSingleinquiry(ref_id);
                objBO.standardname = objstandard.GetAllStandard();
                objBO.Statename = objstate.GetAllState();
                return View(objBO);
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                return RedirectToAction("errPageNotFound", "PageNotFound");
            }
        }

        [HttpPost]
        public JsonResult sub_student_image(string stu_imageData, string surname, string name)
        {
            string imageName = "";

            try
            {
                // Path.GetFileName keeps only the text after the last slash or backslash. For
                // username "u1", surname "a/b" and name "c", "_u1_a/b_cSMS.png" becomes
                // "b_cSMS.png". A missing username makes ToString throw, and the method returns
                // "".
                imageName = Path.GetFileName("_" + Session["username"].ToString() + "_" + surname + "_" + name + "SMS.png");
                // FileMode.Create replaces any file of the same name, so a second upload for the
                // same user, surname and name overwrites the first. The file is created before
                // decoding, so bad base64 leaves an empty file while the name is still returned.
                using (FileStream fs = new FileStream(Server.MapPath(StudentImagePath + imageName), FileMode.Create))
                {
                    using (BinaryWriter bw = new BinaryWriter(fs))
                    {
                        byte[] data = Convert.FromBase64String(stu_imageData);
                        bw.Write(data);
                        bw.Close();
                        ViewBag.studentimgmsg = "student Image saved Successfully";

                    }
                    fs.Close();

                }
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
            }

            return Json(imageName);
        }

        [HttpPost]
        public JsonResult sub_result_image(string imageData, string surname, string name)
        {
            string imageName = "";

            try
            {
                imageName = Path.GetFileName("_" + Session["username"].ToString() + "_" + surname + "_" + name + "_resultSMS.png");
                using (FileStream fs = new FileStream(Server.MapPath(ResultImagePath + imageName), FileMode.Create))
                {
                    using (BinaryWriter bw = new BinaryWriter(fs))
                    {
                        byte[] data = Convert.FromBase64String(imageData);
                        bw.Write(data);
                        bw.Close();
                        ViewBag.resultimgmsg = "Marksheet Image saved Successfully";

                    }
                    fs.Close();

                }
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
            }

            return Json(imageName);
        }

        [HttpPost]
        public JsonResult sub_lc_image(string lc_imageData, string surname, string name)
        {
            string imageName = "";

            try
            {
                imageName = Path.GetFileName("_" + Session["username"].ToString() + "_" + surname + "_" + name + "_LCSMS.png");
                using (FileStream fs = new FileStream(Server.MapPath(LCIMAGEPATH + imageName), FileMode.Create))
                {
                    using (BinaryWriter bw = new BinaryWriter(fs))
                    {
                        byte[] data = Convert.FromBase64String(lc_imageData);
                        bw.Write(data);
                        bw.Close();
                        ViewBag.lcimgmsg = "Leaving Certificate Image saved Successfully";

                    }
                    fs.Close();

                }
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
            }

            return Json(imageName);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public JsonResult EditStudentDetailss(string surname, string ref_id, string name, string fathername, string dob, string gender, string email, string contact_no, string student_photo,
                                                string standard_id, string class_id, string pre_standard, string pre_standard_perc, string last_marksheet, string leaving_certi, string religion, string caste,
                                                string address, string selectedStateId, string selectedcityId, string nationality, string mother_tongue, string body_illness, string last_school_name,
                                                string last_passing_year, string reason_of_leaving_school, string joining_reason, string file, string resultfile, string lcfile, string student_file, string marksheet_file,
                                                string lc_file)
        {

            SMS.Model.StudentMasterModel objstudent = new SMS.Model.StudentMasterModel();
            SMS.Model.StandardModel objstandard = new StandardModel();
            SMS.Model.StateModel objstate = new StateModel();
            SMS.BO.StudentInfoBO info = new SMS.BO.StudentInfoBO();

            string fileresult = "";
            string filelc = "";
            string filestudent = "";
            ModelState.Clear();
            // The check is an exact, case-sensitive match. With student_file "FILE" and
            // student_photo "x.png" the result is "x.png"; with student_file "y.png" it is
            // "y.png". fileresult holds the photo choice and filestudent the marksheet choice.
            if (student_file == "FILE")
            {
                fileresult = student_photo;

            }
            else
            {
                fileresult = student_file;
            }
            if (marksheet_file == "FILE")
            {
                filestudent = last_marksheet;

            }
            else
            {
                filestudent = marksheet_file;
            }
            if (lc_file == "FILE")
            {
                filelc = leaving_certi;
            }
            else
            {
                filelc = lc_file;
            }
            try
            {
                // A null ref_id skips the update but still returns the same success text.
                if (ref_id != null)
                {
                    // Every argument is a string, so the order must match UpdateStudent_info's
                    // parameter list exactly; a swapped pair still compiles.
                    objstudent.UpdateStudent_info(surname, ref_id, name, fathername, dob, gender, email, contact_no, student_photo, standard_id, class_id,
                                             pre_standard, pre_standard_perc, last_marksheet, leaving_certi, religion, caste, address,
                                             selectedStateId, selectedcityId, nationality, mother_tongue, body_illness, last_school_name, last_passing_year,
                                             reason_of_leaving_school, joining_reason, resultfile, lcfile, student_file, marksheet_file, lc_file, fileresult, filestudent, filelc);

                    string msg = "Student detail Updated Successfully!!";
                    return Json(msg, JsonRequestBehavior.AllowGet);
                }
                string msg1 = "Student detail Updated Successfully!!";
                return Json(msg1, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                string msg2 = "Please try Again,Student detail is not updated!!";
                return Json(msg2, JsonRequestBehavior.AllowGet);
            }
        }


        [HttpPost]
        [ValidateAntiForgeryToken]
        public JsonResult editparentdetails(string ref_id, string name, string relation, string qualification, string profession, string con_no)
        {
            string msg = "";
            try
            {
                SMS.Model.StudentMasterModel objstudent = new SMS.Model.StudentMasterModel();
                objstudent.updateparentinfo(ref_id, name, relation, qualification, profession, con_no);
                msg = " Details updated Successfully!!";
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                msg = " Unfortunately, Details are not updated";

            }
            return Json(msg, JsonRequestBehavior.AllowGet);

        }
        [HttpPost]
        [ValidateAntiForgeryToken]
        public JsonResult updateguardianinfo(string ref_id, string name, string relation, string qualification, string profession, string con_no)
        {
            string msg = "";
            try
            {
                SMS.Model.StudentMasterModel objstudent = new SMS.Model.StudentMasterModel();
                objstudent.updateguardianinfo(ref_id, name, relation, qualification, profession, con_no);
                msg = " Details updated Successfully!!";
            }
            catch (Exception ex)
            {
                msg = " Unfortunately, Details are not updated";
                LOGCLASS.WriteLog(ex.Message);

            }
            return Json(msg, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public JsonResult updatesiblinginfo(string ref_id, string name, string school, string standard, string relation)
        {
            string msg = "";
            try
            {
                SMS.Model.StudentMasterModel objstudent = new SMS.Model.StudentMasterModel();
                objstudent.updatesiblinginfo(ref_id, name, school, standard, relation);
                msg = "Sibling Details updated Successfully!!";
            }
            catch (Exception ex)
            {
                msg = " Unfortunately,Sibling Details are not updated";
                LOGCLASS.WriteLog(ex.Message);

            }
            return Json(msg, JsonRequestBehavior.AllowGet);

        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public JsonResult editmedicalInfo(string medical_id, string ref_id, string gr_no, string height, string weight, string blood_group, string body_weakness, string weakness_description, string remark, string report_date)
        {
            string msg = "";
            try
            {
                SMS.Model.StudentMasterModel objstudent = new SMS.Model.StudentMasterModel();
                objstudent.updatemedicalinfo(medical_id, ref_id, gr_no, height, weight, blood_group, body_weakness, weakness_description, remark, report_date);
                msg = "Medical Details updated Successfully!!";
            }
            catch (Exception ex)
            {
                msg = "Medical Unfortunately, Details are not updated";
                LOGCLASS.WriteLog(ex.Message);

            }
            return Json(msg, JsonRequestBehavior.AllowGet);

        }

        [HttpPost]
        public ActionResult EditStudentDetails(StudentInfoBO obj, HttpPostedFileBase file, HttpPostedFileBase resultfile, HttpPostedFileBase lcfile, string marksheet_file, string student_file, string lc_file, string ref_id, FormCollection fc)
        {
            try
            {
                SMS.Model.StudentMasterModel objstudent = new SMS.Model.StudentMasterModel();
                SMS.Model.StandardModel objstandard = new StandardModel();
                SMS.Model.StateModel objstate = new StateModel();
                SMS.BO.StudentInfoBO info = new SMS.BO.StudentInfoBO();

                string path = "";
                string pathr = "";
                string pathlc = "";
                string filelc = "";
                string filestudent = "";
                string filestudentimage = "";
                ModelState.Clear();
                if (student_file == "FILE")
                {
                    if (file != null)
                    {

                        // Element 0 of UploadedName's array gets "_" + username + "_SMS."
                        // appended, then element 1 follows. With elements "photo" and "jpg" and
                        // user "u1", the stored name is "photo_u1_SMS.jpg".
                        var fillname1 = AdmissionInquiryController.UploadedName(file);
                        fillname1[0] = fillname1[0] + "_" + Session["username"].ToString() + "_SMS.";
                        string FilenameS = fillname1[0] + fillname1[1];
                        path = Server.MapPath(StudentImagePath + FilenameS);
                        file.SaveAs(path);

                        filestudentimage = FilenameS;
                    }
                    else
                    {
                        filestudentimage = obj.student_photo;
                    }
                }
                else
                {
                    filestudentimage = student_file;
                }
                if (marksheet_file == "FILE")
                {
                    if (resultfile != null)
                    {
                        var fillnamer1 = AdmissionInquiryController.UploadedName(resultfile);
                        fillnamer1[0] = fillnamer1[0] + "_" + Session["username"].ToString() + "_SMS.";
                        string filenameR = fillnamer1[0] + fillnamer1[1];
                        pathr = Server.MapPath(ResultImagePath + filenameR);
                        resultfile.SaveAs(pathr);
                        filestudent = filenameR;

                    }
                    else
                    {
                        filestudent = obj.last_marksheet;
                    }
                }
                else
                {
                    filestudent = marksheet_file;
                }
                if (lc_file == "FILE")
                {
                    if (lcfile != null)
                    {
                        var fillnamer1 = AdmissionInquiryController.UploadedName(lcfile);
                        // The leaving-certificate suffix has no underscore before "LC". Elements
                        // "lc" and "pdf" with user "u1" give "lc_u1LC_SMS.pdf".
                        fillnamer1[0] = fillnamer1[0] + "_" + Session["username"].ToString() + "LC_SMS.";
                        string filenameR = fillnamer1[0] + fillnamer1[1];
                        pathlc = Server.MapPath(LCIMAGEPATH + filenameR);
                        lcfile.SaveAs(pathlc);
                        filelc = filenameR;

                    }
                    else
                    {
                        filelc = obj.leaving_certi;

                    }
                }
                else
                {
                    filelc = lc_file;

                }
                // Receives the resolved names, so fields the user did not change keep their
                // earlier file names.
                objstudent.Updateinquiry(obj, filestudentimage, filestudent, filelc);
                info.standardname = objstandard.GetAllStandard();
                info.Statename = objstate.GetAllState();

                // Renders the GetSearchResult view by name instead of redirecting, so the GET
                // GetSearchResult action and its Session resets do not run.
                return View("GetSearchResult");
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                return RedirectToAction("errPageNotFound", "PageNotFound");
            }
        }


        [HttpPost]
        public JsonResult sub_student_file(HttpPostedFileBase file)
        {
            string path = "";
            string FilenameS = "";
            string imageName = "";
            try
            {
                if (file != null)
                {

                    var fillname1 = AdmissionInquiryController.UploadedName(file);
                    fillname1[0] = fillname1[0] + "_" + Session["username"].ToString() + "_SMS.";
                    FilenameS = fillname1[0] + fillname1[1];
                    path = Server.MapPath(StudentImagePath + FilenameS);
                    file.SaveAs(path);

                    imageName = FilenameS;
                }
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
            }
            return Json(imageName);
        }

        [HttpGet]
        public ActionResult IDHeaderFile()
        {
            Session["IdHeaderImage"] = "";
            Session["IdFieldAddress"] = "";
            Session["selected_template_id"] = "";

            Session["id_bg"] = "#faffc1";
            Session["id_border"] = "black";
            Session["id_caption"] = "black";
            Session["id_val"] = "black";

            return View();
        }
        [HttpPost]
        public JsonResult IDHeaderFile(HttpPostedFileBase file, string address)
        {
            string path = "";
            string FilenameS = "";
            string imageName = "";
            string complete = "";
            try
            {
                if (file != null)
                {

                    var fillname1 = AdmissionInquiryController.UploadedName(file);
                    // No username is added, so every user uploading a file with the same base name
                    // writes to the same banner file.
                    fillname1[0] = fillname1[0] + "tmp_header_SMS.";
                    FilenameS = fillname1[0] + fillname1[1];
                    path = Server.MapPath(IDBannerImagepath + FilenameS);
                    file.SaveAs(path);
                    imageName = FilenameS;
                    complete = imageName + "__" + address;

                    // The Session keys are set only after SaveAs succeeds, so a failed upload
                    // leaves the earlier values.
                    Session["IdHeaderImage"] = imageName;
                    Session["IdFieldAddress"] = address;
                }
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
            }
            return Json(complete);
        }


        [HttpPost]
        public JsonResult sub_result_file(HttpPostedFileBase resultfile)
        {
            string path = "";
            string FilenameS = "";
            string imageName = "";
            try
            {
                if (resultfile != null)
                {

                    var fillname1 = AdmissionInquiryController.UploadedName(resultfile);
                    fillname1[0] = fillname1[0] + "_" + Session["username"].ToString() + "_SMS.";
                    FilenameS = fillname1[0] + fillname1[1];
                    path = Server.MapPath(ResultImagePath + FilenameS);
                    resultfile.SaveAs(path);
                    imageName = FilenameS;
                }
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
            }
            return Json(imageName);
        }

        [HttpPost]
        public JsonResult sub_lc_file(HttpPostedFileBase lcfile)
        {
            string path = "";
            string FilenameS = "";
            string imageName = "";
            try
            {
                if (lcfile != null)
                {

                    var fillname1 = AdmissionInquiryController.UploadedName(lcfile);
                    fillname1[0] = fillname1[0] + "_" + Session["username"].ToString() + "LC_SMS.";
                    FilenameS = fillname1[0] + fillname1[1];
                    path = Server.MapPath(LCIMAGEPATH + FilenameS);
                    lcfile.SaveAs(path);

                    imageName = FilenameS;
                }
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
            }
            return Json(imageName);
        }

        [HttpPost]
        public JsonResult SAVEIDCARD(string ImageDataa, string firstname, string Middlename, string standard, string classname, string gr_no)
        {
            string imageName = "";

            string path = "";

            try
            {
                string cards = Server.MapPath("~/Images/UploadImages/IdCards/");
                // GetFullPath resolves ".." segments before the prefix test, so standard ".." and
                // classname ".." resolve above the IdCards folder. The ArgumentException is caught
                // below, and the method returns "".
                if (!Path.GetFullPath(Path.Combine(cards, standard + "/" + classname + "/" + gr_no)).StartsWith(cards))
                    throw new ArgumentException("Not a card of the ID card folder: " + standard + "/" + classname + "/" + gr_no);
                // If the standard folder is missing, both levels are created. If only the class
                // folder is missing, that one is created. All three branches store the same
                // virtual path in Session.
                if (!System.IO.Directory.Exists(Server.MapPath("~/Images/UploadImages/IdCards/" + standard)))
                {
                 
                    System.IO.Directory.CreateDirectory(Server.MapPath("~/Images/UploadImages/IdCards/" + standard));
                    System.IO.Directory.CreateDirectory(Server.MapPath("~/Images/UploadImages/IdCards/" + standard + "/" + classname));

                    Session["IDImagePath"] = "~/Images/UploadImages/IdCards/" + standard + "/" + classname + "/";
                }
                else if(!System.IO.Directory.Exists(Server.MapPath("~/Images/UploadImages/IdCards/" + standard + "/" + classname)))
                {
                    System.IO.Directory.CreateDirectory(Server.MapPath("~/Images/UploadImages/IdCards/" + standard+"/"+ classname));

                    Session["IDImagePath"] = "~/Images/UploadImages/IdCards/" + standard + "/" + classname + "/";
                }
                else
                {
                    Session["IDImagePath"] = "~/Images/UploadImages/IdCards/" + standard + "/" + classname + "/";
                }

                // The path is read back from Session, so one of the branches above must set it
                // first.
                path = Session["IDImagePath"].ToString();
              
                imageName = gr_no + "_IdCard.png";
                // FileMode.Create overwrites an existing card for the same gr_no in the same class
                // folder.
                using (FileStream fs = new FileStream(Server.MapPath(path + imageName), FileMode.Create))
                {
                    using (BinaryWriter bw = new BinaryWriter(fs))
                    {
                        byte[] data = Convert.FromBase64String(ImageDataa);
                        bw.Write(data);
                        bw.Close();
                        ViewBag.resultimgmsg = "Image saved Successfully";

                    }
                    fs.Close();

                }
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
            }
            // Cleared on both success and failure, so the next call always sets its own path.
            Session["IDImagePath"] = "";
            // Returns "" if the failure came before the name was set, such as the folder check;
            // otherwise it returns the name even when writing failed.
            return Json(imageName);
        }
    }
}
