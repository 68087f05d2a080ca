/*
 * Accepts a posted file through UploadHandler and stores it in the system temp folder under a
 * GUID-prefixed name, then answers JSON with ResultCode true.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Mvc;

namespace SMS.Controllers
{
    public class DemoController : Controller
    {
        //
        // GET: /Demo/

        public ActionResult Index()
        {
            return View();
        }

     


        [HttpPost]
        public JsonResult UploadHandler()
        {
            // Only the first posted file is read.
            HttpPostedFileBase file = Request.Files[0];
            // The GUID prefix keeps two uploads with the same file name from sharing a path.
            string resultFileName = Convert.ToString(Guid.NewGuid());
            string filePath = Path.GetTempPath();
            file.SaveAs(Path.Combine(@filePath, resultFileName + Path.GetFileName(file.FileName)));
            return Json(new
            {
                ResultCode = true
            });
        }
    }
}
