namespace CPGraphic.Style
{
    /// <summary>
    /// Point style layers; like StylePointStyleOrder but with an extra Line at four.
    /// </summary>
    public enum StylePointOrder
    {
        LabelName,
        LabelDescription,
        LabelElevation,
        Point,
        Line
    }
}
