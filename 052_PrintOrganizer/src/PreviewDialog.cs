using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Bentley.MicroStation.Print;
using Bentley.UI.Controls.WinForms;

namespace PrintOrganizer
{
    /// <summary>
    /// A dialog for previewing the outcome of a print style relative to a set of 
    /// print definitions (preview set). You can navigate through the thumbnails
    /// of the preview set and "refresh" the screen by regenerating the thumbnail
    /// images.
    /// </summary>
    internal class PreviewDialog : Form
    {
        #region === Fields ===

        /// <summary>
        /// The preview control.
        /// </summary>
        private IThumbnailPreviewControl m_ctlPreview;

        /// <summary>
        /// The list of print definitions being previewed
        /// </summary>
        private List<IPrintDefinition> m_psPrintDefList;

        /// <summary>
        /// The current index into the preview of the currently displayed preview
        /// </summary>
        int m_currPreviewIndex = -1;

        /// <summary>
        /// Whether the thumbnail generation is currently in progress
        /// </summary>
        bool m_updating;

        /// <summary>
        /// Whether the preview needs to be reinitialize when the update button
        /// is pressed.
        /// </summary>
        bool m_reinitialize;

        /// <summary>
        /// Whether the application is in the middle of resizing the dialog
        /// </summary>
        bool m_resizing;

        bool m_interactiveResize;

        /// <summary>
        /// Toggle control button to refresh the preview
        /// </summary>
        IconToggle m_buttonRefresh;

        /// <summary>
        /// Toggle control button for the previous preview in the print set
        /// </summary>
        IconToggle m_previousButton;

        /// <summary>
        /// Toggle control button for the next preview in the print set
        /// </summary>
        IconToggle m_nextButton;

        /// <summary>
        /// Whether the dialog is being resized via the grip on the dialog
        /// (instead of the maximize button, for instance)
        /// </summary>
        private bool m_sizeChangedByGrips;

        /// <summary>
        /// The resource manager gives access to the localized strings.
        /// </summary>
        private ComponentResourceManager m_resourceMgr;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button PreviousButton;
        private System.Windows.Forms.ComboBox printDefListBox;
        private System.Windows.Forms.Panel previewPanel;
        private System.Windows.Forms.Button ButtonRefresh;
        private System.Windows.Forms.Button NextButton;
        private System.Windows.Forms.ToolTip m_toolTip;
        #endregion

        #region === Methods ===
        /// <summary>
        /// The list must hold at least one definition. Initialize reads element 0 and selects combo
        /// index 0, and both throw on an empty list.
        /// </summary>
        public PreviewDialog(List<IPrintDefinition> psPrintDefList)
        {
            m_psPrintDefList = psPrintDefList;
            
            // Windows UI designer requirement
            InitializeComponent();

            //handle dialog help event
            HelpRequested += new HelpEventHandler(PreviewDialog_HelpRequested);

            // Must follow InitializeComponent, which creates the combo, panel and buttons that
            // Initialize uses.
            Initialize();
        }

        /// <summary>
        /// Shows the Help topic
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="hlpevent"></param>
        void PreviewDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            Utilities.ShowDialogHelp(this, "PrintOrganizerPreviewDialog");
            hlpevent.Handled = true;
        }

