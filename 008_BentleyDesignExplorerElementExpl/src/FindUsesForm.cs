using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

using Bentley.DesignLinks.Adapter;
using Bentley.ResourceManagement;


namespace Bentley.DesignExplorer.ElementExplorer {
  /// <summary>
  /// A dialog that allows users to select a link to follow or view its properties.
  /// </summary>
  public class FindUsesForm : Bentley.MicroStation.WinForms.Adapter {
    #region --- constructors / destructors. ---
    /// <summary>
    /// Creates a new FindUsesDialog.
    /// </summary>
    /// <param name="tree">A tree that contains all the links to be viewed.</param>
    /// <param name="viewName">the name of the saved view that the dialog will display.</param>
    public FindUsesForm(DesignLinks.ILinkTree tree, string viewName) {
      m_tree = tree;
      m_selection = null;
      m_name = viewName;

      // If the constructor fails, the form is disposed so that a partly attached top level form
      // does not remain.
      bool safety = false;
      try {
        this.InitializeComponent();

        this.Modal = true;
        // Attaching must come after InitializeComponent and before custom setup, which sets up
        // help on the attached form.
        this.AttachAsTopLevelForm(global::Bentley.MicroStation.SystemAddIn.Instance, true);
        this.InitializeCustomComponents();
        safety = true;
      } finally {
        if (!safety) this.Dispose(true);
      }
    }

    /// <summary>
    /// Releases the resources used by the form.
    /// </summary>
    /// <param name="disposing">true to release the managed resources.</param>
    [SuppressMessage("Microsoft.Portability", "CA1903:UseOnlyApiFromTargetedFramework", MessageId = "System.ComponentModel.Container.#Dispose()",
        Justification = "The container is always of a type that inherits from System.ComponentModel.Container.")]
    protected override void Dispose(bool disposing) {
      if (disposing) {
        try {
          if (null != this.components) {
            this.components.Dispose();
          }
        } finally {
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
      // Selection changes drive the submit button, and a double click accepts the dialog.
      m_findUsesControl.OnLinkSelectionChanged += new FindUsesControl.LinkSelectionChangedDelegate(NotifyLinkSelectionChange);
      m_findUsesControl.OnLinkDoubleClicked += new FindUsesControl.LinkDoubleClickedDelegate(NotifyLinkDoubleClick);

      //Set the view name.
      m_savedViewName.Text = string.Format(m_savedViewName.Text, m_name);
      // The label and title come from resources as format strings, and {0} takes the view name.
      this.Text = string.Format(this.Text, m_name);

      //disable the submit button to start.
      m_submit.Enabled = false;

      //Initialize the view.
      m_findUsesControl.SourceTree = m_tree;

      //Set up help.
      string
      pwDgnHelpNamespace = Bentley.Internal.MicroStation.Interop.MdlConfigVar.GetExpandedConfigVar(
                               "_USTN_HELPNAMESPACE"),
                               pwDgnHelpTag = Bentley.Internal.MicroStation.Interop.MdlConfigVar.GetExpandedConfigVar(
                                                 "_USTN_HELPTAG_FINDUSESDIALOG");
      // Both values are expanded configuration variables and can be empty if unset.
      this.SetHelpInfo(pwDgnHelpNamespace, pwDgnHelpTag);
    }

    #region --- output accessors ---
    /// <summary>
    /// Enables the caller to access the user selected link.
    /// </summary>
    /// <value>The link ILinkTreeNode or null if the user cancelled this form.</value>
    public Bentley.DesignLinks.ILinkTreeNode Selection {
      get { return m_selection; }
    }
    #endregion

    #region --- Windows Form Designer generated code ---
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FindUsesForm));
      this.m_savedViewName = new System.Windows.Forms.Label();
      this.m_submit = new System.Windows.Forms.Button();
      this.m_cancel = new System.Windows.Forms.Button();
      this.m_findUsesControl = new DesignExplorer.ElementExplorer.FindUsesControl();
      this.SuspendLayout();
      // 
      // m_savedViewName
      // 
      resources.ApplyResources(this.m_savedViewName, "m_savedViewName");
      this.m_savedViewName.Name = "m_savedViewName";
      // 
      // m_submit
      // 
      resources.ApplyResources(this.m_submit, "m_submit");
      this.m_submit.Name = "m_submit";
      this.m_submit.UseVisualStyleBackColor = true;
      this.m_submit.Click += new System.EventHandler(this.Accept);
      // 
      // m_cancel
      // 
      resources.ApplyResources(this.m_cancel, "m_cancel");
      this.m_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.m_cancel.Name = "m_cancel";
      this.m_cancel.UseVisualStyleBackColor = true;
      // 
      // m_findUsesControl
      // 
      resources.ApplyResources(this.m_findUsesControl, "m_findUsesControl");
      this.m_findUsesControl.Name = "m_findUsesControl";
      this.m_findUsesControl.SourceTree = null;
      // 
      // FindUsesForm
      // 
      this.AcceptButton = this.m_submit;
      this.CancelButton = this.m_cancel;
      resources.ApplyResources(this, "$this");
      this.Controls.Add(this.m_cancel);
      this.Controls.Add(this.m_submit);
      this.Controls.Add(this.m_savedViewName);
      this.Controls.Add(this.m_findUsesControl);
      this.Name = "FindUsesForm";
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    #endregion

