/*
 * Ends a login session and changes the password of the signed-in user. Both actions rely on
 * Session["UserName"], which LoginController sets on a successful login.
 */
using System.Web;
using System.Web.Mvc;
using SMS.BO;
using SMS.Model;
namespace SMS.Controllers
{
    public class LogoutController : Controller
    {
        // GET: Logout
        public ActionResult Logout()
        {
            if (Session["UserName"] != null)
            {
                Session["username"] = "";
                // Session.Clear removes every session key, including the menu data, so Login/Index
                // afterwards redirects to UserLogin.
                Session.Clear();
                Response.Redirect("~/Login/UserLogin");
            }
            return View();
        }
        public ActionResult ChangePassword()
        {
            return View();
        }
        [HttpPost]
        public ActionResult ChangePassword(LogoutBO obj)
        {
            LogoutModel lm = new LogoutModel();
            try
            {
                if (ModelState.IsValid)
                {
                    ModelState.Clear();
                    // Without a logged-in user, Session["UserName"] is null and ToString throws.
                    // The catch below then shows the failure message.
                    string userName = Session["UserName"].ToString();
                    // Change_password returns true on success, and that result picks which message
                    // the view shows.
                    if (lm.Change_password(obj, userName))
                    {
                        ViewBag.Message = "Your Password has been changed successfully";
                    }
                    else
                    {
                        ViewBag.Message = "Unfortunately Your Password couldnt be changed. Please Try again";
                    }
                }
                return View();
            }
            catch
            {
                ViewBag.Message = "Unfortunately Your Password couldn't be changed. Please Try again";
                return View();
            }
        }
    }
}
