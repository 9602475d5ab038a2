using System;
using System.Drawing;
using System.Runtime.InteropServices;
using Bentley.Geometry;
using Bentley.Ustn;
using TortaTix.Point;
using InteropUtilities = Bentley.MicroStation.InteropServices.Utilities;

namespace Bentley.topoGRAPH.Core
{
    /// <summary>
    /// The host C API the utilities call, the colour and point conversions, and the placing of a TG point's cell
    /// and texts.
    /// </summary>
    public partial class Utilities
    {
        /// <summary>
        /// The raw colour of an element of that red, green and blue (alpha is not kept): 0xRRGGBB.
        /// </summary>
        public unsafe static uint ColorFromRGBA(DgnModelRef* modelRef, byte red, byte green, byte blue, byte alpha)
        {
            return (uint)((red << 16) | (green << 8) | blue);
        }

        internal unsafe static _dPoint3d ConvertToDPoint3d(double x, double y, double z, DgnModelRef* modelRef)
        {
            _dPoint3d point;
            point.x = ConvertMasterUnitsToUors(x, modelRef);
            point.y = ConvertMasterUnitsToUors(y, modelRef);
            point.z = ConvertMasterUnitsToUors(z, modelRef);
            return point;
        }

        /// <summary>
        /// Places the attached library's cell at origin (master units) in the model, in the colour, scaled in x and
        /// y and turned by rotation (radians) about its origin; the cell's id, 0 when the library holds no such cell.
        /// </summary>
        public unsafe static uint PlaceCell(ITGModel model, CPPoint3D origin, string cellName, double scale, double rotation, Color color)
        {
            _dPoint3d at = ConvertToDPoint3d(origin, model.GetModelRef());
            Bentley.Interop.MicroStationDGN.Point3d point = new Bentley.Interop.MicroStationDGN.Point3d { X = origin.X, Y = origin.Y, Z = origin.Z };
            Bentley.Interop.MicroStationDGN.CellElement cell = InteropUtilities.ComApp.CreateCellElement3(cellName, ref point, true);
            if (cell == null)
                return 0;
            System.Collections.Generic.IList<Bentley.Internal.MicroStation.Elements.Element> elements = model.GetModelReference().Elements;
            int header = elements.Count;
            GetInteropModelReference(model.GetModelReference()).AddElement(cell);
            double cos = scale * Math.Cos(rotation), sin = scale * Math.Sin(rotation);
            DTransform3d placing = new DTransform3d(1) { M00 = cos, M01 = -sin, M10 = sin, M11 = cos,
                                                         Tx = at.x - cos * at.x + sin * at.y, Ty = at.y - sin * at.x - cos * at.y };
            for (int i = header + 1; i < elements.Count; i++)
                for (int j = 0; j < elements[i].Points.Count; j++)
                    elements[i].Points[j] = placing.Multiply(elements[i].Points[j]);
            Bentley.Internal.MicroStation.Elements.Element.FromElementId(cell.ID).Color =
                new Bentley.Internal.MicroStation.Elements.ElementColor((int)ColorFromSystem(model, color));
            return (uint)cell.ID;
        }

        /// <summary>
        /// Places a text element at origin (master units) in the model, of the text style when one is given; its id.
        /// </summary>
        public unsafe static uint PlaceText(ITGModel model, CPPoint3D origin, string text, Bentley.Interop.MicroStationDGN.TextStyle textStyle, int justification)
        {
            Bentley.Internal.MicroStation.Elements.Text element = new Bentley.Internal.MicroStation.Elements.Text(model.GetModelReference());
            _dPoint3d at = ConvertToDPoint3d(origin, model.GetModelRef());
            element.Points.Add(new DPoint3d(at.x, at.y, at.z));
            element.TextString = text;
            element.TextStyleId = textStyle == null ? 0 : textStyle.ID;
            return (uint)element.ElementId;
        }

        /// <summary>
        /// Adds a text style of that name, with default settings, to the active design file; its id.
        /// </summary>
        public static uint CreateTextStyle(string name)
        {
            return (uint)InteropUtilities.ComApp.ActiveDesignFile.TextStyles.Add(null, name).ID;
        }

        /// <summary>
        /// A copy of the element descriptor parallel to it, through point when distance is 0, in the plane of
        /// normal (point and distance in master units of the active model); the copy's descriptor, 0 when none
        /// was made.
        /// </summary>
        public unsafe static uint MdlCopyParallel(uint elementDescr, CPPoint3D point, double distance, CPPoint3D normal)
        {
            DgnModelRef* modelRef = UstnNativeStatic.mdlModelRef_getActive();
            msElementDescr* copy = null;
            _dPoint3d through = ConvertToDPoint3d(point, modelRef);
            _dPoint3d plane = new _dPoint3d { x = normal.X, y = normal.Y, z = normal.Z };
            if (mdlElmdscr_copyParallel(&copy, (msElementDescr*)elementDescr, &through, ConvertMasterUnitsToUors(distance, modelRef), &plane) != 0)
                return 0;
            return (uint)copy;
        }

        /// <summary>
        /// The intersection of the two elements, extended, nearest the points given (master units of the active
        /// model), found in at most maxIterations steps to the tolerance; written into intersection. 0 when found.
        /// </summary>
        public unsafe static int mdlIntersectClosestBetweenExtendedElms(CPPoint3D intersection, uint elementDescr1, uint elementDescr2, int maxIterations,
                                                                        double tolerance, CPPoint3D start1, CPPoint3D end2, CPPoint3D start2)
        {
            DgnModelRef* modelRef = UstnNativeStatic.mdlModelRef_getActive();
            _dPoint3d found, near1 = ConvertToDPoint3d(start1, modelRef), near2 = ConvertToDPoint3d(end2, modelRef), near3 = ConvertToDPoint3d(start2, modelRef);
            int status = mdlIntersect_closestBetweenExtendedElms(&found, (msElementDescr*)elementDescr1, (msElementDescr*)elementDescr2, maxIterations,
                                                                 ConvertMasterUnitsToUors(tolerance, modelRef), &near1, &near2, &near3);
            if (status == 0)
            {
                intersection.X = ConvertUorsToMasterUnits(found.x, modelRef);
                intersection.Y = ConvertUorsToMasterUnits(found.y, modelRef);
                intersection.Z = ConvertUorsToMasterUnits(found.z, modelRef);
            }
            return status;
        }

        [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe int mdlElmdscr_copyParallel(msElementDescr** copy, msElementDescr* elementDescr, _dPoint3d* point, double distance, _dPoint3d* normal);

        [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe int mdlIntersect_closestBetweenExtendedElms(_dPoint3d* intersection, msElementDescr* elementDescr1, msElementDescr* elementDescr2, int maxIterations,
                                                                                 double tolerance, _dPoint3d* near1, _dPoint3d* near2, _dPoint3d* near3);

        [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe void* malloc(uint size);

        [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe int wcsncpy_s(char* destination, uint size, char* source, uint count);

        [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe double mdlModelRef_getUorPerMaster(DgnModelRef* modelRef);

        [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern double mdlCnv_masterUnitsToUors(double masterUnits);

        [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern double mdlCnv_uorsToMasterUnits(double uors);

        [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int mdlLevel_setActive(uint levelId);

        [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe int mdlLevel_setDisplay(DgnModelRef* modelRef, uint levelId, int display);

        [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe int mdlLevelTable_rewrite(DgnModelRef* modelRef);
    }
}
