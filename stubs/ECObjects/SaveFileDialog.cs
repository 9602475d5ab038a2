// Stand-in for the EC framework's UI: the repository save dialog.
namespace Bentley.EC.Controls
{
    public class SaveFileDialog : FileDialog
    {
    }
}
