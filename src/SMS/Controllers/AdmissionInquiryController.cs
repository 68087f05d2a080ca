/*
 * Runs the admission inquiry screens of a school site: it lists inquiries and admissions, shows
 * and saves the inquiry and new-admission forms, edits an inquiry, records a student's identity
 * details and cancels an inquiry. The data work goes to AdmissionInquiryModel, and the drop-down
 * lists come from StandardModel and StateModel. Each of the three form images (student photo,
 * marksheet, leaving certificate) arrives in one of two ways. It is either a multipart file,
 * flagged by the text FILE in its companion string field, or a name already on disk, such as one
 * returned by the sub_*_image actions that write base64 data into the same folders. The edit flow
 * carries ref_id in session from its GET to its POST, and most actions log the exception message
 * and redirect to the error page on any failure.
 */
using SMS.BO;
using SMS.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.Mvc;

namespace SMS.Controllers
{
    public class AdmissionInquiryController : Controller
    {
        /// <summary>
        /// App-relative folders that Server.MapPath turns into disk paths; each image kind has its
        /// own folder, so the same file name can exist in all three without clashing.
        /// </summary>
        private const string StudentImagePath = "~/Images/UploadImages/student_photo/";
        private const string ResultImagePath = "~/Images/UploadImages/ResultDocument/";
        private const string LCIMAGEPATH = "~/Images/UploadImages/LeavingCertificate/";
        /// <summary>
        /// Matched against the lowercased extension, so entries must stay lowercase; a name with no
        /// extension yields an empty string and is rejected.
        /// </summary>
        private static readonly string[] ImageTypes = { "png", "jpg", "jpeg", "gif", "bmp" };

        // The uploaded file's name and extension, without the folders the client sent with it;
        // only an image is taken into the upload folders, which the site serves.
        internal static string[] UploadedName(HttpPostedFileBase file)
        {
            // For a client name C:\pics\Boy.JPG the extension is JPG, its lowercase form jpg is in
            // the list, and the result is {Boy, JPG}; a null file throws here, and each caller's
            // catch turns that into the error page.
            string extension = Path.GetExtension(file.FileName).TrimStart('.');
            if (Array.IndexOf(ImageTypes, extension.ToLower()) < 0)
                throw new InvalidDataException("Not an image: " + file.FileName);
            // Callers append text ending in a dot to element 0 and then add element 1, so element
            // 0 is returned without the dot.
            return new[] { Path.GetFileNameWithoutExtension(file.FileName), extension };
        }
        
        public ActionResult Index()
        {
            return View();
        }


        public ActionResult GetAllinquiryDetails()
        {
            try
            {
                AdmissionInquiryModel aim = new AdmissionInquiryModel();
                // Clearing ModelState makes the view's HTML helpers render the values of the model
                // passed in rather than any values held over from the request.
                ModelState.Clear();
                return View(aim.GetAllinquiry());
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                return RedirectToAction("errPageNotFound", "PageNotFound");
            }
        }


        public ActionResult GetAdmissionList()
        {
            try
            {
                AdmissionInquiryModel aim = new AdmissionInquiryModel();
                ModelState.Clear();
                return View(aim.GetAdmissionList());
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                return RedirectToAction("errPageNotFound", "PageNotFound");
            }
        }
        /// <summary>
        /// Json is called without JsonRequestBehavior.AllowGet, so MVC serves this result only to
        /// non-GET requests; with no try/catch here, any failure in GetYear reaches the framework.
        /// </summary>
        public JsonResult YearList()
        {
            AdmissionInquiryModel std = new AdmissionInquiryModel();
            ModelState.Clear();
            return Json(std.GetYear());
        }


