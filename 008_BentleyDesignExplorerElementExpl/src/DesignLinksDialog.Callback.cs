using System;
using System.Runtime.InteropServices;

namespace Bentley.DesignExplorer.ElementExplorer
{
    using Bentley.DesignLinks;

    public partial class DesignLinksDialog
    {
        /// <summary>
        /// The native function (its address) told of each picked link; 0: none.
        /// </summary>
        protected long m_selectCallback;

        [UnmanagedFunctionPointer (CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        delegate int SelectCallback (string nodePath);

        /// <summary>
        /// Tells the native select function, when one is set, the path of the picked link leaf.
        /// </summary>
        private void ReturnDataToCallback (ILinkTreeNode node)
        {
            if (0 == m_selectCallback || null == m_currentNode)
                return;
            NavDgnLinkLeaf leaf = m_currentNode.DomainAdapter as NavDgnLinkLeaf;
            if (null == leaf)
                return;
            SelectCallback callback = (SelectCallback) Marshal.GetDelegateForFunctionPointer (new IntPtr (m_selectCallback), typeof (SelectCallback));
            callback (leaf.GetHybridPath (m_currentNode));
        }
    }
}
