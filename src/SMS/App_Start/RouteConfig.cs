using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace SMS
{
    public class RouteConfig
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            // Registered first because routes match in order, so .axd handler requests skip MVC
            // before the pattern below claims them.
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

            // An empty path resolves to Dashboard/Index, and id may be left out.
            routes.MapRoute(
                name: "Default",
                url: "{controller}/{action}/{id}",
                defaults: new { controller = "Dashboard", action = "Index", id = UrlParameter.Optional }
            );

            routes.MapRoute(
                    name: "Login",
                    url: "{controller}/{action}/{id}",
                    defaults: new { controller = "LoginController", action = "UserLogin", id = UrlParameter.Optional }
                );

            routes.MapRoute(
                    name: "Validation",
                    url: "{controller}/{action}/{id}",
                    defaults: new { controller = "Validation", action = "IsUnique", id = UrlParameter.Optional }
                );
        }
    }
}
