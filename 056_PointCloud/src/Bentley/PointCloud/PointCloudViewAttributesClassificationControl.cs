/*
 * Shows per-view classification settings in a multi-select, full-row-select grid that has text,
 * check box and color column fields, and sends edits on to commit methods. A check box click is
 * committed at once by OnCurrentCellDirtyStateChanged, which raises CellValueChanged.
 * OnCellValueChanged then hands color cells to CommitColor and check box cells to CommitCheckBox,
 * unless m_suppressChange is set. Setting ActiveViewIndex stores the view index and calls
 * SynchItems.
 */
using System;

namespace Bentley.PointCloud
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    
    public partial class PointCloudViewAttributesClassificationControl : UserControl
    {
        //********************************
        //***** CLASSIFICATION PANEL *****
        //********************************
        #region Classification
        #region fields
        protected bool m_suppressChange;
        protected int m_index;

        private MyDataGridView m_dataGridView;
        protected DataGridViewTextBoxColumn m_nameColumn;
        protected DataGridViewCheckBoxColumn m_displayColumn;
        protected DataGridViewColorColumn m_colorColumn;
        protected String[] m_classifNames = null;
        private System.ComponentModel.Container components;
        #endregion

        #region properties
        /// <summary>
        /// Every assignment resynchronizes, even when the same index is set again.
        /// </summary>
        public int ActiveViewIndex
        {
            get
            {
                return m_index;
            }
            set
            {
                m_index = value;
                SynchItems();
            }
        }
        #endregion
        #region events
        private void OnCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            DataGridViewColorCell colorCell = m_dataGridView.CurrentCell as DataGridViewColorCell;
            if (colorCell != null)
            {
                colorCell.BeginEdit();
            }
        }

        private void OnCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // While m_suppressChange is set, changes are ignored entirely, and cells of any other
            // type are ignored as well.
            if (!m_suppressChange)
            {
                DataGridViewCell cell = m_dataGridView[e.ColumnIndex, e.RowIndex];

                DataGridViewColorCell colorCell = cell as DataGridViewColorCell;
                if (colorCell != null)
                {
                    CommitColor(colorCell);
                    return;
                }

                DataGridViewCheckBoxCell checkCell = cell as DataGridViewCheckBoxCell;
                if (checkCell != null)
                {
                    CommitCheckBox(checkCell);
                    return;
                }
            }
        }

        private void OnCurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // A check box edit otherwise stays pending until the cell loses focus; committing on
            // the dirty notification makes CellValueChanged fire on the click itself.
            if (m_dataGridView.CurrentCell is DataGridViewCheckBoxCell)
            {
                m_dataGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }
        #endregion

        #region Initialization
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PointCloudViewAttributesClassificationControl));
            MyDataGridView dataGridView = new MyDataGridView();
            this.m_dataGridView = dataGridView;
            ((ISupportInitialize)(this.m_dataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // m_dataGridView
            // 
            this.m_dataGridView.AllowUserToAddRows = false;
            this.m_dataGridView.AllowUserToDeleteRows = false;
            this.m_dataGridView.AllowUserToResizeRows = false;
            this.m_dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            Color backgroundColor = SystemColors.Window;
            this.m_dataGridView.BackgroundColor = backgroundColor;
            this.m_dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            resources.ApplyResources(this.m_dataGridView, "m_dataGridView");
            this.m_dataGridView.MultiSelect = true;
            this.m_dataGridView.Name = "m_dataGridView";
            this.m_dataGridView.RowHeadersVisible = false;
            this.m_dataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // 
            // PointCloudViewAttributesClassificationControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.m_dataGridView);
            this.Name = "PointCloudViewAttributesClassificationControl";
            ((ISupportInitialize)(this.m_dataGridView)).EndInit();
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(Boolean disposing)
        {
            // The base Dispose sits in finally, so the control is torn down even if disposing
            // components throws.
            if (disposing)
            {
                try
                {
                    if (this.components != null)
                    {
                        this.components.Dispose();
                    }
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
        #endregion
        #endregion
    }
}
