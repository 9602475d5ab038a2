// Stand-in for the UI control library: how an icon toggle shows that it is pressed.
namespace Bentley.UI.Controls.WinForms
{
    public enum CheckedPresentationMode
    {
        BorderColor = 0,
        Color = 1,
        UseGlobalCheckMark = 2,
        /// <summary>Icon and text are shown checked as two segments.</summary>
        Segmented = 3,
        /// <summary>A checked item is drawn pressed.</summary>
        ShowPressed = 4,
        None = 5,
        IconWithBackground = 6,
    }
}
