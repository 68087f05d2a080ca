/*
 * Serves a teacher's pages through the injected ITeacher repository: uploading assignments and
 * mark sheets, entering marks, marking and viewing attendance, searching students and viewing
 * transcripts. POST actions read fields from Request and either redirect after saving or render a
 * view with what the repository returns. Uploaded files are first written to ~/Files under their
 * bare file name, and that full path and name go to the repository. Class results use the teacher
 * name from Session["Name"] and redirect to login when the session lacks it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace SMS.Controllers
{
    public class TeacherController : Controller
    {

        public Models.ITeacher tech;
        public TeacherController(Models.ITeacher obj)
        {
            tech = obj;
        }

        public ActionResult Index()
        {
            return View();
        }
        public ActionResult Assignment()
        {

            return View();
        }

        public ActionResult UploadAssg()
        {
            return View();
        }

        //Saving file in the DataBase

        [HttpPost]
        public ActionResult SaveFile()
        {
            string course = Request["Cname"];
            // Only the first uploaded file is used; GetFileName drops the client's directory part,
            // so the file lands directly in ~/Files before the repository records it.
            var loadeddoc = Request.Files[0];
            loadeddoc.SaveAs(Server.MapPath("~/Files/" + System.IO.Path.GetFileName(loadeddoc.FileName)));
            string path = Server.MapPath("~/Files/" + System.IO.Path.GetFileName(loadeddoc.FileName));
            string name = System.IO.Path.GetFileName(loadeddoc.FileName);
            tech.saveFileInDb(path,name,course);
            return RedirectToAction("index", "Teacher");
        }

            //Results page menu

            public ActionResult Results()
        {

            return View();
        }


        //Page Manually Entering Marks

        public ActionResult Manually()
        {

            return View();
        }

        //Page file Mark Upload

        public ActionResult FileMarks()
        {

            return View();
        }


        //Save Marks from file

        [HttpPost]
        public ActionResult saveMarks()
        {

            string course = Request["Cname"];
            var loadeddoc = Request.Files[0];
            loadeddoc.SaveAs(Server.MapPath("~/Files/" + System.IO.Path.GetFileName(loadeddoc.FileName)));
            string path = Server.MapPath("~/Files/" + System.IO.Path.GetFileName(loadeddoc.FileName));
            string name = System.IO.Path.GetFileName(loadeddoc.FileName);
            tech.saveMarksFile(path,name,course);
            return RedirectToAction("index", "Teacher");
        }

        [HttpPost]
        public ActionResult changeMarks()
        {
            string course = Request["Cname"];
            string name = Request["Rname"];
            string num = Request["marks"];



            // A false result redirects to the Error view of the Student controller, the same error
            // page the administrator uses.
            if (tech.saveMarksInDb(course, name, num) == true)
            {
                return RedirectToAction("index", "Teacher");
            }
            return RedirectToAction("Error", "Student");
        }

        public ActionResult getCourse()
        {

            return View();
        }

    

        //view assignment

        [HttpPost]
        public ActionResult ViewAssg()
        {
            string name = Request["Cname"];
            List<Assignment> obj = tech.getAssignment(name);

          

           return View(obj);
        }

        /// <summary>
        /// val is only placed in ViewBag.Name for the view to show; nothing is looked up.
        /// </summary>
        public ActionResult DisplayData(string val)
        {

            ViewBag.Name = val;



           return View();
        }

        //ViewResult Menu
        public ActionResult ViewResults()
        {

            return View();
        }


        [HttpPost]
        public ActionResult classResult()
        {
            string course = Request["Cname"];
            // Here the teacher name comes from the session, not from a form field as in the
            // administrator's version, so the query always runs under the signed-in teacher's own
            // name.
            if (Session["Name"] == null)
                return RedirectToAction("UserLogin", "Login");
            string techName = Session["Name"].ToString();



           List<CourseGrade> marks =  tech.getAllMarks(course, techName);
            return View(marks);
        }

       

        /// <summary>
        /// Same projection as the administrator's getResult: only Marks and gpa are copied into the
        /// JSON.
        /// </summary>
        public JsonResult getResult(string Cname, string Sname)
        {
            
            CourseGrade getMarks = tech.getMyResult(Cname, Sname);

            CourseGrade CourseGrade = new CourseGrade();
    
            CourseGrade.Marks = getMarks.Marks;
            CourseGrade.gpa = getMarks.gpa;




            return Json(CourseGrade, JsonRequestBehavior.AllowGet);
        }

        //Save Attendance
        [HttpPost]
        public ActionResult MarkAttendance()
        {
            string sname = Request["Sname"];
            string value = Request["options"];
            string date = Request["Dname"];
           

            // Attendance is stored as an int: "Present" gives 1 and any other option, such as
            // "Absent", gives 0, so the -1 start value never reaches the repository.
            int val = -1;

            if (value.Equals("Present"))
            {
                val = 1;
            }
            else{
                val = 0;
            }


            tech.saveAttInDb(sname, val,date);

            // Returns to the MarkAtt form after each saved entry.
            return RedirectToAction("MarkAtt", "Teacher");
        }

        public ActionResult Att()
        {

            return View();
        }


        //Mark Attendance Page

        public ActionResult MarkAtt()
        { 
            
            return View();
        }

        public ActionResult ViewAtt()
        {

            return View();
        }
        [HttpPost]
        public ActionResult getAtt()
        {

            // Sname names the student whose attendance rows are listed.
            string sname = Request["Sname"];

           List<Attendance> atts =  tech.getMyAtt(sname);

            return View(atts);
        }

        //Search Student

        public ActionResult Search()
        {

            return View();
        }

        /// <summary>
        /// Copies Name, Sem and Address into a new Student, so the JSON holds only those three
        /// fields.
        /// </summary>
        public JsonResult getName(string Sname)
        {

            Student searchName = tech.searchName(Sname);

            Student student = new Student();

            student.Name = searchName.Name;
            student.Sem = searchName.Sem;
            student.Address = searchName.Address;
            


              return Json(student, JsonRequestBehavior.AllowGet);
          
           
        }
        //StudentTranscript

        public ActionResult Transcript()
        {

            return View();
        }

        [HttpPost]
        public ActionResult partTrans()
        {
        
           // The student name and semester go to ViewPartTrans, and its result becomes the view
           // model.
           string ename = Request["Sname"];
            string sem = Request["sem"];

            return View(tech.ViewPartTrans(ename,sem));
        }

  
        }
    }
