namespace Bentley.Civil.UI.Controls
{
    /// <summary>Whether a NavigationButton stacks its buttons or lays them side by side.</summary>
    public enum ButtonOrientation
    {
        ButtonHorizontal,
        ButtonVertical,
    }
}
