/*
 * Serves the administrator's pages and form posts. The parameterless GET actions only return their
 * views. Most POST actions read raw form fields from Request, pass them to the injected
 * IAdministrator repository and redirect, while classResult renders the grades it loads. The
 * uploaded-marks action first saves the file under ~/Files, then gives the repository that path
 * and the bare file name. getResult returns one student's marks and GPA for a course as JSON.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;

namespace SMS.Controllers
{
    public class AdministratorController : Controller
    {
        /// <summary>
        /// Set by Ninject through the constructor; every data action goes through it.
        /// </summary>
        public Models.IAdministrator tech;
        public AdministratorController(Models.IAdministrator obj)
        {
            tech = obj;
        }

        //Page addTeacher

        public ActionResult AddTeacher()
        {
            return View();
        }

        //Page addStudent

        public ActionResult AddStudent()
        {
            return View();
        }

        //Page configure Account

        public ActionResult config()
        {
            return View();
        }

        //delete account

        public ActionResult DelAcc()
        {
            return View();
        }

     

        //Redirect to add, edit and delete form pages

        public ActionResult Index()
        {
            return View();
        }

       
        //Page edit student


        public ActionResult UpStd()
        {
            return View();
        }

        //Page Edit Teacher

        public ActionResult UpTech()
        {
            return View();
        }

        //Add teacher

        [HttpPost]
        public ActionResult AddTech()
        {
            // The keys must match the form's input names; a missing field comes back as null and
            // is passed on unchanged.
            string tname = Request["name"];
            string add = Request["add"];
            string course = Request["course"];
            string user = Request["user"];
            string passwd = Request["passwd"];


            tech.AddTechInDb(tname,add,course,user,passwd);
            return RedirectToAction("index", "Administrator");
        }


        //Add student

        [HttpPost]
        public ActionResult AddStd()
        {
            // sem must be an integer string because the repository runs Int32.Parse on it; any
            // other value makes the post throw before anything is saved.
            string sname = Request["name"];
            string add = Request["add"];
            string sem = Request["sem"];
            string user = Request["user"];
            string passwd = Request["passwd"];

          
            tech.AddStdInDb(sname,add,sem,user,passwd);
            return RedirectToAction("index", "Administrator");
        }

        //Update student

        [HttpPost]
        public ActionResult UpStudent()
        {


            // name selects the existing student by current name, and newName replaces that name.
            string sname = Request["name"];
            string newName = Request["newName"];
            string add = Request["add"];
            string sem = Request["sem"];

           
            tech.UpStdInDb(sname,newName,add,sem);
            
            return RedirectToAction("index", "Administrator");
        }

        //Update teacher

        [HttpPost]
        public ActionResult UpTeacher()
        {
            string tname = Request["name"];
            string newName = Request["newName"];
            string add = Request["add"];
          
            tech.UpTechInDb(tname,newName,add);
           
            return RedirectToAction("index", "Administrator");
        }

        //Delete acc

        [HttpPost]
        public ActionResult delAccount()
        {
          
            string name = Request["name"];
            // options picks the account type: exactly "Teacher" deletes a teacher, and any other
            // value deletes a student with that name.
            string option = Request["options"];
            tech.DelInDb(name,option);

            return RedirectToAction("index", "Administrator");
        }
        /// <summary>
        /// Copies only Marks and gpa into a new CourseGrade, so the JSON carries just those two
        /// values and the other properties keep their defaults.
        /// </summary>
        public  JsonResult getResult(string Cname, string Sname)
        {

            CourseGrade getMarks = tech.getMyResult(Cname,Sname);

            CourseGrade CourseGrade = new CourseGrade();

            CourseGrade.Marks = getMarks.Marks;
            CourseGrade.gpa = getMarks.gpa;




            return Json(CourseGrade, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Sets login credentials on the named person; the repository tries students first and
        /// teachers only when no student matches.
        /// </summary>
        [HttpPost]
        public ActionResult accMg()
        {
            string name = Request["name"];
            string user = Request["user"];
            string passwd = Request["passwd"];

            tech.MgmtInDb(name,user,passwd);

            return RedirectToAction("index", "Administrator");
        }

        public ActionResult Results()
        {
            return View();
        }

        //Results Manually Form page

        public ActionResult Manually()
        {
            return View();
        }

        //Results FileForm Page

        public ActionResult FileMarks()
        {
            return View();
        }

        [HttpPost]
        public ActionResult changeMarks()
        {
            // Rname is the student's name and marks the score as text; a false result from the
            // repository goes to the Error view of the Student controller.
            string course = Request["Cname"];
            string name = Request["Rname"];
            string num = Request["marks"];


           
            if (tech.saveMarksInDb(course,name,num) == true)
            {
                return RedirectToAction("index", "Administrator");
            }
            return RedirectToAction("Error", "Student");
        
           
        }
        [HttpPost]
        public ActionResult saveMarks()
        {
            
            string course = Request["Cname"];
            // Only the first uploaded file is used; GetFileName drops any directory part of the
            // client's file name, so the file lands directly in ~/Files and the repository later
            // reopens it by that bare name.
            var loadeddoc = Request.Files[0];
            loadeddoc.SaveAs(Server.MapPath("~/Files/" + System.IO.Path.GetFileName(loadeddoc.FileName)));
            string path = Server.MapPath("~/Files/" + System.IO.Path.GetFileName(loadeddoc.FileName));
            string name = System.IO.Path.GetFileName(loadeddoc.FileName);
            tech.saveMarksFile(path,name,course);

      
 
            return RedirectToAction("index", "Teacher");
        }
        public ActionResult ViewResults()
        {
            return View();
        }

        [HttpPost]
        public ActionResult classResult()
        {
            string course = Request["Cname"];
            string techName = Request["Tname"];
           


          // Loads every grade recorded for the course, found through the named teacher's courses,
          // as the classResult view's model.
          List<CourseGrade> data =  tech.getAllMarks(course,techName);
       


            return View(data);
        }
        public ActionResult Amg()
        {
            return View();
        }
    }
}
