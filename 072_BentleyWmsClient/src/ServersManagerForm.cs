/*
 * Builds and runs a modal dialog for editing a set of map servers, hosted in MicroStation through
 * an Adapter form with a toolbar, a servers panel and OK/Cancel buttons. The constructor reads the
 * saved layout from user preferences and lays out the controls. ShowDialog binds the ServerSet,
 * starts its editor state, shows the dialog, writes the layout back and commits the edits only on
 * OK. Toolbar buttons are ToolDef objects whose clicks return to HandleButtonEvent, which
 * dispatches to the add, import, export, delete and favourite actions. m_servers is set only by
 * ShowDialog, so these handlers rely on the dialog being shown.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;

using BC = Bentley.UI.Controls;
using Bentley.MicroStation;
using Bentley.MicroStation.WinForms;
using Bentley.MicroStation.InteropServices;
using System.Collections;

namespace Bentley.WmsClient
   {
   public partial class ServersManagerForm : IDisposable
      {
      private bool m_setChanged;
      /// <summary>
      /// Set in ShowDialog and null before it.
      /// </summary>
      private ServerSet m_servers;

      private ToolStrip m_toolStrip;
      private ServersControl m_serversPanel;
      private Panel m_bottomPanel;
      private Button m_okButton;
      private Button m_cancelButton;
      /// <summary>
      /// The top-level dialog; once the controls are added it holds all of them, and Dispose
      /// releases it.
      /// </summary>
      private Bentley.MicroStation.WinForms.Adapter m_form;

      static int BTN_Y = 12;
      static int BOTTOMPANELWIDTH = 300;
      static int BOTTOMPANELHEIGHT = 40;

      private void ToggleFavoriteState()
         {
         m_serversPanel.ToggleFavoriteState();
         }

      /// <summary>
      /// Import refreshes the panel only when ImportURLs returns 0, passing null as the server.
      /// Separator has no case, so it does nothing.
      /// </summary>
      private void HandleButtonEvent (CommandID commandID)
         {
         switch (commandID)
            {
            case CommandID.NewURL:
               {
               NewUrlRequested();
               break;
               }
            case CommandID.Import:
               {
               if (ImportURLs() == 0)
                  m_serversPanel.UpdatedServers(null);
               break;
               }
            case CommandID.Export:
               {
               ExportURLs();
               break;
               }
            case CommandID.Delete:
               {
               m_serversPanel.DeleteSelectedServers();
               break;
               }
            case CommandID.FavoriteState:
               {
               m_serversPanel.ToggleFavoriteState();
               break;
               }
            }
         }
         
      /// <summary>
      /// Each ToolDef adds its image to this ImageList and its button to the strip in array order,
      /// so image indexes follow that order.
      /// </summary>
      private ToolStrip CreateToolStrip (ArrayList toolArray, Size imageSize)
         {
         ImageList imgList = new ImageList();
         imgList.ImageSize = imageSize;
         imgList.ColorDepth = ColorDepth.Depth32Bit;

         ToolStrip toolStrip = new Bentley.UI.Controls.WinForms.ToolBoxToolStrip();

         Size toolImageSize = new Size(23, 23);

         toolStrip.ImageScalingSize = toolImageSize;

         toolStrip.ImageList = imgList;

         foreach (ToolDef tool in toolArray)
            tool.AddButtonToToolStrip(toolStrip);

         return toolStrip;
         }

      /// <summary>
      /// The array order is the toolbar order from left to right. Tooltip keys are turned into
      /// localized text inside ToolDef.
      /// </summary>
      private ArrayList CreateToolArray()
         {
         Size toolImageSize = new Size(23, 23);
         ArrayList toolArray = new ArrayList();
         toolArray.Add(new ToolDef("AddServer", toolImageSize, "TOOLTIP_AddWmsServerURL", CommandID.NewURL, this));
         toolArray.Add(new ToolDef("Delete", toolImageSize, "TOOLTIP_DeleteServerEntry", CommandID.Delete, this));
         toolArray.Add(new ToolDef("Import", toolImageSize, "TOOLTIP_ImportServerURLs", CommandID.Import, this));
         toolArray.Add(new ToolDef("Export", toolImageSize, "TOOLTIP_ExportServerURLs", CommandID.Export, this));
         toolArray.Add(new ToolDef("Favorites", toolImageSize, "TOOLTIP_ToggleFavorite", CommandID.FavoriteState, this));

         return toolArray;
         }

      private ToolStrip GetToolStripForTopLevelForm()
         {
         ArrayList toolArray = CreateToolArray();
         Size toolImageSize  = new Size(23, 23);
         ToolStrip toolStrip = CreateToolStrip(toolArray, toolImageSize);

         return toolStrip;
         }

      /// <summary>
      /// Runs while the form's layout is suspended, and only after the controls exist, since it
      /// reads the tool strip's size.
      /// </summary>
      private void DoFormLayout(ServersFormLayout layout)
         {
         m_serversPanel.SuspendLayout();

         // These starting positions are overwritten below once the bottom panel's width is known.
         // Here they give the buttons a height for SetButtonWidths.
         m_okButton.Location      = new Point(20, 12);
         m_okButton.Size          = new Size(96, 24);
         m_cancelButton.Location  = new Point(130, 12);
         m_cancelButton.Size      = new Size(96, 24);
         Button[] buttons = new Button[] { m_okButton, m_cancelButton };
         Utilities.SetButtonWidths (buttons, m_okButton.Height, 96); 

         m_bottomPanel.Size = new Size (300, 40);

         ((Control)m_form).Size = layout.FormSize;
            m_form.Location = layout.FormLocation;

         Size size = m_form.MinimumSize;

         // The minimum width is twice the tool strip's width. The minimum height is the bottom
         // panel plus the tool strip plus 100, which keeps room for the servers panel.
         size.Width = m_toolStrip.Width * 2;
         size.Height = m_bottomPanel.Height + m_toolStrip.Height + 100;

            m_form.MinimumSize = size;

         size = m_form.ClientSize;

         // The servers panel starts 12 pixels below the tool strip; for example, a 25-pixel strip
         // puts it at 37.
         int nTop = m_toolStrip.Height + 12;

         m_serversPanel.Top = nTop;

         m_bottomPanel.Top = size.Height - m_bottomPanel.Height;
         m_bottomPanel.Width = size.Width - 8;

         int okButtonWidth         = m_okButton.Width;
         int bottomPanelWidth      = m_bottomPanel.Width;
         // Buttons are placed from the right, using the OK width for both. With a client width of
         // 400 and 96-wide buttons, the panel is 392 wide, Cancel goes to x 276 and OK to 276 - 96
         // - 14 = 166.
         int xCancelPosFromRight   = bottomPanelWidth - 20 - okButtonWidth;
         Point cancelLoc           = new Point(xCancelPosFromRight, 12);
         m_cancelButton.Location   = cancelLoc;
         Point okLoc               = new Point(xCancelPosFromRight - okButtonWidth - 14, 12);
         m_okButton.Location       = okLoc;

         m_cancelButton.Anchor = AnchorStyles.Right;
         m_okButton.Anchor = AnchorStyles.Right;

         // The servers panel fills the height between the tool strip and the bottom panel. For
         // example, a client height of 400, nTop 37 and a 40-pixel bottom panel leave 323.
         size = new Size(size.Width, size.Height - nTop - m_bottomPanel.Height);
         m_serversPanel.Size = size;
         // DoLayout runs while the panel's layout is suspended, and CompleteLayout only after it
         // resumes.
         m_serversPanel.DoLayout(layout); 
         m_serversPanel.ResumeLayout();
         m_serversPanel.CompleteLayout(layout);
         }

      private void InitializeServerManagerForm(string title, WmsECObjectModel ecObjectModel, bool allowModification, Hashtable ht)
         {
         // The layout built from the preferences table supplies the form size and location used by
         // DoFormLayout, and is also handed to the servers panel.
         ServersFormLayout layout = new ServersFormLayout(ht);
          
         m_form = new Bentley.MicroStation.WinForms.Adapter();
         m_form.SetHelpInfo(Utilities.StringFromCfgVar("_USTN_HELPNAMESPACE"), "ServersManager");

         m_serversPanel = new ServersControl(ecObjectModel, allowModification, layout, this);
            
         m_okButton = new Button ();
         m_cancelButton = new Button ();
         m_bottomPanel = new Panel ();

         m_toolStrip = GetToolStripForTopLevelForm();
  
         m_serversPanel.Dock = DockStyle.Top;
         m_okButton.DialogResult = DialogResult.OK;
         m_okButton.TabIndex = 1;
         m_okButton.Text = WmsClientLocalization.GetLocalizedString("Ok");

         m_cancelButton.DialogResult = DialogResult.Cancel;
         m_cancelButton.TabIndex = 11;
         m_cancelButton.Text = WmsClientLocalization.GetLocalizedString("Cancel");

         m_bottomPanel.Dock = DockStyle.Bottom;

         // Escape and Enter map to Cancel and OK, whose DialogResult values close the modal dialog
         // with that result.
         m_form.CancelButton = m_cancelButton;
         m_form.AcceptButton = m_okButton;
         m_form.Name = "WmsServersDialog";
         m_form.Text = title;

         m_form.SuspendLayout();

         m_bottomPanel.Controls.Add(m_okButton);
         m_bottomPanel.Controls.Add(m_cancelButton);

         m_form.Controls.Add(m_serversPanel);
         m_form.Controls.Add(m_toolStrip);
         m_form.Controls.Add(m_bottomPanel);

         DoFormLayout(layout);

         // Setting Anchor clears the Dock styles set earlier. From here the controls keep the
         // positions DoFormLayout computed and stretch with the form.
         m_serversPanel.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;
         m_toolStrip.Anchor = AnchorStyles.Left | AnchorStyles.Top;
         m_bottomPanel.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;

         m_form.ResumeLayout();
         }

      /// <summary>
      /// Values are stored as strings. ShowDialog writes this table to user preferences under the
      /// key pair the constructor loads from.
      /// </summary>
      private void SaveLayout (Hashtable ht)
         {
         ht["FormWidth"] = m_form.Width.ToString();
         ht["FormHeight"] = m_form.Height.ToString();
         ht["FormX"] = m_form.Location.X.ToString();
         ht["FormY"] = m_form.Location.Y.ToString();

         m_serversPanel.SaveLayout (ht);
         }

      /// <summary>
      /// Returns false when no server matches url. A match returns true: silently when error is
      /// false, otherwise after a warning whose caption depends on creating.
      /// </summary>
      private bool URLAlreadyDefined (string url, bool error, bool creating)
         {
         if (null == m_servers.FindServer (url, null))
            return false;

         if (false == error)
            return true;

         string msg = string.Format(WmsClientLocalization.GetLocalizedString("UrlAlreadyDefined"), url);
         string caption;

         if (true == creating)
            caption = WmsClientLocalization.GetLocalizedString("CreateServerDef");
         else
            caption = WmsClientLocalization.GetLocalizedString("EditServerDef");

         MessageBox.Show(new MicroStationWin32(), msg, caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
         return true;
         }

      /// <summary>
      /// The URL is read before the editor form is disposed. A duplicate URL shows a warning and
      /// adds nothing. A malformed URL raises UriFormatException, which is reported under the
      /// create caption.
      /// </summary>
      internal void NewUrlRequested()
         {
         string   url;

         DialogResult result;

         using (WmsNewServerForm editForm = new WmsNewServerForm())
            {
            editForm.Modal = true;
            editForm.AttachAsTopLevelForm(ClientApp.AppObject, true, "EditServerURL");
        
            result = editForm.ShowDialog();
            editForm.DetachFromMicroStation();
            url = editForm.URL;
            }
         
         if (DialogResult.Cancel != result)
            {
            try
               {
               if (URLAlreadyDefined (url, true, true))
                  return;

               Server server = m_servers.GetServer(url, null);
               server.EditorFavorite = true;

               m_serversPanel.UpdatedServers(server);
               }
            catch (UriFormatException e)
               {
               MessageBox.Show (new MicroStationWin32(), e.Message, WmsClientLocalization.GetLocalizedString("CreateServerDef"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
               return;
               } 
            }
         }

      /// <summary>
      /// The editor opens on the server's GetCapabilities URL. On OK the new URL is checked for
      /// duplicates before anything changes. Only then is the old entry deleted and the entry for
      /// the new URL marked as favourite and passed to the panel. Cancel leaves the entry
      /// untouched.
      /// </summary>
      internal void EditEntry(Server server)
         {
         string url;
         DialogResult result;

         using (WmsNewServerForm editURLForm = new WmsNewServerForm (server.GetCapabilitiesRequestURL))
            {
            editURLForm.Modal = true;
            editURLForm.AttachAsTopLevelForm(ClientApp.AppObject, true, "EditServerURL");
            result = editURLForm.ShowDialog();
            editURLForm.DetachFromMicroStation();
            url = editURLForm.URL;
            }

         if (DialogResult.Cancel == result)
            return;

         try
            {
            string normalizedURL = Utilities.NormalizedURL (url);

            if (URLAlreadyDefined (url, true, false))
               return;

            m_serversPanel.DeleteServer (server, false);
            Server newServer = m_servers.GetServer (url, null);
            newServer.EditorFavorite = true;
            m_serversPanel.UpdatedServers (newServer);
            }
         catch (UriFormatException e)
            {
            MessageBox.Show (new MicroStationWin32(), e.Message, WmsClientLocalization.GetLocalizedString("EditServerDef"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return;
            } 
         }

      /// <summary>
      /// Disposing the Adapter form also disposes the controls it holds.
      /// </summary>
      protected virtual void Dispose ([System.Runtime.InteropServices.MarshalAs (System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
         {
         if (disposing)
            {
            IDisposable disposableForm = m_form;
            if (disposableForm != null)
               disposableForm.Dispose ();
            }
         }
      public void Dispose ()
         {
         Dispose(true);
         GC.SuppressFinalize(this);
         }

      /// <summary>
      /// The table stays locked for the whole dialog and is unlocked in finally, even if showing
      /// the dialog throws. The layout is saved whatever the result, but only OK commits the editor
      /// state.
      /// </summary>
      internal DialogResult ShowDialog(AddIn appInstance, ServerSet servers, Server initialSelection)
         {
         DialogResult formResult = DialogResult.Cancel;

         //  Lock gcs so that changes can be made without the Bentley.MicroStation.Interfaces.Geocoordinate.GCS.IndirectGCS class values being updated , i.e. the GCS dlg is active
         BaseGCSWrapper.LockTable();

         try
            {
            m_servers = servers;
            m_serversPanel.SetServers(servers);
            m_serversPanel.SelectServersListViewEntry(initialSelection);

            // Runs on every call, before the dialog shows. CommitEditorState applies the result
            // only after OK.
            m_servers.InitEditorState();

            m_form.Modal = true;
            m_form.AttachAsTopLevelForm(appInstance, true, m_form.Name);
           
            formResult = m_form.ShowDialog();
            m_form.DetachFromMicroStation();
            Hashtable ht = new Hashtable();
            SaveLayout (ht);
            // Uses the same key pair as LoadUserPrefs in the constructor, so the next dialog opens
            // with this layout.
            Utilities.SaveUserPrefs (ht, 1465075056u, 1u);

            if (DialogResult.OK == formResult)
               m_servers.CommitEditorState();
            }
         finally 
            {
            BaseGCSWrapper.UnlockTable();
            }
         
         return formResult;
         }

      /// <summary>
      /// Adds the servers of a file the user picks: a servers list (.xml) or one URL a line (.txt). Returns 0 when
      /// servers were read, -1 when the user cancelled or the file could not be read.
      /// </summary>
      private int ImportURLs()
         {
         // The extension is compared in lower case, so ".TXT" is also read as a URL list. Any
         // other file name goes to LoadServerList. Any exception is shown to the user and returns
         // -1.
         using (OpenFileDialog dlg = new OpenFileDialog())
            {
            dlg.Filter = WmsClientLocalization.GetLocalizedString("ServersFileFilter");
            if (DialogResult.OK != dlg.ShowDialog())
               return -1;
            try
               {
               if (dlg.FileName.ToLower().EndsWith(".txt"))
                  ServerUtilities.ReadUrlsFromTextFile(m_servers, dlg.FileName);
               else
                  ServerUtilities.LoadServerList(m_servers, dlg.FileName, true);
               }
            catch (Exception e)
               {
               MessageBox.Show(new MicroStationWin32(), e.Message, WmsClientLocalization.GetLocalizedString("ImportServerURLs"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
               return -1;
               }
            }
         return 0;
         }

      /// <summary>
      /// Writes the servers to a servers list file the user picks; the set's own file stays to be saved.
      /// </summary>
      private void ExportURLs()
         {
         using (SaveFileDialog dlg = new SaveFileDialog())
            {
            dlg.Filter = WmsClientLocalization.GetLocalizedString("ServersFileFilter");
            if (DialogResult.OK != dlg.ShowDialog())
               return;
            // Changed is read before the save and restored after it, so whatever SaveServerSet
            // does to it, exporting leaves it as it was.
            bool changed = m_servers.Changed;
            ServerUtilities.SaveServerSet(m_servers, dlg.FileName);
            m_servers.Changed = changed;
            }
         }

      internal Server SelectedServer
         {
         get
            {
            return m_serversPanel.SelectedServer;
            }
         }

      /// <summary>
      /// The preferences are loaded under the key pair that ShowDialog saves to.
      /// </summary>
      internal ServersManagerForm(string title, WmsECObjectModel ecObjectModel, bool allowModification)
         {
         Hashtable prefs = Utilities.LoadUserPrefs (1465075056u, 1u);
         InitializeServerManagerForm(title, ecObjectModel, allowModification, prefs);
         }

      #region TOOLS
      /// <summary>
      /// Separator is 0, and the commands follow as 1 to 5 in declaration order.
      /// </summary>
      enum CommandID
         {
         Separator = 0,
         NewURL,
         Import,
         Export,
         Delete,
         FavoriteState
         }

      /// <summary>
      /// One toolbar button. Its reference back to the manager lets a click reach HandleButtonEvent
      /// through DoAction.
      /// </summary>
      class ToolDef
         {
         CommandID m_commandID;
         string m_iconName;
         Size m_iconSize;
         string m_toolTipStr;
         ServersManagerForm m_manager;

         internal ToolDef(string iconName, Size imageSize, string toolTip, CommandID commandID, ServersManagerForm manager)
            {
            m_iconName = iconName;
            m_iconSize = imageSize;
            m_toolTipStr = WmsClientLocalization.GetLocalizedString(toolTip);
            m_commandID = commandID;
            m_manager = manager;
            }

         internal void DoAction()
            {
            m_manager.HandleButtonEvent(m_commandID);
            }

         /// <summary>
         /// Uses the icon form of the image when there is one. Otherwise it falls back to the
         /// bitmap, with its top-left pixel as the transparent colour. ImageIndex is the index just
         /// added, for example 2 for the third image. The tooltip is set even when neither image
         /// exists.
         /// </summary>
         internal virtual void AddButtonToolTipAndIcon(ImageList imageList, ToolStripItem button)
            {
            using (Bentley.MicroStation.WinForms.Icon toolBoxIcon = new Bentley.MicroStation.WinForms.Icon(m_iconName, Bentley.MicroStation.IconType.bitmap, Bentley.MicroStation.IconStyle.ColorSubstitute, unchecked((ColorIndex)(0xffffffff)), ref m_iconSize))
               {
               if (null != toolBoxIcon)
                  {
                  System.Drawing.Icon icon = toolBoxIcon.GetIcon();

                  if (null != icon)
                     {
                     imageList.Images.Add(icon);
                     button.ImageIndex = imageList.Images.Count - 1;
                     }
                  else
                     {
                     Bitmap bitmap = toolBoxIcon.GetBitmap();

                     if (null != bitmap)
                        {
                        Color nBitmapTransparent = bitmap.GetPixel(0, 0);
                        imageList.Images.Add(bitmap, nBitmapTransparent);
                        button.ImageIndex = imageList.Images.Count - 1;
                        }
                     }
                  }
               
               button.ToolTipText = m_toolTipStr;
               }
            }

         /// <summary>
         /// Any other command gets a ToolStripButton with an image, a tooltip and a click handler,
         /// appended at the end of the strip.
         /// </summary>
         internal virtual ToolStripItem AddButtonToToolStrip(ToolStrip toolStrip)
            {
            if (CommandID.Separator == m_commandID)
               return new ToolStripSeparator();

            ToolStripItem button = new System.Windows.Forms.ToolStripButton();
            AddButtonToolTipAndIcon(toolStrip.ImageList, button);

            button.Click += new EventHandler(HandleButtonClick);
            toolStrip.Items.Add(button);

            return button;
            }

         internal void HandleButtonClick(object sender, System.EventArgs e)
            {
            DoAction();
            }
         }
      #endregion 
      }
      }
