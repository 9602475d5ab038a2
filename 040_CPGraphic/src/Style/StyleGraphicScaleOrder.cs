namespace CPGraphic.Style
{
    /// <summary>
    /// Graphic scale style layers in declared order, numbered from zero.
    /// </summary>
    public enum StyleGraphicScaleOrder
    {
        Line,
        Label,
        ScaleBar
    }
}
