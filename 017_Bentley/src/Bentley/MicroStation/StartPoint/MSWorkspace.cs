/*
 * Holds the application, user, project and interface names that make up a workspace choice and
 * lets the user edit them through SelectWorkspaceDialog. ShowDialog always opens the dialog, while
 * ShowDialogIfNeeded opens it only when ValidEntryIsFound has been cleared. Both copy the combo
 * box texts back only on OK and then pass the values to a debug display that shows while _SP_DEBUG
 * is defined.
 */
using System;
using System.Windows.Forms;

using Bentley.Internal.MicroStation.Interfaces;
using Bentley.Internal.MicroStation.Interop;

using Bentley.MicroStation.StartPoint;
using Bentley.Internal.MicroStation.Elements;
using Bentley.ECObjects.View;
using Bentley.ECObjects.Query;

namespace Bentley.MicroStation.StartPoint
{
    public partial class MSWorkspace
    {
        /// <summary>
        /// Both constructors set ValidEntryIsFound to true, so ShowDialogIfNeeded stays silent
        /// until it is cleared; the other public fields are not read within this class.
        /// </summary>
        public bool ValidEntryIsFound;
        public bool ExistWrongProjectItem;
        public bool ExistWrongInterfaceItem;
        public String badProjectName;
        public String badInterfaceName;

        private String m_strApplication;
        private String m_strUser;
        private String m_strProject;
        private String m_strInterface;
        /// <summary>
        /// Once set, the interface combo box is greyed out on each later ShowDialog call.
        /// </summary>
        private bool m_bDisableInterface;

        public String Application
        {
            get { return m_strApplication; }
            set { m_strApplication = value; }
        }

        public String User
        {
            get { return m_strUser; }
            set { m_strUser = value; }
        }

        public String Project
        {
            get { return m_strProject; }
            set { m_strProject = value; }
        }

        public String Interface
        {
            get { return m_strInterface; }
            set { m_strInterface = value; }
        }

        public bool DisableInterface
        {
            get { return m_bDisableInterface; }
            set { m_bDisableInterface = value; }
        }

        public MSWorkspace(String sApplication, String sUser, String sProject, String sInterface)
        {
            m_strApplication = sApplication;
            m_strUser = sUser;
            m_strProject = sProject;
            m_strInterface = sInterface;

            ValidEntryIsFound = true;
        }

        public MSWorkspace()
        {
            ValidEntryIsFound = true;
        }

        public void ShowDialog()
        {
            SelectWorkspaceDialog selectDlg = new SelectWorkspaceDialog(this);
            if (MSSession.isNavigatorMode)
            {
                // In navigator mode, a nonzero license result forces the interface text to
                // viewonly and sets m_bDisableInterface, which stays set for later calls.
                int bViewOnlyLicense = Module1.mdlLicense_isLicenseDisabled();
                if (bViewOnlyLicense != 0)
                {
                    selectDlg.interfaceComboBox.Text = "viewonly";
                    m_bDisableInterface = true;
                }
            }
            if (m_bDisableInterface)
            {
                selectDlg.interfaceComboBox.Enabled = false;
            }
            // The fields change only on OK; a cancel keeps the old values, but the debug display
            // still runs.
            if (selectDlg.ShowDialog() == DialogResult.OK)
            {
                this.m_strUser = selectDlg.userComboBox.Text;
                this.m_strProject = selectDlg.projectComboBox.Text;
                this.m_strInterface = selectDlg.interfaceComboBox.Text;
            }
            DisplayMSWorkspaceMembers();
        }

        public void ShowDialogIfNeeded()
        {
            SelectWorkspaceDialog selectDlg = new SelectWorkspaceDialog(this);
            // The current values are preloaded, so when the dialog does appear it starts from
            // them.
            selectDlg.userComboBox.Text = m_strUser;
            selectDlg.projectComboBox.Text = m_strProject;
            selectDlg.interfaceComboBox.Text = m_strInterface;
            if (ValidEntryIsFound == false)
            {
                if (selectDlg.ShowDialog() == DialogResult.OK)
                {
                    this.m_strUser = selectDlg.userComboBox.Text;
                    this.m_strProject = selectDlg.projectComboBox.Text;
                    this.m_strInterface = selectDlg.interfaceComboBox.Text;
                }
                DisplayMSWorkspaceMembers();
            }
        }

        public void ChangeApplication(String sApplication)
        {
            m_strApplication = sApplication;
        }

        public void UpdateApplication()
        {
        }

        public void UpdateProject()
        {
        }

        public void UpdateUser()
        {
        }

        public void PopulateApplicationComboBox(ComboBox applComboBox)
        {
            applComboBox.Items.Clear();
        }

        public void SetLastKnownApplication(ComboBox applComboBox)
        {
        }

        /// <summary>
        /// Debug statements are enabled while the _SP_DEBUG configuration variable is defined.
        /// </summary>
        static int DisplayDebugStatements()
        {
            // Only whether the variable is defined matters, not its value.
            return (null != MdlConfigVar.GetExpandedConfigVar("_SP_DEBUG")) ? 1 : 0;
        }

        public void DisplayMSWorkspaceMembers()
        {
            if (DisplayDebugStatements() != 0)
            {
                StartPointMessageBox.Show("Application:  " + m_strApplication + "\n" +
                                          "User:         " + m_strUser + "\n" +
                                          "Project:      " + m_strProject + "\n" +
                                          "Interface:    " + m_strInterface + "\n",
                                          "Workspace Variables",
                                          MessageBoxButtons.OK);
            }
        }
    }
}
