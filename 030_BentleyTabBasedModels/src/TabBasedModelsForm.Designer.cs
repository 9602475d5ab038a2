using System;
using System.Drawing;
using System.Windows.Forms;
using Bentley.MicroStation;
using Bentley.MicroStation.WinForms;
using Bentley.Windowing;
using Bentley.Windowing.Docking;
using Bentley.UI.Controls.WinForms.TabControl;
namespace Bentley.TabBasedModels
{
    internal partial class TabBasedModelsForm : Adapter, IDockChangeListener
    {
        #region Windows_Form_Designer_generated_code
		//*****************
		// DIALOG VARIABLES
		//*****************
		public Size m_clientSize;
		public Size m_size;
		public Size m_toolBarSize;
		public Size m_toolBarClientSize;
		public Size m_viewGroupDataGridSize;
		public Size m_viewGroupDataGridClientSize;

		/// <summary>
		/// Local Variables
		/// </summary>
			
		// Tool Bar, Tool Bar Controls
		private System.Windows.Forms.ToolStrip m_toolBar;
		private System.Windows.Forms.ImageList m_toolBarImageList;
		private System.Windows.Forms.ToolStripButton m_newButton;
		private System.Windows.Forms.ToolStripButton m_propertiesButton;
		private System.Windows.Forms.ToolStripButton m_deleteButton;
		private System.Windows.Forms.DataGridView m_viewGroupDataGrid;
		private System.Windows.Forms.DataGridViewTextBoxColumn m_nameColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn m_descriptionColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn m_modelColumn;
		
		TabCtl m_tabCollection;
		ImageList m_tabImageList;
		ToolTip m_toolTip;
		private string m_selectedViewGroupName;
		private string m_activeViewGroupName;
		private int m_activeRow;
		
		// Form name
		protected string m_formName;
		
		// Window Content ==> Used for getting a reference to the current docking state
		protected WindowContent m_windowContent;
		
		//Flags defining the current state
		public Boolean m_insideTabSelectionChange = false;
		public int m_changeType = 0;
		
		//Store view group names and its parameters
		public System.Collections.ArrayList m_viewGroupList;
		public System.Collections.Hashtable m_viewGroupListWithId;
		public bool m_editInProgress = false;
			
		/// <summary>
        /// Required designer variable
        /// NOTE: DO NOT REMOVE THIS
		/// </summary>
        private System.ComponentModel.Container components = null;
		
#region Constructor / Destructor

		/// <summary>
		/// TabBasedModelsForm: Constructor
		/// </summary>
		public TabBasedModelsForm()
        {
            try	// Initialize and add components to form designer support
            {
				m_formName = TabBasedModels.GetResourceString("TXT_ViewGroupDialogTitle"); 
				InitializeToolBarImageList();
				InitializeComponent();
            }
            catch
            {
                base.Dispose(true);
                throw;
            }
        }
 
