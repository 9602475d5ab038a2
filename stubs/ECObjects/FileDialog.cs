// Stand-in for the EC framework's UI: the base of the repository file dialogs, on a WinForms form.
namespace Bentley.EC.Controls
{
    public class FileDialog
    {
    }
}
