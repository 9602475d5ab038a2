using System;
using System.Collections.Generic;

namespace Bentley.DesignExplorer.ElementExplorer
    {
    /// <summary>
    /// This class stores the DgnFile[dgnmodelview]Wrappers for the many different NavigatorNodes
    /// so that we can identify and map between a node and its associated DgnFileNavigatorWrapper.
    /// 
    /// </summary>
    public class DgnFileRegistry : IDisposable
        {
        #region Constructor, Destructor & IDispose Implementation
        public DgnFileRegistry()
            {
            // Each call wraps the pointer in a fresh DgnFileWrapper, so an entry is found again
            // only if two wrappers around the same file compare equal and give the same hash code.
            m_registry = new Dictionary<DgnFileWrapper, NavigatorNode>();
            }

        protected virtual void Dispose (bool disposing)
            {
            if (disposing)
                {
                if (null != m_registry)
                    {
                    IDisposable disp = m_registry as IDisposable;
                    if (null != disp)
                        disp.Dispose();

                    // After disposal the other members dereference a null registry, so they must
                    // not be called once Dispose has run.
                    m_registry = null;
                    }
                }
            }

		public void Dispose ()
		    {
		    Dispose (true);
            GC.SuppressFinalize(this);
		    }

        #endregion

        #region Public Interface
        /// <summary>
        /// Registers the node's file object with this class.
        /// </summary>
        ///
        /// <param name="nodeIn"> The node to be registered. </param>
        public unsafe void RegisterNode (NavigatorNode nodeIn, DgnFile* fileObjIn)
            {
            // A null node or null file pointer is ignored without error.
            if ((null != nodeIn) && (0 != (long)fileObjIn))
                {
                DgnFileWrapper fileWrapper = new DgnFileWrapper (fileObjIn);
                // The first node registered for a file wins; registering the same file again keeps
                // the earlier node.
                if (!m_registry.ContainsKey (fileWrapper))
                    m_registry.Add (fileWrapper, nodeIn);
                }
            }

        /// <summary>
        /// Un-registers the node's file object for the passed in dgn file.
        /// </summary>
        ///
        /// <param name="fileObjIn"> The file object to be de-registered. </param>
        public unsafe void DeregisterNode (DgnFile* fileObjIn)
            {
            if (0 != (long)fileObjIn)
                {
                DgnFileWrapper fileWrapper = new DgnFileWrapper (fileObjIn);
                // Removing a file that was never registered does nothing.
                m_registry.Remove (fileWrapper);
                }
            }
        
        /// <summary>
        /// Gets the appropriate NavigatorNode for the given file IFF that file
        /// has been registered, otherwise returns null.
        /// </summary>
        ///
        /// <param name="fileObjIn"> The file object for the node to be got. </param>
        ///
        /// <returns> The registered node or null. </returns>
        public unsafe NavigatorNode GetNode (DgnFile* fileObjIn)
            {
            if (0 == (long)fileObjIn)
                return null;

            DgnFileWrapper fileWrapper = new DgnFileWrapper (fileObjIn);
            // Checking first returns null where the indexer would throw KeyNotFoundException.
            if (!m_registry.ContainsKey (fileWrapper))
                return null;

            return m_registry[fileWrapper];
            }

        #endregion
        #region Private Members
        private Dictionary<DgnFileWrapper, NavigatorNode> m_registry;
        #endregion
        }
    }
