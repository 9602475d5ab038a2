using System;
using System.Collections.Generic;
using Bentley.Ustn;


namespace Bentley.DesignExplorer.ElementExplorer
    {
    /// <summary>
    /// Provides the actual Dll data structures to make use of.
    /// </summary>
    public class ModelRefNodeRegistry : GenericRegistry<IntPtr>
        {
        /// <summary>
        /// Registers a new attachment.
        /// </summary>
        /// <param name="nodeIn">associating node to be registered.</param>
        /// <param name="elementValIn">the attachment element pointer.</param>
        public unsafe void RegisterNode(NavigatorNode nodeIn, DgnModelRef* elementValIn)
            {
            // The registry is keyed by the pointer's address. Registering, deregistering and
            // lookup must all use the same DgnModelRef pointer.
            IntPtr newPtr = new IntPtr(elementValIn);
            base.RegisterNode(nodeIn, newPtr);

            }

        /// <summary>
        /// Deregisters the attachment.
        /// </summary>
        /// <param name="nodeIn">associated node.</param>
        /// <param name="elementValIn">the attachment element pointer.</param>
        public unsafe void DeregisterNode(NavigatorNode nodeIn, DgnModelRef* elementValIn)
            {
            // Must receive the same pointer used at registration, or the entry is not matched.
            IntPtr newPtr = new IntPtr(elementValIn);
            base.DeregisterNode(nodeIn, newPtr);

            }

        /// <summary>
        /// The node corresponding to the specified model reference.
        /// </summary>
        /// <param name="elementValIn">the attachment element pointer.</param>
        /// <returns></returns>
        public unsafe NavigatorNode GetNode(DgnModelRef* elementValIn)
            {
            // The lookup compares addresses only.
            IntPtr newPtr = new IntPtr(elementValIn);
            return base.GetNode(newPtr);
            }

        }

    /// <summary>
    /// Provides the actual DLL data structures to make use of.
    /// </summary>
    public class DgnCacheNodeRegistry : GenericRegistry<IntPtr>
        {
        /// <summary>
        /// Registers a new node.
        /// </summary>
        /// <param name="nodeIn">associating node to be registered.</param>
        /// <param name="elementValIn">the DgnCache pointer.</param>
        public unsafe void RegisterNode(NavigatorNode nodeIn, DgnCache* elementValIn)
            {
            // One DgnCache address can map to several nodes; GetNodes returns all of them.
            IntPtr newPtr = new IntPtr(elementValIn);
            base.RegisterNode(nodeIn, newPtr);

            }

        /// <summary>
        /// Deregisters the node.
        /// </summary>
        /// <param name="nodeIn">associated node.</param>
        /// <param name="elementValIn">the DgnCache pointer.</param>
        public unsafe void DeregisterNode(NavigatorNode nodeIn, DgnCache* elementValIn)
            {
            // Must receive the same DgnCache pointer that was registered for this node.
            IntPtr newPtr = new IntPtr(elementValIn);
            base.DeregisterNode(nodeIn, newPtr);

            }

        /// <summary>
        /// The node(s) corresponding to the specified DgnCache.
        /// </summary>
        /// <param name="elementValIn">the DgnCache pointer.</param>
        /// <returns></returns>
        public unsafe List<NavigatorNode> GetNodes(DgnCache* elementValIn)
            {
            // The lookup compares addresses only.
            IntPtr newPtr = new IntPtr(elementValIn);
            return base.GetNodes(newPtr);
            }
        }
    }
