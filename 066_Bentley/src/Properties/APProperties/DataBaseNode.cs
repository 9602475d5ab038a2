/*
 * Base of the property tree. Each node holds a name, a tag, a parent link and a child list created
 * on demand, and answers lock, modification and property-pane queries. Modification checks and
 * lock-change notices walk the tree recursively through Children, and Dispose walks it the same
 * way, disposing each non-null child. Parent and Children are separate fields: adding to Children
 * does not set Parent, so callers must set both.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Mstn = Bentley.Internal.MicroStation;

using Ustn = Bentley.Ustn;
using Bentley.Ustn.Editor;
using Bentley.Ustn.Element;
using Bentley.Ustn.Relationship;
using Bentley.Ustn.ExceptionHandling;

using Elements = Bentley.Internal.MicroStation.Elements;
using Applications = Bentley.Internal.MicroStation.Applications;

using System.Windows.Forms;


using Bentley.ECObjects.UI;
using Bentley.ECObjects.Instance;

namespace Bentley.Properties.APProperties
    {
    abstract partial class DataBaseNode : IDisposable
	{
        /// <summary>
        /// Created only on the first read of Children. Until then, disposal skips it.
        /// </summary>
        System.Collections.Generic.List<DataBaseNode> m_children;
        bool m_isResolved;
        object m_tag;
        string m_name;
        DataBaseNode m_parent;

        public object Tag
            {
            get { return m_tag; }
            set { m_tag = value; }
            }

        public string Name {
            get { return m_name; }
            set { m_name = value; }
            }
        public DataBaseNode Parent
            {
            get { return m_parent; }
            set { m_parent = value; }
            }
        public List <DataBaseNode> Children
            {
            get
                {
                // Never returns null, so callers can iterate without a check.
                if (null == m_children) m_children = new List <DataBaseNode> ();
                return m_children;
                }
            }
        public bool IsResolved
            {
            [return: MarshalAs(UnmanagedType.U1)] get { return m_isResolved; }
            // Every set, even to the same value, notifies this node and all its descendants
            // through OnLockChanged.
            [param: MarshalAs(UnmanagedType.U1)] set {m_isResolved = value; OnLockChanged ();}
            }
        
        // Utility
        public Mstn.ModelReference ModelRef
            {
            get
                {
                // In this base class Element never returns null, so the active-model fallback is
                // reached only through an override that returns null.
                if (null != Element) return Element.ModelRef;
                return Mstn.ModelReference.Active;
                }
            }

        public virtual ElementEx Element
            {
            get
                {
                // Returns a new ElementEx on every read, so changes made to one are not kept
                // between reads.
                return new ElementEx ();
                }
            }

	public abstract bool IsLocked
	    {
	    [return: MarshalAs(UnmanagedType.U1)]
	    get;
	    }

	// To synchr node into element
        public virtual bool IsModified
            {
            [return: MarshalAs(UnmanagedType.U1)]
            get
                {
                foreach (DataBaseNode node in Children)
                    {
                    // True as soon as any descendant reports a change; null children are skipped.
                    if (null != node && node.IsModified) return true;
                    }
                return false;
                }
            }

	// Synchr back
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool SynchrToElement()
            {
            // Base nodes have nothing to write back and report false.
            return false;
            }

	public virtual void FillChildren()
	    {
	    }

	// Property pane support
	public virtual ECInstanceList Properties
	    {
	    get
		{
		// Properties come from the property manager for this node and pass through
		// SetPropetyAttribute before being returned.
		ECInstanceList instances = PropertyManager.Instance.GetObjectProperties(this);
		SetPropetyAttribute(instances);
		return instances;
		}
	    }


        #region lockedChanged
        public virtual void OnLockChanged()
            {
	    // Recurses depth-first. An override that does not call the base stops the notice at that
	    // node.
	    foreach (DataBaseNode child in Children)
		{
                if (null != child) child.OnLockChanged();
		}
            }
        #endregion

	#region IDisposable members

        /// <summary>
        /// Disposes the node and its children.
        /// </summary>
        /// <param name="disposing">true when called from Dispose()
        /// </param>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
            if (disposing)
                {
                // Both paths end in the same child disposal, so explicit disposal and finalization
                // behave alike at this level.
                dispose_managed_resources();
                }
            else
                {
                dispose_unmanaged_resources();
                }
            }

        /// <summary>
        /// Implementation of IDisposable interface.
        /// Released resources used by the object.
        /// </summary>
        public void Dispose()
            {
            Dispose(true);
            // Finalization is suppressed only after the whole tree below this node has been
            // disposed.
            GC.SuppressFinalize(this);
            }


        /// <summary>
        /// managed resource disposal - called through virtual Dipose(bool) method
        /// </summary>
        void dispose_managed_resources()
            {
            dispose_unmanaged_resources();
            } // end of dispose_managed_resources()

        /// <summary>
        /// unmanaged resource disposal - called through protected Dipose(bool) method
        /// </summary>
        void dispose_unmanaged_resources()
            {
	    // dispose children
            if (null != m_children)
                {
                // Each child is disposed through IDisposable, so a derived child's override, such
                // as native cleanup, also runs. The list is not cleared, so a second Dispose
                // visits the same children again.
                foreach (IDisposable id in m_children)
                    {
                    if (null != id) id.Dispose();
                    }
                }
            } // end of dispose_unmanaged_resources()
        #endregion

	}
    }