		/// <summary>
		/// Initializes the dialog controls
		/// </summary>
		private void InitializeComponent()
		{
			this.m_toolBar = new System.Windows.Forms.ToolStrip();
			this.m_newButton = new System.Windows.Forms.ToolStripButton();
			this.m_propertiesButton = new System.Windows.Forms.ToolStripButton();
			this.m_deleteButton = new System.Windows.Forms.ToolStripButton();
			this.m_viewGroupDataGrid = new System.Windows.Forms.DataGridView();
			this.m_nameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.m_descriptionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.m_modelColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this.m_viewGroupDataGrid)).BeginInit();
			m_viewGroupList = new System.Collections.ArrayList();
			m_viewGroupListWithId = new System.Collections.Hashtable();
			m_tabCollection = new TabCtl();
			m_tabImageList = new ImageList();
			m_toolTip = new ToolTip();
			this.m_toolBar.SuspendLayout();
			this.SuspendLayout();
			//
			// toolBar
			//
			this.m_toolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_newButton,
            this.m_propertiesButton,
            this.m_deleteButton});
			this.m_toolBar.Location = new System.Drawing.Point(0, 0);
			this.m_toolBar.Name = "toolBar";
			this.m_toolBar.AutoSize = false;
			this.m_toolBar.Size = new System.Drawing.Size(292, 40);
			this.m_toolBar.Text = "toolBar";
			this.m_toolBar.ImageList = m_toolBarImageList;
			this.m_toolBar.ImageScalingSize = new Size(22, 22);
			//
			// newButton
			//
			this.m_newButton.Checked = false;
			this.m_newButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.m_newButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_newButton.Name = "newButton";
			this.m_newButton.AutoSize = false;
			this.m_newButton.Size = new System.Drawing.Size(38, 38);
			this.m_newButton.Text = "Create View Group";
			this.m_newButton.ImageIndex = 0;
			this.m_newButton.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.m_newButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.SizeToFit;
			this.m_newButton.Click += new System.EventHandler(this.NewButton_Click);
			//
			// propertiesButton
			//
			this.m_propertiesButton.Checked = false;
			this.m_propertiesButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.m_propertiesButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_propertiesButton.Name = "propertiesButton";
			this.m_propertiesButton.AutoSize = false;
			this.m_propertiesButton.Size = new System.Drawing.Size(38, 38);
			this.m_propertiesButton.Text = "Edit View Group Properties";
			this.m_propertiesButton.ImageIndex = 1;
			this.m_propertiesButton.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.m_propertiesButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.SizeToFit;
			this.m_propertiesButton.Click += new System.EventHandler(this.PropertiesButton_Click);        
			//
			// deleteButton
			//
			this.m_deleteButton.Checked = false;
			this.m_deleteButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.m_deleteButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_deleteButton.Name = "deleteButton";
			this.m_deleteButton.AutoSize = false;
			this.m_deleteButton.Size = new System.Drawing.Size(38, 38);
			this.m_deleteButton.Text = "Delete View Group";
			this.m_deleteButton.ImageIndex = 2;
			this.m_deleteButton.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.m_deleteButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.SizeToFit;
			this.m_deleteButton.Click += new System.EventHandler(this.DeleteButton_Click);        
			//
			// viewGroupDataGrid
			//
			this.m_viewGroupDataGrid.AllowUserToResizeRows = false;
			this.m_viewGroupDataGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_viewGroupDataGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.m_viewGroupDataGrid.BackgroundColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.m_viewGroupDataGrid.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
			this.m_viewGroupDataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.m_viewGroupDataGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.m_nameColumn,
            this.m_descriptionColumn,
            this.m_modelColumn});
			this.m_viewGroupDataGrid.DefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle() {
				Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft,
				BackColor = System.Drawing.SystemColors.Window,
				Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0))),
				ForeColor = System.Drawing.SystemColors.ControlText,
				SelectionBackColor = System.Drawing.SystemColors.ControlLightLight,
				SelectionForeColor = System.Drawing.Color.Black,
				WrapMode = System.Windows.Forms.DataGridViewTriState.False
			};
			this.m_viewGroupDataGrid.MultiSelect = false;
			this.m_viewGroupDataGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
			this.m_viewGroupDataGrid.Location = new System.Drawing.Point(0, 40);
			this.m_viewGroupDataGrid.Name = "viewGroupDataGrid";
			this.m_viewGroupDataGrid.RowHeadersVisible = false;
			this.m_viewGroupDataGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.m_viewGroupDataGrid.Size = new System.Drawing.Size(296, 251);
			this.m_viewGroupDataGrid.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.ViewGroupDataGrid_CellPainting);
			this.m_viewGroupDataGrid.SelectionChanged += new System.EventHandler(this.ViewGroupDataGrid_SelectedIndexChanged);
			this.m_viewGroupDataGrid.DoubleClick += new System.EventHandler(this.ViewGroupDataGrid_DoubleClick);
			this.m_viewGroupDataGrid.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.ViewGroupDataGrid_EndCellEdit);
			// 
			// nameColumn
			// 
			this.m_nameColumn.DefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle() {
				Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft
			};
			this.m_nameColumn.HeaderText = "Name";
			this.m_nameColumn.Name = "nameColumn";
			this.m_nameColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			// 
			// descriptionColumn
			// 
			this.m_descriptionColumn.DefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle() {
				Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft
			};
			this.m_descriptionColumn.HeaderText = "Description";
			this.m_descriptionColumn.Name = "descriptionColumn";
			this.m_descriptionColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			// 
			// modelColumn
			// 
			this.m_modelColumn.DefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle() {
				Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft
			};
			this.m_modelColumn.HeaderText = "Model";
			this.m_modelColumn.Name = "modelColumn";
			this.m_modelColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.m_modelColumn.ReadOnly = true;
			//
			// tabCollection
			//
			m_tabCollection.Size = new Size (1230, 22);
            m_tabCollection.Location = new Point (0, 0);
			m_tabCollection.DrawSeparator = false;
			m_tabCollection.BackColor = System.Drawing.SystemColors.Control;
			m_tabCollection.TabSpacing = -7;
			m_tabCollection.ParentToolTip = m_toolTip;
			m_tabCollection.SBBorderStyle = System.Windows.Forms.Border3DStyle.RaisedInner;
			m_tabCollection.TabChange += new TabChangeEventHandler (this.ViewGroupTab_SelectedIndexHandler);
			m_tabCollection.TabDrag += new TabDragEventHandler (this.ViewGroupTab_DragEventHandler);
			// 
			// TabBasedModels
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(296, 269);
			this.Controls.Add(this.m_toolBar);
			this.Controls.Add(this.m_viewGroupDataGrid);
			this.Name = "TabBasedModelsDialog";
			this.Text = TabBasedModels.GetResourceString("FORM_NAME_TabBasedViewGroups");
			// Sets the sizes
			m_clientSize = ClientSize;
			m_toolBarSize = m_toolBar.Size;
			m_toolBarClientSize = m_toolBar.ClientSize;
			m_viewGroupDataGridSize = m_viewGroupDataGrid.Size;
			m_viewGroupDataGridClientSize = m_viewGroupDataGrid.ClientSize;
			
			//
			// Force layout processing to happen.
			//
			this.m_toolBar.ResumeLayout(false);
			this.m_toolBar.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_viewGroupDataGrid)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		
#endregion

		/// <summary>
		/// Releases the designer components
		/// </summary>
		private void DisposeComponents()
		{
			if (null != components)
			{
				components.Dispose();
				components = null;
			}
		}
 
		/// <summary>
		/// Dispose
		/// </summary>
		protected override void Dispose(Boolean disposing)
        {
            if (disposing)
                try
                {
                    DisposeComponents();
                }
                finally
                {
                    base.Dispose(disposing);
                }
            else
                base.Dispose(disposing);
        }

#endregion
    }
}
