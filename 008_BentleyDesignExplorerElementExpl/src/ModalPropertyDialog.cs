/*
 * Modal WinForms dialog that shows EC instance properties in a navigator property grid above OK
 * and Cancel buttons. The constructor builds the controls and attaches the form as a top-level
 * form of the add-in. ShowProperties loads the instance set, takes a modal copy, hooks each group
 * panel's resize so the dialog refits its height, and then shows the dialog. Either button closes
 * the form, and the button's DialogResult becomes the return value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Bentley.MicroStation;
using Bentley.MicroStation.WinForms;
using Bentley.Properties;
using Bentley.UI;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;
using Bentley.UI.Controls.WinForms.GroupPanel;


namespace Bentley.DesignExplorer.ElementExplorer
    {
    public class ModalPropertyDialog : Adapter
        {
        private Button m_okButton;
        private Button m_cancelButton;
        private NavigatorPropertyGrid m_propertyGrid;
        private System.ComponentModel.Container components;
        public ModalPropertyDialog(AddIn addIn, string nameIn) : base()
            {
            this.InitializeComponent();
            this.Modal = true;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            AttachAsTopLevelForm(addIn, true, nameIn);
            }
        protected override void Dispose(bool disposing)
            {
            if (disposing)
                {
                try
                    {
                    if (components != null)
                        {
                        components.Dispose();
                        }
                    if (null != m_propertyGrid)
                        {
                        m_propertyGrid.Dispose();
                        m_propertyGrid = null;
                        }
                    }
                finally
                    {
                    // base.Dispose runs in the finally block so the form is torn down even if
                    // disposing a component throws.
                    base.Dispose(true);
                    }
                }
            else
                base.Dispose(false);
            }
        private void InitializeComponent()
            {
            this.m_okButton = new System.Windows.Forms.Button();
            this.m_cancelButton = new System.Windows.Forms.Button();
            this.m_propertyGrid = new NavigatorPropertyGrid(new  PropertyPane(Bentley.Properties.PropertyManager.Instance.PropertyFilters,
                                                           Bentley.Properties.PropertyManager.Instance.MenuProviders,
                                                           "navigatorPropertyPane",
                                                           true,
                                                           true,
                                                           true,
                                                           "NavigatorPropGridState",
                                                           10))
                                                           ;

            this.m_propertyGrid.WinformsControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_propertyGrid.WinformsControl.AutoSize = true;
            this.SuspendLayout();
            // 
            // m_okButton
            // 
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModalPropertyDialog));
            resources.ApplyResources(this.m_okButton, "okButton");
            this.m_okButton.Name = "okButton";
            this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_okButton.UseVisualStyleBackColor = true;
            this.m_okButton.Click += new System.EventHandler(this.ButtonHandler);
            this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_okButton.Margin = new System.Windows.Forms.Padding(2);
            // 
            // m_cancelButton
            // 
            resources.ApplyResources(this.m_cancelButton, "cancelButton");
            this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancelButton.Name = "cancelButton";
            this.m_cancelButton.UseVisualStyleBackColor = true;
            this.m_cancelButton.Click += new System.EventHandler(this.ButtonHandler);
            this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancelButton.Margin = new System.Windows.Forms.Padding(2);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoSize = true;
            this.AcceptButton = this.m_okButton;
            this.CancelButton = this.m_cancelButton;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            TableLayoutPanel layout = new TableLayoutPanel();
            layout.RowCount = 2;
            layout.Controls.Add(this.m_propertyGrid.WinformsControl);
            Panel p = new Panel();
            p.AutoSize = true;
            p.Controls.Add(this.m_okButton);
            p.Controls.Add(this.m_cancelButton);
            p.Height = this.m_okButton.Height;
            layout.Controls.Add(p);
            layout.AutoSize = true;
            layout.SetRow(p, 2);
            layout.Dock = DockStyle.Fill;

            this.Controls.Add(layout);
            int width = this.Width - m_cancelButton.Width;
            int widthOk = width - m_okButton.Width;
            Point locOk = new Point(widthOk, 0);
            m_okButton.Location = locOk;
            Point loc = new Point(this.Width - m_cancelButton.Width, 0);
            m_cancelButton.Location = loc;
            this.Name = "ModalPropertyDialog";
            this.ResumeLayout(false);
            }

        private void ButtonHandler(object sender, System.EventArgs e)
            {
            this.Close();
            }
        public void ClientSizeChangeHandler(object sender, System.EventArgs e)
            {
            var control = m_propertyGrid.WinformsControl as GroupPanelContainer;
            control.AutoSize = true;
            Size size = control.PreferredSize;
            int height = size.Height;
            int okHeight = m_okButton.Height;
            // The new height is the grid's preferred height plus two button heights, and the width
            // is unchanged; for example, a 300-pixel grid with 23-pixel buttons gives a 346-pixel
            // client area.
            this.ClientSize = new Size(this.ClientSize.Width, okHeight * 2 + height);
            }

        public DialogResult ShowProperties(ECInstanceListSet instanceListSetIn)
            {
            m_propertyGrid.InstanceListSet = instanceListSetIn;
            m_propertyGrid.Reload();
            // The copy is taken before ShowDialog, so the state as it was loaded is what gets
            // passed to AcceptModalCopy when the user cancels.
            var modalInstance = Bentley.Properties.PropertyManager.MakeModalCopy(instanceListSetIn);

            var panels = ((GroupPanelContainer)m_propertyGrid.WinformsControl).GroupPanels;
            foreach (var p in panels)
                {
                p.ClientSizeChanged += new EventHandler(ClientSizeChangeHandler);
                }
            DialogResult result = ShowDialog();
            if (DialogResult.Cancel == result)
                {
                Bentley.Properties.PropertyManager.AcceptModalCopy(instanceListSetIn, modalInstance);
                }
            return result;
            }
        }
    }
