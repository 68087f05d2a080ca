// Stand-in for MyUILib.WinFormsUI.Docking.DockContent (a docking suite's window, not to be had
// here): a plain Form, which is what the SMS form needs of it.
namespace MyUILib.WinFormsUI.Docking
{
    public class DockContent : System.Windows.Forms.Form
    {
    }
}
