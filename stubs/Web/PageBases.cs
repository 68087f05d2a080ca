// Stand-in for the company's sign-in page bases (Lenovo.Web.UI.Page, DLX.Web.UI.Page and
// Evritra.Web.UI.Page), outside code that cannot be had here. The pages use only
// CurrentUserCode, the signed-in operator's code. This stand-in has no sign-in page: it takes the
// code given once as ?smsuserid= and keeps it in the session (Session["UserID"], as the
// messaging program's own UserOpenMessage page does).
using System.Web;

namespace Lenovo.Web.UI
{
    public class Page : System.Web.UI.Page
    {
        public string CurrentUserCode
        {
            get { return SignIn.CurrentUserCode(); }
        }

        protected override void OnInit(System.EventArgs e)
        {
            SignIn.CurrentUserCode();
            base.OnInit(e);
        }
    }
}

namespace Lenovo.Web.UI.DataControls
{
    // MessageFromUser imports this namespace; nothing of it is used.
    internal class DataControlsNamespace
    {
    }
}

namespace DLX.Web.UI
{
    public class Page : System.Web.UI.Page
    {
        public string CurrentUserCode
        {
            get { return Lenovo.Web.UI.SignIn.CurrentUserCode(); }
        }

        protected override void OnInit(System.EventArgs e)
        {
            Lenovo.Web.UI.SignIn.CurrentUserCode();
            base.OnInit(e);
        }
    }
}

namespace Evritra.Web.UI
{
    public class Page : System.Web.UI.Page
    {
        public string CurrentUserCode
        {
            get { return Lenovo.Web.UI.SignIn.CurrentUserCode(); }
        }
    }
}

namespace Lenovo.Web.UI
{
    static class SignIn
    {
        public static string CurrentUserCode()
        {
            var context = HttpContext.Current;
            string given = context.Request.QueryString["smsuserid"];
            if (!string.IsNullOrEmpty(given))
                context.Session["UserID"] = given;
            return context.Session["UserID"] as string;
        }
    }
}
