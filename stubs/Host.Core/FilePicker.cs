// Stand-in for the host program: its file picker's model filters (the default file id a picker starts from).
namespace Bentley.Internal.MicroStation
{
    public static class FilePicker
    {
        public static class ModelFilter
        {
            /// <summary>Design files with physical models: the design file's default file id.</summary>
            public const int PhysDgn = -101;
        }
    }
}
