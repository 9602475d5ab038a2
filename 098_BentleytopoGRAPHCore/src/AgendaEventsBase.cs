using Bentley.Civil;
using Bentley.Civil.DTM;
using Bentley.ECObjects.Instance;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Bentley.topoGRAPH.Core
{
    /// <summary>
    /// Base for handling the modification of items in an "agenda".
    /// An agenda is a collection of elements with a common purpose,
    /// such as all the objects in a features file.
    /// </summary>
    public abstract class AgendaEventsBase : IDisposable
    {
        /// <summary>
        /// This enum lists all the operations that modify agenda items.
        /// </summary>
        public enum AgendaOperation : int
        {
            /// <summary>
            /// Not specified
            /// </summary>
            NotSpecified = 0,

            /// <summary>
            /// Translate
            /// </summary>
            Translate = 1,

            /// <summary>
            /// Scale
            /// </summary>
            Scale = 2,

            /// <summary>
            /// Rotate
            /// </summary>
            Rotate = 3,

            /// <summary>
            /// Mirror
            /// </summary>
            Mirror = 4,

            /// <summary>
            /// Array
            /// </summary>
            Array = 5,

            /// <summary>
            /// Stretch
            /// </summary>
            Stretch = 6,

            /// <summary>
            /// Delete
            /// </summary>
            Delete = 7,
            
            /// <summary>
            /// Clipboard
            /// </summary>
            Clipboard = 8,

            /// <summary>
            /// Drag and drop
            /// </summary>
            DragDrop = 9,

            /// <summary>
            /// Change item attributes, level, etc.
            /// </summary>
            ChangeAttrib = 10,

            /// <summary>
            /// File fence operation
            /// </summary>
            FileFence = 11
        }

        /// <summary>
        /// This enum lists the flavors of the many CAD commands 
        /// that use the same function for construction
        /// </summary>
        public enum AgendaModify : int
        {
            /// <summary>
            /// Modify the original
            /// </summary>
            Orig = 0,

            /// <summary>
            /// Copy the original
            /// </summary>
            Copy = 1,

            /// <summary>
            /// Modify the clipboard copy
            /// </summary>
            ClipOrig = 2,

            /// <summary>
            /// Copy the clipboard copy
            /// </summary>
            ClipCopy = 3,
        }
 
        /// <summary>
        /// Translate, scale, rotate, mirror, array, stretch, delete, clipboard, ***etc.***
        /// </summary>
        public abstract ulong[] DoModifyAgendaEntries( List<ulong> elementIds,
                                    AgendaOperation opType, AgendaModify modify );

        /// <summary>
        /// Dispose of the elements we no longer need to keep
        /// </summary>
        private void ReleaseElementLinks()
        {


        }
        

        /// <summary>
        /// Trigger for managed agenda-modify events
        /// </summary>
        /// <param name="elementIds">Ids of items selected to change</param>
        /// <param name="opType">Operation (Take a guess.)</param>
        /// <param name="modify">Copy or no copy</param>
        /// <param name="isGroupOperation">Is this one operation 
        /// to be appliued to several shapes?</param>
        public virtual void OnPreModifyAgenda( IEnumerable<UInt64> elementIds,
            AgendaOperation opType, AgendaModify modify,
            [MarshalAs(UnmanagedType.U1)]bool isGroupOperation )
        {
        }

        /// <summary>
        /// Trigger for managed agenda-modify events
        /// </summary>
        /// <param name="elementIds">Ids of items selected to change</param>
        /// <param name="opType">Operation (Take a guess.)</param>
        /// <param name="modify">Copy or no copy</param>
        /// <param name="isGroupOperation">Is this one operation 
        /// to be appliued to several shapes?</param>
        public virtual void OnPostModifyAgenda( IEnumerable<UInt64> elementIds,
            AgendaOperation opType, AgendaModify modify,
            [MarshalAs(UnmanagedType.U1)]bool isGroupOperation )
        {
        }

        /// <summary>
        /// Release resources
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
        {
          // Element links are released only on the explicit path, where disposing is true; a call
          // with false does nothing here. A subclass that overrides this method needs to call the
          // base version for the release to still run.
          if (disposing)
          {
            ReleaseElementLinks();
          }
        }
        
        /// <summary>
        /// MicroStation's call to dispose of managed resources
        /// </summary>
        public void Dispose()
        {
          // Passing true selects the branch that releases element links, so calling Dispose runs
          // the full cleanup held by Dispose(bool).
          Dispose(true);
          // Finalization is suppressed only after the cleanup has returned, so a finalizer
          // declared by a subclass does not repeat it; if Dispose(true) throws, the object stays
          // eligible for finalization.
          GC.SuppressFinalize(this);
        }
    }
}
