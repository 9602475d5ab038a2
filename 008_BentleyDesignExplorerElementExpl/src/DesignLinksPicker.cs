namespace Bentley.DesignExplorer.ElementExplorer
{
    using System;
    using Bentley.DesignLinks;
    using Bentley.UI.Controls.WinForms;
    using System.Runtime.InteropServices;

    public class DesignLinksPicker : IDisposable
    {
        private DesignLinksDialog m_dialog;
        private ILinkTree m_linkTree;
        private OnSelectTreeNode m_linkSelectionDelegate;

        public void ReloadLinkTree( NavigatorTree tree )
        {
            // tree must not be null.
            tree.Reload();
        }

        private void ClosePopup()
        {
            if (null != m_dialog)
            {
                // Does nothing when no dialog exists.
                m_dialog.DestroyTopLevelForm();
            }
        }

        /// <summary>
        /// Constructor when called from an external call, rather than the UI
        /// </summary>
        /// <param name="treeIn">Link tree associate with this instance</param>
        public DesignLinksPicker(ILinkTree treeIn)
		{
			m_dialog = null;
			// May be null when the instance is created by the parameterless constructor.
			m_linkTree = treeIn;
            m_linkSelectionDelegate = null;
		}

        /// <summary>
        /// Constructor when called from the UI
        /// </summary>
        public DesignLinksPicker()
        {
            m_dialog = null;
            m_linkTree = null;
            m_linkSelectionDelegate = null;
        }

		~DesignLinksPicker()
		{
			Dispose(false);
		}

		/// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or
        /// resetting unmanaged resources.
        /// </summary>
        protected virtual void Dispose([MarshalAs (UnmanagedType.U1)] bool disposing)
        {
			if (disposing)
            {
                // We must dispose managed resources if called from Dispose()
                if ( null != m_dialog)
                {
                    // The dialog is disposed only on the explicit Dispose path, never from the
                    // finalizer.
                    m_dialog.Dispose();
                }
            }
            else
            {
                // We're being Finalized, so do NOT touch any managed objects!!!
            }
        }

		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing, or
		/// resetting unmanaged resources.
		/// </summary>
		public void Dispose ()
		{
			Dispose(true);

			System.GC.SuppressFinalize(this);
		}


        #region Getters and setters

        public OnSelectTreeNode TreeNodeSelected
        {
			get	{ return m_linkSelectionDelegate; }
            set { m_linkSelectionDelegate = value; }
        }
		
		#endregion

		#region Close popups

		/// <summary>
		/// This function closes the top level GUI window popup that contains the
		/// project index (e.g. the folder tree view).
		/// </summary>
		public void CloseProjectIndexPopup()
		{
            // All three close methods share ClosePopup, so each one closes the single dialog
            // whichever tree it shows.
            ClosePopup();
		}

        public void CloseBookmarksPopup()
		{
            ClosePopup();
        }

		public void CloseAnnotationLinksPopup()
		{
            ClosePopup();
        }

		private DesignLinksDialog Dialog
		{
			get
			{
				return m_dialog;
			}
			set
			{
				m_dialog = value;
			}
		}

		#endregion
    }
}
