/*
 * Runs a dialog that, in import mode, reads point coordinates from a delimited text file or a .COR
 * file into the new document's coordinate or geodetic points, and in export mode only picks a
 * target file. Picking a file calls RefreshPreview, which shows up to ten lines in the grid,
 * estimates the point count and, for .COR files, converts every valid record into a
 * semicolon-separated line. FillControls then guesses the separator and decimal mark from the
 * first line. The order and visibility of the grid columns, kept in visibleColumns, decide which
 * field of a line becomes name, description, X, Y or Z, so a preview must have been built before
 * loading. On OK, after base validation, LoadPointsFromFile or LoadPointsFromCORArray clears the
 * document's points and refills them.
 */
#region -- Using --------------------------------------------------------
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

using Bentley.Internal.MicroStation;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using Bentley.topoGRAPH.Resources.Strings;

using SysaNix;
using CPControls;
using CPGraphic;
using CPGraphic.Document;
using Janus.Data;
using Janus.Windows.EditControls;
using Janus.Windows.GridEX;
using TortaTix.Surveying.Coordinates;
using TortaTix.General;
using System.Globalization;
#endregion

namespace Bentley.topoGRAPH.Dialogs.Coordinates
{
    public partial class DlgImportCoordinates : DlgNewDocument
    {
        #region -- Constant --------------------------------------------------------
        /// <summary>
        /// Upper limit on the raw line count of a file picked in btnFileBrowser_Click. Blank and
        /// comment lines count too, because the check uses File.ReadAllLines before any filtering.
        /// </summary>
        private const int MAX_POINTS = 50000;
        #endregion
    
        #region -- Private members --------------------------------------------------------

        /// <summary>
        /// Set in the constructor. ImportPoints enables preview, file validation and loading;
        /// ExportPoints changes the button text, disables the decimal combo and browses with a
        /// create-file dialog.
        /// </summary>
        private ImportExportCoordinates FormMode;
        /// <summary>
        /// Visible grid columns in display order, rebuilt by RefreshPreview. Field i of every input
        /// line goes to visibleColumns[i], and both loaders read this list, so it stays null until
        /// a preview with at least one line has run.
        /// </summary>
        private List<GridEXColumn> visibleColumns;
        /// <summary>
        /// Set by each RefreshPreview from the file extension and read by OnOK to choose between
        /// LoadPointsFromCORArray and LoadPointsFromFile.
        /// </summary>
        private bool importFromCORFile = false;
        #endregion

        #region -- Accessors --------------------------------------------------------

        /// <summary>
        /// Start folder for the browse dialog. After an import file is picked it becomes that
        /// file's folder, and OnOK stores it in AppCfg.Instance.CoordinatesPath.
        /// </summary>
        public string CoordinatePath { get; set; }
        #endregion

        #region -- Private properties --------------------------------------------------------

        private CPGraphDoc GraphDoc
        {
            get
            {
                // CreatedObj from the base dialog, cast to CPGraphDoc. The Load handler and the
                // loaders use it for the document type, settings, point collections and numbering
                // counter.
                return (CPGraphDoc)CreatedObj;
            }
        }
        #endregion

        #region -- Constructors -------------------------------------------------------------

        public DlgImportCoordinates(ImportExportCoordinates formMode, string startupPath, CPGraphDoc doc,
            string projectFolder, List<string> existingDocs, string defaultName)
            : base(string.Empty, doc, projectFolder, existingDocs, string.Empty, true)
        {
            InitializeComponent();
            // The startup path only sets the first browse folder; editFileName stays empty until a
            // file is picked in btnFileBrowser_Click.
            CoordinatePath = startupPath;
            FormMode = formMode;
        }
        #endregion

        #region -- DlgImportCoordinates_Load --------------------------------------------------------

