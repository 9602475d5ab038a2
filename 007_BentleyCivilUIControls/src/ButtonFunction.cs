namespace Bentley.Civil.UI.Controls
{
    /// <summary>
    /// What a NavigationButton's button does. The values are the buttons' tags and the indexes of their images.
    /// </summary>
    public enum ButtonFunction
    {
        ButtonApply = 0,
        ButtonBack = 1,
        ButtonCancel = 2,
        ButtonNext = 3,
        ButtonOk = 4,
    }
}
