/*
 * Shows a modal form in which the user picks a link type (key-in, address or link set) and types
 * or picks the address. Changing the type refills the address list from the recent-entry cache of
 * that type and switches the browse button, which opens a picker over folders of the active link
 * sets. A picked folder fills the address and sets LinkSetName and FolderPath. On OK the trimmed
 * address becomes Link, prefixed for key-ins, and valid entries go into the cache. The two
 * validator classes check an address string and a link set reference.
 */
namespace Bentley.DesignLinksApp
{
    using Bentley.DesignLinks;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Bentley.DesignExplorer.ElementExplorer;
    using System.Collections.Generic;
    using Bentley.DesignLinks.Adapter;
    using Bentley.MicroStation.WinForms;
    using Bentley.UI.Controls.WinForms;
    using Bentley.MicroStation.Interfaces;
    using Bentley.MicroStation;
    using Bentley.Ustn;
    using Bentley.Internal.MicroStation.Elements;

/// <summary>
/// Dialog allowing a user to manually create a link to a URL.  Links to keyins and to
/// link sets are also supported.  Recently used entries are cached per link type.
/// </summary>
public partial class URLForm : Bentley.MicroStation.WinForms.Adapter
{
    private Label m_typeLabel;
    private ComboBox m_typeComboBox;
    private ComboBox m_uriAddress;
    private Bentley.UI.Controls.WinForms.IconPopup m_browsePopup;
    private Button m_OK;
    private Button m_Cancel;
    /// <summary>
    /// The picker opened by the browse button; kept so DeferredHidePicker can hide it and clear it.
    /// </summary>
    private DesignLinksPickerDialog m_picker;
    private ToolTip m_toolTip;
    /// <summary>
    /// The result read through Link; set only when OK is clicked with non-null text.
    /// </summary>
    private string m_uri;
    /// <summary>
    /// Built in CustomInitialization from the type box, address box and OK button; used to check
    /// the address after a pick and on OK.
    /// </summary>
    private ValidateAndEnableControls m_validator;
    /// <summary>
    /// Filled with FolderPath when a folder is picked in the browser; a later type change does not
    /// clear them.
    /// </summary>
    private string m_linkSetName;
    private string m_folderPath;

    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    /// <summary>
    /// Hides the picker at most once: the field is cleared after hiding, so a second call does
    /// nothing.
    /// </summary>
    void DeferredHidePicker()
    {
        if (null != m_picker)
        {
            m_picker.HideDialog();
            m_picker = null;
        }
    }

    /// <summary>
    /// InitializeComponent must run before CustomInitialization, because the validator takes the
    /// controls it creates.
    /// </summary>
    public URLForm()
    {
        m_picker = null;
        m_validator = null;
        //
        // Required for Windows Form Designer support
        //
        InitializeComponent();
        CustomInitialization();

        m_typeComboBox.SelectedItem = m_typeComboBox.Items[0];
        Modal = true;
        // Attaches the form to the Design Links application as a top-level form, titled with the
        // form's own text.
        AttachAsTopLevelForm(DesignLinksApp.Get(), true, Text);
    }

