/*
 * A modal dialog for choosing a Bing Maps layer with three icon toggles (roads, aerial, hybrid)
 * and OK and Cancel buttons. The constructor stores the incoming layer before building the
 * controls, because CreateLayerButton compares each button's layer with it to decide which button
 * starts pressed. Each click updates m_virtualEarthLayer, which SelectedLayer returns. The field
 * changes on the click and not on OK, so it holds the last clicked layer even when the dialog is
 * cancelled.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using pb=Bentley.MicroStation.WinForms.Adapter;
using Bentley.UI.Controls.WinForms;
using Bentley.ResourceManagement;
using Bentley.Windowing;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;

namespace Bentley.RasterManager
    {
    public class VirtualEarthForm : pb
        {
        public VirtualEarthLayer SelectedLayer
            {
            get
                {
                return m_virtualEarthLayer;
                }
            }
        VirtualEarthLayer m_virtualEarthLayer;
        IconToggle m_roadsButtonP;
        IconToggle m_aerialButtonP;
        IconToggle m_hybridButtonP;
        System.Windows.Forms.ToolTip m_toolTipP;

        public VirtualEarthForm(VirtualEarthLayer pVirtualEarthLayer)
            {
            m_virtualEarthLayer = pVirtualEarthLayer;
            bool initialized = false;
            try
                {
                InitializeComponent();

                AbsolutePosition = true; // we prefer absolute positioning
                AllowTransparency = false;
                Modal = true;

                AttachAsTopLevelForm(RasterManager.Get(), true, this.Name);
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
        /// Both panels flow right to left, so the controls added as hybrid, aerial, roads and label
        /// appear on screen as label, roads, aerial and hybrid. AutoScaleMode.None keeps the
        /// hard-coded pixel sizes unscaled. AcceptButton and CancelButton let Enter and Escape
        /// close the dialog with OK or Cancel.
        /// </summary>
        private void InitializeComponent()
            {
            components = new System.ComponentModel.Container();
            Size = new System.Drawing.Size(275, 110);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Text = "VirtualEarthForm";
            this.Name = "VirtualEarthForm";
            this.Text = RasterManager.GetLocalizedString("Bing Maps Options");
            Padding = new System.Windows.Forms.Padding(3);
            AutoScaleMode = AutoScaleMode.None;
            System.Windows.Forms.Label Layertodisplay = new System.Windows.Forms.Label();
            Layertodisplay.Name = "Layertodisplay";
            Layertodisplay.Text = RasterManager.GetLocalizedString("Layer to display:");
            Layertodisplay.TabStop = false;
            Layertodisplay.AutoSize = true;
            Layertodisplay.Anchor = System.Windows.Forms.AnchorStyles.Right;
            Layertodisplay.MaximumSize = new System.Drawing.Size(110, 30);

            m_roadsButtonP = CreateLayerButton("RMRoads", (int)VirtualEarthLayer.Roads);
            m_aerialButtonP = CreateLayerButton("RMAerial", (int)VirtualEarthLayer.Aerial);
            m_hybridButtonP = CreateLayerButton("RMHybrid", (int)VirtualEarthLayer.Hybrid);
            m_toolTipP = new System.Windows.Forms.ToolTip(this.components);
            m_toolTipP.SetToolTip(m_hybridButtonP, RasterManager.GetLocalizedString("Hybrid"));
            m_toolTipP.SetToolTip(m_aerialButtonP, RasterManager.GetLocalizedString("Aerial"));
            m_toolTipP.SetToolTip(m_roadsButtonP, RasterManager.GetLocalizedString("Roads"));

            System.Windows.Forms.FlowLayoutPanel panel = new System.Windows.Forms.FlowLayoutPanel();
            panel.SuspendLayout();
            panel.Dock = System.Windows.Forms.DockStyle.Fill;
            panel.Padding = new System.Windows.Forms.Padding(3);
            panel.Size = new System.Drawing.Size(275, 25);
            panel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            panel.AutoSize = true;
            panel.Controls.Add(m_hybridButtonP);
            panel.Controls.Add(m_aerialButtonP);
            panel.Controls.Add(m_roadsButtonP);
            panel.Controls.Add(Layertodisplay);
            panel.ResumeLayout();

            System.Windows.Forms.Button okButton = new System.Windows.Forms.Button();
            System.Windows.Forms.Button cancelButton = new System.Windows.Forms.Button();

            okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            okButton.Size = new System.Drawing.Size(80, 23);
            okButton.TabIndex = 1;
            okButton.Text = RasterManager.GetLocalizedString("Ok");
            okButton.Focus();

            cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            cancelButton.Size = new System.Drawing.Size(80, 23);
            cancelButton.TabIndex = 2;
            cancelButton.Text = RasterManager.GetLocalizedString("Cancel");

            System.Windows.Forms.FlowLayoutPanel panel2 = new System.Windows.Forms.FlowLayoutPanel();
            panel2.SuspendLayout();
            panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            panel2.Size = new System.Drawing.Size(275, 25);
            panel2.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            panel2.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            panel2.Controls.Add(cancelButton);
            panel2.Controls.Add(okButton);
            panel2.ResumeLayout();

            this.SuspendLayout();
            this.AcceptButton = okButton;
            this.CancelButton = cancelButton;
            this.Controls.Add(panel);
            this.Controls.Add(panel2);
            this.ResumeLayout(false);
            }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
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
        /// The container is created in InitializeComponent and owns m_toolTipP, so Dispose releases
        /// the tooltip through it.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// A 23 by 23 icon is requested, and because the size is passed by ref, the toggle is sized
        /// from whatever value GetIconByName leaves in it. The layer is boxed into Tag as an int,
        /// which OnToggleClick unboxes with an Int32 cast, so Tag must keep that type.
        /// </summary>
        private IconToggle CreateLayerButton(string iconName, int layer)
            {
            System.Drawing.Size iconSize = new System.Drawing.Size( 23, 23 );
            System.Drawing.Bitmap icon = RasterManager.GetIconByName(iconName, ref iconSize);
            IconToggle toggle = new IconToggle(iconSize);
            toggle.SuspendLayout();
            toggle.AutoSize = true;
            toggle.BorderDrawOption = BorderDrawOption.MouseTracking;
            toggle.ButtonIcon = icon;
            toggle.CheckedPresentationMode = CheckedPresentationMode.ShowPressed;
            toggle.Tag = layer;
            toggle.Toggled = (VirtualEarthLayer)layer == m_virtualEarthLayer;
            toggle.Click += new EventHandler(OnToggleClick);
            toggle.ResumeLayout(false);
            return toggle;
            }

        /// <summary>
        /// When the clicked toggle reports Toggled, all three toggles are cleared first. In either
        /// case the clicked toggle ends up pressed and its Tag becomes the selected layer. Senders
        /// that are not IconToggle are ignored.
        /// </summary>
        private void OnToggleClick(object sender, EventArgs e)
            {
            IconToggle toggle = sender as IconToggle;
            if (null != toggle)
                {
                if (toggle.Toggled)
                    {
                    m_roadsButtonP.Toggled = false;
                    m_aerialButtonP.Toggled = false;
                    m_hybridButtonP.Toggled = false;
                }
                toggle.Toggled = true;
                Int32 layer = (Int32)toggle.Tag;
                m_virtualEarthLayer = (VirtualEarthLayer)layer;
                }
            }
        }
    }
