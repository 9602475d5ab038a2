/*
 * Label style has a single part, Label, with value 0.
 */
namespace CPGraphic.Style
{
    public enum StyleLabelOrder
    {
        Label
    }
}