    #region --- event handler code. ---
    private void Accept(object sender, EventArgs e) {
      // Read when the dialog is accepted, so Selection stays null on cancel.
      m_selection = m_findUsesControl.SelectedLink;
      //success.
      this.DialogResult = DialogResult.OK;
      this.Close();
    }

    /// <summary>
    /// Accept the double clicked link.
    /// </summary>
    /// <param name="sender">unused</param>
    /// <param name="linkTreeNode">unused</param>
    private void NotifyLinkDoubleClick(object sender, DesignLinks.ILinkTreeNode linkTreeNode) {
      // Goes through AcceptButton so a double click follows the same path as pressing submit.
      this.AcceptButton.PerformClick( );
    }

    private void NotifyLinkSelectionChange(object sender, DesignLinks.ILinkTreeNode linkTreeNode) {
      // Submit is enabled only while a row is selected.
      byte continueByte = (null == linkTreeNode) ? (byte)0 : (byte)1;

      //enable/disable the display button.
      m_submit.Enabled = (0 != continueByte);
    }
    #endregion

    #region --- public static methods ---
    /// <summary>
    /// Creates and displays the dialog.
    /// </summary>
    /// <param name="filePath">The path of the file containing the named view.</param>
    /// <param name="modelName">The model containing the named view.</param>
    /// <param name="viewName">the name of the saved view that the dialog will display.</param>
    /// <param name="configurationVariable">The configuration variable to be harvested.</param>
    /// <returns>true iff process was successful.</returns>
    public static unsafe bool Process(string filePath, string modelName, string viewName, string configurationVariable) {
      //Set up the tree to pass to the RefTree
      Bentley.DesignLinks.ILinkManager linkManager = Bentley.DesignLinks.DesignLinks.GetManager();
      // The outer tree is keyed to the master file and holds one folder with a single
      // configuration variable leaf.
      var FindUsesTreeRoot = new Bentley.DesignLinks.Adapter.LinkTree(Bentley.DesignLinks.LinkTreeKey.Dgn,
                                                                       "__harvester__",
                                                                       new string(Module1.dgnFileObj_wGetName(Module1.mdlDgnFileObj_getMasterFile())));

      var linkFolder = linkManager.CreateLinkSet("LinkFolder");
      Bentley.DesignLinks.ILinkTreeBranch LinkFolder =
         FindUsesTreeRoot.CreateBranch(linkFolder.GetLinkSet(),
                                                                            linkFolder.GetHandler(),
                                                                            null);

      FindUsesTreeRoot.SetRoot(LinkFolder);

      // The link is made first and then wrapped as a leaf under the folder; the leaf's link is
      // read again so that Name is set on the instance held in the tree.
      var configVarPlus_ = linkManager.CreateLink(Bentley.DesignLinks.DesignLinks.LINK_TYPEKEY_ConfigurationVariable);
      configVarPlus_ = FindUsesTreeRoot.CreateLeaf(configVarPlus_.GetLink(),
                                                   configVarPlus_.GetLink().GetTreeNode().GetHandler(),
                                                   LinkFolder);
      var configVarLink = configVarPlus_.GetLink() as Bentley.DesignLinks.IConfigurationVariableLink;

      configVarLink.Name = configurationVariable;
      //add configuration variable to FindUsesTreeRoot
      LinkFolder.AddChild(configVarPlus_, 0);

      //get the bookmark tree to search.
      Bentley.DesignLinks.ILinkTree searchRoot = configVarLink.LoadBookmarkTree();
      // No bookmark tree for the variable means nothing to search.
      if (null == searchRoot) return false;

      var harvester = new Bentley.DesignLinks.CustomFilterHarvester(new SavedViewReferencesHarvesterFilter(filePath, modelName, viewName));
      // The variable name is used as the harvester's file cache key.
      harvester.FileCacheKey = configurationVariable;
      // The filter limits the search to providers that are harvested and can hold reference links.
      var refTree = harvester.Yield(searchRoot.GetRoot());
      //so if there are no references...dont bring up the dialog.
      if (null != refTree && null != refTree.GetRoot() && (0 < refTree.GetRoot().GetChildCount())) {
        using (var dialog = new FindUsesForm(refTree, viewName)) {
          if (DialogResult.OK == dialog.ShowDialog()) {
            //attempt to cast the selection to a link that we can follow.
            var selectedLink = dialog.Selection as DesignLinks.ILinkTreeLeaf;
            if (null != selectedLink) {
              //Follow the selected link.
              linkManager.FollowLink(selectedLink.GetLink(), true);
            }
          }
        }
        // true means the dialog was shown, even if the user cancelled or picked nothing.
        return true;
      }
      return false;
    }

