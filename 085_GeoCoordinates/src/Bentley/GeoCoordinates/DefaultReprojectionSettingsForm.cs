/*
 * Builds a modal two-tab dialog for editing the default reference settings and the default
 * reprojection settings. The constructor clones both default instances from
 * ReprojectionSettingsECObjects, and each tab's ReprojectionSettingsPanel edits one of those
 * private copies. The stored defaults stay as they were until SaveSettings writes both copies
 * back. SaveSettings is public and nothing in this class calls it, so the caller chooses when to
 * save, for example after the OK button closes the dialog with DialogResult.OK.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Bentley.MicroStation.WinForms;
using Bentley.Internal.MicroStation.Interop;
using System.ComponentModel;
using System.Resources;

using Bentley.ECObjects.Instance;

namespace Bentley.GeoCoordinates
    {
    public class DefaultReprojectionSettingsForm : Adapter
        {
        private TabControl m_tabControl;
        private TabPage m_referenceSettingsPage;
        private TabPage m_reprojectionSettingsPage;
        private Button m_okButton;
        private Button m_cancelButton;
        private Panel m_bottomPanel;
        /// <summary>
        /// Working copy of the default reference settings. The first tab's panel edits it and
        /// SaveSettings stores it.
        /// </summary>
        private IECInstance m_defaultRefSettings;
        /// <summary>
        /// Working copy of the default reprojection settings. The second tab's panel edits it and
        /// SaveSettings stores it.
        /// </summary>
        private IECInstance m_defaultReprojectionSettings;
        private ReprojectionSettingsPanel m_referenceSettingsPanel;
        private ReprojectionSettingsPanel m_reprojectionSettingsPanel;

        #region Constructor

        public DefaultReprojectionSettingsForm ()
            {
            try
                {
                // Cloning keeps panel edits away from the stored default until SaveSettings runs.
                // The cast throws InvalidCastException if the instance is not ICloneable, and the
                // catch below disposes the form and rethrows.
                this.m_defaultRefSettings = (IECInstance) ((ICloneable) ReprojectionSettingsECObjects.Instance.GetDefaultReferenceSettingsInstance()).Clone() ;
                this.m_defaultReprojectionSettings = (IECInstance) ((ICloneable) ReprojectionSettingsECObjects.Instance.GetDefaultReprojectionSettingsInstance()).Clone() ;

                m_referenceSettingsPage = new TabPage();
                m_referenceSettingsPage.Text = GeoCoordinateLocalization.GetLocalizedString ("DefaultReferenceReprojection");
                m_referenceSettingsPage.Dock = DockStyle.Fill;
                m_referenceSettingsPage.TabIndex = 0;

                // The panel is bound to the clone, not to the stored default, so edits land only
                // in m_defaultRefSettings.
                m_referenceSettingsPanel = new ReprojectionSettingsPanel (m_defaultRefSettings) ;
                m_referenceSettingsPanel.Dock = DockStyle.Fill;
                m_referenceSettingsPage.Controls.Add (m_referenceSettingsPanel);

                m_reprojectionSettingsPage = new TabPage();
                m_reprojectionSettingsPage.Text = GeoCoordinateLocalization.GetLocalizedString ("DefaultReprojection");
                m_reprojectionSettingsPage.Dock = DockStyle.Fill;
                m_reprojectionSettingsPage.TabIndex = 1;

                m_reprojectionSettingsPanel = new ReprojectionSettingsPanel (m_defaultReprojectionSettings) ;
                m_reprojectionSettingsPanel.Dock = DockStyle.Fill;
                m_reprojectionSettingsPage.Controls.Add (m_reprojectionSettingsPanel);

                // 
                // m_tabControl
                // 
                this.m_tabControl = new TabControl();
                this.m_tabControl.Location = new Point(0, 0) ;
                this.m_tabControl.SelectedIndex = 0;
                this.m_tabControl.TabIndex = 0;
                this.m_tabControl.Dock = DockStyle.Fill;
                // Layout is suspended while both pages are added so the tab control lays out once,
                // at ResumeLayout.
                this.m_tabControl.SuspendLayout();
                this.m_tabControl.TabPages.Add(this.m_referenceSettingsPage);
                this.m_tabControl.TabPages.Add(this.m_reprojectionSettingsPage);
                this.m_tabControl.ResumeLayout();
                
                // ApplyResources below sets each control's properties from this type's resource
                // entries whose names start with the given prefix, such as OkButton or
                // BottomPanel.
                ComponentResourceManager resources = new ComponentResourceManager(typeof(DefaultReprojectionSettingsForm));

                // 
                // m_okButton
                // 
                this.m_okButton = new Button();
                resources.ApplyResources(this.m_okButton, "OkButton");
                // Anchoring to the bottom and right keeps the button at the same distance from the
                // panel's bottom-right corner when the form is resized.
                this.m_okButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
                // On a modal form, clicking a button whose DialogResult is set closes the form and
                // returns that value from ShowDialog.
                this.m_okButton.DialogResult = DialogResult.OK;
                this.m_okButton.TabIndex = 10;
                // Text is assigned after ApplyResources, so the localized string replaces any text
                // the resources set.
                this.m_okButton.Text = GeoCoordinateLocalization.GetLocalizedString ("Ok");

                // 
                // m_cancelButton
                // 
                this.m_cancelButton = new Button();
                resources.ApplyResources(this.m_cancelButton, "CancelButton");
                this.m_cancelButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
                this.m_cancelButton.DialogResult = DialogResult.Cancel;
                this.m_cancelButton.TabIndex = 11;
                this.m_cancelButton.Text = GeoCoordinateLocalization.GetLocalizedString ("Cancel");

                // 
                // m_bottomPanel
                // 
                this.m_bottomPanel = new Panel();
                resources.ApplyResources(this.m_bottomPanel, "BottomPanel");
                this.m_bottomPanel.Dock = DockStyle.Bottom;
                this.m_bottomPanel.SuspendLayout();
                this.m_bottomPanel.Controls.Add (m_okButton);
                this.m_bottomPanel.Controls.Add (m_cancelButton);
                this.m_bottomPanel.ResumeLayout();
                
                // 
                // DefaultReprojectionSettingsForm
                // 
                this.Modal = true;
                this.Name = "ReprojectionSettings";
                this.Text = GeoCoordinateLocalization.GetLocalizedString ("GeoCoordinateSettings");
                this.SuspendLayout();
                // WinForms docks the last control in the collection first, so the bottom panel
                // takes its strip at the bottom before the Fill-docked tab control takes the space
                // that remains; adding them in the opposite order changes that layout.
                this.Controls.Add (this.m_tabControl);
                this.Controls.Add (this.m_bottomPanel);
                
                // The starting size is 400 by 330 pixels; the docked controls resize with the
                // form.
                this.Size = new Size(400, 330) ;
                this.ResumeLayout();
                // Help namespace and topic come from expanded configuration variables, so the help
                // target depends on the host configuration.
                this.SetHelpInfo (MdlConfigVar.GetExpandedConfigVar ("_USTN_HELPNAMESPACE"), MdlConfigVar.GetExpandedConfigVar ("_USTN_HELPTAG_GEOCOORD_REPROJECT"));
                // Requires GCSAddIn.Instance to be set, which happens when the add-in object is
                // constructed.
                this.AttachAsTopLevelForm (GCSAddIn.Instance, true, this.Name);
                }
            catch (System.Exception )
                {
                // Disposing here releases the controls already created before the exception, and
                // the bare throw keeps the original exception and its stack trace.
                this.Dispose (true);
                throw;
                }
            }
        
        #endregion

        /// <summary>
        /// Stores the two working copies as the new defaults. Both instances are the same objects
        /// the panels still edit.
        /// </summary>
        public void SaveSettings()
            {
            ReprojectionSettingsECObjects.Instance.SetDefaultReferenceSettingsInstance (m_defaultRefSettings, true) ;
            ReprojectionSettingsECObjects.Instance.SetDefaultReprojectionSettingsInstance (m_defaultReprojectionSettings, true) ;
            }
        }

}