        public ActionResult AddAdmissionInquiry()
        {
            try
            {
                AdmissionInquiryModel sim = new AdmissionInquiryModel();
                ClassModel tcm = new ClassModel();
                StandardModel obj = new StandardModel();
                StateModel sm = new StateModel();
                AdmissionInquiryBO aib = new AdmissionInquiryBO();
                ModelState.Clear();
                // Only the two drop-down lists are filled, so the form starts blank; the POST
                // action rebuilds the same shape after saving.
                aib.standardname = obj.GetAllStandard();
                aib.Statename = sm.GetAllState();
                
                return View(aib);
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                return RedirectToAction("errPageNotFound", "PageNotFound");
            }
        }
        [HttpPost]
        public JsonResult sub_student_image(string stu_imageData ,string surname, string name)
        {

            // Stays empty if the session has no username, because ToString on the null session
            // value throws before the name is assigned.
            string imageName = "";
            try
            {
                // With username admin, surname Shah and name Riya the name is
                // _admin_Shah_RiyaSMS.png; GetFileName keeps only the part after the last slash,
                // so a slash in surname or name drops the text before it.
                imageName = Path.GetFileName("_" + Session["username"].ToString() + "_"+surname +"_"+ name + "SMS.png");


                // FileMode.Create replaces any file of the same name, so a later upload for the
                // same user and student names overwrites the earlier one.
                using (FileStream fs = new FileStream(Server.MapPath(StudentImagePath + imageName), FileMode.Create))
                {
                    using (BinaryWriter bw = new BinaryWriter(fs))
                    {
                        // Decoding runs after the file is already opened, so a string that is not
                        // valid base64 throws a FormatException and leaves an empty file under the
                        // name, which is still returned below.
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
            // The client receives the name it should send back later as student_file; an empty
            // string means the name could not be built.
            return Json(imageName);
        }


        [HttpPost]
        public JsonResult sub_result_image(string imageData,string surname, string name)
        {

            string imageName = "";
            try
            {
                // The same scheme as the student photo but with the _resultSMS.png suffix, e.g.
                // _admin_Shah_Riya_resultSMS.png in the result folder.
                imageName = Path.GetFileName("_" + Session["username"].ToString() + "_"+surname +"_"+ name + "_resultSMS.png");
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
                // Suffix _LCSMS.png in the leaving-certificate folder, e.g.
                // _admin_Shah_Riya_LCSMS.png.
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



        /// <summary>
        /// Resolves a stored name for each of the three images, marks the inquiry status as 1,
        /// saves through the model and then shows a fresh blank form.
        /// </summary>
        [HttpPost]
        public ActionResult AddAdmissionInquiry(AdmissionInquiryBO aib, HttpPostedFileBase file, HttpPostedFileBase resultfile, HttpPostedFileBase lcfile ,string marksheet_file,
            string student_file,string lc_file)
        {
            AdmissionInquiryModel aim = new AdmissionInquiryModel();
            ClassModel cm = new ClassModel();
            StandardModel obj = new StandardModel();
            StateModel sm = new StateModel();
            AdmissionInquiryBO sib = new AdmissionInquiryBO();
            string filename = "";
            string resultfilename = "";
            string lc_filename = "";
            string studentphotofilename = "";
            string resulphotofilename = "";
            string lc_photofilename = "";

            try
            {
                ModelState.Clear();
                
                // Only the exact text FILE takes the multipart file; any other value, including
                // null, is stored unchanged as the image name, and FILE with no file attached
                // throws inside UploadedName.
                if (student_file == "FILE")
                {
                    string[] arr1 = UploadedName(file);
                    // Upload Boy.JPG by user admin becomes Boy_admin_SMS.JPG; the original
                    // extension and its case are kept.
                    arr1[0] = arr1[0] + "_" + Session["username"].ToString() + "_SMS.";
                    string fn = arr1[0] + arr1[1];
                     filename = Server.MapPath(StudentImagePath + fn);
                    file.SaveAs(filename);
                    studentphotofilename = fn;
                }
                else
                {
                    studentphotofilename = student_file;
                }


                // Files are saved in the order photo, marksheet, leaving certificate, so a
                // rejected later file sends the user to the error page after the earlier files are
                // already on disk.
                if (marksheet_file == "FILE")
                {
                    string[] arr2 = UploadedName(resultfile);
                    arr2[0] = arr2[0] + "_" + Session["username"].ToString() + "_SMS.";
                    string fns = arr2[0] + arr2[1];
                     resultfilename = Server.MapPath(ResultImagePath + fns);
                    resultfile.SaveAs(resultfilename);
                    resulphotofilename = fns;
                }
                else
                {
                    resulphotofilename = marksheet_file;
                }


                if (lc_file == "FILE")
                {
                    string[] arr2 = UploadedName(lcfile);
                    // Unlike the other two there is no underscore before LC, so Boy.JPG by admin
                    // becomes Boy_adminLC_SMS.JPG.
                    arr2[0] = arr2[0] + "_" + Session["username"].ToString() + "LC_SMS.";
                    string fns = arr2[0] + arr2[1];
                     lc_filename = Server.MapPath(LCIMAGEPATH + fns);
                    lcfile.SaveAs(lc_filename);
                    lc_photofilename = fns;
                }
                else
                {
                    lc_photofilename = lc_file;
                }
                // Set on the bound object before saving, so whatever status the form posted is
                // replaced by 1.
                aib.inquiry_status = 1;
                
                // A false result only leaves ViewBag.Message unset; the user still gets the blank
                // form below with no error shown.
                if (aim.AddAdmissionInquiry(aib, studentphotofilename, resulphotofilename ,lc_photofilename))
                {
                    ViewBag.Message = "Admission Inquiry saved successfully!!";
                }

                aim = new AdmissionInquiryModel();
                cm = new ClassModel();
                obj = new StandardModel();
                sm = new StateModel();
                sib = new AdmissionInquiryBO();
                // Cleared again so the blank object's empty fields are rendered instead of the
                // values just submitted.
                ModelState.Clear();
                sib.standardname = obj.GetAllStandard();
                sib.Statename = sm.GetAllState();
                
                return View(sib);
            }
            catch (Exception ex)
            {

                LOGCLASS.WriteLog(ex.Message);
                return RedirectToAction("errPageNotFound", "PageNotFound");
            }           
        }

        public ActionResult AddNewAdmission()
        {
            try
            {
                AdmissionInquiryModel sim = new AdmissionInquiryModel();
                ClassModel tcm = new ClassModel();
                StandardModel obj = new StandardModel();
                StateModel sm = new StateModel();
                AdmissionInquiryBO aib = new AdmissionInquiryBO();

                ModelState.Clear();
                aib.standardname = obj.GetAllStandard();
                aib.Statename = sm.GetAllState();
                
                return View(aib);
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                return RedirectToAction("errPageNotFound", "PageNotFound");
            }
        }
        /// <summary>
        /// Takes the same image handling as AddAdmissionInquiry but does not touch inquiry_status
        /// and saves through AddNewAdmission.
        /// </summary>
        [HttpPost]
        public ActionResult AddNewAdmission(AdmissionInquiryBO aib, HttpPostedFileBase file, HttpPostedFileBase resultfile, HttpPostedFileBase lcfile, string marksheet_file,
            string student_file, string lc_file)
        {
            AdmissionInquiryModel aim = new AdmissionInquiryModel();
            ClassModel cm = new ClassModel();
            StandardModel obj = new StandardModel();
            StateModel sm = new StateModel();
            AdmissionInquiryBO sib = new AdmissionInquiryBO();
            string filename = "";
            string resultfilename = "";
            string lc_filename = "";
            string studentphotofilename = "";
            string resulphotofilename = "";
            string lc_photofilename = "";
            try
            {
                ModelState.Clear();

                if (student_file == "FILE")
                {
                    string[] arr1 = UploadedName(file);
                    arr1[0] = arr1[0] + "_" + Session["username"].ToString() + "_SMS.";
                    string fn = arr1[0] + arr1[1];
                    filename = Server.MapPath(StudentImagePath + fn);
                    file.SaveAs(filename);
                    studentphotofilename = fn;
                }
                else
                {
                    studentphotofilename = student_file;
                }


                if (marksheet_file == "FILE")
                {
                    string[] arr2 = UploadedName(resultfile);
                    arr2[0] = arr2[0] + "_" + Session["username"].ToString() + "_SMS.";
                    string fns = arr2[0] + arr2[1];
                    resultfilename = Server.MapPath(ResultImagePath + fns);
                    resultfile.SaveAs(resultfilename);
                    resulphotofilename = fns;
                }
                else
                {
                    resulphotofilename = marksheet_file;
                }


                if (lc_file == "FILE")
                {
                    string[] arr2 = UploadedName(lcfile);
                    arr2[0] = arr2[0] + "_" + Session["username"].ToString() + "LC_SMS.";
                    string fns = arr2[0] + arr2[1];
                    lc_filename = Server.MapPath(LCIMAGEPATH + fns);
                    lcfile.SaveAs(lc_filename);
                    lc_photofilename = fns;
                }
                else
                {
                    lc_photofilename = lc_file;
                }

                // On success the confirmation view is shown; only a false result falls through to
                // the blank form.
                if (aim.AddNewAdmission(aib, studentphotofilename, resulphotofilename ,lc_photofilename))
                {
                    ViewBag.Message = "Admission Details saved successfully!!";
                   return View("PartialConfirmation");
                }

                aim = new AdmissionInquiryModel();
                cm = new ClassModel();
                obj = new StandardModel();
                sm = new StateModel();
                sib = new AdmissionInquiryBO();
                ModelState.Clear();
                sib.standardname = obj.GetAllStandard();
                sib.Statename = sm.GetAllState();

                return View(sib);
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                return RedirectToAction("errPageNotFound", "PageNotFound");
            }
        }

        [HttpGet]
        public ActionResult EditinquiryDetails(string ref_id)
        {
            try
            {

                // Kept in session so the POST can still find the inquiry if the form does not send
                // ref_id back.
                Session["ref_id"] = ref_id;

                ClassModel cm = new ClassModel();
                AdmissionInquiryModel aim = new AdmissionInquiryModel();

                StandardModel obj = new StandardModel();
                StateModel sm = new StateModel();
                AdmissionInquiryBO aibo = new AdmissionInquiryBO();
                
                 // The drop-down lists are then set on the loaded object, so a null result from
                 // GetSingleinquiry throws and reaches the error page.
                 aibo = aim.GetSingleinquiry(ref_id);
                 
                aibo.standardname = obj.GetAllStandard();
                aibo.Statename = sm.GetAllState();
                // Replaces the loaded value, so the form always opens with the current date and
                // time in this field.
                aibo.last_passing_year = DateTime.Now;

                return View(aibo);
            }
            catch(Exception ex)
            {
              LOGCLASS.WriteLog(ex.Message);
              return RedirectToAction("errPageNotFound", "PageNotFound");
            }
        }


        /// <summary>
        /// Unlike the add actions, FILE with no uploaded file keeps the name the form posted in the
        /// bound object, so an unchanged image is not lost on edit.
        /// </summary>
        [HttpPost]
        public ActionResult EditinquiryDetails(AdmissionInquiryBO obj, HttpPostedFileBase file, HttpPostedFileBase resultfile, HttpPostedFileBase lcfile ,string marksheet_file,
            string student_file,string lc_file ,string ref_id, FormCollection fc)
        {
            try
            {
                AdmissionInquiryModel aim = new AdmissionInquiryModel();
                
                StandardModel standard = new StandardModel();
                StateModel sm = new StateModel();
                AdmissionInquiryBO objbo = new AdmissionInquiryBO();
                string filename = "";
                string resultfilename = "";
                string lc_filename = "";
                string studentphotofilename = "";
                string resulphotofilename = "";
                string lc_photofilename = "";
                ModelState.Clear();


                if (student_file == "FILE")
                {
                    // A null file here means the user left the file input empty, and the hidden
                    // value bound into obj is used instead.
                    if (file != null)
                    {
                        string[] arr1 = UploadedName(file);
                        arr1[0] = arr1[0] + "_" + Session["username"].ToString() + "_SMS." ;
                        string fn = arr1[0] + arr1[1];
                        filename = Server.MapPath(StudentImagePath + fn);
                        file.SaveAs(filename);
                        studentphotofilename = fn;
                    }
                    else
                    {
                        studentphotofilename = obj.student_photo;
                    }
                }
                else
                {
                    studentphotofilename = student_file;
                }

                if (marksheet_file == "FILE")
                {
                    if (resultfile != null)
                    {
                        string[] arr2 = UploadedName(resultfile);
                        arr2[0] = arr2[0] + "_" + Session["username"].ToString() + "_SMS.";
                        string fns = arr2[0] + arr2[1];
                        resultfilename = Server.MapPath(ResultImagePath + fns);
                        resultfile.SaveAs(resultfilename);
                        resulphotofilename = fns;
                    }
                    else
                    {
                        resulphotofilename = obj.last_marksheet;
                    }
                }
                else
                {
                    resulphotofilename = marksheet_file;
                }


                if (lc_file == "FILE")
                {
                    if (lcfile != null)
                    {
                        string[] arr2 = UploadedName(lcfile);
                        arr2[0] = arr2[0] + "_" + Session["username"].ToString() + "LC_SMS." ;
                        string fns = arr2[0] + arr2[1];
                        lc_filename = Server.MapPath(LCIMAGEPATH + fns);
                        lcfile.SaveAs(lc_filename);
                        lc_photofilename = fns;
                    }
                    else
                    {
                        lc_photofilename = obj.leaving_certi;
                    }
                }
                else
                {
                    lc_photofilename = lc_file;
                }

                // The session fallback throws if the session value is missing, for example after
                // it expired or after a previous POST removed it, and that sends the user to the
                // error page.
                if (obj.ref_id == null)
                {
                    obj.ref_id = Session["ref_id"].ToString();
                }
                // Removed after use, so a second POST of the same form depends on ref_id being
                // bound from the form.
                Session.Remove("ref_id");

                // The inquiry row is updated first, and then the parent, guardian and sibling
                // details are written against the same ref_id, which is passed as
                // student_master_id.
                aim.Updateinquiry(obj, studentphotofilename, resulphotofilename,lc_photofilename);
                string student_master_id = obj.ref_id;
                aim.addparents_details(obj, student_master_id);
                aim.addguardian_details(obj, student_master_id);
                aim.addsibling_details(obj, student_master_id);

                 objbo.standardname = standard.GetAllStandard();

                 objbo.Statename = sm.GetAllState();
                 return View("PartialConfirmation");
            }
            catch(Exception ex)
            {

                LOGCLASS.WriteLog(ex.Message);
                return RedirectToAction("errPageNotFound", "PageNotFound");

            }
        }
        [HttpGet]
        public ActionResult insertStudent_identity()
        {
            try
            {
                AdmissionInquiryModel sii = new AdmissionInquiryModel();
                StandardModel cm = new StandardModel();


               
                ModelState.Clear();

                AdmissionInquiryBO stu = new AdmissionInquiryBO();
                
                // Only the standard list is filled for this form; no state list is set.
                stu.standardname = cm.GetAllStandard();

                return View(stu);
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                return RedirectToAction("errPageNotFound", "PageNotFound");
            }
        }

        [HttpPost]
        public ActionResult insertStudent_identity(AdmissionInquiryBO obj)
        {
            AdmissionInquiryBO stu = new AdmissionInquiryBO();
            StandardModel cm = new StandardModel();
            AdmissionInquiryModel sii = new AdmissionInquiryModel();
            try
            {
                ModelState.Clear();
                
                // The id is fetched once before both writes, so the GR number update and the
                // identity insert target the same record.
                string student_master_id = sii.get_student_master_id();
                sii.update_gr_no_in_student_master(obj, student_master_id);
                if (sii.insert_student_identity(obj,student_master_id))
                {
                     ViewBag.Message = "details saved successfully";
                }
                // The view is rebuilt from a new object rather than from obj, so the submitted
                // values are not shown again.
                stu.standardname = cm.GetAllStandard();

                return View(stu);
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                return RedirectToAction("errPageNotFound", "PageNotFound");
            }
        }
        

        /// <summary>
        /// Needs the anti-forgery token posted by the form; the request fails validation before
        /// this body runs if the token is missing or does not match.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult change_inq_status_to_cancel(AdmissionInquiryBO obj)
        {
            try  
            {
                AdmissionInquiryModel aim = new AdmissionInquiryModel();
                ModelState.Clear();
                aim.change_inq_status_to_cancel(obj);
                // Redirects back to the inquiry list, so the cancelled inquiry is shown with its
                // new status after a fresh load.
                return RedirectToAction("GetAllinquiryDetails");
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                return RedirectToAction("errPageNotFound", "PageNotFound");
            }
        }


    }
}
