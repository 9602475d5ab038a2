using System;
using System.Globalization;
using System.Runtime.InteropServices;

namespace Bentley.topoGRAPH.Core
{
    /// <summary>
    /// The sheet settings, kept in the host model's sheet definition: each setter reads the definition, changes one
    /// value and writes it back.
    /// </summary>
    public partial class TGSheetModel
    {
        private unsafe delegate int SheetChange(sheetDef* pSheetDef);

        private unsafe bool ChangeSheetDef(SheetChange change)
        {
            if (GetModelRef() == null)
                return false;
            sheetDef* pSheetDef = GetSheetDef();
            try
            {
                return change(pSheetDef) == 0 && Module1.mdlModelRef_setSheetDef(GetModelRef(), pSheetDef) == 0;
            }
            finally
            {
                FreeSheetDef(&pSheetDef);
            }
        }

        public virtual unsafe bool SetPaperFormName(string paperFormName)
        {
            return ChangeSheetDef(d => Module1.mdlSheetDef_setPaperFormName(d, paperFormName ?? ""));
        }

        public virtual unsafe bool SetFormName(string formName)
        {
            return ChangeSheetDef(d => Module1.mdlSheetDef_setFormName(d, formName ?? ""));
        }

        public virtual unsafe bool SetOrigin(double x, double y)
        {
            return ChangeSheetDef(d => Module1.mdlSheetDef_setOrigin(d, x, y));
        }

        public virtual unsafe bool SetPaperSize(double width, double height)
        {
            return ChangeSheetDef(d => Module1.mdlSheetDef_setPaperSize(d, width, height));
        }

        public virtual unsafe bool SetDrawingScale(double scale)
        {
            return ChangeSheetDef(d => Module1.mdlSheetDef_setScale(d, SheetScale.Drawing, scale));
        }

        public virtual unsafe bool SetGeometryScale(double scale)
        {
            return ChangeSheetDef(d => Module1.mdlSheetDef_setScale(d, SheetScale.Geometry, scale));
        }

        public virtual unsafe bool SetAnnotationScale(double scale)
        {
            return ChangeSheetDef(d => Module1.mdlSheetDef_setScale(d, SheetScale.Annotation, scale));
        }

        public virtual unsafe bool SetPlotScale(double scale)
        {
            return ChangeSheetDef(d => Module1.mdlSheetDef_setScale(d, SheetScale.Plot, scale));
        }

        public virtual unsafe bool SetSize(double width, double height)
        {
            return ChangeSheetDef(d => Module1.mdlSheetDef_setSize(d, width, height));
        }

        /// <summary>
        /// One value of the sheet definition as text, in the order the setters are declared: 0 paper form name, 1 form
        /// name, 2 origin "x,y", 3 paper size "w,h", 4 drawing, 5 geometry, 6 annotation and 7 plot scale, 8 size
        /// "w,h"; null for any other type or without a model.
        /// </summary>
        public virtual unsafe string GetInfo(int infoType)
        {
            if (GetModelRef() == null || infoType < 0 || infoType > 8)
                return null;
            sheetDef* pSheetDef = GetSheetDef();
            try
            {
                char* text = stackalloc char[256];
                double first, second;
                switch (infoType)
                {
                    case 0:
                        Module1.mdlSheetDef_getPaperFormName(pSheetDef, text, 256);
                        return new string(text);
                    case 1:
                        Module1.mdlSheetDef_getFormName(pSheetDef, text, 256);
                        return new string(text);
                    case 2:
                        Module1.mdlSheetDef_getOrigin(pSheetDef, &first, &second);
                        return Pair(first, second);
                    case 3:
                        Module1.mdlSheetDef_getPaperSize(pSheetDef, &first, &second);
                        return Pair(first, second);
                    case 8:
                        Module1.mdlSheetDef_getSize(pSheetDef, &first, &second);
                        return Pair(first, second);
                    default:
                        return Module1.mdlSheetDef_getScale(pSheetDef, (SheetScale)(infoType - 4)).ToString(CultureInfo.InvariantCulture);
                }
            }
            finally
            {
                FreeSheetDef(&pSheetDef);
            }
        }

        private static string Pair(double first, double second)
        {
            return first.ToString(CultureInfo.InvariantCulture) + "," + second.ToString(CultureInfo.InvariantCulture);
        }
    }
}

/// <summary>The scales a sheet definition holds.</summary>
internal enum SheetScale
{
    Drawing = 0,
    Geometry = 1,
    Annotation = 2,
    Plot = 3,
}

internal unsafe partial class Module1
{
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern sheetDef* mdlSheetDef_new();

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlSheetDef_free(sheetDef** pSheetDef);

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlModelRef_getSheetDef(Bentley.Ustn.DgnModelRef* modelRef, sheetDef* pSheetDef);

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlModelRef_setSheetDef(Bentley.Ustn.DgnModelRef* modelRef, sheetDef* pSheetDef);

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    internal static extern int mdlSheetDef_setFormName(sheetDef* pSheetDef, string name);

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    internal static extern int mdlSheetDef_setPaperFormName(sheetDef* pSheetDef, string name);

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlSheetDef_getFormName(sheetDef* pSheetDef, char* name, int size);

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlSheetDef_getPaperFormName(sheetDef* pSheetDef, char* name, int size);

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlSheetDef_setOrigin(sheetDef* pSheetDef, double x, double y);

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlSheetDef_getOrigin(sheetDef* pSheetDef, double* x, double* y);

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlSheetDef_setPaperSize(sheetDef* pSheetDef, double width, double height);

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlSheetDef_getPaperSize(sheetDef* pSheetDef, double* width, double* height);

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlSheetDef_setSize(sheetDef* pSheetDef, double width, double height);

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlSheetDef_getSize(sheetDef* pSheetDef, double* width, double* height);

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlSheetDef_setScale(sheetDef* pSheetDef, SheetScale which, double scale);

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern double mdlSheetDef_getScale(sheetDef* pSheetDef, SheetScale which);
}
