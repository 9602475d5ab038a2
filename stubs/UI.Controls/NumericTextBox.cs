// Stand-in for the UI control library: a text box for numbers (the parts only declare it).
using System.Windows.Forms;

namespace Bentley.UI.Controls.WinForms
{
    public class NumericTextBox : TextBox
    {
    }
}
