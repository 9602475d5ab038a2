/*
 * Specialises the tree node for an element. It caches one ElementEx and takes its lock state from
 * its parent, or from that element when it has no parent. Its property list joins the node's own
 * properties with those the property manager reports for the underlying element. CellNode is an
 * element node built from a given ElementEx and adds nothing else.
 */
using System.Runtime.InteropServices;

using Mstn = Bentley.Internal.MicroStation;

using Ustn = Bentley.Ustn;
using Bentley.Ustn.Editor;
using Bentley.Ustn.Element;
using Bentley.Ustn.Relationship;
using Bentley.Ustn.ExceptionHandling;

using System.Windows.Forms;

using Elements = Bentley.Internal.MicroStation.Elements;
using Bentley.ECObjects.UI;
using Bentley.ECObjects.Instance;

namespace Bentley.Properties.APProperties
    {
    partial class ElementNode : DataBaseNode
        {
        #region Privates

        void AddOtherProperties(ECInstanceList instances)
            {
            // A null instance list makes this a no-op.
            if (null == Element || null == instances) return;
            Mstn.Elements.Element e = Element.Element;

            // The properties collected here are merged into the instances that were passed in.
            ECInstanceList instanceList = PropertyManager.Instance.GetElementProperties(e, (ECPropertyPane.PropertyCategory) (-1), false);
            // Appended after the node's own instances, so the list holds node properties first,
            // then element properties.
            if (null != instanceList)
                foreach (IECInstance instance in instanceList) instances.Add(instance);
            }
        #endregion

        #region Privates

        // Accessors to properties
        ElementEx m_element;

        #endregion

        #region Access
        public override ElementEx Element { get
            {
            // Created once per node and reused, unlike the base getter, which builds a new object
            // on every read.
            if (null == m_element) m_element = new ElementEx ();
            return m_element;
            }
            }

        #region locked

        public override bool IsLocked
            {
            [return: MarshalAs(UnmanagedType.U1)]
            get
                {
		// A parent decides first; the element's own lock is only consulted at the root.
		if (null != Parent) return Parent.IsLocked;
	
		if (null != Element) return Element.IsLocked;
		return false;
                }
            }
        #endregion

	#region property
        public override ECInstanceList Properties { get
            {
		ECInstanceList instances = PropertyManager.Instance.GetObjectProperties(this);
		if (null == instances) instances = new ECInstanceList ();

		AddOtherProperties (instances);
		SetPropetyAttribute (instances);

		// An empty list is reported as null.
		return instances.Count > 0 ? instances : null;
            }
            }

	#endregion

        #endregion // Element
        }

    #region CellNode

    class CellNode : ElementNode
        {
        public CellNode(ElementEx element) : base (element)
            {

            }
        }
    #endregion
    }
