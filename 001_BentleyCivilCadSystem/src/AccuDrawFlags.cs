/*
 * Bit flags passed to IAccuDrawManager.SetContext and read back through IAccuDrawData.Flags;
 * combine values with bitwise OR and test them with bitwise AND.
 */
using System;

namespace Bentley.Civil.CadSystem
    {
    [Flags ()]
    public enum AccuDrawFlags
        {
        /// <summary>
        /// None is zero, so (flags &amp; None) != 0 is always false; compare flags to None directly
        /// instead.
        /// </summary>
        None                    = 0x0000,
        SetModePolar            = 0x0001,
        SetModeRect             = 0x0002,
        SetOrigin               = 0x0004,
        FixedOrigin             = 0x0008,
        SetRMatrix              = 0x0010,
        SetXAxis                = 0x0020,
        SetNormal               = 0x0040,
        SetDistance             = 0x0080,
        LockDistance            = 0x0100,
        LockX                   = 0x0200,
        LockY                   = 0x0400,
        LockZ                   = 0x0800,
        Disable                 = 0x1000,
        Set3dMatrix             = 0x2000,
        OrientDefault           = 0x4000,
        SetFocus                = 0x8000,
        Delay                   = 0x10000, // wait until delta point changes from creation
        OrientACS               = 0x20000, // use active ACS for orientation

        SetXAxis2               = 0x40000,
        LockAngle               = 0x80000,
        AllowStartInLocate      = 0x100000,

        /// <summary>
        /// AlwaysSetOrigin contains the SetOrigin bit, so (flags &amp; SetOrigin) != 0 also holds
        /// when only AlwaysSetOrigin is set; test with (flags &amp; AlwaysSetOrigin) ==
        /// AlwaysSetOrigin to tell the two apart.
        /// </summary>
        AlwaysSetOrigin         = SetOrigin | 0x200000, // internal
        RedrawCompass           = 0x400000,         //  Redraw compass on next update
        UpdateRotation          = 0x800000,         // Rotation has been changed.
        }
    }
