// Stand-in for the EC framework's UI: what the user picked in a repository file dialog.
namespace Bentley.EC.Controls
{
    public enum SelectionTypes
    {
        None = 0,
        SelectFile = 1,
        CreateFile = 2,
    }
}
