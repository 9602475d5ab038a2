namespace Bentley.Civil.UI.Controls
{
    /// <summary>Where a RaisedButtonControl draws its text relative to its bitmap.</summary>
    public enum TextBitmapPosition
    {
        TextAboveBitmap,
        TextBelowBitmap,
        TextLeftOfBitmap,
        TextRightOfBitmap,
    }
}
