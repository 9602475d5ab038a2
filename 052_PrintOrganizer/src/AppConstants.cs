using System.Windows.Forms;

namespace PrintOrganizer
{
  //
  // Struct to export all application constants used across 
  // various other forms and classes.
  //
  internal struct AppConstants
  {
    public const string TreeViewPathSepartaor = "\\";

    /// <summary>
    /// Drag data is keyed by these strings, so source and drop target must use the same text;
    /// changing one breaks drops between them.
    /// </summary>
    public const string PrintDefinitionsDragDataKey = "Bentley.MicroStation.Print.IPrintDefinitionList";
    public const string ProjectLinksDragDataKey = "Bentley.MicroStation.Print.ProjectLinksDropObjectList";
    public const string MicroStationModelsDialogDragDataKey = "Bentley.MicroStation.Print.MicroStationModelsDialogDropObjectList";

    public const string PrintStyleDgnlibFilterVar = "MS_PRINTORGANIZER_DEFANDPRTPRINTSTYLE_LIBLIST";
  }
}
