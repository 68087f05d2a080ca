/*
 * Controller for class records: it lists, adds, edits and deletes them, answers JSON lookups and
 * checks whether a name is unique. Data access goes through ClassModel, and StandardModel supplies
 * the list of standards that the add and edit forms carry in ClassBO.standardname. Most actions
 * catch exceptions, log the message with LOGCLASS.WriteLog and redirect to the errPageNotFound
 * action of PageNotFound. IsUnique answers false instead. A successful edit or delete redirects to
 * GetAllClassDetails so the refreshed list is shown.
 */
using SMS.BO;
using SMS.Model;
using System;
using System.Web;
using System.Web.Mvc;

namespace SMS.Controllers
{
    public class ClassController : Controller
    {
        /// <summary>
        /// Get all class details
        /// </summary>
        /// <returns></returns>
        public ActionResult GetAllClassDetails()
        {
            try
            {
                ClassModel objclass = new ClassModel();
                // Clearing ModelState drops posted values and errors, so the view renders from the
                // model passed to it.
                ModelState.Clear();
                return View(objclass.GetAllClass());
            }
            catch (Exception e)
            {
                LOGCLASS.WriteLog(e.Message);
                return RedirectToAction("errPageNotFound", "PageNotFound");
            }

        }


        /// <summary>
        /// Create class
        /// </summary>
        /// <returns></returns>
        public ActionResult AddClass()
        {
            try
            {
                ClassModel cmodel = new ClassModel();
                StandardModel objStandard = new StandardModel();
                ModelState.Clear();
                ClassBO bizBO = new ClassBO();
                // Only this GET form sets flag to true; the object returned by the POST overload
                // does not set it.
                bizBO.flag = true;
                // The view gets every standard so the user can pick one for the new class.
                bizBO.standardname = objStandard.GetAllStandard();
                return View(bizBO);
            }
            catch (Exception e)
            {
                LOGCLASS.WriteLog(e.Message);
                return RedirectToAction("errPageNotFound", "PageNotFound");
            }
        }

        [HttpPost]
        public ActionResult AddClass(ClassBO cb)
        {
            // A fresh ClassBO is returned after a post rather than cb, so the form comes back
            // empty except for the standard list.
            ClassBO bizBO = new ClassBO();
            StandardModel objStandard = new StandardModel();
            ClassModel cmodel = new ClassModel();
            try
            {
                ModelState.Clear();
                // The message is set only when AddClass returns true; on false the same view
                // returns with no message.
                if (cmodel.AddClass(cb))
                {

                    ViewBag.Message = "Class details saved successfully";
                }
                // The standard list is reloaded on every outcome because the fresh ClassBO starts
                // without it.
                bizBO.standardname = objStandard.GetAllStandard();
                return View(bizBO);
            }
            catch (Exception e)
            {
                LOGCLASS.WriteLog(e.Message);
                return RedirectToAction("errPageNotFound", "PageNotFound");
            }


        }


        /// <summary>
        /// Get Distinct Class details
        /// </summary>
        /// <returns></returns>
        public JsonResult GetDistinctClassList()
        {
            ClassModel cmodel = new ClassModel();
            ModelState.Clear();
            // Json is called without JsonRequestBehavior.AllowGet, so MVC rejects GET requests
            // here and the list is served to POST requests.
            return Json(cmodel.GetDistinctClass());

        }


        /// <summary>
        /// Get Distinct Class details against selected standard
        /// </summary>
        /// <returns></returns>
        public JsonResult GetSelectedClassList(string selectedStandardId)
        {
            ClassModel cmodel = new ClassModel();
            ModelState.Clear();
            // The id is passed on as the raw string from the request, or null when it is absent.
            return Json(cmodel.GetSelectedClassList(selectedStandardId));

        }


        /// <summary>
        /// Get single class details
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public ActionResult EditClassDetails(string ref_id)
        {
            ClassBO bizBOObj = new ClassBO();
            ClassModel cmodel = new ClassModel();
            StandardModel objStandard = new StandardModel();
            // These loads run before the try, so an exception here is not caught by this action's
            // handler.
            bizBOObj = cmodel.GetSingleClass(ref_id);
            bizBOObj.standardname = objStandard.GetAllStandard();
            try
            {
                return View(bizBOObj);
            }
            catch (Exception e)
            {
                LOGCLASS.WriteLog(e.Message);
                return RedirectToAction("errPageNotFound", "PageNotFound");
            }

        }


        /// <summary>
        /// Update class details
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ActionResult EditClassDetails(string ref_id, ClassBO obj)
        {
            try
            {

                ClassModel cmodel = new ClassModel();
                // The result of UpdateClass is not checked; any call that does not throw leads to
                // the redirect.
                cmodel.UpdateClass(obj);
                // After successfull update redirect the view on GetAllClassDetails
                return RedirectToAction("GetAllClassDetails");
            }
            catch (Exception e)
            {
                LOGCLASS.WriteLog(e.Message);
                return RedirectToAction("errPageNotFound", "PageNotFound");
            }

        }



        /// <summary>
        /// Delete Class row 
        /// </summary>
        /// <returns></returns>
        public ActionResult DeleteClass(string ref_id)
        {
            try
            {
                ClassModel cmodel = new ClassModel();
                // The redirect follows whether DeleteClass returns true or false.
                if (cmodel.DeleteClass(ref_id))
                {
                    ViewBag.AlertMsg = "Class details deleted successfully";
                }
                // After deleting deatils redirect it to GetAllClassDetails
                return RedirectToAction("GetAllClassDetails");
            }
            catch (Exception e)
            {
                LOGCLASS.WriteLog(e.Message);
                return RedirectToAction("errPageNotFound", "PageNotFound");
            }

        }

      
        /// <summary>
        /// unique value
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public Boolean IsUnique(String FieldValue)
        {
            try
            {
                // The table and column are fixed, so every check is against class names.
                String strTableName = "Class";
                String strColName = "name";
                ValidationModel objModel = new ValidationModel();
                Boolean isUnique = objModel.Isunique(strTableName, strColName, FieldValue);
                // Both branches return the same value that isUnique already holds.
                if (isUnique)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
            catch (Exception e)
            {
                // A failed check is logged and reported as false, the same answer as a duplicate
                // name.
                LOGCLASS.WriteLog(e.Message);
                return false;
            }

        }
    }
}
