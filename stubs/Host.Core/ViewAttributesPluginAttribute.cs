// Stand-in for the host program's view-attributes plug-in interface: marks a group panel class that the dialog
// loads from a plug-in assembly.
using System;

namespace Bentley.MicroStation.WinForms.ViewAttributesDialogInterface
{
    [AttributeUsage (AttributeTargets.Class)]
    public sealed class ViewAttributesPluginAttribute : Attribute
    {
    }
}
