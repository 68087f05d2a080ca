/*
 * Adds HandleErrorAttribute to every action, so unhandled exceptions render the Error view when
 * custom errors are enabled.
 */
using System.Web;
using System.Web.Mvc;

namespace school_management_System_mvc
{
    public class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleErrorAttribute());
        }
    }
}