    /// <summary>
    /// Dispose of any resources that the form might have created.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        try
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                    components = null;
                }
            }
        }
        finally
        {
            // Called in finally so the base form is disposed even if disposing the components
            // throws.
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Creates the controls and wires their events: the type change, OK, Cancel, both the button
    /// and drop-down clicks of the browse control, and the form's Shown event.
    /// </summary>
    void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(URLForm));
        m_typeLabel = new System.Windows.Forms.Label();
        m_typeComboBox = new System.Windows.Forms.ComboBox();
        m_uriAddress = new ComboBox();
        m_OK = new Button();
        m_Cancel = new Button();
        System.Drawing.Size size;
        System.Drawing.Size iconSize = new System.Drawing.Size(16, 16);
        m_browsePopup = new Bentley.UI.Controls.WinForms.IconPopup(iconSize);
        m_toolTip = new System.Windows.Forms.ToolTip();
        SuspendLayout();
        // 
        // m_typeLabel
        // 
        resources.ApplyResources(this.m_typeLabel, "m_typeLabel");
        this.m_typeLabel.Name = "m_typeLabel";
        // 
        // m_typeComboBox
        // 
        this.m_typeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.m_typeComboBox.FormattingEnabled = true;
        this.m_typeComboBox.Items.AddRange(new object[] {
            DesignLinksApp.GetResourceString("LABEL_KeyIn"),
            DesignLinksApp.GetResourceString("LABEL_Url"),
            DesignLinksApp.GetResourceString("LABEL_Linkset")});
        resources.ApplyResources(this.m_typeComboBox, "m_typeComboBox");
        this.m_typeComboBox.Name = "m_typeComboBox";
        this.m_typeComboBox.SelectedIndexChanged += new System.EventHandler(this.m_typeComboBox_SelectionChange);
        // 
        // m_uriAddress
        // 
        resources.ApplyResources(this.m_uriAddress, "m_uriAddress");
        this.m_uriAddress.FormattingEnabled = true;
        this.m_uriAddress.Name = "m_uriAddress";
        // 
        // m_OK
        // 
        resources.ApplyResources(this.m_OK, "m_OK");
        this.m_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.m_OK.Name = "m_OK";
        this.m_OK.UseVisualStyleBackColor = true;
        this.m_OK.Click += new System.EventHandler(this.m_OK_Click);
        // 
        // m_Cancel
        // 
        resources.ApplyResources(this.m_Cancel, "m_Cancel");
        this.m_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.m_Cancel.Name = "m_Cancel";
        this.m_Cancel.UseVisualStyleBackColor = true;
        this.m_Cancel.Click += new System.EventHandler(this.m_Cancel_Click);
        // 
        // m_browsePopup
        // 
        resources.ApplyResources(this.m_browsePopup, "m_browsePopup");
        this.m_browsePopup.AutoCheck = false;
        this.m_browsePopup.BorderDrawOption = Bentley.UI.Controls.WinForms.BorderDrawOption.OnMouseOverOrToggle;
        this.m_browsePopup.ButtonIcon = null;
        this.m_browsePopup.ButtonText = null;
        this.m_browsePopup.ButtonTextAlignment = System.Drawing.StringAlignment.Near;
        this.m_browsePopup.CheckedPresentationMode = Bentley.UI.Controls.WinForms.CheckedPresentationMode.None;
        this.m_browsePopup.ConcealIcon = false;
        this.m_browsePopup.CustomToolTipText = null;
        this.m_browsePopup.DividerDrawOption = Bentley.UI.Controls.WinForms.DividerDrawOption.OnMouseOverOrToggle;
        size = new System.Drawing.Size(16, 16);
        this.m_browsePopup.IconSize = size;
        this.m_browsePopup.MirrorPopupMenuArrow = false;
        this.m_browsePopup.Name = "m_browsePopup";
        this.m_browsePopup.PresentationMode = Bentley.UI.Controls.WinForms.PresentationMode.Tool;
        this.m_browsePopup.ShowButtonText = false;
        this.m_browsePopup.SupportsPopupMenu = false;
        this.m_browsePopup.Toggled = false;
        this.m_browsePopup.ToggleState = Bentley.UI.Controls.WinForms.IconToggleState.Unchecked;
        this.m_browsePopup.UseDarkGrayIcon = false;
        this.m_browsePopup.ButtonClick += new System.EventHandler(this.m_broseButton_Click);
        this.m_browsePopup.DropDownClick += new System.EventHandler(this.m_broseButton_Click);

        // 
        // m_toolTip
        // 
        System.Windows.Forms.ToolTip toolTip1 = new System.Windows.Forms.ToolTip();


        this.AcceptButton = this.m_OK;
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.m_Cancel);
        this.Controls.Add(this.m_OK);
        this.Controls.Add(this.m_uriAddress);
        this.Controls.Add(this.m_browsePopup);
        this.Controls.Add(this.m_typeComboBox);
        this.Controls.Add(this.m_typeLabel);
        this.Shown += new System.EventHandler(this.form_Shown);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "URLForm";
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    /*--------------------------------------------------------------------------------------+
    | The link types in the order LinkType picks them (key-in, address, link set); the
    | validator checks the address against the type picked; the key-in type shows first.
    +--------------------------------------------------------------------------------------*/
    void CustomInitialization()
    {
        m_typeComboBox.Items.Add(DesignLinksApp.GetResourceString("LABEL_KeyIn"));
        m_typeComboBox.Items.Add(DesignLinksApp.GetResourceString("LABEL_Url"));
        m_typeComboBox.Items.Add(DesignLinksApp.GetResourceString("LABEL_Linkset"));
        m_validator = new ValidateAndEnableControls(m_typeComboBox, m_uriAddress, m_OK);
        // Setting the index from none to 0 fires the type-change handler, which loads the key-in
        // entries from the cache.
        m_typeComboBox.SelectedIndex = 0;
    }

    /*--------------------------------------------------------------------------------------+
    | A folder picked in the link set browser becomes the address: its link set's name and
    | the folder's path in it.
    +--------------------------------------------------------------------------------------*/
    void OnTreeNodeSelected(ILinkTreeNode linkTreeNodeIn)
    {
        if (null != linkTreeNodeIn)
        {
            // The picker's tree holds each link set as a child of its root: the first name of the path.
            string path = linkTreeNodeIn.GetPathName().TrimStart('\\');
            int separator = path.IndexOf('\\');
            // For example "\SetA\Folder1\Sub" is trimmed to "SetA\Folder1\Sub"; the first
            // separator is at 4, so the link set name is "SetA" and the folder path is
            // "\Folder1\Sub"; a name with no separator gives a null folder path.
            m_linkSetName = separator < 0 ? path : path.Substring(0, separator);
            m_folderPath = separator < 0 ? null : path.Substring(separator);
            // The whole trimmed path, link set name included, is shown as the address and then
            // validated.
            m_uriAddress.Text = path;
            m_validator.Validate(m_uriAddress);
        }
        // Queued rather than called directly, so the picker is hidden only after this selection
        // callback has returned; this also happens when no node was passed.
        BeginInvoke(new ParameterlessVoidDelegate(DeferredHidePicker));
    }

    /*--------------------------------------------------------------------------------------+
    +--------------------------------------------------------------------------------------*/
    void m_Cancel_Click(object sender, EventArgs e)
    {
        DialogResult = DialogResult.Cancel;
    }

    /*--------------------------------------------------------------------------------------+
    +--------------------------------------------------------------------------------------*/
    private void form_Shown(object sender, EventArgs e)
    {
        //Adding the tool tip after controlBox is not shown will prevent the problem of tool tip not showing if the control is disabled
        m_toolTip.SetToolTip(m_browsePopup, DesignLinksApp.GetResourceString("TOOLTIP_BrowseHintForLinkSet"));
        // Shows the browse hint for 1500 milliseconds when the form appears.
        m_toolTip.Show(DesignLinksApp.GetResourceString("TOOLTIP_BrowseHintForLinkSet"), m_browsePopup, 1500);
    }

    /*--------------------------------------------------------------------------------------+
    +--------------------------------------------------------------------------------------*/
    void m_OK_Click(object sender, EventArgs e)
    {
        // Null text closes with Cancel and leaves Link unset.
        if (null == m_uriAddress.Text)
        {
            DialogResult = DialogResult.Cancel;
        }
        else
        {

            string uriType = m_typeComboBox.SelectedItem.ToString();
            m_uri = m_uriAddress.Text;
            m_uri = m_uri.Trim();
            // Only the cache depends on validation: an address that fails is still returned with
            // OK.
            if (m_validator.Validate(m_uriAddress))
            {
                ManageCache.AddToCache(uriType, m_uri);
            }
            if (0 == string.Compare(uriType, DesignLinksApp.GetResourceString("LABEL_KeyIn")))
            {
                // The prefix is added after caching, so the cache keeps key-ins without it and the
                // type change shows them unprefixed.
                m_uri = "ustnkeyin:" + m_uri;
            }
            DialogResult = DialogResult.OK;
        }
    }

    /*--------------------------------------------------------------------------------------+
    +--------------------------------------------------------------------------------------*/
    void m_typeComboBox_SelectionChange(object sender, EventArgs e)
    {
        // Clears the entries and text of the previous type and disables browsing; only the link
        // set type turns browsing back on.
        m_uriAddress.Items.Clear();
        m_uriAddress.Text = null;
        m_uriAddress.Update();
        m_browsePopup.Enabled = false;

        string uriType = m_typeComboBox.SelectedItem.ToString();
        if (0 == string.Compare(uriType, DesignLinksApp.GetResourceString("LABEL_Url")))
        {
            // Addresses get scheme starters to pick from, and OK starts disabled for them.
            m_uriAddress.Items.AddRange(new object[] { "http://", "https://", "mailto:" });
            m_OK.Enabled = false;
        }
        else if (0 == string.Compare(uriType, DesignLinksApp.GetResourceString("LABEL_Linkset")))
        {
            m_browsePopup.Enabled = true;
        }

        // Recent entries cached for the selected type follow any scheme starters; a null
        // collection adds nothing.
        ICollection uriList = ManageCache.GetRecentViewedURI(uriType);
        if (null != uriList)
        {
            IEnumerator enumerator = uriList.GetEnumerator();
            if (enumerator.MoveNext())
            {
                do
                {
                    m_uriAddress.Items.Add(enumerator.Current);
                } while (enumerator.MoveNext());
            }
        }
    }

    /*--------------------------------------------------------------------------------------+
    +--------------------------------------------------------------------------------------*/
    void m_broseButton_Click(object sender, EventArgs e)
    {
        // Builds a tree whose root is a new folder link set and whose children are the root
        // branches of the active link sets, one per entry in the active tree list, each renamed to
        // its set's name.
        ILinkManager mgr = DesignLinks.GetManager();
        ILinkTreeBranch folderBranch = mgr.CreateLinkSet(DesignLinks.LINKSET_TYPEKEY_Folder);
        ILinkSet linkSet = folderBranch.GetLinkSet();
        LinkTree linkSetTree = new LinkTree(LinkTreeKey.MANAGE_TREE, DesignLinksApp.GetResourceString("MISC_SelectLinkSet"), "");
        ArrayList treeList = DesignLinksApp.Get().ActiveTreeListSource.GetTreeSpecList();

        // Create new third-tier tree for the result
        int nextIndex = 0;
        ILinkTreeBranch root = linkSetTree.CreateBranch(linkSet, folderBranch.GetHandler(), null);
        linkSetTree.SetRoot(root);
        if (0 < treeList.Count)
        {
            do
            {
                ILinkTreeSpec treeDef = treeList[nextIndex] as ILinkTreeSpec;
                ILinkTreeBranch treeBranch = mgr.ReadLinkTree(treeDef, false).GetRoot();
                // The child index matches the position in the tree list, and the child name is the
                // link set name, which is why the first segment of a picked path is the link set
                // name.
                root.AddChild(treeBranch, nextIndex);
                root.GetChild(nextIndex).SetName(treeDef.GetTreeName());
                ++nextIndex;
            } while (nextIndex < treeList.Count);
        }

        //Create the tree transformer
        LinkTreeTransformer transFormer = new LinkTreeTransformer();

        //Create the  filter templates
        transFormer.AddTemplate(new FolderLinkMatch(), new FolderLinkFilterTemplate(false));

        //Create the filtered tree
        ILinkTree outputTree = transFormer.Apply(linkSetTree);

        //Pick the target from the output tree
        DesignLinksPickerDialog pickerDlg = new DesignLinksPickerDialog(m_browsePopup, outputTree, DialogType.SINGLE_EXP, null);
        m_picker = pickerDlg;

        // Only branches can be picked; a pick calls OnTreeNodeSelected.
        pickerDlg.PickableNodeType = DesignLinksPickType.Branch;
        pickerDlg.TreeNodeSelected = pickerDlg.TreeNodeSelected + new OnSelectTreeNode(OnTreeNodeSelected);

        //Display the Explorer at the selectable part.
        Point location = new Point(0, m_browsePopup.Height);
        // Places the picker just below the browse button, in screen coordinates.
        Point sp = m_browsePopup.PointToScreen(location);
        pickerDlg.SetLocation(sp);
        pickerDlg.ShowDialog();
    }

    /*--------------------------------------------------------------------------------------+
    +--------------------------------------------------------------------------------------*/
    public string Link
    {
        // Null until OK is clicked with non-null text; key-in links carry the ustnkeyin: prefix.
        get { return m_uri; }
    }

    /*--------------------------------------------------------------------------------------+
    +--------------------------------------------------------------------------------------*/
    public string LinkType
    {
        get { return m_typeComboBox.SelectedItem.ToString(); }

        // Matches the link set label, then the address label, exactly; any other value, null
        // included, selects the key-in type at index 0.
        set
        {
            if (0 == string.Compare(DesignLinksApp.GetResourceString("LABEL_Linkset"), value))
            {
                m_typeComboBox.SelectedItem = m_typeComboBox.Items[2];
            }
            else if (0 == string.Compare(DesignLinksApp.GetResourceString("LABEL_Url"), value))
            {
                m_typeComboBox.SelectedItem = m_typeComboBox.Items[1];
            }
            else
            {
                m_typeComboBox.SelectedItem = m_typeComboBox.Items[0];
            }
        }
    }

    public string LinkSetName
    {
        get { return m_linkSetName; }
        set { m_linkSetName = value; }
    }

    public string FolderPath
    {
        get { return m_folderPath; }
        set { m_folderPath = value; }
    }

    private delegate void ParameterlessVoidDelegate();
}

