/*
 * Two ramp ends, Head (0) and Foot (1); Head is the default.
 */
using System;

namespace CPGraphic.Attribute
{
    public enum RampType
    {
        Head,
        Foot
    }
}
