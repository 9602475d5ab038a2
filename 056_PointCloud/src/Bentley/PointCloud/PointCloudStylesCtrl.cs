/*
 * Builds a styles panel for the active model: a tree of display styles and their classes, with a
 * tool strip above it and a property pane below that shows whatever the tree selects. Selection
 * changes feed the selected nodes' EC instances to the pane, while tool buttons and the Delete key
 * pass the current selection to DisplayStyleActions. Check boxes are hidden on display style
 * nodes; on the other nodes they toggle a ClassChecked property, and the toggle is vetoed when the
 * element is read-only. A shared m_inTransaction flag lets check events raised during construction
 * or inside a check handler pass through untouched. A tab page hosts the control.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using Bentley.Internal.MicroStation;
using Bentley.UI;
using Bentley.UI.Controls.WinForms;
using Bentley.UI.Controls.WinForms.GroupPanel;
using Bentley.PointCloud;
using Bentley.ECObjects;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.XML;
using Bentley.ECObjects.Property;
using Bentley.ECObjects.UI;
using Bentley.ECObjects.Units;
using Bentley.Geometry;
using Bentley.DesignExplorer;
using Bentley.MicroStation.Templates.Support;
using Bentley.MicroStation.InteropServices;

namespace Bentley.PointCloud
  {
  public partial class PointCloudStylesCtrl : Bentley.UI.Controls.WinForms.GroupPanel.GroupPanelContainer
    {
    #region Protected members

    protected NavigatorPropertyGrid m_navigatorPropertyGrid;
    protected NavigatorTree m_navTree;
    /// <summary>
    /// Supplies m_navTree; SetSelectedItem calls it without a null check and relies on the
    /// constructor having run Initialize.
    /// </summary>
    protected DisplayStyleElementListProvider m_provider;
    /// <summary>
    /// The model handle for our file 
    /// </summary>
    protected Bentley.Internal.MicroStation.ModelHandle m_modelHandle;
    /// <summary>
    /// Indicate if an operation is already running
    /// </summary>
    protected Boolean m_inTransaction;

    /// <summary>
    /// Panel containing style controls
    /// </summary>
    protected SplitGroupPanel m_stylePanel;
    /// <summary>
    /// Indicates whether the Delete/suppr button was pressed
    /// </summary>
    protected Boolean m_deleteKeyAlreadyPressed;

    #endregion

    private System.ComponentModel.Container components = null;
    String m_selectedStyle;

    #region Construction / Destruction
    
    /// <summary>
    /// Construct the Style Manager panel.
    /// </summary>
    /// <param name="name">Name of UI element.</param>
    public PointCloudStylesCtrl(string name)
        : base(name)
        {
        // Raised before the handlers are hooked in Initialize, so check events fired while the
        // tree is being built are ignored by OnBeforeChecked and OnCheckedChanged.
        m_inTransaction = true;

        // This call is required by the Windows.Forms Designer.
        InitializeComponent();

        // Create and setup the data
        Initialize();

        // From here on, check-box changes made by the user are handled.
        m_inTransaction = false;
        }

    /// <summary>
    /// Clean up resources.
    /// </summary>
    /// <param name="disposing">True to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
    [SuppressMessage("Microsoft.Usage", "CA1816:CallGCSuppressFinalizeCorrectly", Justification = "Because there is no finalizer.")]
    protected override void Dispose(bool disposing)
        {
        // base.Dispose runs in finally, so the base control is still released if disposing one of
        // the members throws.
        try
            {
            if (disposing)
                {
                if (components != null)
                    {
                    components.Dispose();
                    }

                // Each member is nulled after disposal, so a second Dispose call skips it.
                if (null != m_navigatorPropertyGrid)
                    {
                    m_navigatorPropertyGrid.Dispose();
                    m_navigatorPropertyGrid = null;
                    }

                if (null != m_provider)
                    {
                    m_provider.Dispose();
                    m_provider = null;
                    }

                if (null != m_modelHandle)
                    {
                    m_modelHandle.Dispose();
                    m_modelHandle = null;
                    }
                }
            }
        finally
            {
            base.Dispose(disposing);
            }
        }

    #endregion

    /// <summary>
    /// Forwards a style name to the provider, which selects its node;
    /// PointCloudStylesTabPage.SetSelectedItem calls this.
    /// </summary>
    public void SetSelectedItem(string name)
      {
      m_provider.SetSelectedNode(name);
      }

    #region Private methods

    /// <summary>
    /// The panel: the tool bar and the styles tree of the active model above, the selected style's or classes'
    /// properties below; the tree's check boxes switch classes on and off.
    /// </summary>
    private void Initialize()
      {
      // Captures the model that is active when the panel is created; the provider is built on this
      // handle, and the handle is never replaced afterwards.
      m_modelHandle = new Bentley.Internal.MicroStation.ModelHandle(Bentley.Internal.MicroStation.ModelReference.Active);
      m_provider = new DisplayStyleElementListProvider(PointCloudApp.AppObject, null, m_modelHandle);
      m_navTree = m_provider.NavigatorTree;
      m_navTree.RegisterNode += OnRegisterNode;
      m_navTree.SelectChanged += OnSelectChanged;
      // Check boxes are turned on for every node here; OnRegisterNode hides them again on display
      // style nodes.
      m_navTree.TreeView.CheckBoxes = true;
      // BeforeCheck can veto a toggle of a read-only element and AfterCheck writes the new state,
      // so both are hooked.
      m_navTree.TreeView.BeforeCheck += OnBeforeChecked;
      m_navTree.TreeView.AfterCheck += OnCheckedChanged;
      m_navTree.TreeView.KeyDown += OnKeyDown;
      m_navTree.TreeView.Dock = DockStyle.Fill;

      // Set up with no filters or menus, null properties hidden, array-count and refresh changes
      // handled, no state file and a zero refresh timeout.
      m_stylePropertyPane = new StylePropertyPane(new ECFilterList(), null, "PointCloudDisplayStyles", false, true, true, null, 0);
      m_stylePropertyPane.Dock = DockStyle.Fill;

      Bentley.UI.Controls.WinForms.ToolBoxToolStrip toolStrip = CreateToolStrip();
      // Replaces the Fill dock set inside CreateToolStrip, so the strip sits at the top of the
      // upper panel.
      toolStrip.Dock = DockStyle.Top;
      m_stylePanel = new SplitGroupPanel("PointCloudStylePanel", 200, 500);
      m_stylePanel.Title = Utilities.GetLocalizedString("Styles");
      m_stylePanel.AddControlToPanel1(m_navTree.TreeView);
      m_stylePanel.AddControlToPanel1(toolStrip);
      // The lower panel holds the property pane, which OnSelectChanged refills.
      m_stylePanel.AddControlToPanel2(m_stylePropertyPane);
      m_stylePanel.Dock = DockStyle.Fill;
      Controls.Add(m_stylePanel);
      }

    private StylePropertyPane m_stylePropertyPane;

    /// <summary>Shows the properties of the selected styles and classes.</summary>
    private void OnSelectChanged(object sender, NavigatorTreeEventArgs e)
      {
      ECInstanceList instances = new ECInstanceList();
      // Collects one instance for each selected node the enabler can map; nodes with no instance
      // are skipped, and an empty selection gives an empty list.
      foreach (NavigatorNode node in m_navTree.GetSelectedNavigatorNodes())
        {
        IECInstance instance = DisplayStyleElementPropertyEnabler.Instance.GetInstance(node.DomainAdapter);
        if (null != instance)
          instances.Add(instance);
        }
      // The pane takes a set of lists, and all instances go into the one list inside it.
      ECInstanceListSet listSet = new ECInstanceListSet();
      listSet.Add(instances);
      m_stylePropertyPane.SetInstanceListSet(listSet);
      }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      ComponentResourceManager resources = new ComponentResourceManager(typeof(PointCloudStylesCtrl));
      this.SuspendLayout();
      // 
      // $this
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
      this.Name = "PointCloudStylesCtrl";
      this.ResumeLayout(false);

    }

    private Bentley.UI.Controls.WinForms.ToolBoxToolStrip CreateToolStrip()
      {
      Bentley.UI.Controls.WinForms.ToolBoxToolStrip toolStrip = new Bentley.UI.Controls.WinForms.ToolBoxToolStrip();

      // The same 24x24 size sets the strip's scaling and is passed by ref to each icon lookup, so
      // any size GetIconByName writes back carries into the next lookup.
      Size imageSize = new Size(24, 24);
      toolStrip.ImageScalingSize = imageSize;
      // Create New Display Style button
      ToolStripButton createStrip = new ToolStripButton();
      // Button Names are the keys OnToolStripButtonClick matches on; renaming a button here needs
      // the same change there.
      createStrip.Name = "createBtn";
      createStrip.Click += new EventHandler(this.OnToolStripButtonClick);
      createStrip.Image = Utilities.GetIconByName("PointCloudDisplayStyleCreate", ref imageSize);
      createStrip.ToolTipText = Utilities.GetLocalizedString("TOOLTIP_PointCloudCreateDisplayStyle");

      // Duplicate Display Style button
      ToolStripButton duplicateStrip = new ToolStripButton();
      duplicateStrip.Name = "duplicateBtn";
      duplicateStrip.Click += new EventHandler(this.OnToolStripButtonClick);
      duplicateStrip.Image = Utilities.GetIconByName("PointCloudDisplayStyleCopy", ref imageSize); 
      duplicateStrip.ToolTipText = Utilities.GetLocalizedString("TOOLTIP_PointCloudDuplicateDisplayStyle");

      // Delete Display Style button
      ToolStripButton deleteStrip = new ToolStripButton();
      deleteStrip.Name = "deleteBtn";
      deleteStrip.Click += new EventHandler(this.OnToolStripButtonClick);
      deleteStrip.Image = Utilities.GetIconByName("PointCloudDisplayStyleDelete", ref imageSize); 
      deleteStrip.ToolTipText = Utilities.GetLocalizedString("TOOLTIP_PointCloudDeleteDisplayStyle");

      // Apply display style to selected views button
      ToolStripButton applyToSelectedViewsStrip = new ToolStripButton();
      applyToSelectedViewsStrip.Name = "applyToSelectedViewsBtn";
      applyToSelectedViewsStrip.Click += new EventHandler(this.OnToolStripButtonClick);
      applyToSelectedViewsStrip.Image = Utilities.GetIconByName("SelectView", ref imageSize); 
      applyToSelectedViewsStrip.ToolTipText = Utilities.GetLocalizedString("TOOLTIP_ApplyDisplayStyleToSelectedViews");

      // Apply display style to opened views button
      ToolStripButton applyToOpenedViewsStrip = new ToolStripButton();
      applyToOpenedViewsStrip.Name = "applyToOpenViewsBtn";
      applyToOpenedViewsStrip.Click += new EventHandler(this.OnToolStripButtonClick);
      applyToOpenedViewsStrip.Image = Utilities.GetIconByName("AllViews", ref imageSize);
      applyToOpenedViewsStrip.ToolTipText = Utilities.GetLocalizedString("TOOLTIP_ApplyDisplayStyleToOpenViews");

      //Import Button
      ToolStripButton importStrip = new ToolStripButton();
      importStrip.Name = "importBtn";
      importStrip.Click += new EventHandler(this.OnToolStripButtonClick);
      importStrip.Image = Utilities.GetIconByName("Import", ref imageSize);
      importStrip.ToolTipText = Utilities.GetLocalizedString("TOOLTIP_PointCloudDataImport");

      // Setup toolbar
      toolStrip.Dock = System.Windows.Forms.DockStyle.Fill;
      // Order on the strip is create, duplicate and delete, then the two apply buttons, then
      // import, with a separator between the groups.
      toolStrip.Items.Add(createStrip);
      toolStrip.Items.Add(duplicateStrip);
      toolStrip.Items.Add(deleteStrip);
      toolStrip.Items.Add(new ToolStripSeparator());
      toolStrip.Items.Add(applyToSelectedViewsStrip);
      toolStrip.Items.Add(applyToOpenedViewsStrip);
      toolStrip.Items.Add(new ToolStripSeparator());
      toolStrip.Items.Add(importStrip);

      return toolStrip;
      }

    private void OnToolStripButtonClick(object sender, EventArgs args)
      {
      // The cast assumes only the strip's buttons are wired to this handler, as CreateToolStrip
      // does.
      ToolStripButton clickedBtn = (ToolStripButton)sender;
      // Dispatch is by button Name, and a name with no branch does nothing. Every action except
      // import receives the tree's current selection.
      if (clickedBtn.Name == "createBtn")
      {
        DisplayStyleActions.CreateDisplayStyleAction(m_navTree.GetSelectedNavigatorNodes());
      }
      else if (clickedBtn.Name == "deleteBtn")
      {
        DisplayStyleActions.DeleteAction(m_navTree.GetSelectedNavigatorNodes());
      }
      else if (clickedBtn.Name == "duplicateBtn")
      {
        DisplayStyleActions.DuplicateAction(m_navTree.GetSelectedNavigatorNodes());
      }
      else if (clickedBtn.Name == "importBtn")
      {
        // Import is not called directly; it is queued as a key-in at the front of the input queue,
        // tagged with its input source.
        Bentley.Internal.MicroStation.Session.Instance.EnqueueKeyinFromExtended("POINTCLOUD IMPORTDATA", true, Bentley.Internal.MicroStation.Session.InputQueuePosition.FRONT, null, Bentley.Internal.MicroStation.Session.InputSource.REALITY_MODELING_MANAGER, true, false);
      }
      else if (clickedBtn.Name == "applyToSelectedViewsBtn")
      {
        DisplayStyleActions.ApplyToSelectedViewsAction(m_navTree.GetSelectedNavigatorNodes());
      }
      else if (clickedBtn.Name == "applyToOpenViewsBtn")
      {
        DisplayStyleActions.ApplyToOpenViewsAction(m_navTree.GetSelectedNavigatorNodes());
      }
      }

    /// <summary>
    /// Vetoes a user toggle when the affected ClassifNavObject element is read-only. Toggles made
    /// by code arrive with TreeViewAction.Unknown and are let through, as are all toggles while
    /// m_inTransaction is set.
    /// </summary>
    private void OnBeforeChecked(object sender, TreeViewCancelEventArgs e)
      {
      // Always true, so the test further down amounts to asking whether the toggle was cancelled.
      bool readOnlyFile = true;

      if (m_inTransaction == false)
        {
        if (e.Action != TreeViewAction.Unknown)
          {
          m_inTransaction = true;
          //Verify if the checked node is a selected node
          bool isSelectedNode = false;
          // Works out whether the clicked box belongs to a node in the tree's current selection.
          foreach (TreeNode it in m_navTree.TreeView.SelectedNodes)
            {
            if (it == e.Node)
              isSelectedNode = true;
            }
  
          if (!isSelectedNode)
            {
            //checkbox on the hierarchy
            //get the full path of the checked item
            string path = e.Node.FullPath;
            // An unselected node is looked up by its full tree path; a failed lookup or a node
            // that is not a ClassifNavObject leaves Cancel false.
            NavigatorNode checkedNode = m_navTree.GetNavigatorNodeByPathName(path, false);
            if (checkedNode != null)
              {
              ClassifNavObject classifObj = checkedNode.DomainAdapter as ClassifNavObject;
              if (classifObj != null)
                {
                e.Cancel = Utilities.IsElementReadOnly(classifObj.GetElement());
                }
              }
            }
          else
            {
            //checkbox on top of the tree
            List<NavigatorNode> nodes = m_navTree.GetSelectedNavigatorNodes();
            // For a selected node, the first ClassifNavObject in the selection decides, and that
            // need not be the clicked node. With A and B selected and B clicked, a read-only A
            // cancels the toggle, and a writable A allows it even if B is read-only.
            foreach (NavigatorNode node in nodes)
              {
              ClassifNavObject classifObj = node.DomainAdapter as ClassifNavObject;

              if (classifObj != null)
                {
                //we found at least one valid classif node
                e.Cancel = Utilities.IsElementReadOnly(classifObj.GetElement());
                
                //exit here the first time we find a classif
                break;
                }
              }
            }

          m_inTransaction = false;
          // Any cancellation posts a message to the message center, with the text localized from
          // this key.
          if (e.Cancel == readOnlyFile)
            {
            string message = "Tool not allowed. File is Read-Only";
            Utilities.OutputToMessageCenter(10, Utilities.GetLocalizedString(message), null, 0, 0);
            }
          m_inTransaction = false;
          }
        }
      }

    /// <summary>
    /// Writes the new check state to the ClassChecked property, under the same gating as
    /// OnBeforeChecked, then schedules a view refresh.
    /// </summary>
    private void OnCheckedChanged(object sender, TreeViewEventArgs e)
      {
      if (m_inTransaction == false)
        {
        if (e.Action != TreeViewAction.Unknown)
          {
          // Held while the writes run, so any check events they raise are ignored.
          m_inTransaction = true;
          bool newCheckState = e.Node.Checked;
          //Verify if the checked node is a selected node
            bool isSelectedNode = false;
            foreach (TreeNode it in m_navTree.TreeView.SelectedNodes)
              {
                if (it == e.Node)
                isSelectedNode = true;
              }

          if (!isSelectedNode)
            {
            //get the full path of the checked item
            string path = e.Node.FullPath;
            NavigatorNode checkedNode = m_navTree.GetNavigatorNodeByPathName(path, false);
            if (checkedNode != null)
              {
              // When the clicked node is outside the selection, only that node changes.
              checkedNode.SetNativeECProperty("ClassChecked", newCheckState);
              }
            }
          else
            {
            //checkbox on top of the tree
            List<NavigatorNode> nodes = m_navTree.GetSelectedNavigatorNodes();
            // When the clicked node is selected, every selected node gets the clicked box's new
            // state, whatever its type and whatever its own box showed.
            foreach (NavigatorNode node in nodes)
              {
              node.SetNativeECProperty("ClassChecked", newCheckState);
              }
            }

          //this will refresh the contents of the view with the updated display style settings
          DisplayStyleActions.ScheduleViewUpdate(false);

          m_inTransaction = false;
          }
        }
      }

    /// <summary>
    /// Runs as nodes are added to the tree; each display style node has its check box hidden, and
    /// the boxes on all other nodes stay.
    /// </summary>
    private void OnRegisterNode(object senderIn, NavigatorTreeEventArgs eventArgsIn)
      {
      foreach (NavigatorNode node in eventArgsIn.Nodes)
        {
        object domainObject = node.DomainAdapter;
        if (domainObject is DisplayStyleNavObject)
          {
          new CheckBoxHider(node.TreeNode);
          }
        }
      }
    
    
    /// <summary>
    /// m_deleteKeyAlreadyPressed flips on every KeyDown of any key, so only alternate key-downs are
    /// acted on. The first one sets the flag and deletes the selection if the key was Delete; the
    /// next one only clears the flag.
    /// </summary>
    private void OnKeyDown(object sender, KeyEventArgs eventArgsIn)
      {
      if (m_deleteKeyAlreadyPressed == false)
        {
        m_deleteKeyAlreadyPressed = true;
        if (eventArgsIn.KeyCode == Keys.Delete) 
          {
            DisplayStyleActions.DeleteAction(m_navTree.GetSelectedNavigatorNodes());
         }
      }
      else
        {
        m_deleteKeyAlreadyPressed = false;
        }
    }
    #endregion
    }

  /// <summary>
  /// A tab page hosting one PointCloudStylesCtrl that fills the page.
  /// </summary>
  [SuppressMessage("Microsoft.Design", "CA1601:DoNotHardcodeLocalizableStrings", Justification = "can't localize the name of the module")]
  sealed internal class PointCloudStylesTabPage : PointCloudTabPage
    {
    private PointCloudStylesCtrl m_control;

    public PointCloudStylesTabPage()
      {
      Text = Utilities.GetLocalizedString("Styles");
      Name = "Styles";

      // Layout is suspended while the control is added, then resumed with the pending layout
      // performed.
      SuspendLayout();

      m_control = new PointCloudStylesCtrl( "PointCloudDisplayStylePanel") ;
      m_control.Name = "Styles";
      m_control.AutoSize = true;
      m_control.Dock = System.Windows.Forms.DockStyle.Fill;

      // Add the controls to the panel
      Controls.Add(m_control);

      ResumeLayout(true);
      }

    /// <summary>
    /// Passes the name through to the control, which selects the matching node through its
    /// provider.
    /// </summary>
    public override void SetSelectedItem(string name)
      {
      m_control.SetSelectedItem(name);
      }

    public override int GetSortPriority()
      {
      return 10;
      }
    }
  }
