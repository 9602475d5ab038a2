/*
 * Turns a survey data file into a new field book or coordinate document for the current project,
 * using metadata the user types in. InitializeFormatTabPage prepares the page in one of two modes:
 * right after reception, where the file name is supplied and the format radios are locked, or for
 * a file the user picks from the survey folder. Every input handler routes through
 * EnableDisableFormatNextButton, which recomputes whether Next is allowed from dataType,
 * currentDataFileName and the text fields. InitiateDataFormatting creates the document, appends it
 * to the per-type array and dispatches on selectedModel to a format routine sharing ma_oszBuffer,
 * removing the document again on failure. ClenUpFieldBookDoc then prunes empty entries from a
 * field book document.
 */
namespace Bentley.topoGRAPH.Dialogs.Surveying.Communication;

using System.Windows.Forms;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using Bentley.Geometry;
using SysaNix;
using TortaTix;
using TortaTix.Surveying;
using CPGraphic;
using CPGraphic.Document;
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.IO;
using System.Text;
using static System.Math;
using Bentley.topoGRAPH.Support;
using Bentley.ECObjects;

public partial class DlgCommunicationWizard : DlgParent
{
    //Tabpage1 Login (Operator,Equipment, Acq Date?, File) Data Collector model
    //Tabpage2 Format path, field book / coordinates, translate codes 
    //Tabpage3 Import Info Job, Doc Name, Author, Description

    void InitializeFormatTabPage(string currentDataFileName)
    {
        // Control.Invoke runs the delegate synchronously on the thread that owns the button, so
        // Next is already disabled before the page is filled in.
        buttonNext.Invoke(new EventHandler(delegate
        {
            buttonNext.Enabled = false;
        }));

        editFormatPath.Text = AppCfg.Instance.SurveyPath;

        // The name is passed on so that, when it is non-empty, the first listed file comes up
        // already selected.
        FillListViewDataFile(currentDataFileName);
        FillComboBoxEquipment();

        // A non-empty file name means the page is formatting data just received; this flag must be
        // set before EnableDisableControls at the call below reads it.
        formatOnReception = currentDataFileName.Length > 0;

        if (!formatOnReception)
        {
            // In manual mode nothing is preselected, and every job and document field starts empty
            // so the user must supply them.
            listViewDataFile.SelectedIndices.Clear();

            editJob.Text = "";
            editOperator.Text = "";
            comboBoxEquipment.Text = "";

            calendarDate.Value = new DateTime();

            editDocName.Text = "";
            editAuthor.Text = "";
            editDescription.Text = "";
        }

        // Runs after formatOnReception is known, because the angle and code-translation settings
        // are either copied from the reception page or left editable depending on it.
        EnableDisableControls();
        if (formatOnReception)
        {
            // The file is fixed by the reception, so the user may not pick another.
            listViewDataFile.Enabled = false;

            FillFirstJobData();

            // The radios mirror dataType; any value other than FIELDBOOK shows as coordinate
            // format.
            radioFieldBookFormat.Checked = dataType == ReceivingDataType.FIELDBOOK;
            radioCoordinateFormat.Checked = (dataType != ReceivingDataType.FIELDBOOK);

            // Both format radios are locked so the output type cannot drift from what was
            // received.
            radioFieldBookFormat.Enabled = false;
            radioCoordinateFormat.Enabled = false;
        }
        else
        {
            editJob.Text = "";
            editDocName.Text = "";
        }
    }

    #region Métodos relacionados a exportação de dados

    /// <summary>
    /// Angle-unit and code-translation controls start disabled and are only turned on for the S600,
    /// S500 and C100 models outside reception mode.
    /// </summary>
    void EnableDisableControls()
    {
        groupAngleType.Enabled = false;
        chkTranslateCodesFormat.Enabled = false;

        if (selectedModel == DataColectorModel.S600 ||
            selectedModel == DataColectorModel.S500 ||
            selectedModel == DataColectorModel.C100)
        {
            if (formatOnReception)
            {
                // On reception these settings are copied from the reception page but the controls
                // stay disabled, so the format step uses exactly what reception used.
                radioDegreeUnitFormat.Checked = radioDegreeUnitReception.Checked;
                radioGradeUnitFormat.Checked = radioGradeUnitReception.Checked;
                chkTranslateCodesFormat.Checked = checkTranslateCodes.Checked;
            }
            else
            {
                groupAngleType.Enabled = true;
                chkTranslateCodesFormat.Enabled = true;
            }
        }

        // Coordinate output is unavailable for PEN, TOPSURVRAW, TOPCON_ES_SERIES and MTS802R;
        // every other model may choose it.
        if (selectedModel == DataColectorModel.PEN ||
            selectedModel == DataColectorModel.TOPSURVRAW ||
            selectedModel == DataColectorModel.TOPCON_ES_SERIES ||
            selectedModel == DataColectorModel.MTS802R)
            radioCoordinateFormat.Enabled = false;
        else
            radioCoordinateFormat.Enabled = true;
    }

