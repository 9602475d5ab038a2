/*
 * Base for managed wrappers that own one native pointer, which must be freed once, through Dispose
 * or, failing that, from the finalizer. Subclasses supply Release, which both paths reach through
 * Dispose(bool); the m_IsDisposed flag then turns later calls into no-ops and makes RawItemPtr
 * throw.
 */
using System;
using System.Runtime.InteropServices;

namespace Bentley.Civil
{
    public abstract class UnmanagedItem: IDisposable
    {
        //--------------------------------------------------------------------------------
        // Constructor(s)
        //--------------------------------------------------------------------------------
        protected UnmanagedItem(ref System.IntPtr pIItem)
        {
            m_pIItem = pIItem;
        }
        /// <summary>
        /// Leaves m_pIItem as IntPtr.Zero, so Release may later be called with Zero and must handle
        /// it.
        /// </summary>
        protected UnmanagedItem()
        {
        }
        //--------------------------------------------------------------------------------


        //--------------------------------------------------------------------------------
        // Helpers
        //--------------------------------------------------------------------------------
        [ComVisible (false)]
        public IntPtr RawItemPtr {
            get
            { 
                if (m_IsDisposed) 
                    throw new System.Exception ("This object is disposed!!");
                else
                    return m_pIItem;
            }
        }

        protected System.IntPtr m_pIItem = System.IntPtr.Zero;
        /// <summary>
        /// Gets the field by ref so an implementation can reset it; it can also run on the
        /// finalizer thread, where other managed objects may already be finalized.
        /// </summary>
        protected abstract  void Release( ref System.IntPtr pIItem );
        protected bool m_IsDisposed = false;
        //--------------------------------------------------------------------------------

        //--------------------------------------------------------------------------------
        // Destructor
        //--------------------------------------------------------------------------------

		~UnmanagedItem()
        {
            Dispose( false ); 
        }
        //--------------------------------------------------------------------------------

        //--------------------------------------------------------------------------------
        // From IDisposable interface
        //--------------------------------------------------------------------------------
		[ComVisible (false)]
        public  void Dispose ()
		{
            Dispose( true );
            // Keeps the finalizer from running later; the flag would block a second Release
            // anyway.
            GC.SuppressFinalize( this );
		}
        //--------------------------------------------------------------------------------

        //--------------------------------------------------------------------------------
		[ComVisible (false)]
        protected virtual void Dispose(  bool disposing )
        {
                // The disposing argument is never read, so both paths do the same work; this check
                // makes repeated Dispose calls harmless.
                if( !m_IsDisposed )
                {
                    Release( ref m_pIItem );
                    m_IsDisposed = true;
                }
        }
        //--------------------------------------------------------------------------------
    }
}
