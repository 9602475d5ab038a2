/*
 * Holds the keys that ECTableGeneratorResourceManager.GetLocalizedString looks up for tool labels,
 * prompts and error messages; each value is the resource name itself.
 */
namespace Bentley.TableGenerator
{
  public sealed class Constants
  {
    /// <summary>
    /// The private constructor keeps the class from being instantiated, so the keys are reached
    /// only statically.
    /// </summary>
    private Constants() { }

    internal static string LSID_ToolName = "ToolName";
    internal static string LSID_Prompt = "Prompt";
    internal static string LSID_InvalidTableSettings = "InvalidTableSettings";
    internal static string LSID_UnableToCreateCell = "UnableToCreateCell";
    internal static string LSID_UnableToCreateTable = "UnableToCreateTable";
    internal static string LSID_UnableToAttachCellLibrary = "UnableToAttachCellLibrary";
    internal static string LSID_UnableToGetCellLibraryObject = "UnableToGetCellLibraryObject";
    internal static string LSID_CellLibraryUndefined = "CellLibraryUndefined";
    internal static string LSID_UnableToUpdateDataCell = "UnableToUpdateDataCell";
  }
}
