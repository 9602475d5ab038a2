// Stand-in for the host program: commands of the host the managed code calls. Reference models carry no embedded
// images here: none is found.
using System.Drawing;

namespace Bentley.Internal.MicroStation
{
    public static class MicrostationCommands
    {
        /// <summary>The image of that name embedded in an attached reference model; null when none holds one.</summary>
        public static Image FindImageEmbeddedInReferenceModels (string name, Size size)
        {
            return null;
        }
    }
}
