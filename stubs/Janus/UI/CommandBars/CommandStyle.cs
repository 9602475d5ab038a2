// Stand-in for the Janus command bars: how a command shows (text, image or both).
namespace Janus.Windows.UI.CommandBars
{
    public enum CommandStyle
    {
        Default, Image, Text, TextImage,
        ImageAndText,
        ImageOnly,
        TextOnly
    }
}
