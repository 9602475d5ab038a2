/*
 * A list item that holds a native viewflags pointer and releases it with NativeMethods.@delete,
 * either through Dispose or, when Dispose was never called, through the finalizer.
 */
using System;
using System.Windows.Forms;
using Bentley.UI.Controls.WinForms;
using Bentley.ViewAttributesDialog.Core;

namespace Bentley.ViewAttributesDialog.DynamicViewSettings
    {
    internal sealed class NoDisplayStyleListItem : ImageListBoxItem, IDisposable
        {
        #region Member Data
        private unsafe viewflags* m_savedViewFlags;
        #endregion // Member Data

        #region Construction/Destruction
        ~NoDisplayStyleListItem()
            {
            Dispose(false);
            }
                
        /// <summary>
        /// Both paths end in InternalFinalize, so explicit disposal and finalization free the same
        /// pointer.
        /// </summary>
        protected void Dispose(bool disposing)
            {
            if (disposing)
                {
                InternalDispose();
                }
            else
                {
                InternalFinalize();
                }
            }

        private void InternalDispose()
            {
            InternalFinalize();
            }

        unsafe private void InternalFinalize()
            {
            NativeMethods.@delete(this.m_savedViewFlags);
            }
        #endregion
        
        #region Base Method Implementations
        /// <summary>
        /// Finalization is suppressed after the delete so the finalizer does not delete the pointer
        /// a second time.
        /// </summary>
        public sealed override void Dispose()
            {
            Dispose(true);
            GC.SuppressFinalize(this);
            }
        #endregion // Base Method Implementations
        } // class NoDisplayStyleListItem
    }
