namespace Bentley.Civil.UI.Controls
{
    /// <summary>A control that can pass its mouse input to its parent.</summary>
    public interface IMouseTransparent
    {
        bool IsMouseTransparent { get; }
    }
}
