/*
 * Declares the contract for creating and updating topoGRAPH elements, and it extends the DTM
 * contract. The geometry creators take an ITGModel, TortaTix points and a Guid, and they return an
 * int. Most creators for cell-based objects return a uint and pass their EC instance back through
 * an out parameter. The Update methods refresh an existing cell's child elements or an EC
 * instance's style. The Set and Clear pairs name no model or element, so any override they record
 * stays in the implementing object between calls.
 */
using System;
using System.Collections.Generic;
using Bentley.Internal.MicroStation;
using Bentley.Interop.MicroStationDGN;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.EC.Persistence;

using CPGraphic.GraphObject;

namespace Bentley.topoGRAPH.Core
{
    /// <summary>
    /// Any class that implements this interface must also supply the members of
    /// ITGDtmElementManager.
    /// </summary>
    public interface ITGElementFactory : ITGDtmElementManager
    {
        int CreateLine(ITGModel model, TortaTix.Point.CPPoint3D pt1, TortaTix.Point.CPPoint3D pt2,  Guid guid);
        int CreateLine(ITGModel model, TortaTix.Point.CPPoint2D pt1, TortaTix.Point.CPPoint2D pt2, Guid guid);
        /// <summary>
        /// The ramp, table, graphic scale and sheet creators have the same shape: a name, the
        /// elements to group, an origin, an isPointCell flag, an out EC instance and a style
        /// object.
        /// </summary>
        uint CreateRamp(ITGModel model, String name, Element[] elements, Point3d origin, bool isPointCell, out IECInstance instance, CPGraphic.Style.CPStyleRampStyle rampStyle);
        uint CreateTable(ITGModel model, String name, Element[] elements, Point3d origin, bool isPointCell, out IECInstance instance, CPGraphic.Style.CPStyleTableStyle tableStyle);
        uint CreateGraphicScale(ITGModel model, String name, Element[] elements, Point3d origin, bool isPointCell, out IECInstance instance, CPGraphic.Style.CPStyleGraphicScaleStyle graphicScaleStyle);
        /// <summary>
        /// This sheet overload takes separate style, line style and label style names plus a
        /// CPGraphSheet, while the next overload takes one CPStyleSheetStyle instead; both also
        /// take a sheetRotation.
        /// </summary>
        uint CreateSheet(ITGModel model, String name, Element[] elements, Point3d origin, double sheetRotation, bool isPointCell, out IECInstance instance, String styleName, String lineStyleName, String labelStyleName, CPGraphic.GraphObject.CPGraphSheet graphSheet);
        uint CreateSheet(ITGModel model, String name, Element[] elements, Point3d origin, double sheetRotation, bool isPointCell, out IECInstance instance, CPGraphic.Style.CPStyleSheetStyle sheetStyle);
        /// <summary>
        /// Unlike the other point creators, this overload starts from an existing cellID, style
        /// names and a CPGraphPoint, returns no EC instance, and takes a ChangeSet.
        /// </summary>
        uint CreatePoint(ITGModel model, uint cellID, String pointStyle, String nameStyle, String descritionStyle,
            String elevationStyle, CPGraphic.GraphObject.CPGraphPoint graphPoint, ChangeSet changeSet);
        uint CreatePoint(ITGModel model, Element[] elements, out IECInstance instance, CPGraphic.Style.CPStylePointStyle pointStyle,
            String pointName, String pointDescription, double pointElevation, ChangeSet changeSet);
        /// <summary>
        /// This overload is the same as the previous one, without the ChangeSet argument.
        /// </summary>
        uint CreatePoint(ITGModel model, Element[] elements, out IECInstance instance, CPGraphic.Style.CPStylePointStyle pointStyle,
            String pointName, String pointDescription, double pointElevation);
        /// <summary>
        /// idList has the Out attribute but not the out keyword, so the caller still passes its own
        /// List, and anything the implementation adds to it is visible through that same object.
        /// </summary>
        uint CreateParcel(ITGModel model, String name, Element[] elements, Point3d origin, bool isPointCell, out IECInstance instance, [System.Runtime.InteropServices.Out] List<ulong> idList, String namePropertyValue);
        /// <summary>
        /// The lot creator takes its name, area, perimeter and block property values as strings.
        /// </summary>
        uint CreateLot(ITGModel model, String name, Element[] elements, Point3d origin, bool isPointCell, out IECInstance instance, String namePropertyValue, String areaPropertyValue, String perimeterPropertyValue, String blockPropertyValue);
        /// <summary>
        /// Each UpdateCell method pairs a new element array with an existing CellElement, and each
        /// UpdateStyle method below pairs an EC instance with the style object of its kind.
        /// </summary>
        void UpdateCellTable(Element[] elements, CellElement cell);
        void UpdateCellGraphicScale(Element[] elements, CellElement cell);
        void UpdateCellSheet(Element[] elements, CellElement cell);
        void UpdateCellRamp(Element[] elements, CellElement cell);
        void UpdateCellParcel(Element[] elements, CellElement cell);
        void UpdateCellLot(Element[] elements, CellElement cell);
        void UpdateStylePoint(IECInstance ecInst, CPGraphic.Style.CPStylePointStyle pointStyle);
        void UpdateStyleSheet(IECInstance ecInst, CPGraphic.Style.CPStyleSheetStyle sheetStyle);
        void UpdateStyleRamp(IECInstance ecInst, CPGraphic.Style.CPStyleRampStyle rampStyle);
        void UpdateStyleTable(IECInstance ecInst, CPGraphic.Style.CPStyleTableStyle tableStyle);
        void UpdateStyleGraphicScale(IECInstance ecInst, CPGraphic.Style.CPStyleGraphicScaleStyle graphicScaleStyle);