        private void DlgImportCoordinates_Load(object sender, EventArgs e)
        {
            // The item values are the characters used later. OnOK maps index 0 to '.' and any
            // other index to ',', so this order must match that mapping.
            CBDecimal.Items.Add(DlgImportCoordinatesStrings.String1, '.');
            CBDecimal.Items.Add(DlgImportCoordinatesStrings.String2, ',');

            // Each item value is the char later passed to string.Split. FillControls selects among
            // these values, so any separator it can detect must also be listed here.
            CBSeparator.Items.Add(DlgImportCoordinatesStrings.SemiColon, ';');
            CBSeparator.Items.Add(DlgImportCoordinatesStrings.Comma, ',');
            CBSeparator.Items.Add(DlgImportCoordinatesStrings.Tab, '\t');
            CBSeparator.Items.Add(DlgImportCoordinatesStrings.String3, ' ');
            CBSeparator.Items.Add(DlgImportCoordinatesStrings.Colon, ':');
            CBSeparator.Items.Add(DlgImportCoordinatesStrings.Bar, '|');
            CBSeparator.Items.Add(DlgImportCoordinatesStrings.Hifen, '-');

            // These selections raise SelectedValueChanged, which calls RefreshPreview(true). No
            // file is chosen yet, and silent mode lets TestSelectedFile fail without showing an
            // error.
            CBSeparator.SelectedIndex = 0;
            CBDecimal.SelectedIndex = 0;

            // Captions follow the document type. For Topographic or UTM with an axis notation
            // other than XYZ, the designer captions stay. A type not listed here throws, so the
            // dialog cannot load for it.
            if (GraphDoc.GraphDocType == GraphDocType.Topographic || GraphDoc.GraphDocType == GraphDocType.UTM)
            {
                if (GraphDoc.Settings.AxisNotation == AxisNotation.XYZ)
                {
                    gridPoints.RootTable.Columns["X"].Caption = GlobalStrings.East;
                    gridPoints.RootTable.Columns["Y"].Caption = GlobalStrings.North;
                    gridPoints.RootTable.Columns["Z"].Caption = GlobalStrings.Elevation;
                }
            }
            else if (GraphDoc.GraphDocType == GraphDocType.Geodetic)
            {
                gridPoints.RootTable.Columns["X"].Caption = GlobalStrings.Latitude;
                gridPoints.RootTable.Columns["Y"].Caption = GlobalStrings.Longitude;
                gridPoints.RootTable.Columns["Z"].Caption = GlobalStrings.Elevation;
            }
            else if (GraphDoc.GraphDocType == GraphDocType.Cartesian)
            {
                gridPoints.RootTable.Columns["X"].Caption = "X";
                gridPoints.RootTable.Columns["Y"].Caption = "Y";
                gridPoints.RootTable.Columns["Z"].Caption = "Z";
            }
            else
            {
                throw new Exception(DlgImportCoordinatesStrings.String4);
            }
            // In export mode the preview label is hidden and the decimal combo disabled; the
            // separator combo stays usable.
            if (FormMode == ImportExportCoordinates.ExportPoints)
            {
                buttonOk.Text = DlgImportCoordinatesStrings.String5;
                lblPreviewTxtBox.Visible = false;
                CBDecimal.Enabled = false;
            }
            else
            {
                buttonOk.Text = DlgImportCoordinatesStrings.String6;
            }
            // Cleared so that no count shows until a file has been previewed.
            labelTotalPoints.Text = "";

            // dontValidateName is raised only while editName is cleared and is lowered right
            // after, so the blank name is set with that flag on.
            dontValidateName = true;
            editName.Text = "";
            dontValidateName = false;
        }
        #endregion

        #region -- TestSelectedFile --------------------------------------------------------

        /// <summary>
        /// Returns true only when editFileName holds a path that exists. silentMode suppresses the
        /// error messages, which matters for the preview refreshes raised by combo and grid events.
        /// </summary>
        private bool TestSelectedFile(bool silentMode = false)
        {
            if (editFileName.Text.Length == 0)
            {
				if (!silentMode)
				{
					CPUserMessage.ShowError(DlgImportCoordinatesStrings.String7);
				}
                return false;
            }
            if (!File.Exists(editFileName.Text))
            {
				if (!silentMode)
				{
					CPUserMessage.ShowError(DlgImportCoordinatesStrings.String8 + " " + editFileName.Text + " " + DlgImportCoordinatesStrings.String9);
				}
                return false;
            }
            return true;
        }
        #endregion

        #region -- WriteTotalPoints --------------------------------------------------------

        /// <summary>
        /// A total of zero blanks the label instead of printing a count, so a failed or empty
        /// preview leaves no stale number.
        /// </summary>
        private void WriteTotalPoints(int total)
        {
            if (total == 0)
            {
                labelTotalPoints.Text = "";
                return;
            }

            labelTotalPoints.Text = DlgImportCoordinatesStrings.TotalPoints + CPFormatter.FormatValue(total, 0);

        }
        #endregion
        
        #region -- RefreshPreview --------------------------------------------------------  

