using System.Windows.Forms;

using Bentley.Ustn.Relationship;
using Bentley.ECObjects.UI;
using Bentley.ECObjects.Properties;
using Bentley.ECObjects.DgnECManager;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Units;
using Bentley.ECObjects.XML;
using Bentley.Ustn;

using Bentley.Internal.MicroStation.Mdl;
using Bentley.Internal.MicroStation.Runtime;
using Bentley.Internal.MicroStation;
using Bentley.Internal.InteropServices;
using ustn;
using Bentley.Internal.MicroStation.Elements;
using Bentley.Internal.MicroStation.ApplicationModel;
using Bentley.Geometry;

namespace Bentley.Properties.APProperties
{
    /// <summary>
    /// This class defines behaviors of a data item node.
    /// </summary>
    partial class DataItemNode : DataBaseNode
    {
        private int m_currentId;
        private int m_dimensionId;
        private MonikerType m_monikerType;

        /// <summary>
        /// Gets an unowned local dictionary of this data item node.
        /// </summary>
        /// <param name="gvd">
        /// The returned pointer to the unowned local dictionary of this data item node.
        /// </param>
        /// <returns>true if found; false otherwise.</returns>
        public unsafe bool GetLocalDictionary(GlobalVariableDictionary* gvd)
        {
            return false;
        }
      
        /// <summary>
        /// Gets the unowned history node owned by a feature node that is on top of this data item of a feature of an element
        /// in display order.
        /// </summary>
        /// <param name="history">Returned the unowned history node of the feature of the element.</param>
        /// <returns>true if found; false otherwise.</returns>
        public unsafe bool GetHistoryNode(HistoryNode* history)
        {
            // Every accessor that reaches the owning feature uses an "as" cast, so a parent of any
            // other type is treated the same as no parent.
            if (null != Parent as FeatureNode)
            {
                return (Parent as FeatureNode).GetHistoryNode(history);
            }
            return false;
        }

        /// <summary>
        /// Synchronizes this data item to its element through the owning feature node.
        /// </summary>
        /// <returns>true if the operation succeeds; false if this item is locked or the operaton fails.</returns>
        public override bool SynchrToElement()
        {
            // A locked item is refused before delegation, and IsLocked reports true when there is
            // no owning feature, so an orphaned item never synchronizes.
            if (IsLocked) return false;
            if (null != Parent as FeatureNode)
            {
                return (Parent as FeatureNode).SynchrToElement();
            }
            return false;
        }

        /// <summary>
        /// Gets the feature node owning this data item.
        /// </summary>
        public FeatureNode FeatureNode
        {
            get
            {         
                return Parent as FeatureNode;
            }
        }

        /// <summary>
        /// Gets the trackable feature id of this data item or -1.
        /// </summary>
        public int FeatureId
        {
            get
            {
                if (null != Parent as FeatureNode)
                {
                    // The feature's identifier, not this item's own CurrentId, is what identifies
                    // the trackable feature.
                    return (Parent as FeatureNode).CurrentId;
                }
                // -1 means this item has no owning feature node.
                return -1;
            }                        
        }

        /// <summary>
        /// Gets the element node owning this data item.
        /// </summary>
        public ApmElemNode ElementNode
        {
            get
            {
                // The element node is the grandparent: element node, then feature node, then this
                // data item.
                return (null == Parent ? null : Parent.Parent as ApmElemNode);
            }
        }

        /// <summary>
        /// Gets the current identifier of this data item.
        /// </summary>
        public int CurrentId
        {
            get
            {
                return m_currentId;
            }
        }

        /// <summary>
        /// Gets the dimension identifier of this data item.
        /// </summary>
        public int DimensionId
        {
            get
            {
                return m_dimensionId;
            }
        }

        /// <summary>
        /// Determines if this data item is visible.
        /// </summary>
        public unsafe bool IsVisible
        {
            get
            {        
                return NativeMethods.dim_isViewable(Dimension);
            }
        }

        /// <summary>
        /// Determines if this data item is read-only or not.
        /// </summary>
        public unsafe bool IsReadOnly
        {
            get
            {     
                // The item is writable only when the dimension is editable and the owner is
                // unlocked; either condition alone makes it read-only.
                return (NativeMethods.dim_getEditable(Dimension) && !IsLocked) ? false : true;
            }
        }

        /// <summary>
        /// Determines if this data item is for monikers.
        /// </summary>
        public bool IsMoniker
        {
            get
            {
                // Any moniker type other than Unknown marks this item as a moniker.
                return (MonikerType.Unknown == m_monikerType) ? false : true;
            }
        }

        /// <summary>
        /// Determines the moniker type of this datat item.
        /// </summary>
        public MonikerType MonikerType
        {
            get
            {
                return m_monikerType;
            }
        }

        /// <summary>
        /// Gets the element encapsulated in this data item.
        /// </summary>
        public override ElementEx Element
        {
            get
            {
                ElementEx elmEx;
                if (null != Parent as FeatureNode)
                {
                    elmEx = (Parent as FeatureNode).Element;
                }
                else
                {
                    // Without an owning feature this returns a fresh wrapper with the max-value id
                    // and no model reference, never null, so callers need no null check.
                    elmEx = new ElementEx();
                }
                return elmEx;
            }             
        }

        /// <summary>
        /// Determines if the owner element of this data item is locked.
        /// </summary>
        public override bool IsLocked
        {
            get
            {       
                if (null != Parent as FeatureNode)
                {
                    return (Parent as FeatureNode).IsLocked;
                }
                // An item with no owning feature reports itself as locked, which blocks editing
                // and synchronization.
                return true;
            }
        }

        /// <summary>
        /// Determines if this data item is modified or not.
        /// </summary>
        public override unsafe bool IsModified
        {
            get
            {
                return NativeMethods.dataItem_isModified(Dimension);
            }
        }
    }
}
