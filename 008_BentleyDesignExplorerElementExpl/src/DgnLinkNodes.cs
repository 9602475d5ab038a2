/*
 * Builds the navigator-tree adapters that show design link trees. A top-level node reads each
 * supplied tree spec through the link manager and yields one header node per tree that loads.
 * Header nodes turn the tree root's children into branch and leaf nodes, and branch nodes expand
 * through the same static worker, one level per expansion. Branch and leaf adapters share a base
 * that supplies names, properties, colour and drag-and-drop handling. A drop is first placed by
 * the subclass's CanAcceptDataObject; AcceptData then hands the custom clipboard data to the
 * design-links processor, whose callback moves or copies each dragged node and writes the changed
 * trees back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Bentley.UI;
using Bentley.UI.Controls;
using Bentley.UI.Controls.WinForms;
using Bentley.UI.WinForms;
using Bentley.DesignLinks;
using Bentley.Internal.MicroStation;
using Bentley.MicroStation;
using Bentley.Geometry;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.XML;
using Bentley.DesignExplorer;

namespace Bentley.DesignExplorer.ElementExplorer
{
    using DesignExplorer = Bentley.DesignExplorer.DesignExplorerPackage.DesignExplorer;
///////////////////////////////////////////////////////////////////
///////////////////////////////////////////////////////////////////
//
// Top level node listing the link trees of the given tree specs.
//
public class NavDgnLinkSets : IGetNameHandler, IChildHandler, IDisplayImageHandler
  {
  /// <summary>
  /// Tree specs supplied by the caller; CanHaveChildren reports false when this is null or empty.
  /// </summary>
  ArrayList m_treeSpecArray;

  public NavDgnLinkSets (ArrayList treeSpecArray) { m_treeSpecArray = treeSpecArray; }

  public ArrayList TreeSpecArray { get { return m_treeSpecArray; } }

//////////////////////////////////////////////////////////////////////////////
//
private int FillLinkTrees(List<NavigatorNode> childList, NavigatorNode parent)
    {
    // One manager serves every spec; each tree is read with the second argument false.
    ILinkManager dlm = Bentley.DesignLinks.DesignLinks.GetManager();
    ILinkTree lts;
    foreach (ILinkTreeSpec spec in m_treeSpecArray)
        {
        // Read this link set & create a navigator for it.
        lts = dlm.ReadLinkTree (spec, false);

        // Specs whose tree fails to read are skipped silently, so three specs with one unreadable
        // tree give two header nodes.
        if (null == lts)
            continue;

        // Each header node reuses the parent's provider so the new children belong to the same
        // navigator provider.
        childList.Add (new NavigatorNode (parent.Provider, new NavDgnLinkHeader (lts)));
        }

    // The result is always 0 and GetChildren ignores it.
    return 0;
    }

//////////////////////////////////////////////////////////////////////////////
// IChildHandler

public virtual bool CanHaveChildren (NavigatorNode parent)
    {
    // Expandability is judged from the spec count alone without reading any tree, so the node can
    // offer expansion yet yield an empty list when every read returns null.
    return (null != m_treeSpecArray && 0 < m_treeSpecArray.Count);
    }

public virtual List<NavigatorNode> GetChildren (NavigatorNode parent, ChildrenType type)
    {
    List<NavigatorNode> childList = new List<NavigatorNode>();

    FillLinkTrees (childList, parent);

    return childList;
    }

//////////////////////////////////////////////////////////////////////////////
// IGetNameHandler

public virtual string GetName(NavigatorNode node)
    {
    if (null == node)
        return null;

    // The label is one fixed localized string, the same for every instance and not derived from
    // the specs.
    return ElementExplorer.Get().GetLocalizedString ("NODE_NAME_LinkSetHeaderName");
    }

//////////////////////////////////////////////////////////////////////////////
// IDisplayImageHandler

public virtual int GetImageIndex(NavigatorNode node, ImageType type)
    {
    // The image is looked up by name in the tree's named image list, with the ElementExplorer
    // instance passed as the resource source.
    string imageName = "ProjectExplorer";

    // Create new image from resource and add it to our NamedImageList.
    return DesignExplorer.Get().GetImageIndexFromName(node.NavigatorTree.NamedImageList, ElementExplorer.Get(), imageName);
    }

  }   // End of class NavDgnLinkSets

///**************************************************************************
// **************************************************************************
// *************************************************************
// This class is used in inserting link trees, it allows access to the link
// sets that have been defined by the users.
public class NavDgnLinkHeader : IChildHandler, IGetNameHandler, IDisplayImageHandler
  {
  /// <summary>
  /// Cached tree; stays null until the LinkTree getter loads it for bookmark headers, and Collapsed
  /// resets it for them.
  /// </summary>
  ILinkTree m_linkTree;
  /// <summary>
  /// Set only by the bookmark constructor; it enables lazy loading, the fixed bookmark label and
  /// the reset in Collapsed.
  /// </summary>
  IBookmarkProvider m_bookmarkProvider;
  /// <summary>
  /// Passed straight to LoadBookmarkTree when the tree is loaded.
  /// </summary>
  bool m_showProgress;

/*------------------------------------------------
The bookmark tree is loaded on first access of LinkTree.
 -----------------------------------------------*/
