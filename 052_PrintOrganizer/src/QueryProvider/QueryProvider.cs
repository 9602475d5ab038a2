/*
 * Serves Query print definitions to the PrintOrganizer UI through IUiDataProvider. It reports the
 * provider id and name, DGN and DWG file filters, and a column list that depends on the foundation
 * preferences. It then maps those column ids onto IQueryPrintDefinition properties for display,
 * editing and choice lists, and opens single or multi-definition property sheets. One shared
 * instance lives in s_this: the constructor sets it, GetInstance creates one on demand, and Close
 * clears it so the next GetInstance builds a fresh provider.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Bentley.MicroStation.Print;
using Bentley.Print;

namespace PrintOrganizer.QueryProvider
{
    internal sealed class QueryProvider : IUiDataProvider
    {
        private static QueryProvider s_this;

        /// <summary>
        /// Every construction replaces the shared instance, so GetInstance returns the most
        /// recently constructed provider.
        /// </summary>
        internal QueryProvider()
        {
            s_this = this;
        }

        public static IUiDataProvider GetInstance()
        {
            if (null == s_this)
                s_this = new QueryProvider();

            return s_this;
        }

        #region IDataProvider

        private DocumentManager DocumentManager
        {
            // Fetched from DocumentManager.GetInstance on each access rather than cached.
            get { return DocumentManager.GetInstance(); }
        }

        /// <summary>
        /// No setup is needed; Initialize and Uninitialize both report success unconditionally.
        /// </summary>
        public bool Initialize()
        {
            return true;
        }

        public bool Uninitialize()
        {
            return true;
        }

        public void Close()
        {
            if (null != s_this)
                s_this = null;
        }

        /// <summary>
        /// Returns the PrintDefinitionType
        /// </summary>
        /// <returns></returns>
        public Bentley.MicroStation.Print.PrintDefinitionType GetSupportedType()
        {
            return Bentley.MicroStation.Print.PrintDefinitionType.Query;
        }

        /// <summary>
        /// Get information about this provider.
        /// </summary>
        /// <returns></returns>
        public ProviderStartupInfo GetStartupInfo()
        {
            // The column list is computed at call time, so it reflects the foundation preferences
            // current when the provider starts.
            ProviderStartupInfo info = new ProviderStartupInfo();
            info.m_id = (int)ProviderIdType.Query;
            info.m_name = "Query Provider";
            info.m_fileTypeInfoList = GetFileTypeInfoList();
            info.m_columnInfoList = GetColumnList();

            return info;
        }

        private List<FileTypeInfo> GetFileTypeInfoList()
        {
            List<FileTypeInfo> fileTypeInfoList = new List<FileTypeInfo>();

            FileTypeInfo dgnFileTypeInfo = new FileTypeInfo();
            dgnFileTypeInfo.m_type = LocalizableStrings.LABEL_CadFileDgnType;
            // Builds a wildcard filter from the localized extension: an extension value X yields
            // "*.X".
            dgnFileTypeInfo.m_extension = string.Format("*.{0}", LocalizableStrings.FPEXT_DgnFile);
            fileTypeInfoList.Add(dgnFileTypeInfo);

            FileTypeInfo dwgFileTypeInfo = new FileTypeInfo();
            dwgFileTypeInfo.m_type = LocalizableStrings.LABEL_CadFileDwgType;
            dwgFileTypeInfo.m_extension = string.Format("*.{0}", LocalizableStrings.FPEXT_DwgFile);
            fileTypeInfoList.Add(dwgFileTypeInfo);

            return fileTypeInfoList;
        }

        /// <summary>
        /// Returns a list of preferred Columns for display in PrintOrganizer UI.
        /// </summary>
        /// <returns></returns>
        public List<ColumnInfo> GetColumnList()
        {
            List<ColumnInfo> columnInfoList = new List<ColumnInfo>();

            // When preferences exist and variable definition mode is off, no columns are offered;
            // when no preferences object is returned, all three columns are listed.
            IFoundationPreferences foundationPreferences = App.PrintManager.GetFoundationPreferences();
            if (null != foundationPreferences)
            {
                if (!foundationPreferences.EnableVariableDefinitionMode)
                    return columnInfoList;
            }

            // The Name id is handled by the value methods but is not listed here, so only file
            // name (width 110), model and print style (width 100) appear.
            ColumnInfo columnInfo = new ColumnInfo((int)QueryProvider.ColumnInfoType.FileName, LocalizableStrings.LABEL_ColumnHeaderFilename, 110, HorizontalAlignment.Left);
            columnInfoList.Add(columnInfo);

            columnInfo = new ColumnInfo((int)QueryProvider.ColumnInfoType.Model, LocalizableStrings.LABEL_ColumnHeaderModel, 100, HorizontalAlignment.Left);
            columnInfoList.Add(columnInfo);

            columnInfo = new ColumnInfo((int)QueryProvider.ColumnInfoType.PrintStyle, LocalizableStrings.LABEL_PrintStyleName, 100, HorizontalAlignment.Left);
            columnInfoList.Add(columnInfo);

            return columnInfoList;
        }

        #endregion IDataProvider

        #region IUiDataProviderUI

        /// <summary>
        /// Populate the print definition with source file and provider specific info.
        /// </summary>
        /// <param name="printDef"></param>
        /// <param name="sourceFspec"></param>
        /// <returns></returns>
        public bool SetCreationOptions(IPrintDefinition printDef, FileSpec sourceFspec)
        {
            // Accepts only Query definitions and sets no fields on them.
            if (printDef.PrintDefinitionType != PrintDefinitionType.Query)
                return false;

            return true;
        }

        /// <summary>
        /// Returns a string value that should be displayed to the user.  PrintOrganizer calls this delegate method 
        /// for a given print item and Column in the PrintSetListView.
        /// </summary>
        /// <param name="psPrintDef"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public String GetColumnValue(IPrintDefinition psPrintDef, int id)
        {
            String value = null;

            if (null != psPrintDef)
            {
                IQueryPrintDefinition pv = psPrintDef as IQueryPrintDefinition;
                // Ids come from ColumnInfoType; a null definition or an unmatched id leaves the
                // result null.
                switch (id)
                {
                    case (int)QueryProvider.ColumnInfoType.Name:
                        value = pv.Name;
                        break;

                    case (int)QueryProvider.ColumnInfoType.FileName:
                        // Shows only the file name and extension, not the full UFS path.
                        value = QueryProvider.GetFileName(pv.SourceFspec);
                        break;

                    case (int)QueryProvider.ColumnInfoType.Model:
                        value = pv.ModelName;
                        break;

                    case (int)QueryProvider.ColumnInfoType.PrintStyle:
                        value = pv.PrintStyleName;
                        break;
                }
            }

            return value;
        }

        /// <summary>
        /// Applies a value entered by the user for a given print item and Column.
        /// </summary>
        /// <param name="psPrintDef"></param>
        /// <param name="id"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool SetColumnValue(IPrintDefinition psPrintDef, int id, String value)
        {
            // Only an empty Name or FileName makes this return false; other inputs report success
            // whether or not a property changed.
            bool success = true;

            if (null != psPrintDef)
            {
                // The current value is read first so that unchanged input, compared
                // case-insensitively, does not touch the definition: current "Sheet1" and input
                // "SHEET1" assign nothing.
                String currentValue = GetColumnValue(psPrintDef, id);
                IQueryPrintDefinition pv = psPrintDef as IQueryPrintDefinition;

                switch (id)
                {
                    case (int)QueryProvider.ColumnInfoType.Name:
                        if (String.IsNullOrEmpty(value))
                            return false;

                        if (String.Compare(currentValue, value, true) != 0)
                            pv.Name = value;
                        break;

                    case (int)QueryProvider.ColumnInfoType.FileName:
                        if (String.IsNullOrEmpty(value))
                            return false;

                        if (String.Compare(currentValue, value, true) != 0)
                        {
                            // The new FileSpec is assigned only when FindSourceHfs locates the
                            // source; otherwise the definition keeps its old file.
                            FileSpec sourceFspec = new FileSpec(value);
                            sourceFspec.AccessMode = (FileGetMode)2;
                            if (pv.FindSourceHfs(sourceFspec))
                                pv.SourceFspec = sourceFspec;
                        }
                        break;

                    case (int)QueryProvider.ColumnInfoType.Model:
                        // Unlike Name and FileName, Model and PrintStyle accept an empty value.
                        if (String.Compare(currentValue, value, true) != 0)
                            pv.ModelName = value;
                        break;

                    case (int)QueryProvider.ColumnInfoType.PrintStyle:
                        if (String.Compare(currentValue, value, true) != 0)
                            pv.PrintStyleName = value;
                        break;
                }
            }

            return success;
        }

        /// <summary>
        /// Returns the list of available values to choose from for a given Column and print definition
        /// </summary>
        /// <param name="psPrintDef"></param>
        /// <param name="id"></param>
        /// <param name="inplaceEditor"></param>
        /// <returns></returns>
        public List<String> GetColumnValueRange(IPrintDefinition psPrintDef, int id, out PreferredInplaceEditor inplaceEditor)
        {
            List<String> valueRangeList = new List<String>();
            // Defaults to no in-place editor; only the Model and PrintStyle columns choose one.
            inplaceEditor = PreferredInplaceEditor.None;

            if (null != psPrintDef)
            {
                IQueryPrintDefinition pv = psPrintDef as IQueryPrintDefinition;

                String value = null;

                switch (id)
                {
                    case (int)QueryProvider.ColumnInfoType.Model:
                        // An empty entry lets the user choose no model; after Sort it comes first.
                        valueRangeList.Add(string.Empty);
                        foreach (string modelName in pv.DGNFileModelNames)
                        {
                            valueRangeList.Add(modelName);
                        }

                        if (valueRangeList.Count > 0)
                        {
                            valueRangeList.Sort();
                        }
                        // Editable, so a model name not in the list can still be typed.
                        inplaceEditor = PreferredInplaceEditor.EditableComboBox;
                        break;

                    case (int)QueryProvider.ColumnInfoType.PrintStyle:
                        // Print style names come from a new manager on each call and use a plain
                        // combo box, so only listed names can be picked.
                        IPrintStyleManager printStyleManager = App.PrintManager.CreatePrintStyleManager();
                        foreach (PrintStyleName name in printStyleManager.GetPrintStyleNames(true, true))
                            valueRangeList.Add(name.Name);

                        inplaceEditor = PreferredInplaceEditor.ComboBox;
                        break;
                    
                    default:
                        // Other columns offer just their current value, or nothing when that value
                        // is null.
                        value = GetColumnValue(psPrintDef, id);
                        if (null != value)
                        {
                            valueRangeList.Add(value);
                        }
                        break;
                }
            }

            return valueRangeList;
        }

        /// <summary>
        /// Modify the print definition Properties.  
        /// </summary>
        /// <param name="psPrinter"></param>
        /// <param name="psPrintDef"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public bool EditProperties(IPrinter psPrinter, IPrintDefinition psPrintDef, EditPropertiesDialogContext context)
        {
            // Make sure that the psPrintDef is of the required type
            if (psPrinter != null && psPrintDef != null && psPrintDef is IQueryPrintDefinition)
            {
                // Shown modally over App.Form; a null printer or a definition of another type
                // returns false without a dialog.
                QuerySingleEditPropertySheet propertySheet = new QuerySingleEditPropertySheet(psPrinter, psPrintDef as IQueryPrintDefinition, context);
                propertySheet.StartPosition = FormStartPosition.CenterParent;
                propertySheet.ShowDialog(App.Form);

                // True only when the user pressed OK and the sheet reports modified properties.
                bool dialogOkAndDirty = DialogResult.OK == propertySheet.DialogResult && propertySheet.PropertiesModified ? true : false;
                return dialogOkAndDirty;
            }

            return false;
        }

        /// <summary>
        /// CreatePrintStyle
        /// 
        /// Shows the property sheet for the print definitions of our type in psPrintDefList.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="dialogContext"></param>
        /// <param name="psPrinter"></param>
        /// <param name="psPrintDefList"></param>
        /// <param name="currentPrintStyle"></param>
        /// <returns></returns>
        public IPrintStyle CreatePrintStyle(
            CreatePrintStyleContext context,
            CreatePrintStyleDialogContext dialogContext,
            IPrinter psPrinter, 
            List<IPrintDefinition> psPrintDefList,
            IPrintStyle currentPrintStyle)
        {
            // Keeps only Query definitions; a null list yields an empty list passed to the sheet.
            List<IQueryPrintDefinition> psTypedPrintDefList = new List<IQueryPrintDefinition>();
            if (null != psPrintDefList)
            {
                foreach (IPrintDefinition psItem in psPrintDefList)
                {
                    IQueryPrintDefinition psPrintDef = psItem as IQueryPrintDefinition;
                    if (null != psPrintDef)
                        psTypedPrintDefList.Add(psPrintDef);
                }
            }

            QueryMultiEditPropertySheet propertySheet = new QueryMultiEditPropertySheet(psTypedPrintDefList);
            propertySheet.StartPosition = FormStartPosition.CenterParent;
            propertySheet.Text = LocalizableStrings.LABEL_ModifyProperties;
            propertySheet.ShowDialog(App.Form);

            // The sheet's PrintStyle is returned only on OK; any other close yields null.
            return (DialogResult.OK == propertySheet.DialogResult) ? propertySheet.PrintStyle : null;
        }

        public IThumbnailPreviewControl CreateThumbnailPreviewControl(string elemName, ComponentResourceManager resources, Point location, Size size)
        {
            // This provider supplies no thumbnail preview control.
            return null;
        }

        /// <summary>
        /// Returns the Column index that should display the preferred inplace editor by default.  Otherwise -1.
        /// </summary>
        /// <param name="column"></param>
        /// <returns></returns>
        public int GetPreferredColumnIndex(ColumnInfo column)
        {
            if (null != column)
            {
                // The column id is cast to ColumnInfoType; only PrintStyle has a preferred
                // in-place editor, and every other column or a null column gives -1.
                ColumnInfoType colType = (ColumnInfoType)column.Id;
                switch (colType)
                {
                    case QueryProvider.ColumnInfoType.PrintStyle:
                        return (int)ProviderColumnOffset.PrintStyle;
                }
            }

            return -1;
        }

        #endregion IUiDataProviderUI

        /// <summary>
        /// Ids stored in ColumnInfo.Id and matched by the switch statements above.
        /// </summary>
        internal enum ColumnInfoType
        {
            Name = 1,
            FileName = 10,
            Model = 20,
            PrintStyle = 210,
        }

        /// <summary>
        /// Column index values returned by GetPreferredColumnIndex.
        /// </summary>
        internal enum ProviderColumnOffset
        {
            PrintStyle = 4,
        }

        #region utility methods

        public static String GetFileFullPath(FileSpec fileFspec)
        {
            // A null spec gives an empty string rather than null.
            if (null == fileFspec)
                return String.Empty;

            return fileFspec.Ufs;
        }

        public static String GetFileName(FileSpec fileFspec)
        {
            if (null == fileFspec)
                return String.Empty;

            // Returns the name and extension of the UFS, with no folder part.
            return Bentley.Print.FUTools.GetUfsNameExt(fileFspec.Ufs);
        }
        #endregion utility methods
    }
}