        /// <summary>
        /// First non-comment line of the last non-.COR preview, read by FillControls. It is reset
        /// on every refresh and stays empty for .COR files, so FillControls then falls back to '.'
        /// and ';'.
        /// </summary>
        string firstLine = "";
        /// <summary>
        /// Converted .COR records from FormatCorFile. They are filled during the preview and later
        /// loaded in full by LoadPointsFromCORArray, so the points loaded are those of the last
        /// preview.
        /// </summary>
        List<string> linesFromCorFile = new List<string>();
        /// <summary>
        /// Rebuilds the grid preview from the first ten data lines of the chosen file and updates
        /// the point count. It also sets importFromCORFile, firstLine, linesFromCorFile and
        /// visibleColumns, which FillControls and the loaders read.
        /// </summary>
        private void RefreshPreview(bool silentMode = false)
        {
            // The count is cleared first, so an early return for a missing file leaves the label
            // empty.
            WriteTotalPoints(0);
            if (!TestSelectedFile(silentMode))
            {
                return;
            }

            firstLine = "";
            List<string> lines = new List<string>();

            // The extension is compared in upper case, so ".cor" and ".COR" both take the
            // conversion path.
            string fileType = Path.GetExtension(editFileName.Text).ToUpper();

            if (fileType == ".COR") //format coordinate file from assis survey
            {
                importFromCORFile = true;
                // Converted .COR lines always use ';' and '.', so both combos are locked while
                // such a file is selected.
                CBDecimal.Enabled = CBSeparator.Enabled = false;

                linesFromCorFile = FormatCorFile(editFileName.Text);
                // For .COR files the count is exact, since every valid record has already been
                // converted.
                WriteTotalPoints(linesFromCorFile.Count);
                
                for (int i = 0; i < linesFromCorFile.Count; i++)
                {
                    lines.Add(linesFromCorFile[i]);
                    if (lines.Count == 10)	// show only the first 10 lines (preview)
                    {
                        break;
                    }
                }
            }
            else
            {
                importFromCORFile = false;
                // read the first lines just to show the amount of items...
                StreamReader sr = new StreamReader(editFileName.Text, System.Text.Encoding.Default);
                // Reading stops after ten data lines. The reader's BaseStream length is then used
                // below for the estimate, without reading the rest of the file.
                while (sr.EndOfStream == false)
                {
                    string lineRead = sr.ReadLine().Trim();
                    // After trimming, empty lines and lines starting with '#' or ';' are skipped,
                    // the same rule LoadPointsFromFile applies.
                    if (lineRead.Length > 0 && lineRead[0] != '#' && lineRead[0] != ';') // igonre comments
                    {
                        if (firstLine == "")
                        {
                            firstLine = lineRead;
                        }
                        lines.Add(lineRead);
                        if (lines.Count == 10)	// show only the first 10 lines (preview)
                        {
                            break;
                        }
                    }
                }
                // write the total file items, its calcule follow the first 10 items mean
                int totalOfCharacteres = 0;
                foreach (string line in lines)
                {
                    totalOfCharacteres += line.Length;
                }

                // The estimate is the file length in bytes divided by the integer average length
                // of the sampled lines. Example: ten lines totalling 305 characters give an
                // average of 30, and a 3000-byte file then shows 100 points. The sampled lines are
                // trimmed and non-empty, so the average is at least 1 and the divisor is never
                // zero.
                if (lines.Count > 0 && totalOfCharacteres > 0)
                {
                    WriteTotalPoints((int)(sr.BaseStream.Length / (totalOfCharacteres / lines.Count)));
                }
                else
                {
                    WriteTotalPoints(0);
                }
            }


            if (lines.Count > 0)
            {
                // The separator is read from the combo at each refresh, so changing it re-splits
                // the same lines.
                char separator = Convert.ToChar(CBSeparator.SelectedValue);
                try
                {
                    //clear the grid
                    gridPoints.ClearItems();

                    //1.	montar um vetor com as colunas visíveis na ordem correta
                    visibleColumns = new List<GridEXColumn>(gridPoints.RootTable.Columns.Count);
                    // Five slots indexed by each column's Position put the columns in display
                    // order; hidden columns are then removed.
                    visibleColumns.Add(null);
                    visibleColumns.Add(null);
                    visibleColumns.Add(null);
                    visibleColumns.Add(null);
                    visibleColumns.Add(null);
                    foreach (GridEXColumn col in gridPoints.RootTable.Columns)
                    {
                        visibleColumns[col.Position] = col;
                    }

                    // Walking backward means RemoveAt never shifts entries that are still to be
                    // checked.
                    for (int i = visibleColumns.Count - 1; i >= 0; i--)
                    {
                        if (!visibleColumns[i].Visible)
                        {
                            visibleColumns.RemoveAt(i);
                        }
                    }
                    //2.	montar um vetor para cada ponto, na ordem das colunas visíveis, e adicioná-lo no grid
                    foreach (string line in lines)
                    {
                        // Example: with visible columns Name, X, Y, Z, the line "P1;10.5;20.3;5.0"
                        // fills Name=P1, X=10.5, Y=20.3 and Z=5.0. Fields beyond the last visible
                        // column are dropped, and a line with fewer fields leaves the later cells
                        // empty.
                        string[] cols = line.Split(separator);
                        GridEXRow r = gridPoints.AddItem();
                        r.BeginEdit();
                        int IndVisibleColumn = 0;
                        for (int i = 0; i < cols.Length; i++)
                        {
                            if (i < visibleColumns.Count)
                            {
                                // IndVisibleColumn advances together with i, so field i always
                                // lands in visible column i; the break stops once every visible
                                // column is filled.
                                r.Cells[visibleColumns[IndVisibleColumn].Key].Value = cols[i];
                                if (++IndVisibleColumn >= visibleColumns.Count)
                                {
                                    break;
                                }
                            }
                        }
                        r.EndEdit();
                    }
                }
                catch (Exception e)
                {
                    // Errors while filling the grid are shown even in silent mode, because
                    // silentMode only reaches TestSelectedFile.
                    CPUserMessage.ShowError(e.Message);
                }
            }
            else
            {
                // This warning for a file without data lines is likewise shown even when
                // silentMode is true.
                CPUserMessage.ShowWarning(DlgImportCoordinatesStrings.String10);
            }
        }
        #endregion

        #region -- btnFileBrowser_Click --------------------------------------------------------

