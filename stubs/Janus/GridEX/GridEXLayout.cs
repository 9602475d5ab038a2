// Stand-in for the Janus controls: a saved grid layout (the designer's layout text); the stand-in keeps the text.
namespace Janus.Windows.GridEX
{
    public class GridEXLayout
    {
        public string LayoutString { get; set; }

        public string Key { get; set; }
    }
}
