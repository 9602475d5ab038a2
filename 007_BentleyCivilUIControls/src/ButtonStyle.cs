namespace Bentley.Civil.UI.Controls
{
    /// <summary>The buttons a NavigationButton shows.</summary>
    public enum ButtonStyle
    {
        ButtonOkOnly,
        ButtonOkApply,
        ButtonOkCancel,
        ButtonOkApplyCancel,
        ButtonNextBack,
        ButtonNextBackCancel,
        ButtonCancelOnly,
    }
}
