// Stand-in for the host program's COM-style object model: the application object (created as ApplicationClass).
// A COM interface, as the host's is: callers may leave out `ref` on its arguments.
using System.Runtime.InteropServices;

namespace Bentley.Interop.MicroStationDGN
{
    [ComImport, Guid ("7A3C1E52-4F1B-4C1D-9B0E-2D6A5E8F0A11"), InterfaceType (ComInterfaceType.InterfaceIsIUnknown)]
    public interface Application
    {
        ModelReference ActiveModelReference { get; }
        bool HasActiveDesignFile { get; }
        MessageCenter MessageCenter { get; }
        Workspace ActiveWorkspace { get; }
        Point3d Point3dFromXYZ (double x, double y, double z);
        Point3d Point3dFromXY (double x, double y);
        double Point3dDistanceXY (ref Point3d point1, ref Point3d point2);
        double Point3dDistanceSquaredXY (ref Point3d point1, ref Point3d point2);
        bool Point3dEqualTolerance (ref Point3d point1, ref Point3d point2, double tolerance);
        Matrix3d Matrix3dIdentity ();
        Matrix3d Matrix3dFromAxisAndRotationAngle (int axis, double radians);
        Matrix3d Matrix3dFromAxisAndRotationAngle (MsdRotationAxis axis, double radians);
        LineElement CreateLineElement1 (Element template, ref Point3d[] vertices);
        LineElement CreateLineElement2 (Element template, ref Point3d startPoint, ref Point3d endPoint);
        ArcElement CreateArcElement1 (Element template, ref Point3d startPoint, ref Point3d centerPoint, ref Point3d endPoint);
        ArcElement CreateArcElement2 (Element template, ref Point3d centerPoint, double primaryRadius, double secondaryRadius, ref Matrix3d rotation, double startAngle, double sweepAngle);
        ArcElement CreateArcElement3 (Element template, ref Point3d startPoint, ref Point3d middlePoint, ref Point3d endPoint);
        EllipseElement CreateEllipseElement2 (Element template, ref Point3d origin, double primaryRadius, double secondaryRadius, ref Matrix3d rotation, MsdFillMode fillMode);
        ShapeElement CreateShapeElement1 (Element template, ref Point3d[] vertices, MsdFillMode fillMode);
        ComplexShapeElement CreateComplexShapeElement1 (ref ChainableElement[] elements, MsdFillMode fillMode);
        ComplexStringElement CreateComplexStringElement1 (ref ChainableElement[] elements);
        TextElement CreateTextElement1 (Element template, string text, ref Point3d origin, ref Matrix3d rotation);
        CellElement CreateCellElement2 (string cellName, ref Point3d origin, ref Point3d scale, bool trueScale, ref Matrix3d rotation);
        Element GetFloodBoundary (ref Element[] interiorElements, ElementEnumerator candidates, ref Point3d point, int view, bool findHoles, double maxGap = 0, MsdFillMode fillMode = MsdFillMode.msdFillModeUseActive);
        Element MdlCreateElementFromElementDescrP (int elementDescriptor);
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
        CadInputQueue CadInputQueue { get; }
        void AddEnterIdleEventHandler (IEnterIdleEvent handler);
        void RemoveEnterIdleEventHandler (IEnterIdleEvent handler);
    }
}
