using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Bentley.Windowing;
using Bentley.UI.Drawing;
using Bentley.UI.Controls.WinForms;

namespace PrintOrganizer.Controls
    {
    /// <summary>
    /// This this container class for the ListView and Tool Bar in this tool.  It
    /// provides the capability to add new and delete items in the list view.
    /// It also allows for reordering of the items in the list view.
    /// </summary>
    public partial class EditableListViewControl : UserControl
        {
        /// <summary>
        /// The steps run in a fixed order. Designer parts come first, then the list view, which
        /// uses imageList1. Icons and tooltips then overwrite the designer's. Layout swaps the list
        /// view into the panel, and the button states come last because they query the list view.
        /// </summary>
        public EditableListViewControl()
            {
            InitializeComponent();
            CreateAdditionalComponents();
            SetMstnIcons();
            SetToolTips();
            LayoutComponents();
            Initialize();
           
            // Reset last so the control starts unmodified whatever the setup steps above did.
            m_isModified = false;

            }

        /// <summary>
        /// Gets or sets whether the data has been modified
        /// </summary>
        public bool IsModified
            {
            get { return m_isModified; }
            set { m_isModified = value; }
            }

        public bool Enable
        {
            get { return this.Enabled; }
            set { this.Enabled = value; }
        }

        /// <summary>
        /// This is called by child controls/classes to notify that the contained data has been modified.
        /// It sets the IsModified field.
        /// </summary>
        public void DataChanged()
        {
            // The flag is set before the event is raised, so listeners that read IsModified
            // already see true.
            m_isModified = true;
            if (DataChangedEvent != null)
            {
                DataChangedEvent(this, new System.EventArgs());
            }
        }

        /// <summary>
        /// Sets whether the reordering tool strip items are visible
        /// </summary>
        public bool ToolStripReorderItemsVisible
            {
            set
                {
                // The separator is hidden along with the four move buttons so no separator is left
                // trailing New and Delete. This property has no getter.
                m_toolStripSeparator1.Visible = value;
                m_toolStripItemMoveDown.Visible = value;
                m_toolStripItemMoveToBottom.Visible = value;
                m_toolStripItemMoveToTop.Visible = value;
                m_toolStripItemMoveUp.Visible = value;
                }
            }

        #region Initialization

        /// <summary>
        /// This method creates sub-components which are not part of the designer
        /// file components.
        /// </summary>
        private void CreateAdditionalComponents()
            {
            // Resources come from AppForm's resource set under the designer_listView key, not from
            // this control's own resources.
            System.ComponentModel.ComponentResourceManager resources1 = new System.ComponentModel.ComponentResourceManager(typeof(AppForm));

            // The list view receives this control and takes the place of designer_listview, which
            // is only used by the designer.
            m_listview = new EditableListView(this);

            m_listview.Name = "m_listView";
            resources1.ApplyResources(m_listview, "designer_listView");
            m_listview.AllowColumnReorder = false;
            m_listview.AllowDrop = false;
            m_listview.AutoArrange = false;
            m_listview.FullRowSelect = true;
            m_listview.HideSelection = false;
            m_listview.LabelEdit = false;
            m_listview.GridLines = false;
            m_listview.UseCompatibleStateImageBehavior = false;
            m_listview.View = System.Windows.Forms.View.Details;
            // imageList1 is 1 by 20 pixels, so in Details view each row is at least 20 pixels high
            // while the image takes almost no width.
            m_listview.SmallImageList = this.imageList1;
            // Both handlers belong to the list view itself, so selection and double-click handling
            // live there.
            m_listview.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(m_listview.listview_ItemSelectionChanged);
            m_listview.DoubleClick += new System.EventHandler(m_listview.listview_DoubleClick);
			m_listview.HeaderStyle = ColumnHeaderStyle.Nonclickable;

            }

        /// <summary>
        /// Layout the various components on this control
        /// </summary>
        private void LayoutComponents()
            {
            // Clearing removes designer_listview, which InitializeComponent added and docked to
            // fill the panel. Re-adding the list view before the tool strip keeps the order
            // InitializeComponent used.
            this.m_panel.Controls.Clear();

            // listview
            this.m_panel.Controls.Add(this.m_listview); 
            
            // tool strip
            this.m_panel.Controls.Add(this.m_toolstrip);
            
            //add toolstrip and listview to panel
            this.Controls.Add(this.m_panel);

            //panel.ResumeLayout()
            m_panel.ResumeLayout(false);
            // ResumeLayout(false) does not apply pending layout, so PerformLayout is needed for
            // the swapped-in list view to be placed.
            m_panel.PerformLayout();

            //m_toolstrip.ResumeLayout()
            m_toolstrip.ResumeLayout(false);
            m_toolstrip.PerformLayout();

            //form.ResumeLayout()
            this.ResumeLayout(false);

            }

        /// <summary>
        /// Load and set MicroStation icons to Tool strip buttons.  This will need to be
        /// changed when the tool is ported to MicroStation/Windows Standard.
        /// </summary>
        private void SetMstnIcons()
            {
            Size imgSize = new Size(16, 16);

            // The width is read first so that only the height changes, to match the 16 by 16
            // images.
            int toolStripOldSizeX = m_toolstrip.Size.Width;

            m_toolstrip.Renderer = BentleyToolStripProfessionalRenderer.SharedInstance;
            m_toolstrip.ImageScalingSize = imgSize;
            m_toolstrip.Size = new Size(toolStripOldSizeX, 16);

            // These replace the images InitializeComponent loaded from resources.
            m_toolStripItemNew.Image = Utilities.GetNamedImage("New", imgSize);
            m_toolStripItemDelete.Image = Utilities.GetNamedImage("Delete", imgSize);
            m_toolStripItemMoveUp.Image = Utilities.GetNamedImage("UpItem", imgSize);
            m_toolStripItemMoveToTop.Image = Utilities.GetNamedImage("FirstItem", imgSize);
            m_toolStripItemMoveDown.Image = Utilities.GetNamedImage("DownItem", imgSize);
            m_toolStripItemMoveToBottom.Image = Utilities.GetNamedImage("LastItem", imgSize);
			}

        /// <summary>
        /// Set the Tool Tips
        /// </summary>
        private void SetToolTips()
            {
            // These replace the literal English tooltips set in InitializeComponent.
            m_toolStripItemNew.ToolTipText = LocalizableStrings.TOOLTIP_New;
            m_toolStripItemDelete.ToolTipText = LocalizableStrings.TOOLTIP_Delete;
            m_toolStripItemMoveToTop.ToolTipText = LocalizableStrings.TOOLTIP_MoveToTop;
            m_toolStripItemMoveUp.ToolTipText = LocalizableStrings.TOOLTIP_MoveUp;
            m_toolStripItemMoveDown.ToolTipText = LocalizableStrings.TOOLTIP_MoveDown;
            m_toolStripItemMoveToBottom.ToolTipText = LocalizableStrings.TOOLTIP_MoveToBottom;
            }

        /// <summary>
        /// Initialize the toolbar
        /// </summary>
        public void Initialize()
            {
            // This queries the list view, so it must run after CreateAdditionalComponents.
            UpdateToolstripItems();
            }

        #endregion

        /// <summary>
        /// Add an ELVColumn to the listview
        /// </summary>
        /// <param name="elvColumn"></param>
        public void AddColumn(ELVColumn elvColumn)
            {
            // A null column is ignored without error.
            if (elvColumn == null)
                return;

            m_listview.AddColumn(elvColumn);
            }

        /// <summary>
        /// Get Data as List<list> with row-major format i.e. [row][column]
        /// </summary>
        /// <returns></returns>
        public IList<IList<string>> GetData()
            {
            return m_listview.GetData();
            }

        /// <summary>
        /// Set DataListView.  This method accepts only well-formed (i.e. all rows have the same number of columns)
        /// Row-major lists i.e. [row][column].  This method populates the rows after emptying the existing list view.
        /// </summary>
        /// <param name="data"></param>
        public void SetData(IList<IList<string>> data)
            {
            m_listview.SetData(data);
            }

        /// <summary>
        /// Clear all rows from the ListView.
        /// </summary>
        public void ClearData()
            {
            m_listview.ClearData();
            }

        /// <summary>
        /// Update the enabled/disabled states of the various tool items.  This method is usually
        /// called internally, but can also be called by parent controls/classes.
        /// </summary>
        public void UpdateToolstripItems()
            {
            // The list view decides each button's state. Call this after anything that changes the
            // rows or the selection.
            m_toolStripItemNew.Enabled = m_listview.ToolStripItemNew_GetEnabledState();
            m_toolStripItemDelete.Enabled = m_listview.ToolStripItemDelete_GetEnabledState();
            m_toolStripItemMoveToTop.Enabled = m_listview.ToolStripItemMoveToTop_GetEnabledState();
            m_toolStripItemMoveUp.Enabled = m_listview.ToolStripItemMoveUp_GetEnabledState();
            m_toolStripItemMoveDown.Enabled = m_listview.ToolStripItemMoveDown_GetEnabledState();
            m_toolStripItemMoveToBottom.Enabled = m_listview.ToolStripItemMoveToBottom_GetEnabledState();
            }

        #region Event Handlers

        /// <summary>
        /// When this method is called, an item to the ListView is added using the
        /// ToolStripItemNew_Click event handler.  Derived classes need to override
        /// the ToolStripItemNew_Click event to provide appropriate default type and
        /// value to the newly added item
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripItemNew_Click(object sender, EventArgs e)
            {
            // Every handler calls ToolStripItemClicked before the specific action. Keep that order
            // in all six.
            m_listview.ToolStripItemClicked();
            m_listview.ToolStripItemNew_Click(sender, e);
            }

        /// <summary>
        /// When this method is called, an item is deleted from the ListView using the
        /// ToolStripItemDelete_Click event handler.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripItemDelete_Click(object sender, EventArgs e)
            {
            m_listview.ToolStripItemClicked();
            m_listview.ToolStripItemDelete_Click(sender, e);
            }

        /// <summary>
        /// When this method is called, the selected item is moved to the top of the list.  This is done via
        /// ToolStripItemMoveToTop_Click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripItemMoveToTop_Click(object sender, EventArgs e)
            {
            m_listview.ToolStripItemClicked();
            m_listview.ToolStripItemMoveToTop_Click(sender, e);
            }

        /// <summary>
        /// When this method is called, the selected item is moved up one row in the ListView.  This is done
        /// via ToolStripItemMoveUp_Click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripItemMoveUp_Click(object sender, EventArgs e)
            {
            m_listview.ToolStripItemClicked();
            m_listview.ToolStripItemMoveUp_Click(sender, e);
            }

        /// <summary>
        /// When this method is called, the selected item is moved down one row in the ListView.  This is done via
        /// ToolStripItemMoveDown_Click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripItemMoveDown_Click(object sender, EventArgs e)
            {
            m_listview.ToolStripItemClicked();
            m_listview.ToolStripItemMoveDown_Click(sender, e);
            }

        /// <summary>
        /// When this method is called, the selected item is moved to the bottom of the ListView.  This is done via
        /// ToolStripItemMoveToBottom_Click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripItemMoveToBottom_Click(object sender, EventArgs e)
            {
            m_listview.ToolStripItemClicked();
            m_listview.ToolStripItemMoveToBottom_Click(sender, e);
            }


        #endregion

        }
    }
