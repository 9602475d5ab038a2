using System.Runtime.InteropServices;

using Bentley.ECSystem;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.DgnECPlugin.P11;
using Bentley.DgnECPlugin.Models;
using Bentley.DgnECPlugin.Tools;
using Bentley.Windowing;
using Bentley.Internal.MicroStation.Mdl;
using Bentley.Globalization;


namespace Bentley.Ustn.Relationship
{
    /// <summary>
    /// This structure holds a native variant value.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 40)]
    internal struct MSVariant
    {
        /// <summary>
        /// The kind of value a variant holds. The VARTYPE_ names are the spellings of the formatting code and
        /// stand for the same kinds.
        /// </summary>
        internal enum VARTYPE
        {
            VT_EMPTY = 0,
            VT_UNDEFINED = 1,
            VT_BOOL = 2,
            VT_INT = 3,
            VT_ENUM = 4,
            VT_DOUBLE = 5,
            VT_DISTANCE = 6,
            VT_ANGLE = 7,
            VT_POINT = 8,
            VT_VECTOR = 9,
            VT_POINT2D = 10,
            VT_STRING = 11,
            VT_ELEMENT = 12,
            VT_BINARY = 13,
            VT_COORDDOUBLE = 14,

            VARTYPE_boolean = VT_BOOL,
            VARTYPE_integer = VT_INT,
            VARTYPE_double = VT_DOUBLE,
            VARTYPE_custom_double = VT_DISTANCE,
            VARTYPE_custom_angle = VT_ANGLE,
            VARTYPE_custom_point = VT_POINT,
            VARTYPE_custom_coorddouble = VT_COORDDOUBLE,
        }
    }
}
