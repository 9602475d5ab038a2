// Stand-in for the UI control library: the library's push button, a WinForms button.
namespace Bentley.UI.Controls.WinForms
{
    public class BButton : System.Windows.Forms.Button
    {
    }
}
