/*
 * Shows the links of a link tree as rows in a detail list and reports what the user does with
 * them. Setting SourceTree stores the tree and fills the list from the root's direct leaf
 * children. Each link becomes one row with type, name and location columns, and the row's Tag
 * keeps the link's tree node. Double clicks and selection changes are passed on as events carrying
 * that node, and SelectedLink reads the node back from the selected row. Link icons come from a
 * nested image handler that looks up named icon or bitmap resources.
 */
using System;
using System.Windows.Forms;

namespace Bentley.DesignExplorer.ElementExplorer {
  /// <summary>
  /// A list of the links held by a link tree.
  /// </summary>
  public class FindUsesControl : UserControl {
    /// <summary>
    /// Raised when the user double clicks a link.
    /// </summary>
    public delegate void LinkDoubleClickedDelegate(object sender, DesignLinks.ILinkTreeNode linkTreeNode);

    /// <summary>
    /// Raised when the selected link changes.
    /// </summary>
    public delegate void LinkSelectionChangedDelegate(object sender, DesignLinks.ILinkTreeNode linkTreeNode);

    public event LinkDoubleClickedDelegate OnLinkDoubleClicked;
    public event LinkSelectionChangedDelegate OnLinkSelectionChanged;

    #region --- constructors / destructors. ---
    /// <summary>
    /// Creates a new FindUsesControl.
    /// </summary>
    public FindUsesControl() {
      // Until SourceTree is set the tree stays null, and filling the list then adds nothing.
      m_tree = null;

      // The flag is set only after every step has succeeded; if image setup or InitializeComponent
      // throws, the finally block disposes the base control before the exception leaves.
      bool safety = false;
      try {
        m_imageHandler = new LinkImageHandler();
        m_imageList = new Bentley.UI.Controls.WinForms.NamedImageList();
        this.InitializeComponent();
        safety = true;
      } finally {
        if (!safety) base.Dispose(true);
      }
    }

    /// <summary>
    /// Releases the resources used by the control.
    /// </summary>
    /// <param name="disposing">true to release the managed resources.</param>
    protected override void Dispose(bool disposing) {
      if (disposing) {
        try {
          if (null != this.components) {
            this.components.Dispose();
          }
        } finally {
          // Base disposal runs in finally, so the control is still released even if disposing the
          // components throws.
          base.Dispose(true);
        }
      } else {
        base.Dispose(false);
      }
    }
    #endregion

    /// <summary>
    /// Custom initializations are kept here.
    /// </summary>
    public void InitializeCustomComponents() {
      m_linkList.SmallImageList = m_imageList.ImageList;
      AddInstanceLinksToList(m_linkList.Items);
    }

    #region --- accessors ---
    /// <summary>
    /// The link of the first selected row.
    /// </summary>
    /// <value>The ILinkTreeNode or null if nothing is selected.</value>
    public Bentley.DesignLinks.ILinkTreeNode SelectedLink {
      get {
        ListView.SelectedListViewItemCollection selectedItems = m_linkList.SelectedItems;
        if (null != selectedItems && selectedItems.Count > 0) {
          // MultiSelect is off, so at most one row is selected; its Tag holds the tree node stored
          // when the row was added.
          return selectedItems[0].Tag as Bentley.DesignLinks.ILinkTreeNode;
        }
        return null;
      }
    }

    /// <summary>
    /// The tree whose links are listed.
    /// </summary>
    public Bentley.DesignLinks.ILinkTree SourceTree {
      get { return m_tree; }
      set {
        m_tree = value;
        // Every assignment fills the list again through AddInstanceLinksToList; a null tree only
        // attaches the image list.
        InitializeCustomComponents();
      }
    }
    #endregion

    #region --- list filling ---
    private void AddInstanceLinkToList(Bentley.DesignLinks.ILink link, ListView.ListViewItemCollection collection) {
      int imageIndex = link.GetImageIndex(m_imageList, m_imageHandler);
      Bentley.DesignLinks.ILinkTargetSpec targetSpec = link.GetTargetSpec();
      string name = targetSpec.GetNameString();
      string type = targetSpec.GetTypeString();
      string location = targetSpec.GetLocationString();

      // Type becomes the row text and name and location become the sub-items, matching the order
      // of the three columns built in InitializeComponent.
      ListViewItem item = collection.Add(type, imageIndex);
      item.SubItems.Add(name);
      item.SubItems.Add(location);
      // Storing the tree node, not the link, lets SelectedLink and the selection event hand it out
      // directly.
      item.Tag = link.GetTreeNode();
    }

    private void AddInstanceLinksToList(ListView.ListViewItemCollection collection) {
      Bentley.DesignLinks.ILinkTree tree = m_tree;
      if (null == tree) return;

      Bentley.DesignLinks.ILinkTreeBranch root = tree.GetRoot();
      if (null == root) return;

      // Only the root's direct children are read, and only leaves become rows; branches and their
      // contents are skipped, so children leaf, branch, leaf give two rows.
      int childCount = root.GetChildCount();
      for (int index = 0; index < childCount; index++) {
        var leaf = root.GetChild(index) as Bentley.DesignLinks.ILinkTreeLeaf;
        if (null != leaf) {
          AddInstanceLinkToList(leaf.GetLink(), collection);
        }
      }
    }
    #endregion

