// Stand-in for the host program's COM-style object model: the application object (created as ApplicationClass).
namespace Bentley.Interop.MicroStationDGN
{
    public interface Application
    {
        Bentley.Internal.MicroStation.ModelReference ActiveModelReference { get; }
        DesignFile ActiveDesignFile { get; }
        Settings ActiveSettings { get; }
        bool IsCellLibraryAttached { get; }
        CellLibrary AttachedCellLibrary { get; }
        void AttachCellLibrary (string cellLibraryName, MsdConversionMode convertFromV7);
        void DetachCellLibrary ();
        CellInformationEnumerator GetCellInformationEnumerator (bool includePointCells, bool includeGraphicCells);
        CellElement CreateCellElement3 (string cellName, ref Point3d origin, bool trueScale);
        CellElement CreateCellElement1 (string cellName, ref Element[] elements, ref Point3d origin, bool isPointCell);
        ModelReference MdlGetModelReferenceFromModelRefP (int modelRefP);
        ModelReference MdlGetModelReferenceFromModelRefP (System.IntPtr modelRefP);
        CommandState CommandState { get; }
        void ShowCommand (string command);
        void ShowPrompt (string prompt);
    }
}
