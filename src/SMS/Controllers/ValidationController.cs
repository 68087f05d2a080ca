/*
 * Exposes a uniqueness check for any table and column named in the request, passing them to
 * ValidationModel.Isunique, plus a default Index view.
 */
using System;
using System.Web;
using System.Web.Mvc;
using SMS.Model;
using System.Data.SqlClient;
using SMS.BO;

namespace SMS.Controllers
{
    public class ValidationController : Controller
    {
        //
        // GET: /Validation/

        public ActionResult Index()
        {
            return View();
        }


      // Function to Check the Unique Standard Name
        [HttpGet]
        public bool IsUnique(string FieldValue, string FieldName, string TableName)
        {
            try
            {
                ValidationModel checkval = new ValidationModel();
                // Isunique's answer is passed straight through. Any exception, which is not logged
                // here, also returns false.
                if (checkval.Isunique(TableName, FieldName, FieldValue))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }

        }


    }
}