        private void btnFileBrowser_Click(object sender, EventArgs e)
        {
            MSDocumentOpenDialogParams parameters = new MSDocumentOpenDialogParams();
            parameters.SetDefaultDir(CoordinatePath);

            MSDocument document;
            // Export mode opens a dialog for a new file. Import mode opens an existing file
            // read-only from the design-file list.
            if (FormMode == ImportExportCoordinates.ExportPoints)
            {
                document = MSDocumentManager.GetInstance().CreateNewDocumentDialog(parameters, MSDocumentCreateOptions.ReferenceFile);
            }
            else
            {
                document = MSDocumentManager.GetInstance().OpenDocumentDialog(parameters, FileListAttr.DESIGN_FILES, MSDocumentOpenMode.ReadOnly);
            }

            try
            {
                // A null document means the dialog was cancelled, and nothing changes.
                if (document != null) //user interrupted the search
                {
                    // Every line, blank and comment lines included, counts toward MAX_POINTS. A
                    // file over the limit is rejected before the file name or preview changes.
                    int nrPoints = File.ReadAllLines(document.GetFileName()).Length;
                    if (nrPoints > MAX_POINTS)
                    {
                        CPUserMessage.ShowError(
                            string.Format(CoordinatesStrings.Point_limit_exceeded, nrPoints, MAX_POINTS));
                    }
                    else
                    {
                        if (document.IsReadOnly())
                        {
                            document.FetchByOptions(MSDocumentFetchOptions.Default);
                        }

                        MSDocumentMoniker moniker = document.GetMoniker();

                        if (moniker != null)
                        {
                            // The moniker's file name is preferred, with the document's own file
                            // name as the fallback when that is null.
                            editFileName.Text = moniker.GetFileName() ?? document.GetFileName();
                            //se usuario nao alterou o nome, atualizar automaticamente usando o mesmo nome do arquivo
                            if (string.Compare(editName.Text, editFileName.Text, true) != 0)
                            {
                                // The comparison is made against the full path, ignoring case, so
                                // any name that differs from that path is replaced by the bare
                                // file name.
                                editName.Text = Path.GetFileNameWithoutExtension(editFileName.Text);
                            }

                            // RefreshPreview must run before FillControls, which reads firstLine
                            // and needs the grid rows that the preview adds.
                            if (FormMode == ImportExportCoordinates.ImportPoints)
                            {
                                RefreshPreview();
                                FillControls();
                                CoordinatePath = Path.GetDirectoryName(editFileName.Text);
                            }

                            // The moniker is released here; the document itself is disposed in the
                            // finally block on every path.
                            moniker.Dispose();
                        }
                    }
                }
            }
            catch (IOException)
            {
                // An IOException, such as one from reading a file that another process holds, ends
                // in a message naming the file.
                CPUserMessage.ShowError(string.Format(CoordinatesStrings.FileAlreadyBeingUsed, document != null ? document.GetFileName() : string.Empty));
            }
            finally
            {
                if (document != null)
                {
                    document.Dispose();
                }
            }
        }
        #endregion       

        #region -- FillControls --------------------------------------------------------

        /// <summary>
        /// Guesses the decimal mark and the field separator from firstLine and selects them in the
        /// combos. It does nothing when the grid has no columns or no rows.
        /// </summary>
        private void FillControls()
        {
            if (gridPoints.RootTable.Columns.Count < 1 || gridPoints.GetRows().Length < 1)
            {
                return;
            }

            // '@' marks "not found yet"; each value is set by its first matching character and
            // then kept. Example: "P1;10.5;20.3" gives ';' and '.', and "P1 10,5 20,3" gives ' '
            // and ','.
            char separator = '@';
            char decimalmark = '@';
            for (int i = 0; i < firstLine.Length; i++)
            {
                if (decimalmark == '@')
                {
                    if (firstLine[i] == '.' || firstLine[i] == ',')
                    {
                        decimalmark = firstLine[i];
                    }
                }

                if (separator == '@')
                {
                    if (firstLine[i] == ';' || 
                        firstLine[i] == '\t' ||
                        firstLine[i] == ' ' || 
                        firstLine[i] == ':' || 
                        firstLine[i] == '|' || 
                        firstLine[i] == '-' ||
                        firstLine[i] == ',')
                    {
                        separator = firstLine[i];
                    }
                }
            }
            // Values that were not found fall back to '.' and ';'. A changed selection raises
            // SelectedValueChanged, which refreshes the preview silently.
            CBDecimal.SelectedValue = decimalmark == '@' ? '.' : decimalmark;
            CBSeparator.SelectedValue = separator == '@' ? ';' : separator;
        }
        #endregion     

        #region -- ValidateControls --------------------------------------------------------

        /// <summary>
        /// After the base check, import mode also requires an existing file, with an error shown
        /// otherwise, and a non-empty name. Export mode passes on the base check alone.
        /// </summary>
        protected override bool ValidateControls()
        {
            if (!base.ValidateControls()) //check if there is already a document with the same name
            {
                return false;
            }

            if (FormMode == ImportExportCoordinates.ImportPoints)
            {
                if (!TestSelectedFile())
                {
                    return false;
                }

                if (editName.Text.Length < 1)
                {
                    CPUserMessage.ShowError(DlgImportCoordinatesStrings.String12);
                    return false;
                }
            }
            return true;
        }
        #endregion
        
        #region -- OnOK --------------------------------------------------------

