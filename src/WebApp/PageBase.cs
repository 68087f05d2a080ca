/*
 * A shared base page for the app's pages that adds nothing to its parent.
 */
namespace SMS.Common
{
	public class PageBase : Lenovo.Web.UI.Page
	{
		public PageBase()
		{
		}
	}
}
