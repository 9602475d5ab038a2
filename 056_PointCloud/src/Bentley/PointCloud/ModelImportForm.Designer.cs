using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Bentley.Ustn.Element;
using Bentley.Interop.MicroStationDGN;
using Bentley.Ustn.PointCloud;
using System.Diagnostics.CodeAnalysis;

namespace Bentley.PointCloud
    {
    partial class ModelImportForm
        {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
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
            Log.Close();
            base.Dispose(disposing);
            }
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
            {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModelImportForm));
            this.Filename = new System.Windows.Forms.TextBox();
            this.Headings = new System.Windows.Forms.ListBox();
            this.ContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.OpenWithToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ModelLabel = new System.Windows.Forms.Label();
            this.Properties = new System.Windows.Forms.ListBox();
            this.PropertyGroup = new System.Windows.Forms.GroupBox();
            this.ResetAll = new System.Windows.Forms.Button();
            this.BrowseModels = new System.Windows.Forms.Button();
            this.Filenames = new System.Windows.Forms.ComboBox();
            this.ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.ShowRGB = new System.Windows.Forms.CheckBox();
            this.ShowIntensity = new System.Windows.Forms.CheckBox();
            this.ShowClassification = new System.Windows.Forms.CheckBox();
            this.DefaultTag = new System.Windows.Forms.CheckBox();
            this.StandardTag = new System.Windows.Forms.CheckBox();
            this.CsSource = new System.Windows.Forms.ComboBox();
            this.GeoCs = new System.Windows.Forms.Label();
            this.LineNotes = new System.Windows.Forms.Label();
            this.LineNumber = new System.Windows.Forms.NumericUpDown();
            this.Format = new System.Windows.Forms.Label();
            this.Formats = new System.Windows.Forms.ComboBox();
            this.Progress = new System.Windows.Forms.ProgressBar();
            this.ContextMenu.SuspendLayout();
            this.PropertyGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LineNumber)).BeginInit();
            this.SuspendLayout();
            // 
            // Filename
            // 
            resources.ApplyResources(this.Filename, "Filename");
            this.Filename.AllowDrop = true;
            this.Filename.Name = "Filename";
            this.Filename.TextChanged += new System.EventHandler(this.Filename_TextChanged);
            this.Filename.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Filename_PreviewKeyDown);
            this.Filename.DragDrop += new System.Windows.Forms.DragEventHandler(this.Filename_DragDrop);
            this.Filename.DragEnter += new System.Windows.Forms.DragEventHandler(this.Filename_DragEnter);
            // 
            // Headings
            // 
            this.Headings.BackColor = System.Drawing.Color.White;
            this.Headings.ContextMenuStrip = this.ContextMenu;
            resources.ApplyResources(this.Headings, "Headings");
            this.Headings.Name = "Headings";
            this.Headings.DoubleClick += new System.EventHandler(this.Headings_DoubleClick);
            this.Headings.SelectedIndexChanged += new System.EventHandler(this.Headings_SelectedIndexChanged);
            this.Headings.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Headings_MouseDown);
            this.Headings.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Headings_KeyDown);
            // 
            // ContextMenu
            // 
            this.ContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OpenWithToolStripMenuItem});
            this.ContextMenu.Name = "ContextMenu";
            resources.ApplyResources(this.ContextMenu, "ContextMenu");
            this.ContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenuStrip1_Opening);
            // 
            // OpenWithToolStripMenuItem
            // 
            this.OpenWithToolStripMenuItem.Name = "OpenWithToolStripMenuItem";
            resources.ApplyResources(this.OpenWithToolStripMenuItem, "OpenWithToolStripMenuItem");
            // 
            // ModelLabel
            // 
            this.ModelLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.ModelLabel, "ModelLabel");
            this.ModelLabel.Name = "ModelLabel";
            // 
            // Properties
            // 
            this.Properties.ContextMenuStrip = this.ContextMenu;
            resources.ApplyResources(this.Properties, "Properties");
            this.Properties.Name = "Properties";
            this.Properties.DoubleClick += new System.EventHandler(this.Reset_Click);
            this.Properties.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Properties_KeyDown);
            this.Properties.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Properties_MouseDown);
            this.Properties.FontChanged += new System.EventHandler(this.Properties_FontChanged);
            // 
            // PropertyGroup
            // 
            this.PropertyGroup.Controls.Add(this.ResetAll);
            this.PropertyGroup.Controls.Add(this.BrowseModels);
            this.PropertyGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.PropertyGroup, "PropertyGroup");
            this.PropertyGroup.Name = "PropertyGroup";
            this.PropertyGroup.TabStop = false;
            // 
            // ResetAll
            // 
            this.ResetAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.ResetAll, "ResetAll");
            this.ResetAll.Name = "ResetAll";
            this.ResetAll.Click += new System.EventHandler(this.ResetAll_Click);
            // 
            // BrowseModels
            // 
            this.BrowseModels.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.BrowseModels, "BrowseModels");
            this.BrowseModels.Name = "BrowseModels";
            this.BrowseModels.Click += new System.EventHandler(this.BrowseModels_Click);
            // 
            // Filenames
            // 
            resources.ApplyResources(this.Filenames, "Filenames");
            this.Filenames.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.Filenames.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.Filenames.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.Filenames.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.Filenames.FormattingEnabled = true;
            this.Filenames.Name = "Filenames";
            this.Filenames.TextChanged += new System.EventHandler(this.Filenames_TextChanged);
            this.Filenames.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Filename_PreviewKeyDown);
            // 
            // ShowRGB
            // 
            resources.ApplyResources(this.ShowRGB, "ShowRGB");
            this.ShowRGB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ShowRGB.Name = "ShowRGB";
            // 
            // ShowIntensity
            // 
            resources.ApplyResources(this.ShowIntensity, "ShowIntensity");
            this.ShowIntensity.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ShowIntensity.Name = "ShowIntensity";
            // 
            // ShowClassification
            // 
            resources.ApplyResources(this.ShowClassification, "ShowClassification");
            this.ShowClassification.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ShowClassification.Name = "ShowClassification";
            // 
            // DefaultTag
            // 
            resources.ApplyResources(this.DefaultTag, "DefaultTag");
            this.DefaultTag.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.DefaultTag.Name = "DefaultTag";
            this.DefaultTag.CheckedChanged += new System.EventHandler(this.DefaultTag_CheckedChanged);
            // 
            // StandardTag
            // 
            resources.ApplyResources(this.StandardTag, "StandardTag");
            this.StandardTag.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.StandardTag.Name = "StandardTag";
            this.StandardTag.CheckedChanged += new System.EventHandler(this.StandardTag_CheckedChanged);
            // 
            // CsSource
            // 
            resources.ApplyResources(this.CsSource, "CsSource");
            this.CsSource.FormattingEnabled = true;
            this.CsSource.Name = "CsSource";
            this.CsSource.SelectedIndexChanged += new System.EventHandler(this.CsSource_SelectedIndexChanged);
            this.CsSource.Paint += new System.Windows.Forms.PaintEventHandler(this.CsSource_Paint);
            // 
            // GeoCs
            // 
            this.GeoCs.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.GeoCs, "GeoCs");
            this.GeoCs.Name = "GeoCs";
            // 
            // LineNotes
            // 
            this.LineNotes.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.LineNotes, "LineNotes");
            this.LineNotes.Name = "LineNotes";
            // 
            // LineNumber
            // 
            resources.ApplyResources(this.LineNumber, "LineNumber");
            this.LineNumber.Maximum = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.LineNumber.Name = "LineNumber";
            this.LineNumber.ValueChanged += new System.EventHandler(this.LineNumber_ValueChanged);
            // 
            // Format
            // 
            this.Format.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.Format, "Format");
            this.Format.Name = "Format";
            // 
            // Formats
            // 
            resources.ApplyResources(this.Formats, "Formats");
            this.Formats.FormattingEnabled = true;
            this.Formats.Name = "Formats";
            this.Formats.SelectedIndexChanged += new System.EventHandler(this.Formats_SelectedIndexChanged);
            this.Formats.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.Formats_Format);
            // 
            // Progress
            // 
            resources.ApplyResources(this.Progress, "Progress");
            this.Progress.MarqueeAnimationSpeed = 1;
            this.Progress.Name = "Progress";
            // 
            // ModelImportForm
            // 
            resources.ApplyResources(this, "$this");
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.Controls.Add(this.Progress);
            this.Controls.Add(this.Formats);
            this.Controls.Add(this.Format);
            this.Controls.Add(this.LineNumber);
            this.Controls.Add(this.LineNotes);
            this.Controls.Add(this.GeoCs);
            this.Controls.Add(this.CsSource);
            this.Controls.Add(this.StandardTag);
            this.Controls.Add(this.DefaultTag);
            this.Controls.Add(this.ShowClassification);
            this.Controls.Add(this.ShowIntensity);
            this.Controls.Add(this.ShowRGB);
            this.Controls.Add(this.Filenames);
            this.Controls.Add(this.PropertyGroup);
            this.Controls.Add(this.Properties);
            this.Controls.Add(this.ModelLabel);
            this.Controls.Add(this.Headings);
            this.Controls.Add(this.Filename);
            this.Name = "ModelImportForm";
            this.ContextMenu.ResumeLayout(false);
            this.PropertyGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.LineNumber)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

            }

        #endregion
        private TextBox Filename;
        private ListBox Headings;
        private Label ModelLabel;
        private ListBox Properties;
        private GroupBox PropertyGroup;
        private Button BrowseModels;
        private Button ResetAll;
        private ToolTip ToolTip;
        private CheckBox DefaultTag;
        private CheckBox StandardTag;
        private ComboBox CsSource;
        private Label GeoCs;
        private Label LineNotes;
        private NumericUpDown LineNumber;
        private Label Format;
        private ComboBox Formats;
        private ComboBox Filenames;
        private ImageList imageList;
        private ProgressBar Progress;
        private ContextMenuStrip ContextMenu;
        private ToolStripMenuItem OpenWithToolStripMenuItem;
        private CheckBox ShowRGB;
        private CheckBox ShowIntensity;
        private CheckBox ShowClassification;
        }
    }