    /// <summary>
    /// Preenche o Comobobox com os equipamentos cadastrados
    /// </summary>
    void FillComboBoxEquipment()
    {
        // Cleared first so repeated calls do not duplicate entries.
        comboBoxEquipment.Items.Clear();

        // The equipment list is reloaded from the configured file on every call, so edits to that
        // file show up the next time the page is filled.
        CPEquipmentCollection poEquipamentos = CPEquipmentCollection.Load(AppCfg.Instance.EquipmentFilePath);

        // Each equipment is listed under its serial number, with the equipment object passed along
        // with it.
        foreach (CPEquipment poEquipamento in poEquipamentos)
            comboBoxEquipment.Items.Add(poEquipamento.SerialNumber, poEquipamento);
    }

    /// <summary>
    /// Lists the files in the survey folder that carry the current model's extension, showing only
    /// those that ValidateData accepts, in a single-column view.
    /// </summary>
    void FillListViewDataFile(string actualJobName)
    {
        string sExtensionFile = GetDataFileExtension();

        List<string> list = GetDataFileNames(AppCfg.Instance.SurveyPath, sExtensionFile, actualJobName);

        // Items and columns are both rebuilt, so the view never keeps entries from a previous
        // folder or format.
        listViewDataFile.Items.Clear();
        listViewDataFile.Columns.Clear();

        ColumnHeader columnDataFile = new ColumnHeader();
        columnDataFile.Text = CommunicationStringTable.String16;
        columnDataFile.Width = 175;

        listViewDataFile.Columns.Add(columnDataFile);

        foreach (string s in list)
        {
            ListViewItem item = new ListViewItem(s);

            // The list shows bare file names; validation needs the full path built from the survey
            // folder.
            String sFullPath = String.Format("{0}\\{1}", AppCfg.Instance.SurveyPath, s);

            if (ValidateData(sFullPath))
                listViewDataFile.Items.Add(item);
        }
        // With a job name the first listed item is selected, which requires at least one file to
        // have passed validation.
        if (actualJobName.Length > 0)
        {
            listViewDataFile.Items[0].Focused = true;
            listViewDataFile.Items[0].Selected = true;
        }
    }

    /// <summary>
    /// Método relacionado a forma como será executado a validação de dados
    /// </summary>
    /// <param name="filePath">Caminho do arquivo na HD</param>
    bool ValidateData(string filePath)
    {
        // Reads the whole file into one string and, only for the LEICA model, checks its
        // structure; every other model is accepted without inspection.
        StreamReader sr = null;

        //extensão do arquivo
        string extensionFile = Path.GetExtension(filePath).ToUpper();

        try
        {
            //Leitura dos dados
            using (sr = new StreamReader(filePath))
            {
                string strLine = "";
                StringBuilder oszBuffer = new StringBuilder();
                while ((strLine = sr.ReadLine()) != null)
                {
                    strLine.Trim();
                    // Lines are concatenated without separators, so the Leica checks see the file
                    // as one continuous string.
                    oszBuffer.Append(strLine);
                }
                // The model is read from selectedModel and the check depends on dataType, so the
                // result changes when either of them changes.
                if (selectedModel == DataColectorModel.LEICA)
                    return ValidateLEICA(extensionFile, oszBuffer.ToString());
                else
                    return true;
            }
        }
        catch (FileNotFoundException)
        {
            // Each read failure shows a message and then falls through to the final return, so the
            // file is still listed.
            CPUserMessage.Show(string.Format(CommunicationStringTable.FileNotFound, filePath), MessageType.Error);
        }
        catch (FileLoadException)
        {
            CPUserMessage.Show(string.Format(CommunicationStringTable.FileOpenError, filePath), MessageType.Error);
        }
        catch (OutOfMemoryException)
        {
            CPUserMessage.Show(SurveyStringTable.InsufficientMemory + "-ValidateData", MessageType.Error);
        }
        catch (Exception ex)
        {
            CPUserMessage.Show(ex.Message + " ValidateData", MessageType.Error);
        }
        // Reached only after an exception, and it still reports the file as valid.
        return true;
    }