        /// <summary>
        /// A color override can be set in two ways: from a raw int, or from RGBA bytes, and only
        /// the RGBA form also takes a model.
        /// </summary>
        void SetColorOverride(int rawColor);
        void SetColorOverride(ITGModel model, byte r, byte g, byte b, byte a);
        void ClearColorOverride();
        void SetLevelOverride(int levelId);
        void ClearLevelOverride();
        void SetLineStyleOverride(int linestyleId);
        void ClearLineStyleOverride();
        void SetIsConstruction(bool isConstruction);
        void SetTextStyleOverride(int styleId);
        void ClearTextStyleOverride();
        void SetLineWeightOverride(int lineWeight);
        void ClearLineWeightOverride();

        int CreateLineString(ITGModel model, TortaTix.Point.CPPoint3DCollection points, Guid guid);
        int CreateArc(
            ITGModel model,
            TortaTix.Point.CPPoint3D start,
            TortaTix.Point.CPPoint3D center,
            TortaTix.Point.CPPoint3D end,
            int useRadius,
            double radius,
            int view,
             Guid guid);
        int CreateArc(ITGModel model, TortaTix.Point.CPPoint3D point1, TortaTix.Point.CPPoint3D point2, TortaTix.Point.CPPoint3D point3, Guid guid); // circular arc calculated from its 3 perimeter points.  
        int CreateArc(ITGModel model, TortaTix.Point.CPPoint3D center, double axis1, double axis2, double start, double sweep, Guid guid);
        int CreateCircle(ITGModel model, TortaTix.Point.CPPoint3D pt1,
            TortaTix.Point.CPPoint3D pt2,
            TortaTix.Point.CPPoint3D pt3,
            Guid guid);

        int CreateCircle(ITGModel model, TortaTix.Point.CPPoint3D center, double radius, Guid guid);
        int CreateText(ITGModel model, string text, TortaTix.Point.CPPoint3D position, double rotation, double width, double height, Guid guid);
        int CreateSpiral(
            ITGModel model,
            TortaTix.Point.CPPoint3D origin,
            double startAngle,
            double startRadious,
            double endAngle,
            double endRadius,
            double fractionA,
            Guid guid);

        /// <summary>
        /// The spline creators report a separate status through an out int, in addition to their
        /// int return value.
        /// </summary>
        int CreateSpline(ITGModel model, TortaTix.Point.CPPoint3D [] points, Guid guid, out int status);
        int CreateBSpline(ITGModel model, TortaTix.Point.CPPoint3D [] points, Guid guid, out int status);
        // Retrieves Data point Point ID, name, description, and coordinates
        int GetDataPointInfo(ITGModel model, List<ulong> uList, ref string name, ref string desc, ref double x, ref double y, ref double z);

        /// <summary>
        /// The mesh-type and ramp-type methods come in pairs, one converting an enum value to a
        /// string and the other converting back.
        /// </summary>
        string GetMeshtypeString(TortaTix.BasicObjects.SheetMeshType meshType);

        TortaTix.BasicObjects.SheetMeshType GetMeshType(string meshStr);

        string GetRampTypeString(TortaTix.BasicObjects.GeomRampType rampType);

        TortaTix.BasicObjects.GeomRampType GetRampType(string rampTypeStr);

        /// <summary>
        /// Maps a CPGraphic text alignment to an int code.
        /// </summary>
        int ConvertTextAlignment(CPGraphic.Font.TextAlignment alignment);
    }

}
