using System;
using System.Windows.Forms;

namespace Bentley.ViewAttributesDialog.Core
{
    abstract partial class CoreViewAttributesGroupPanel
    {
        // The help text of the control under the mouse shows as the host's flyover message; leaving clears it.
        void SetHelpTextForControl_MouseEnter(object sender, EventArgs args)
        {
            string helpText;
            if (m_helpTextMap.TryGetValue((Control)sender, out helpText) && null != helpText)
                NativeMethods.mdlOutput_flyoverMsgW(helpText);
        }

        void SetHelpTextForControl_MouseLeave(object sender, EventArgs args)
        {
            NativeMethods.mdlOutput_flyoverMsgW(String.Empty);
        }
    }
}
