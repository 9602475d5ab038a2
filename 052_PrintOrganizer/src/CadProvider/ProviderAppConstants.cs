using System;
using System.Windows.Forms;

using Bentley.MicroStation;
using Bentley.MicroStation.Print;

namespace PrintOrganizer.CadProvider
{
  //
  // Enum types to refer to the points coordinate components
  //
  internal enum CoordinateComponent
  {
    X,
    Y,
    Z
  }

  //
  // Enum types to refer to the enter polyogons dialogs
  //
  internal enum DialogType
  {
    /// <summary>
    /// Chooses whether the points dialog enters a fence or a volume.
    /// </summary>
    Fence,
    Volume
  }

  //
  // Enum types to refer to the columns of the CAD provider; the ids are the application's column ids.
  //
  internal enum CadColumnIds
  {
    PrintSetName = ColumnId.Name,
    FileName = ColumnId.File,
    MasterModelName = ColumnId.Model,
    ViewgroupName = ColumnId.Viewgroup,
    ViewName = ColumnId.View,
    DesignAreaMode = ColumnId.PlotArea,
    Units = ColumnId.Units,
    PrinterForm = ColumnId.PaperSize,
    Scale = ColumnId.Scale,
    SizeX = ColumnId.SizeX,
    SizeY = ColumnId.SizeY,
    OriginX = ColumnId.OriginX,
    OriginY = ColumnId.OriginY,
    Rotation = ColumnId.Rotation,
    Mirror = ColumnId.Mirror,
    Rasterized = ColumnId.Rasterized,
    DesignScript = ColumnId.DesignScriptFile,
    PenTable = ColumnId.PenTableFile,
    UserWorkspace = ColumnId.UserWorkspace,
    ProjectWorkspace = ColumnId.ProjectWorkspace
  }
}
