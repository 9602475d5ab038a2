/*
 * Lets the user name and describe one of nine document-like objects (graph document, document
 * info, stakeout, sections, vertical alignment, volumes, traverse, radial shots, DTM), either
 * proposing a unique name for a new one or showing the current values of an existing one. On Load,
 * NextDocName or SetControls fills the editors, and every change to the name box runs
 * ValidateName, which uses IsNameValid and NameAlreadyExists to show lblAlert and enable or
 * disable OK. Clicking OK runs ValidateControls and then OnOK, which sets Changed when the edited
 * values differ and copies the name, description, author and date back into CreatedObj. Subclasses
 * can override SetControls, ValidateControls and OnOK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Roads.Sections;
using TortaTix.Roads.Sections.Volumes;
using TortaTix.Roads.VerticalAlignment;
using TortaTix.Surveying;
using CPGraphic.Document;
using SysaNix;

namespace Bentley.topoGRAPH.Dialogs.DlgBasic
{
    public partial class DlgNewDocument : DlgParent
    {
        /// <summary>
        /// Names that a new or renamed object may not take, matched ignoring case; NextDocName and
        /// NameAlreadyExists loop over it directly, so it must be set before either runs.
        /// </summary>
        protected List<String> ExistingNames { get; set; }
        private string ProjectFolder { get; set; }
        /// <summary>
        /// The object being named or edited; it must be one of the nine types tested in SetControls
        /// and OnOK, or those methods throw. When it is null, Load leaves the editors as designed.
        /// </summary>
        public Object CreatedObj { get; set; }
        /// <summary>
        /// Base for generated names in new mode; in edit mode SetControls replaces it with the
        /// object's current name, so NameAlreadyExists lets the object keep its own name.
        /// </summary>
        private string defaultName;
        /// <summary>
        /// Used to restore lblAlert's text from the form resources after a valid name.
        /// </summary>
        private System.Resources.ResourceManager thisResourceManager;
        /// <summary>
        /// When true, ValidateName skips all name checks; nothing in this class sets it.
        /// </summary>
        protected Boolean dontValidateName;
        /// <summary>
        /// Chooses between generating a name and loading existing values, switches the OK caption
        /// to Apply, and exempts the unchanged name from the duplicate check.
        /// </summary>
        protected Boolean IsNew { get; set; }
        /// <summary>
        /// Set to true only by OnOK when a field differs; this class never sets it back to false.
        /// </summary>
        public Boolean Changed { get; set; }
        private String Caption { get; set; }

        /// <summary>
        /// For subclasses; it leaves ExistingNames, Caption and defaultName null and IsNew false,
        /// so a subclass must supply them before the name is validated.
        /// </summary>
        protected DlgNewDocument()
        {
            CreatedObj = null;
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            thisResourceManager = new System.Resources.ResourceManager(typeof(DlgNewDocument));
        }

        public DlgNewDocument(String caption, Object createdObj, String projectFolder, List<String> existingNames, string defaultName, Boolean isNew = true)
        {

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            Caption = caption;
            ExistingNames = existingNames;
            ProjectFolder = projectFolder;
            CreatedObj = createdObj;
            IsNew = isNew;
            this.defaultName = defaultName;
            thisResourceManager = new System.Resources.ResourceManager(typeof(DlgNewDocument)); 
        }

        /// <summary>
        /// Setting editName.Text here fires editName_TextChanged, so the name is validated as soon
        /// as the dialog loads.
        /// </summary>
        private void DlgNewDocument_Load(object sender, EventArgs e)
        {
            lblAlert.Visible = false;
            if (CreatedObj != null)
            {
                if (IsNew)
                {
                    // A generated name is unused by construction, so its validation leaves OK
                    // enabled.
                    editName.Text = this.NextDocName();
                    calendarDate.Value = DateTime.Today;
                }
                else
                {
                    // SetControls assigns the name before it updates defaultName, so the
                    // TextChanged check still compares it against the constructor's default name.
                    this.SetControls();
                }                
                // Runs after the TextChanged handler and overrides its decision, enabling OK
                // whenever the name box is not empty.
                buttonOk.Enabled = editName.Text.Length > 0;
            }

            // An empty or null caption keeps the title from the resources.
            if (Caption != null && String.Empty != Caption)
            {
                Text = Caption;
            }

            if (IsNew == false)
            {
                buttonOk.Text = DlgNewDocumentStrings.Apply;
            }
        }

        /// <summary>
        /// Copies the name, description, author and date of CreatedObj into the editors, using the
        /// first type test that matches. Any other type throws. It always returns true; the result
        /// is ignored in Load.
        /// </summary>
        protected virtual Boolean SetControls()
        {
            if (CreatedObj is CPGraphDoc)
            {
                var graphDoc = (CPGraphDoc)CreatedObj;
                editName.Text = graphDoc.Name;
                editDescription.Text = graphDoc.Description;
                editAuthor.Text = graphDoc.Author;
                calendarDate.Value = graphDoc.Date;
            }
            else if (CreatedObj is CPDocumentInfo)
            {
                var docInfo = (CPDocumentInfo)CreatedObj;
                editName.Text = docInfo.Name;
                editDescription.Text = docInfo.Description;
                editAuthor.Text = docInfo.Author;
                calendarDate.Value = docInfo.Date;
            }
            else if (CreatedObj is CPStakeout)
            {
                var stakeout = (CPStakeout)CreatedObj;
                editName.Text = stakeout.Name;
                editDescription.Text = stakeout.Description;
                editAuthor.Text = stakeout.Author;
                calendarDate.Value = stakeout.Date;
            }
            else if (CreatedObj is CPSections)
            {
                var sections = (CPSections)CreatedObj;
                editName.Text = sections.Name;
                editDescription.Text = sections.Description;
                editAuthor.Text = sections.Author;
                calendarDate.Value = sections.Date;
            }
            else if (CreatedObj is CPVAlignment)
            {
                var vAlignment = (CPVAlignment)CreatedObj;
                editName.Text = vAlignment.Name;
                editDescription.Text = vAlignment.Description;
                editAuthor.Text = vAlignment.Author;
                calendarDate.Value = vAlignment.Date;
            }
            else if (CreatedObj is CPVolumes)
            {
                var volumes = (CPVolumes)CreatedObj;
                editName.Text = volumes.Name;
                editDescription.Text = volumes.Description;
                editAuthor.Text = volumes.Author;
                calendarDate.Value = volumes.Date;
            }
            else if (CreatedObj is CPSurveyTraverse)
            {
                var traverse = (CPSurveyTraverse)CreatedObj;
                editName.Text = traverse.Name;
                editDescription.Text = traverse.Description;
                editAuthor.Text = traverse.Author;
                calendarDate.Value = traverse.Date;
            }
            else if (CreatedObj is CPSurveyRadialShots)
            {
                var radialShots = (CPSurveyRadialShots)CreatedObj;
                editName.Text = radialShots.Name;
                editDescription.Text = radialShots.Description;
                editAuthor.Text = radialShots.Author;
                calendarDate.Value = radialShots.Date;
            }
            else if (CreatedObj is CPDTM)
            {
                var dtm = (CPDTM)CreatedObj;
                editName.Text = dtm.Name;
                editDescription.Text = dtm.Description;
                editAuthor.Text = dtm.Author;
                calendarDate.Value = dtm.Date;
            }
            else
            {
                throw new Exception(DlgNewDocumentStrings.String3);
            }
            // Recorded after the editors are filled, so later duplicate checks in edit mode accept
            // the object's own name, ignoring case.
            defaultName = this.editName.Text;

            return true;
        }

        /// <summary>
        /// Appends the smallest number from 1 upward that gives a name not in ExistingNames,
        /// ignoring case. Example: with defaultName "Doc" and ExistingNames ["doc 1", "DOC 2"], it
        /// tries "Doc 1" (taken), then "Doc 2" (taken), and returns "Doc 3". With an empty list it
        /// returns "Doc 1" without looping. The loop ends because the list is finite and the number
        /// keeps rising.
        /// </summary>
        private string NextDocName()
        {
            int num = 1;
            string NextName = defaultName + " 1";
            if (ExistingNames.Count > 0)
            {
                while (true)
                {
                    Boolean Exist = false;
                    foreach (string name in ExistingNames)
                    {
                        if (name.ToLower().CompareTo(NextName.ToLower()) == 0)
                        {
                            Exist = true;
                            break;
                        }
                    }
                    // Exist stays false only when no entry matched the candidate, which ends the
                    // search.
                    if (!Exist) break;
                    NextName = defaultName + " " + (++num);
                }
            }
            return NextName;
        }

        /// <summary>
        /// Hook that subclasses can use to keep the dialog open; when it returns false the OK click
        /// does nothing.
        /// </summary>
        protected virtual Boolean ValidateControls()
        {
            return true;
        }

        /// <summary>
        /// Re-enables OK and hides the alert first, so an earlier error clears before ValidateName
        /// decides again.
        /// </summary>
        private void editName_TextChanged(object sender, EventArgs e)
        {
            buttonOk.Enabled = true;
            lblAlert.Visible = false;
            ValidateName();
        }

        /// <summary>
        /// The duplicate test runs only for a valid name; the &amp;&amp; short-circuits, and an
        /// invalid name has already disabled OK inside IsNameValid.
        /// </summary>
        private void ValidateName()
        {
            if (dontValidateName) return;
            if (IsNameValid(editName.Text) && NameAlreadyExists(editName.Text))
            {
                buttonOk.Enabled = false;
            }
        }

        /// <summary>
        /// Tests the trimmed name and updates the UI as a side effect. Example: "   " trims to
        /// empty and shows String1, and "a/b" contains a slash and shows InvalidCharacters; in both
        /// cases OK is disabled and false is returned.
        /// </summary>
        protected Boolean IsNameValid(String name)
        {
            name = name.Trim();
            if (name.Length == 0)
            {
                buttonOk.Enabled = false;
                lblAlert.Text = DlgNewDocumentStrings.String1;
                lblAlert.Visible = true;
                return false;
            }
            // These are the characters Windows does not allow in file names.
            char[] illegalChars = new char[] { '\\', '/', ':', '*', '?', '<', '>', '|', '"' };
            if (name.IndexOfAny(illegalChars) != -1)
            {
                buttonOk.Enabled = false;
                lblAlert.Text = DlgNewDocumentStrings.InvalidCharacters;
                lblAlert.Visible = true;
                return false;
            }
            lblAlert.Visible = false;
            // NameAlreadyExists only makes the alert visible, so it relies on this text being the
            // resource default rather than an earlier error message.
            lblAlert.Text = thisResourceManager.GetString("lblAlert.Text");
            return true;

        }

        /// <summary>
        /// Returns true and shows the alert when the trimmed name matches an entry in
        /// ExistingNames, ignoring case. In edit mode the untrimmed name is first compared with
        /// defaultName: with defaultName "Road", typing "ROAD" returns false even if "road" is in
        /// the list.
        /// </summary>
        protected Boolean NameAlreadyExists(String newName)
        {
            if (IsNew == false && newName.ToUpper().CompareTo(defaultName.ToUpper()) == 0) return false;
            // Trimmed only after the edit-mode shortcut, so " Road" does not match defaultName
            // "Road" there but can still match "road" in the list.
            newName = newName.Trim();
            foreach (string name in ExistingNames)
            {
                if (name.ToLower().CompareTo(newName.ToLower()) == 0)
                {
                    lblAlert.Visible = true;
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// For the matching type, sets Changed when the name, description or author differ ignoring
        /// case, or when the date differs by even one tick, then always writes all four editor
        /// values back. So renaming "Road" to "ROAD" is stored but does not set Changed. Other
        /// types throw, and the base version otherwise returns true.
        /// </summary>
        protected virtual Boolean OnOK()
        {

            if (CreatedObj is CPGraphDoc)
            {
                var graphDoc = (CPGraphDoc)CreatedObj;
                // The comparisons call ToUpper on the object's own properties, so the name,
                // description and author must not be null here.
                if (graphDoc.Name.ToUpper().CompareTo(editName.Text.ToUpper()) != 0 ||
                    graphDoc.Description.ToUpper().CompareTo(editDescription.Text.ToUpper()) != 0 ||
                    graphDoc.Author.ToUpper().CompareTo(editAuthor.Text.ToUpper()) != 0 ||
                    graphDoc.Date.Ticks != calendarDate.Value.Ticks)
                    Changed = true;

                graphDoc.Name = editName.Text;
                graphDoc.Description = editDescription.Text;
                graphDoc.Author = editAuthor.Text;
                graphDoc.Date = calendarDate.Value;
            }
            else if (CreatedObj is CPDocumentInfo)
            {
                var docInfo = (CPDocumentInfo)CreatedObj;
                if (docInfo.Name.ToUpper().CompareTo(editName.Text.ToUpper()) != 0 ||
                    docInfo.Description.ToUpper().CompareTo(editDescription.Text.ToUpper()) != 0 ||
                    docInfo.Author.ToUpper().CompareTo(editAuthor.Text.ToUpper()) != 0 ||
                    docInfo.Date.Ticks != calendarDate.Value.Ticks)
                    Changed = true;

                docInfo.Name = editName.Text;
                docInfo.Description = editDescription.Text;
                docInfo.Author = editAuthor.Text;
                docInfo.Date = calendarDate.Value;
            }
            else if (CreatedObj is CPStakeout)
            {
                var stakeout = (CPStakeout)CreatedObj;
                if (stakeout.Name.ToUpper().CompareTo(editName.Text.ToUpper()) != 0 ||
                    stakeout.Description.ToUpper().CompareTo(editDescription.Text.ToUpper()) != 0 ||
                    stakeout.Author.ToUpper().CompareTo(editAuthor.Text.ToUpper()) != 0 ||
                    stakeout.Date.Ticks != calendarDate.Value.Ticks)
                    Changed = true;

                stakeout.Name = editName.Text;
                stakeout.Description = editDescription.Text;
                stakeout.Author = editAuthor.Text;
                stakeout.Date = calendarDate.Value;
            }
            else if (CreatedObj is CPSections)
            {
                var sections = (CPSections)CreatedObj;
                if (sections.Name.ToUpper().CompareTo(editName.Text.ToUpper()) != 0 ||
                    sections.Description.ToUpper().CompareTo(editDescription.Text.ToUpper()) != 0 ||
                    sections.Author.ToUpper().CompareTo(editAuthor.Text.ToUpper()) != 0 ||
                    sections.Date.Ticks != calendarDate.Value.Ticks)
                    Changed = true;

                sections.Name = editName.Text;
                sections.Description = editDescription.Text;
                sections.Author = editAuthor.Text;
                sections.Date = calendarDate.Value;
            }
            else if (CreatedObj is CPVAlignment)
            {
                var vAlignment = (CPVAlignment)CreatedObj;
                if (vAlignment.Name.ToUpper().CompareTo(editName.Text.ToUpper()) != 0 ||
                    vAlignment.Description.ToUpper().CompareTo(editDescription.Text.ToUpper()) != 0 ||
                    vAlignment.Author.ToUpper().CompareTo(editAuthor.Text.ToUpper()) != 0 ||
                    vAlignment.Date.Ticks != calendarDate.Value.Ticks)
                    Changed = true;

                vAlignment.Name = editName.Text;
                vAlignment.Description = editDescription.Text;
                vAlignment.Author = editAuthor.Text;
                vAlignment.Date = calendarDate.Value;
            }
            else if (CreatedObj is CPVolumes)
            {
                var volumes = (CPVolumes)CreatedObj;
                if (volumes.Name.ToUpper().CompareTo(editName.Text.ToUpper()) != 0 ||
                    volumes.Description.ToUpper().CompareTo(editDescription.Text.ToUpper()) != 0 ||
                    volumes.Author.ToUpper().CompareTo(editAuthor.Text.ToUpper()) != 0 ||
                    volumes.Date.Ticks != calendarDate.Value.Ticks)
                    Changed = true;

                volumes.Name = editName.Text;
                volumes.Description = editDescription.Text;
                volumes.Author = editAuthor.Text;
                volumes.Date = calendarDate.Value;
            }
            else if (CreatedObj is CPSurveyTraverse)
            {
                var traverse = (CPSurveyTraverse)CreatedObj;
                if (traverse.Name.ToUpper().CompareTo(editName.Text.ToUpper()) != 0 ||
                    traverse.Description.ToUpper().CompareTo(editDescription.Text.ToUpper()) != 0 ||
                    traverse.Author.ToUpper().CompareTo(editAuthor.Text.ToUpper()) != 0 ||
                    traverse.Date.Ticks != calendarDate.Value.Ticks)
                    Changed = true;

                traverse.Name = editName.Text;
                traverse.Description = editDescription.Text;
                traverse.Author = editAuthor.Text;
                traverse.Date = calendarDate.Value;
            }
            else if (CreatedObj is CPSurveyRadialShots)
            {
                var radialShots = (CPSurveyRadialShots)CreatedObj;
                if (radialShots.Name.ToUpper().CompareTo(editName.Text.ToUpper()) != 0 ||
                    radialShots.Description.ToUpper().CompareTo(editDescription.Text.ToUpper()) != 0 ||
                    radialShots.Author.ToUpper().CompareTo(editAuthor.Text.ToUpper()) != 0 ||
                    radialShots.Date.Ticks != calendarDate.Value.Ticks)
                    Changed = true;

                radialShots.Name = editName.Text;
                radialShots.Description = editDescription.Text;
                radialShots.Author = editAuthor.Text;
                radialShots.Date = calendarDate.Value;
            }
            else if (CreatedObj is CPDTM)
            {
                var dtm = (CPDTM)CreatedObj;
                if (dtm.Name.ToUpper().CompareTo(editName.Text.ToUpper()) != 0 ||
                    dtm.Description.ToUpper().CompareTo(editDescription.Text.ToUpper()) != 0 ||
                    dtm.Author.ToUpper().CompareTo(editAuthor.Text.ToUpper()) != 0 ||
                    dtm.Date.Ticks != calendarDate.Value.Ticks)
                    Changed = true;

                dtm.Name = editName.Text;
                dtm.Description = editDescription.Text;
                dtm.Author = editAuthor.Text;
                dtm.Date = calendarDate.Value;
            }
            else
            {
                throw new Exception(DlgNewDocumentStrings.String3);
            }

            return true;
        }


        /// <summary>
        /// Setting DialogResult closes a modally shown form and reports OK to the caller; if
        /// validation fails the dialog stays open with its values unchanged.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            if (!ValidateControls()) return;
            if (OnOK())
            {
                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Called by the owner to lock the name; typing can then no longer fire
        /// editName_TextChanged.
        /// </summary>
        public void SetNameReadOnly()
        {
            editName.ReadOnly = true;
        }
    }
}
