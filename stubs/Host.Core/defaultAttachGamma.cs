// Stand-in for the host program C API: the gamma part of defaultAttachOptions.
namespace Bentley.Ustn.Raster
{
    public struct defaultAttachGamma
    {
        public double display;
        public double print;
    }
}