public NavDgnLinkHeader (IBookmarkProvider bookmarkProvider, bool showProgress)
    {
    m_linkTree = null;
    m_bookmarkProvider = bookmarkProvider;
    m_showProgress = showProgress;
    }

/// <summary>
/// Wraps a tree that is already read; with no bookmark provider the tree is never reloaded and
/// Collapsed changes nothing.
/// </summary>
public NavDgnLinkHeader (ILinkTree linkTree)
    {
    m_linkTree = linkTree;
    m_bookmarkProvider = null;
    m_showProgress = false;
    }

//////////////////////////////////////////////////////////////////////////////
//
private int FillDgnLinks (List<NavigatorNode> childList, NavigatorNode parent)
    {
    // Goes through the property so a bookmark tree is loaded on first expansion.
    ILinkTree lt = LinkTree;
    if (null == lt)
        return 0;

    // Returns the worker's result, which is always 0.
    return FillDgnLinksWorker (childList, lt.GetRoot(), parent);
    }

//////////////////////////////////////////////////////////////////////////////
//
public ILinkTree LinkTree
    {
    get
        {
        // Loads only while nothing is cached; with neither a tree nor a provider the getter
        // returns null.
        if (null == m_linkTree)
            {
            if (null != m_bookmarkProvider)
                {
                // Make sure we have some bookmarks - only useable on named views.
                ILink link = m_bookmarkProvider as ILink;
                // When the provider is also an ILink, its target document is opened read-only
                // through the link manager and disposed at once by the using block, before the
                // bookmark tree is loaded.
                if (null != link)
                    {
                    using (MSDocument xferFile = Bentley.DesignLinks.DesignLinks.GetManager().TargetDocumentFromLink (link, Bentley.Internal.MicroStation.MSDocumentOpenMode.ReadOnly))
                        {
                        }
                    }

                // If LoadBookmarkTree returns null, the field stays null and the next access tries
                // the load again.
                m_linkTree = m_bookmarkProvider.LoadBookmarkTree (m_showProgress);
                }
            }
        return m_linkTree;
        }
    }

//////////////////////////////////////////////////////////////////////////////
public ILinkTreeBranch TreeBranch { get { return LinkTree.GetRoot(); } }

//////////////////////////////////////////////////////////////////////////////
// IChildHandler

public virtual bool CanHaveChildren (NavigatorNode parent)
    {
    // Always true, even when the tree later proves empty or fails to load; expansion then gives an
    // empty list.
    return true;
    }

public virtual List<NavigatorNode> GetChildren (NavigatorNode parent, ChildrenType type)
    {
    List<NavigatorNode> childList = new List<NavigatorNode>();

    FillDgnLinks (childList, parent);

    return childList;
    }

//////////////////////////////////////////////////////////////////////////////
// IGetNameHandler

public virtual string GetName (NavigatorNode node)
    {
    if (null == node)
        return null;

    // Our name depends on the type
    string name = null;
    ElementExplorer en = ElementExplorer.Get();

    // A tree-backed header is named by tree type: a null tree is treated as DesignFile and gives
    // an empty name, and any key other than the two cases leaves the name null.
    if (null == m_bookmarkProvider)
        {
        switch (null != LinkTree ? LinkTree.GetTypeKey() : LinkTreeKey.DesignFile)
            {
            case LinkTreeKey.DesignFile:
                name = (null != LinkTree ? LinkTree.GetName() : "");
                break;

            case LinkTreeKey.ProxyDgnFile:
                name = en.GetLocalizedString("NODE_NAME_BookmarkHeaderName");
                break;
            }
        }
    else
        {
        // Bookmark headers take the fixed label without touching LinkTree, so naming never
        // triggers a load.
        name = en.GetLocalizedString("NODE_NAME_BookmarkHeaderName");
        }

    return name;
    }

//////////////////////////////////////////////////////////////////////////////
// IDisplayImageHandler

