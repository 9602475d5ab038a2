/*
 * Element type codes, read back from IDisplayPath.CursorElementType; each member carries an
 * explicit integer rather than a running count. The numbering has gaps, for instance nothing is
 * defined for 20, 29 to 32 or 104, so casting such an integer gives a value whose ToString is just
 * the digits and for which Enum.IsDefined returns false.
 */
using System;

namespace Bentley.Civil.CadSystem
    {
    /// <summary>
    /// Each member sets its value by hand, so reordering lines leaves values unchanged, while
    /// editing a number changes what every cast from that integer means.
    /// </summary>
    public enum ElementType
        {
        /// <summary>
        /// Unknown is zero, so a default ElementType or an unassigned field reads as Unknown.
        /// </summary>
        Unknown                 =  0,
        CellLibrary             =  1,
        CellHeader              =  2,
        Line                    =  3,
        LineString              =  4,
        GroupData               =  5,
        Shape                   =  6,
        TextNode                =  7,
        DIGSetData              =  8,
        DgnFILHeader            =  9,
        LevelSymbology          = 10,
        Curve                   = 11,
        ComplexString           = 12,
        Conic                   = 13,
        ComplexShape            = 14,
        Ellipse                 = 15,
        Arc                     = 16,
        Text                    = 17,
        Surface                 = 18,
        Solid                   = 19,
        BSplinePole             = 21,
        PointString             = 22,
        Cone                    = 23,
        BSplineSurface          = 24,
        BSurfBoundary           = 25,
        BSplineKnot             = 26,
        BSplineCurve            = 27,
        BSplineWeight           = 28,
        Dimension               = 33,
        SharedCellDefinition    = 34,
        SharedCell              = 35,
        Multiline               = 36,
        Attribute               = 37,
        DgnStore                = 38,
        DgnStoreHeader          = 39,
        Type44                  = 44,
        Microstation            = 66,
        Raster                  = 87,
        RasterComponent         = 88,
        RasterReference         = 90,
        RasterReferenceComponent= 91,
        RasterHierarchy         = 92,
        RasterHierarchyComponent= 93,
        RasterFrame             = 94,
        TableEntry              = 95,
        Table                   = 96,
        ViewGroup               = 97,
        View                    = 98,
        LevelMask               = 99,
        ReferenceAttachment     = 100,
        MatrixHeader            = 101,
        MatrixIntData           = 102,
        MatrixDoubleData        = 103,
        MeshHeader              = 105,
        Extended                = 106,
        ExtendedNonGraphic      = 107,
        ReferenceOverride       = 108,
        NamedGroupHeader        = 110,
        NamedGroupComponent     = 111
        }
    }
