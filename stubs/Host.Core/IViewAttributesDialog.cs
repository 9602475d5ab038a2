// Stand-in for the host program's view-attributes plug-in interface: the dialog that hosts the plug-in groups.
namespace Bentley.MicroStation.WinForms.ViewAttributesDialogInterface
{
    public interface IViewAttributesDialog
    {
    }
}
