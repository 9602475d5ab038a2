/*
 * Supplies the navigator-tree behaviour for a level-mask folder node tied to an attached DGN
 * model: its name, icon, text colour, tooltip, properties and child nodes. Each instance holds a
 * level mask tree handle, the host element and one tree entry. GetChildren walks that tree's
 * entries and makes a nested header for each entry that has its own subtree, or a leaf
 * NavLevelMask for one that does not. The host element is passed down to every child. Icon and
 * colour turn grey when the entry's reference state is NoFilterExists. A native model-ref call
 * decides whether the node can expand and whether it shows a not-loaded tooltip.
 */
using Bentley.UI.Controls.WinForms;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using System.Runtime.InteropServices;
using Bentley.Interop.MicroStationDGN;
using Bentley.Internal.MicroStation.Elements;
using Bentley.Internal.MicroStation;

namespace Bentley.DesignExplorer.ElementExplorer
{ 
    using DesignExplorer = Bentley.DesignExplorer.DesignExplorerPackage.DesignExplorer;
    /// <summary>
    /// Level mask tree folder assoicated with an attached DGN
    /// </summary>
    public partial class NavLevelMaskHeader: IGetNameHandler, IChildHandler, IDisplayImageHandler, IPropertyGenerator, IDisplayForeColorHandler, IActionGenerator, IToolTipHandler, IDisposable
    {
        /// <summary>
        /// Handed unchanged to every child node built in FillChildren and paired with the entry in
        /// GetPropertyList.
        /// </summary>
        private Bentley.Internal.MicroStation.Elements.Element m_hostElement = null; //Element for which a persistant user level mask exist.
        /// <summary>
        /// Released by Dispose(true), and supplies both the entries iterated for children and the
        /// ParentModelRef given to the native call.
        /// </summary>
        private LevelMaskTreeHandle m_levelMaskTree = null;
        /// <summary>
        /// May be null; then GetName returns null, the icon falls back to the design image, and the
        /// grey image and WindowText colour are chosen.
        /// </summary>
        private LMTreeEntry m_lmTreeEntry = null;

        public static string LEVEL_MASK_REFERENCE_STATE = "LeveLMaskReferenceState";

        /// <summary>
        /// Called with the parent model ref; CanHaveChildren tests the result for exactly 1 and
        /// GetToolTip tests it for exactly 0.
        /// </summary>
        [DllImport("stdmdlbltin.dll")]
        private static extern int mdlModelRef_getChildrenAttached(IntPtr modelRef);

        public NavLevelMaskHeader(LevelMaskTreeHandle levelMaskTree, Bentley.Internal.MicroStation.Elements.Element element, LMTreeEntry lmTreeEntry)
        {
            m_hostElement = element;
            m_levelMaskTree = levelMaskTree;
            m_lmTreeEntry = lmTreeEntry;
        }

        /// <summary>
        /// Reads the entry from the tree handle itself, rather than taking one supplied by the
        /// parent's iteration as the other constructor does.
        /// </summary>
        public NavLevelMaskHeader(LevelMaskTreeHandle levelMaskTree, Bentley.Internal.MicroStation.Elements.Element element)
        {
            m_hostElement = element;
            m_levelMaskTree = levelMaskTree;
            m_lmTreeEntry = levelMaskTree.GetLMTreeEntry();
        }
        #region  IDisposable Members

        /// <summary>
        /// Release unmanged resources
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {            
            // The tree handle is released only on an explicit Dispose; with disposing false
            // nothing is freed here.
            if (disposing)
            {
                m_levelMaskTree?.Dispose();
            }
        }

        /// <summary>
        /// Public dispose method. Will call Dispose with disposing=true to released managed and unmanaged resoucres.
        /// </summary>
        public void Dispose()
        {
            // Call the protected Dispose(bool) helper and indicate 
            // that we are explicitly disposing
            this.Dispose(true);

            // Tell the garbage collector that the object doesn't require any
            // cleanup when collected since Dispose was called explicitly.
            GC.SuppressFinalize(this);
        }
        #endregion

        #region PRIVATE METHODS
        /// <summary>
        /// Fill child nodes with LevelMaskTreeHandle that is attached as the child nodes.
        /// </summary>
        /// <param name="childNodeArrayOut"></param>
        /// <param name="parentNodeIn"></param>
        /// <param name="levelMaskTreeHandle"></param>
        /// <param name="sortPriorityIn"></param>
        /// <returns></returns>
        internal unsafe int FillChildren(List<NavigatorNode> childNodeArrayOut, NavigatorNode parentNodeIn, LevelMaskTreeHandle levelMaskTreeHandle, uint sortPriorityIn)
        {
            // If Curr() returns null on the first read, the loop is skipped, no nodes are added
            // and the method still returns 0.
            LevelMaskTreeIterator lmtreeIterator = levelMaskTreeHandle.GetIterator();

            LMTreeEntry currentEntry = lmtreeIterator.Curr();

            while (null != currentEntry)
            {
                //Ignore non attached entries
                if (0 != currentEntry.AttachmentID && 0 != (long)currentEntry.LevelMaskModelRef)
                {
                    LevelMaskTreeHandle childHandle = currentEntry.GetChild();

                    NavigatorNode childNode;
                    // An entry with its own subtree becomes another header that expands through
                    // this same code, so nesting is built one level per expansion.
                    if (null != childHandle)
                    {
                        NavLevelMaskHeader childHeader = new NavLevelMaskHeader(childHandle, m_hostElement, currentEntry);
                        childNode = new NavigatorNode(parentNodeIn.Provider, childHeader);
                    }
                    else
                    {
                        NavLevelMask childLevelMask = new NavLevelMask(currentEntry, m_hostElement);
                        childNode = new NavigatorNode(parentNodeIn.Provider, childLevelMask);
                    }
                    // Every child added in one call gets the same priority; GetChildren passes 0.
                    childNode.SetSortPriority(sortPriorityIn);
                    childNodeArrayOut.Add(childNode);
                }
                currentEntry = lmtreeIterator.Next();
            }

            // The result is fixed at 0 and GetChildren does not read it.
            return 0;
        }
        #endregion