        /// <summary>
        /// Returns false to keep the dialog open when base.OnOK or loading fails. On success in
        /// either mode, CoordinatePath is stored in AppCfg.
        /// </summary>
        protected override bool OnOK()
        {
            //base.OnOK loads the new doc and validate it trough ValidateControls method
            if (!base.OnOK())
            {
                return false;
            }

            char separator = Convert.ToChar(CBSeparator.SelectedValue);
            Cursor.Current = Cursors.WaitCursor;

            if (FormMode == ImportExportCoordinates.ImportPoints)
            {
                // Index 0 is the '.' entry added in the Load handler; any other index maps to ','.
                char decimalmark = CBDecimal.SelectedIndex == 0 ? '.' : ',';
                try
                {
                    bool success = false;
                    // importFromCORFile reflects the most recent preview, so the loader matches
                    // the file that was last refreshed.
                    if (importFromCORFile)
                    {
                        success = LoadPointsFromCORArray(decimalmark, separator);
                    }
                    else
                    {
                        success = LoadPointsFromFile(decimalmark, separator);
                    }

                    if (!success)
                        return false;
                }
                catch (CPException e)
                {
                    // CPException and FileLoadException are shown and keep the dialog open; the
                    // loaders catch other exceptions themselves.
                    CPUserMessage.ShowError(e.Message);
                    return false;
                }
                catch (FileLoadException e)
                {
                    CPUserMessage.ShowError(e.Message);
                    return false;
                }
        }

            AppCfg.Instance.CoordinatesPath = CoordinatePath;
            return true;
        }
        #endregion


        #region -- LoadPointsFromFile --------------------------------------------------------

        /// <summary>
        /// Reads the whole text file and replaces the document's points with one point per data
        /// line, mapping fields through visibleColumns as the preview does. Returns false after
        /// showing a message at the first failing line.
        /// </summary>
        private bool LoadPointsFromFile(char _decSep, char _fieldsSep)
        {
            int loadedCount = 0; //reset counter of load positions
            string filename = editFileName.Text;
            string line = "";

            try
            {
                int nEmptyNames = 0;
                using (var sr = new StreamReader(filename, System.Text.Encoding.Default))
                {
                    FileInfo fi = new FileInfo(filename);
                    System.Globalization.NumberFormatInfo numberFormatinfo = null;

                    CultureInfo culture = System.Globalization.CultureInfo.CurrentUICulture;
                    // The number format of the current UI culture is cloned and given the chosen
                    // decimal mark, with the other character as group separator. So "1,234.5"
                    // parses with '.', and "1.234,5" parses with ','.
                    numberFormatinfo = (System.Globalization.NumberFormatInfo)culture.NumberFormat.Clone();
                    numberFormatinfo.NumberDecimalSeparator = _decSep.ToString();
                    if (numberFormatinfo.NumberDecimalSeparator == ".")
                    {
                        numberFormatinfo.NumberGroupSeparator = ",";
                    }
                    else if (numberFormatinfo.NumberDecimalSeparator == ",")
                    {
                        numberFormatinfo.NumberGroupSeparator = ".";
                    }

                    bool firstItem = true;

                    // The whole text is read at once; fileSize and fileBytesRead are character
                    // positions within completeFile.
                    string completeFile = sr.ReadToEnd();
                    long fileSize = completeFile.Length;
                    int fileBytesRead = 0;

                    //Clear geodetic/coordinates points
                    if (GraphDoc is CPGraphDocGeodetic)
                    {
                        (GraphDoc as CPGraphDocGeodetic).GeodeticPoints.Clear();
                    }
                    else
                    {
                        (GraphDoc as CPGraphDocCoordinates).CoordinatePoints.Clear();
                    }

                    // The counter restarts at 1 and is then raised past the largest numeric name
                    // read, or past the last renumbered value.
                    GraphDoc.PointNumberCounter = 1;

                    int newPointNumber = 1;
                    while (fileBytesRead < fileSize)
                    {
                        // Each pass takes the text up to the next '\n', or to the end when no
                        // newline remains, then strips '\r' and trims. CRLF and LF files therefore
                        // split the same way.
                        int lastRead = completeFile.IndexOf('\n', fileBytesRead); //ler pontos pulando a numeração porque pode não ser consecutiva
                        if (lastRead < 0)
                        {
                            lastRead = (int)fileSize;
                        }
                        line = completeFile.Substring(fileBytesRead, lastRead - fileBytesRead).Replace("\r", "").Trim();
                        fileBytesRead = lastRead + 1;

                        // As in the preview, lines are trimmed and '#' or ';' comment lines are
                        // skipped.
                        if (line == string.Empty || line[0] == '#' || line[0] == ';')
                        {
                            continue; //ignore empty lines and comments
                        }

                        string pointName = "";
                        string pointDescription = "";
                        // +∞ marks a coordinate that got no field, for example when Z is hidden or
                        // a line has fewer fields than there are visible columns.
                        double x = double.PositiveInfinity;
                        double y = double.PositiveInfinity;
                        double z = double.PositiveInfinity;
                        //latitude and longitude were strings because for geodetic they have a specific format
                        string latitude = "";
                        string longitude = "";

                        // Field i maps to visibleColumns[i]; empty fields keep their defaults.
                        string[] cols = line.Split(_fieldsSep);
                        for (int i = 0; i < cols.Length; i++)
                        {
                            if (i < visibleColumns.Count)
                            {
                                if (cols[i].Length > 0)
                                {
                                    if (visibleColumns[i].Key == "Name")
                                    {
                                        pointName = cols[i];
                                        //calculate the new number for the next added

                                        if (CPUtils.IsNumeric(pointName, numberFormatinfo.NumberDecimalSeparator))
                                        {
                                            // Example: names 5, 12 and 7 leave PointNumberCounter
                                            // at 13.
                                            int readNumber = int.Parse(pointName, numberFormatinfo);
                                            if (readNumber >= GraphDoc.PointNumberCounter)
                                                GraphDoc.PointNumberCounter = readNumber + 1;
                                        }
                                    }
                                    else if (visibleColumns[i].Key == "Description")
                                    {
                                        pointDescription = cols[i];
                                    }
                                    else if (visibleColumns[i].Key == "X")
                                    {
                                        // In geodetic documents X and Y are kept as text for
                                        // CreateGeodeticPoint, which accepts decimal or
                                        // degree-minute-second forms, so x and y stay +∞ there.
                                        if (GraphDoc.GraphDocType == GraphDocType.Geodetic)
                                            latitude = cols[i];
                                        else
                                            x = double.Parse(cols[i], numberFormatinfo);
                                    }
                                    else if (visibleColumns[i].Key == "Y")
                                    {
                                        if (GraphDoc.GraphDocType == GraphDocType.Geodetic)
                                            longitude = cols[i];
                                        else
                                            y = double.Parse(cols[i], numberFormatinfo);
                                    }
                                    else if (visibleColumns[i].Key == "Z")
                                    {
                                        z = double.Parse(cols[i], numberFormatinfo);
                                    }
                                }
                            }
                        }
                        // The translation point uses the first point's x and y, with z set to 0.
                        if (firstItem)
                        {
                            firstItem = false;
                            //redefine translation point to the first point loaded to fit the points in view dialog
                            GraphDoc.SetTranslationPoint(new TortaTix.Point.CPPoint3D(x, y, 0));
                        }
                        if (pointName == null || pointName == string.Empty)
                        {
                            nEmptyNames++;
                        }
                        // Renumbering replaces each name with 1, 2, 3 and so on. After three
                        // points newPointNumber is 4, and the counter is at least 4.
                        if (checkRenumber.Checked)
                        {
                            pointName = string.Format("{0}", newPointNumber++);
                            if (newPointNumber > GraphDoc.PointNumberCounter)
                                GraphDoc.PointNumberCounter = newPointNumber;
                        }
                        if (GraphDoc.GraphDocType == GraphDocType.Geodetic)
                        {
                            // A null return means CreateGeodeticPoint has already shown a format
                            // message. Loading stops, and the points added so far stay in the
                            // document.
                            CPGeodeticPoint gp = CreateGeodeticPoint(pointName, pointDescription, latitude, longitude, z);
                            if (gp == null)
                                return false;
                            (GraphDoc as CPGraphDocGeodetic).GeodeticPoints.Add(gp);
                        }
                        else
                        {
                            (GraphDoc as CPGraphDocCoordinates).CoordinatePoints.Add(new CPCoordinate(pointName, pointDescription, x, y, z));
                        }
                        loadedCount++;
                    }
                }
            }
            catch (System.OutOfMemoryException e)
            {
                // The whole file is held in memory as one string, so running out of memory ends
                // the import with a message.
                CPUserMessage.ShowError(DlgImportCoordinatesStrings.String14);
                return false;
            }
            catch (System.FormatException e)
            {
                // loadedCount is the number of points added before the failing line, and line
                // holds that line's text.
                CPUserMessage.ShowError(DlgImportCoordinatesStrings.String13 + " " + loadedCount + ": " + line + "\n" + DlgImportCoordinatesStrings.IncorrectFormat);
                return false;
            }
            catch (Exception e)
            {
                CPUserMessage.Show(e.Message, MessageType.Error);
                return false;
            }
            return true;
        }
        #endregion

