/*
 * Imports a leveling field book from a delimited text file into the leveling document this dialog
 * creates. Choosing a file fills the path and the document name, then RefreshPreview loads up to
 * ten data lines into gridPoints and FillControls guesses the decimal and field separators from
 * the first of them. Changing a separator, or showing, hiding or moving a grid column, runs the
 * preview again. Each preview rebuilds visibleColumns, and on OK LoadPointsFromFile uses that list
 * to map field i of every line to the i-th visible column, so the import depends on a preview
 * having been built.
 */
using SysaNix;
using CPControls;
using TortaTix.Surveying.Leveling;
using CPGraphic.Document;
using Janus.Windows.GridEX;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Bentley.Internal.MicroStation;
using Bentley.topoGRAPH.Dialogs.Coordinates;

namespace Bentley.topoGRAPH.Dialogs.Surveying.Leveling
{
    public class DlgImportLeveling : Bentley.topoGRAPH.Dialogs.DlgBasic.DlgNewDocument
    {
        /// <summary>
        /// Visible grid columns sorted by display position: index i receives field i of each split
        /// line. It stays null until RefreshPreview has run with at least one data line.
        /// </summary>
        List<GridEXColumn> visibleColumns;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labelTotalPoints;
        private Janus.Windows.GridEX.GridEXFieldChooserControl gridEXFieldChooserControl1;
        private CPControls.CPGridEX gridPoints;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox1;
        private System.Windows.Forms.Label labelFileName;
        private Janus.Windows.GridEX.EditControls.EditBox editFileName;
        private Janus.Windows.EditControls.UIButton btnFileBrowser;
        private System.Windows.Forms.Label LblDecimal;
        private Janus.Windows.EditControls.UIComboBox CBSeparator;
        private Janus.Windows.EditControls.UIComboBox CBDecimal;
        private System.Windows.Forms.Label lblSeparator;
        private System.Windows.Forms.Label lblPreviewTxtBox;
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// Builds only the controls; no base document arguments are passed and CurrentPath stays
        /// unset.
        /// </summary>
        protected DlgImportLeveling()
        {
            InitializeComponent();
        }

        /// <summary>
        /// startupPath becomes CurrentPath, the folder the file browser opens in first.
        /// </summary>
        public DlgImportLeveling(string startupPath, CPGraphDoc doc, string projectFolder, List<string> existingDocs)
         : base(string.Empty, doc, projectFolder, existingDocs, string.Empty, true)
        {
            InitializeComponent();
            this.CurrentPath = startupPath;
        }

        /// <summary>
        /// Each combo item pairs display text with a char value; SelectedValue returns that char,
        /// which Convert.ToChar reads later. The item order matters because OnOK maps CBDecimal
        /// index 0 to '.' and any other index to ','. Setting SelectedIndex fires the change
        /// handlers, but with no file chosen the silent preview returns at TestSelectedFile.
        /// </summary>
        private void DlgImportLeveling_Load(Object sender, EventArgs e)
        {
            CBDecimal.Items.Add(DlgImportCoordinatesStrings.String1, '.');
            CBDecimal.Items.Add(DlgImportCoordinatesStrings.String2, ',');

            CBSeparator.Items.Add(DlgImportCoordinatesStrings.SemiColon, ';');
            CBSeparator.Items.Add(DlgImportCoordinatesStrings.Comma, ',');
            CBSeparator.Items.Add(DlgImportCoordinatesStrings.Tab, '\t');
            CBSeparator.Items.Add(DlgImportCoordinatesStrings.String3, ' ');
            CBSeparator.Items.Add(DlgImportCoordinatesStrings.Colon, ':');
            CBSeparator.Items.Add(DlgImportCoordinatesStrings.Bar, '|');
            CBSeparator.Items.Add(DlgImportCoordinatesStrings.Hifen, '-');
            CBSeparator.SelectedIndex = 0;
            this.CBDecimal.SelectedIndex = 0;

            this.buttonOk.Text = DlgImportCoordinatesStrings.String6;

            labelTotalPoints.Text = "";
            // The flag is raised only around clearing editName and is lowered right after, so it
            // covers just this one assignment.
            this.dontValidateName = true;
            this.editName.Text = "";
            this.dontValidateName = false;
        }

