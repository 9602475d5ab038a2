/*
 * Imports and exports print styles as XML files for the multi-edit property sheet, and also
 * handles the two clear-list checkboxes and disposal. Each menu handler picks a file, starting in
 * the folder from MS_PLTFILES or else the current directory, then calls the public
 * ImportPrintStyles or ExportPrintStyles, which can also be called directly. Import reads styles
 * into a temporary list and adds each one under a unique name, warning the user about any rename.
 * Export writes either the current item or every list item, depending on
 * m_exportSelectedPrintStyle, and is refused while unsaved styles exist.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Bentley.MicroStation.Print;
using PrintOrganizer.Controls;

namespace PrintOrganizer.CadProvider
{
    internal partial class MultiEditPropertySheet : Bentley.MicroStation.WinForms.Adapter
    {
        /// <summary>
        /// Does nothing while print styles are read-only; otherwise imports only when the user
        /// confirms the picker with OK.
        /// </summary>
        private void m_menuItemImportXML_Click(object sender, EventArgs e)
        {
            if (m_printStylesReadOnly)
                return;

            string initialDir;

            Bentley.Print.FileSpec fspecInput = null;

            // If expanding MS_PLTFILES gives null or empty, the process's current directory is
            // used instead.
            initialDir = Bentley.Internal.MicroStation.Environment.ExpandVariable("MS_PLTFILES");
            if (String.IsNullOrEmpty(initialDir))
            {
                initialDir = Environment.CurrentDirectory;
            }

            DialogResult result = FilePicker.PickSingleFileFS(
                "LABEL_DialogTitleImportPrintStyle",
                "FPFILTER_XmlFileWF",
                initialDir, 
                string.Empty,
                LocalizableStrings.FPEXT_XmlFile, 
                out fspecInput);

            if (result == DialogResult.OK)
            {
                ImportPrintStyles(fspecInput);
            }
        }
        /// <summary>
        /// A null spec returns before the wait cursor is shown, so there is nothing to reset.
        /// </summary>
        public void ImportPrintStyles(Bentley.Print.FileSpec inputFspec)
        {
            if (inputFspec == null)
                return;

            App.BeginWaitCursor();

            List<IPrintStyle> tmpSourcePrintStyles = new List<IPrintStyle>(); 

            // Styles are read fully into a temporary list first, so they are only added to the
            // sheet after the whole file has been read.
            Utilities.ReadPrintStylesFromFile(inputFspec, tmpSourcePrintStyles);             // Read XML file and get print styles
            foreach (IPrintStyle printStyle in tmpSourcePrintStyles)
            {
                string newStyleName = this.NewPrintStyleName(printStyle.Name);
                // The comparison ignores case, so a name that comes back differing only in case,
                // such as "plan" for "Plan", adds the style without a warning.
                if (string.Compare(newStyleName, printStyle.Name, true) != 0)
                {
                    Bentley.Print.IUserMessage msg = Utilities.CreateWarnMessage(
                        false,
                        "MESSAGE_PrintStyleNameChanged",
                        printStyle.Name,
                        newStyleName);
                    MessageHandler.GetInstance().DisplayMessage(msg);
                }
                // The style is always added, under the possibly changed name.
                this.NewPrintStyle(printStyle, newStyleName);
            }

            App.EndWaitCursor();           
        }

        /// <summary>
        /// Stops early when there is nothing to export: no current item in selected mode, or an
        /// empty list in all-styles mode.
        /// </summary>
        private void m_menuItemExportXML_Click(object sender, EventArgs e)
        {
            if (m_exportSelectedPrintStyle)
            {
                if (CurrPrintStyleItem == null)
                    return;
            }
            else
            {
                if (m_printStylesList.Items.Count == 0)
                    return;
            }

            // Unsaved styles block the export, and the user is told why with a message box.
            if (NumUnsavedPrintStyles() > 0)
            {
                MessageBox.Show(LocalizableStrings.MESSAGE_PrintSyleExportErrorUnSavedPrintStyles,
                                LocalizableStrings.LABEL_UnSavedPrintStyles,
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            string initialDir;
            string defaultName = string.Empty;

            Bentley.Print.FileSpec fspecOutput = null;

            initialDir = Bentley.Internal.MicroStation.Environment.ExpandVariable("MS_PLTFILES");
            if (String.IsNullOrEmpty(initialDir))
            {
                initialDir = Environment.CurrentDirectory;
            }
            IPrintStyle selectedPrintStyle = this.GetPrintStyle(CurrPrintStyleItem);
            // In selected mode the default name is the style name plus the extension, so a style
            // "Plan" with extension "xml" gives "Plan.xml"; otherwise the localized default base
            // name is used.
            if (m_exportSelectedPrintStyle)
            {
                defaultName = string.Format("{0}.{1}",
                    selectedPrintStyle.Name, LocalizableStrings.FPEXT_XmlFile);
            }
            else
            {
                defaultName = string.Format("{0}.{1}", 
                    LocalizableStrings.LABEL_DefaultPrintStylesFileBaseName, 
                    LocalizableStrings.FPEXT_XmlFile);
            }

            DialogResult result = FilePicker.CreateSingleFileFS(
                "LABEL_DialogTitleExportPrintStyle",
                "FPFILTER_XmlFileWF",
                initialDir, 
                defaultName,
                LocalizableStrings.FPEXT_XmlFile,
                out fspecOutput);

            if (result == DialogResult.OK)
            {
                this.ExportPrintStyles(fspecOutput);
            }
        }
        /// <summary>
        /// Repeats the handler's guards so direct callers get the same checks, but here unsaved
        /// styles make it return silently with no message.
        /// </summary>
        public void ExportPrintStyles(Bentley.Print.FileSpec outputFspec)
        {
            if (outputFspec == null)
                return;

            if (m_exportSelectedPrintStyle)
            {
                if (CurrPrintStyleItem == null)
                    return;
            }
            else
            {
                if (m_printStylesList.Items.Count == 0)
                    return;
            }

            if (NumUnsavedPrintStyles() > 0)
                return;

            List<IPrintStyle> tmpPrintStyles = new List<IPrintStyle>();

            if (m_exportSelectedPrintStyle)
            {
                // A dirty style's CAD settings are saved before it is collected, so the file holds
                // its edited state.
                if (this.IsPrintStyleDirty(CurrPrintStyleItem))
                    this.SaveCadSettings(this.GetPrintStyle(CurrPrintStyleItem));

                tmpPrintStyles.Add(this.GetPrintStyle(CurrPrintStyleItem));
            }
            else
            {
                foreach (ListViewItem item in m_printStylesList.Items)
                {
                    if (this.IsPrintStyleDirty(item))
                        this.SaveCadSettings(this.GetPrintStyle(item));

                    tmpPrintStyles.Add(this.GetPrintStyle(item));
                }
            }

            // All collected styles go into one file, even in all-styles mode.
            Utilities.WritePrintStylesToFile(outputFspec, tmpPrintStyles);
        }
        
        /// <summary>
        /// Checking the box empties the level list and disables it. Unchecking re-enables the list
        /// but does not restore the cleared data. The change is then reported through
        /// GenericPropertyChanged.
        /// </summary>
        private void checkboxClearLevels_CheckedChanged(object sender, EventArgs e)
        {
            m_elvPrintlevels.ClearData();
            m_elvPrintlevels.Enable = !m_checkboxClearLevels.Checked;
            GenericPropertyChanged(sender, e);
        }

        /// <summary>
        /// Works the same way as the levels checkbox, but for the reference list.
        /// </summary>
        private void checkboxClearReferences_CheckedChanged(object sender, EventArgs e)
        {
            m_elvPrintReferences.ClearData();
            m_elvPrintReferences.Enable = !m_checkboxClearReferences.Checked;
            GenericPropertyChanged(sender, e);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit dispose; the base class runs in
            // both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
