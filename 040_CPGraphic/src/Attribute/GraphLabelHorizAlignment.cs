/*
 * Horizontal label alignment choices; Center is 0, so a zeroed value means centered.
 */
using System;

namespace CPGraphic.Attribute
{
    public enum GraphLabelHorizAlignment
    {
        Center,
        Right,
        Left
    }
}
