// Stand-in for the UI control library: the state flags of an icon toggle.
using System;

namespace Bentley.UI.Controls.WinForms
{
    [Flags]
    public enum IconToggleState
    {
        Unchecked = 0,
        Checked = 1,
    }
}