    /// <summary>
    /// Test mode and data structure of LEICA file
    /// </summary>
    /// <param name="fileType">extension</param>
    /// <param name="strContent">text</param>
    /// <returns>if true, readable.</returns>
    bool ValidateLEICA(string fileType, string strContent)
    {
        // The caller upper-cases the extension, so "job.gsi" arrives as ".GSI" and is checked
        // against the field book or coordinate layout chosen by dataType; other extensions pass
        // unchecked.
        if (fileType == ".DAT" || fileType == ".GSI")
        {
            if (dataType == ReceivingDataType.FIELDBOOK)
                return IsLeicaFieldBookDatFormat(strContent);
            else
                return IsLeicaCoordinateDatFormat(strContent);
        }

        return true;
    }

    /// <summary>
    /// Open dialog box to chose the data folder
    /// </summary>
    /// <param name="sender">FolderBrowserDialog</param>
    /// <param name="e">event</param>
    void btnFormatPath_Click(object sender, EventArgs e)
    {
        // Lets the user choose a new survey folder and reloads the file list only if the folder
        // really changed.
        FolderBrowserDialog dialog = new FolderBrowserDialog();
        // The old path is kept so the new choice can be compared with it after the dialog closes.
        string currentPath = AppCfg.Instance.SurveyPath;
        dialog.SelectedPath = AppCfg.Instance.SurveyPath;
        dialog.Description = CommunicationStringTable.DataFilePath;
        dialog.ShowNewFolderButton = true;

        if (dialog.ShowDialog() == DialogResult.OK)
        {
            // The new folder is saved to the shared configuration at once, so every later file
            // listing uses it.
            AppCfg.Instance.SurveyPath = dialog.SelectedPath;
            editFormatPath.Text = dialog.SelectedPath;

            // The comparison ignores case, so picking "c:\survey" when "C:\Survey" was set counts
            // as no change and keeps the current list and fields.
            if (AppCfg.Instance.SurveyPath.ToUpper().CompareTo(currentPath.ToUpper()) != 0)
            {
                // Refilled with an empty job name, so no file is auto-selected in the new folder.
                FillListViewDataFile("");
                editJob.Text = "";
                editOperator.Text = "";
                comboBoxEquipment.Text = "";
            }
        }
    }