        /// <summary>
        /// Start folder for the browser. It is updated to the chosen file's folder and is written
        /// to AppCfg.Instance.SurveyPath only after a successful import.
        /// </summary>
        public string CurrentPath { get; set; }

        private void btnFileBrowser_Click(object sender, EventArgs e)
        {

            MSDocumentOpenDialogParams msdocOpenDialogParams = new MSDocumentOpenDialogParams();
            msdocOpenDialogParams.SetDefaultDir(CurrentPath);

            using (MSDocument doc = MSDocumentManager.GetInstance().OpenDocumentDialog(msdocOpenDialogParams, FileListAttr.Default, MSDocumentOpenMode.ReadOnly))
            {
                try
                {
                    if (doc != null)
                    {
                        var tst = File.ReadAllLines(doc.GetFileName());
                        if (doc.IsReadOnly())
                        {
                            doc.FetchByOptions(MSDocumentFetchOptions.Default);
                        }
                        MSDocumentMoniker moniker = doc.GetMoniker();
                        if (moniker != null)
                        {
                            // The moniker's file name is preferred; when it is null the document's
                            // own file name is used.
                            this.editFileName.Text = moniker.GetFileName() ?? doc.GetFileName();

                            // editName is compared with the full path, so it is normally replaced
                            // by the bare file name: "C:\data\line1.txt" gives "line1".
                            if (string.Compare(this.editName.Text, this.editFileName.Text, true) != 0)
                            {
                                this.editName.Text = Path.GetFileNameWithoutExtension(this.editFileName.Text);
                            }
                            // RefreshPreview must run first, because it sets firstLine and fills
                            // the grid rows that FillControls needs. If FillControls then changes
                            // a separator, the change handlers run a further silent preview.
                            RefreshPreview();
                            FillControls();
                            CurrentPath = Path.GetDirectoryName(this.editFileName.Text);
                            moniker.Dispose();
                        }
                    }
                }
                catch (IOException)
                {
                    // An IOException anywhere in the try shows the file-in-use message, naming the
                    // file, or an empty name when no document was returned.
                    CPUserMessage.ShowError(string.Format(CoordinatesStrings.FileAlreadyBeingUsed, doc != null ? doc.GetFileName() : string.Empty), "");
                }
            }
        }

        /// <summary>
        /// Base CreatedObj viewed as a CPGraphDoc; the import casts it further to
        /// CPGraphDocLeveling to reach Points.
        /// </summary>
        private CPGraphDoc GraphDoc { get { return (CPGraphDoc)base.CreatedObj; } }

        private void CBDecimal_SelectedValueChanged(object sender, EventArgs e)
        {
            RefreshPreview(true);
        }

        private void CBSeparator_SelectedValueChanged(object sender, EventArgs e)
        {
            RefreshPreview(true);
        }

