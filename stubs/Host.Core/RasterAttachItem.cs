// Stand-in for the host program C API: the raster engine's native record RasterAttachItem, one attachment's
// settings as the attach dialogs read and write them.
namespace Bentley.Ustn.Raster
{
    public unsafe struct RasterAttachItem
    {
        public HIERaster* dgnRaster;
        public fixed char filespec[260];
        public int fileStatus;
        public uint pageNumber;
        public uint numberOfPages;
        public int defaultAttachmentStatus;
        public fixed char defaultAttachmentStatusString[256];
        public fixed byte viewStates[8];

        public uint Level;
        public int LineStyle;
        public uint LineWeight;
        public int Class;
        public int Priority;
        public RasterDisplayPriorityPlane DisplayPriorityPlane;
        public uint DefaultForegroundColor;
        public uint DefaultIndex1;
        public uint DefaultIndex0;
        public bool DefaultTransparency;
        public bool PlaceInteractively;
        public int GeoPriority;
        public uint DefaultTintColor;
        public sbyte DefaultContrast;
        public sbyte DefaultBrightness;
        public uint DefaultBackgroundColor;
        public bool DefaultInvert;
        public bool DefaultPrint;
        public bool DefaultPrintInvert;
        public double DefaultDisplayGamma;
        public double DefaultPrintGamma;
        public bool DefaultClip;
        public bool DefaultSnappable;
        public bool DefaultLocked;
        public bool DefaultDraping;
        public bool DefaultGCSInheritedFromModel;
        public BingMapsLayer DefaultBMLayer;
        public bool Binary;
        public bool BingMapsRaster;

        public HIERaster* GetDgnRasterP () { return dgnRaster; }

        public uint GetPageNumber (uint* numberOfPagesP)
        {
            if (null != numberOfPagesP)
                *numberOfPagesP = numberOfPages;
            return pageNumber;
        }

        public int GetDefaultAttachmentStatus () { return defaultAttachmentStatus; }

        public char* GetDefaultAttachmentStatusString ()
        {
            fixed (char* p = defaultAttachmentStatusString)
                return p;
        }

        public bool GetViewState (int viewNumber) { return 0 != viewStates[viewNumber]; }

        public void SetViewState (int viewNumber, bool on) { viewStates[viewNumber] = (byte)(on ? 1 : 0); }
    }
}
