/*
 * Tree node for one feature under an element node. It owns a native edit element handle and
 * exposes the tool name, the current id and whether the tool is loaded. Its element and lock state
 * come from its parent; with no parent it is locked and hands out a new ElementEx. Disposal frees
 * the native handle first, then lets the base dispose the children in a finally block.
 */
using System;
using System.Runtime.InteropServices;

using Mstn = Bentley.Internal.MicroStation;

using Ustn = Bentley.Ustn;
using Bentley.Ustn.Editor;
using Bentley.Ustn.Element;
using Bentley.Ustn.Relationship;
using Bentley.Ustn.ExceptionHandling;

using System.Windows.Forms;


using Bentley.ECObjects.UI;
using Bentley.ECObjects.Instance;

namespace Bentley.Properties.APProperties
    {
    partial class FeatureNode : DataBaseNode
        {
	#region Construct Destruct
        unsafe void InitIcons(HistoryNode* history)
            {

            }
        #endregion

        #region DestroyHandler

        /// <summary>
        /// The pointer is nulled after freeing, so a second call does nothing.
        /// </summary>
        unsafe void DestroyHandler ()
            {
            if (null != m_pElEvaluate)
                {
                global::Module1.DestroyEditElemHandle (m_pElEvaluate, 1u);
                m_pElEvaluate = null;
                }
            }

	void DestroyManaged ()
	    {
	    DestroyHandler ();
	    }

        #endregion

	#region IDisposable members

        /// <summary>
        /// Releases the native evaluation element, then disposes the base node.
        /// </summary>
        /// <param name="disposing">true when called from Dispose()
        /// </param>
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
            if (disposing)
                {
                try
                    {
		    DestroyManaged ();
		    }
		finally
		    {
		    // Runs even if freeing the handle throws, so the children are still disposed.
		    base.Dispose (true);
		    }
                }
            else
                {
                try
                    {
		    DestroyHandler ();
		    }
		finally
		    {
		    base.Dispose (false);
		    }
                }
            }
        #endregion

        ////////////////////////////////////////////////////////////
        #region Members

        string m_toolName;
        unsafe DimensionsEx* m_pDimensions;
        unsafe EditElemHandle* m_pElEvaluate;
        /// <summary>
        /// Read by ApmElemNode.IsLocked, where false locks the parent element node.
        /// </summary>
        bool m_toolLoaded;
        int m_currentId;

        #endregion

        /////////////////////////////////////////////////////////////
        #region dictionary

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetLocalDictionary(GlobalVariableDictionary* gvd)
	    {
	    // Always returns false and never reads gvd.
	    return false;
	    }

	[return: MarshalAs(UnmanagedType.U1)]
        public override bool SynchrToElement()
            {
	    // Nothing is written back from this node.
	    return false;
            }
	#endregion

        //////////////////////////////////////////////////////////////
	#region Access

	public string ToolName { get { return m_toolName; } }
        public int CurrentId { get { return m_currentId; }}
	/// <summary>
	/// Null when the parent is missing or is not an ApmElemNode. LocatorEnabler then fails for this
	/// feature.
	/// </summary>
	public ApmElemNode ElementNode { get { return Parent as ApmElemNode; }}
	public bool IsToolLoaded { [return: MarshalAs(UnmanagedType.U1)] get { return m_toolLoaded; } }

        public override ElementEx Element { get
	    {
	    if (null != Parent) return Parent.Element;
	    // With no parent, returns a new ElementEx on each read.
	    return new ElementEx ();
	    }
	    }

        public override bool IsLocked
            {
            [return: MarshalAs(UnmanagedType.U1)]
            get
                {

		if (null != Parent) return Parent.IsLocked;
                // A feature node with no parent is locked. ElementNode, by contrast, falls back to
                // its element's lock.
                return true;
		}
	    }

	#endregion
        }
    }
