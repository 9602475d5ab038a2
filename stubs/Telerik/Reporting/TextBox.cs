// Stand-in for the Telerik reporting library: a plain text box.
namespace Telerik.Reporting
{
    public class TextBox : TextItemBase
    {
    }
}
