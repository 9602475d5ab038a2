/*
 * Vertical label alignment choices; Middle is 0 and therefore the default value.
 */
using System;

namespace CPGraphic.Attribute
{
    public enum GraphLabelVertAlignment
    {
        Middle,
        Top,
        Bottom
    }
}
