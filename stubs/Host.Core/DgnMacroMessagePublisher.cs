// Stand-in for the host program: passes dialog messages about models (a reference got or lost the focus) on to
// whoever listens, as the host passes them to macros.
using System;

namespace Bentley.MicroStation
{
    public static class DgnMacroMessagePublisher
    {
        public enum DialogMessagePublishKinds
        {
            ReferenceFileFocused = 1,
            ReferenceModelLostFocus = 2,
        }

        /// <summary>Raised for each message sent: its kind and the model (DgnModelRef*).</summary>
        public static event Action<DialogMessagePublishKinds, IntPtr> DialogMessageSent;

        public static unsafe void SendDialogMessage (DialogMessagePublishKinds kind, Bentley.Ustn.DgnModelRef* modelRef)
        {
            Action<DialogMessagePublishKinds, IntPtr> handler = DialogMessageSent;
            if (null != handler)
                handler (kind, (IntPtr) modelRef);
        }
    }
}
