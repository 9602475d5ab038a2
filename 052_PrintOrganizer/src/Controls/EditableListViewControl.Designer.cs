using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Bentley.Windowing;
using Bentley.UI.Drawing;

namespace PrintOrganizer.Controls
    {
    public partial class EditableListViewControl : UserControl
        {
        #region Designer Components

        /// <summary>
        /// Used to implement the underlying functionality (i.e. data manipulation, etc) of the list view
        /// </summary>
        private EditableListView m_listview;

        /// <summary>
        /// Used to determine whether the data has changed via editing, reordering etc. (i.e. use case where
        /// some data is manipulated outside of this control) from one point in time to the next (e.g. when
        /// a headless job is being run, etc).
        /// </summary>
        private bool m_isModified;

        /// <summary>
        /// Event to notify any listening control/class whenever data is changed.  This is called by the
        /// DataChanged method, which should be called by the containing class.
        /// </summary>
        public System.EventHandler DataChangedEvent = null;

        #endregion
        
        #region Generated (Designer) components

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel m_panel;
        private System.Windows.Forms.ToolStrip m_toolstrip;
        private System.Windows.Forms.ToolStripButton m_toolStripItemNew;
        private System.Windows.Forms.ToolStripButton m_toolStripItemDelete;
        private System.Windows.Forms.ToolStripSeparator m_toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton m_toolStripItemMoveToTop;
        private System.Windows.Forms.ToolStripButton m_toolStripItemMoveUp;
        private System.Windows.Forms.ToolStripButton m_toolStripItemMoveDown;
        private System.Windows.Forms.ToolStripButton m_toolStripItemMoveToBottom;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ListView designer_listview;
        private System.Windows.Forms.ColumnHeader columnHeader1;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
            {
            if (disposing && (components != null))
                {
                components.Dispose();
                }
            base.Dispose(disposing);
            }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// ///the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
            {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditableListViewControl));
            this.m_panel = new System.Windows.Forms.Panel();
            this.designer_listview = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.m_toolstrip = new System.Windows.Forms.ToolStrip();
            this.m_toolStripItemNew = new System.Windows.Forms.ToolStripButton();
            this.m_toolStripItemDelete = new System.Windows.Forms.ToolStripButton();
            this.m_toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.m_toolStripItemMoveToTop = new System.Windows.Forms.ToolStripButton();
            this.m_toolStripItemMoveUp = new System.Windows.Forms.ToolStripButton();
            this.m_toolStripItemMoveDown = new System.Windows.Forms.ToolStripButton();
            this.m_toolStripItemMoveToBottom = new System.Windows.Forms.ToolStripButton();
            this.m_panel.SuspendLayout();
            this.m_toolstrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panel
            // 
            this.m_panel.Controls.Add(this.designer_listview);
            this.m_panel.Controls.Add(this.m_toolstrip);
            this.m_panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panel.Location = new System.Drawing.Point(0, 0);
            this.m_panel.Name = "m_panel";
            this.m_panel.Size = new System.Drawing.Size(370, 252);
            this.m_panel.TabIndex = 0;
            // 
            // designer_listview
            // 
            this.designer_listview.AutoArrange = false;
            this.designer_listview.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.designer_listview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.designer_listview.FullRowSelect = true;
            this.designer_listview.GridLines = true;
            this.designer_listview.Location = new System.Drawing.Point(0, 25);
            this.designer_listview.Name = "designer_listview";
            this.designer_listview.ShowGroups = false;
            this.designer_listview.Size = new System.Drawing.Size(370, 227);
            this.designer_listview.SmallImageList = this.imageList1;
            this.designer_listview.TabIndex = 1;
            this.designer_listview.UseCompatibleStateImageBehavior = false;
            this.designer_listview.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "dummy";
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(1, 20);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // m_toolstrip
            // 
            this.m_toolstrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_toolStripItemNew,
            this.m_toolStripItemDelete,
            this.m_toolStripSeparator1,
            this.m_toolStripItemMoveToTop,
            this.m_toolStripItemMoveUp,
            this.m_toolStripItemMoveDown,
            this.m_toolStripItemMoveToBottom});
            this.m_toolstrip.Location = new System.Drawing.Point(0, 0);
            this.m_toolstrip.Name = "m_toolstrip";
            this.m_toolstrip.Size = new System.Drawing.Size(370, 25);
            this.m_toolstrip.TabIndex = 0;
            this.m_toolstrip.Text = "toolstrip";
            // 
            // m_toolStripItemNew
            // 
            this.m_toolStripItemNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_toolStripItemNew.Image = ((System.Drawing.Image)(resources.GetObject("m_toolStripItemNew.Image")));
            this.m_toolStripItemNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_toolStripItemNew.Name = "m_toolStripItemNew";
            this.m_toolStripItemNew.Size = new System.Drawing.Size(23, 22);
            this.m_toolStripItemNew.Text = "toolStripItemNew";
            this.m_toolStripItemNew.ToolTipText = "New";
            this.m_toolStripItemNew.Click += new System.EventHandler(this.ToolStripItemNew_Click);
            // 
            // m_toolStripItemDelete
            // 
            this.m_toolStripItemDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_toolStripItemDelete.Image = ((System.Drawing.Image)(resources.GetObject("m_toolStripItemDelete.Image")));
            this.m_toolStripItemDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_toolStripItemDelete.Name = "m_toolStripItemDelete";
            this.m_toolStripItemDelete.Size = new System.Drawing.Size(23, 22);
            this.m_toolStripItemDelete.Text = "toolStripItemDelete";
            this.m_toolStripItemDelete.ToolTipText = "Delete";
            this.m_toolStripItemDelete.Click += new System.EventHandler(this.ToolStripItemDelete_Click);
            // 
            // m_toolStripSeparator1
            // 
            this.m_toolStripSeparator1.Name = "m_toolStripSeparator1";
            this.m_toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // m_toolStripItemMoveToTop
            // 
            this.m_toolStripItemMoveToTop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_toolStripItemMoveToTop.Image = ((System.Drawing.Image)(resources.GetObject("m_toolStripItemMoveToTop.Image")));
            this.m_toolStripItemMoveToTop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_toolStripItemMoveToTop.Name = "m_toolStripItemMoveToTop";
            this.m_toolStripItemMoveToTop.Size = new System.Drawing.Size(23, 22);
            this.m_toolStripItemMoveToTop.Text = "toolStripItemMoveToTop";
            this.m_toolStripItemMoveToTop.ToolTipText = "Move to Top";
            this.m_toolStripItemMoveToTop.Click += new System.EventHandler(this.ToolStripItemMoveToTop_Click);
            // 
            // m_toolStripItemMoveUp
            // 
            this.m_toolStripItemMoveUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_toolStripItemMoveUp.Image = ((System.Drawing.Image)(resources.GetObject("m_toolStripItemMoveUp.Image")));
            this.m_toolStripItemMoveUp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_toolStripItemMoveUp.Name = "m_toolStripItemMoveUp";
            this.m_toolStripItemMoveUp.Size = new System.Drawing.Size(23, 22);
            this.m_toolStripItemMoveUp.Text = "toolStripItemMoveUp";
            this.m_toolStripItemMoveUp.ToolTipText = "Move Up";
            this.m_toolStripItemMoveUp.Click += new System.EventHandler(this.ToolStripItemMoveUp_Click);
            // 
            // m_toolStripItemMoveDown
            // 
            this.m_toolStripItemMoveDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_toolStripItemMoveDown.Image = ((System.Drawing.Image)(resources.GetObject("m_toolStripItemMoveDown.Image")));
            this.m_toolStripItemMoveDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_toolStripItemMoveDown.Name = "m_toolStripItemMoveDown";
            this.m_toolStripItemMoveDown.Size = new System.Drawing.Size(23, 22);
            this.m_toolStripItemMoveDown.Text = "toolStripItemMoveDown";
            this.m_toolStripItemMoveDown.ToolTipText = "Move Down";
            this.m_toolStripItemMoveDown.Click += new System.EventHandler(this.ToolStripItemMoveDown_Click);
            // 
            // m_toolStripItemMoveToBottom
            // 
            this.m_toolStripItemMoveToBottom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_toolStripItemMoveToBottom.Image = ((System.Drawing.Image)(resources.GetObject("m_toolStripItemMoveToBottom.Image")));
            this.m_toolStripItemMoveToBottom.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_toolStripItemMoveToBottom.Name = "m_toolStripItemMoveToBottom";
            this.m_toolStripItemMoveToBottom.Size = new System.Drawing.Size(23, 22);
            this.m_toolStripItemMoveToBottom.Text = "oolStripItemMoveToBottom";
            this.m_toolStripItemMoveToBottom.ToolTipText = "Move to Bottom";
            this.m_toolStripItemMoveToBottom.Click += new System.EventHandler(this.ToolStripItemMoveToBottom_Click);
            // 
            // EditableListViewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_panel);
            this.Name = "EditableListViewControl";
            this.Size = new System.Drawing.Size(370, 252);
            this.m_panel.ResumeLayout(false);
            this.m_panel.PerformLayout();
            this.m_toolstrip.ResumeLayout(false);
            this.m_toolstrip.PerformLayout();
            this.ResumeLayout(false);

            }
        #endregion

        #endregion
        }
    }
