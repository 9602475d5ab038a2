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

        /// <summary>The delegates stay referenced for as long as the library holds their pointers.</summary>
        static readonly Delegate[] s_keptAlive = new Delegate[]
            {
            new GetTextFunction (() => Marshal.StringToCoTaskMemUni (Module1.scaleFormat)),
            new SetTextFunction (text => Module1.scaleFormat = Marshal.PtrToStringUni (text)),
            new GetTextFunction (() => Marshal.StringToCoTaskMemUni (Module1.coordFormat)),
            new SetTextFunction (text => Module1.coordFormat = Marshal.PtrToStringUni (text)),
            new GetTextFunction (() => Marshal.StringToCoTaskMemUni (Module1.rotationFormat)),
            new SetTextFunction (text => Module1.rotationFormat = Marshal.PtrToStringUni (text)),
            new KeyFromNameFunction (GetAreaKeyFromName),
            new KeyAtIndexFunction (GetAreaKeyAtIndex),
            new AreaInfoFunction (GetAreaInfo),
            new CountFunction (() => Module1.AreaCount),
            new CountFunction (() => Module1.TextCount),
            new CountFunction (() => Module1.ArrowCount),
            new SavePdfFunction ((fileName, display) => SheetPrinter.SavePdf (Marshal.PtrToStringAnsi (fileName), 0 != display)),
            };

        internal static void Register ()
            {
            IntPtr[] pointers = new IntPtr[s_keptAlive.Length];
            for (int i = 0; i < pointers.Length; i++)
                pointers[i] = Marshal.GetFunctionPointerForDelegate (s_keptAlive[i]);
            Functions functions = new Functions
                {
                getScaleFormat = pointers[0], setScaleFormat = pointers[1], getCoordFormat = pointers[2], setCoordFormat = pointers[3],
                getRotationFormat = pointers[4], setRotationFormat = pointers[5], getAreaKeyFromName = pointers[6], getAreaKeyAtIndex = pointers[7],
                getAreaInfo = pointers[8], getAreaCount = pointers[9], getTextCount = pointers[10], getArrowCount = pointers[11], savePdf = pointers[12],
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
