/*
 * Declares the controls of a page and subscribes a Page_Load that contains no statements to the
 * Load event. Requests therefore get only the default System.Web.UI.Page processing.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace SMS.UI
{
    public class ReadDataConfig : System.Web.UI.Page
    {
        protected TextBox TextBox1;
        protected TextBox TextBox2;
        protected Button Button2;
        protected Label Label1;
        protected Label Label2;
        protected Button btn_Save;
        protected Label Label3;
        protected DropDownList DropDownList1;
        protected DataGrid DataGrid1;

        private void Page_Load(object sender, EventArgs e)
        {

        }

        protected override void OnInit(EventArgs e)
        {
            // Subscribes the Load handler before base.OnInit runs.
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new EventHandler(this.Page_Load);
        }
    }
}
