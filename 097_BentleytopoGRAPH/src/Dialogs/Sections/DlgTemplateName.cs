/*
 * Asks the user for a name and description for a template object that is being created, copied or
 * edited. The constructor stores the object kind, the operation, the current values and the names
 * already in use. On load, the current values fill the edit boxes and the title is built from the
 * operation and the object kind. Apply checks the typed name and, only if it passes, sets
 * TemplateName and Description and closes with OK, so callers should read those two properties
 * after an OK result.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Janus.Windows.GridEX.EditControls;

using SysaNix;

using Bentley.topoGRAPH.Dialogs.DlgBasic;
using TortaTix.Roads.Sections.Template;

namespace Bentley.topoGRAPH.Dialogs.Sections
{
    public partial class DlgTemplateName : DlgParent
    {
         public enum Operation
        {
            Copy, New, Edit
        }


        /// <summary>
        /// Assigned only by Apply once the name has passed its checks; before that they keep their
        /// previous value.
        /// </summary>
        public string TemplateName { get; set; }
        public string Description { get; set; }

        private TemplateObject Type { get; set; }
        private string ObjectName { get; set; }
        private string ObjectDescription { get; set; }
        private Operation Op { get; set; }

        /// <summary>
        /// Must not be null, because Apply enumerates it on every click.
        /// </summary>
        private List<string> ExistingNames { get; set; }

        public DlgTemplateName(TemplateObject type, Operation op, string objectName, string objectDescription, 
            List<string> existingNames)
        {
            InitializeComponent();
            this.Type = type;
            this.ObjectName = objectName;
            this.ObjectDescription = objectDescription;
            this.Op = op;
            this.ExistingNames = existingNames;
        }

        #region Events
        private void DlgTemplateName_Load(object sender, EventArgs e)
        {
            editName.Text = ObjectName;
            editDescription.Text = ObjectDescription;
            switch (Op)
            {
                case Operation.New:
                    // Platform and Template take a different New caption string than the other
                    // object kinds.
                    if (Type == TemplateObject.Platform || Type == TemplateObject.Template)
                        this.Text = DlgTemplatenameStrings.Newa;
                    else
                        this.Text = DlgTemplatenameStrings.New;
                    break;
                case Operation.Copy:
                    this.Text = DlgTemplatenameStrings.Copy;
                    break;
                case Operation.Edit:
                    this.Text = DlgTemplatenameStrings.Edit;
                    break;
            }
            // The object kind is appended after a space; a kind not listed here leaves the title
            // as the operation word alone.
            switch (Type)
            {
                case TemplateObject.Element:
                    this.Text += " " + DlgTemplatenameStrings.Element;
                    break;
                case TemplateObject.Embankment:
                    this.Text += " " + DlgTemplatenameStrings.Embankment;
                    break;
                case TemplateObject.Pavement:
                    this.Text += " " + DlgTemplatenameStrings.Pavement;
                    break;
                case TemplateObject.Platform:
                    this.Text += " " + DlgTemplatenameStrings.Platform;
                    break;
                case TemplateObject.Template:
                    this.Text += " " + DlgTemplatenameStrings.Template;
                    break;
                default:
                    break;
            }
        }

        private void buttonApply_Click(object sender, EventArgs e)
        {
            // Only an empty name is rejected; a name made of spaces passes this check.
            if (editName.Text.Length == 0)
            {
                CPUserMessage.ShowWarning(DlgTemplatenameStrings.String1, "", null, MessageBoxButtons.OK);
                return;
            }
            foreach (string s in ExistingNames)
            {
                // The match ignores case through ToUpper, so "Road" clashes with "ROAD". The entry
                // exactly equal to the original ObjectName is skipped, so an object can keep its
                // own name.
                if (s != ObjectName && s.ToUpper().CompareTo(editName.Text.ToUpper()) == 0)
                {
                    CPUserMessage.ShowWarning(DlgTemplatenameStrings.AlreadyExists, "", null, MessageBoxButtons.OK);
                    return;
                }
            }
            this.TemplateName = editName.Text;
            this.Description = editDescription.Text;
            // Setting OK here is the result the caller sees; the Cancel button ends the dialog
            // with Cancel instead.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }
        #endregion
    }
}
