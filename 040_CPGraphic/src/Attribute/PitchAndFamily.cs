/*
 * Font pitch and family options, numbered 0 to 9 in declared order; FamilyDoNotCare, being 0, is
 * the default.
 */
using System;

namespace CPGraphic.Attribute
{
    public enum PitchAndFamily
    {
        FamilyDoNotCare,
        DefaultPitch,
        FixedPitch,
        VariablePitch,
        MonoFont,
        FamilyRoman,
        FamilySwiss,
        FamilyModern,
        FamilyScript,
        FamilyDecorative
    }
}