        #region -- gridPoints_ColumnVisibleChanged --------------------------------------------------------

        /// <summary>
        /// Keeps X and Y visible and ties renumbering to the Name column, then silently refreshes
        /// the preview so it follows the new layout.
        /// </summary>
        private void gridPoints_ColumnVisibleChanged(object sender, ColumnActionEventArgs e)
        {
            if (!e.Column.Visible)
            {
                // Hiding X or Y is undone, and the handler returns without a refresh.
                if (e.Column.Key == "X" || e.Column.Key == "Y")
                {
                    //don't allow to hide X or Y
                    e.Column.Visible = true;
                    return;
                }
            }
			if (e.Column.Key == "Name")
			{
				// Without a Name column the points need generated names, so renumbering is forced
				// on and locked. Showing Name again unlocks the box and clears it.
				if (!e.Column.Visible)
				{
					checkRenumber.Checked = true;
					checkRenumber.Enabled= false;
				}
				else
				{
					checkRenumber.Checked = false;
					checkRenumber.Enabled = true;
				}
			}
            RefreshPreview(true);
        }
        #endregion

        #region -- gridPoints_ColumnMoved & children --------------------------------------------------------

        private void gridPoints_ColumnMoved(object sender, ColumnActionEventArgs e)
        {
            // Moving a column changes the order in visibleColumns, so the preview is rebuilt to
            // remap the fields.
            RefreshPreview(true);
        }
        private void checkRenumber_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void CBSeparator_SelectedValueChanged(object sender, EventArgs e)
        {
            // The new separator re-splits the preview lines and decides how the loaders later
            // split each line.
            RefreshPreview(true);
        }

        private void CBDecimal_SelectedValueChanged(object sender, EventArgs e)
        {
            // The preview does not use the decimal mark; the refresh re-reads the file with the
            // current settings.
            RefreshPreview(true);
        }
        #endregion
        
