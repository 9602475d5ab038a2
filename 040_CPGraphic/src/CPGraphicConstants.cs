/*
 * Declares enums for block kinds, label kinds and table column kinds, plus CPGraphConstants, a
 * static class of string constants. The constants give fixed GUID strings for built-in symbols,
 * line patterns and default styles, and display names for three patterns. Being const, the values
 * are compiled into every caller. CPSymbolCollection turns the symbol strings into Guid keys with
 * new Guid(...) for its default symbols, and CPSymbolProperties uses the point symbol's GUID as a
 * fallback.
 */
using TortaTix.General;
using TortaTix.BasicObjects;
using CPGraphic.Symbol;
using TortaTix.Point;

namespace CPGraphic
{
    /// <summary>
    /// Block that defines the proprieties of the blocks..
    /// </summary>
    public enum GraphBlockType
    {
        /// <summary>
        /// Represents block it is not defined.
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// Represents block of type default.
        /// </summary>
        Block = 1,

        /// <summary>
        /// Represents block of type alignment.
        /// </summary>
        Alignment = 2,

        /// <summary>
        /// Represents block of type PIH.
        /// </summary>
        Pih = 3,

        /// <summary>
        /// Represents symbol.
        /// </summary>
        Symbol = 4,

        /// <summary>
        /// Represents block of type PIV.
        /// </summary>
        Piv = 5,
    }

    /// <summary>
    /// Members have no explicit values, so Label is 0, NameAttribute 1, DescriptionAttribute 2 and
    /// ElevationAttribute 3.
    /// </summary>
    public enum LabelType
    {
        Label,
        NameAttribute,
        DescriptionAttribute,
        ElevationAttribute
    }

    /// <summary>
    /// Degrees is 0 and Grades is 1.
    /// </summary>
    public enum ColumnAngleUnit
    {
        Degrees = 0,
        Grades = 1,
    }

    /// <summary>
    /// Members take declaration order: Text is 0, Number 1 and Angle 2.
    /// </summary>
    public enum ColumnPropertiesType
    {
        Text,
        Number,
        Angle,
    }

    /// <summary>
    /// The identifiers are held as strings because a C# const can only hold primitive types and
    /// strings, not Guid. Callers parse them with new Guid(string), which throws on a malformed
    /// value.
    /// </summary>
    public static class CPGraphConstants
    {
        #region Guids

        // SYMBOLS
        public const string GuidSymbolTriangle = "7a8128b9-2918-102f-b42e-9ec500af6d17";
        /// <summary>
        /// Each symbol GUID becomes the dictionary key of one default symbol in CPSymbolCollection.
        /// If two of these strings were equal, Dictionary.Add would throw while the defaults are
        /// being built.
        /// </summary>
        public const string GuidSymbolSmallBall = "9005d5f2-d227-41ec-a81a-0204dcef9888";
        public const string GuidSymbolSquare = "59685b98-d675-4a58-a375-02936d759841";
        public const string GuidSymbolCross = "1cdaa6b0-8046-4e9a-b042-0bf38deb648d";
        public const string GuidSymbolPoint = "38b82476-0fca-4388-97ce-d7cfe7b4f393";
        public const string GuidSymbolTree = "98ce1d3f-8ad4-4090-af8e-51eb16d8bdf9";
        public const string GuidSymbolPole = "847b3757-8275-4595-bdef-165f8d4290e9";
        public const string GuidSymbolX = "01f1ef5e-8257-4094-9886-6df7ee53dc82";
        public const string GuidSymbolBars = "4b37c008-b8ec-47f9-a65a-d319e2129fd3";
        public const string GuidSymbolBall = "f96d36fe-953b-458e-968f-f20d45213f85";

        // PATTERNS
        public const string GuidPatternContinuous = "2933fdf4-2a38-102f-8ea9-9b54d11b1517";
        /// <summary>
        /// Line pattern identifiers follow the continuous pattern. Only fence, tapume and live
        /// fence have a paired name constant.
        /// </summary>
        public const string GuidPatternTraced = "58a10937-650b-402e-b1de-b8db2864285b";
        public const string GuidPatternDotted = "2cc2cce6-e6d5-4e9f-b4d7-0369c63f0b39";
        public const string GuidPatternTracedPoint = "f16d62ca-1196-49a9-a7e7-b6a5b9755268";
        public const string GuidPatternFence = "3e69f895-3470-43b1-b6e8-a4128efef82b";
        /// <summary>
        /// This name belongs to GuidPatternFence, declared just above it. Each NamePattern constant
        /// pairs with the GUID on the line before it in the same way.
        /// </summary>
        public const string NamePatternFence = "{ Cerca }";
        public const string GuidPatternTapume = "69af99c3-3ab4-4744-a86e-0267d37ce2ba";
        public const string NamePatternTapume = "{ Tapume }";
        public const string GuidPatternLiveFence = "99008f3f-56eb-4c2d-8a36-bae7f2355744";
        public const string NamePatternLiveFence = "{ Cerca Viva }";

