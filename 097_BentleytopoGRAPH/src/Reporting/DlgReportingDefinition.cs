/*
 * Lets the user lay out a report's header and footer on a scaled preview of the printed page, then
 * writes the result back to a CPReportingSettings object or to a file. All edits go to
 * LocalReportSettings, a working object built from ReportSettings; ReportSettings itself is only
 * written when Apply is pressed. Positions and sizes are kept in millimetres on each report
 * control (ControlPosition, ControlWidth, ControlHeight). Every repaint in OnPaint turns those
 * values back into pixels for the preview, so the many Refresh calls are what move things on
 * screen. The initializing flag keeps event handlers from acting while the form fills its own
 * controls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Bentley.Internal.MicroStation;
using System.Drawing.Printing;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using TortaTix.Point;
using SysaNix;
using CPControls;
using CPGraphic.Document;
using CPGraphic.Document.Settings;

namespace Bentley.topoGRAPH.Reporting
{
    /// <summary>
    /// Formulário onde é realizada a customização do cabeçalho e rodapé a ser utilizado nos relatórios.
    /// </summary>
    public partial class DlgReportingDefinition : DlgParent
    {

        /// <summary>
        /// Height in millimetres of the page as currently oriented; in landscape it holds the
        /// portrait width. The pixel-to-paper conversions divide by it.
        /// </summary>
        float pageHeight;
        /// <summary>
        /// Width in millimetres of the page as currently oriented, the divisor for horizontal
        /// pixel-to-paper conversions.
        /// </summary>
        float pageWidth;
        /// <summary>
        /// Header band height in millimetres; UpdateHeaderFooter sizes pnlHeader from it on every
        /// repaint.
        /// </summary>
        float headerHeight;
        /// <summary>
        /// Footer band height in millimetres, used the same way as headerHeight for pnlFooter.
        /// </summary>
        float footerHeight;
        /// <summary>
        /// The real point size of the report font. ReportFont holds a smaller, preview-scaled copy,
        /// so this field is what gets saved and what the font dialog starts from.
        /// </summary>
        float originalFontSize;
        /// <summary>
        /// Preview font derived from the report font and scaled to the on-screen page; it is
        /// reassigned to every label on each repaint.
        /// </summary>
        private System.Drawing.Font ReportFont;
        /// <summary>
        /// Portrait page height in millimetres; comboFormat_SelectedIndexChanged replaces it with
        /// the chosen paper's height.
        /// </summary>
        float heightReference = 297;
        /// <summary>
        /// Portrait page width in millimetres, replaced together with heightReference when the
        /// paper format changes.
        /// </summary>
        float widthReference = 210;
        /// <summary>
        /// While true, handlers that would write to the selected report control do nothing. It
        /// starts true so events raised during construction and loading are ignored until SetValues
        /// finishes.
        /// </summary>
        bool initializing = true;

        /// <summary>
        /// The header or footer control whose values are shown in the position and size boxes; null
        /// when nothing is selected.
        /// </summary>
        private Control CurrentControl { get; set; }

        /// <summary>
        /// The caller's settings object. It is read to build the working copy and written only by
        /// btApply_Click.
        /// </summary>
        public CPReportingSettings ReportSettings { get; set; }

        /// <summary>
        /// Working copy that every edit, load and save in this form acts on.
        /// </summary>
        private CPReportingSettings LocalReportSettings { get; set; }

        /// <summary>
        /// Starting folder for the load and save dialogs; each successful load or save moves it to
        /// that file's folder.
        /// </summary>
        public string ReportSettingsFilePath { get; set; }

        /// <summary>
        /// Builds the form and a working copy of the given settings, so that Cancel can leave the
        /// caller's object untouched.
        /// </summary>
        public DlgReportingDefinition(CPReportingSettings settings)
        {
            this.InitializeComponent();
            this.ReportSettings = settings;
            // The working copy is built with the same parent as the original, so the window title
            // and the company name in SetLabelContent resolve the same way.
            this.LocalReportSettings = new CPReportingSettings(ReportSettings.Parent, ReportSettings);
            // Default folder for the first load or save dialog.
            ReportSettingsFilePath = Bentley.General.Switchboard.StandardFileLocations.CommonApplicationDataPath;
        }

        /// <summary>
        /// Fills the alignment and paper-format combos, builds the window title and shows the
        /// margins. SetValues then copies everything else from the working settings into the form.
        /// </summary>
        private void CPGridReporting_Load(object sender, EventArgs e)
        {
            // The Windows Forms designer raises Load too; without this return it would try to
            // reach printer and settings objects that the designer does not provide.
            if (DesignMode)
            {
                return;
            }
            // Start from the portrait reference size until a paper format is picked below.
            pageHeight = heightReference;
            pageWidth = widthReference;

            // Hooks the panel events before any controls are added, so position updates from the
            // panels already reach this form.
            this.SetEvents();
			
            // verifica os itens de alinhamento a serem mostrados
            this.comboAlignment.Items.Add(new Janus.Windows.EditControls.UIComboBoxItem("Left", ControlReportAlignment.Left));
            // Each item's value is the alignment enum, which comboAlignment_SelectedValueChanged
            // converts back.
            this.comboAlignment.Items.Add(new Janus.Windows.EditControls.UIComboBoxItem("Center", ControlReportAlignment.Center));
            this.comboAlignment.Items.Add(new Janus.Windows.EditControls.UIComboBoxItem("Right", ControlReportAlignment.Right));

            // carrega os itens do combo de formatos de página
            PrinterSettings settings = new PrinterSettings();
            // The title names the owning project or graph document; any other parent gets a
            // generic title.
            if (LocalReportSettings.Parent is CPProjectDoc)
            {
                this.Text = CPTG3DStrings.Project + " '" + ((CPProjectDoc)this.LocalReportSettings.Parent).Name + "'  - " + CPReportBaseStrings.ReportSettings;
            }
            else if (LocalReportSettings.Parent is CPGraphDoc)
            {
                this.Text = CPTG3DStrings.String95 + " '" + ((CPGraphDoc)this.LocalReportSettings.Parent).Name + "' - " + CPReportBaseStrings.ReportSettings;
            }
            else
            {
                this.Text = CPTG3DStrings.String96 + " - " + CPReportBaseStrings.ReportSettings;
            }
            // A new PrinterSettings describes the default printer, so the title and the paper list
            // come from that printer.
            string printerName = settings.PrinterName;
            this.Text = Text + " - " + printerName;
            // Index of the paper whose name matches the saved format. It stays 0 when no name
            // matches, so the first paper of the printer is chosen.
            int i = 0;
            for (int index = 0; index < settings.PaperSizes.Count; index++)
            {
                PaperSize format = settings.PaperSizes[index];
                // Each item keeps the paper size in hundredths of an inch, as PaperSize reports
                // it; comboFormat_SelectedIndexChanged turns that into millimetres.
                this.comboFormat.Items.Add(new Janus.Windows.EditControls.UIComboBoxItem(format.PaperName, new Size(format.Width, format.Height)));
                // On duplicate names, the last match wins.
                if (format.PaperName == LocalReportSettings.Format)
                {
                    i = index;
                }
            }
            // Selecting an index raises comboFormat_SelectedIndexChanged, which sets the reference
            // page size and fits the preview page to its panel.
            this.comboFormat.SelectedIndex = i;

            // mostra as margens de página
            this.editMarginBottom.Value = LocalReportSettings.BottomMargin;
            this.editMarginLeft.Value = LocalReportSettings.LeftMargin;
            this.editMarginRight.Value = LocalReportSettings.RightMargin;
            this.editMarginTop.Value = LocalReportSettings.TopMargin;
            this.radioLandscape.Checked = LocalReportSettings.IsLandscape;

            // SetValues shows the margins and orientation again, and also the header and footer
            // content.
            this.SetValues();
        }

        /// <summary>
        /// Connects both drag panels to the same handlers, so header and footer controls are edited
        /// through one set of boxes. The panels raise these events themselves.
        /// </summary>
        private void SetEvents()
        {
            // atualiza os valores na abertura do painel
            this.pnlHeader.ShowControlsPosition += ShowControlsPosition;
            this.pnlFooter.ShowControlsPosition += ShowControlsPosition;
            // atualiza os valores no fechamento do painel
            this.pnlHeader.UpdateControlPosition += UpdateControlPosition;
            this.pnlFooter.UpdateControlPosition += UpdateControlPosition;
            // atualiza a posição do controle no fechamento do painel
            this.pnlHeader.UpdateControlLocation += UpdateControlLocation;
            this.pnlFooter.UpdateControlLocation += UpdateControlLocation;
            // atualiza o tamanho do controle no fechamento do painel
            this.pnlHeader.UpdateControlSize += UpdateControlSize;
            this.pnlFooter.UpdateControlSize += UpdateControlSize;
            // obtém a fonte a ser utilizada nos paineis
            this.pnlHeader.GetDisplayFont += GetDisplayFont;
            this.pnlFooter.GetDisplayFont += GetDisplayFont;
        }
        
        /// <summary>
        /// Copies the working settings into every box and rebuilds both panels. It runs on load,
        /// after Restore and after loading a file, so it has to replace earlier content rather than
        /// add to it.
        /// </summary>
        private void SetValues()
        {
            // Set first so the CheckedChanged and SelectedIndexChanged events raised below leave
            // the selected control alone.
            this.initializing = true;
            // The old selection may belong to controls that AddControlsToPanel is about to remove.
            this.CurrentControl = null;
            this.headerHeight = this.LocalReportSettings.HeaderHeight;
            this.footerHeight = this.LocalReportSettings.FooterHeight;
            this.editHeaderHeight.Value = this.headerHeight;
            this.editFooterHeight.Value = this.footerHeight;
            this.radioPortrait.Checked = !this.LocalReportSettings.IsLandscape;
            this.radioLandscape.Checked = this.LocalReportSettings.IsLandscape;
            this.editMarginTop.Value = this.LocalReportSettings.TopMargin;
            this.editMarginLeft.Value = this.LocalReportSettings.LeftMargin;
            this.editMarginRight.Value = this.LocalReportSettings.RightMargin;
            this.editMarginBottom.Value = this.LocalReportSettings.BottomMargin;
            // The combo items are matched by their text; a saved format the current printer does
            // not have falls back to the first paper.
            List<string> lst = new List<string>();
            foreach (Janus.Windows.EditControls.UIComboBoxItem item in this.comboFormat.Items)
            {
                lst.Add(item.Text);
            }
            this.comboFormat.SelectedIndex = lst.Contains(this.LocalReportSettings.Format)
                                                 ? lst.IndexOf(this.LocalReportSettings.Format)
                                                 : 0;
            // The margin bars must be placed before UpdateHeaderFooter, which sizes the header and
            // footer panels from the bars' positions.
            this.UpdateMargins();
            this.UpdateHeaderFooter();
            // The font size is stored before GetDisplayFont, which reads originalFontSize to scale
            // the preview.
            this.originalFontSize = this.LocalReportSettings.ReportFont.Size;
            this.ReportFont = this.GetDisplayFont();
            this.pnlFooter.SetFont(this.ReportFont);
            this.pnlHeader.SetFont(this.ReportFont);
            // Header and footer controls are added only after the panels have their final size and
            // font, because their pixel positions are worked out from those.
            this.AddControlsToPanel(this.LocalReportSettings.HeaderControls, this.pnlHeader);
            this.AddControlsToPanel(this.LocalReportSettings.FooterControls, this.pnlFooter);
            this.SetFontLabels(this.LocalReportSettings.ReportFont);
            this.SetLabelContent();
            // Cleared last, once all boxes hold values from the settings.
            this.initializing = false;
        }

        /// <summary>
        /// Replaces the report controls in a panel with the given list and places each one from its
        /// millimetre values. Other child controls of the panel are left in place.
        /// </summary>
        private void AddControlsToPanel(List<ICPControlReport> controls, CPDragPanel panel)
        {
            // Runs backwards so that removing a control does not shift the index of the ones still
            // to be checked.
            for (int i = panel.Controls.Count-1; i >= 0; i--)
            {
                if(panel.Controls[i] is ICPControlReport)
                {
                    panel.Controls.Remove(panel.Controls[i]);
                }
            }
            foreach (ICPControlReport control in controls)
            {
                panel.Controls.Add((Control)control);

                // Turns the control's stored millimetre position into a pixel location inside the
                // panel it was just added to.
                this.UpdateControlLocation((Control) control);
            }
        }
        
        /// <summary>
        /// Gives the twelve list entries built by the designer their captions and the TextContent
        /// that a drag carries. The index of each entry fixes its meaning, so entries must not be
        /// reordered without changing this code.
        /// </summary>
        private void SetLabelContent()
        {
            this.listView.Items[0].Text = DlgReportingDefinitionStrings.VariableCompanyName;
            // The company name entry carries the parent settings' company name as its text, with
            // false and an empty string as the last two arguments.
            this.listView.Items[0].Tag = new TextContent(ControlReportContent.CompanyName, ControlReportType.Text, this.LocalReportSettings.ParentSettings.CompanyName, false, "");
            this.listView.Items[1].Text = DlgReportingDefinitionStrings.VariableReportName;
            // Entries 1 to 8 pass true and a caption string as their last two arguments; entries 0
            // and 9 pass false and an empty string.
            this.listView.Items[1].Tag = new TextContent(ControlReportContent.ReportName, ControlReportType.Text, DlgReportingDefinitionStrings.VariableReportName, true, DlgReportingDefinitionStrings.ReportString);
            this.listView.Items[2].Text = DlgReportingDefinitionStrings.VariableDateHour;
            this.listView.Items[2].Tag = new TextContent(ControlReportContent.DateHour, ControlReportType.Text, DlgReportingDefinitionStrings.VariableDateHour, true, DlgReportingDefinitionStrings.DateString);
            this.listView.Items[3].Text = DlgReportingDefinitionStrings.VariableProjectName;
            this.listView.Items[3].Tag = new TextContent(ControlReportContent.ProjectName, ControlReportType.Text, DlgReportingDefinitionStrings.VariableProjectName, true, DlgReportingDefinitionStrings.ProjectString);
            this.listView.Items[4].Text = DlgReportingDefinitionStrings.VariablePageNumber;
            this.listView.Items[4].Tag = new TextContent(ControlReportContent.PageNumber, ControlReportType.Text, DlgReportingDefinitionStrings.VariablePageNumber, true, DlgReportingDefinitionStrings.PageString);
            this.listView.Items[5].Text = DlgReportingDefinitionStrings.VariableJobSite;
            this.listView.Items[5].Tag = new TextContent(ControlReportContent.Site, ControlReportType.Text, DlgReportingDefinitionStrings.VariableJobSite, true, DlgReportingDefinitionStrings.JobString);
            this.listView.Items[6].Text = DlgReportingDefinitionStrings.VariableHour;
            this.listView.Items[6].Tag = new TextContent(ControlReportContent.Hour, ControlReportType.Text, DlgReportingDefinitionStrings.VariableHour, true, DlgReportingDefinitionStrings.HourString);
            this.listView.Items[7].Text = DlgReportingDefinitionStrings.VariableDate;
            this.listView.Items[7].Tag = new TextContent(ControlReportContent.Date, ControlReportType.Text, DlgReportingDefinitionStrings.VariableDate, true, DlgReportingDefinitionStrings.DateString);
            this.listView.Items[8].Text = DlgReportingDefinitionStrings.VariablePageNumberOf;
            this.listView.Items[8].Tag = new TextContent(ControlReportContent.PageNumberOf, ControlReportType.Text, DlgReportingDefinitionStrings.VariablePageNumberOf, true, DlgReportingDefinitionStrings.PageString);
            this.listView.Items[9].Text = DlgReportingDefinitionStrings.VariableUserText;
            this.listView.Items[9].Tag = new TextContent(ControlReportContent.UserText, ControlReportType.Text, DlgReportingDefinitionStrings.VariableUserText, false, "");
            this.listView.Items[10].Text = DlgReportingDefinitionStrings.Line;
            // The last two entries use the shorter constructor, which takes a control type and a
            // caption: one for a line and one for a picture.
            this.listView.Items[10].Tag = new TextContent(ControlReportType.Line, DlgReportingDefinitionStrings.Line);
            this.listView.Items[11].Text = DlgReportingDefinitionStrings.Image;
            this.listView.Items[11].Tag = new TextContent(ControlReportType.Picture, DlgReportingDefinitionStrings.Image);
        }

        public Font GetDisplayFont()
        {
            // The chosen point size is scaled to the on-screen page so the preview text keeps its
            // proportion to the paper. The size is treated as pixels at 96 per inch and converted
            // to millimetres with 25.4/96, then to preview pixels. For example, 10 pt gives about
            // 2.65 mm, which is about 5 px on a 600 px high A4 page. A very small page is kept
            // at one pixel, since a Font cannot be created with size zero.
            return new Font(this.LocalReportSettings.ReportFont.FontFamily, Math.Max(1, this.PaperToPixelHeight(originalFontSize * 25.4 / 96.0)), this.LocalReportSettings.ReportFont.Style);
        }

        /// <summary>
        /// Clicking the form, the page, either panel or the list calls CleanEdition(false) on both
        /// panels, so editing ends in both whichever surface was clicked.
        /// </summary>
        private void DlgReportingDefinition_Click(object sender, EventArgs e)
        {
            this.pnlHeader.CleanEdition(false);
            this.pnlFooter.CleanEdition(false);
        }

        private void page_Click(object sender, EventArgs e)
        {
            this.pnlHeader.CleanEdition(false);
            this.pnlFooter.CleanEdition(false);
        }

        private void pnlHeader_Click(object sender, EventArgs e)
        {
            this.pnlHeader.CleanEdition(false);
            this.pnlFooter.CleanEdition(false);
        }

        private void pnlFooter_Click(object sender, EventArgs e)
        {
            this.pnlHeader.CleanEdition(false);
            this.pnlFooter.CleanEdition(false);
        }

        private void listView_Click(object sender, EventArgs e)
        {
            this.pnlHeader.CleanEdition(false);
            this.pnlFooter.CleanEdition(false);
        }

        /// <summary>
        /// Drops all unapplied changes by building a new working copy from the caller's settings
        /// and showing it again.
        /// </summary>
        private void btRestore_Click(object sender, EventArgs e)
        {
            this.LocalReportSettings = new CPReportingSettings(this.ReportSettings.Parent, ReportSettings);
            this.SetValues();
        }

        /// <summary>
        /// Moves the screen state into the working copy, then copies each field to the caller's
        /// settings object and closes with OK.
        /// </summary>
        private void btApply_Click(object sender, EventArgs e)
        {
            this.RetrieveFormSettings();
            // Fields are copied one by one, so any setting not listed here is never written back
            // from the working copy.
            ReportSettings.FooterControls = LocalReportSettings.FooterControls;
            ReportSettings.FooterHeight = LocalReportSettings.FooterHeight;
            ReportSettings.Format = LocalReportSettings.Format;
            ReportSettings.HeaderControls = LocalReportSettings.HeaderControls;
            ReportSettings.HeaderHeight = LocalReportSettings.HeaderHeight;
            ReportSettings.IsLandscape = LocalReportSettings.IsLandscape;
            ReportSettings.Margins = LocalReportSettings.Margins;
            ReportSettings.PageHeight = LocalReportSettings.PageHeight;
            ReportSettings.PageWidth = LocalReportSettings.PageWidth;
            ReportSettings.ReportFont = LocalReportSettings.ReportFont;
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Opens the font dialog at the real point size rather than the preview size, so the user
        /// sees the size that will be printed.
        /// </summary>
        private void btFont_Click(object sender, EventArgs e)
        {
            FontDialog dialog = new FontDialog();
            dialog.Font = new Font(this.ReportFont.Name, this.originalFontSize, this.ReportFont.Style);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // Keeps the real size; GetDisplayFont scales it down again for the preview.
                originalFontSize = dialog.Font.Size;

                this.LocalReportSettings.ReportFont = dialog.Font;
                this.ReportFont = this.GetDisplayFont();
                this.SetFontLabels(dialog.Font);
                // The repaint runs OnPaint, which gives every label the new preview font and moves
                // it again.
                this.Refresh();
            }
        }

        /// <summary>
        /// Brings the working settings in line with the screen: the panels' controls, the font, the
        /// header and footer heights, the margins, orientation and format.
        /// </summary>
        private void RetrieveFormSettings()
        {
            this.LocalReportSettings.HeaderControls = this.pnlHeader.GetControls();
            this.LocalReportSettings.FooterControls = this.pnlFooter.GetControls();
            // The saved font is rebuilt from the family, the real size and the style chosen in
            // the font dialog.
            this.LocalReportSettings.ReportFont = new Font(this.ReportFont.FontFamily, originalFontSize, this.ReportFont.Style);
            this.LocalReportSettings.HeaderHeight = ConvertEditControl(this.editHeaderHeight);
            this.LocalReportSettings.FooterHeight = ConvertEditControl(this.editFooterHeight);
            // Turns each control's current pixel geometry back into millimetres.
            // UpdateControlPosition also selects each control in turn, so the last one in the
            // footer list ends up as CurrentControl.
            this.UpdatePanelControlPosition(this.LocalReportSettings.HeaderControls);
            this.UpdatePanelControlPosition(this.LocalReportSettings.FooterControls);
            this.LocalReportSettings.LeftMargin = ConvertEditControl(this.editMarginLeft);
            this.LocalReportSettings.TopMargin = ConvertEditControl(this.editMarginTop);
            this.LocalReportSettings.RightMargin = ConvertEditControl(this.editMarginRight);
            this.LocalReportSettings.BottomMargin = ConvertEditControl(this.editMarginBottom);
            this.LocalReportSettings.IsLandscape = this.radioLandscape.Checked;
            // The format is saved by its displayed paper name, which is the key that Load and
            // SetValues search for.
            this.LocalReportSettings.Format = this.comboFormat.Text;
        }

        /// <summary>
        /// Lets the user pick a settings file through the host's document dialog, reads it into the
        /// working copy and shows it. Nothing reaches the caller's settings until Apply.
        /// </summary>
        private void btLoad_Click(object sender, EventArgs e)
        {
            MSDocumentOpenDialogParams localDialogParams= new MSDocumentOpenDialogParams();
            localDialogParams.SetDefaultDir(ReportSettingsFilePath);
            localDialogParams.SetFilterInfoString(DlgReportingDefinitionStrings.ReportSettingsFileFormat);
            // The dialog returns null when the user cancels, and then nothing happens.
            MSDocument localMSDocument = MSDocumentManager.GetInstance().OpenDocumentDialog(localDialogParams, FileListAttr.DESIGN_FILES, MSDocumentOpenMode.ReadOnly);
            try
            {
                if (localMSDocument != null)
                {
                    if (localMSDocument.IsReadOnly())
                    {
                        localMSDocument.FetchByOptions(MSDocumentFetchOptions.Default);
                    }
                    MSDocumentMoniker localMoniker = localMSDocument.GetMoniker();
                    if (localMoniker != null)
                    {
                        // The moniker's file name is preferred; the document's own file name is
                        // used when the moniker gives none.
                        string localPath = localMoniker.GetFileName() ?? localMSDocument.GetFileName();
                        ReportSettingsFilePath = Path.GetDirectoryName(localPath);

                        // Gets the file on the file system and then opens it on the file system
                        using (BinaryReader localReader = new BinaryReader(new FileStream(localPath, FileMode.Open)))
                        {
                            LocalReportSettings.SerializeIn(localReader);
                        }

                        // Shows the new values only after the file is fully read; a read error
                        // skips this, so the form keeps its old content.
                        this.SetValues();
                        localMoniker.Dispose();
                    }
                }
            }
            catch (IOException)
            {
            }
            finally
            {
                // The document is released whether or not the read worked.
                if (localMSDocument != null)
                {
                    localMSDocument.Dispose();
                }
            }
        }

        /// <summary>
        /// Writes the current screen state to a file the user names. The working copy is updated
        /// first, but the caller's settings are not changed.
        /// </summary>
        private void btSave_Click(object sender, EventArgs e)
        {
            MSDocumentOpenDialogParams localDialogParams = new MSDocumentOpenDialogParams();
            localDialogParams.SetDefaultDir(this.ReportSettingsFilePath);
            localDialogParams.SetFilterInfoString(DlgReportingDefinitionStrings.ReportSettingsFileFormat);
            MSDocument localMSDocument = MSDocumentManager.GetInstance().CreateNewDocumentDialog(localDialogParams, MSDocumentCreateOptions.Default);
            try
            {
                if (localMSDocument != null)
                {
                    if (localMSDocument.IsReadOnly())
                    {
                        localMSDocument.FetchByOptions(MSDocumentFetchOptions.Default);
                    }
                    MSDocumentMoniker localMoniker = localMSDocument.GetMoniker();
                    if (localMoniker != null)
                    {
                        string localPath = localMoniker.GetFileName() ?? localMSDocument.GetFileName();
                        this.ReportSettingsFilePath = Path.GetDirectoryName(localPath);

                        // Retrieve comes before serializing, so the file holds what is on screen
                        // and not the state from the last load or restore.
                        this.RetrieveFormSettings();

                        // para não dar nenhum erro de arquivo aberto ou de não encontrado, 
                        // vou abrir esse arquivo diretamente pela pasta de arquivos do 
                        // sistema e não pelo arquivo desse mesmo documento que está aberto na tela
                        using (BinaryWriter writer = new BinaryWriter(new FileStream(localPath, FileMode.Create)))
                        {
                            LocalReportSettings.SerializeOut(writer);
                        }
                        localMoniker.Dispose();
                    }
                }
            }
            catch (IOException)
            {
            }
            finally
            {
                if (localMSDocument != null)
                {
                    localMSDocument.Dispose();
                }
            }
        }

        /// <summary>
        /// Shows the font's name and its size. Callers pass the real font, not the preview font.
        /// </summary>
        private void SetFontLabels(Font font)
        {
            this.labelFontName.Text = font.Name;
            this.labelFontSize.Text = CPReportBaseStrings.Size + font.Size.ToString();
        }

        /// <summary>
        /// Turns the prompt text on or off for the selected label and rebuilds its text and
        /// position.
        /// </summary>
        private void radioShowPrompt_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.initializing && this.CurrentControl != null)
            {
                // The checkbox is only made visible for labels, in ShowControlsPosition, so
                // CurrentControl is a CPLabelReport here.
                CPLabelReport control = this.CurrentControl as CPLabelReport;
                control.ShowPrompt = this.radioShowPrompt.Checked;
                // UpdateControlLocation sets the text to prompt plus text or text alone, and moves
                // the label for its new width.
                this.UpdateControlLocation(control);
                this.Refresh();
            }
        }

        /// <summary>
        /// Switches the page to the chosen paper. Its size is stored in hundredths of an inch, and
        /// times 0.254 gives millimetres; for example 827 × 1169 becomes about 210 × 297 mm.
        /// </summary>
        private void comboFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            Size size = (Size)this.comboFormat.SelectedValue;
            // Both the reference size and the current size are set; PageOrientationChanged then
            // swaps them for landscape.
            heightReference = this.pageHeight = size.Height * 0.254f;
            widthReference = this.pageWidth = size.Width * 0.254f;
            this.editPageWidth.Value = this.pageWidth;
            this.editPageHeight.Value = this.pageHeight;
            this.PageOrientationChanged();
        }
        
        /// <summary>
        /// Docking a line on the left pins its millimetre X to zero and locks the left box;
        /// undocking only unlocks the box and keeps the zero.
        /// </summary>
        private void checkDockLeft_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.initializing && this.CurrentControl != null)
            {
                // Only lines show the dock checkboxes, so the cast matches CurrentControl.
                CPLineReport control = this.CurrentControl as CPLineReport;
                control.DockLeft = checkDockLeft.Checked;
                if (checkDockLeft.Checked)
                {
                    control.ControlPosition.X = 0;
                    this.editLeft.Value = 0;
                    this.editLeft.Enabled = false;
                }
                else
                {
                    editLeft.Enabled = true;
                }
                this.Refresh();
            }
        }

        /// <summary>
        /// Docking a line on the right shows zero in the right box and locks it. OnPaint then keeps
        /// the line stretched to the full header width.
        /// </summary>
        private void checkDockRight_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.initializing && this.CurrentControl != null)
            {
                CPLineReport control = this.CurrentControl as CPLineReport;
                control.DockRight = checkDockRight.Checked;
                // Sets the line's width to the header panel's width in millimetres.
                control.ControlWidth = (float)this.PixelToPaperWidth(pnlHeader.Width);
                if (checkDockRight.Checked)
                {
                    control.ControlWidth = this.PaperToPixelWidth(pnlHeader.Width);
                    this.editRight.Value = 0;
                    this.editRight.Enabled = false;
                }
                else
                {
                    editRight.Enabled = true;
                }
                this.Refresh();
            }
        }

        /// <summary>
        /// Changes a label's alignment and recalculates its stored X, so the label stays where it
        /// is on screen. For right-aligned labels, X is the gap from the panel's right edge; for
        /// left-aligned labels it is the gap from the left edge.
        /// </summary>
        private void comboAlignment_SelectedValueChanged(object sender, EventArgs e)
        {
            if (initializing || CurrentControl == null)
            {
                return;
            }
            // The selected value is the enum put in during Load; Convert.ToInt32 turns the boxed
            // value back into the enum.
            ControlReportAlignment alignment = (ControlReportAlignment)(Convert.ToInt32(this.comboAlignment.SelectedValue));

            CPLabelReport control = this.CurrentControl as CPLabelReport;
            if (alignment == ControlReportAlignment.Left)
            {
                // From Right, X turns back into the distance of the label's left edge from the
                // panel's left side.
                if (control.Alignment == ControlReportAlignment.Right)
                {
                    control.ControlPosition.X = this.PixelToPaperWidth(control.Left);
                }
                control.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                control.Alignment = ControlReportAlignment.Left;
            }
            else if (alignment == ControlReportAlignment.Center)
            {
                // Centered labels keep their X. GetLabelLocation centres them from the panel width
                // alone.
                control.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                control.Alignment = ControlReportAlignment.Center;
            }
            else if (alignment == ControlReportAlignment.Right)
            {
                if (control.Alignment == ControlReportAlignment.Left || control.Alignment == ControlReportAlignment.Center)
                {
                    // From Left or Center, X becomes the gap to the right edge. For example, on a
                    // 400 px panel a label whose right edge is at 380 px gets the millimetre value
                    // of 20 px.
                    control.ControlPosition.X = this.PixelToPaperWidth(this.pnlHeader.Width - control.Right);
                }
                // Right anchoring keeps that gap when the panel changes width.
                control.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                control.Alignment = ControlReportAlignment.Right;
            }
            this.Refresh();
        }

        /// <summary>
        /// Starts a drag whose data is the TextContent that SetLabelContent stored in the item's
        /// Tag. The list allows one selection only, so item 0 of the selection is the dragged
        /// entry.
        /// </summary>
        private void listView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            TextContent content = (TextContent)(sender as ListView).SelectedItems[0].Tag;
            (sender as ListView).DoDragDrop(content, DragDropEffects.Move);
        }

        /// <summary>
        /// Selects a control and shows the boxes that apply to its type. The position boxes are
        /// filled from its current pixel geometry. A null control hides every group and checkbox
        /// for a selected control.
        /// </summary>
        private void ShowControlsPosition(Control control)
        {
            this.CurrentControl = control;
            if(control == null)
            {
                this.groupPosition.Visible = false;
                this.groupSize.Visible = false;
                this.groupAlignment.Visible = false;
                this.radioShowPrompt.Visible = false;
                this.checkDockLeft.Visible = false;
                this.checkDockRight.Visible = false;
                return;
            }
            // The boxes are filled before being shown, so they never show values of the previous
            // selection.
            this.SetControlsValues(this.CurrentControl);

            this.groupPosition.Visible = true;
            if (control is CPLabelReport)
            {
                CPLabelReport label = (CPLabelReport)control;
                this.groupAlignment.Visible = true;
                this.groupSize.Visible = false;
                // Labels size themselves from their text, so width and height cannot be edited.
                this.editWidth.Enabled = false;
                this.editHeight.Enabled = false;
                this.checkDockLeft.Visible = false;
                this.checkDockRight.Visible = false;
                if (label.AcceptPrompt)
                {
                    this.radioShowPrompt.Visible = true;
                    this.radioShowPrompt.Checked = label.ShowPrompt;
                }
                else
                {
                    this.radioShowPrompt.Visible = false;
                }
                // Setting the combo here would otherwise run the alignment handler and change the
                // label's X.
                this.initializing = true;
                this.comboAlignment.SelectedValue = label.Alignment;
                this.initializing = false;
                // Only the box for the edge the label is aligned to is enabled: left for Left,
                // right for Right, top alone for Center.
                if (label.Alignment == ControlReportAlignment.Left)
                {
                    this.editLeft.Enabled = true;
                    this.editRight.Enabled = false;
                    this.editBottom.Enabled = false;
                    this.editTop.Enabled = true;
                }
                else if (label.Alignment == ControlReportAlignment.Right)
                {
                    this.editLeft.Enabled = false;
                    this.editRight.Enabled = true;
                    this.editBottom.Enabled = false;
                    this.editTop.Enabled = true;
                }
                else
                {
                    this.editTop.Enabled = true;
                    this.editLeft.Enabled = false;
                    this.editRight.Enabled = false;
                    this.editBottom.Enabled = false;
                    this.editTop.Enabled = true;
                }
            }
            else if (control is CPPictureReport)
            {
                this.groupAlignment.Visible = false;
                this.groupSize.Visible = true;
                this.editWidth.Enabled = true;
                this.editHeight.Enabled = true;
                this.checkDockLeft.Visible = false;
                this.checkDockRight.Visible = false;
                this.editWidth.Enabled = true;
                this.editHeight.Enabled = true;
                this.editLeft.Enabled = true;
                // Pictures are placed by their left and top edges plus an explicit size, so the
                // right and bottom boxes stay locked.
                this.editRight.Enabled = false;
                this.editBottom.Enabled = false;
                this.editTop.Enabled = true;
                this.radioShowPrompt.Visible = false;
            }
            else if (control is CPLineReport)
            {
                this.groupAlignment.Visible = false;
                this.groupSize.Visible = false;
                this.editWidth.Enabled = false;
                this.editHeight.Enabled = false;
                this.checkDockLeft.Visible = true;
                this.checkDockRight.Visible = true;
                // Stops the dock handlers from moving the line while its current dock state is
                // loaded into the checkboxes.
                this.initializing = true;
                this.checkDockLeft.Checked = ((CPLineReport)control).DockLeft;
                this.checkDockRight.Checked = ((CPLineReport)control).DockRight;
                this.initializing = false;
                // Lines are placed by left, right and top; their width comes from the left and
                // right gaps in SetControlLocation.
                this.editLeft.Enabled = true;
                this.editRight.Enabled = true;
                this.editTop.Enabled = true;
                this.editBottom.Enabled = false;
                this.radioShowPrompt.Visible = false;
            }
        }

        /// <summary>
        /// Fills the position and size boxes in millimetres from the control's pixel bounds. Bottom
        /// is the control's lower edge measured from the panel top. Right is the gap from the
        /// control's right edge to the panel's right edge.
        /// </summary>
        private void SetControlsValues(Control control)
        {
            this.editTop.Value = this.PixelToPaperHeight(control.Top);
            // This is an edge position, not a distance from the panel's bottom.
            this.editBottom.Value = this.PixelToPaperHeight(control.Bottom);
            if (control is CPLineReport)
            {
                CPLineReport line = (CPLineReport)control;
                if(line.DockLeft)
                {
                    // A left-docked line shows zero, whatever its pixel position.
                    editLeft.Value = 0;
                }
                else
                {
                    editLeft.Value = this.PixelToPaperWidth(control.Left);
                }
                if (line.DockRight)
                {
                    editRight.Value = 0;
                    editWidth.Value = this.pnlHeader.Width;
                }
                else
                {
                    editRight.Value = this.PixelToPaperWidth(this.pnlHeader.Width - control.Right);
                    editWidth.Value = this.PixelToPaperWidth(control.Width);
                }
            }
            else
            {
                editLeft.Value = this.PixelToPaperWidth(control.Left);
                // The right gap is measured against pnlHeader's width for footer controls too;
                // UpdateHeaderFooter gives both panels the same width.
                editRight.Value = this.PixelToPaperWidth(this.pnlHeader.Width - control.Right);
                editWidth.Value = this.PixelToPaperWidth(control.Width);
            }
            editHeight.Value = this.PixelToPaperHeight(control.Height);
        }

        /// <summary>
        /// Stores a control's on-screen geometry back into its millimetre fields. It runs when a
        /// panel raises UpdateControlPosition, and for every control in RetrieveFormSettings.
        /// </summary>
        private void UpdateControlPosition(Control control)
        {
            this.CurrentControl = control;
            if (control != null)
            {
                // Also selects the control and refreshes the boxes, so the boxes follow each moved
                // or dropped control.
                this.ShowControlsPosition(control);
                if (control is CPLabelReport)
                {
                    CPLabelReport label = (CPLabelReport)control;
                    // GetLabelPosition measures right-aligned labels from the right edge, so X
                    // keeps its meaning for each alignment.
                    label.ControlPosition = this.GetLabelPosition(label);
                    label.ControlWidth = (float)this.PixelToPaperWidth(label.Width);
                    label.ControlHeight = (float)this.PixelToPaperHeight(label.Height);
                }
                else if (control is CPPictureReport)
                {
                    CPPictureReport picture = (CPPictureReport)control;
                    picture.ControlPosition = this.PixelToPaper(picture.Location);
                    picture.ControlWidth = (float)this.PixelToPaperWidth(picture.Width);
                    picture.ControlHeight = (float)this.PixelToPaperHeight(picture.Height);
                }
                else if (control is CPLineReport)
                {
                    CPLineReport line = (CPLineReport)control;
                    if (line.DockLeft)
                    {
                        // Dock flags are applied to the pixel bounds before conversion, so a
                        // docked line is always saved flush with the panel edges.
                        line.Left = 0;
                    }
                    if (line.DockRight)
                    {
                        line.Width = this.pnlHeader.Width;
                    }
                    line.ControlPosition = this.PixelToPaper(line.Location);
                    line.ControlWidth = (float)this.PixelToPaperWidth(line.Width);
                    line.ControlHeight = (float)this.PixelToPaperHeight(line.Height);
                }
            }
        }

        /// <summary>
        /// Resizes the selected picture from its stored millimetre size; other control types are
        /// ignored.
        /// </summary>
        private void UpdateControlSize()
        {
            if (this.CurrentControl != null && this.CurrentControl is CPPictureReport)
            {
                CPPictureReport picture = (CPPictureReport)this.CurrentControl;
                picture.Size = new Size(this.PaperToPixelWidth(picture.ControlWidth), this.PaperToPixelHeight(picture.ControlHeight));
            }
        }

        /// <summary>
        /// Both radio buttons raise CheckedChanged when either is clicked, so the page is fitted
        /// again once for each.
        /// </summary>
        private void radioPortrait_CheckedChanged(object sender, EventArgs e)
        {
            this.PageOrientationChanged();
        }

        private void radioLandscape_CheckedChanged(object sender, EventArgs e)
        {
            this.PageOrientationChanged();
        }

        /// <summary>
        /// Sets the page size for the chosen orientation and fits the preview page inside
        /// panelPageSupport with the paper's aspect ratio. It first tries to fill the panel's
        /// height (portrait) or width (landscape). When that overflows, it fills the other side
        /// instead. The page is then centred.
        /// </summary>
        private void PageOrientationChanged()
        {
            int newwidth = 0;
            int newheight = 0;
            if (this.radioPortrait.Checked)
            {
                this.pageWidth = widthReference;
                this.pageHeight = heightReference;
                // Example: panel 400 × 600 and A4 portrait give 210 × 600 / 297 = 424 px, wider
                // than 400. The width is then 400 and the height 297 × 400 / 210 = 565 px.
                newwidth = (int)(this.pageWidth * this.panelPageSupport.Height / this.pageHeight);
                if (newwidth > this.panelPageSupport.Width)
                {
                    newwidth = this.panelPageSupport.Width;
                    newheight = (int)(this.pageHeight * newwidth / this.pageWidth);
                }
                else
                {
                    newheight = this.panelPageSupport.Height;
                }

                page.Size = new Size(newwidth, newheight);
            }
            else
            {
                // Landscape swaps the reference sizes, so pageWidth is the long side.
                this.pageWidth = heightReference;
                this.pageHeight = widthReference;

                newheight = (int)(this.pageHeight * this.panelPageSupport.Width / this.pageWidth);
                if (newheight > this.panelPageSupport.Height)
                {
                    newheight = this.panelPageSupport.Height;
                    newwidth = (int)(this.pageWidth * newheight / this.pageHeight);
                }
                else
                {
                    newwidth = this.panelPageSupport.Width;
                }

                page.Size = new Size(newwidth, newheight);
            }
            // Centres the page; with the 400 × 600 example it sits at (0, 17).
            page.Location = new Point((this.panelPageSupport.ClientSize.Width - page.Width) / 2,
                                          (this.panelPageSupport.ClientSize.Height - page.Height) / 2);
            // The repaint moves the margins, panels and report controls to the new scale.
            this.Refresh();
        }

        /// <summary>
        /// Millimetres to preview pixels vertically, cut down to a whole pixel. Example: with a 565
        /// px page and pageHeight 297, 20 mm × 565 / 297 = 38.05, which gives 38 px.
        /// </summary>
        private int PaperToPixelHeight(double paperValue)
        {
            return (int)(paperValue * page.Height / pageHeight);
        }

        private double PixelToPaperHeight(int pixelValue)
        {
            // The reverse of PaperToPixelHeight; the result goes through CPMath.Fix with 0 as its
            // second argument.
            return CPMath.Fix(pixelValue * (double)pageHeight / page.Height, 0);
        }

        private int PaperToPixelWidth(double paperValue)
        {
            // Same scaling on the horizontal axis. Example: a 400 px wide page with pageWidth 210
            // turns 20 mm into 38 px.
            return (int)(paperValue * page.Width / pageWidth);
        }

        private double PixelToPaperWidth(int pixelValue)
        {
            return CPMath.Fix(pixelValue * (double)pageWidth / page.Width, 0);
        }

        /// <summary>
        /// retorna a posição do label convertendo o valor em milímetros para pixel
        /// </summary>
        private Point PaperToPixel(CPPoint2D point)
        {
            // Each axis is scaled on its own, so a point keeps its place relative to the page when
            // the preview is resized.
            return new Point(this.PaperToPixelWidth(point.X), this.PaperToPixelHeight(point.Y));
        }

        /// <summary>
        /// retorna a posição do ponto convertendo os pixels para milímetros
        /// </summary>
        private CPPoint2D PixelToPaper(Point point)
        {
            return new CPPoint2D(this.PixelToPaperWidth(point.X), this.PixelToPaperHeight(point.Y));
        }

        /// <summary>
        /// Reads a numeric box as a float, treating an empty box as zero, so a cleared box never
        /// throws during layout or saving.
        /// </summary>
        private float ConvertEditControl(Janus.Windows.GridEX.EditControls.NumericEditBox editControl)
        {
            if (editControl.Value == null)
            {
                return 0;
            }
            return (float)Convert.ToDouble(editControl.Value);
        }

        /// <summary>
        /// After a resize, the page scale changes. The selection is cleared so the boxes do not
        /// keep pixel-based values from the old scale.
        /// </summary>
        private void DlgReportingDefinition_Resize(object sender, EventArgs e)
        {
            this.PageOrientationChanged();
            this.ShowControlsPosition(null);
        }

        /// <summary>
        /// Rebuilds the whole preview from millimetre values on every paint. Margins go first
        /// because UpdateHeaderFooter reads the bars' positions. The font goes before the control
        /// locations because labels take the font and are placed by their width.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            this.UpdateMargins();
            this.UpdateHeaderFooter();
            ReportFont = this.GetDisplayFont();
            this.UpdatePanelControlLocation(this.pnlHeader.GetControls());
            this.UpdatePanelControlLocation(this.pnlFooter.GetControls());
        }

        /// <summary>
        /// Places the header right under the top margin bar and the footer so that its bottom
        /// touches the bottom margin bar. Both start at the left bar's left edge.
        /// </summary>
        private void UpdateHeaderFooter()
        {
            // Both panels get this width, which is the distance between the right edges of the two
            // margin bars.
            int width = this.pictureRightMargin.Right - this.pictureLeftMargin.Right;
            this.pnlHeader.Height = PaperToPixelHeight(this.headerHeight);
            this.pnlHeader.Width = width;
            this.pnlFooter.Height = PaperToPixelHeight(this.footerHeight);
            this.pnlFooter.Width = width;
            this.pnlHeader.Location = new Point(this.pictureLeftMargin.Left, this.pictureTopMargin.Top);
            // The footer is raised by its own height so that its lower edge meets the bottom bar.
            this.pnlFooter.Location = new Point(this.pictureLeftMargin.Left, this.pictureBottomMargin.Top - this.pnlFooter.Height);
        }

        /// <summary>
        /// Places each listed control from its millimetre values, using the current page scale.
        /// </summary>
        private void UpdatePanelControlLocation(List<ICPControlReport> controls)
        {
            Control control;
            foreach (ICPControlReport ccontrol in controls)
            {
                control = (Control)ccontrol;
                this.UpdateControlLocation(control);
            }
        }

        /// <summary>
        /// Stores each listed control's pixel geometry back into millimetres; see
        /// UpdateControlPosition.
        /// </summary>
        private void UpdatePanelControlPosition(List<ICPControlReport> controls)
        {
            Control control;
            foreach (ICPControlReport ccontrol in controls)
            {
                control = (Control)ccontrol;
                this.UpdateControlPosition(control);
            }
        }

        /// <summary>
        /// Turns a report control's stored millimetre values into its pixel location and size. For
        /// labels it also sets the preview font, the text and the anchor.
        /// </summary>
        private void UpdateControlLocation(Control control)
        {
            if (control is CPLabelReport)
            {
                CPLabelReport label = (CPLabelReport)control;
                // The font is set before placing the label, because centred and right-aligned
                // labels are positioned from their width.
                label.Font = this.ReportFont;
                label.Location = this.GetLabelLocation(label);
                if (label.ShowPrompt)
                {
                    // The prompt is placed before the label's own text.
                    label.Text = label.Prompt + label.OriginalText;
                }
                else
                {
                    label.Text = label.OriginalText;
                }
                if (label.Alignment == ControlReportAlignment.Left)
                {
                    label.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                }
                else if (label.Alignment == ControlReportAlignment.Center)
                {
                    label.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                }
                else if (label.Alignment == ControlReportAlignment.Right)
                {
                    label.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                }
            }
            else if (control is CPLineReport)
            {
                CPLineReport line = (CPLineReport)control;
                if (line.DockLeft)
                {
                    // A left-docked line is pinned to the panel's left edge in millimetres before
                    // the conversion.
                    line.ControlPosition.X = 0;
                }
                if (line.DockRight)
                {
                    // A right-docked line is stretched to the full header width, recalculated at
                    // the current scale.
                    line.ControlWidth = (float) PixelToPaperWidth(pnlHeader.Width);
                }
                line.Location = this.PaperToPixel(line.ControlPosition);
                line.Width = this.PaperToPixelWidth(line.ControlWidth);
            }
            else if (control is CPPictureReport)
            {
                CPPictureReport picture = (CPPictureReport)control;
                picture.Location = this.PaperToPixel(picture.ControlPosition);
                picture.Width = this.PaperToPixelWidth(picture.ControlWidth);
                picture.Height = this.PaperToPixelHeight(picture.ControlHeight);
            }
        }

        /// <summary>
        /// Places the four grey margin bars from the margin boxes. The left and right bars span the
        /// page height, the top and bottom bars span its width. Right and bottom margins are
        /// measured inward from the page edges.
        /// </summary>
        private void UpdateMargins()
        {
            this.pictureLeftMargin.Height = page.Height;
            // Example: a 20 mm left margin on a 400 px page of 210 mm puts the bar at 38 px.
            this.pictureLeftMargin.Left = this.PaperToPixelWidth(this.ConvertEditControl(this.editMarginLeft));
            this.pictureTopMargin.Width = this.page.Width;
            this.pictureTopMargin.Top = this.PaperToPixelHeight(this.ConvertEditControl(this.editMarginTop));
            this.pictureRightMargin.Left = page.Width - this.PaperToPixelWidth(this.ConvertEditControl(this.editMarginRight));
            this.pictureRightMargin.Height = this.page.Height;
            this.pictureBottomMargin.Width = this.page.Width;
            // Example: a 15 mm bottom margin on a 565 px page of 297 mm puts the bar's top at 565
            // − 28 = 537.
            this.pictureBottomMargin.Top = page.Height - this.PaperToPixelHeight(this.ConvertEditControl(this.editMarginBottom));
        }

        /// <summary>
        /// An empty box shows an error and takes the focus back. SetControlLocation still runs, so
        /// the empty value is applied as zero.
        /// </summary>
        private void editTop_Leave(object sender, EventArgs e)
        {
            if (this.editTop.Value == null)
            {
                CPUserMessage.ShowError(CPReportBaseStrings.InformTopValue);
                this.editTop.Focus();
            }
            this.SetControlLocation();
        }

        private void editLeft_Leave(object sender, EventArgs e)
        {
            if (this.editLeft.Value == null)
            {
                CPUserMessage.ShowError(CPReportBaseStrings.InformLeftValue);
                this.editLeft.Focus();
            }
            this.SetControlLocation();
        }

        private void editRight_Leave(object sender, EventArgs e)
        {
            if (this.editRight.Value == null)
            {
                CPUserMessage.ShowError(CPReportBaseStrings.InformRightValue);
                this.editRight.Focus();
            }
            this.SetControlLocation();
        }

        private void editBottom_Leave(object sender, EventArgs e)
        {
            if (this.editBottom.Value == null)
            {
                CPUserMessage.ShowError(CPReportBaseStrings.InformBottomValue);
                this.editBottom.Focus();
            }
            this.SetControlLocation();
        }

        /// <summary>
        /// Applies the position and size boxes to the selected control in millimetres and moves it
        /// on screen. Any exception is shown to the user with a position-error prefix instead of
        /// being thrown.
        /// </summary>
        private void SetControlLocation()
        {
            try
            {
                if (this.CurrentControl != null)
                {
                    // All six boxes are read even when the control type uses only some of them; an
                    // empty box counts as zero.
                    float top = this.ConvertEditControl(this.editTop);
                    float left = this.ConvertEditControl(this.editLeft);
                    float right = this.ConvertEditControl(this.editRight);
                    float bottom = this.ConvertEditControl(this.editBottom);
                    float width = this.ConvertEditControl(this.editWidth);
                    float height = this.ConvertEditControl(this.editHeight);

                    if (this.CurrentControl is CPLabelReport)
                    {
                        CPLabelReport label = (CPLabelReport)this.CurrentControl;
                        if (label.Alignment == ControlReportAlignment.Left)
                        {
                            label.ControlPosition = new CPPoint2D(left, top);
                        }
                        else if (label.Alignment == ControlReportAlignment.Right)
                        {
                            // For right-aligned labels, X is the gap from the right edge, so the
                            // right box supplies it.
                            label.ControlPosition = new CPPoint2D(right, top);
                        }
                        else
                        {
                            // A centred label's X is not used by GetLabelLocation, so -1 is stored
                            // as its X.
                            label.ControlPosition = new CPPoint2D(-1, top);
                        }
                        label.Location = this.GetLabelLocation(label);                        
                    }
                    else if (this.CurrentControl is CPLineReport)
                    {
                        CPLineReport line = (CPLineReport)this.CurrentControl;
                        line.ControlPosition = new CPPoint2D(left, top);
                        // A line's width is whatever the left and right gaps leave. Example: a 170
                        // mm wide header with left 10 and right 5 gives 155 mm.
                        line.ControlWidth = (float)this.PixelToPaperWidth(pnlHeader.Width) - left - right;
                        line.Location = this.PaperToPixel(line.ControlPosition);
                        line.Width = this.PaperToPixelWidth(line.ControlWidth);
                    }
                    else if (this.CurrentControl is CPPictureReport)
                    {
                        CPPictureReport picture = (CPPictureReport)this.CurrentControl;
                        picture.ControlPosition = new CPPoint2D(left, top);
                        picture.ControlWidth = width;
                        picture.ControlHeight = height;
                        picture.Location = this.PaperToPixel(picture.ControlPosition);
                        picture.Width = this.PaperToPixelWidth(picture.ControlWidth);
                        picture.Height = this.PaperToPixelHeight(picture.ControlHeight);
                    }
                }
                // Repaints even with nothing selected, so the preview keeps up with the boxes.
                this.Refresh();
            }
            catch (Exception ex)
            {
                CPUserMessage.ShowError(CPReportBaseStrings.PositionError + ex.Message);
            }
        }

        /// <summary>
        /// Works out a label's pixel location in its panel from its alignment. Centre ignores X.
        /// Right puts the label's right edge X millimetres in from the panel's right edge. Left
        /// uses X directly.
        /// </summary>
        private Point GetLabelLocation(CPLabelReport label)
        {
            if (label.Alignment == ControlReportAlignment.Center)
            {
                // Example: on a 400 px panel a 101 px wide label goes to 200 − 50 = 150 px, using
                // integer division.
                return new Point((this.pnlHeader.Width / 2) - (label.Width / 2), this.PaperToPixelHeight(label.ControlPosition.Y));
            }
            else if (label.Alignment == ControlReportAlignment.Right)
            {
                // Example: X of 10 mm is 19 px at 400 px per 210 mm; an 80 px label then goes to
                // 400 − 19 − 80 = 301 px.
                return new Point(this.pnlHeader.Width - this.PaperToPixelWidth(label.ControlPosition.X) - label.Width, this.PaperToPixelHeight(label.ControlPosition.Y));
            }
            return this.PaperToPixel(label.ControlPosition);
        }

        /// <summary>
        /// The reverse of GetLabelLocation. Right-aligned labels give back the gap to the right
        /// edge; the other alignments give back their pixel location in millimetres.
        /// </summary>
        private CPPoint2D GetLabelPosition(CPLabelReport label)
        {
            if (label.Alignment == ControlReportAlignment.Left)
            {
                return this.PixelToPaper(label.Location);
            }
            else if (label.Alignment == ControlReportAlignment.Right)
            {
                return new CPPoint2D(this.PixelToPaperWidth(this.pnlHeader.Width - label.Right), this.PixelToPaperHeight(label.Top));
            }
            return this.PixelToPaper(label.Location);
        }

        /// <summary>
        /// Stores the new footer height so the repaint can resize the footer panel. An empty box is
        /// reported and taken as zero. Saving reads the box again in RetrieveFormSettings.
        /// </summary>
        private void editFooterHeight_Leave(object sender, EventArgs e)
        {
            if (this.editFooterHeight.Value == null)
            {
                CPUserMessage.ShowError(CPReportBaseStrings.InformFooterHeight);
                this.editFooterHeight.Focus();
            }
            this.footerHeight = this.ConvertEditControl(this.editFooterHeight);
            this.Refresh();
        }

        /// <summary>
        /// Same as the footer handler, for the header height.
        /// </summary>
        private void editHeaderHeight_Leave(object sender, EventArgs e)
        {
            if (this.editHeaderHeight.Value == null)
            {
                CPUserMessage.ShowError(CPReportBaseStrings.InformHeaderHeight);
                this.editHeaderHeight.Focus();
            }
            this.headerHeight = this.ConvertEditControl(this.editHeaderHeight);
            this.Refresh();
        }

        /// <summary>
        /// A width of zero is rejected as well as an empty box. The value is still passed on to
        /// SetControlLocation after the message.
        /// </summary>
        private void editWidth_Leave(object sender, EventArgs e)
        {
            if (this.editWidth.Value == null || Convert.ToDouble(this.editWidth.Value) == 0)
            {
                CPUserMessage.ShowError(CPReportBaseStrings.InformWidthValue);
                this.editWidth.Focus();
            }
            this.SetControlLocation();
        }

        /// <summary>
        /// Same rule as for the width: empty or zero shows an error, then the value is still
        /// applied.
        /// </summary>
        private void editHeight_Leave(object sender, EventArgs e)
        {
            if (this.editHeight.Value == null || Convert.ToDouble(this.editHeight.Value) == 0)
            {
                CPUserMessage.ShowError(CPReportBaseStrings.InformHeightValue);
                this.editHeight.Focus();
            }
            this.SetControlLocation();
        }

        /// <summary>
        /// Moves the top bar at once. The repaint then places all four bars again from the boxes
        /// through UpdateMargins.
        /// </summary>
        private void editMarginTop_Leave(object sender, EventArgs e)
        {
            if (this.editMarginTop.Value != null)
            {
                this.pictureTopMargin.Top = (int)this.ConvertEditControl(this.editMarginTop);
            }
            this.Refresh();
        }

        /// <summary>
        /// Converts the margin to pixels and moves the left bar before the repaint; the header and
        /// footer follow it in UpdateHeaderFooter.
        /// </summary>
        private void editMarginLeft_Leave(object sender, EventArgs e)
        {
            if (this.editMarginLeft.Value != null)
            {
                this.pictureLeftMargin.Left = this.PaperToPixelWidth(this.ConvertEditControl(this.editMarginLeft));
            }
            this.Refresh();
        }

        /// <summary>
        /// The right bar is placed the margin's pixel width in from the page's right edge.
        /// </summary>
        private void editMarginRight_Leave(object sender, EventArgs e)
        {
            if (this.editMarginRight.Value != null)
            {
                this.pictureRightMargin.Left = page.Width - this.PaperToPixelWidth(this.ConvertEditControl(this.editMarginRight));
            }
            this.Refresh();
        }

        /// <summary>
        /// The bottom bar is placed the margin's pixel height up from the page's bottom edge; the
        /// footer panel rests on it.
        /// </summary>
        private void editMarginBottom_Leave(object sender, EventArgs e)
        {
            if (this.editMarginBottom.Value != null)
            {
                this.pictureBottomMargin.Top = page.Height - this.PaperToPixelHeight(this.ConvertEditControl(this.editMarginBottom));
            }
            this.Refresh();
        }

        /// <summary>
        /// Only hides or shows the four bars. Hidden bars keep their positions, so
        /// UpdateHeaderFooter still places the header and footer from them.
        /// </summary>
        private void checkShowMargins_CheckedChanged(object sender, EventArgs e)
        {
            this.pictureBottomMargin.Visible = this.checkShowMargins.Checked;
            this.pictureLeftMargin.Visible = this.checkShowMargins.Checked;
            this.pictureRightMargin.Visible = this.checkShowMargins.Checked;
            this.pictureTopMargin.Visible = this.checkShowMargins.Checked;
            this.Refresh();
        }
    }
}
