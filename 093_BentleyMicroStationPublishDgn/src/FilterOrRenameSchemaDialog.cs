/*
 * Hosts a FilterOrRenameSchemaControl in a resizable modal dialog with OK and Cancel buttons. The
 * constructor stores the connection, source schemas, mapping list, working directory and hide flag
 * in fields before InitializeComponent runs, because InitializeComponent passes those fields into
 * the control's constructor. Clicking OK sets DialogResult to OK and asks the control to build
 * target schemas from the UI. Callers then read IsDirty and call
 * PopulateMapSchemaSettingsListFromUI to pull the user's edits out.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using Bentley.ECObjects.Schema;
using Bentley.MicroStation.PublishDgn.TransformationControls;
using Bentley.ECSystem.Repository;
using Bentley.Internal.MicroStation.Interop;

namespace Bentley.MicroStation.PublishDgn
    {
    /// <summary>
    /// A form for filtering and renaming an EC schema
    /// </summary>
    public class FilterOrRenameSchemaDialog : Bentley.MicroStation.WinForms.Adapter
        {
        //Private DGN Setting UI Control
        private FilterOrRenameSchemaControl filterOrRenameSchemaControl1;

        //Private Data
        private List <Bentley.MicroStation.PublishDgn.TransformationControls.MapSchemaSettings> m_MappingSettingsList;
        /// <summary>
        /// These constructor arguments are kept only so that InitializeComponent can hand them to
        /// the embedded control.
        /// </summary>
        private List <Bentley.ECObjects.Schema.IECSchema> m_sourceSchemas;
        string m_WorkingDirectory;
        RepositoryConnection m_currentECConnection;
        bool m_hideItemTypesWithNoItems;

        //Private UI Controls
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        /// <summary>
        /// Stays null unless something creates it, so Dispose skips it in that case.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// A dialog for filtering and renaming an EC schema
        /// </summary>
        public FilterOrRenameSchemaDialog (RepositoryConnection currentECConnection, List <Bentley.ECObjects.Schema.IECSchema> sourceScehmas, List <Bentley.MicroStation.PublishDgn.TransformationControls.MapSchemaSettings> mapSchemaSettingsList, string workingDirectory, bool hideItemTypesWithNoItems)
            {
            // These assignments must come before InitializeComponent, which reads the fields when
            // it constructs the control. If they came later, the control would receive nulls and a
            // false hide flag.
            m_MappingSettingsList = mapSchemaSettingsList;
            m_sourceSchemas = sourceScehmas;
            m_WorkingDirectory = workingDirectory;
            m_currentECConnection = currentECConnection;
            m_hideItemTypesWithNoItems = hideItemTypesWithNoItems;
            
            //Initialize the component
            InitializeComponent ();

            //Setup the new style help
            SetHelpInfo(MdlConfigVar.GetExpandedConfigVar("_USTN_HELPNAMESPACE"), "FilterRename");
            }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
            {
            // Owned components are released only on an explicit Dispose, not when called from a
            // finalizer; the base class is always given its turn.
            if( disposing )
                {
                if(components != null)
                    {
                    components.Dispose();
                    }
                }
            base.Dispose( disposing );
            }

        #region Properties
        /// <summary>
        /// indicates whether mappings have been modified by the user.
        /// </summary>
        public bool IsDirty
            {
            get
                {
                // Forwards to the control, which tracks whether the user has edited any mapping.
                return filterOrRenameSchemaControl1.IsDirty;
                }
            }
        /// <summary>
        /// Populates the given MapSchemaSettings list from the UI.
        /// </summary>
        /// <param name="mapSchemaSettingsList">The map settings to update</param>
        public void PopulateMapSchemaSettingsListFromUI(List<MapSchemaSettings> mapSchemaSettingsList)
            {
            // Writes into whichever list the caller passes, which need not be the list given to
            // the constructor.
            filterOrRenameSchemaControl1.PopulateMapSchemaSettingsListFromUI(mapSchemaSettingsList);
            }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
            {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FilterOrRenameSchemaDialog));

            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();

            //filterOrRenameSchemaControl1
            this.filterOrRenameSchemaControl1 = new FilterOrRenameSchemaControl (m_currentECConnection, m_sourceSchemas, m_MappingSettingsList, m_WorkingDirectory, m_hideItemTypesWithNoItems);

            this.SuspendLayout();

            //
            // btnOK
            //
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.None;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            //
            // filterOrRenameSchemaControl1
            //
            resources.ApplyResources (this.filterOrRenameSchemaControl1, "filterOrRenameSchemaControl1");
            this.filterOrRenameSchemaControl1.Name = "filterOrRenameSchemaControl1";
            this.filterOrRenameSchemaControl1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;

            //
            // FilterOrRenameSchemaDialog
            //
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(filterOrRenameSchemaControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MaximizeBox = true;
            this.MinimumSize = new Size (350, 280);
            this.MinimizeBox = false;
            this.Name = "FilterOrRenameSchemaDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;

            this.ResumeLayout(false);
            }
            #endregion

        /// <summary>
        /// The OK button's own DialogResult is None, so this handler decides the result. Setting
        /// the form's DialogResult closes the modal dialog only after the handler returns, so
        /// GenerateTargetSchemasFromUI still runs before ShowDialog returns OK.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
            {
            //DialogResult  caught on call to show dialog
            this.DialogResult = System.Windows.Forms.DialogResult.OK;

            //Generate result settings based on the user's inputs
            filterOrRenameSchemaControl1.GenerateTargetSchemasFromUI ();
            }

        /// <summary>
        /// The Cancel button's DialogResult property already closes the dialog with Cancel, so
        /// nothing has to happen here.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
            {
            //DialogResult  caught on call to show dialog
            }

        }
    }
