/*
 * Declares enumerations that name the settings of each drawing attribute kind, such as line,
 * crosshatch, background, label, point, sheet, table, graphic scale, ramp, image and spline, and
 * their style variants. AttributeType lists those kinds. Font enums cover precision, character
 * set, quality, font type and weight, matching label flag entries such as CharSet, Quality,
 * FontType and Weight. Only constants are declared here, with no state or methods, so an enum
 * member's meaning rests entirely on its name and integer value.
 */
using System;
using System.Windows.Forms;
using TortaTix.Point;
using TortaTix.General;
using TortaTix.BasicObjects;
using SysaNix;

namespace CPGraphic.Attribute
{
    #region Enums

    public enum AttributeLineFlagType
    {
        Color = 0,
        Pattern = 1,
        Thickness = 2,
        /// <summary>
        /// Has no explicit value, so C# numbers it one past Thickness: NoDistinctLeftRight is 3 and
        /// NoOrganizedInChains is 4. A member inserted above them would shift both values.
        /// </summary>
        NoDistinctLeftRight,
        NoOrganizedInChains
    }

    public enum AttributeCrosshatchFlagType
    {
        TurnedOnBorder = 0,
        TurnedOnHatch = 1,
        TurnedOnFill = 2,
        Angle = 3,
        Distance = 4,
    }

    public enum AttributeBackgroundFlagType
    {
        Color = 0,
        TurnedOn = 1,
    }

    public enum AttributeLabelFlagType
    {
        Color = 0,
        Rotation = 1,
        Height = 2,
        Width = 3,
        FontName = 4,
        Bold = 5,
        Italic = 6,
        Underline = 7,
        Striked = 8,
        Alignment = 9,
        ScaleX = 10,
        ScaleY = 11,
        DisplacementX = 12,
        DisplacementY = 13,
        Weight = 14,
        MipsLevel = 15,
        CharSet = 16,
        Output = 17,
        Quality = 18,
        Pitch = 19,
        FontType = 20,
        // The label keeps its size in world units, whatever the view scale (097 georeference labels).
        SizeInWorld = 21,
    }

    /// <summary>
    /// Holds a single member, Color = 0, for attributes that carry only a colour.
    /// </summary>
    public enum AttributeColorOnlyFlagType
    {
        Color = 0,
    }

    public enum AttributePointFlagType
    {
        Color = 0,
        Symbol = 1,
        SymbolRotation = 2,
        SymbolScale = 3,
        Decimals = 4,
        Separator = 5,
        ShowName = 6,
        ShowDescription = 7,
        ShowElevation = 8,
        ShowSymbol = 9,
    }

    /// <summary>
    /// Repeats AttributePointFlagType name for name and value for value (0 to 9), so casting one to
    /// the other by integer lands on the same-named member. Any change here has to be made in both
    /// enums.
    /// </summary>
    public enum AttributePointStyleFlagType
    {
        Color = 0,
        Symbol = 1,
        SymbolRotation = 2,
        SymbolScale = 3,
        Decimals = 4,
        Separator = 5,
        ShowName = 6,
        ShowDescription = 7,
        ShowElevation = 8,
        ShowSymbol = 9,
    }

    public enum AttributeSheetFlagType
    {
        Height = 0,
        Width = 1,
        Rotation = 2,
        MeshType = 3,
        MeshCrossSize = 4,
        ShowTopLabel = 5,
        ShowBottomLabel = 6,
        ShowLeftLabel = 7,
        ShowRightLabel = 8,
        HorizontalLabel = 9,
        VerticalLabel = 10,
        ShowMesh = 11,
    }

    public enum AttributeTableFlagType
    {
        TopMargin = 0,
        BottomMargin = 1,
        LeftMargin = 2,
        RightMargin = 3,
        Rotation = 4,
        ShowGrid = 5,
        ShowColumnTitle = 6,
        IsCoordTable = 7,
    }

    public enum AttributeGraphicScaleFlagType
    {
        Color = 0,
        Fill = 1,
        Width = 2,
        Height = 3,
        Rotation = 4,
    }

