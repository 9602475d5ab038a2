namespace Bentley.Civil.UI.Controls
{
    /// <summary>
    /// When a lockable property grid shows the tool column: only for properties marked as having a tool, or always.
    /// </summary>
    public enum DisplayToolOptions
    {
        ECBased = 0,
        Always = 1,
    }
}