    void btnNewFileBrowser_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// verifies the type of file and calls respective actions
    /// </summary>
    /// <param name="sender">list box</param>
    /// <param name="e">event</param>
    void listViewDataFile_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Runs only when an item is selected; events caused by deselection are ignored.
        if (listViewDataFile.SelectedItems.Count > 0)
        {
            //Variável onde os dados de um arquivo em questão são armazenados
            ma_oszBuffer = new StringBuilder();
            // A fresh buffer and an empty line list make InitiateDataFormatting reload the newly
            // chosen file, because it only reads the file when ma_oszBuffer is empty.
            ma_aoszLinha.Clear();

            EnableDisableFormatNextButton();

            // The item text is the bare file name relative to the survey folder.
            currentDataFileName = listViewDataFile.SelectedItems[0].Text;

            // Job and document fields are cleared before FillFirstJobData so that values from the
            // previous file do not remain.
            editJob.Text = "";
            editOperator.Text = "";
            calendarDate.Text = "";
            comboBoxEquipment.Text = "";

            editDocName.Text = "";
            editAuthor.Text = "";

            FillFirstJobData();
        }
    }

    /// <summary>
    /// Shows a duplicate-name message when a document of the chosen type already uses this name;
    /// for a dataType that is neither field book nor coordinates, no message is shown.
    /// </summary>
    void editDocName_Leave(object sender, EventArgs e)
    {
        LabelErrorMsg.Text = "";

        if (dataType == ReceivingDataType.FIELDBOOK)
        {
            if (ExistFieldbookDoc())
            {
                LabelErrorMsg.Text = string.Format(CommunicationStringTable.FieldbookDocAlreadyExists);
            }
        }
        else if (dataType == ReceivingDataType.COORDINATES)
        {
            if (ExistCoordinateDoc())
            {
                LabelErrorMsg.Text = string.Format(CommunicationStringTable.CoordDocAlreadyExists);
            }
        }

        EnableDisableFormatNextButton();
    }
    #endregion
    #region inputs

    /// <summary>
    /// Searches for a job.
    ///The clients may only fill the texts of Description, Author, Date and Equipment 
    /// as observed below
    /// </summary>
    /// <param name="sender">job’s description</param>
    /// <param name="e">event</param>
    void EditJob_Leave(object sender, EventArgs e)
    {
        // Every edit handler in this region re-evaluates Next, whether on leaving the control or
        // on each change of its text or value.
        EnableDisableFormatNextButton();
    }

    /// <summary>
    /// The clients may only fill the texts of Description, Author, Date and Equipment 
    /// as observed below
    /// </summary>
    /// <param name="sender">job’s description</param>
    /// <param name="e">event</param>
    void EditJob_TextChanged(object sender, EventArgs e)
    {
        EnableDisableFormatNextButton();
    }

    /// <summary>
    /// Activate Next Button
    /// </summary>
    /// <param name="sender">job’s description</param>
    /// <param name="e">event</param>
    void editBox2_Leave(object sender, EventArgs e)
    {
        EnableDisableFormatNextButton();
    }

    /// <summary>
    /// Activate Next Button
    /// </summary>
    /// <param name="sender">job’s description</param>
    /// <param name="e">event</param>
    void editBox2_TextChanged(object sender, EventArgs e)
    {
        // Same rule as the other inputs: any change to this box may flip Next on or off.
        EnableDisableFormatNextButton();
    }

    /// <summary>
    /// Activate Next Button
    /// </summary>
    /// <param name="sender">job’s description</param>
    /// <param name="e">event</param>
    void comboBoxEquipment_SelectedItemChanged(object sender, EventArgs e)
    {
        // Changing the selected equipment matters for field book output, where a non-blank
        // equipment name is required.
        EnableDisableFormatNextButton();
    }

    /// <summary>
    /// Activate Next Button
    /// </summary>
    /// <param name="sender">job’s description</param>
    /// <param name="e">event</param>
    void comboBoxEquipment_Leave(object sender, EventArgs e)
    {
        EnableDisableFormatNextButton();
    }

    /// <summary>
    /// Activate Next Button
    /// </summary>
    /// <param name="sender">job’s description</param>
    /// <param name="e">event</param>
    void comboBoxEquipment_TextChanged(object sender, EventArgs e)
    {
        EnableDisableFormatNextButton();
    }


    /// <summary>
    /// Activate Next Button
    /// </summary>
    /// <param name="sender">job’s description</param>
    /// <param name="e">event</param>
    void editDocName_TextChanged(object sender, EventArgs e)
    {
        // Same check as on leaving the box, except that here every type other than field book is
        // checked against coordinate documents.
        LabelErrorMsg.Text = "";

        if (dataType == ReceivingDataType.FIELDBOOK)
        {
            if (ExistFieldbookDoc())
            {
                LabelErrorMsg.Text = string.Format(CommunicationStringTable.FieldbookDocAlreadyExists);
            }
        }
        else
        {
            if (ExistCoordinateDoc())
            {
                LabelErrorMsg.Text = string.Format(CommunicationStringTable.CoordDocAlreadyExists);
            }
        }

        EnableDisableFormatNextButton();
    }

    /// <summary>
    /// Activate Next Button
    /// </summary>
    /// <param name="sender">job’s description</param>
    /// <param name="e">event</param>
    void editAuthor_Leave(object sender, EventArgs e)
    {
        EnableDisableFormatNextButton();
    }

    /// <summary>
    /// Activate Next Button
    /// </summary>
    /// <param name="sender">job’s description</param>
    /// <param name="e">event</param>
    void editAuthor_TextChanged(object sender, EventArgs e)
    {
        EnableDisableFormatNextButton();
    }

    /// <summary>
    /// Activate Next Button
    /// </summary>
    /// <param name="sender">job’s description</param>
    /// <param name="e">event</param>
    void calendarDate_Leave(object sender, EventArgs e)
    {
        EnableDisableFormatNextButton();
    }

    /// <summary>
    /// Activate Next Button
    /// </summary>
    /// <param name="sender">job’s description</param>
    /// <param name="e">event</param>
    void calendarDate_ValueChanged(object sender, EventArgs e)
    {
        // A date change re-evaluates Next although the date is not one of its conditions.
        EnableDisableFormatNextButton();
    }

    /// <summary>
    /// Activate Next Button
    /// </summary>
    /// <param name="sender">job’s description</param>
    /// <param name="e">event</param>
    void editDescription_Leave(object sender, EventArgs e)
    {
        EnableDisableFormatNextButton();
    }

    /// <summary>
    /// Activate Next Button
    /// </summary>
    /// <param name="sender">job’s description</param>
    /// <param name="e">event</param>
    void editDescription_TextChanged(object sender, EventArgs e)
    {
        EnableDisableFormatNextButton();
    }
    #endregion
    #region operations

    void radioFieldBookFormat_CheckedChanged(object sender, EventArgs e)
    {
        // Both radio handlers derive the same dataType from their own state, so it ends up
        // consistent whichever handler runs.
        dataType = radioFieldBookFormat.Checked ? ReceivingDataType.FIELDBOOK : ReceivingDataType.COORDINATES;

        // The list is refilled because Leica validation depends on dataType, so the set of
        // acceptable files may change.
        FillListViewDataFile("");
        // The job group is enabled for field book output, where a job name is required, and
        // disabled for coordinate output.
        JobGroup.Enabled = true;
    }

    void radioCoordinateFormat_CheckedChanged(object sender, EventArgs e)
    {
        dataType = radioCoordinateFormat.Checked ? ReceivingDataType.COORDINATES : ReceivingDataType.FIELDBOOK;

        FillListViewDataFile("");
        JobGroup.Enabled = false;
    }

    /// <summary>
    /// Actions after changing the angular unit type
    /// </summary>
    /// <param name="sender">radiobutton DMS</param>
    /// <param name="e">event</param>
    void radioDegreeUnit_CheckedChanged(object sender, EventArgs e)
    {
        // 0 means degrees and 1 means grades; the two angle handlers agree, so either order of
        // their events gives the same value.
        ma_nTipoAngDadosGeodimetro = radioDegreeUnitFormat.Checked ? 0 : 1;
    }

    /// <summary>
    /// Actions after changing the angular unit type
    /// </summary>
    /// <param name="sender">radiobutton grade</param>
    /// <param name="e">event</param>
    void radioGradeUnit_CheckedChanged(object sender, EventArgs e)
    {
        ma_nTipoAngDadosGeodimetro = radioGradeUnitFormat.Checked ? 1 : 0;
    }

    /// <summary>
    /// Actions after changing the code translation
    /// </summary>/// <param name="sender">checkbox</param>
    /// <param name="e">event</param>
    void chkTranslateCode_CheckedChanged(object sender, EventArgs e)
    {
        // The flag follows the checkbox so that the format routines see the current choice.
        bTranslateCode = chkTranslateCodesFormat.Checked;
    }

    /// <summary>
    /// Enables or disables the Next button.
    /// </summary>
    void EnableDisableFormatNextButton()
    {
        // Field book output needs a file, an equipment, a job and a document name, with no
        // existing field book document of that name; coordinate output needs only the file and a
        // new document name. Blank or space-only text counts as missing.
        if (dataType == ReceivingDataType.FIELDBOOK)
            buttonNext.Invoke(new EventHandler(delegate
            {
                // Example: every field filled but the job box holding only spaces gives
                // Trim().Length 0, so Next stays disabled.
                buttonNext.Enabled =
                    currentDataFileName.Trim().Length > 0 &&
                    comboBoxEquipment.Text.Trim().Length > 0 &&
                    editJob.Text.Trim().Length > 0 &&
                    editDocName.Text.Trim().Length > 0 &&
                    ExistFieldbookDoc() == false;
            }));

        // For any other dataType value, neither branch runs and Next keeps its current state.
        if (dataType == ReceivingDataType.COORDINATES)
        {
            buttonNext.Invoke(new EventHandler(delegate
            {
                buttonNext.Enabled =
                    currentDataFileName.Trim().Length > 0 &&
                    editDocName.Text.Trim().Length > 0 &&
                    ExistCoordinateDoc() == false;
            }));
        }
    }
    #endregion

    /// <summary>
    /// Creates the target document, runs the collector-specific format routine, and keeps the
    /// document only if that routine reports success.
    /// </summary>
    void InitiateDataFormatting(bool onReception)
    {
        formatOnReception = onReception;
        // Next is disabled while formatting runs.
        buttonNext.Invoke(new EventHandler(delegate
        {
            buttonNext.Enabled = false;
        }));

        // References from a previous run are cleared so that they cannot be reused if this run
        // stops early.
        fieldbookDoc = null;
        coordinateDoc = null;
        ma_poSecLei = null;

        if (!formatOnReception)
        {
            // The file is read into the shared buffer only when the buffer is empty and the model
            // does not use the Nikon DLL path.
            if (!NikonDllModel() && ma_oszBuffer.Length == 0)
                FileToBuffer();
        }
        else
        {
            // On reception the radios are forced to match the received type and then locked.
            if (dataType == ReceivingDataType.FIELDBOOK)
                radioFieldBookFormat.Checked = true;
            else if (dataType == ReceivingDataType.COORDINATES)
                radioCoordinateFormat.Checked = true;

            radioFieldBookFormat.Enabled = false;
            radioCoordinateFormat.Enabled = false;
        }

        if (dataType == ReceivingDataType.FIELDBOOK)
        {
            // The new document is added to the array at once; the end of this method removes it
            // again if formatting fails.
            fieldbookDoc = (CPGraphDocSurveyFieldBook)currentProjectDoc.CreateGraphDoc(GraphDocType.SurveyingFieldBook, CommunicationStringTable.String19, "");
            fieldBookDocArray.Add(fieldbookDoc);


            fieldbookDoc.Name = editDocName.Text;
            fieldbookDoc.Author = editAuthor.Text;
            // The collector name is looked up by the numeric value of selectedModel, so
            // colectorsNames needs an entry at that index for every model.
            fieldbookDoc.Description = editDescription.Text + string.Format(CommunicationStringTable.FieldbookFrom, colectorsNames[(int)selectedModel]);

            fieldbookDoc.Fieldbook.FieldBookType = FieldbookType.Complete;
            fieldbookDoc.Fieldbook.EquipmentType = EquipmentType.TotalStation;
            //leitura dos dados
            string sOperator = editOperator.Text;
            string sEquipamento = comboBoxEquipment.Text;
            string sJob = editJob.Text;
            DateTime dtDate = DateTime.Now;

            // The picker date replaces DateTime.Now. If the equipment lookup that follows fails,
            // the method returns at that point: the new document stays in fieldBookDocArray and no
            // format routine runs.
            dtDate = calendarDate.Value;
            //busca o equipamento
            if (!ProcuraEquipamento(EquipmentType.TotalStation, sEquipamento, out ma_oEquipPrinc))
                return;
            //cria a sessão padrão
            ma_poSecLei = new CPSurveySession();
            ma_poSecLei.OperatorName = sOperator;
            ma_poSecLei.Date = dtDate;
            ma_poSecLei.Equipment = ma_oEquipPrinc;

            int sessionNumber = fieldbookDoc.SurveySessions.Count;

            // The session is numbered one past the current session count; for example, with 0
            // sessions its name is formatted with 1.
            ma_poSecLei.Name = ma_poSecLei.Name = string.Format(SurveyStringTable.SessionNumber, sessionNumber + 1);

            fieldbookDoc.SurveySessions.Add(ma_poSecLei);
        }
        else
        {
            // The coordinate document is filled in before being added to its array, unlike the
            // field book branch.
            coordinateDoc = (CPGraphDocTopographic)currentProjectDoc.CreateGraphDoc(GraphDocType.Topographic, CommunicationStringTable.String19, "");

            coordinateDoc.Name = editDocName.Text;
            coordinateDoc.Description = editDescription.Text + string.Format(CommunicationStringTable.CoordinateFrom, colectorsNames[(int)selectedModel]);
            coordinateDoc.Author = editAuthor.Text;

            coordinateDocArray.Add(coordinateDoc);
        }
        // Starts as success, so routines whose result is ignored (FOIF670680, FOIF6805,
        // DTM302/DTM362 Nikon raw files, _3TA5, CST205, MTS802R, ALCANCE_ATS602R) and any model
        // with no case always keep the document.
        bool bNoError = true;

        switch (selectedModel)
        {
            case DataColectorModel.PSION:
                bNoError = FormataDadosPsion();
                break;

            case DataColectorModel.S600:
            case DataColectorModel.S500:
            case DataColectorModel.C100:
                bNoError = FormataDadosGeodimetro();
                break;

            case DataColectorModel.GTS210:
            case DataColectorModel.GTS220:
            case DataColectorModel.GTS310:
            case DataColectorModel.NTS325:
            case DataColectorModel.FC100:
            case DataColectorModel.FC100A:
            case DataColectorModel.GPT1000i:
            case DataColectorModel.GPT1000iA:
            case DataColectorModel.CTS3000:
            case DataColectorModel.NTS300R:
            case DataColectorModel.KOLIDA405R:
            case DataColectorModel.NTS355R:
            case DataColectorModel.GEODETIC_G2:
                bNoError = FormataDados210();
                break;

            case DataColectorModel.DTM330:
            case DataColectorModel.DTM510:
            case DataColectorModel.RUIDE_RTS_825R:
                bNoError = FormataDadosNikonRawV200();
                break;

            case DataColectorModel.COLET48:
            case DataColectorModel.DR48:
            case DataColectorModel.DTM300:
            case DataColectorModel.DTM310:
            case DataColectorModel.DTM400:
            case DataColectorModel.DTM500:
            case DataColectorModel.DTM700:
            case DataColectorModel.DTM800:
                bNoError = FormataDadosNikon();
                break;

            case DataColectorModel.LEICA:
            case DataColectorModel.GEOMAX_ZOOM2030:
                // A Leica ".txt" file of either type is formatted straight from its file name;
                // other extensions use the loaded buffer.
                string fileExt = Path.GetExtension(currentDataFileName);
                if (String.Equals(fileExt, ".Txt", StringComparison.OrdinalIgnoreCase))
                    bNoError = FormataLeicaTxt(currentDataFileName);
                else if (dataType == ReceivingDataType.FIELDBOOK)
                {
                    // The loaded text is handed to the Leica routine through its own field, and
                    // the shared buffer is emptied so that it is not reused.
                    LeicaTextBuffer = ma_oszBuffer.ToString();
                    ma_oszBuffer = new StringBuilder(); ;
                    bNoError = FormataDadosCadLeica();
                }
                else
                {
                    LeicaJobBuffer = ma_oszBuffer.ToString();
                    ma_oszBuffer = new StringBuilder(); ;
                    bNoError = FormataDadosCoordLeica();
                }
                break;

            case DataColectorModel.GEOMAX_ZT20:
                // This model always uses the job buffer and the GSI routine, whatever dataType is.
                LeicaJobBuffer = ma_oszBuffer.ToString();
                ma_oszBuffer = new StringBuilder(); ;
                bNoError = FormataDadosGSI();
                break;

            case DataColectorModel.SOKKIA:
            case DataColectorModel.KOLIDA445:
            case DataColectorModel.SOKKIA_SETK:
            case DataColectorModel.KOLIDA442R:
            case DataColectorModel.TOPCON_ES_SERIES_SOKKIA:
            case DataColectorModel.TOPCON_OS_SERIES_SOKKIA:
                bNoError = FormataDadosSokkia_KolidaKTS445();
                break;

            case DataColectorModel.R300:
            case DataColectorModel.R100:
            case DataColectorModel.PCS300:
            case DataColectorModel.R400:
                bNoError = FormataDadosPentax();
                break;

            case DataColectorModel.PEN:
                bNoError = FormataDadosCadernetaPen();
                break;

            case DataColectorModel.FOIF:
            case DataColectorModel.FOIF650:
            case DataColectorModel.RUIDE_RTS_865R:
                bNoError = FormataDadosFOIF_FOIF650_RUIDE865R();
                break;

            case DataColectorModel.FOIF670680:
                FormataDadosFOIF670680();
                break;

            case DataColectorModel.FOIF6805:
                FormataDadosFOIF6800();
                break;

            case DataColectorModel.DTM302:
            case DataColectorModel.DTM362:
                // For these models, ".MNK" and ".CNK" files (in any letter case) go to the Nikon
                // raw V200 routine and every other extension to the SDR routine.
                string fileExtension = Path.GetExtension(currentDataFileName);
                if (String.Equals(fileExtension, ".MNK", StringComparison.OrdinalIgnoreCase) ||
                    String.Equals(fileExtension, ".CNK", StringComparison.OrdinalIgnoreCase))
                {
                    FormataDadosNikonRawV200();
                }
                else
                {
                    bNoError = FormataDadosDTM302SDR();
                }
                break;

            case DataColectorModel.T3305DR:
                bNoError = FormataDadosTrimble3305Dr();
                break;

            case DataColectorModel._3TA5:
                FormataDados_3TA5_Yom3();
                break;

            case DataColectorModel.CST205:
                FormataDados_CST205();
                break;

            case DataColectorModel.GD5:
            case DataColectorModel.GEODETIC_GT2:
                bNoError = FormataDadosGD5();
                break;

            case DataColectorModel.GTS600:
            case DataColectorModel.SOUTH_NTS352R:
            case DataColectorModel.GEODETIC_GW2:
                bNoError = FormataDadosGts600();
                break;

            case DataColectorModel.SANDING_755R:
                LeicaJobBuffer = ma_oszBuffer.ToString();
                ma_oszBuffer = new StringBuilder(); ;
                bNoError = FormataDados_SANDING755R();
                break;

            case DataColectorModel.TOPSURVRAW:
            case DataColectorModel.TOPSURVGTS6:
            case DataColectorModel.TOPCON_ES_SERIES:
                bNoError = FormataDadosTOPSURVRAW_GTS6();
                break;

            case DataColectorModel.TOPSURVGTS7:
            case DataColectorModel.TOPCON_OS_SERIES_TOPSURV:
                bNoError = FormataDadosTOPSURVGTS7();
                break;

            case DataColectorModel.MTS802R:
                FormataDadosMTS802R();
                break;

            case DataColectorModel.ALCANCE_ATS602R:
                // During a receive the data is formatted as ".AlcTxt"; otherwise the selected
                // file's own extension decides the format.
                if (selectedOperation == CommOperation.RECEIVE)
                {
                    FormataDadosAlcanceATS602R(".AlcTxt");
                }
                else
                {
                    var ext = Path.GetExtension(currentDataFileName);
                    FormataDadosAlcanceATS602R(ext);
                }
                break;
        }
        //Não incluir o documento caso tenha ocorrido algum erro
        if (bNoError)
        {
            // On success the document name is recorded in the list of existing names for its type.
            if (dataType == ReceivingDataType.FIELDBOOK)
                existingFieldBookDocNames.Add(editDocName.Text);
            else
                existingCoordsDocNames.Add(editDocName.Text);
        }
        else
        {
            // On failure the last array entry is removed, which is the document this call added.
            if (dataType == ReceivingDataType.FIELDBOOK)
                fieldBookDocArray.RemoveAt(fieldBookDocArray.Count - 1);
            else
                coordinateDocArray.RemoveAt(coordinateDocArray.Count - 1);
        }
    }
    /// <summary>
    /// Removes stations without sighted points, sighted points that have neither a valid
    /// horizontal angle nor a distance, and sessions left without stations.
    /// </summary>
    /// <param name="fieldbookDoc">Field Book Document</param>
    public void ClenUpFieldBookDoc(CPGraphDocSurveyFieldBook fieldbookDoc)
    {
        // Walks sessions, stations and points from the end toward the start, so each RemoveAt only
        // shifts entries that have already been visited.
        if (fieldbookDoc != null)
        {
            int nNumSessions = fieldbookDoc.SurveySessions.Count;

            for (int i = nNumSessions - 1; i >= 0; i--)
            {
                CPSurveySession sertion = fieldbookDoc.SurveySessions[i];

                int nNumStations = sertion.Stations.Count;

                for (int j = nNumStations - 1; j >= 0; j--)
                {
                    CPSurveyStation cpstation = sertion.Stations[j];

                    // A station with no sighted points is removed from its session.
                    if (cpstation.NumberOfSightedPoints() == 0)
                        sertion.Stations.RemoveAt(j);

                    int nNumSighted = cpstation.SightedPoints.Count;

                    for (int k = nNumSighted - 1; k >= 0; k--)
                    {
                        CPSurveySightedPointTS sightpoint = cpstation.SightedPoints[k];

                        // A point is kept if it has any one of a valid direct or reverse
                        // horizontal angle, a slope distance or a horizontal distance; for
                        // example, a point with only a slope distance survives.
                        if (!sightpoint.DirectHorizontalAngle.IsValid() && !sightpoint.ReverseHorizontalAngle.IsValid() &&
                              !sightpoint.SlopeDistance.HasValue && !sightpoint.HorizontalDistance.HasValue)
                            cpstation.SightedPoints.RemoveAt(k);
                    }
                }

                // Checked after all of the session's stations are processed, so a session whose
                // stations were all removed is dropped as well.
                if (sertion.Stations.Count == 0)
                    fieldbookDoc.SurveySessions.RemoveAt(i);
            }
        }
    }
}