    /// <summary>
    /// Creates and displays the dialog.
    /// </summary>
    /// <param name="viewElement">The view records the file and names requried for the search.</param>
    /// <param name="configurationVariable">The configuration variable to be harvested.</param>
    /// <returns>true iff process was successful.</returns>
    public static unsafe bool Process(Bentley.Internal.MicroStation.Elements.View viewElement, string configurationVariable) {
      // The file name comes from the view's model reference and the model name from its root
      // model.
      if (null == viewElement) return false;
      return Process(new string(Module1.dgnFile_getFileName(Module1.modelRef_getDgnFile((Bentley.Ustn.DgnModelRef*)viewElement.DgnModelRefP))),
          viewElement.RootModelRef.Name, 
          viewElement.Name,
          configurationVariable);
    }
    #endregion

    #region --- member variables. ---
    private readonly Bentley.DesignLinks.ILinkTree m_tree;
    private Bentley.DesignLinks.ILinkTreeNode m_selection;

    private readonly string m_name;

    private FindUsesControl m_findUsesControl;
    private System.Windows.Forms.Label m_savedViewName;
    private System.Windows.Forms.Button m_submit;
    private System.Windows.Forms.Button m_cancel;
    private System.ComponentModel.Container components;
    #endregion
  }

  /// <summary>
  /// Harvester filter for our "Used by Named View".
  /// </summary>
  public class SavedViewReferencesHarvesterFilter : Bentley.DesignLinks.ILinkTreeHarvesterFilter {
    /// <param name="fileName">Name of the file containing the named view.</param>
    /// <param name="modelName">Name of the model containing the named view.</param>
    /// <param name="viewName">the name of the saved view that the dialog will display.</param>
    public SavedViewReferencesHarvesterFilter(string fileName, string modelName, string viewName) {
      // Both constructors set the filter to the "Reference" link type, which DoExplore and
      // IsFilterOnType test.
      m_filter = new Bentley.DesignLinks.LinkTypeFilter("Reference");
      m_fileName = fileName;
      m_modelName = modelName;
      m_viewName = viewName;
    }

    /// <param name="view">View element.   The file, model and name are culled from
    /// this object.</param>
    public unsafe SavedViewReferencesHarvesterFilter(Bentley.Internal.MicroStation.Elements.View view) {
      m_filter = new Bentley.DesignLinks.LinkTypeFilter("Reference");
      m_modelName = view.RootModelRef.Name;
      m_fileName = new string(Module1.dgnFile_getFileName(Module1.modelRef_getDgnFile((Bentley.Ustn.DgnModelRef*)view.DgnModelRefP)));
      m_viewName = view.Name;
    }

    public bool IsFilterOnType(string t) {
      return m_filter.TestLinkType(t);
    }

    #region ILinkTreeHarvesterFilter Members

    public bool DoExplore(Bentley.DesignLinks.IBookmarkProvider provider) {
      if (null == provider) return false;
      // Providers whose bookmark tree is not harvested are skipped without being loaded.
      if (!provider.IsBookmarkTreeHarvested()) return false;
      return provider.CanBookmarkTreeContainLinkTypeFilter(m_filter);
    }

    #endregion

    private readonly Bentley.DesignLinks.LinkTypeFilter m_filter;
    private string m_fileName;
    private string m_modelName;
    private string m_viewName;
  }
}
