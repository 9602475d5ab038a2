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
        /// Places the attached library's cell at origin (master units) in the model, in the colour; the cell's id,
        /// 0 when the library holds no such cell.
        /// </summary>
        public unsafe static uint PlaceCell(ITGModel model, CPPoint3D origin, string cellName, double scale, double rotation, Color color)
        {
            _dPoint3d at = ConvertToDPoint3d(origin, model.GetModelRef());
            Bentley.Interop.MicroStationDGN.Point3d point = new Bentley.Interop.MicroStationDGN.Point3d { X = at.x, Y = at.y, Z = at.z };
            Bentley.Interop.MicroStationDGN.CellElement cell = InteropUtilities.ComApp.CreateCellElement3(cellName, ref point, true);
            if (cell == null)
                return 0;
            GetInteropModelReference(model.GetModelReference()).AddElement(cell);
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
