// Stand-in for the Telerik reporting library: a text box whose value may hold simple HTML (tags are read as text
// breaks: <br> and </p> break the line, other tags are dropped).
namespace Telerik.Reporting
{
    public class HtmlTextBox : TextItemBase
    {
    }
}
