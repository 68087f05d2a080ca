// Stand-in for WeifenLuo.WinFormsUI.Docking.DockContent (DockPanel Suite's docking window; its
// package, DockPanelSuite, is not served here): a plain Form, which is what the SMS form needs of it.
namespace WeifenLuo.WinFormsUI.Docking
{
    public class DockContent : System.Windows.Forms.Form
    {
    }
}
