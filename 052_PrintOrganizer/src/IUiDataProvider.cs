/*
 * Declares the calls that a data provider answers for print definitions of its supported type.
 * These cover setup and shutdown, column metadata, reading and writing cell values by column id,
 * property editing, print style creation and thumbnail previews.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace PrintOrganizer
{
  //
  // Interface implemented by the data providers that supply
  // columns, values and editing for print definitions.
  //
  internal interface IUiDataProvider
  {
    bool Initialize();
    bool Uninitialize();
    void Close();
    /// <summary>
    /// Its result is what ProviderInfo keeps next to the provider instance: the id, name, file
    /// types and columns.
    /// </summary>
    ProviderStartupInfo GetStartupInfo();
    List<ColumnInfo> GetColumnList();
    Bentley.MicroStation.Print.PrintDefinitionType GetSupportedType();
    string GetColumnValue(Bentley.MicroStation.Print.IPrintDefinition psPrintDef, int columnId);
    /// <summary>
    /// Returns the values allowed in a cell, and reports through inplaceEditor which kind of
    /// in-place editor suits them.
    /// </summary>
    List<string> GetColumnValueRange(Bentley.MicroStation.Print.IPrintDefinition psPrintDef, int columnId, out PreferredInplaceEditor inplaceEditor);
    bool SetColumnValue(Bentley.MicroStation.Print.IPrintDefinition psPrintDef, int columnId, string value);
    bool SetCreationOptions(Bentley.MicroStation.Print.IPrintDefinition psPrintDef, Bentley.Print.FileSpec sourceFspec);
    bool EditProperties(Bentley.MicroStation.Print.IPrinter psPrinter, Bentley.MicroStation.Print.IPrintDefinition psPrintDef, EditPropertiesDialogContext context);
    Bentley.MicroStation.Print.IPrintStyle CreatePrintStyle(CreatePrintStyleContext context, CreatePrintStyleDialogContext dialogContext, Bentley.MicroStation.Print.IPrinter psPrinter, List<Bentley.MicroStation.Print.IPrintDefinition> psPrintDefList, Bentley.MicroStation.Print.IPrintStyle currentPrintStyle);
    IThumbnailPreviewControl CreateThumbnailPreviewControl(string elemName, ComponentResourceManager resources, Point location, Size size);
    int GetPreferredColumnIndex(ColumnInfo column);
  }
}
