// Stand-in for the EC framework's UI: one entry of a file dialog's filter: its label and extensions ("*.dgn;*.dwg").
namespace Bentley.EC.Controls
{
    public class FilterItem
    {
        public FilterItem (string label, string extensionList)
        {
            Label = label;
            ExtensionList = extensionList;
        }

        public string Label { get; private set; }

        public string ExtensionList { get; private set; }
    }
}