        // STYLES
        public const string GuidDefaultLineStyle = "7b94d2a7-3042-102f-a6bf-69e232530b3c";
        /// <summary>
        /// One default-style GUID is declared per style kind named, from line through spline. These
        /// are kept apart from the separately listed style GUIDs below.
        /// </summary>
        public const string GuidDefaultCrosshatchStyle = "ab83581f-b076-4498-b8ab-b7bb994eefc3";
        public const string GuidDefaultLabelStyle = "be26f3c0-b3ad-4a89-97df-e163eaa4927c";
        public const string GuidDefaultPointStyle = "b1e85614-36ef-4ed0-8829-5b80068c33e7";
        public const string GuidDefaultPixelStyle = "2a083dff-738b-4e34-aafc-ae33a20593a3";
        public const string GuidDefaultSheetStyle = "8e296eda-03ca-461d-aa3b-bd06ebac6742";
        public const string GuidDefaultTableStyle = "d7a46b4b-1bda-4775-b1cc-474394eef8e2";
        public const string GuidDefaultScaleStyle = "1b344c70-701a-477f-8784-318dd89b6046";
        public const string GuidDefaultRampStyle = "4de65a0e-f094-4f9f-a0d6-c5ec5dbb0e5d";
        public const string GuidDefaultImageStyle = "ec36cbd3-c103-4be5-8076-ed5372eaf48b";
        public const string GuidDefaultSplineStyle = "d479f364-27e1-4465-9be2-f1c5f178e54d";
        
        // Self Constructed
        public const string GuidDefaultStylePointStyle = "6FEC65F8-A92D-4AFD-ADC1-D448D93D9B4E";
        public const string GuidDefaultStyleRampStyle = "9edd4c47-c02e-41b6-8aef-81e81c995b1c";
        public const string GuidDefaultStyleGraphicScaleStyle = "b4d356b1-65a9-495e-b254-464f8b7591cc";
        public const string GuidDefaultStyleTableStyle = "ed9df1bc-16a5-4f89-9714-b87b5ab06810";

        /// <summary>
        /// Five sheet-style GUIDs cover sizes A0 to A4. The Seal group that follows gives a second
        /// GUID for each size.
        /// </summary>
        public const string GuidDefaultA0StyleSheetStyle = "c8867680-f263-4407-9024-93c22695260e";
        public const string GuidDefaultA1StyleSheetStyle = "be040333-eff2-45de-bcb2-d351b245cf5e";
        public const string GuidDefaultA2StyleSheetStyle = "02bd8060-a9a7-4df9-8fad-4580a893b5de";
        public const string GuidDefaultA3StyleSheetStyle = "100da3d0-bbe8-4ad0-9fe1-8c3122d8d0ac";
        public const string GuidDefaultA4StyleSheetStyle = "fe48a35b-3311-47ec-ba2e-fba3a5387beb";

        public const string GuidDefaultA0SealStyleSheetStyle = "7cec2e61-bab6-43e5-bcbe-6c3222ec0983";
        public const string GuidDefaultA1SealStyleSheetStyle = "4653b209-433a-4e6a-9ede-94bd8e85b202";
        public const string GuidDefaultA2SealStyleSheetStyle = "0911d5ad-9f4b-4bdb-a3c7-efe5e62872ef";
        public const string GuidDefaultA3SealStyleSheetStyle = "03aff750-87dc-4a47-8313-ec6a4a2fc5f3";
        public const string GuidDefaultA4SealStyleSheetStyle = "5f0e334a-2723-4477-b0b3-d67ea3f3785f";

        /// <summary>
        /// A single GUID stands alone for the lot-plan style.
        /// </summary>
        public const string GuidDefaultStyleLotPlanStyle = "90c8c5c3-95ba-48fd-87b7-63053996b22c";

        #endregion
    }
}
