/*
 * Declares two internal enums: the text case options a formatter can apply, and numeric ordering
 * weights for formatter properties.
 */
using System.Drawing.Design;

using Bentley.ECObjects;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;
using Bentley.ECObjects.Utils;

namespace Bentley.MicroStation.WinForms.ECPropertyPane
{
    internal enum CaseConversion
    {
        None,
        Upper,
        Lower,
        First,
        Title
    }

    /// <summary>
    /// Several members share a value, such as CoordinateSelector and DisplayString at 900000, and
    /// FileNameExtension and DateTimeFormat at 800850. Such members compare equal, and converting
    /// the number back to a name gives just one of them.
    /// </summary>
    internal enum FormatterSortPriority
    {
        CoordinateSelector  = 900000,
        DisplayString       = 900000,
        FileNamePath        = 800852,
        FileNameRoot        = 800851,
        FileNameExtension   = 800850,
        FormatterSortPriority = 800900,
        DateTimeFormat      = 800850,
        DistanceLabelFormat = 800750,
        AngleFormat         = 800750,
        AngleMode           = 800600,
        MasterUnitsSpec     = 800601,
        SecondaryUnitsSpec  = 800600,
        Precision           = 800500,
        AllowNegative       = 800400,
        LeadingZero         = 800301,
        TrailingZeros       = 800300,
        DecimalSeparator    = 700000,
        FormatterCategory   = 500000,
        Case                = 100400,
        Locale              = 100200,
        NotDisplayed        = 0,
        }
}