public virtual int GetImageIndex(NavigatorNode node, ImageType type)
    {
    // Every header shows the same fixed image name.
    string imageName = "LinkSet";

    return DesignExplorer.Get().GetImageIndexFromName (node.NavigatorTree.NamedImageList, ElementExplorer.Get(), imageName);
    }

//////////////////////////////////////////////////////////////////////////////
//
public static int FillDgnLinksWorker (List<NavigatorNode> childList, ILinkTreeBranch branch, NavigatorNode parent)
    {
    bool hideLeafNodes = false;
    // Leaves are hidden only when the parent's provider is a DgnLinkTreeProvider with
    // HideLeafNodes set; under any other provider leaves are shown.
    DgnLinkTreeProvider prov = parent.Provider as DgnLinkTreeProvider;
    if (null != prov)
        hideLeafNodes = prov.HideLeafNodes;

    return FillDgnLinksWorker (childList, branch, parent, hideLeafNodes);
    }

//////////////////////////////////////////////////////////////////////////////
//
public static int FillDgnLinksWorker (List<NavigatorNode> childList, ILinkTreeBranch branch, NavigatorNode parent, bool hideLeafNodes)
    {
    // Only direct children are visited; nested branches become NavDgnLinkBranch nodes whose own
    // GetChildren calls back here when they expand.
    int numChild = branch.GetChildCount();
    for (int ii = 0; ii < numChild; ii++)
        {
        ILinkTreeNode node = branch.GetChild (ii);
        if (null == node)
            continue;

        // The leaf test comes first; a child that is neither leaf nor branch is left out.
        ILinkTreeLeaf leaf = node as ILinkTreeLeaf;
        if (null != leaf)
            {
            if (!hideLeafNodes)
                childList.Add (new NavigatorNode (parent.Provider, new NavDgnLinkLeaf (leaf)));
            }
        else
            {
            ILinkTreeBranch subbranch = node as ILinkTreeBranch;
            if (null != subbranch)
                childList.Add (new NavigatorNode (parent.Provider, new NavDgnLinkBranch (subbranch)));
            }
        }
    // Always 0; callers ignore the count.
    return 0;
    }

/// <summary>
/// Clears the cache only for bookmark headers; tree-backed headers keep their tree across
/// collapses.
/// </summary>
public void Collapsed()
    {
    // This will re-read the bookmark file and pick up new views if they saved one - on
    // the next expand op.
    if (null != m_bookmarkProvider)
        m_linkTree = null;
    }
  }  // End of class NavDgnLinkHeader

///**************************************************************************
// *************************************************************
// Arguments passed through the clipboard processing to the drop callback.
public class DgnLinkNodeClipboardProcessArgs
    {
    NavigatorNode                 m_node;
    DataObjectAcceptLocation        m_acceptLocation;
    DataObjectAcceptEffect          m_effect;

    /// <summary>
    /// Bundles the drop target node, location and effect so ClipboardDataCallback, which receives
    /// them as an untyped user argument, can recover them.
    /// </summary>
    public DgnLinkNodeClipboardProcessArgs (NavigatorNode nodeIn, DataObjectAcceptLocation acceptLocationIn, DataObjectAcceptEffect effect)
        {
        m_node = nodeIn;
        m_acceptLocation = acceptLocationIn;
        m_effect = effect;
        }
    public NavigatorNode NavigatorNode          {get {return m_node;}}
    public DataObjectAcceptLocation AcceptLocation {get {return m_acceptLocation;}}
    public DataObjectAcceptEffect DataObjectEffect {get {return m_effect;}}

    }  // End of class DgnLinkNodeClipboardProcessArgs

