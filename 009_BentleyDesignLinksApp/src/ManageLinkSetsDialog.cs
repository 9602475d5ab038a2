/*
 * Shows the link sets of the active tree-list source in a two-column list, with a combo for
 * choosing the source, a file-browse button, a toolbar and a context menu. AddComponents builds
 * the controls and stores them in fields that the handlers and ReloadLinkTreeList rely on. A combo
 * change is posted through BeginInvoke to ActiveSourceComboChangedAsync, which may ask the source
 * for user-supplied context and falls back to the previous source when it is not given. Commands
 * run as keyin strings, and CommandAllowedContext enables the toolbar buttons and menu items for
 * them. A static reference holds the single open dialog; CreateInstance sets it, and Discard and
 * Dispose clear it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Bentley.MicroStation.WinForms;
using Bentley.Ustn;
using Bentley.UI.Controls.WinForms;
using ContextMenu = System.Windows.Forms.ContextMenu;
using MenuItem    = System.Windows.Forms.MenuItem;

using Bentley.DesignLinks;

namespace Bentley.DesignLinksApp
{
  // ------------------------------------------------------------------------------------------------------------------  
  // ------------------------------------------------------------------------------------------------------------------
  internal class ManageLinkSetsDialog : Bentley.DesignLinksApp.DialogBase
  {
    /// <summary>
    /// Parameterless delegate type used only to post ActiveSourceComboChangedAsync onto the combo's
    /// message queue through BeginInvoke.
    /// </summary>
    private delegate void ActiveSourceComboChangedDelegate();
    //
    // member variables
    private static ManageLinkSetsDialog s_LinkTreeDialog = null;
    /// <summary>
    /// List of link sets for the active source, with a name column and a location column; each
    /// item's Tag is read back as an ILinkTreeSpec.
    /// </summary>
    private ListView                    m_linkTreeList;
    /// <summary>
    /// The combo's items are the ITreeListSource objects themselves, not strings, so SelectedItem
    /// can be assigned from the app's active source and compared with it.
    /// </summary>
    private ComboBox                    m_treeListSourceCombo;
    /// <summary>
    /// Built once in AddComponents; its keyin items are re-enabled on each mouse-up over the list.
    /// </summary>
    private ContextMenu                 m_contextMenu;
    /// <summary>
    /// Index of the last source that activated from the combo; the combo reverts to it when a
    /// source refuses activation. As an int field it starts at 0, the first source.
    /// </summary>
    private int                         m_previousSourceIndex;

    // ------------------------------------------------------------------------------------------------------------------
    public static void Discard()
    {
      // Does nothing when no dialog exists; clearing the reference makes Get return null after the
      // close.
      if (null != s_LinkTreeDialog)
      {
        s_LinkTreeDialog.Close();
        s_LinkTreeDialog = null;
      }
    }
    // ------------------------------------------------------------------------------------------------------------------
    //
    // DialogBase Methods
    //
    protected override void DoCustomInitialization()
    {
      // the active source may have switched while the dialog was closed
      m_treeListSourceCombo.SelectedItem = DesignLinksApp.Get().ActiveTreeListSource;
      // Reloading after the combo is set shows the sets of the source that is active now.
      ReloadLinkTreeList();
    }
    // ------------------------------------------------------------------------------------------------------------------
    public void ReloadLinkTreeList()
    {
      // When no source is active, the list and the toolbar states are left as they were.
      ITreeListSource treeList = DesignLinksApp.Get().ActiveTreeListSource;
      if (null != treeList)
      {
        ArrayList trees = treeList.GetTreeSpecList();

        // The list is filled from the specs that the source returns.
        DesignLinksApp.LoadListViewWithLinkTrees(m_linkTreeList, trees, true);
        // Toolbar states are recomputed after each load because the items and the selection have
        // just changed.
        SetControlsEnabledStates();
      }
    }
    // ------------------------------------------------------------------------------------------------------------------
    public void ActiveSourceChanged()
    {
      // the active source may have been toggled by the backstage
      m_treeListSourceCombo.SelectedItem = DesignLinksApp.Get().ActiveTreeListSource;
      // Setting SelectedItem to a different source raises SelectedIndexChanged, which posts
      // ActiveSourceComboChangedAsync; Refresh redraws the owner-drawn combo right away.
      m_treeListSourceCombo.Refresh();
      ReloadLinkTreeList();
    }
    // ------------------------------------------------------------------------------------------------------------------
    //
    // building the dialog
    //
    protected override Int32 AddComponents() // IDialogComponentHost
    {
      // The controls are built as locals and only copied into the fields further down.
      Panel            tlSourcePanel = new Panel();
      ComboBox         cbSource      = new ComboBox();
      BButton          cb            = new BButton();
      ListView         listView      = new ListView();
      // Sources are added in list order, so a combo index is the same as the index in this list.
      List<ITreeListSource> sources  = DesignLinksApp.Get().LinkTreeSources;
      ImageList        imglist       = DesignLinksApp.Get().GetImageList();
      ContextMenu      ctxMenu       = new ContextMenu();
      ToolTip          toolTip       = new ToolTip();

      // make a panel for the src combo and filebrowse button
      tlSourcePanel.Size = new System.Drawing.Size(180, 25);

      // The combo spans x 1 to 154 and the button starts at 157, leaving a 3-pixel gap inside the
      // 180-wide panel. The combo is anchored left and right and the button right, so the combo
      // stretches with the panel and the button stays at the right edge.
      cbSource.Location           = new System.Drawing.Point(1, 2);
      cbSource.Size               = new System.Drawing.Size(153, 21);
      cbSource.Anchor             = (AnchorStyles.Left | AnchorStyles.Right);
      // DropDownList allows no typing, so the selection is always one of the source objects;
      // OwnerDrawFixed hands the drawing of each item to SourceComboDrawItemCallback.
      cbSource.DropDownStyle      = ComboBoxStyle.DropDownList;
      cbSource.DrawMode           = DrawMode.OwnerDrawFixed;
      for (int i = 0; i < sources.Count; ++i)
      {
        cbSource.Items.Add(sources[i]);
      }
      cbSource.DrawItem          += new DrawItemEventHandler(this.SourceComboDrawItemCallback);
      // This fires for user picks and also when code sets SelectedItem or SelectedIndex, including
      // the revert in ActiveSourceComboChangedAsync.
      cbSource.SelectedIndexChanged += new EventHandler(this.ActiveSourceComboChanged);
      toolTip.SetToolTip(cbSource, DesignLinksApp.GetResourceString("TOOLTIP_LinkSetSelectMode"));

      cb.Location                  = new System.Drawing.Point(157, 1);
      // The button is sized from the shared image list and shows its image at index 0.
      cb.Size                      = DesignLinksApp.ButtonSizeFromImage(imglist);
      cb.Anchor                    = AnchorStyles.Right;
      cb.BImageList                = imglist;
      cb.ImageIndex                = 0;
      cb.FlatStyle                 = System.Windows.Forms.FlatStyle.System;
      // MouseUp fires for any button; FileBrowseMouseUpCallback acts only on the left one.
      cb.MouseUp                  += new MouseEventHandler(this.FileBrowseMouseUpCallback);
      toolTip.SetToolTip(cb, DesignLinksApp.GetResourceString("TOOLTIP_LinkSetFileBrowse"));

      tlSourcePanel.Controls.Add(cbSource);
      tlSourcePanel.Controls.Add(cb);

      // add the list of linksets
      listView.Name            = "LinkSetList";
      // Anchored on all four sides, the list grows and shrinks with the form.
      listView.Anchor          = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right;
      listView.TabIndex        = 1;
      listView.View            = System.Windows.Forms.View.Details;
      // Typed names are handled by HandleAfterLabelEdit, which cancels the edit and renames
      // through a keyin.
      listView.LabelEdit       = true;
      listView.FullRowSelect   = true;
      // With single selection, at most one item is ever selected, which HandleDoubleClick relies
      // on when it requires exactly one.
      listView.MultiSelect     = false;
      listView.HeaderStyle     = ColumnHeaderStyle.Nonclickable;
      listView.SmallImageList  = imglist;

      ColumnHeader nameHeader  = new ColumnHeader();
      ColumnHeader srcHeader   = new ColumnHeader();
      // Column order is name first, then location.
      listView.Columns.Add(nameHeader);
      listView.Columns.Add(srcHeader);

      listView.DoubleClick               += new EventHandler(this.HandleDoubleClick);
      listView.AfterLabelEdit            += new LabelEditEventHandler(this.HandleAfterLabelEdit);
      listView.SelectedIndexChanged      += new EventHandler(this.HandleSelectedIndexChanged);
      // Every mouse-up over the list goes to HandleContextMenuPopup, which shows the menu only for
      // the right button.
      listView.MouseUp                   += new MouseEventHandler(HandleContextMenuPopup);

      // Each KeyinMenuItem pairs a resource key with a keyin. The plain "-" item is a separator,
      // and HandleContextMenuPopup skips it because it is not a KeyinMenuItem.
      ctxMenu.MenuItems.Add(new KeyinMenuItem("MENU_Copy",    "PROJECT TREE COPY"));
      ctxMenu.MenuItems.Add(new MenuItem("-"));
      ctxMenu.MenuItems.Add(new KeyinMenuItem("MENU_Rename",  "PROJECT TREE RENAME"));
      ctxMenu.MenuItems.Add(new KeyinMenuItem("MENU_Delete",  "PROJECT TREE DELETE"));

      // add the column headers
      nameHeader.Text  = DesignLinksApp.GetResourceString("COLUMN_HEADER_LinkSetName");
      // Together the two columns start 242 pixels wide.
      nameHeader.Width = 162;
      srcHeader.Text   = DesignLinksApp.GetResourceString("COLUMN_HEADER_LinkSetLocation");
      srcHeader.Width  = 80;

      //
      // add the tools
      m_linkTreeList       = listView;
      // The handlers and ReloadLinkTreeList reach the controls only through these fields.
      m_treeListSourceCombo= cbSource;
      m_contextMenu        = ctxMenu;

      // create the toolbar
      ArrayList toolDefs = CreateToolArray();
      // A toolbar is created only when tool definitions exist; it is stored in ToolBar, whose
      // items SetControlsEnabledStates walks.
      if (null != toolDefs)
      {
        Size buttonSize = new Size(23, 23); // so things line up with checkbox buttons
        ToolStrip menubar = CreateToolBar(toolDefs, buttonSize);
        ToolBar = menubar;
        m_form.AddControl(menubar);
      }
      //
      // create the form out of the two componenets
      m_form.AddControl(tlSourcePanel);
      // The form receives the toolbar (when made), then the source panel, then the list.
      m_form.AddControl(listView);

      // Each paint of the form triggers HandlePaint, which forces the list to redraw.
      m_form.WinformsControl.Paint += new PaintEventHandler(this.HandlePaint);

      return 0;
    }
    // ------------------------------------------------------------------------------------------------------------------
    private void ActiveSourceComboChangedAsync()
    {
      // The cast yields null for anything that is not an ITreeListSource.
      ITreeListSource source = m_treeListSourceCombo.SelectedItem as ITreeListSource;
      // SelectedItem is null when the combo has no selection, and there is then nothing to
      // activate.
      if (null == source)
        return;
      // A nonzero return from QueryUserSuppliedContext means the context was not supplied. The
      // combo then goes back to the previous index, which raises SelectedIndexChanged again and
      // sends the previous source through this method once more.
      if (source.NeedsUserSuppliedContext())
      {
        if (0 != source.QueryUserSuppliedContext())
        {
          m_treeListSourceCombo.SelectedIndex = m_previousSourceIndex; // can't activate it
          return;
        }
      }

      // reload on success
      m_previousSourceIndex = m_treeListSourceCombo.SelectedIndex;
      // The index is recorded before activation, so a later refusal falls back to this source.
      DesignLinksApp.Get().SetActiveTreeListSource(source, false); // won't force a refresh
    }
    // ------------------------------------------------------------------------------------------------------------------
    private void ActiveSourceComboChanged(System.Object sender, System.EventArgs e)
    {
      // we need a delegate that can be stored in the message queue - using BeginInvoke MicroStation will still
      // be able to process paints, etc, that are a result of the combo stuff but also guarantee that the combo will 
      // properly display the list of choices.
      ActiveSourceComboChangedDelegate deleg = new ActiveSourceComboChangedDelegate(ActiveSourceComboChangedAsync);
      // BeginInvoke queues the call on the combo's UI thread and returns at once, so this handler
      // ends before the activation work runs.
      m_treeListSourceCombo.BeginInvoke(deleg);
    }
    // ------------------------------------------------------------------------------------------------------------------
    private void SourceComboDrawItemCallback(System.Object sender, System.Windows.Forms.DrawItemEventArgs e)
    {
      int index = e.Index;
      // A negative index (-1) means there is no item to draw, as for the edit area with nothing
      // selected, and nothing is painted.
      if (0 <= index)
      {
        object value = m_treeListSourceCombo.Items[index];
        e.DrawBackground();
        // The text shown for each source is its ToString.
        e.Graphics.DrawString(value.ToString(), e.Font, new SolidBrush(e.ForeColor), (RectangleF)e.Bounds);
      }
    }
    // ------------------------------------------------------------------------------------------------------------------
    private void FileBrowseMouseUpCallback(System.Object sender, System.Windows.Forms.MouseEventArgs e)
    {
      // Right and middle clicks are ignored.
      if (MouseButtons.Left == e.Button)
      {
        // The source for the selected-file location is looked up and asked for its context; it is
        // acted on only when it exists and the query returns 0.
        ITreeListSource source = DesignLinksApp.Get().FindTreeListSource(ProjectLocation.SelectedFile);
        if ((null != source) && (0 == source.QueryUserSuppliedContext()))
        {
          // When the file source is already selected, SelectedIndexChanged is not raised, so the
          // source's change is passed on directly.
          if (source == m_treeListSourceCombo.SelectedItem)
            DesignLinksApp.Get().TreeListSourceChanged(false);
          else
            m_treeListSourceCombo.SelectedItem = source; // setting this will cause the list to refresh
        }
      }
    }
    // ------------------------------------------------------------------------------------------------------------------
    private void HandleContextMenuPopup(System.Object sender, System.Windows.Forms.MouseEventArgs e)
    {
      ListView sender_listView = (sender as ListView);
      // The menu items are refreshed, and the menu is shown, only when something is selected in
      // the list or the sender is not a ListView.
      if ((null == sender_listView) || (0 != sender_listView.SelectedItems.Count))
      {
        ContextMenu ctxMenu      = m_contextMenu;
        Menu.MenuItemCollection menuItems = ctxMenu.MenuItems;
        int menuItemsCount       = menuItems.Count;
        // A fresh context for each popup, so the enabled states reflect the state at this
        // mouse-up.
        CommandAllowedContext allowed =  new CommandAllowedContext(null);
        KeyinMenuItem ki;
        for(int i=0; i<menuItemsCount; ++i)
        {
          ki = menuItems[i] as KeyinMenuItem;
          if (null != ki)
          {
            // Each keyin item is enabled only if its keyin is currently allowed; this happens for
            // every mouse button, not only the right one.
            ki.Enabled = allowed.IsCommandAllowed(ki.Keyin);
          }
        }
        if (e.Button == System.Windows.Forms.MouseButtons.Right)
        {
          // e.X and e.Y are relative to the list view, the same frame that Show uses for
          // m_linkTreeList.
          Point pnt = new System.Drawing.Point(e.X, e.Y);
          ctxMenu.Show(m_linkTreeList, pnt);
        }
      }
    }
    // ------------------------------------------------------------------------------------------------------------------
    private void HandleSelectedIndexChanged(System.Object sender, System.EventArgs e)
    {
      // A new selection can change which commands are allowed, so the toolbar is re-evaluated.
      SetControlsEnabledStates();
    }
    // ------------------------------------------------------------------------------------------------------------------
    private void SetControlsEnabledStates()
    {
      ToolStrip ts = this.ToolBar;
      CommandAllowedContext allowed = new CommandAllowedContext(null); // command allowed context does caching
      int itemCount      = ts.Items.Count;
      ToolStripItem sep  = null; // there is one separator bar - need to hide it with its follow-on elements
      bool sepVisible    = false;

      for(int i=0; i<itemCount; ++i)
      {
        ToolStripItem item = ts.Items[i];
        string tag = item.Tag as string;

        // Every item except the "-" separator is enabled by the keyin stored in its Tag; the
        // separator is remembered so that it can be hidden later.
        if (0 != string.Compare(tag, "-"))
        {
          item.Enabled = allowed.IsCommandAllowed(tag);
        }
        else sep     = item;

        // Check-in is shown when the document mode is above ReadOnly, and check-out when the mode
        // is ReadOnly or the document needs a refresh. The separator stays visible if either is
        // shown. For example, a ReadOnly document that needs no refresh shows check-out only, and
        // a writable one that needs a refresh shows both.
        if (0 == string.Compare(tag, "PROJECT DOCUMENT CHECKIN"))
        {
          item.Visible = (Bentley.Internal.MicroStation.MSDocumentAccess.ReadOnly < allowed.DMSDocumentMode());
          sepVisible   = (sepVisible || item.Visible);
        }
        else if (0 == string.Compare(tag, "PROJECT DOCUMENT CHECKOUT"))
        {
          item.Visible = ((Bentley.Internal.MicroStation.MSDocumentAccess.ReadOnly == allowed.DMSDocumentMode()) || allowed.DMSDocumentNeedsRefresh());
          sepVisible   = (sepVisible || item.Visible);
        }
      }
      // The separator is hidden only when both split buttons are hidden.
      if (null != sep) sep.Visible = sepVisible;
    }
    // ------------------------------------------------------------------------------------------------------------------
    protected override string GetAutoOpenKeyin()
    {
      // Keyin that opens this dialog, handed to DialogBase through this override.
      return "mdl keyin bentley.designlinksapp,designlinks dialog linksets open";
    }
    // ------------------------------------------------------------------------------------------------------------------
    protected override string GetHelpTopicConfigVar()
    {
      // Name of the configuration variable used for this dialog's help topic.
      return "_USTN_HELPTAG_LINKSETMANAGER";
    }
    // ------------------------------------------------------------------------------------------------------------------
    protected override string GetDialogName() // DialogBase
    {
      return "LinkSetManager";
    }
    // ------------------------------------------------------------------------------------------------------------------
    // The form is named by its localized title, which CreateInstance looks it up by.
    public ManageLinkSetsDialog()
    {
      // The same resource key is used by CreateInstance to look up an existing form.
      m_formName = DesignLinksApp.GetResourceString("FORM_NAME_ManageLinkSets");
    }
    // ------------------------------------------------------------------------------------------------------------------
    public static new ManageLinkSetsDialog Get()
    {
      // Hides the base Get and returns null when no dialog has been created, or after Discard or
      // Dispose.
      return s_LinkTreeDialog;
    }
    // ------------------------------------------------------------------------------------------------------------------
    public static void CreateInstance()
    {
      String wndTitle = DesignLinksApp.GetResourceString("FORM_NAME_ManageLinkSets");
      FormManager wndMgr = FormManager.Instance;

      // At most one form with this title is made: if FormManager already has one, the existing
      // dialog is brought to the front instead.
      if (null == wndMgr.GetForm(wndTitle))
      {
        s_LinkTreeDialog = new ManageLinkSetsDialog(); 
        // Initialize runs first, because the icon code below reads m_form.WinformsControl.
        s_LinkTreeDialog.Initialize();
        //
        // Make the taskbar icon match the dialog icon
        Bentley.MicroStation.WinForms.Adapter adapter = s_LinkTreeDialog.m_form.WinformsControl;
        if (null != adapter)
        {
          // The icon name is set on the adapter first, and the icon it then yields is copied to
          // the window content.
          adapter.IconName                        = "LinkSet";
          s_LinkTreeDialog.m_windowContent.Icon     = adapter.Icon;
          s_LinkTreeDialog.m_windowContent.IconName = adapter.IconName;
        }
      }
      else s_LinkTreeDialog.BringToFront();
    }
    // ------------------------------------------------------------------------------------------------------------------
    public override Form CreateTopLevelForm(GuiForm form)
    {
      Form topFrm = base.CreateTopLevelForm(form);
      // Hooking Disposed ties the dialog's lifetime to its top-level form.
      topFrm.Disposed += new EventHandler(this.DisposedCallback);
      return topFrm;
    }
    // ------------------------------------------------------------------------------------------------------------------
    public void DisposedCallback(Object sender, EventArgs e)
    {
      // When the form is disposed, the dialog disposes itself, and through Dispose the static
      // reference is cleared.
      if (null != this)
        this.Dispose();
    }
    // ------------------------------------------------------------------------------------------------------------------
    protected override void Dispose([MarshalAs(UnmanagedType.I1)] bool disposing) // IDialogComponentHost
    {
      // The static reference is cleared inside try, so base.Dispose(true) still runs in finally.
      if (true == disposing)
      {
        try 
        {
          s_LinkTreeDialog = null;
        }
        finally
        {
          base.Dispose(true);
        }
      }
      else base.Dispose(false);
    }
    // ------------------------------------------------------------------------------------------------------------------
    public override System.Collections.ArrayList CreateToolArray()
    {
      // The keyin strings here are the tags that SetControlsEnabledStates reads and compares
      // against, so renaming one here also changes what it checks.
      System.Collections.ArrayList toolList = new System.Collections.ArrayList();
      Size buttonSize = new Size(23, 23);
      toolList.Add(new ToolDef("New",             buttonSize, "TOOLTIP_CreateLinkSet", "PROJECT TREE CREATE", false));
      toolList.Add(new ToolDef("ClipboardCopy",   buttonSize, "TOOLTIP_CopyLinkSet",   "PROJECT TREE COPY"));
      toolList.Add(new ToolDef("Import",          buttonSize, "TOOLTIP_ImportLinkSet", "PROJECT TREE IMPORT"));
      toolList.Add(new ToolDef("Delete",          buttonSize, "TOOLTIP_DeleteLinkSet", "PROJECT TREE DELETE"));
      // The "-" entry is the single separator that SetControlsEnabledStates hides along with the
      // two split buttons after it.
      toolList.Add(new ToolDef(null,              buttonSize, null,                    "-"));
      ToolStripMenuItem[] localItems  = new ToolStripMenuItem[2];
      localItems[0] = new KeyinToolMenuItem("MENU_Checkin",      "PROJECT DOCUMENT CHECKIN");
      localItems[1] = new KeyinToolMenuItem("MENU_UpdateServer", "PROJECT DOCUMENT UPDATESERVER");
      // Each split button carries two menu items, and its own keyin is the same as that of its
      // first item.
      toolList.Add(new MenuSplitToolDef("LocalChanges",  buttonSize, "TOOLTIP_CheckIn",  "PROJECT DOCUMENT CHECKIN",  localItems));
      ToolStripMenuItem[] serverItems = new ToolStripMenuItem[2];
      serverItems[0] = new KeyinToolMenuItem("MENU_CheckOut",     "PROJECT DOCUMENT CHECKOUT");
      serverItems[1] = new KeyinToolMenuItem("MENU_RefreshLocal", "PROJECT DOCUMENT REFRESHLOCAL");
      toolList.Add(new MenuSplitToolDef("ServerChanges", buttonSize, "TOOLTIP_CheckOut", "PROJECT DOCUMENT CHECKOUT", serverItems));
      return toolList;
    }
    // ------------------------------------------------------------------------------------------------------------------
    // A double-clicked link set becomes the active one, through its keyin.
    private void HandleDoubleClick(System.Object sender, System.EventArgs e)
    {
      // GetSelectedTrees returns null when nothing is selected, so the null check comes before the
      // count.
      ArrayList selected = GetSelectedTrees();
      if (null != selected && 1 == selected.Count)
        DesignLinksApp.Get().SendKeyinActivateProject(selected[0] as ILinkTreeSpec);
    }
    // ------------------------------------------------------------------------------------------------------------------
    // A name typed over a link set's name renames it through its keyin; the list is reloaded from the renamed sets, so
    // the edit itself is not kept.
    private void HandleAfterLabelEdit(System.Object sender, System.Windows.Forms.LabelEditEventArgs e)
    {
      // The edit is cancelled first, so the old label stays in every path. A null label, a spec
      // that is not an ILinkTreeSpec, or a name equal to the old one (compared case-sensitively,
      // so "Main" to "main" still renames) sends nothing.
      e.CancelEdit = true;
      ILinkTreeSpec spec = m_linkTreeList.Items[e.Item].Tag as ILinkTreeSpec;
      if (null == spec || null == e.Label || 0 == String.Compare(e.Label, spec.GetTreeName()))
        return;
      // Both names are sent in double quotes, for example PROJECT TREE RENAME "Old" "New".
      Bentley.Internal.MicroStation.Session.Instance.Keyin("PROJECT TREE RENAME \"" + spec.GetTreeName() + "\" \"" + e.Label + "\"");
    }
    // ------------------------------------------------------------------------------------------------------------------
    public ArrayList GetSelectedTrees()
    {
      // Returns null rather than an empty list when nothing is selected; otherwise it returns each
      // selected item's Tag.
      ArrayList links          = null;
      System.Windows.Forms.ListView.SelectedListViewItemCollection items
                               = m_linkTreeList.SelectedItems;
      for(int i=0; i<items.Count; ++i)
      {
        ListViewItem item      = items[i];
        if (null != item)
        {
          if (null == links) links = new ArrayList();
          links.Add(item.Tag);
        }
      }
      return links;
    }
    // ------------------------------------------------------------------------------------------------------------------
    public ArrayList GetTrees()
    {
      // Like GetSelectedTrees, but over all items; returns null when the list is empty.
      ArrayList links            = null;
      System.Windows.Forms.ListView.ListViewItemCollection items
                                 = m_linkTreeList.Items;
      for(int i=0; i<items.Count; ++i)
      {
        ListViewItem item        = items[i];
        if (null != item)
        {
          if (null == links) links = new ArrayList();
          links.Add(item.Tag);
        }
      }
      return links;
    }
    // ------------------------------------------------------------------------------------------------------------------
    public void SelectLinkTree(string treeName, [MarshalAs(UnmanagedType.U1)]bool editName)
    {
      System.Windows.Forms.ListView.ListViewItemCollection items
                                   = m_linkTreeList.Items;
      // Names are compared case-insensitively, and only the first match is used; when nothing
      // matches, nothing happens. With editName the match starts a label edit instead of being
      // selected.
      for(int i=0; i<items.Count; ++i)
      {
        ListViewItem item = items[i];
        ILinkTreeSpec linkTree = item.Tag as ILinkTreeSpec;

        if ((null != linkTree) && (0 == String.Compare(treeName, linkTree.GetTreeName(), true)))
        {
          if (editName) item.BeginEdit();
          else          item.Selected = true;
          break;
        }
      }
    }
    // ------------------------------------------------------------------------------------------------------------------
    private void HandlePaint(System.Object sender, PaintEventArgs e)
    {
      // There is a refresh problem where the list control does not always completely refresh.
      // Empirically, when enough space, entries drawn from the new window do not completely overtake the previous window.  
      // Frequently the entries stick out and just repaiting the new window doesn't cause the old ones to disapppear.
      // This workaround forces it to undraw and redraw itself - any time the form has been painted.
      m_linkTreeList.Invalidate();
      // Refresh repaints at once, so the list is redrawn after every form paint.
      m_linkTreeList.Refresh();
    }
  }
}