    #region --- Windows Form Designer generated code ---
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FindUsesControl));
      this.m_linkList = new System.Windows.Forms.ListView();
      this.m_targetTypeColumn = new System.Windows.Forms.ColumnHeader();
      this.m_targetNameColumn = new System.Windows.Forms.ColumnHeader();
      this.m_targetLocationColumn = new System.Windows.Forms.ColumnHeader();
      this.SuspendLayout();
      // 
      // m_linkList
      // 
      resources.ApplyResources(this.m_linkList, "m_linkList");
      this.m_linkList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_targetTypeColumn,
            this.m_targetNameColumn,
            this.m_targetLocationColumn});
      this.m_linkList.FullRowSelect = true;
      this.m_linkList.MultiSelect = false;
      this.m_linkList.Name = "m_linkList";
      this.m_linkList.UseCompatibleStateImageBehavior = false;
      this.m_linkList.View = System.Windows.Forms.View.Details;
      this.m_linkList.DoubleClick += new System.EventHandler(this.NotifyLinkAction);
      this.m_linkList.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.NotifyItemSelectionChange);
      // 
      // m_targetTypeColumn
      // 
      resources.ApplyResources(this.m_targetTypeColumn, "m_targetTypeColumn");
      // 
      // m_targetNameColumn
      // 
      resources.ApplyResources(this.m_targetNameColumn, "m_targetNameColumn");
      // 
      // m_targetLocationColumn
      // 
      resources.ApplyResources(this.m_targetLocationColumn, "m_targetLocationColumn");
      // 
      // FindUsesControl
      // 
      this.Controls.Add(this.m_linkList);
      this.Name = "FindUsesControl";
      resources.ApplyResources(this, "$this");
      this.ResumeLayout(false);
    }
    #endregion

    #region --- event handler code. ---
    private void NotifyLinkAction(object sender, EventArgs e) {
      // The event is copied to a local before the null check, so a handler removed between check
      // and call cannot cause a call through null.
      LinkDoubleClickedDelegate handler = OnLinkDoubleClicked;
      // SelectedLink is null if the list is double clicked while no row is selected.
      if (null != handler) handler(this, SelectedLink);
    }

    private void NotifyItemSelectionChange(object sender, ListViewItemSelectionChangedEventArgs e) {
      Bentley.DesignLinks.ILinkTreeNode linkTreeNode = null;
      // The list raises this event for deselection too; then the node stays null, so subscribers
      // see that nothing is selected.
      if (e.IsSelected) {
        linkTreeNode = e.Item.Tag as Bentley.DesignLinks.ILinkTreeNode;
      }

      LinkSelectionChangedDelegate handler = OnLinkSelectionChanged;
      if (null != handler) handler(this, linkTreeNode);
    }
    #endregion

    /// <summary>
    /// Supplies the images of the listed links.
    /// </summary>
    protected class LinkImageHandler : Bentley.UI.Controls.WinForms.IImageHandler {
      public LinkImageHandler() {
      }

      /// <summary>
      /// Tries a Windows icon resource at the list's image size first, then a bitmap resource with
      /// the same name, and returns the index the list assigns, or -1 when neither gives an image.
      /// </summary>
      public virtual int AddNamedImage(Bentley.UI.Controls.WinForms.NamedImageList imageList, string nameIn) {
        System.Drawing.Size imageSize = imageList.ImageList.ImageSize;

        //Try the icon resource first.
        System.Drawing.Icon icon;
        using (var iconResource = new Bentley.MicroStation.WinForms.Icon(nameIn,
                                                                         Bentley.MicroStation.IconType.WinIcon,
                                                                         Bentley.MicroStation.IconStyle.Normal,
                                                                         Bentley.MicroStation.ColorIndex.None,
                                                                         ref imageSize)) {
          icon = iconResource.GetIcon();
        }
        if (null != icon) {
          return imageList.AddNamedIcon(nameIn, icon);
        }

        //Fall back to the bitmap resource.
        System.Drawing.Image bitmap;
        using (var bitmapResource = new Bentley.MicroStation.WinForms.Icon(nameIn, Bentley.MicroStation.IconStyle.Normal)) {
          bitmap = bitmapResource.GetBitmap();
        }
        if (null != bitmap) {
          return imageList.AddNamedImage(nameIn, bitmap);
        }
        return -1;
      }
    }

    #region --- member variables. ---
    private Bentley.DesignLinks.ILinkTree m_tree;
    private LinkImageHandler m_imageHandler;

    private System.Windows.Forms.ColumnHeader m_targetTypeColumn;
    private System.Windows.Forms.ColumnHeader m_targetNameColumn;
    private System.Windows.Forms.ColumnHeader m_targetLocationColumn;
    private Bentley.UI.Controls.WinForms.NamedImageList m_imageList;
    private System.Windows.Forms.ListView m_linkList;
    private System.ComponentModel.Container components;
    #endregion
  }
}
