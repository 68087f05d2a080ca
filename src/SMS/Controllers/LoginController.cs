/*
 * Signs users in. On a successful login it fills the session with the user name, group id, group
 * name, permitted menus and menu categories, so the pages that follow can read them without
 * looking the user up again. The presence of Session["UserName"] counts as being logged in, both
 * here and in LogoutController.
 */
using System;
using System.Web;
using System.Web.Mvc;
using SMS.BO;
using SMS.Model;
using System.Data;
namespace SMS.Controllers
{
    public class LoginController : Controller
    {
        // GET: Login
        public ActionResult Index()
        {
            // Only a successful UserLogin post sets UserName, so its absence sends the visitor to
            // the login form.
            if (Session["UserName"] != null)
            {
                return View();
            }
            else
                return RedirectToAction("UserLogin");
        }
        public ActionResult UserLogin()
        {
            return View();
        }
        [HttpPost]
        public ActionResult UserLogin(LoginBO obj)
        {
            LoginModel lm = new LoginModel();

            try
            {
                if (ModelState.IsValid)
                {
                    ModelState.Clear();
                    DataTable dt = lm.UserLogin(obj);

                    // Zero rows from LoginModel.UserLogin means the credentials matched no user.
                    if (dt.Rows.Count > 0)
                    {
                        // The first row's flag column is read as text and parsed. "True" lets the
                        // user in, and "False" shows the not-authorized message. A value that
                        // cannot be parsed throws and ends in the catch below.
                        if (Convert.ToBoolean(dt.Rows[0]["flag"].ToString()))
                        {
                            Session["UserName"] = obj.username.ToString();
                            Session["Name"] = obj.username.ToString();
                            // group_id drives the group name and both menu lookups, so users in
                            // the same group get the same menus.
                            Session["GroupID"] = dt.Rows[0]["group_id"].ToString();
                            Session["GroupName"] = lm.GetGroupName(dt.Rows[0]["group_id"].ToString());
                            MenuPermissionModel mpm = new MenuPermissionModel();
                            Session["MenuTitles"] = mpm.GetPermittedMenus(dt.Rows[0]["group_id"].ToString());
                            Session["MenuCategory"] = mpm.GetPermittedMenusCategory(dt.Rows[0]["group_id"].ToString());
                            return RedirectToAction("Index", "Dashboard");
                        }
                        else
                        {
                            ViewBag.Message = "You are Not Authorized. Please Contact To Administrator.";
                            return View();
                        }
                    }
                    else
                    {
                        ViewBag.Message = "Please enter Valid credentials";
                    }
                }
                return View();
            }
            catch
            {
                // Any exception, including a database failure, produces the same message as wrong
                // credentials.
                ViewBag.Message = "Please enter Valid credentials";
                return View();
            }
        }
    }
}
