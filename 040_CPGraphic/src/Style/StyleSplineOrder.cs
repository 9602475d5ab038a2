namespace CPGraphic.Style
{
    /// <summary>
    /// Spline style layers: Line is zero, Spline is one.
    /// </summary>
    public enum StyleSplineOrder
    {
        Line,
        Spline
    }
}
