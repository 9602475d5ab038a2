// Stand-in for the host program: one attachment's entry in a view's level-mask tree, with the attachments below it.
using System;

namespace Bentley.Internal.MicroStation
{
    public class LMTreeEntry
    {
        public LMTreeEntry (string displayName, long attachmentID, IntPtr levelMaskModelRef)
        {
            DisplayName = displayName;
            AttachmentID = attachmentID;
            LevelMaskModelRef = levelMaskModelRef;
            ReferenceState = LMReferenceState.NoFilterExists;
        }

        public string DisplayName { get; private set; }

        public long AttachmentID { get; private set; }

        /// <summary>The attachment's model (DgnModelRef*).</summary>
        public IntPtr LevelMaskModelRef { get; private set; }

        public LMReferenceState ReferenceState { get; set; }

        /// <summary>The tree of the attachments nested below this one; null: none.</summary>
        public LevelMaskTreeHandle Child { get; set; }

        public LevelMaskTreeHandle GetChild ()
        {
            return Child;
        }
    }
}