        #region -- FormatCorFile --------------------------------------------------------

        /// <summary>
        /// Converts .COR records into lines of the form "name;description;east;north;elevation"
        /// with '.' decimals. It returns them and also stores them in linesFromCorFile. Read errors
        /// are shown, and the lines converted so far are returned.
        /// </summary>
        List<string> FormatCorFile(string filePath)
        {

            StreamReader file = new StreamReader(editFileName.Text);
            linesFromCorFile = new List<string>();
            try
            {
                while (!file.EndOfStream)
                {
                    string line = file.ReadLine().Trim();
                    //igonre comments and invalid lines
                    if (line.Length == 0 || line[0] != '&')
                    {
                        continue;
                    }
                    // extract point number
                    line = line.Remove(0, 1);
                    //XXXXXXX | XXXXXXXXXX | AABBBBCCCC | WXXXXXXXYYYYYYY | ZZZZZ
                    string[] itens = line.Split('|');
                    // A valid record has exactly six '|' fields after the leading '&' is removed,
                    // and fields 2, 3 and 4 must be numeric. Other lines are skipped without a
                    // message.
                    if (itens.Length == 6 && CPUtils.IsNumeric(itens[2], ".") && CPUtils.IsNumeric(itens[3], ".") && CPUtils.IsNumeric(itens[4], "."))
                    {
                        StringBuilder strLine = new StringBuilder();

                        strLine.Append(itens[0]);
                        strLine.Append(";");
                        strLine.Append(itens[1]);
                        strLine.Append(";");
                        // Field 3 divided by 10000 gives east, field 2 divided by 10000 gives
                        // north, and field 4 divided by 1000 gives elevation, each written with
                        // four decimals in en-US format. Example: "1234567890" becomes
                        // 123456.7890, and "12345" becomes 12.3450.
                        strLine.Append((Convert.ToDouble(itens[3]) / (10000)).ToString("F4", CultureInfo.CreateSpecificCulture("en-us")));					//Easting
                        strLine.Append(";");
                        strLine.Append((Convert.ToDouble(itens[2]) / (10000)).ToString("F4", CultureInfo.CreateSpecificCulture("en-us")));					//Northing
                        strLine.Append(";");
                        strLine.Append((Convert.ToDouble(itens[4]) / (1000)).ToString("F4", CultureInfo.CreateSpecificCulture("en-us")));					//Elevation
                        // Each line keeps a trailing "\r\n". The last field still parses, because
                        // the default style of double.Parse allows trailing white space.
                        strLine.Append("\r\n");

                        linesFromCorFile.Add(strLine.ToString());
                    }
                }
            }
            catch (InsufficientMemoryException e)
            {
                CPUserMessage.ShowError(DlgImportCoordinatesStrings.String14 + e.Message);
            }
            catch (Exception e)
            {
                CPUserMessage.ShowError(DlgImportCoordinatesStrings.String15 + e.Message);
            }
            finally
            {
                // The reader is closed on every path, including after a shown error.
                file.Close();
            }
            return linesFromCorFile;
        }
        #endregion

        #region -- LoadPointsFromCORArray --------------------------------------------------------

        /// <summary>
        /// Loads the converted .COR lines from the last preview into the coordinate points, mapping
        /// fields by position in visibleColumns just as LoadPointsFromFile does. The grid column
        /// order therefore decides which converted value becomes X, Y or Z.
        /// </summary>
        private bool LoadPointsFromCORArray(char _decSep, char _fieldsSep)
        {
            bool firstItem = true;

            int loadedCount = 0;
            System.Globalization.NumberFormatInfo numberFormatinfo = null;

            CultureInfo culture = System.Globalization.CultureInfo.CurrentUICulture;
            numberFormatinfo = (System.Globalization.NumberFormatInfo)culture.NumberFormat.Clone();
            // Only the decimal separator is replaced here; the group separator stays the culture's
            // own. The decimal combo is locked for .COR files, so its current selection decides
            // whether the '.' values parse.
            numberFormatinfo.NumberDecimalSeparator = _decSep.ToString();
            string line = "";

            try
            {
                (GraphDoc as CPGraphDocCoordinates).CoordinatePoints.Clear();
                // Points are cleared and numbering restarts, so a second OK would not duplicate
                // points.
                GraphDoc.PointNumberCounter = 1;
                foreach (string lineRead in linesFromCorFile)
                {
                    if (lineRead == string.Empty)
                    {
                        continue;
                    }
                    line = lineRead;
                    string pointName = "";
                    string pointDescription = "";
                    double x = double.PositiveInfinity;
                    double y = double.PositiveInfinity;
                    double z = double.PositiveInfinity;

                    // The lines were built with ';', which FillControls selects for .COR previews,
                    // so each normally splits into five fields.
                    string[] cols = lineRead.Split(_fieldsSep);
                    for (int i = 0; i < cols.Length; i++)
                    {
                        if (i < visibleColumns.Count)
                        {
                            if (cols[i].Length > 0)
                            {
                                if (visibleColumns[i].Key == "Name")
                                {
                                    pointName = cols[i];
                                    //calculate the new number for the next added
                                    if (CPUtils.IsNumeric(pointName, numberFormatinfo.NumberDecimalSeparator))
                                    {
                                        int readNumber = int.Parse(pointName, numberFormatinfo);
                                        if (readNumber >= GraphDoc.PointNumberCounter)
                                            GraphDoc.PointNumberCounter = readNumber + 1;
                                    }
                                }
                                else if (visibleColumns[i].Key == "Description")
                                {
                                    pointDescription = cols[i];
                                }
                                else if (visibleColumns[i].Key == "X")
                                {
                                    x = double.Parse(cols[i], numberFormatinfo);
                                }
                                else if (visibleColumns[i].Key == "Y")
                                {
                                    y = double.Parse(cols[i], numberFormatinfo);
                                }
                                else if (visibleColumns[i].Key == "Z")
                                {
                                    z = double.Parse(cols[i], numberFormatinfo);
                                }
                            }
                        }
                    }
                    if (firstItem)
                    {
                        firstItem = false;
                        //redefine translation point to the first point loaded to fit the points in view dialog
                        GraphDoc.SetTranslationPoint(new TortaTix.Point.CPPoint3D(x, y, 0));
                    }
                    (GraphDoc as CPGraphDocCoordinates).CoordinatePoints.Add(new CPCoordinate(pointName, pointDescription, x, y, z));
                    loadedCount++;
                }
                // Renumbering here runs once after all points are added, over the whole collection
                // in order. With four points the names become 1 to 4, and the counter is raised to
                // at least 5.
                if (checkRenumber.Checked)
                {
                    int i = 1;
                    foreach (CPCoordinate coord in (GraphDoc as CPGraphDocCoordinates).CoordinatePoints)
                    {
                        coord.Name = string.Format("{0}", i++);
                    }
                    if (i > GraphDoc.PointNumberCounter)
                        GraphDoc.PointNumberCounter = i;
                }
            }
            catch (System.FormatException e)
            {
                CPUserMessage.ShowError(DlgImportCoordinatesStrings.String13 + " " + loadedCount + ": " + line + "\n" + e.Message);
                return false;
            }
            catch (Exception e)
            {
                CPUserMessage.Show(e.Message, MessageType.Error);
                return false;
            }
            return true;
        }
        #endregion

