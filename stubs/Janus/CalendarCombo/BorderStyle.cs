// Stand-in for the Janus controls: the border drawn around the calendar combo.
namespace Janus.Windows.CalendarCombo
{
    public enum BorderStyle
    {
        None, Flat, FlatBorder, FlatBoldBorder, FlatThin, FlatTrack, Sunken
    }
}