///**************************************************************************
// *************************************************************
// Common base of the branch and leaf nodes.
public abstract class NavDgnLinkNode : IGetNameHandler, IDomainObjectHandler,
    IClipboardSourceHandler, IClipboardTargetHandler,
    IDeleteHandler, IPropertyGenerator
    {
    /// <summary>
    /// Subclasses cast this to ILinkTreeBranch or ILinkTreeLeaf and fall back to a default result
    /// when the cast fails.
    /// </summary>
    protected ILinkTreeNode m_linkTreeNode;    // Branch or Leaf, see code below...
    protected string        m_synchProblems;

    protected NavDgnLinkNode (ILinkTreeNode ltn) { m_linkTreeNode = ltn; }

public ILinkTreeNode LinkTreeNode { get { return m_linkTreeNode; } }

//////////////////////////////////////////////////////////////////////////////
// IGetNameHandler - inherited by sub class

public virtual string GetName(NavigatorNode node)
    {
    if (null == node)
        return null;

    // The displayed name is the link tree node's own name.
    return m_linkTreeNode.GetName();
    }

//////////////////////////////////////////////////////////////////////////////
// IDomainObjectHandler - inherited by sub class

public virtual object GetDomainObject(NavigatorNode nodeIn)
    {
    return m_linkTreeNode;
    }

//////////////////////////////////////////////////////////////////////////////
// IDataTransfer - inherited but not overridden by sub class
public virtual List<string> GetDataObjectNames (NavigatorNode nodeIn)
    {
    // Every node offers "DgnLinkNodeDataObject"; only leaves can add more, so a leaf whose link is
    // both a model link and a named-view region offers all three names.
    List<string> retList = new List<string>();

    retList.Add ("DgnLinkNodeDataObject");

    ILinkTreeLeaf leaf = m_linkTreeNode as ILinkTreeLeaf;
    if (null == leaf)
        return retList;

    if (null != (leaf.GetLink() as IModelLink))
        retList.Add ("ModelDataObject");

    IRegionDescriptor rd = leaf.GetLink() as IRegionDescriptor;
    if (null != rd)
        {
        // Only the NamedView region type adds a format; other target types add nothing.
        switch (rd.GetTargetType())
            {
            case RegionType.NamedView:
                retList.Add ("NamedViewDataObject");
                return retList;
            }
        }

    return retList;
    }

//////////////////////////////////////////////////////////////////////////////
// IClipboardSourceHandler - inherited but not overridden by sub class
public virtual bool CanBeClipboardCopied (NavigatorNode nodeIn)
    {
    return true;
    }

/// <summary>
/// Cut is refused when the active model reference reports read-only (any nonzero result) or when
/// the node belongs to a proxy tree.
/// </summary>
public virtual bool CanBeClipboardCut (NavigatorNode nodeIn)
    {
    // Don't allow access to proxy nodes and when referenced...
    if (0 != MicroStationHelper.MdlModelRef_isReadOnly (MicroStationHelper.MdlModelRef_getActive()))
        return false;

    if (IsProxyNode())
        return false;

    return true;
    }

/// <summary>
/// Each subclass maps the drop position to a location; AcceptData and the callback then act on that
/// location.
/// </summary>
public abstract DataObjectAcceptLocation CanAcceptDataObject(NavigatorTree treeIn, NavigatorNode nodeIn, System.Windows.Forms.IDataObject dataObjectIn, double acceptPositionIn, DataObjectAcceptEffect effect);

public virtual int AcceptData (NavigatorTree treeIn, NavigatorNode nodeIn, System.Windows.Forms.IDataObject dataObjectIn, DataObjectAcceptLocation acceptLocationIn, DataObjectAcceptEffect effect)
    {
    // Extract our special data - it should have been there if CanAcceptDataObject returned true.
    string dlinkList = Bentley.Internal.MicroStation.DragDrop.ExtractCustomFormatData (dataObjectIn, "MicroStation Design Links List");

    Bentley.DesignLinks.DesignLinks.ProcessClipboardData (dlinkList, ClipboardDataCallback, new DgnLinkNodeClipboardProcessArgs (nodeIn, acceptLocationIn, effect));

    return 0x8000;
    }

//////////////////////////////////////////////////////////////////////////////

void ClipboardDataCallback (string fileName, string treeName, ECInstanceList monikerInstanceListIn, object userArgIn)
    {
    // oldParent ends up holding the branch that receives the dropped nodes.
    ILinkTreeBranch oldParent;

    if (null == monikerInstanceListIn)
        return;

    DgnLinkNodeClipboardProcessArgs args = userArgIn as DgnLinkNodeClipboardProcessArgs;
    if (null == args || null == args.NavigatorNode)
        return;

    DataObjectAcceptLocation acceptLocation = args.AcceptLocation;

    int newIndex;
    ILinkTreeNode child;
    ILinkTreeNode dup;
    ILinkTree fromTree;
    ILinkTreeSpec fromLinkTreeSpec;

    ILinkManager dlm = Bentley.DesignLinks.DesignLinks.GetManager();
    // The tree containing this target node is the destination tree and is written at the end.
    ILinkTree newTree = m_linkTreeNode.GetTree();

    if (null == newTree)
        return;

    // Source and destination count as the same tree when both the owning file and the tree name
    // compare equal; then moves happen inside one tree object, otherwise a separate copy of the
    // source tree is found and read.
    if (0 == string.Compare (newTree.GetOwningFile(), fileName)
            && 0 == string.Compare (newTree.GetName(), treeName))
        {
        fromTree = newTree;
        }
    else
        {
        // Not local, go get it via the treeSpec
        fromLinkTreeSpec = dlm.FindProjectTree (treeName, fileName);
        if (null == fromLinkTreeSpec)
            return;

        // Oddly, we can get leaf target changes if we open the target document,
        // so for now, leave this as false...
        fromTree = dlm.ReadLinkTree (fromLinkTreeSpec, false);
        if (null == fromTree)
            return;
        }

        // Maps the location to a destination: the default case, such as OnTo, inserts before this
        // node at its index in its parent, IntoEnd inserts just after it, and IntoBeginning makes
        // the dropped nodes the first children of this node. For a target at index 2 in its
        // parent, OnTo gives 2 and IntoEnd gives 3.
        switch (acceptLocation)
            {
            default:
                oldParent = m_linkTreeNode.GetParent();
                newIndex = oldParent.FindChildIndex (m_linkTreeNode);
                break;

            case DataObjectAcceptLocation.IntoEnd:
                {
                oldParent = m_linkTreeNode.GetParent();
                newIndex = oldParent.FindChildIndex (m_linkTreeNode) + 1;
                break;
                }
            case DataObjectAcceptLocation.IntoBeginning:
                // When this node is a leaf the cast gives null and the whole drop is abandoned at
                // the next check.
                oldParent = m_linkTreeNode as ILinkTreeBranch;
                newIndex = 0;
                break;
            }

        // The entire drop stops when there is no destination branch, the target is not found in
        // its parent, or the destination tree is a proxy tree.
        if (null == oldParent || -1 == newIndex || LinkTreeKey.ProxyDgnFile == oldParent.GetTree().GetTypeKey())
            return;

        bool anySuccessfulDrops = false;

        // for each dragged element
        foreach (IECInstance iec in monikerInstanceListIn)
            {
            ECInstance eci = iec as ECInstance;
            if (null == eci)
                continue;

            // Each dragged instance carries its node's full path in the source tree, which
            // FindNode resolves there.
            var leafPath = eci.GetPropertyValue (Bentley.DesignLinks.DesignLinks.XMLTAG_LinkTreeFullPath).StringValue;
            child = fromTree.FindNode (leafPath, true);
            if (null == child)
                continue;

            if (null == child.GetTree())
                continue;

            // Don't drag onto ourself when it's a nop move...
            if (child == oldParent && DataObjectAcceptEffect.DropMove == args.DataObjectEffect)
                continue;

            // Get rid of the selected child from the current location
            ILinkTreeBranch locaParent = child.GetParent();
            if (null == locaParent)
                continue;

            ILinkTreeLeaf leafNode = child as ILinkTreeLeaf;
            if (null != leafNode)
                {
                ILink link = leafNode.GetLink ();
                string linktype = null;
                // Leaves whose link target is not fully qualified are skipped, for both move and
                // copy.
                if (!link.IsTargetFullyQualified(ref linktype))
                    continue;
                }

            int oldIndex = locaParent.FindChildIndex (child);
            if (0 > oldIndex)
                continue;

            // Prevent dragging a parent onto a child node.
            if (child as ILinkTreeBranch != null)
                {
                bool isAncestor = false;
                dup = oldParent.GetParent();
                if (null != dup)
                    {
                    do
                        {
                        if (dup == child && DataObjectAcceptEffect.DropMove == args.DataObjectEffect)
                            {
                            isAncestor = true;
                            break;
                            }

                        dup = dup.GetParent();

                        } while (null != dup);
                    }

                if (isAncestor)
                    continue;
                }

            // Save the relative insert position.
            int effectiveInsertIndex = newIndex;

            ////////////////////////
            // "Move" - Processing
            ////////////////////////

            if (DataObjectAcceptEffect.DropMove == args.DataObjectEffect)
                {
                // Remove the link set's reference to it...
                if (0 == locaParent.DropChild (oldIndex))
                    anySuccessfulDrops = true;

                // If we're moving within our own parent down the list, we need to update
                // the relative insert position since the drop will change the
                // relative position of the added node!
                if (oldParent == locaParent && newIndex > oldIndex)
                    effectiveInsertIndex = newIndex - 1;
                }


            ////////////////////////
            // "Copy" - Processing
            ////////////////////////

            LinkTreeKey newTreeType = child.GetTree().GetTypeKey();
            // A fresh copy is made for copies, for nodes from proxy trees and for any drop between
            // different trees, so a move between trees removes the original and inserts a copy.
            // Branches are deep-copied in place of the single-node copy, and the original name is
            // restored before renaming.
            if ((DataObjectAcceptEffect.DropCopy == args.DataObjectEffect) || (LinkTreeKey.ProxyDgnFile == newTreeType) || newTree != fromTree)
                {
                // deep copy from tree to tree using same tree spec!
                // Remap child be a fresh copy of itself!
                dup = child.Copy (oldParent.GetTree().GetTreeSpec());
                ILinkTreeBranch dupBranch = child as ILinkTreeBranch;
                if (null != dupBranch)
                    dup = dupBranch.DeepCopy (oldParent.GetTree().GetTreeSpec());

                dup.SetName(child.GetName());
                child = dup;
                }

            ////////////////////////
            // Now put the node where it belongs.
            ////////////////////////

            string newName;
            // Leaves from proxy trees get a name suggested from their link relative to the
            // destination; any name is then made unique among the destination's children.
            if (LinkTreeKey.ProxyDgnFile == newTreeType && null != (child as ILinkTreeLeaf))
                newName = (child as ILinkTreeLeaf).GetLink().BuildSuggestedName (oldParent, false);
            else
                newName = child.GetName();

            string uniqueName = oldParent.GetUniqueChildName (newName);
            child.SetName (uniqueName);

            oldParent.AddChild (child, effectiveInsertIndex);
            }  // End for each iec

        // The source tree is written only when some removal succeeded; the destination tree is
        // written whenever the callback gets this far, even if nothing was inserted.
        if (anySuccessfulDrops)
            dlm.WriteLinkTree (fromTree);

        dlm.WriteLinkTree(newTree);
    }

//////////////////////////////////////////////////////////////////////////////
// IDeleteHandler - inherited but not overridden by sub class
public virtual bool CanBeDeleted (NavigatorNode nodeIn)
    {
    // Deletion is not offered for any link node.
    return false;
    }

public virtual int Delete (NavigatorNode nodeIn)
    {
    return 0x8000;
    }

//////////////////////////////////////////////////////////////////////////////
// IPropertyGenerator - inherited by sub class
public virtual ECInstanceList GetPropertyList(NavigatorNode nodeIn)
    {
    ILinkTreeNode ltn = m_linkTreeNode;
    if (null == ltn)
        return null;

    // Properties come from the shared property manager for the wrapped tree node.
    return Bentley.Properties.PropertyManager.Instance.GetObjectProperties (ltn);
    }

public virtual bool PassesThruChildrenProperties(NavigatorNode nodeIn)
    {
    return false;
    }

//////////////////////////////////////////////////////////////////////////////
//
public string GetHybridPath (NavigatorNode nodeIn)
    {
    // Figure out this node's hybridPath - mostly for FindTree() debug.
    NavigatorNode parent;
    // Builds a backslash path from the navigator names up to, but not including, the topmost node:
    // for Root > A > B the result for B is "\A\B", and a node without a parent gives an empty
    // string.
    string hybridPath = "";
    NavigatorNode child = nodeIn;
    parent = nodeIn.Parent;
    if (null != parent)    // Nodes without Parents are not expanded!
        {
        do
            {
            hybridPath = String.Concat ("\\", child.Name, hybridPath);
            child = parent;
            parent = parent.Parent;
            } while (null != parent);
        }

    return hybridPath;
    }

//////////////////////////////////////////////////////////////////////////////
// Various Tests

// Some providers, like CommandState, really need to know if the node they
// displayed is a "Proxy" node.
public bool IsProxyNode()
    {
    ILinkTree lt = m_linkTreeNode.GetTree();
    // A node counts as a proxy whenever its tree's type key is ProxyDgnFile.
    if (LinkTreeKey.ProxyDgnFile == lt.GetTypeKey())
        return true;

    return false;
    }

public abstract bool IsValidNode();

//////////////////////////////////////////////////////////////////////////////
//
public virtual Color GetColor (bool colorizeInvalidNodes, bool colorizeProxyNodes)
    {
    // Invalid takes priority over proxy: red is returned before gray is considered, and
    // ControlText means no highlighting.
    if (colorizeInvalidNodes)
        {
        if (!IsValidNode())
            return Color.Red;
        }

    if (colorizeProxyNodes)
        {
        if (IsProxyNode())
            return Color.Gray;
        }

    return SystemColors.ControlText;
    }

}   // End of class NavDgnLinkNode
///**************************************************************************
// **************************************************************************
// *************************************************************
// This class is mostly a store of data at this point - it exists to support
// additional interfaces that are applicable to branch nodes.
public class  NavDgnLinkBranch : NavDgnLinkNode, IChildHandler, IDisplayImageHandler
  {
  public NavDgnLinkBranch (ILinkTreeBranch node) : base(node) {}

//////////////////////////////////////////////////////////////////////////////
//
private int FillDgnLinks (List<NavigatorNode> childList, ILinkTreeBranch lts, NavigatorNode parent)
    {
    return NavDgnLinkHeader.FillDgnLinksWorker (childList, lts, parent);
    }

public ILinkTreeBranch TreeBranch { get { return m_linkTreeNode as ILinkTreeBranch; } }

//////////////////////////////////////////////////////////////////////////////
// IChildHandler

public virtual bool CanHaveChildren (NavigatorNode node)
    {
    return true;
    }

/// <summary>
/// Children come from the shared worker, so leaf hiding follows the same provider setting as header
/// nodes.
/// </summary>
public virtual List<NavigatorNode> GetChildren (NavigatorNode parent, ChildrenType typeIn)
    {
    ILinkTreeBranch branch = m_linkTreeNode as ILinkTreeBranch;
    if (null == branch)
        return null;

    List<NavigatorNode> childList = new List<NavigatorNode>();
    NavDgnLinkHeader.FillDgnLinksWorker (childList, branch, parent);

    return childList;
    }

//////////////////////////////////////////////////////////////////////////////
// IDisplayImageHandler

public virtual int GetImageIndex(NavigatorNode node, ImageType type)
    {
    ILinkTreeBranch branch = m_linkTreeNode as ILinkTreeBranch;
    if (null == branch)
        return -1;

    // The branch icon comes from its link set, not a fixed image name.
    return branch.GetLinkSet().GetImageIndex(node.NavigatorTree.NamedImageList, ElementExplorer.Get());
    }

//////////////////////////////////////////////////////////////////////////////
// IClipboardTargetHandler

public override DataObjectAcceptLocation CanAcceptDataObject(NavigatorTree treeIn, NavigatorNode nodeIn, System.Windows.Forms.IDataObject dataObjectIn, double dropPositionIn, DataObjectAcceptEffect effect)
    {
    // We need our own custom format of dgnlinks of modelrefs to allow drag and drop without renames.
    if (!Bentley.Internal.MicroStation.DragDrop.IsCustomFormatAvailable(dataObjectIn, "MicroStation Design Links List"))
        return DataObjectAcceptLocation.CannotAccept;

    if (DataObjectAcceptEffect.DropLink == effect)
        return DataObjectAcceptLocation.CannotAccept;

    if (IsProxyNode())
        return DataObjectAcceptLocation.CannotAccept;

    // An expanded branch with a nonzero position accepts the upper half as OnTo and the lower half
    // as IntoEnd. Otherwise anything above 0.75 is IntoEnd and the rest is IntoBeginning, so a
    // collapsed branch hit at 0.5 takes the drop as its first child.
    if (nodeIn.IsExpanded && dropPositionIn != 0.0)
        {
        if (dropPositionIn < 0.5)
            return DataObjectAcceptLocation.OnTo;
        else
            return DataObjectAcceptLocation.IntoEnd;
        }
    else
        {
        if (dropPositionIn > 0.75)
            return DataObjectAcceptLocation.IntoEnd;
        else
            return DataObjectAcceptLocation.IntoBeginning;
        }
    }

//////////////////////////////////////////////////////////////////////////////
// Miscellaneous
public override bool IsValidNode()
    {
    ILinkTreeBranch branch = m_linkTreeNode as ILinkTreeBranch;
    if (null == branch)
        return true;

    ILinkSet linkSet = branch.GetLinkSet();

    // The branch is marked invalid when its link set reports any invalid child, using a
    // NopLinkValidation instance as the validation object.
    if (0 < linkSet.GetInvalidChildCount (0, false, false, true, new NopLinkValidation()))
        return false;

    return true;
    }
}   // End of class NavDgnLinkBranch

