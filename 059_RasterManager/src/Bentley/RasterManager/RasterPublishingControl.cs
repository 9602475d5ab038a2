/*
 * A user control for the raster tab of the publish dialog: a drop-down list with three localized
 * choices whose selected index is kept as an int at a fixed byte offset inside the native raster
 * preferences block. At startup the index is read from that block, and each change writes it back
 * and saves the preferences. When the PublishDgn add-in exists, the control also joins its save
 * and load events so the index is stored in the project XML under RasterSettings/Option. The items
 * must be added before OnInitialize assigns SelectedIndex, or that assignment is out of range.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using Bentley.MicroStation.PublishDgn;
using System.Resources;

namespace Bentley.RasterManager
    {
    /// <summary>
    /// class for raster UI tab in publish dgn dialog.
    /// </summary>
    public partial class RasterPublishingControl : System.Windows.Forms.UserControl
        {
        /// <summary>
        /// Offset of the publish option within the native raster user preferences.
        /// </summary>
        private const int PublishDgnOptionOffset = 2260;

        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ComboBox m_optionComboBox;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// This container owns toolTip1, so Dispose releases the tooltip through it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Initialize componnents and add event handling from Bentley.MicroStation.PublishDgn.PublishDgnAddIn class
        /// </summary>
        public RasterPublishingControl()
            {
            // If any step below throws, the control is disposed before the exception leaves the
            // constructor.
            bool initialized = false;
            try
                {
                InitializeComponent();

                // The order of these items sets the stored number: 0 is Exclude, 1 is Keep
                // Original and 2 is Reduced size.
                m_optionComboBox.Items.AddRange
                    (
                    new object[]
                        {
                        RasterManager.GetLocalizedString("Exclude"),
                        RasterManager.GetLocalizedString("Keep Original"),
                        RasterManager.GetLocalizedString("Reduced size")
                        }
                    );

                // Assigning SelectedIndex here raises SelectedIndexChanged, which is already wired
                // in InitializeComponent, so OnOptionChanged writes the same value back and saves
                // the preferences once.
                OnInitialize();
                // Register event handling with PublishDgn add-in
                if (PublishDgnAddIn.Instance != null)
                    {
                    // Without the add-in, no handlers are attached and the choice lives only in
                    // the native preferences.
                    PublishDgnAddIn.Instance.SavingSettings += new PublishDgnAddIn.SavingSettingsDelegate(OnSavingSettings);
                    PublishDgnAddIn.Instance.LoadingSettings += new PublishDgnAddIn.LoadingSettingsDelegate(OnLoadingSettings);
                    PublishDgnAddIn.Instance.ResetUISettings += new PublishDgnAddIn.ResetUISettingsDelegate(OnResetUISettings);
                    }

                String tooltip = RasterManager.GetLocalizedString("PublishingOptionsToolTip");
                toolTip1.SetToolTip(m_optionComboBox, tooltip);
                // AutoPopDelay is in milliseconds, so the tooltip stays up for 30 seconds.
                toolTip1.AutoPopDelay = 30000;
                initialized = true;
                }
            finally
                {
                if (!initialized)
                    {
                    base.Dispose(true);
                    }
                }
            }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
            {
            if (disposing)
                {
                try
                    {
                    if (components != null)
                        {
                        components.Dispose();
                        }
                    }
                finally
                    {
                    base.Dispose(disposing);
                    }
                }
            else
                {
                base.Dispose(false);
                }
            }

        /// <summary>
        /// Load current settigns.
        /// </summary>
        unsafe void OnInitialize()
            {
            // The pointer returned by mdlRasterUserprefs_get is advanced by 2260 bytes and read as
            // a 32-bit int. A value of -1 clears the selection, while anything below -1 or above 2
            // makes the SelectedIndex setter throw ArgumentOutOfRangeException.
            m_optionComboBox.SelectedIndex = *(int*)(NativeMethods.mdlRasterUserprefs_get() + PublishDgnOptionOffset).ToPointer();
            }

        /// <summary>
        /// Load setttings from project file
        /// </summary>
        void OnLoadingSettings(object sender, SettingsEventArgs e)
            {
            // If the document has no root element, nothing is loaded.
            XmlElement documentElement = e.Document.DocumentElement;
            if (null != documentElement)
                {
                // The XPath searches the whole document and takes the first Option found under any
                // RasterSettings element.
                XmlNode rasterGroup = documentElement.SelectSingleNode("//RasterSettings//Option");
                if (rasterGroup != null)
                    {
                    int optionIndex;
                    // If parsing fails, optionIndex is left at 0, so a non-numeric value selects
                    // Exclude. A value such as "5" fails the count check against 3 items and is
                    // ignored, leaving the current selection.
                    Int32.TryParse(rasterGroup.InnerText, out optionIndex);
                    if (optionIndex < m_optionComboBox.Items.Count)
                        {
                        m_optionComboBox.SelectedIndex = optionIndex;
                        }
                    }
                }
            }

        /// <summary>
        /// Save settings to project file
        /// </summary>
        void OnSavingSettings(object sender, SettingsEventArgs e)
            {
            // A fresh RasterSettings element holding the current index is built, and an existing
            // one is replaced instead of being added again. When nothing is selected, "-1" is
            // written.
            XmlDocument doc = e.Document;
            XmlElement rasterSettingsElement = doc.CreateElement("RasterSettings");
            XmlElement rasterElement = doc.CreateElement("Option");
            rasterElement.InnerText = m_optionComboBox.SelectedIndex.ToString();
            rasterSettingsElement.AppendChild(rasterElement);
            XmlNode oldNode = doc.DocumentElement.SelectSingleNode("//RasterSettings");
            if (null != oldNode)
                {
                doc.DocumentElement.ReplaceChild(rasterSettingsElement, oldNode);
                }
            else
                {
                doc.DocumentElement.AppendChild(rasterSettingsElement);
                }
            }

        /// <summary>
        /// Write code for Initialize componnents
        /// </summary>
        private void InitializeComponent()
            {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RasterPublishingControl));
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.m_optionComboBox = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_optionComboBox
            // 
            this.m_optionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_optionComboBox.DropDownWidth = 50;
            this.m_optionComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.m_optionComboBox, "m_optionComboBox");
            this.m_optionComboBox.Name = "m_optionComboBox";
            this.m_optionComboBox.SelectedIndexChanged += new System.EventHandler(this.OnOptionChanged);
            //
            // Label2
            //
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // RasterPublishingControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.m_optionComboBox);
            this.Name = "RasterPublishingControl";
            this.ResumeLayout(false);
            this.PerformLayout();
            }

        /// <summary>
        /// This writes the index into the same preferences slot that OnInitialize reads, then
        /// persists the block. The save result is ignored.
        /// </summary>
        private unsafe void OnOptionChanged(object sender, EventArgs e)
            {
            *(int*)(NativeMethods.mdlRasterUserprefs_get() + PublishDgnOptionOffset).ToPointer() = m_optionComboBox.SelectedIndex;
            NativeMethods.mdlRasterUserprefs_save(0);
            }
        }
    }
