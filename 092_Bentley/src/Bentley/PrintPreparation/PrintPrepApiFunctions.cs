using System;
using System.Runtime.InteropServices;
using Bentley.Interop.MicroStationDGN;

namespace Bentley.PrintPreparation
    {
    /*---------------------------------------------------------------------------------**//**
    * The functions of the interop library (printprep.dll): registered with it at load, they answer
    * from the active frame configuration.
    +---------------+---------------+---------------+---------------+---------------+------*/
    internal static unsafe class PrintPrepApiFunctions
        {
        delegate IntPtr GetTextFunction ();
        delegate void SetTextFunction (IntPtr text);
        delegate void KeyFromNameFunction (int* key, IntPtr name);
        delegate void KeyAtIndexFunction (int* key, int index);
        delegate void AreaInfoFunction (int* mode, double* scale, Point3d* center, Point3d* delta, double* rotation, int* view, IntPtr* modelRef, int areaKey);
        delegate int CountFunction ();
        delegate int SavePdfFunction (IntPtr fileName, int display);

        [StructLayout (LayoutKind.Sequential)]
        struct Functions
            {
            public IntPtr getScaleFormat, setScaleFormat, getCoordFormat, setCoordFormat, getRotationFormat, setRotationFormat;
            public IntPtr getAreaKeyFromName, getAreaKeyAtIndex, getAreaInfo, getAreaCount, getTextCount, getArrowCount, savePdf;
            }

        [DllImport ("printprep.dll")]
        static extern void printprepApi_register (ref Functions functions);

        /// <summary>The functions the library calls; their delegates stay referenced in Module1 for as long as it holds them.</summary>
        internal static void Register ()
            {
            Functions functions = new Functions
                {
                getScaleFormat = Module1.Keep (new GetTextFunction (() => Marshal.StringToCoTaskMemUni (Module1.scaleFormat))),
                setScaleFormat = Module1.Keep (new SetTextFunction (text => Module1.scaleFormat = Marshal.PtrToStringUni (text))),
                getCoordFormat = Module1.Keep (new GetTextFunction (() => Marshal.StringToCoTaskMemUni (Module1.coordFormat))),
                setCoordFormat = Module1.Keep (new SetTextFunction (text => Module1.coordFormat = Marshal.PtrToStringUni (text))),
                getRotationFormat = Module1.Keep (new GetTextFunction (() => Marshal.StringToCoTaskMemUni (Module1.rotationFormat))),
                setRotationFormat = Module1.Keep (new SetTextFunction (text => Module1.rotationFormat = Marshal.PtrToStringUni (text))),
                getAreaKeyFromName = Module1.Keep (new KeyFromNameFunction (GetAreaKeyFromName)),
                getAreaKeyAtIndex = Module1.Keep (new KeyAtIndexFunction (GetAreaKeyAtIndex)),
                getAreaInfo = Module1.Keep (new AreaInfoFunction (GetAreaInfo)),
                getAreaCount = Module1.Keep (new CountFunction (() => Module1.AreaCount)),
                getTextCount = Module1.Keep (new CountFunction (() => Module1.TextCount)),
                getArrowCount = Module1.Keep (new CountFunction (() => Module1.ArrowCount)),
                savePdf = Module1.Keep (new SavePdfFunction ((fileName, display) => SheetPrinter.SavePdf (Marshal.PtrToStringAnsi (fileName), 0 != display))),
                };
            printprepApi_register (ref functions);
            }

        static void GetAreaKeyFromName (int* key, IntPtr name)
            {
            fixed (char* chars = Marshal.PtrToStringUni (name) + "\0")
                Module1.GetKeyFromName (key, chars);
            }

        static void GetAreaKeyAtIndex (int* key, int index)
            {
            Module1.GetKeyFromIndex (key, index);
            }

        /// <summary>
        /// The area's mode, scale, center, extent, rotation (degrees), view and model.
        /// </summary>
        static void GetAreaInfo (int* mode, double* scale, Point3d* center, Point3d* delta, double* rotation, int* view, IntPtr* modelRef, int areaKey)
            {
            FrameArea* area = Module1.GetFrameArea (Module1.GetFrameRuntimeInfo (), (uint) areaKey);
            if (null == area)
                return;
            _dPoint3d middle, low, high;
            Module1.GetShapePoints (&area->Shape, &middle, &low, &high);
            *mode = area->Mode;
            *scale = area->Scale;
            center->X = middle.x; center->Y = middle.y; center->Z = middle.z;
            delta->X = high.x - low.x; delta->Y = high.y - low.y; delta->Z = high.z - low.z;
            *rotation = Module1.GetFrameAreaAngle (area) * 180 / Math.PI;
            *view = area->View;
            *modelRef = (IntPtr) Module1.mdlModelRef_getActive ();
            }
        }
    }
