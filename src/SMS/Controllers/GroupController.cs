/*
 * Handles listing, adding, editing and deleting groups. Each action creates a new GroupModel and
 * calls it directly. Any exception is logged with LOGCLASS.WriteLog, and the browser is redirected
 * to the errPageNotFound action of the PageNotFound controller. Edit and delete end by redirecting
 * to GetAllGroupDetails, so the list is the usual landing page after a change.
 */
using SMS.BO;
using SMS.Model;
using System;
using System.Web;
using System.Web.Mvc;
using System.Text.RegularExpressions;
namespace SMS.Controllers
{
    public class GroupController : Controller
    {
        // GET: Group
        public ActionResult Index()
        {
            return View();
        }
        public ActionResult GetAllGroupDetails()
        {
            GroupModel gm = new GroupModel();
            // Clearing ModelState makes the view's HTML helpers render values from the supplied
            // model rather than any values left over from a posted request.
            ModelState.Clear();

            try
            {
                return View(gm.GetAllGroup());
            }
            catch(Exception ex)
            {
                // Only the exception message is logged; the user sees the error page and no
                // exception details.
                LOGCLASS.WriteLog(ex.Message);
                return RedirectToAction("errPageNotFound", "PageNotFound");
            }
        }
        public ActionResult AddGroup()
        {
            return View();
        }
        [HttpPost]
        public ActionResult AddGroup(GroupBO gb)
        {
            try
            {
                // If validation fails, or AddGroup returns false, the empty form is shown again
                // with no message set.
                if (ModelState.IsValid)
                {
                    if (new GroupModel().AddGroup(gb))
                    {
                        ViewBag.Message = "Group details saved successfully";
                    }
                }
                return View();
            }
            catch(Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                return RedirectToAction("errPageNotFound", "PageNotFound");
            }
        }
        public ActionResult EditGroupDetails(string ref_id)
        {
            GroupModel gm = new GroupModel();
            try
            {
                // Loads every group and keeps the first one whose ref_id equals the requested
                // value. List.Find returns null when nothing matches, and the view then receives a
                // null model.
                return View(gm.GetAllGroup().Find(gb => gb.ref_id == ref_id));
            }
            catch(Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                return RedirectToAction("errPageNotFound", "PageNotFound");
            }
        }
        [HttpPost]
        public ActionResult EditGroupDetails(string ref_id,GroupBO obj)
        {
            try
            {
                GroupModel gm = new GroupModel();
                gm.UpdateGroup(obj);
                // Redirecting after the update means a browser refresh asks for the list again
                // instead of re-posting the edit form.
                return RedirectToAction("GetAllGroupDetails");
            }
            catch(Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                return RedirectToAction("errPageNotFound", "PageNotFound");
            }
        }
        public ActionResult DeleteGroup(string ref_id)
        {
            try
            {
                GroupModel gm = new GroupModel();
                // The list is shown by redirect whether DeleteGroup returns true or false.
                if (gm.DeleteGroup(ref_id))
                {
                    ViewBag.AlertMsg = "Employee details deleted successfully";
                }
                return RedirectToAction("GetAllGroupDetails");
            }
            catch(Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                return RedirectToAction("errPageNotFound", "PageNotFound");
            }
        }
    }
}