    public enum AttributeRampFlagType
    {
        RampType = 0,
        MajorTracePercent = 1,
        MinorTracePercent = 2,
        Distance = 3,
        FixCrossLines = 4,
        FixBigSpaces = 5,
        InvertFooter = 6,
    }

    public enum AttributeImageFlagType
    {
        ShowFrame = 0,
        ShowPhotoCameraPosition = 1,
        Alpha = 2,
        Distance = 3,
    }

    public enum AttributeSplineFlagType
    {
        Tension = 0,
        Smoothing = 1,
        Type = 2,
    }

    /// <summary>
    /// Members have no explicit values, so they take their declaration order: ColorOnly is 0, Label
    /// is 3 and LineStyle is 14. Reordering or inserting members changes those integers.
    /// </summary>
    public enum AttributeType
    {
        ColorOnly,
        Background,
        Crosshatch,
        Label,
        Line,
        Point,
        Sheet,
        Table,
        GraphicScale,
        Ramp,
        Image,
        Spline,
        LabelStyle,
        PointStyle,
        LineStyle,
    }

    /// <summary>
    /// Output precision asked of the font mapper; Default lets it choose.
    /// </summary>
    public enum Precision
    {
        Default = 0,
    }

    /// <summary>
    /// Members are consecutive ordinals from 0 to 19. Hangul (5) and Hangeul (6) are separate
    /// members with different values.
    /// </summary>
    public enum CharacterSet
    {
        Ansi = 0,
        Default = 1,
        Symbol = 2,
        Mac = 3,
        ShiftJis = 4,
        Hangul = 5,
        Hangeul = 6,
        Johab = 7,
        GB2312 = 8,
        ChineseBig5 = 9,
        Greek = 10,
        Turkish = 11,
        Vietnamese = 12,
        Hebrew = 13,
        Arabic = 14,
        Baltic = 15,
        Russian = 16,
        Thai = 17,
        EastEurope = 18,
        OEM = 19,
    }

    /// <summary>
    /// The seven quality levels run from 0 to 6, and Default is 0.
    /// </summary>
    public enum FontQuality
    {
        Default = 0,

        Draft = 1,

        Proof = 2,

        NonAntiAliased = 3,

        AntiAliased = 4,

        ClearType = 5,

        ClearTypeNatuaral = 6
    }

    public enum FontType
    {
        TrueType = 0,

        Direct3D = 1,

        Vector = 2
    }

    /// <summary>
    /// Weights are consecutive ordinals from 0 to 14 rather than weight numbers, with DoNotCare 0,
    /// Normal 5 and Bold 10. Pairs such as Normal/Regular and ExtraBold/UltraBold still have
    /// distinct values.
    /// </summary>
    public enum FontWeight
    {
        DoNotCare = 0,
        Thin = 1,
        ExtraLight = 2,
        UltraLight = 3,
        Light = 4,
        Normal = 5,
        Regular = 6,
        Medium = 7,
        DemiBold = 8,
        SemiBold = 9,
        Bold = 10,
        ExtraBold = 11,
        UltraBold = 12,
        Black = 13,
        Heavy = 14,

    }

    /// <summary>
    /// Mirrors AttributeLabelFlagType for values 0 to 20 with the same names, but has no
    /// SizeInWorld entry.
    /// </summary>
    public enum AttributeLabelStyleFlagType
    {
        Color = 0,
        Rotation = 1,
        Height = 2,
        Width = 3,
        FontName = 4,
        Bold = 5,
        Italic = 6,
        Underline = 7,
        Striked = 8,
        Alignment = 9,
        ScaleX = 10,
        ScaleY = 11,
        DisplacementX = 12,
        DisplacementY = 13,
        Weight = 14,
        MipsLevel = 15,
        CharSet = 16,
        Output = 17,
        Quality = 18,
        Pitch = 19,
        FontType = 20,
    }

    /// <summary>
    /// Repeats the first three AttributeLineFlagType members with the same values; the two chain
    /// and left/right flags are absent.
    /// </summary>
    public enum AttributeLineStyleFlagType
    {
        Color = 0,
        Pattern = 1,
        Thickness = 2,
    }

    #endregion
}
