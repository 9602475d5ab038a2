/*
 * Enumerates column value kinds, numbered from zero: Text is 0, Double 1, Int 2.
 */
using System;

namespace CPControls
{
    public enum ColumnDataType : int
    {
        Text = 0,
        Double,
        Int,
        Angle,

        Azimuth,

        Dimension,

        Color,

        Bitmap,

        Checkbox,

        Object
    }
}
