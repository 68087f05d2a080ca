/*
 * Serves the user screens: listing, adding, editing and deleting users, plus a username uniqueness
 * check. Each action creates UserModel or GroupModel on its own. Every action that returns a view
 * or redirect handles a failure by logging the exception message through LOGCLASS and redirecting
 * to the errPageNotFound action of PageNotFound. Forms with a group dropdown get their group list
 * loaded from GroupModel.GetAllGroup before rendering.
 */
using System;
using System.Web;
using System.Web.Mvc;
using SMS.BO;
using SMS.Model;
using System.Data.OleDb;
using System.Data.SqlClient;
using ClosedXML.Excel;



namespace SMS.Controllers
{
    public class UserController : Controller
    {
        //
        // GET: /User/
        // Function to get all User
        public ActionResult GetAllUserDetails()
        {
            try
            {

                UserModel userModel = new UserModel();
                // Clearing ModelState stops earlier request values from overriding what the list
                // view renders.
                ModelState.Clear();
                return View(userModel.GetAllUser());
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                return RedirectToAction("errPageNotFound", "PageNotFound");
            }
        }
        
        // Function to Add User
        public ActionResult AddUser()
        {
            try
            {

                UserModel userModel = new UserModel();
                GroupModel groupModel = new GroupModel();

                ModelState.Clear();

                UserBO bo = new UserBO();
                // flag true presets the status, and the empty strings make the username and
                // password inputs start blank.
                bo.flag = true;
                bo.groupname = groupModel.GetAllGroup();
                bo.new_username = "";
                bo.new_password = "";

                return View(bo);
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                return RedirectToAction("errPageNotFound", "PageNotFound");
            }
        }
        [HttpPost]
        public ActionResult AddUser(UserBO ub)
        {
            UserBO bo = new UserBO();
            GroupModel groupModel = new GroupModel();
            UserModel userModel = new UserModel();
            try
            {
                // the form names the group selectedfieldid and sends no group list: the rest is checked
                ModelState.Remove("group_id");
                ModelState.Remove("groupname");
                // On invalid input the posted ub is shown again with its errors, after reloading
                // the group list so the dropdown can render.
                if (!ModelState.IsValid)
                {
                    ub.groupname = groupModel.GetAllGroup();
                    return View(ub);
                }

                // HTML helpers prefer ModelState values over the model, so without this clear the
                // fresh bo would still show the values just posted.
                ModelState.Clear();
                // The success message is set only when AddUser returns true. Either way the view
                // gets a fresh UserBO, whose flag stays false, unlike the GET form.
                if (userModel.AddUser(ub))
                {
                    ViewBag.Message = "User details Saved successfully";
                }

                bo.groupname = groupModel.GetAllGroup();

                return View(bo);
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                return RedirectToAction("errPageNotFound", "PageNotFound");
            }
        }
        
        // Function to Edit User details
        public ActionResult EditUserDetails(string ref_id)
        {
            try
            {

                UserModel userModel = new UserModel();
                GroupModel groupModel = new GroupModel();

                UserBO bo = new UserBO();
                // The new UserBO is replaced by GetSingleUser's result. If that result is null,
                // setting groupname throws and the catch sends the user to the error page.
                bo = userModel.GetSingleUser(ref_id);
                bo.groupname = groupModel.GetAllGroup();

                return View(bo);
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                return RedirectToAction("errPageNotFound", "PageNotFound");
            }
        }
        [HttpPost]
        public ActionResult EditUserDetails(string ref_id, UserBO obj)
        {
            try
            {

                UserModel userModel = new UserModel();
                // The bound object goes to UpdateUser as posted, and the browser is then sent back
                // to the user list.
                userModel.UpdateUser(obj);
                return RedirectToAction("GetAllUserDetails");
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                return RedirectToAction("errPageNotFound", "PageNotFound");
            }
        }
        
        // Function to Delete User
        public ActionResult DeleteUser(string ref_id)
        {
            try
            {
                UserModel userModel = new UserModel();
                // Runs on GET with ref_id from the URL; after the delete it redirects to the list.
                if (userModel.DeleteUser(ref_id))
                {
                    ViewBag.AlertMsg = "User details deleted successfully";
                }

                return RedirectToAction("GetAllUserDetails");
            }
            catch (Exception ex)
            {
                LOGCLASS.WriteLog(ex.Message);
                return RedirectToAction("errPageNotFound", "PageNotFound");
            }

        }
        
        // Function to Check the Unique User name
        [HttpGet]
        public bool IsUnique(string FieldValue)
        {
            try
            {

                // Table and column are fixed here, so only usernames in tbl_User_detail are
                // checked. The bool result is written to the response as the text True or False.
                string TableName = "tbl_User_detail";
                string FieldName = "username";

                ValidationModel checkval = new ValidationModel();
                if (checkval.Isunique(TableName, FieldName, FieldValue))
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
                // Any failure is logged and reported as false, so an error looks the same as a
                // taken username.
                LOGCLASS.WriteLog(ex.Message);
                return false;
            }

        }

    }
}
