/*
 * Serves the student's pages through the injected IStudent repository. Attendance and the password
 * change depend on the signed-in student and read the name stored in Session["Name"], redirecting
 * to the login page when it is absent. ViewAssg instead takes the course name from the posted
 * form. The other actions only return views.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;

namespace SMS.Controllers
{
    public class StudentController : Controller
    {
        public Models.IStudent tech;
        public StudentController(Models.IStudent obj)
        {
            tech = obj;
        }

        //Student Dashboard

        public ActionResult index()
        {
            return View();
        }

        //Student Attendance Page

        public ActionResult Attendance()
        {
            // Without a session name the request goes to the login page before ToString could be
            // called on null.
            if (Session["Name"] == null)
                return RedirectToAction("UserLogin", "Login");
            string name = Session["Name"].ToString();

            List<Attendance> atts = tech.getMyAtt(name);
            return View(atts);

        }

        //Page  assignment


        [HttpPost]
        public ActionResult ViewAssg()
        {
            // Cname is the course whose assignments are listed.
            string name = Request["Cname"];
           List<Assignment> obj =  tech.getAssignment(name);


           
            return View(obj);
        }
        public ActionResult Error()
        {
            return View();
        }

        [HttpPost]
        public ActionResult change_paswd_db()
        {
            if (Session["Name"] == null)
                return RedirectToAction("UserLogin", "Login");
            string name = Session["Name"].ToString();
            string old = Request["old"];
            string pasd = Request["passwd"];

            // savePasswd gets the student's name, the old password and the new one; true returns
            // to the dashboard and false to the Error view.
            if (tech.savePasswd(name, old, pasd) == true)
            {
                return RedirectToAction("index", "Student");
            }
            return RedirectToAction("Error", "Student");
        }
        public ActionResult Assignment()
        {
            return View();
        }

        //Change password form page

        public ActionResult change_paswd()
        {
            return View();
        }


        [HttpPost]
        public ActionResult ViewTranscript()
        {
            return View();
        }
        public ActionResult transcript()
        {
            return View();
        }
    }
}
