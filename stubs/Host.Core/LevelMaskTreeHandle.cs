// Stand-in for the host program: the level-mask tree of a view (or of one attachment): its entries in order.
using System;
using System.Collections.Generic;

namespace Bentley.Internal.MicroStation
{
    public class LevelMaskTreeHandle : IDisposable
    {
        private readonly List<LMTreeEntry> m_entries = new List<LMTreeEntry> ();

        public LevelMaskTreeHandle (IntPtr parentModelRef, LMTreeEntry ownEntry)
        {
            ParentModelRef = parentModelRef;
            OwnEntry = ownEntry;
        }

        /// <summary>The model (DgnModelRef*) whose attachments the entries are.</summary>
        public IntPtr ParentModelRef { get; private set; }

        /// <summary>The entry this tree hangs below; null for a view's top tree.</summary>
        public LMTreeEntry OwnEntry { get; private set; }

        public IList<LMTreeEntry> Entries
        {
            get { return m_entries; }
        }

        public LMTreeEntry GetLMTreeEntry ()
        {
            return OwnEntry;
        }

        /// <summary>The handle holds nothing native to let go.</summary>
        public void Dispose ()
        {
        }

        public LevelMaskTreeIterator GetIterator ()
        {
            return new LevelMaskTreeIterator (m_entries);
        }

        /// <summary>Takes the reference state of the given entry for the entry of the same attachment, at any depth.</summary>
        public bool ModifyReferenceState (LMTreeEntry entryIn)
        {
            foreach (LMTreeEntry entry in m_entries)
            {
                if (entry.AttachmentID == entryIn.AttachmentID && entry.LevelMaskModelRef == entryIn.LevelMaskModelRef)
                {
                    entry.ReferenceState = entryIn.ReferenceState;
                    return true;
                }
                if (null != entry.Child && entry.Child.ModifyReferenceState (entryIn))
                    return true;
            }
            return false;
        }
    }
}
