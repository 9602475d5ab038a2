// Stand-in for the UI control library: how an icon toggle shows that it is pressed.
namespace Bentley.UI.Controls.WinForms
{
    public enum CheckedPresentationMode
    {
        BorderColor = 0,
        Color = 1,
        UseGlobalCheckMark = 2,
    }
}
