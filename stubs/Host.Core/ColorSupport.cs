// Stand-in for the host program: helpers for element colours.
namespace Bentley.Internal.MicroStation.Elements
{
    public static class ColorSupport
    {
        /// <summary>The colour index of the active colour, the start of a colour that matches the active settings.</summary>
        public static int ActiveMSMatchingColor
        {
            get { return ModelReference.Active.ActiveColor.Index; }
        }
    }
}
