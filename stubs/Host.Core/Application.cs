// Stand-in for the host program's COM-style object model: the application object (created as ApplicationClass).
namespace Bentley.Interop.MicroStationDGN
{
    public interface Application
    {
        Bentley.Internal.MicroStation.ModelReference ActiveModelReference { get; }
        bool IsCellLibraryAttached { get; }
        CellLibrary AttachedCellLibrary { get; }
        void AttachCellLibrary (string cellLibraryName, MsdConversionMode convertFromV7);
        void DetachCellLibrary ();
        CellInformationEnumerator GetCellInformationEnumerator (bool includePointCells, bool includeGraphicCells);
        CellElement CreateCellElement3 (string cellName, ref Point3d origin, bool trueScale);
        CommandState CommandState { get; }
        void ShowCommand (string command);
        void ShowPrompt (string prompt);
    }
}