public partial class URLValidator : IValidator
{
    public URLValidator()
    {
    }

    /// <summary>
    /// An absolute address (with its scheme), or a host name that an http address can be made of.
    /// </summary>
    public virtual bool IsValid(string path)
    {
        // Null, blank or any text containing a space inside fails; surrounding spaces are trimmed
        // before every test.
        if (null == path || 0 == path.Trim().Length || path.Trim().Contains(" "))
            return false;
        System.Uri uri;
        if (System.Uri.TryCreate(path.Trim(), System.UriKind.Absolute, out uri))
            return true;
        return System.Uri.TryCreate("http://" + path.Trim(), System.UriKind.Absolute, out uri) && uri.Host.Contains(".");
    }
}

public class LinkLinkSetValidator : IValidator
{
    /// <summary>
    /// Parses the text into a link set name and an element reference; it passes only when the name
    /// is found in the active tree list, that set's tree can be read, and the reference names a
    /// branch node in it.
    /// </summary>
    public virtual bool IsValid(string path)
    {
        if (null == path)
        {
            return false;
        }

        // Must at least match the syntax ito get here
        // For this to succeed, we need to determine first whether the linkset is addressed and whether it exists.
        // If this is merely a linkset without an elementRef then assume that the elementRef is missing and not valid.
        path = "\"" + path + "\"";
        string linkSetName = null;
        string elementRef = null;
        string what = null;
        Keyins.parseLinkLinkSetArguments(ref linkSetName, ref elementRef, ref what, path);
        // No parsed name, no active tree list or an unknown set all fail before any tree is read.
        if (null == linkSetName)
            return false;
        ITreeListSource tl = DesignLinksApp.Get().ActiveTreeListSource;
        if (null == tl)
            return false;
        ILinkTreeSpec lset = tl.FindLinkTree(linkSetName);
        if (null == lset)
        {
            return false;
        }
        // Attempt to read the tree
        ILinkTree readTree = DesignLinks.GetManager().ReadLinkTree(lset, false);
        if (null == readTree)
        {
            return false;
        }
        ILinkTreeNode node = readTree.FindNode(elementRef, false);
        // A node that exists but is not a branch fails, so only folders of a link set count as
        // valid targets.
        if ((null != node) && (null != (node as ILinkTreeBranch)))
        {
            return true;
        }
        return false;
    }
}
}
