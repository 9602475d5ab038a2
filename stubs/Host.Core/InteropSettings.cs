// Stand-in for the host program's COM-style object model: the active settings new elements take.
namespace Bentley.Interop.MicroStationDGN
{
    public class Settings
    {
        /// <summary>The active text style settings.</summary>
        public TextStyle TextStyle
        {
            get { return new TextStyle (Bentley.Internal.MicroStation.TextStyle.ActiveSetting ()); }
        }
    }
}