///**************************************************************************
// *************************************************************
// This class is mostly a store of data at this point - it exists to support
// additional interfaces that are applicable to leaf nodes.
public class NavDgnLinkLeaf : NavDgnLinkNode, IChildHandler, IDisplayImageHandler, IToolTipHandler, IGetModelDescriptor
  {
  public NavDgnLinkLeaf (ILinkTreeLeaf leaf) : base (leaf) {}

//////////////////////////////////////////////////////////////////////////////
//
public ILinkTreeLeaf TreeLeaf { get { return m_linkTreeNode as ILinkTreeLeaf; } }

//////////////////////////////////////////////////////////////////////////////
// IChildHandler

public virtual bool CanHaveChildren(NavigatorNode node)
    {
    // A leaf offers expansion only when its link also acts as a bookmark provider.
    ILinkTreeLeaf leaf = m_linkTreeNode as ILinkTreeLeaf;
    if (null == leaf)
        return false;

    ILink link = leaf.GetLink();
    if (null != (link as IBookmarkProvider))
        return true;

    return false;
    }

public virtual List<NavigatorNode> GetChildren (NavigatorNode parent, ChildrenType type)
    {
    return null;
    }

//////////////////////////////////////////////////////////////////////////////
// IDisplayImageHandler

public virtual int GetImageIndex(NavigatorNode node, ImageType type)
    {
    ILinkTreeLeaf leaf = m_linkTreeNode as ILinkTreeLeaf;
    if (null == leaf)
        return -1;

    return leaf.GetLink().GetImageIndex(node.NavigatorTree.NamedImageList, ElementExplorer.Get());
    }

//////////////////////////////////////////////////////////////////////////////
// IClipboardTargetHandler

public override DataObjectAcceptLocation CanAcceptDataObject(NavigatorTree treeIn, NavigatorNode nodeIn, System.Windows.Forms.IDataObject dataObjectIn, double dropPositionIn, DataObjectAcceptEffect effect)
    {
    // We need our own custom format of dgnlinks of modelrefs to allow drag and drop without renames.
    if (!Bentley.Internal.MicroStation.DragDrop.IsCustomFormatAvailable(dataObjectIn, "MicroStation Design Links List"))
        return DataObjectAcceptLocation.CannotAccept;

    if (DataObjectAcceptEffect.DropLink == effect)
        return DataObjectAcceptLocation.CannotAccept;

    if (IsProxyNode())
        return DataObjectAcceptLocation.CannotAccept;

    // The target leaf cannot be a proxy
    if (null != nodeIn)
        {
        // The node under the cursor is also rejected when it wraps a proxy leaf.
        NavDgnLinkLeaf leaf = nodeIn.DomainAdapter as NavDgnLinkLeaf;
        if (null != leaf && leaf.IsProxyNode())
            return DataObjectAcceptLocation.CannotAccept;
        }

    // Leaves never return IntoBeginning: the upper half inserts before this leaf and the lower
    // half inserts after it.
    if (dropPositionIn < 0.5)
        return DataObjectAcceptLocation.OnTo;
    else
        return DataObjectAcceptLocation.IntoEnd;
    }

//////////////////////////////////////////////////////////////////////////////
// Miscellaneous

public override bool IsValidNode()
    {
    ILinkTreeLeaf leaf = m_linkTreeNode as ILinkTreeLeaf;
    if (null == leaf)
        return true;

    ILink link = leaf.GetLink();

    // Validity is decided by the link manager validating the link target with both flags false.
    return Bentley.DesignLinks.DesignLinks.GetManager().ValidateLinkTarget (link, false, false, new NopLinkValidation());
    }

//////////////////////////////////////////////////////////////////////////////
// IToolTipHandler
public virtual string GetToolTip(NavigatorNode nodeIn)
    {
    if (nodeIn == null)
        return null;
    // The tooltip shows the leaf's synch-problems text, or nothing when the manager returns null.
    return GetSynchProblems();
    }

public string GetSynchProblems()
    {
    ILinkTreeLeaf mytlf = m_linkTreeNode as ILinkTreeLeaf;
    return Bentley.DesignLinks.DesignLinks.GetManager().GetLeafPropertyString (mytlf, LeafPropertyID.SynchProblems);
    }

//////////////////////////////////////////////////////////////////////////////
//
public override Color GetColor(bool colorizeInvalidNodes, bool colorizeProxyNodes)
    {
    Color retColor;

    // The base colours win first: red for invalid and gray for proxy. Then blue marks synch
    // problems, only when invalid colouring is on, or a stale bookmark cache regardless of either
    // flag.
    retColor = base.GetColor (colorizeInvalidNodes, colorizeProxyNodes);
    if (retColor != SystemColors.ControlText)
        return retColor;

    if (colorizeInvalidNodes)
        {
        if (GetSynchProblems() != null)
            return Color.Blue;
        }

    // Maybe the Bookmark tree cache is no longer valid...
    IBookmarkProvider bmp = (m_linkTreeNode as ILinkTreeLeaf).GetLink() as IBookmarkProvider;
    // Only links that also act as bookmark providers are checked for a stale cached tree.
    if (null != bmp)
        {
        if (bmp.IsBookmarkTreeCachedValueStale())
            return Color.Blue;
        }

    return retColor;
    }

}   // End of class NavDgnLinkLeaf
}  // End of namespace Bentley.DesignExplorer.ElementExplorer