        /// <summary>
        /// Column visibility changes which field lands in which column, so the preview is rebuilt
        /// without messages.
        /// </summary>
        private void gridPoints_ColumnVisibleChanged(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
        {
            RefreshPreview(true);

        }

        /// <summary>
        /// Column order defines the field mapping, so moving a column rebuilds the preview.
        /// </summary>
        private void gridPoints_ColumnMoved(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
        {
            RefreshPreview(true);
        }

        /// <summary>
        /// Returns false when no file is chosen or the path does not exist. silentMode suppresses
        /// the error box: the event handlers pass true, and ValidateControls passes false.
        /// </summary>
        private bool TestSelectedFile(bool silentMode = false)
        {
            if (this.editFileName.Text.Length == 0)
            {
                if (!silentMode)
                {
                    CPUserMessage.ShowError(DlgImportCoordinatesStrings.String7, "");
                }
                return false;
            }

            if (!File.Exists(this.editFileName.Text))
            {
                if (!silentMode)
                {
                    CPUserMessage.ShowError(DlgImportCoordinatesStrings.String8 + " " + this.editFileName.Text + " " + DlgImportCoordinatesStrings.String9, "");
                }
                return false;
            }
            return true;
        }

        private void WriteTotalPoints(int total)
        {
            // Zero clears the label rather than showing "0".
            if (total == 0)
            {
                labelTotalPoints.Text = "";
            }
            else
            {
                labelTotalPoints.Text = DlgImportCoordinatesStrings.TotalPoints + SysaNix.CPFormatter.FormatValue(total, 0);
            }
        }

        /// <summary>
        /// First kept line of the last preview, trimmed; FillControls scans it to guess the
        /// separators.
        /// </summary>
        private string firstLine = "";
        private void RefreshPreview(bool silentMode = false)
        {
            WriteTotalPoints(0);

            if (!TestSelectedFile(silentMode))
            {
                return;
            }
            firstLine = "";
            List<string> linesUsedForPreview = new List<string>();
            string extension = Path.GetExtension(this.editFileName.Text).ToUpper();

            // Criando a prévia das 10 primeiras linhas
            StreamReader reader = new StreamReader(this.editFileName.Text, Encoding.Default);

            // Lines are trimmed; empty lines and lines starting with '#' or ';' are skipped. The
            // loop stops after ten kept lines. Because of the trim, a line such as "  A;B"
            // previews as "A;B", while the import splits it with its spaces.
            while (!reader.EndOfStream)
            {
                string sline = reader.ReadLine().Trim();
                if (sline.Length > 0 && sline[0] != '#' && sline[0] != ';')
                {
                    if (firstLine == "") { firstLine = sline; }
                    linesUsedForPreview.Add(sline);
                    if (linesUsedForPreview.Count == 10)
                    {
                        break;
                    }
                }
            }

            int lengthLine = 0;
            foreach (string s in linesUsedForPreview)
                lengthLine += s.Length;

            if (linesUsedForPreview.Count > 0 && lengthLine > 0)
            {
                // Estimates the point count as the file's byte length divided by the average kept
                // line length, using integer division. For example, ten lines totalling 250
                // characters give an average of 25, so a 5000-byte file shows 200. Every kept line
                // has at least one character, so the divisor is at least 1.
                WriteTotalPoints((int)(reader.BaseStream.Length / (lengthLine / linesUsedForPreview.Count)));
            }
            else
            {
                WriteTotalPoints(0);
            }
            reader.Dispose();

            if (linesUsedForPreview.Count > 0)
            {
                // The separator comes from the combo value; the decimal choice plays no part in
                // the preview.
                char fieldSeparator = Convert.ToChar(CBSeparator.SelectedValue);

                try
                {

                    this.gridPoints.ClearItems();

                    // Montar um array para a ordem das colunas:
                    this.visibleColumns = new List<GridEXColumn>(this.gridPoints.RootTable.Columns.Count);
                    // Fills the list with nulls so that each column can be stored at the index
                    // given by its Position, which is assumed to run from 0 to Count-1.
                    for (int i = 0; i < this.gridPoints.RootTable.Columns.Count; ++i)
                    {
                        this.visibleColumns.Add(null);
                    }
                    foreach (GridEXColumn c in this.gridPoints.RootTable.Columns)
                    {
                        this.visibleColumns[c.Position] = c;
                    }

                    // Esconder as colunas que não estão visíveis:
                    for (int i = this.visibleColumns.Count - 1; i >= 0; i--)
                    {
                        // The loop walks backwards so that RemoveAt does not shift entries still
                        // to be checked.
                        if (!this.visibleColumns[i].Visible)
                        {
                            this.visibleColumns.RemoveAt(i);
                        }
                    }


                    foreach (string s in linesUsedForPreview)
                    {
                        GridEXRow row = this.gridPoints.AddItem();
                        row.BeginEdit();

                        // Field i goes to the i-th visible column, and fields beyond the last
                        // visible column are dropped. With Station, SightedPoint and Z visible,
                        // "S1;P2;100.5;x" fills three cells and ignores "x".
                        string[] sValue = s.Split(fieldSeparator);
                        int nCell = 0;
                        for (int iValue = 0; iValue < sValue.Length; ++iValue)
                        {
                            if (iValue < this.visibleColumns.Count)
                            {
                                row.Cells[this.visibleColumns[nCell].Key].Value = sValue[iValue];
                                if (++nCell >= this.visibleColumns.Count)
                                    break;
                            }
                        }
                        row.EndEdit();
                    }
                }
                catch (Exception ex)
                {
                    // Any failure while filling the grid is shown as a message, and the preview is
                    // left partly filled.
                    CPUserMessage.ShowError(ex.Message, "");
                }
            }
            else
            {
                // Shown when the file has no usable line; it also appears during silent refreshes,
                // because silentMode only applies to TestSelectedFile.
                CPUserMessage.ShowWarning(DlgImportCoordinatesStrings.String10, "");
            }
        }

        /// <summary>
        /// Runs only when the grid has at least one column and one row. '@' marks "not found yet".
        /// The first '.' or ',' becomes the decimal mark, and the first of ; tab space : | - ,
        /// becomes the field separator. Since ',' matches both, "A,1.5" gives ',' for both, while
        /// "S1;P2;1,25" gives ';' and ','. A leading minus, as in "-0.5;A", makes '-' the field
        /// separator. When nothing is found, '.' and ';' are used.
        /// </summary>
        private void FillControls()
        {
            if (this.gridPoints.RootTable.Columns.Count >= 1 && this.gridPoints.GetRows().Length >= 1)
            {
                char decimalForReadInPrecisionDefault = '@';
                char fieldForReadInPrecisionDefault = '@';
                for (int i = 0; i < firstLine.Length; ++i)
                {
                    if (decimalForReadInPrecisionDefault == '@')
                    {
                        if (firstLine[i] == '.' || firstLine[i] == ',')
                        {
                            decimalForReadInPrecisionDefault = firstLine[i];
                        }
                    }

                    if (fieldForReadInPrecisionDefault == '@')
                    {
                        if (firstLine[i] == ';' || firstLine[i] == '\t' || firstLine[i] == ' ' || firstLine[i] == ':' || firstLine[i] == '|' || firstLine[i] == '-' || firstLine[i] == ',')
                        {
                            fieldForReadInPrecisionDefault = firstLine[i];
                        }

                    }
                }

                CBDecimal.SelectedValue = decimalForReadInPrecisionDefault == '@' ? '.' : decimalForReadInPrecisionDefault;
                CBSeparator.SelectedValue = fieldForReadInPrecisionDefault == '@' ? ';' : fieldForReadInPrecisionDefault;
            }
        }

        /// <summary>
        /// The base checks run first, then the file is checked with messages shown, and last the
        /// document name must be non-empty.
        /// </summary>
        protected override bool ValidateControls()
        {
            if (!base.ValidateControls())
            {
                return false;
            }

            if (!TestSelectedFile(false)) return false;

            if (this.editName.Text.Length < 1)
            {
                CPUserMessage.ShowError(DlgImportCoordinatesStrings.String12, "");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Nothing is imported if base.OnOK returns false. The field separator is read from the
        /// combo value, while the decimal mark is chosen by index.
        /// </summary>
        protected override bool OnOK()
        {
            if (!base.OnOK())
            {
                return false;
            }

            char fieldsSep = Convert.ToChar(CBSeparator.SelectedValue);
            Cursor.Current = Cursors.WaitCursor;
            char decSep = CBDecimal.SelectedIndex == 0 ? '.' : ',';
            try
            {
                bool success = LoadPointsFromFile(decSep, fieldsSep);
                if (!success)
                {
                    return false;
                }
            }
            catch (CPException cex)
            {
                CPUserMessage.ShowError(cex.Message, "");
                return false;
            }
            catch (FileLoadException cex)
            {
                CPUserMessage.ShowError(cex.Message, "");
                return false;
            }
            // The folder is remembered only once the points have loaded.
            AppCfg.Instance.SurveyPath = this.CurrentPath;
            return true;
        }

        /// <summary>
        /// Rebuilds the document's point list from the whole file and returns false after showing a
        /// message on any failure. n counts the points added so far and is printed with the failing
        /// line's text. Points added before a failing line remain in the list.
        /// </summary>
        private bool LoadPointsFromFile(char _decSep, char _fieldsSep)
        {
            int n = 0;
            string fileName = this.editFileName.Text;
            string line = "";
            try
            {
                using (StreamReader r = new StreamReader(fileName, Encoding.Default))
                {
                    FileInfo fileInfo = new FileInfo(fileName);

                    // definindo o separador de decimais
                    NumberFormatInfo nf = null;
                    // The culture format is cloned so its separators can be changed locally. The
                    // group separator is set to the other mark so that thousands groups parse:
                    // with '.' chosen "1,234.5" gives 1234.5, and with ',' chosen "1.234,5" gives
                    // 1234.5.
                    CultureInfo culture = CultureInfo.CurrentUICulture;
                    nf = (NumberFormatInfo)culture.NumberFormat.Clone();
                    nf.NumberDecimalSeparator = _decSep.ToString();
                    if (nf.NumberDecimalSeparator == ".")
                        nf.NumberGroupSeparator = ",";
                    else if (nf.NumberDecimalSeparator == ",")
                        nf.NumberGroupSeparator = ".";

                    // The whole file is read into one string; running out of memory is caught and
                    // reported separately.
                    string s = r.ReadToEnd();
                    long size = s.Length;
                    int first = 0;
                    (this.GraphDoc as CPGraphDocLeveling).Points.Clear();
                    // The list is cleared and the counter set back to 1, so a repeated import
                    // starts fresh.
                    this.GraphDoc.PointNumberCounter = 1;

                    while (first < size)
                    {
                        // Lines are cut at '\n' and every '\r' is removed, so CRLF and LF files
                        // both work. A last line with no newline runs to the end: "A;B\r\nC" gives
                        // "A;B" and then "C".
                        int next = s.IndexOf('\n', first);
                        if (next == -1)
                        {
                            next = (int)size;
                        }
                        line = s.Substring(first, next - first).Replace("\r", "");
                        first = next + 1;

                        // Only empty lines and lines starting with '#' or ';' are skipped here. Lines are
                        // not trimmed, so the fields are split exactly as written.
                        if (line != string.Empty && line[0] != '#' && line[0] != ';')
                        {
                            // Defaults stay in place for missing or empty fields: empty names, the
                            // Foresight type and null numbers. A line made only of separators,
                            // such as ";;;", still adds a point made of these defaults.
                            string _station = "", _sightedPoint = "";
                            CPLevelingPoint.LevelingPointType _pointType = CPLevelingPoint.LevelingPointType.Foresight;
                            Nullable<double> _zDiff = null, _horzDist = null, _z = null;

                            string[] values = line.Split(_fieldsSep);

                            for (int ss = 0; ss < values.Length; ++ss)
                            {
                                // Fields beyond the visible columns and empty fields are skipped,
                                // so they keep their defaults.
                                if (ss >= this.visibleColumns.Count || values[ss].Length <= 0)
                                {
                                    continue;
                                }

                                // Mapping is by column Key; a visible column whose Key is not
                                // listed here is ignored.
                                switch (this.visibleColumns[ss].Key)
                                {

                                    case "Station":
                                        _station = values[ss];
                                        break;

                                    case "SightedPoint":
                                        _sightedPoint = values[ss];
                                        break;

                                    case "Type":
                                        // The type is matched case-insensitively against three
                                        // localized spellings for each kind. Any other text throws
                                        // FormatException, which stops the whole import.
                                        var typeTestStr = values[ss].ToLower();
                                        if (DlgImportLevelingStrings.Backsight.ToLower() == typeTestStr || DlgImportLevelingStrings.Back.ToLower() == typeTestStr || DlgImportLevelingStrings.OneLetterBacksight.ToLower() == typeTestStr)
                                        {
                                            _pointType = CPLevelingPoint.LevelingPointType.Backsight;
                                        }
                                        else if (DlgImportLevelingStrings.Foresight.ToLower() == typeTestStr || DlgImportLevelingStrings.Fore.ToLower() == typeTestStr || DlgImportLevelingStrings.OneLetterForesight.ToLower() == typeTestStr)
                                        {
                                            _pointType = CPLevelingPoint.LevelingPointType.Foresight;
                                        }
                                        else if (DlgImportLevelingStrings.Intermediate.ToLower() == typeTestStr || DlgImportLevelingStrings.Intermediate2.ToLower() == typeTestStr || DlgImportLevelingStrings.OneLetterIntermediate.ToLower() == typeTestStr)
                                        {
                                            _pointType = CPLevelingPoint.LevelingPointType.Intermediate;
                                        }
                                        else
                                        {
                                            throw new FormatException();
                                        }
                                        break;
                                    case "ZDifference":
                                        // A number that does not parse with nf throws
                                        // FormatException and is reported through the same path as
                                        // a bad type.
                                        _zDiff = double.Parse(values[ss], nf);
                                        break;

                                    case "HorizontalDistance":
                                        _horzDist = Double.Parse(values[ss], nf);
                                        break;

                                    case "Z":
                                        _z = double.Parse(values[ss], nf);
                                        break;
                                }
                            }
                            CPLevelingPoint levelingPoint = new CPLevelingPoint()
                            {
                                Station = _station,
                                SightedPoint = _sightedPoint,
                                PointType = _pointType,
                                ZDifference = _zDiff,
                                HorizontalDistance = _horzDist,
                                Z = _z,
                            };
                            (this.GraphDoc as CPGraphDocLeveling).Points.Add(levelingPoint);
                            n++;
                        }
                    }
                }
            }
            catch (OutOfMemoryException)
            {
                CPUserMessage.ShowError(DlgImportCoordinatesStrings.String14, "");
                return false;
            }
            catch (FormatException)
            {
                // The message shows n and the raw text of the line being parsed.
                CPUserMessage.ShowError(DlgImportCoordinatesStrings.String13 + " " + n + ": " + line + "\n" + DlgImportCoordinatesStrings.IncorrectFormat, "");
                return false;
            }
            catch (Exception ex)
            {
                // não sei o que mais pode dar errado...
                CPUserMessage.Show(ex.Message, SysaNix.MessageType.Error);
                // Any other exception shows its own message and returns false.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Disposes the designer components before the base dialog.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the localized resources set positions and text. editFileName is
        /// read-only, so the path is set only through the browser. The grid is unbound, not
        /// editable, and allows columns to be removed. The field chooser is bound to gridPoints, so
        /// showing or hiding columns there fires ColumnVisibleChanged.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DlgImportLeveling));
            GridEXLayout gridPoints_DesignTimeLayout = new GridEXLayout();
            this.labelTotalPoints = new System.Windows.Forms.Label();
            this.uiGroupBox1 = new Janus.Windows.EditControls.UIGroupBox();
            this.labelFileName = new System.Windows.Forms.Label();
            this.editFileName = new Janus.Windows.GridEX.EditControls.EditBox();
            this.btnFileBrowser = new Janus.Windows.EditControls.UIButton();
            this.LblDecimal = new System.Windows.Forms.Label();
            this.CBSeparator = new Janus.Windows.EditControls.UIComboBox();
            this.CBDecimal = new Janus.Windows.EditControls.UIComboBox();
            this.lblSeparator = new System.Windows.Forms.Label();
            this.lblPreviewTxtBox = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.gridEXFieldChooserControl1 = new Janus.Windows.GridEX.GridEXFieldChooserControl();
            this.gridPoints = new CPControls.CPGridEX();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridPoints)).BeginInit();
            this.SuspendLayout();
            // 
            // calendarDate
            // 
            resources.ApplyResources(this.calendarDate, "calendarDate");
            this.calendarDate.DropDownCalendar.OfficeColorScheme = Janus.Windows.CalendarCombo.OfficeColorScheme.Wheat;
            this.calendarDate.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.English;
            // 
            // editDescription
            // 
            resources.ApplyResources(this.editDescription, "editDescription");
            // 
            // labelDate
            // 
            resources.ApplyResources(this.labelDate, "labelDate");
            // 
            // labelAuthor
            // 
            resources.ApplyResources(this.labelAuthor, "labelAuthor");
            // 
            // editAuthor
            // 
            resources.ApplyResources(this.editAuthor, "editAuthor");
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            // 
            // labelDescription
            // 
            resources.ApplyResources(this.labelDescription, "labelDescription");
            // 
            // labelSectionName
            // 
            resources.ApplyResources(this.labelSectionName, "labelSectionName");
            // 
            // editName
            // 
            resources.ApplyResources(this.editName, "editName");
            // 
            // lblAlert
            // 
            resources.ApplyResources(this.lblAlert, "lblAlert");
            // 
            // labelTotalPoints
            // 
            resources.ApplyResources(this.labelTotalPoints, "labelTotalPoints");
            this.labelTotalPoints.Name = "labelTotalPoints";
            // 
            // uiGroupBox1
            // 
            resources.ApplyResources(this.uiGroupBox1, "uiGroupBox1");
            this.uiGroupBox1.FrameStyle = Janus.Windows.EditControls.FrameStyle.Top;
            this.uiGroupBox1.Name = "uiGroupBox1";
            this.uiGroupBox1.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Wheat;
            this.uiGroupBox1.TextAlignment = Janus.Windows.EditControls.TextAlignment.Center;
            this.uiGroupBox1.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.English;
            // 
            // labelFileName
            // 
            resources.ApplyResources(this.labelFileName, "labelFileName");
            this.labelFileName.Name = "labelFileName";
            // 
            // editFileName
            // 
            resources.ApplyResources(this.editFileName, "editFileName");
            this.editFileName.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editFileName.Name = "editFileName";
            this.editFileName.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Wheat;
            this.editFileName.ReadOnly = true;
            this.editFileName.TabStop = false;
            this.editFileName.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // btnFileBrowser
            // 
            resources.ApplyResources(this.btnFileBrowser, "btnFileBrowser");
            this.btnFileBrowser.Name = "btnFileBrowser";
            this.btnFileBrowser.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Wheat;
            this.btnFileBrowser.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.btnFileBrowser.Click += new System.EventHandler(this.btnFileBrowser_Click);
            // 
            // LblDecimal
            // 
            resources.ApplyResources(this.LblDecimal, "LblDecimal");
            this.LblDecimal.Name = "LblDecimal";
            // 
            // CBSeparator
            // 
            this.CBSeparator.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.CBSeparator.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            resources.ApplyResources(this.CBSeparator, "CBSeparator");
            this.CBSeparator.Name = "CBSeparator";
            this.CBSeparator.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Wheat;
            this.CBSeparator.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.CBSeparator.SelectedValueChanged += new System.EventHandler(this.CBSeparator_SelectedValueChanged);
            // 
            // CBDecimal
            // 
            this.CBDecimal.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.CBDecimal.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            resources.ApplyResources(this.CBDecimal, "CBDecimal");
            this.CBDecimal.Name = "CBDecimal";
            this.CBDecimal.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Wheat;
            this.CBDecimal.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.CBDecimal.SelectedValueChanged += new System.EventHandler(this.CBDecimal_SelectedValueChanged);
            // 
            // lblSeparator
            // 
            resources.ApplyResources(this.lblSeparator, "lblSeparator");
            this.lblSeparator.Name = "lblSeparator";
            // 
            // lblPreviewTxtBox
            // 
            resources.ApplyResources(this.lblPreviewTxtBox, "lblPreviewTxtBox");
            this.lblPreviewTxtBox.Name = "lblPreviewTxtBox";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // gridEXFieldChooserControl1
            // 
            resources.ApplyResources(this.gridEXFieldChooserControl1, "gridEXFieldChooserControl1");
            this.gridEXFieldChooserControl1.GridEX = this.gridPoints;
            this.gridEXFieldChooserControl1.Name = "gridEXFieldChooserControl1";
            this.gridEXFieldChooserControl1.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Wheat;
            // 
            // gridPoints
            // 
            this.gridPoints.AllowCardSizing = false;
            this.gridPoints.AllowCutCopyPaste = false;
            this.gridPoints.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.gridPoints.AllowFindReplace = false;
            this.gridPoints.AllowRemoveColumns = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridPoints.AlternatingColors = true;
            resources.ApplyResources(this.gridPoints, "gridPoints");
            this.gridPoints.AutomaticSort = false;
            this.gridPoints.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.gridPoints.BoundMode = Janus.Windows.GridEX.BoundMode.Unbound;
            this.gridPoints.ConfigName = null;
            resources.ApplyResources(gridPoints_DesignTimeLayout, "gridPoints_DesignTimeLayout");
            this.gridPoints.DesignTimeLayout = gridPoints_DesignTimeLayout;
            this.gridPoints.GroupByBoxVisible = false;
            this.gridPoints.Name = "gridPoints";
            this.gridPoints.NewRowPosition = Janus.Windows.GridEX.NewRowPosition.BottomRow;
            this.gridPoints.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Wheat;
            this.gridPoints.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowIndex;
            this.gridPoints.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridPoints.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.gridPoints.ColumnVisibleChanged += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridPoints_ColumnVisibleChanged);
            this.gridPoints.ColumnMoved += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridPoints_ColumnMoved);
            // 
            // DlgImportLeveling
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelTotalPoints);
            this.Controls.Add(this.gridEXFieldChooserControl1);
            this.Controls.Add(this.gridPoints);
            this.Controls.Add(this.uiGroupBox1);
            this.Controls.Add(this.labelFileName);
            this.Controls.Add(this.editFileName);
            this.Controls.Add(this.btnFileBrowser);
            this.Controls.Add(this.LblDecimal);
            this.Controls.Add(this.CBSeparator);
            this.Controls.Add(this.CBDecimal);
            this.Controls.Add(this.lblSeparator);
            this.Controls.Add(this.lblPreviewTxtBox);
            this.Controls.Add(this.label1);
            this.Name = "DlgImportLeveling";
            this.Load += new System.EventHandler(this.DlgImportLeveling_Load);
            this.Controls.SetChildIndex(this.editName, 0);
            this.Controls.SetChildIndex(this.labelSectionName, 0);
            this.Controls.SetChildIndex(this.labelDescription, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.buttonOk, 0);
            this.Controls.SetChildIndex(this.editAuthor, 0);
            this.Controls.SetChildIndex(this.labelAuthor, 0);
            this.Controls.SetChildIndex(this.labelDate, 0);
            this.Controls.SetChildIndex(this.editDescription, 0);
            this.Controls.SetChildIndex(this.calendarDate, 0);
            this.Controls.SetChildIndex(this.lblAlert, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.lblPreviewTxtBox, 0);
            this.Controls.SetChildIndex(this.lblSeparator, 0);
            this.Controls.SetChildIndex(this.CBDecimal, 0);
            this.Controls.SetChildIndex(this.CBSeparator, 0);
            this.Controls.SetChildIndex(this.LblDecimal, 0);
            this.Controls.SetChildIndex(this.btnFileBrowser, 0);
            this.Controls.SetChildIndex(this.editFileName, 0);
            this.Controls.SetChildIndex(this.labelFileName, 0);
            this.Controls.SetChildIndex(this.uiGroupBox1, 0);
            this.Controls.SetChildIndex(this.gridPoints, 0);
            this.Controls.SetChildIndex(this.gridEXFieldChooserControl1, 0);
            this.Controls.SetChildIndex(this.labelTotalPoints, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridPoints)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
