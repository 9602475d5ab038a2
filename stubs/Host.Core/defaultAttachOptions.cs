// Stand-in for the host program C API: the raster engine's native record defaultAttachOptions, the settings new
// attachments start with (level name first, flags packed in state).
namespace Bentley.Ustn.Raster
{
    public unsafe struct defaultAttachOptions
    {
        public fixed char name[512];
        public defaultAttachDisplay display;
        public int state;
        public double userDefinedDefaultZValue;
        public sbyte contrast;
        public sbyte brightness;
        public defaultAttachGamma gamma;
        public fixed sbyte viewFlags[8];
    }
}
