namespace CPGraphic.Style
{
    /// <summary>
    /// Table style layers in declared order, numbered from zero.
    /// </summary>
    public enum StyleTableOrder
    {
        Label,
        Line,
        Table,
    }
}
