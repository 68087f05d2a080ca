using System.Web.Mvc;

namespace SMS.Controllers
{
    // The error page that the controllers' catch blocks redirect to.
    public class PageNotFoundController : Controller
    {
        public ActionResult errPageNotFound()
        {
            return View();
        }
    }
}
