/*
 * Controller whose actions do no work of their own. Each GET action returns its default view. Each
 * POST action redirects to Index without reading the id or the form collection. The catch blocks
 * return the default view.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace SMS.Controllers
{
    public class DashboardController : Controller
    {
        //
        // GET: /Dashboard/

        public ActionResult Index()
        {
            return View();
        }

        //
        // GET: /Dashboard/Details/5

        public ActionResult Details(int id)
        {
            // id is a non-nullable int, so MVC model binding throws when the request lacks an
            // integer id.
            return View();
        }

        //
        // GET: /Dashboard/Create

        public ActionResult Create()
        {
            return View();
        }

        //
        // POST: /Dashboard/Create

        [HttpPost]
        public ActionResult Create(FormCollection collection)
        {
            try
            {
                // The try holds only the redirect, so on success this always goes to Index.
                return RedirectToAction("Index");
            }
            catch
            {
                return View();
            }
        }

        //
        // GET: /Dashboard/Edit/5

        public ActionResult Edit(int id)
        {
            return View();
        }

        //
        // POST: /Dashboard/Edit/5

        [HttpPost]
        public ActionResult Edit(int id, FormCollection collection)
        {
            try
            {
                return RedirectToAction("Index");
            }
            catch
            {
                return View();
            }
        }

        //
        // GET: /Dashboard/Delete/5

        public ActionResult Delete(int id)
        {
            return View();
        }

        //
        // POST: /Dashboard/Delete/5

        [HttpPost]
        public ActionResult Delete(int id, FormCollection collection)
        {
            try
            {
                return RedirectToAction("Index");
            }
            catch
            {
                return View();
            }
        }
    }
}