        #region -- CreateGeodeticPoint --------------------------------------------------------

        /// <summary>
        /// Create a geodetic point from the format of latitude and longitude
        /// </summary>
        /// <param name="name"></param>
        /// <param name="description"></param>
        /// <param name="strLatitude">Decimal (D.DDDDD) or Sexagesimal DMS (D° M' S).</param>
        /// <param name="strLongitude">Decimal (D.DDDDD) or Sexagesimal DMS (D° M' S).</param>
        /// <param name="elevation"></param>
        /// <returns></returns>
        private CPGeodeticPoint CreateGeodeticPoint(string name, string description,
            string strLatitude, string strLongitude, double elevation)
        {
            CPAngle latitude = null;
            CPAngle longitude = null;
            string error = "";

            // Leading '-' characters are trimmed from both values before either form is parsed.
            strLatitude = strLatitude.TrimStart('-');
            strLongitude = strLongitude.TrimStart('-');

            try
            {
                // Text containing '°' must also contain both ' and " and is parsed by
                // CPAngle(string, true). Text without '°' must contain '.' and be numeric with '.'
                // decimals, and it is passed to CPAngle.GmsToRadian as an invariant-culture
                // number. Anything else, such as "45" or "45°30'", leaves the angle null.
                if (strLatitude.Contains("°"))
                {
                    if (strLatitude.Contains("'") && strLatitude.Contains("\""))
                    {
                        latitude = new CPAngle(strLatitude, true);
                    }
                }
                else if (strLatitude.Contains(".") && CPUtils.IsNumeric(strLatitude, "."))
                {
                    double radLat = CPAngle.GmsToRadian(Convert.ToDouble(strLatitude, CultureInfo.InvariantCulture));
                    latitude = new CPAngle(radLat);
                }
            }
            catch
            {
                // An exception while parsing becomes a null angle, which is reported as a format
                // error below.
                latitude = null;
            }

            if (latitude == null)
                error = DlgImportCoordinatesStrings.LatitudeWrongFormat;

            // Longitude is checked only when latitude passed, so at most one error message is
            // shown per point.
            if (error == "")
            {
                try
                {
                    if (strLongitude.Contains("°"))
                    {
                        if (strLongitude.Contains("'") && strLongitude.Contains("\""))
                        {
                            longitude = new CPAngle(strLongitude, true);
                        }
                    }
                    else if (strLongitude.Contains(".") && CPUtils.IsNumeric(strLongitude, "."))
                    {
                        double radLon = CPAngle.GmsToRadian(Convert.ToDouble(strLongitude, CultureInfo.InvariantCulture));
                        longitude = new CPAngle(radLon);
                    }
                }
                catch
                {
                    longitude = null;
                }

                if (longitude == null)
                    error = DlgImportCoordinatesStrings.LongitudeWrongFormat;
            }

            if (error.Length > 0)
            {
                CPUserMessage.Show(error, MessageType.Error);
                // On a format error null is returned after the message, and the caller stops the
                // import.
                return null;
            }
            // Elevation is passed through unchanged, so a hidden or empty Z column reaches the
            // point as +∞.
            return new CPGeodeticPoint(name, description, latitude, longitude, elevation);
        }
        #endregion

    }
}
