/*
 * Lets the user pick one icon by name from a list view of 24x24 icons gathered from the resource
 * files named by the MS_ICONRSCLIST configuration variable and from the master design file. The
 * constructor builds the controls, then fills the list while the parent dialog shows a wait
 * cursor. Selecting an item stores its text in SelectedIconName, which callers read after the
 * dialog closes with OK or Cancel.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using BMW = Bentley.MicroStation.WinForms;
using System.Drawing;
using System.Collections.Specialized;       // StringCollection

namespace Bentley.Expressions
    {
    public class SelectIconDialog : BMW.Adapter
        {
        /// <summary>
        /// Null until exactly one item is selected; the selection handler resets it to null
        /// otherwise.
        /// </summary>
        public string SelectedIconName;
        #region Constructors
        private KeywordDialog m_parentDialog;
        
        /// <summary>
        /// Detaches the image list and clears the items before rebuilding, so the view never
        /// indexes an old list; BeginUpdate and EndUpdate hold off repainting during the fill.
        /// </summary>
        void LoadIconList()
            {
            m_parentDialog.Cursor = Cursors.WaitCursor;
            
            m_IconListView.LargeImageList = null;
            m_IconListView.Clear();
            m_IconListView.BeginUpdate();

            ImageList iconImageList = new ImageList();
            iconImageList.ColorDepth = ColorDepth.Depth32Bit;
            iconImageList.ImageSize = new Size (24, 24);

            // Icons in highest precendence resource files first so that we don't
            // list a low-precendence one with the same name
            Bentley.Internal.MicroStation.FileNameList rscFileList =
                    new Bentley.Internal.MicroStation.FileNameList();
            rscFileList.LoadUsingCfgVariable("MS_ICONRSCLIST", true);
            if (null != rscFileList)
                foreach (Bentley.Internal.MicroStation.FileName rscFileName in rscFileList)
                    {
                    StringCollection iconNameList =
                            Bentley.MicroStation.WinForms.IconHelper
                                    .GetAvailableIconNamesFromRscFile(rscFileName.FullName);
                    if (null != iconNameList)
                        foreach (string iconName in iconNameList)
                            {
                            Bitmap bm = NamedExpressionDialog.GetIconBitmapByName(iconName, new Size(24, 24));
                            if (null != bm)
                                {
                                iconImageList.Images.Add(bm);
                                // Each item's image index is the position of the bitmap just
                                // appended, so the third bitmap added gets index 2; names with no
                                // bitmap add no item, keeping indexes aligned.
                                m_IconListView.Items.Add(new ListViewItem(iconName, iconImageList.Images.Count - 1));
                                }
                            }
                    }

            // Icons in the active design file
            {
            // Master-file icons go into the same image list after the resource-file icons; the
            // view's ascending sort orders items by name whatever the insertion order.
            StringCollection iconNameList =
                    Bentley.MicroStation.WinForms.IconHelper
                            .GetAvailableIconNamesFromDgnFile(Bentley.Internal.MicroStation.Session.Instance.GetMasterFileName());
            if (null != iconNameList)
                foreach (string iconName in iconNameList)
                    {
                    Bitmap bm = NamedExpressionDialog.GetIconBitmapByName(iconName, new Size(24, 24));
                    if (null != bm)
                        {
                        iconImageList.Images.Add(bm);
                        m_IconListView.Items.Add(new ListViewItem(iconName, iconImageList.Images.Count - 1));
                        }
                    }
            }

            m_IconListView.LargeImageList = iconImageList;
            m_IconListView.EndUpdate();
            m_parentDialog.Cursor = Cursors.Default;
            }
        
        public SelectIconDialog(KeywordDialog parentDialog)
            {
            m_parentDialog = parentDialog;

            InitializeComponent();
            // LoadIconList uses both the controls and the parent dialog, so it runs after both are
            // set.
            LoadIconList();
            }
        #endregion Constructors

        private void HandleIconListViewSelectedIndexChanged(object sender, EventArgs e)
            {
            // MultiSelect is false, so at most one item is selected; zero, as while the selection
            // moves between items, clears the name.
            if (1 == m_IconListView.SelectedItems.Count)
                this.SelectedIconName = m_IconListView.SelectedItems[0].Text;
            else
                this.SelectedIconName = null;
            }

        #region InitializeComponents
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
            {
            if (disposing && components != null)
                {
                components.Dispose();
                }
            base.Dispose(disposing);
            }

        private IContainer components;
        private Panel m_ListPanel;
        private ListView m_IconListView;
        private Panel m_ButtonPanel;
        private Button m_CancelButton;
        private Button m_OKButton;

        private void InitializeComponent()
            {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectIconDialog));

            this.m_ListPanel = new Panel();
            this.m_IconListView = new ListView();
            this.m_ButtonPanel = new Panel();
            this.m_CancelButton = new Button();
            this.m_OKButton = new Button();
            this.m_ListPanel.SuspendLayout();
            this.m_ButtonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_ListPanel
            // 
            this.m_ListPanel.Controls.Add(this.m_IconListView);
            resources.ApplyResources(this.m_ListPanel, "m_ListPanel");
            this.m_ListPanel.Name = "m_ListPanel";
            //
            // m_IconListView
            //
            resources.ApplyResources(this.m_IconListView, "m_IconListView");
            this.m_IconListView.MultiSelect = false;
            this.m_IconListView.Name = "m_IconListView";
            this.m_IconListView.Sorting = SortOrder.Ascending;
            this.m_IconListView.UseCompatibleStateImageBehavior = false;
            this.m_IconListView.SelectedIndexChanged += new EventHandler(HandleIconListViewSelectedIndexChanged);
            // 
            // m_ButtonPanel
            // 
            this.m_ButtonPanel.Controls.Add(this.m_CancelButton);
            this.m_ButtonPanel.Controls.Add(this.m_OKButton);
            resources.ApplyResources(this.m_ButtonPanel, "m_ButtonPanel");
            this.m_ButtonPanel.Name = "m_ButtonPanel";
            //
            // m_CancelButton
            //
            resources.ApplyResources(this.m_CancelButton, "m_CancelButton");
            this.m_CancelButton.DialogResult = DialogResult.Cancel;
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.UseVisualStyleBackColor = true;
            //
            // m_OKButton
            //
            resources.ApplyResources(this.m_OKButton, "m_OKButton");
            this.m_OKButton.DialogResult = DialogResult.OK;
            this.m_OKButton.Name = "m_OKButton";
            this.m_OKButton.UseVisualStyleBackColor = true;
            // 
            // SelectIconDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.m_ListPanel);
            this.Controls.Add(this.m_ButtonPanel);
			this.Name = "SelectIconDialog";
			this.ShowIcon = false;
            this.m_ListPanel.ResumeLayout(false);
            this.m_ButtonPanel.ResumeLayout(false);
            this.ResumeLayout(false);

            }

        #endregion InitializeComponents
        }
    }
