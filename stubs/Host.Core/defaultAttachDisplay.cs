// Stand-in for the host program C API: the symbology part of defaultAttachOptions.
namespace Bentley.Ustn.Raster
{
    public struct defaultAttachDisplay
    {
        public int style;
        public int weight;
        public int elementClass;
        public int priority;
        public int displayPriorityPlane;
    }
}