        #region IChildHandler Members

        public virtual Boolean CanHaveChildren(NavigatorNode nodeIn)
        {
            // Only an exact return of 1 makes the node expandable; 0 or any other value reports no
            // children.
            return 1 == mdlModelRef_getChildrenAttached(m_levelMaskTree.ParentModelRef);
        }

        public virtual List<NavigatorNode> GetChildren(NavigatorNode nodeIn, ChildrenType typeIn)
        {
            List<NavigatorNode> childNodeList = new List<NavigatorNode>();

            // The children type is not consulted, and each call builds new node objects.
            FillChildren(childNodeList, nodeIn, m_levelMaskTree, 0);

            return childNodeList;
        }

        #endregion

        #region IGetNameHandler Members

        public virtual string GetName(NavigatorNode nodeIn)
        {
            return m_lmTreeEntry?.DisplayName;
        }

        #endregion

        #region IDisplayImageHandler Members

        //For REference attachments
        public virtual int GetImageIndex(NavigatorNode nodeIn, ImageType imageTypeIn)
        {
            String imageName;

            // A nonzero AttachmentID picks the "Reference" image; a null entry or an ID of 0 picks
            // "DesignModel".
            if ((null != m_lmTreeEntry) && (0 != m_lmTreeEntry.AttachmentID))
            {
                // See if root is a reference
                imageName = "Reference";
            }
            else
            {
                // else, show design
                imageName = "DesignModel";
            }

            // For example, an attachment entry in state NoFilterExists gets the grey form of
            // "Reference", while a null entry always gets the grey "DesignModel".
            if (null != m_lmTreeEntry && m_lmTreeEntry.ReferenceState != LMReferenceState.NoFilterExists)
            {
                return DesignExplorer.Get().GetImageIndexFromName(nodeIn.NavigatorTree.NamedImageList, ElementExplorer.Get(), imageName);
            }
            else
            {
                return NavLevelMask.GetGreyImageIndex(nodeIn, imageName);
            }
        }

        #endregion

        #region IDisplayForeColorHandler Members

        /// <summary>
        /// Get foreground color for the node
        /// </summary>
        /// <param name="nodeIn"></param>
        /// <returns></returns>
        public virtual Color GetForegroundColor(NavigatorNode nodeIn)
        {
            // Matches the grey icon choice in GetImageIndex, so a NoFilterExists entry is drawn
            // grey in both text and image.
            if (null != m_lmTreeEntry && m_lmTreeEntry.ReferenceState == LMReferenceState.NoFilterExists)
                return System.Drawing.SystemColors.GrayText;

            return System.Drawing.SystemColors.WindowText;
        }
        #endregion

        #region IPropertyGenerator Members

        /// <summary>
        /// Get element property list
        /// </summary>
        /// <param name="nodeIn"></param>
        /// <returns></returns>
        public virtual Bentley.ECObjects.Instance.ECInstanceList GetPropertyList(NavigatorNode nodeIn)
        {
            // Pairs the host element with the entry so the property lookup gets both together.
            Bentley.Internal.MicroStation.HostAndLMTreeEntryHolder holder = new Bentley.Internal.MicroStation.HostAndLMTreeEntryHolder(m_hostElement, m_lmTreeEntry);

            return Bentley.Properties.PropertyManager.Instance.GetObjectProperties(holder);
        }

        /// <summary>
        /// Does node pass thru children properties
        /// </summary>
        /// <param name="nodeIn"></param>
        /// <returns></returns>
        public virtual Boolean PassesThruChildrenProperties(NavigatorNode nodeIn)
        {
            // The node's properties stand alone and do not include those of its children.
            return false;
        }
        #endregion


        #region IToolTipHandler Members

        public virtual string GetToolTip(NavigatorNode nodeIn)
        {
            if (null == nodeIn)
            {
                return null;
            }

            // A native result of 0 means the model ref is not loaded and yields the localized
            // message; 1 or any other value gives no tooltip.
            if (mdlModelRef_getChildrenAttached(m_levelMaskTree.ParentModelRef) == 0)
            {
                return ElementExplorer.Get().GetLocalizedString("MESSAGE_ModelRefNotLoaded");
            }

            return null;
        }
        #endregion
    }   
}