        /// <summary>
        /// Populate the preview print sets into the dialog and position
        /// onto the first one.
        /// </summary>
        void Initialize()
        {
            m_resourceMgr = new System.ComponentModel.ComponentResourceManager(typeof(PreviewDialog));

            //add list of names to drop down
            foreach (IPrintDefinition item in m_psPrintDefList)
            {
                // Combo index i matches list index i. The refresh code and the Next button rely on
                // this when indexing m_psPrintDefList.
                printDefListBox.Items.Add(item.Name);
            }

            AddPreviewControlToPage();

            SetMSIcons();

            // Setting the index raises SelectedIndexChanged and builds the first thumbnail. So
            // this must come after the preview control and the toggle buttons exist.
            printDefListBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Add a preview control (and some controls as well) to the page depending
        /// on where the print set was created (locally or remotely).
        /// </summary>
        /// <remarks>
        /// Assumes the first print set's creation location is the same as for all of
        /// the print sets.
        /// </remarks>
        void AddPreviewControlToPage()
        {
            //need to hide preview panel
            //if not will draw on it causing to have problems when default control is replaced with real run-time one
            Point pos = previewPanel.Location;
            // The panel only reserves the spot; the real control is created at its position and
            // size.
            Size size = previewPanel.Size;
            previewPanel.Hide();

            // One provider, taken from the first definition, serves the whole set.
            IUiDataProvider provider = ProviderManager.GetInstance().GetProvider(m_psPrintDefList[0]);
            m_ctlPreview = provider.CreateThumbnailPreviewControl("previewPanel", m_resourceMgr, pos, size);

            //handle event that notifies when image ready
            m_ctlPreview.OnPreviewComplete += new PreviewCompleteDelegate(this.PreviewCompleteHandler);

            // The preview control itself does not handle resizes gracefully.  Instead, we turn off the 
            // preview before a resize begins and restore it after resizing ends.  We also have to be
            // careful regarding what "appears to be resizing" mean.  If not resizing via grips, we
            // don't bother updating the preview.
            this.ResizeBegin += new EventHandler(OnResizeBegin);
            this.ResizeEnd += new EventHandler(OnResizeEnd);
            this.Resize += new EventHandler(OnResize);

            //add control view dialog  
            this.Controls.Add(m_ctlPreview);
        }

        /// <summary>
        /// Gets the standard button icons (next, previous, and refresh) and
        /// replaces the gui buttons with toggle buttons with a mouse-over drop
        /// shadow effect.
        /// </summary>
        void SetMSIcons()
        {
            Size sz = new System.Drawing.Size(24, 24);
            this.ButtonRefresh.Image = Utilities.GetNamedImage("UpdateView", sz);
            this.NextButton.Image = Utilities.GetNamedImage("NextItem", sz);
            this.PreviousButton.Image = Utilities.GetNamedImage("PreviousItem", sz);

            m_buttonRefresh = Utilities.ReplaceButtonWithIconToggle(m_resourceMgr, ButtonRefresh, RefreshPreviewEvent);
            m_nextButton = Utilities.ReplaceButtonWithIconToggle(m_resourceMgr, NextButton, NextButton_Click);
            m_previousButton = Utilities.ReplaceButtonWithIconToggle(m_resourceMgr, PreviousButton, PreviousButton_Click);

            //due to the change of the button's behavior after being replaced with toggle button, some additional work needs to be
            //done on updating the toggle button's state at appropriate time. But, there are use cases (e.g., while the thumbnail or image is being generated)
            //that the update would not work as they are supposed to and we don't want to disable the button visually.
            //The following statements are entered to get around of such cases and work along with the RefreshPreviewEvent of what is going on
            //behind the scene
            m_buttonRefresh.CustomToolTipText = LocalizableStrings.LABEL_Refresh;
            m_nextButton.CustomToolTipText = LocalizableStrings.LABEL_Next;
            m_previousButton.CustomToolTipText = LocalizableStrings.LABEL_Previous;
        }

        /// <summary>
        /// Refresh the drawing of the current thumbnail
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void RefreshPreviewEvent(object sender, EventArgs e)
        {
            m_updating = true;

            // Disable the update button during preview
            m_buttonRefresh.Enabled = false;
            
            // Reinitialize when print defintion is changed.
            if (m_reinitialize)
            {
                // -1 means the control was never initialized, so there is nothing to uninitialize
                // yet.
                if (m_currPreviewIndex != -1)
                {
                    m_ctlPreview.Uninitialize();
                }

                // The title is one-based. Index 2 of 5 items shows 3 of 5. With a single item,
                // both Previous and Next end up disabled.
                m_currPreviewIndex = printDefListBox.SelectedIndex;

                //Update the title and the buttons to match the current index
                Text = Utilities.FormatString("LABEL_PreviewTitle", new object[] { printDefListBox.Text, m_currPreviewIndex + 1, printDefListBox.Items.Count });
                m_previousButton.Enabled = m_currPreviewIndex > 0;
                m_nextButton.Enabled = m_currPreviewIndex < printDefListBox.Items.Count - 1;
                
                m_ctlPreview.Initialize(m_psPrintDefList[m_currPreviewIndex]);
                PersistentSettings prefs = App.GetInstance().PersistentSettings;
                // Defaults apply when no preference is stored: whole page shown, accurate rotation
                // off.
                m_ctlPreview.ShowEntirePaperInPreview = prefs.GetBoolValue("PrefPreviewEntirePage", true);
                m_ctlPreview.ShowAccuratePreviewRotation = prefs.GetBoolValue("PrefPreviewAccurateRotation", false);
                m_reinitialize = false;
            }
            // Runs on every refresh, with or without reinitializing. The refresh button is
            // re-enabled only when the completion callback arrives.
            m_ctlPreview.BuildDisplayList(false);
        }

        /// <summary>
        /// Notification that the preview finished drawing the thumbnail
        /// </summary>
        /// <param name="isSuccess"></param>
        void PreviewCompleteHandler(bool isSuccess)
        {
            // The completion callback may arrive off the UI thread. BeginInvoke queues the UI
            // update onto the control's thread without blocking the caller.
            m_ctlPreview.BeginInvoke(new PreviewCompleteDelegate(this.PreviewCompleteHandlerSynchronized), new object[] { isSuccess });
        }

        /// <summary>
        /// Completes the preview drawing cycle by updating the GUI
        /// </summary>
        /// <param name="isSuccess"></param>
        void PreviewCompleteHandlerSynchronized(bool isSuccess)
        {
            //ensure the user gets to refresh the preview when done
            m_ctlPreview.Refresh();
            m_buttonRefresh.Enabled = true;
            m_updating = false;
        }

        /// <summary>
        /// Enables the update button by toggling the enabled flag
        /// and calls RefreshPreviewEvent to draw the thumbnail
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ReInitPreviewEvent(object sender, EventArgs e)
        {
            // Selection changes and resizes force a full reinitialize, not just a redraw.
            m_reinitialize = true;
            RefreshPreviewEvent(sender, e);
        }

        /// <summary>
        /// Turns off the preview when resizing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnResizeBegin(object sender, EventArgs e)
        {
            m_resizing = true;
        }

        /// <summary>
        /// Rebuilds the preview when done resizing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnResizeEnd(object sender, EventArgs e)
        {
            // The preview control needs to be fully hidden since the control will draw over the 
            // resize box if the control's dimensions are similar to the window.
            previewPanel.Hide();

            m_resizing = false;
            // ResizeEnd also fires after a plain move of the window. The preview is rebuilt only
            // if a Resize occurred during the drag.
            if (m_sizeChangedByGrips)
            {
                m_sizeChangedByGrips = false;
                this.ReInitPreviewEvent(sender, e);
            }
        }

        /// <summary>
        /// Hides or shows the preview when changing dimensions
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnResize(object sender, EventArgs e)
        {
            // During a drag this only records that the size changed. The rebuild waits for
            // ResizeEnd.
            m_sizeChangedByGrips = true;
            if (!m_interactiveResize)
            {
                //The Grip drag operation for Vista has started, but we don't detect it.
                //So to fix TR 208083 we need to keep showing the preview control. 
                //If the resize operation will cause preview control redrawing
                //the control will hide later in order to avoid the artifact discussed in TR 208083
                previewPanel.Show();
            }

            // Outside a drag (maximize, restore, or a size set in code), or when
            // m_interactiveResize is set, rebuild right away and clear the flag so ResizeEnd does
            // not rebuild a second time.
            if (!m_resizing || m_interactiveResize)
            {
                m_sizeChangedByGrips = false;
                previewPanel.Hide();
                this.ReInitPreviewEvent(sender, e);
            }
        }

        /// <summary>
        /// Move to the previous preview and refresh it
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void PreviousButton_Click(object sender, EventArgs e)
        {
            //reinit preview
            int newIndex = printDefListBox.SelectedIndex;
            // Stays put at the first item. Changing SelectedIndex raises SelectedIndexChanged,
            // which reinitializes the preview.
            if (newIndex > 0)
            {
                printDefListBox.SelectedIndex = newIndex - 1;
            }
        }

        /// <summary>
        /// Move to the next preview and refresh it
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void NextButton_Click(object sender, EventArgs e)
        {
            int newIndex = printDefListBox.SelectedIndex;
            // Stays put at the last item. The list count equals the combo count because the combo
            // is filled from the list.
            if (newIndex < m_psPrintDefList.Count - 1)
            {
                printDefListBox.SelectedIndex = newIndex + 1;
            }
        }

        /// <summary>
        /// Disassociate before closing
        /// </summary>
        void PreviewDialogClosed(object sender, FormClosedEventArgs e)
        {
            // Unregister event handlers
            m_ctlPreview.OnPreviewComplete -= new PreviewCompleteDelegate(this.PreviewCompleteHandler);

            // Skipped when no definition was ever initialized.
            if (m_currPreviewIndex != -1)
            {
                m_ctlPreview.Uninitialize();
            }
        }

        /// <summary>
        /// IContainer requirements for Windows UI
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Windows UI designer requirements
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Windows UI designer generated code.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PreviewDialog));
            this.PreviousButton = new System.Windows.Forms.Button();
            this.printDefListBox = new System.Windows.Forms.ComboBox();
            this.previewPanel = new System.Windows.Forms.Panel();
            this.ButtonRefresh = new System.Windows.Forms.Button();
            this.NextButton = new System.Windows.Forms.Button();
            this.m_toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // PreviousButton
            // 
            resources.ApplyResources(this.PreviousButton, "PreviousButton");
            this.PreviousButton.FlatAppearance.BorderSize = 0;
            this.PreviousButton.Name = "PreviousButton";
            this.m_toolTip.SetToolTip(this.PreviousButton, resources.GetString("PreviousButton.ToolTip"));
            this.PreviousButton.UseVisualStyleBackColor = true;
            // 
            // printDefListBox
            // 
            resources.ApplyResources(this.printDefListBox, "printDefListBox");
            this.printDefListBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.printDefListBox.FormattingEnabled = true;
            this.printDefListBox.Name = "printDefListBox";
            this.printDefListBox.SelectedIndexChanged += new System.EventHandler(this.ReInitPreviewEvent);
            // 
            // previewPanel
            // 
            resources.ApplyResources(this.previewPanel, "previewPanel");
            this.previewPanel.Name = "previewPanel";
            // 
            // ButtonRefresh
            // 
            this.ButtonRefresh.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.ButtonRefresh, "ButtonRefresh");
            this.ButtonRefresh.Name = "ButtonRefresh";
            this.m_toolTip.SetToolTip(this.ButtonRefresh, resources.GetString("ButtonRefresh.ToolTip"));
            // 
            // NextButton
            // 
            resources.ApplyResources(this.NextButton, "NextButton");
            this.NextButton.FlatAppearance.BorderSize = 0;
            this.NextButton.Name = "NextButton";
            this.m_toolTip.SetToolTip(this.NextButton, resources.GetString("NextButton.ToolTip"));
            this.NextButton.UseVisualStyleBackColor = true;
            // 
            // PreviewDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.NextButton);
            this.Controls.Add(this.ButtonRefresh);
            this.Controls.Add(this.previewPanel);
            this.Controls.Add(this.printDefListBox);
            this.Controls.Add(this.PreviousButton);
            this.Name = "PreviewDialog";
            this.ShowIcon = false;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PreviewDialogClosed);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
