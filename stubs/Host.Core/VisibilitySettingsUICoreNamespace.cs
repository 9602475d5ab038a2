// Stand-in for the host program: the parts import the namespace Bentley.MicroStation.WinForms.VisibilitySettingsUI.Core and call none of its
// members; this type only makes the namespace exist.
namespace Bentley.MicroStation.WinForms.VisibilitySettingsUI.Core
{
    public static class VisibilitySettingsUICoreNamespace
    {
    }
}
