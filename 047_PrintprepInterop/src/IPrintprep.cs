/*
 * Exposes a native print-preparation library to COM clients by forwarding each property and method
 * to a matching export in printprep.dll. The three format properties read and write strings held
 * by the library, and the count properties report its current tallies. Viewport access has two
 * steps: first resolve an integer area key by name or by index, then pass that key to
 * GetViewportInfo. No state is kept on the managed side.
 */
using System;
using System.Runtime.InteropServices;
using Bentley.Interop.MicroStationDGN;

namespace PrintprepInterop
{
    /// <summary>
    /// AutoDual makes COM generate a dual interface from the public members, so late-bound scripts
    /// and early-bound clients can both call them.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class IPrintprep
    {
        /// <summary>
        /// CharSet.Unicode makes the marshaler pass and read these format strings as UTF-16.
        /// </summary>
        [DllImport("printprep.dll", CharSet = CharSet.Unicode)]
        static extern string printprepApi_getScaleFormat();
        [DllImport("printprep.dll", CharSet = CharSet.Unicode)]
        static extern void printprepApi_setScaleFormat(string format);

        [DllImport("printprep.dll", CharSet = CharSet.Unicode)]
        static extern string printprepApi_getCoordFormat();
        [DllImport("printprep.dll", CharSet = CharSet.Unicode)]
        static extern void printprepApi_setCoordFormat(string format);

        [DllImport("printprep.dll", CharSet = CharSet.Unicode)]
        static extern string printprepApi_getRotationFormat();
        [DllImport("printprep.dll", CharSet = CharSet.Unicode)]
        static extern void printprepApi_setRotationFormat(string format);

        /// <summary>
        /// The key is written into a caller-supplied int instead of being returned.
        /// </summary>
        [DllImport("printprep.dll", CharSet = CharSet.Unicode)]
        static extern void printprepApi_getAreaKeyFromName(ref int key, string viewportName);
        [DllImport("printprep.dll")]
        static extern void printprepApi_getAreaKeyAtIndex(ref int key, int index);
        /// <summary>
        /// The two Point3d values and the modelref handle cross the boundary by reference,
        /// alongside the scalar fields of one area.
        /// </summary>
        [DllImport("printprep.dll", CharSet = CharSet.Unicode)]
        static extern void printprepApi_getAreaInfo(ref int mode, ref double scale, ref Point3d center, ref Point3d delta, ref double rotation, 
            ref int view , ref IntPtr modelref, int areaKey);
        [DllImport("printprep.dll")]
        static extern int printprepApi_getAreaCount();
        [DllImport("printprep.dll")]
        static extern int printprepApi_getTextCount();
        [DllImport("printprep.dll")]
        static extern int printprepApi_getArrowCount();

        /// <summary>
        /// This export is declared Ansi, unlike the format exports, so the filename is converted to
        /// the system code page before the call.
        /// </summary>
        [DllImport("printprep.dll", CharSet = CharSet.Ansi)]
        static extern int printprepApi_savePdf(string filename, bool display);

        /// <summary>
        /// Each get and set calls the library directly, so a read shows whatever the library
        /// currently holds, including changes made elsewhere.
        /// </summary>
        public string RotationFormat { 
            get { 
                return printprepApi_getRotationFormat(); 
            } 
            set {
                printprepApi_setRotationFormat(value);
            }
        }

        public string ScaleFormat
        {
            get
            {
                return printprepApi_getScaleFormat();
            }
            set
            {
                printprepApi_setScaleFormat(value);
            }
        }

        public string CoordinateFormat
        {
            get
            {
                return printprepApi_getCoordFormat();
            }
            set
            {
                printprepApi_setCoordFormat(value);
            }
        }

        public int ViewportCount
        {
            get
            {
                return printprepApi_getAreaCount();
            }
        }

        public int TextCount
        {
            get
            {
                return printprepApi_getTextCount();
            }
        }
        public int ArrowCount
        {
            get
            {
                return printprepApi_getArrowCount();
            }
        }

        public int GetViewportByName(string viewportName)
        {
            // The key stays 0 unless the export writes to it.
            int vpData = 0;
            printprepApi_getAreaKeyFromName(ref vpData, viewportName);
            return vpData;
        }

        public int GetViewportByIndex(int index)
        {
            int vpData = 0;
            printprepApi_getAreaKeyAtIndex(ref vpData, index);
            return vpData;
        }

        /// <summary>
        /// areaKey should come from GetViewportByName or GetViewportByIndex. The other arguments
        /// are handed through by reference unchanged.
        /// </summary>
        public void GetViewportInfo(ref int mode, ref double scale, ref Point3d center, ref Point3d delta, ref double rotation, 
            ref int view, ref IntPtr modelref, int areaKey)
        {
            printprepApi_getAreaInfo(ref mode, ref scale, ref center, ref delta, ref rotation, ref view, ref modelref, areaKey);
        }

        public void SavePdf(string filename, bool display)
        {
            // The filename and display flag are forwarded as given.
            printprepApi_savePdf(filename, display);
        }
    }
}
