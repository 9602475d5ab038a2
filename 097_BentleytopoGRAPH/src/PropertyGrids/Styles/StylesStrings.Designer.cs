namespace Bentley.topoGRAPH.PropertyGrids.Styles {
    /// <summary>
    ///   Uma classe de recurso de tipo fortemente tipado, para pesquisar cadeias de caracteres localizadas etc.
    /// </summary>
    // Esta classe foi gerada automaticamente pela classe StronglyTypedResourceBuilder
    // através de uma ferramenta como ResGen ou Visual Studio.
    // Para adicionar ou remover um membro, edite o arquivo .ResX e execute novamente o ResGen
    // com a opção /str, ou recrie o projeto do VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class StylesStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal StylesStrings() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Bentley.topoGRAPH.PropertyGrids.Styles.StylesStrings", typeof(StylesStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string Angle {
            get {
                return ResourceManager.GetString("Angle", resourceCulture);
            }
        }
        
        internal static string AngleDesc {
            get {
                return ResourceManager.GetString("AngleDesc", resourceCulture);
            }
        }
        
        internal static string AreaPerimeter {
            get {
                return ResourceManager.GetString("AreaPerimeter", resourceCulture);
            }
        }
        
        internal static string AreaPerimeterDesc {
            get {
                return ResourceManager.GetString("AreaPerimeterDesc", resourceCulture);
            }
        }
        
        internal static string AzimuthDistance {
            get {
                return ResourceManager.GetString("AzimuthDistance", resourceCulture);
            }
        }
        
        internal static string AzimuthDistanceDesc {
            get {
                return ResourceManager.GetString("AzimuthDistanceDesc", resourceCulture);
            }
        }
        
        internal static string Background {
            get {
                return ResourceManager.GetString("Background", resourceCulture);
            }
        }
        
        internal static string BackgroundColor {
            get {
                return ResourceManager.GetString("BackgroundColor", resourceCulture);
            }
        }
        
        internal static string BackgroundColorDesc {
            get {
                return ResourceManager.GetString("BackgroundColorDesc", resourceCulture);
            }
        }
        
        internal static string BackgroundDesc {
            get {
                return ResourceManager.GetString("BackgroundDesc", resourceCulture);
            }
        }
        
        internal static string Bold {
            get {
                return ResourceManager.GetString("Bold", resourceCulture);
            }
        }
        
        internal static string BoldDesc {
            get {
                return ResourceManager.GetString("BoldDesc", resourceCulture);
            }
        }
        
        internal static string Border {
            get {
                return ResourceManager.GetString("Border", resourceCulture);
            }
        }
        
        internal static string BorderColor {
            get {
                return ResourceManager.GetString("BorderColor", resourceCulture);
            }
        }
        
        internal static string BorderColorDesc {
            get {
                return ResourceManager.GetString("BorderColorDesc", resourceCulture);
            }
        }
        
        internal static string BorderDesc {
            get {
                return ResourceManager.GetString("BorderDesc", resourceCulture);
            }
        }
        
        internal static string BorderPattern {
            get {
                return ResourceManager.GetString("BorderPattern", resourceCulture);
            }
        }
        
        internal static string BorderPatternDesc {
            get {
                return ResourceManager.GetString("BorderPatternDesc", resourceCulture);
            }
        }
        
        internal static string BorderThickness {
            get {
                return ResourceManager.GetString("BorderThickness", resourceCulture);
            }
        }
        
        internal static string BorderThicknessDesc {
            get {
                return ResourceManager.GetString("BorderThicknessDesc", resourceCulture);
            }
        }
        
        internal static string Bottom {
            get {
                return ResourceManager.GetString("Bottom", resourceCulture);
            }
        }
        
        internal static string Bottom_description {
            get {
                return ResourceManager.GetString("Bottom_description", resourceCulture);
            }
        }
        
        internal static string BottomMargin {
            get {
                return ResourceManager.GetString("BottomMargin", resourceCulture);
            }
        }
        
        internal static string BottomMarginDesc {
            get {
                return ResourceManager.GetString("BottomMarginDesc", resourceCulture);
            }
        }
        
        internal static string Camera {
            get {
                return ResourceManager.GetString("Camera", resourceCulture);
            }
        }
        
        internal static string CameraDesc {
            get {
                return ResourceManager.GetString("CameraDesc", resourceCulture);
            }
        }
        
        internal static string ColorSymbol {
            get {
                return ResourceManager.GetString("ColorSymbol", resourceCulture);
            }
        }
        
        internal static string ColorSymbolDesc {
            get {
                return ResourceManager.GetString("ColorSymbolDesc", resourceCulture);
            }
        }
        
        internal static string Columns {
            get {
                return ResourceManager.GetString("Columns", resourceCulture);
            }
        }
        
        internal static string ColumnsDesc {
            get {
                return ResourceManager.GetString("ColumnsDesc", resourceCulture);
            }
        }
        
        internal static string Decimals {
            get {
                return ResourceManager.GetString("Decimals", resourceCulture);
            }
        }
        
        internal static string DecimalsDesc {
            get {
                return ResourceManager.GetString("DecimalsDesc", resourceCulture);
            }
        }
        
        internal static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }
        
        internal static string DescriptionDesc {
            get {
                return ResourceManager.GetString("DescriptionDesc", resourceCulture);
            }
        }
        
        internal static string DescriptionFontName {
            get {
                return ResourceManager.GetString("DescriptionFontName", resourceCulture);
            }
        }
        
        internal static string DescriptionFontNameDesc {
            get {
                return ResourceManager.GetString("DescriptionFontNameDesc", resourceCulture);
            }
        }
        
        internal static string Distance {
            get {
                return ResourceManager.GetString("Distance", resourceCulture);
            }
        }
        
        internal static string DistanceBetweenLines {
            get {
                return ResourceManager.GetString("DistanceBetweenLines", resourceCulture);
            }
        }
        
        internal static string DistanceBetweenLinesDesc {
            get {
                return ResourceManager.GetString("DistanceBetweenLinesDesc", resourceCulture);
            }
        }
        
        internal static string DistanceDesc {
            get {
                return ResourceManager.GetString("DistanceDesc", resourceCulture);
            }
        }
        
        internal static string Elevation {
            get {
                return ResourceManager.GetString("Elevation", resourceCulture);
            }
        }
        
        internal static string ElevationDesc {
            get {
                return ResourceManager.GetString("ElevationDesc", resourceCulture);
            }
        }
        
        internal static string ElevationFontName {
            get {
                return ResourceManager.GetString("ElevationFontName", resourceCulture);
            }
        }
        
        internal static string ElevationFontNameDesc {
            get {
                return ResourceManager.GetString("ElevationFontNameDesc", resourceCulture);
            }
        }
        
        internal static string FillColor {
            get {
                return ResourceManager.GetString("FillColor", resourceCulture);
            }
        }
        
        internal static string FillColorDesc {
            get {
                return ResourceManager.GetString("FillColorDesc", resourceCulture);
            }
        }
        
        internal static string FixBigSpacesLines {
            get {
                return ResourceManager.GetString("FixBigSpacesLines", resourceCulture);
            }
        }
        
        internal static string FixBigSpacesLinesDesc {
            get {
                return ResourceManager.GetString("FixBigSpacesLinesDesc", resourceCulture);
            }
        }
        
        internal static string FixCrossingLines {
            get {
                return ResourceManager.GetString("FixCrossingLines", resourceCulture);
            }
        }
        
        internal static string FixCrossingLinesDesc {
            get {
                return ResourceManager.GetString("FixCrossingLinesDesc", resourceCulture);
            }
        }
        
        internal static string Frame {
            get {
                return ResourceManager.GetString("Frame", resourceCulture);
            }
        }
        
        internal static string FrameColor {
            get {
                return ResourceManager.GetString("FrameColor", resourceCulture);
            }
        }
        
        internal static string FrameColorDesc {
            get {
                return ResourceManager.GetString("FrameColorDesc", resourceCulture);
            }
        }
        
        internal static string FrameDesc {
            get {
                return ResourceManager.GetString("FrameDesc", resourceCulture);
            }
        }
        
        internal static string FramePattern {
            get {
                return ResourceManager.GetString("FramePattern", resourceCulture);
            }
        }
        
        internal static string FramePatternDesc {
            get {
                return ResourceManager.GetString("FramePatternDesc", resourceCulture);
            }
        }
        
        internal static string FrameThickness {
            get {
                return ResourceManager.GetString("FrameThickness", resourceCulture);
            }
        }
        
        internal static string FrameThicknessDesc {
            get {
                return ResourceManager.GetString("FrameThicknessDesc", resourceCulture);
            }
        }
        
        internal static string Height {
            get {
                return ResourceManager.GetString("Height", resourceCulture);
            }
        }
        
        internal static string HeightDesc {
            get {
                return ResourceManager.GetString("HeightDesc", resourceCulture);
            }
        }
        
        internal static string HorizontalAlignment {
            get {
                return ResourceManager.GetString("HorizontalAlignment", resourceCulture);
            }
        }
        
        internal static string HorizontalAlignmentDesc {
            get {
                return ResourceManager.GetString("HorizontalAlignmentDesc", resourceCulture);
            }
        }
        
        internal static string HorizontalDisplacement {
            get {
                return ResourceManager.GetString("HorizontalDisplacement", resourceCulture);
            }
        }
        
        internal static string HorizontalDisplacementDesc {
            get {
                return ResourceManager.GetString("HorizontalDisplacementDesc", resourceCulture);
            }
        }
        
        internal static string HorizontalLabel {
            get {
                return ResourceManager.GetString("HorizontalLabel", resourceCulture);
            }
        }
        
        internal static string HorizontalLabelDesc {
            get {
                return ResourceManager.GetString("HorizontalLabelDesc", resourceCulture);
            }
        }
        
        internal static string InvertFooterOrder {
            get {
                return ResourceManager.GetString("InvertFooterOrder", resourceCulture);
            }
        }
        
        internal static string InvertFooterOrderDesc {
            get {
                return ResourceManager.GetString("InvertFooterOrderDesc", resourceCulture);
            }
        }
        
        internal static string Italic {
            get {
                return ResourceManager.GetString("Italic", resourceCulture);
            }
        }
        
        internal static string ItalicDesc {
            get {
                return ResourceManager.GetString("ItalicDesc", resourceCulture);
            }
        }
        
        internal static string Label {
            get {
                return ResourceManager.GetString("Label", resourceCulture);
            }
        }
        
        internal static string LabelColor {
            get {
                return ResourceManager.GetString("LabelColor", resourceCulture);
            }
        }
        
        internal static string LabelColorDesc {
            get {
                return ResourceManager.GetString("LabelColorDesc", resourceCulture);
            }
        }
        
        internal static string LabelDesc {
            get {
                return ResourceManager.GetString("LabelDesc", resourceCulture);
            }
        }
        
        internal static string LabelHeight {
            get {
                return ResourceManager.GetString("LabelHeight", resourceCulture);
            }
        }
        
        internal static string LabelHeightDesc {
            get {
                return ResourceManager.GetString("LabelHeightDesc", resourceCulture);
            }
        }
        
        internal static string LabelRotation {
            get {
                return ResourceManager.GetString("LabelRotation", resourceCulture);
            }
        }
        
        internal static string LabelRotationDesc {
            get {
                return ResourceManager.GetString("LabelRotationDesc", resourceCulture);
            }
        }
        
        internal static string LabelStyle {
            get {
                return ResourceManager.GetString("LabelStyle", resourceCulture);
            }
        }
        
        internal static string LabelWidth {
            get {
                return ResourceManager.GetString("LabelWidth", resourceCulture);
            }
        }
        
        internal static string LabelWidthDesc {
            get {
                return ResourceManager.GetString("LabelWidthDesc", resourceCulture);
            }
        }
        
        internal static string Left {
            get {
                return ResourceManager.GetString("Left", resourceCulture);
            }
        }
        
        internal static string Left_description {
            get {
                return ResourceManager.GetString("Left_description", resourceCulture);
            }
        }
        
        internal static string LeftMargin {
            get {
                return ResourceManager.GetString("LeftMargin", resourceCulture);
            }
        }
        
        internal static string LeftMarginDesc {
            get {
                return ResourceManager.GetString("LeftMarginDesc", resourceCulture);
            }
        }
        
        internal static string Line {
            get {
                return ResourceManager.GetString("Line", resourceCulture);
            }
        }
        
        internal static string LineColor {
            get {
                return ResourceManager.GetString("LineColor", resourceCulture);
            }
        }
        
        internal static string LineColorDesc {
            get {
                return ResourceManager.GetString("LineColorDesc", resourceCulture);
            }
        }
        
        internal static string LineDesc {
            get {
                return ResourceManager.GetString("LineDesc", resourceCulture);
            }
        }
        
        internal static string LinePattern {
            get {
                return ResourceManager.GetString("LinePattern", resourceCulture);
            }
        }
        
        internal static string LinePatternDesc {
            get {
                return ResourceManager.GetString("LinePatternDesc", resourceCulture);
            }
        }
        
        internal static string LineStyle {
            get {
                return ResourceManager.GetString("LineStyle", resourceCulture);
            }
        }
        
        internal static string LineStyleDesc {
            get {
                return ResourceManager.GetString("LineStyleDesc", resourceCulture);
            }
        }
        
        internal static string LineTemplateName {
            get {
                return ResourceManager.GetString("LineTemplateName", resourceCulture);
            }
        }
        
        internal static string LineThickness {
            get {
                return ResourceManager.GetString("LineThickness", resourceCulture);
            }
        }
        
        internal static string LineThicknessDesc {
            get {
                return ResourceManager.GetString("LineThicknessDesc", resourceCulture);
            }
        }
        
        internal static string LotCircle {
            get {
                return ResourceManager.GetString("LotCircle", resourceCulture);
            }
        }
        
        internal static string LotCircleDesc {
            get {
                return ResourceManager.GetString("LotCircleDesc", resourceCulture);
            }
        }
        
        internal static string LotLine {
            get {
                return ResourceManager.GetString("LotLine", resourceCulture);
            }
        }
        
        internal static string LotLineDesc {
            get {
                return ResourceManager.GetString("LotLineDesc", resourceCulture);
            }
        }
        
        internal static string LotName {
            get {
                return ResourceManager.GetString("LotName", resourceCulture);
            }
        }
        
        internal static string LotNameDesc {
            get {
                return ResourceManager.GetString("LotNameDesc", resourceCulture);
            }
        }
        
        internal static string LotNeighborName {
            get {
                return ResourceManager.GetString("LotNeighborName", resourceCulture);
            }
        }
        
        internal static string LotNeighborNameDesc {
            get {
                return ResourceManager.GetString("LotNeighborNameDesc", resourceCulture);
            }
        }
        
        internal static string MajorLine {
            get {
                return ResourceManager.GetString("MajorLine", resourceCulture);
            }
        }
        
        internal static string MajorLineColor {
            get {
                return ResourceManager.GetString("MajorLineColor", resourceCulture);
            }
        }
        
        internal static string MajorLineColorDesc {
            get {
                return ResourceManager.GetString("MajorLineColorDesc", resourceCulture);
            }
        }
        
        internal static string MajorLineDesc {
            get {
                return ResourceManager.GetString("MajorLineDesc", resourceCulture);
            }
        }
        
        internal static string MajorLinePattern {
            get {
                return ResourceManager.GetString("MajorLinePattern", resourceCulture);
            }
        }
        
        internal static string MajorLinePatternDesc {
            get {
                return ResourceManager.GetString("MajorLinePatternDesc", resourceCulture);
            }
        }
        
        internal static string MajorLinePercent {
            get {
                return ResourceManager.GetString("MajorLinePercent", resourceCulture);
            }
        }
        
        internal static string MajorLinePercentDesc {
            get {
                return ResourceManager.GetString("MajorLinePercentDesc", resourceCulture);
            }
        }
        
        internal static string MajorLineThickness {
            get {
                return ResourceManager.GetString("MajorLineThickness", resourceCulture);
            }
        }
        
        internal static string MajorLineThicknessDesc {
            get {
                return ResourceManager.GetString("MajorLineThicknessDesc", resourceCulture);
            }
        }
        
        internal static string Margin {
            get {
                return ResourceManager.GetString("Margin", resourceCulture);
            }
        }
        
        internal static string Mesh {
            get {
                return ResourceManager.GetString("Mesh", resourceCulture);
            }
        }
        
        internal static string MeshColor {
            get {
                return ResourceManager.GetString("MeshColor", resourceCulture);
            }
        }
        
        internal static string MeshColorDesc {
            get {
                return ResourceManager.GetString("MeshColorDesc", resourceCulture);
            }
        }
        
        internal static string MeshCrossSize {
            get {
                return ResourceManager.GetString("MeshCrossSize", resourceCulture);
            }
        }
        
        internal static string MeshCrossSizeDesc {
            get {
                return ResourceManager.GetString("MeshCrossSizeDesc", resourceCulture);
            }
        }
        
        internal static string MeshDesc {
            get {
                return ResourceManager.GetString("MeshDesc", resourceCulture);
            }
        }
        
        internal static string MeshPattern {
            get {
                return ResourceManager.GetString("MeshPattern", resourceCulture);
            }
        }
        
        internal static string MeshPatternDesc {
            get {
                return ResourceManager.GetString("MeshPatternDesc", resourceCulture);
            }
        }
        
        internal static string MeshThickness {
            get {
                return ResourceManager.GetString("MeshThickness", resourceCulture);
            }
        }
        
        internal static string MeshThicknessDesc {
            get {
                return ResourceManager.GetString("MeshThicknessDesc", resourceCulture);
            }
        }
        
        internal static string MeshType {
            get {
                return ResourceManager.GetString("MeshType", resourceCulture);
            }
        }
        
        internal static string MeshTypeDesc {
            get {
                return ResourceManager.GetString("MeshTypeDesc", resourceCulture);
            }
        }
        
        internal static string MinorLine {
            get {
                return ResourceManager.GetString("MinorLine", resourceCulture);
            }
        }
        
        internal static string MinorLineColor {
            get {
                return ResourceManager.GetString("MinorLineColor", resourceCulture);
            }
        }
        
        internal static string MinorLineColorDesc {
            get {
                return ResourceManager.GetString("MinorLineColorDesc", resourceCulture);
            }
        }
        
        internal static string MinorLineDesc {
            get {
                return ResourceManager.GetString("MinorLineDesc", resourceCulture);
            }
        }
        
        internal static string MinorLinePattern {
            get {
                return ResourceManager.GetString("MinorLinePattern", resourceCulture);
            }
        }
        
        internal static string MinorLinePatternDesc {
            get {
                return ResourceManager.GetString("MinorLinePatternDesc", resourceCulture);
            }
        }
        
        internal static string MinorLinePercent {
            get {
                return ResourceManager.GetString("MinorLinePercent", resourceCulture);
            }
        }
        
        internal static string MinorLinePercentDesc {
            get {
                return ResourceManager.GetString("MinorLinePercentDesc", resourceCulture);
            }
        }
        
        internal static string MinorLineThickness {
            get {
                return ResourceManager.GetString("MinorLineThickness", resourceCulture);
            }
        }
        
        internal static string MinorLineThicknessDesc {
            get {
                return ResourceManager.GetString("MinorLineThicknessDesc", resourceCulture);
            }
        }
        
        internal static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        internal static string NameDesc {
            get {
                return ResourceManager.GetString("NameDesc", resourceCulture);
            }
        }
        
        internal static string NameFontName {
            get {
                return ResourceManager.GetString("NameFontName", resourceCulture);
            }
        }
        
        internal static string NameFontNameDesc {
            get {
                return ResourceManager.GetString("NameFontNameDesc", resourceCulture);
            }
        }
        
        internal static string Pixel {
            get {
                return ResourceManager.GetString("Pixel", resourceCulture);
            }
        }
        
        internal static string PixelColor {
            get {
                return ResourceManager.GetString("PixelColor", resourceCulture);
            }
        }
        
        internal static string PixelColorDesc {
            get {
                return ResourceManager.GetString("PixelColorDesc", resourceCulture);
            }
        }
        
        internal static string PixelDesc {
            get {
                return ResourceManager.GetString("PixelDesc", resourceCulture);
            }
        }
        
        internal static string RampType {
            get {
                return ResourceManager.GetString("RampType", resourceCulture);
            }
        }
        
        internal static string RampTypeDesc {
            get {
                return ResourceManager.GetString("RampTypeDesc", resourceCulture);
            }
        }
        
        internal static string RaysColor {
            get {
                return ResourceManager.GetString("RaysColor", resourceCulture);
            }
        }
        
        internal static string RaysColorDesc {
            get {
                return ResourceManager.GetString("RaysColorDesc", resourceCulture);
            }
        }
        
        internal static string RaysPattern {
            get {
                return ResourceManager.GetString("RaysPattern", resourceCulture);
            }
        }
        
        internal static string RaysPatternDesc {
            get {
                return ResourceManager.GetString("RaysPatternDesc", resourceCulture);
            }
        }
        
        internal static string RaysThickness {
            get {
                return ResourceManager.GetString("RaysThickness", resourceCulture);
            }
        }
        
        internal static string RaysThicknessDesc {
            get {
                return ResourceManager.GetString("RaysThicknessDesc", resourceCulture);
            }
        }
        
        internal static string Right {
            get {
                return ResourceManager.GetString("Right", resourceCulture);
            }
        }
        
        internal static string Right_description {
            get {
                return ResourceManager.GetString("Right_description", resourceCulture);
            }
        }
        
        internal static string RightMargin {
            get {
                return ResourceManager.GetString("RightMargin", resourceCulture);
            }
        }
        
        internal static string RightMarginDesc {
            get {
                return ResourceManager.GetString("RightMarginDesc", resourceCulture);
            }
        }
        
        internal static string Rotation {
            get {
                return ResourceManager.GetString("Rotation", resourceCulture);
            }
        }
        
        internal static string RotationDesc {
            get {
                return ResourceManager.GetString("RotationDesc", resourceCulture);
            }
        }
        
        internal static string Rows {
            get {
                return ResourceManager.GetString("Rows", resourceCulture);
            }
        }
        
        internal static string RowsDesc {
            get {
                return ResourceManager.GetString("RowsDesc", resourceCulture);
            }
        }
        
        internal static string Scale {
            get {
                return ResourceManager.GetString("Scale", resourceCulture);
            }
        }
        
        internal static string ScaleDesc {
            get {
                return ResourceManager.GetString("ScaleDesc", resourceCulture);
            }
        }
        
        internal static string Sheet {
            get {
                return ResourceManager.GetString("Sheet", resourceCulture);
            }
        }
        
        internal static string SheetBorderColor {
            get {
                return ResourceManager.GetString("SheetBorderColor", resourceCulture);
            }
        }
        
        internal static string SheetBorderPattern {
            get {
                return ResourceManager.GetString("SheetBorderPattern", resourceCulture);
            }
        }
        
        internal static string SheetBorderThickness {
            get {
                return ResourceManager.GetString("SheetBorderThickness", resourceCulture);
            }
        }
        
        internal static string SheetDesc {
            get {
                return ResourceManager.GetString("SheetDesc", resourceCulture);
            }
        }
        
        internal static string SheetFormat {
            get {
                return ResourceManager.GetString("SheetFormat", resourceCulture);
            }
        }
        
        internal static string SheetFormatDesc {
            get {
                return ResourceManager.GetString("SheetFormatDesc", resourceCulture);
            }
        }
        
        internal static string SheetRotation {
            get {
                return ResourceManager.GetString("SheetRotation", resourceCulture);
            }
        }
        
        internal static string SheetRotationDesc {
            get {
                return ResourceManager.GetString("SheetRotationDesc", resourceCulture);
            }
        }
        
        internal static string Show {
            get {
                return ResourceManager.GetString("Show", resourceCulture);
            }
        }
        
        internal static string ShowBackground {
            get {
                return ResourceManager.GetString("ShowBackground", resourceCulture);
            }
        }
        
        internal static string ShowBackgroundDesc {
            get {
                return ResourceManager.GetString("ShowBackgroundDesc", resourceCulture);
            }
        }
        
        internal static string ShowBorder {
            get {
                return ResourceManager.GetString("ShowBorder", resourceCulture);
            }
        }
        
        internal static string ShowBorderDesc {
            get {
                return ResourceManager.GetString("ShowBorderDesc", resourceCulture);
            }
        }
        
        internal static string ShowCamera {
            get {
                return ResourceManager.GetString("ShowCamera", resourceCulture);
            }
        }
        
        internal static string ShowCameraDesc {
            get {
                return ResourceManager.GetString("ShowCameraDesc", resourceCulture);
            }
        }
        
        internal static string ShowColumnTitle {
            get {
                return ResourceManager.GetString("ShowColumnTitle", resourceCulture);
            }
        }
        
        internal static string ShowColumnTitleDesc {
            get {
                return ResourceManager.GetString("ShowColumnTitleDesc", resourceCulture);
            }
        }
        
        internal static string ShowDescription {
            get {
                return ResourceManager.GetString("ShowDescription", resourceCulture);
            }
        }
        
        internal static string ShowDescriptionDesc {
            get {
                return ResourceManager.GetString("ShowDescriptionDesc", resourceCulture);
            }
        }
        
        internal static string ShowElevation {
            get {
                return ResourceManager.GetString("ShowElevation", resourceCulture);
            }
        }
        
        internal static string ShowElevationDesc {
            get {
                return ResourceManager.GetString("ShowElevationDesc", resourceCulture);
            }
        }
        
        internal static string ShowFill {
            get {
                return ResourceManager.GetString("ShowFill", resourceCulture);
            }
        }
        
        internal static string ShowFillDesc {
            get {
                return ResourceManager.GetString("ShowFillDesc", resourceCulture);
            }
        }
        
        internal static string ShowFrame {
            get {
                return ResourceManager.GetString("ShowFrame", resourceCulture);
            }
        }
        
        internal static string ShowFrameDesc {
            get {
                return ResourceManager.GetString("ShowFrameDesc", resourceCulture);
            }
        }
        
        internal static string ShowGrid {
            get {
                return ResourceManager.GetString("ShowGrid", resourceCulture);
            }
        }
        
        internal static string ShowGridDesc {
            get {
                return ResourceManager.GetString("ShowGridDesc", resourceCulture);
            }
        }
        
        internal static string ShowLines {
            get {
                return ResourceManager.GetString("ShowLines", resourceCulture);
            }
        }
        
        internal static string ShowLinesDesc {
            get {
                return ResourceManager.GetString("ShowLinesDesc", resourceCulture);
            }
        }
        
        internal static string ShowMesh {
            get {
                return ResourceManager.GetString("ShowMesh", resourceCulture);
            }
        }
        
        internal static string ShowMeshDescription {
            get {
                return ResourceManager.GetString("ShowMeshDescription", resourceCulture);
            }
        }
        
        internal static string ShowName {
            get {
                return ResourceManager.GetString("ShowName", resourceCulture);
            }
        }
        
        internal static string ShowNameDesc {
            get {
                return ResourceManager.GetString("ShowNameDesc", resourceCulture);
            }
        }
        
        internal static string ShowSeparator {
            get {
                return ResourceManager.GetString("ShowSeparator", resourceCulture);
            }
        }
        
        internal static string ShowSeparatorDesc {
            get {
                return ResourceManager.GetString("ShowSeparatorDesc", resourceCulture);
            }
        }
        
        internal static string ShowSymbol {
            get {
                return ResourceManager.GetString("ShowSymbol", resourceCulture);
            }
        }
        
        internal static string ShowSymbolDesc {
            get {
                return ResourceManager.GetString("ShowSymbolDesc", resourceCulture);
            }
        }
        
        internal static string Smoothing {
            get {
                return ResourceManager.GetString("Smoothing", resourceCulture);
            }
        }
        
        internal static string SmoothingDesc {
            get {
                return ResourceManager.GetString("SmoothingDesc", resourceCulture);
            }
        }
        
        internal static string Spline {
            get {
                return ResourceManager.GetString("Spline", resourceCulture);
            }
        }
        
        internal static string SplineDesc {
            get {
                return ResourceManager.GetString("SplineDesc", resourceCulture);
            }
        }
        
        internal static string SplineType {
            get {
                return ResourceManager.GetString("SplineType", resourceCulture);
            }
        }
        
        internal static string SplineTypeDesc {
            get {
                return ResourceManager.GetString("SplineTypeDesc", resourceCulture);
            }
        }
        
        internal static string Striked {
            get {
                return ResourceManager.GetString("Striked", resourceCulture);
            }
        }
        
        internal static string StrikedDesc {
            get {
                return ResourceManager.GetString("StrikedDesc", resourceCulture);
            }
        }
        
        internal static string Style {
            get {
                return ResourceManager.GetString("Style", resourceCulture);
            }
        }
        
        internal static string StyleProperties {
            get {
                return ResourceManager.GetString("StyleProperties", resourceCulture);
            }
        }
        
        internal static string Symbol {
            get {
                return ResourceManager.GetString("Symbol", resourceCulture);
            }
        }
        
        internal static string SymbolDesc {
            get {
                return ResourceManager.GetString("SymbolDesc", resourceCulture);
            }
        }
        
        internal static string SymbolName {
            get {
                return ResourceManager.GetString("SymbolName", resourceCulture);
            }
        }
        
        internal static string SymbolNameDesc {
            get {
                return ResourceManager.GetString("SymbolNameDesc", resourceCulture);
            }
        }
        
        internal static string Table {
            get {
                return ResourceManager.GetString("Table", resourceCulture);
            }
        }
        
        internal static string TableDesc {
            get {
                return ResourceManager.GetString("TableDesc", resourceCulture);
            }
        }
        
        internal static string Tension {
            get {
                return ResourceManager.GetString("Tension", resourceCulture);
            }
        }
        
        internal static string TensionDesc {
            get {
                return ResourceManager.GetString("TensionDesc", resourceCulture);
            }
        }
        
        internal static string TextStyle {
            get {
                return ResourceManager.GetString("TextStyle", resourceCulture);
            }
        }
        
        internal static string TextStyleDesc {
            get {
                return ResourceManager.GetString("TextStyleDesc", resourceCulture);
            }
        }
        
        internal static string Top {
            get {
                return ResourceManager.GetString("Top", resourceCulture);
            }
        }
        
        internal static string Top_description {
            get {
                return ResourceManager.GetString("Top_description", resourceCulture);
            }
        }
        
        internal static string TopMargin {
            get {
                return ResourceManager.GetString("TopMargin", resourceCulture);
            }
        }
        
        internal static string TopMarginDesc {
            get {
                return ResourceManager.GetString("TopMarginDesc", resourceCulture);
            }
        }
        
        internal static string Underline {
            get {
                return ResourceManager.GetString("Underline", resourceCulture);
            }
        }
        
        internal static string UnderlineDesc {
            get {
                return ResourceManager.GetString("UnderlineDesc", resourceCulture);
            }
        }
        
        internal static string VerticalAlignment {
            get {
                return ResourceManager.GetString("VerticalAlignment", resourceCulture);
            }
        }
        
        internal static string VerticalAlignmentDesc {
            get {
                return ResourceManager.GetString("VerticalAlignmentDesc", resourceCulture);
            }
        }
        
        internal static string VerticalDisplacement {
            get {
                return ResourceManager.GetString("VerticalDisplacement", resourceCulture);
            }
        }
        
        internal static string VerticalDisplacementDesc {
            get {
                return ResourceManager.GetString("VerticalDisplacementDesc", resourceCulture);
            }
        }
        
        internal static string VerticalLabel {
            get {
                return ResourceManager.GetString("VerticalLabel", resourceCulture);
            }
        }
        
        internal static string VerticalLabelDesc {
            get {
                return ResourceManager.GetString("VerticalLabelDesc", resourceCulture);
            }
        }
        
        internal static string View {
            get {
                return ResourceManager.GetString("View", resourceCulture);
            }
        }
        
        internal static string ViewDesc {
            get {
                return ResourceManager.GetString("ViewDesc", resourceCulture);
            }
        }
        
        internal static string Width {
            get {
                return ResourceManager.GetString("Width", resourceCulture);
            }
        }
        
        internal static string WidthDesc {
            get {
                return ResourceManager.GetString("WidthDesc", resourceCulture);
            }
        }
    }
}
