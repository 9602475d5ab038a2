/*
 * Builds the grid for a point style. The PGStyle constructor runs first and adds the Name and
 * Description rows of the style itself. Initialize then adds four categories: the name label, the
 * description label, the elevation label and the symbol. The three label categories share one
 * pattern: a yes/no switch, a text style, and a horizontal and a vertical displacement. Rows are
 * bound to the CPStylePointStyle in DefaultObject by property names passed as strings, so the
 * compiler does not check those names against the style's members.
 */
using VisualHint.SmartPropertyGrid;
using CPGraphic.Document.Settings;
using CPGraphic.Style;


namespace Bentley.topoGRAPH.PropertyGrids.Styles
{
    public class PGStylePointStyle : PGStyle
    {

        /// <summary>
        /// Gets the point style.
        /// </summary>
        /// <value>
        /// The point style.
        /// </value>
        public CPStylePointStyle StylePointStyle
        {
            // Yields null if DefaultObject is not a CPStylePointStyle; the constructor only
            // accepts that type, so the object it passes to the base is one.
            get { return this.DefaultObject as CPStylePointStyle; }
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="PGStylePointStyle" /> class.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <param name="style">The point style.</param>
        /// <param name="parentDlg">The parent dialog.</param>
        public PGStylePointStyle(CPSettings settings, CPStylePointStyle style, Bentley.topoGRAPH.Dialogs.DlgStyle parentDlg) :base(settings, style, parentDlg)
        {
            // This calls this class's own Initialize, which hides PGStyle.Initialize rather than
            // overriding it. The base constructor has already run PGStyle.Initialize, so the style
            // category is built first and the point categories follow it.
            Initialize();
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        protected void Initialize()
        {
            // The order of these calls is the order in which the categories are created.
            this.NameCategory();
            this.DescriptionCategory();
            this.ElevationCategory();
            this.SymbolCategory();
        }

        /// <summary>
        /// Builds the name category.
        /// </summary>
        private void NameCategory()
        {
            // The title and description of this category reuse the same strings as the Name row of
            // the inherited style category.
            PropertyEnumerator category = CreateCategory(StylesStrings.Name, StylesStrings.NameDesc);
            AddYesNoProperty(category, this.DefaultObject, StylesStrings.ShowName, "ShowNameLabel", StylesStrings.ShowNameDesc, false);
            AddTextStyleProperty(category, this.DefaultObject, StylesStrings.TextStyle, "NameLabelTextStyleName", StylesStrings.TextStyle);
            // Both displacements are plain double rows, and no range is passed to them, unlike the
            // decimal count in the elevation category.
            AddDoubleProperty(category, this.DefaultObject, StylesStrings.HorizontalDisplacement, "NameLabelDisplacementX", StylesStrings.HorizontalDisplacementDesc, false);
            AddDoubleProperty(category, this.DefaultObject, StylesStrings.VerticalDisplacement, "NameLabelDisplacementY", StylesStrings.VerticalDisplacementDesc, false);
        }

        /// <summary>
        /// Builds the description category.
        /// </summary>
        private void DescriptionCategory()
        {
            PropertyEnumerator category = CreateCategory(StylesStrings.Description, StylesStrings.DescriptionDesc);
            AddYesNoProperty(category, this.DefaultObject, StylesStrings.ShowDescription, "ShowDescriptionLabel", StylesStrings.ShowDescriptionDesc, false);
            AddTextStyleProperty(category, this.DefaultObject, StylesStrings.TextStyle, "DescriptionLabelTextStyleName", StylesStrings.TextStyle);
            AddDoubleProperty(category, this.DefaultObject, StylesStrings.HorizontalDisplacement, "DescriptionLabelDisplacementX", StylesStrings.HorizontalDisplacementDesc, false);
            AddDoubleProperty(category, this.DefaultObject, StylesStrings.VerticalDisplacement, "DescriptionLabelDisplacementY", StylesStrings.VerticalDisplacementDesc, false);
        }

        /// <summary>
        /// Builds the elevation category.
        /// </summary>
        private void ElevationCategory()
        {
            PropertyEnumerator category = CreateCategory(StylesStrings.Elevation, StylesStrings.ElevationDesc);
            AddYesNoProperty(category, this.DefaultObject, StylesStrings.ShowElevation, "ShowElevationLabel", StylesStrings.ShowElevationDesc, false);
            AddTextStyleProperty(category, this.DefaultObject, StylesStrings.TextStyle, "ElevationLabelTextStyleName", StylesStrings.TextStyle);
            AddDoubleProperty(category, this.DefaultObject, StylesStrings.HorizontalDisplacement, "ElevationLabelDisplacementX", StylesStrings.HorizontalDisplacementDesc, false);
            AddDoubleProperty(category, this.DefaultObject, StylesStrings.VerticalDisplacement, "ElevationLabelDisplacementY", StylesStrings.VerticalDisplacementDesc, false);
            // 0 and 5 are passed as the limits of the up-down control for the number of decimals
            // in the elevation label.
            AddIntUpDownProperty(category, this.DefaultObject, StylesStrings.Decimals, "ElevationDecimals", StylesStrings.DecimalsDesc, 0, 5, false);
            AddYesNoProperty(category, this.DefaultObject, StylesStrings.ShowSeparator, "ElevationSeparator", StylesStrings.ShowSeparatorDesc, false);
        }

        /// <summary>
        /// Builds the symbol category.
        /// </summary>
        private void SymbolCategory()
        {
            // The symbol category binds the cell name, the scale, the rotation as an angle row,
            // and the colour. It has no text style and no displacement rows, unlike the three
            // label categories.
            PropertyEnumerator category = CreateCategory(StylesStrings.Symbol, StylesStrings.SymbolDesc);
            AddYesNoProperty(category, this.DefaultObject, StylesStrings.ShowSymbol, "ShowSymbol", StylesStrings.ShowSymbolDesc, false);
            AddCellNameProperty(category, this.DefaultObject, StylesStrings.SymbolName, "Symbol", StylesStrings.SymbolNameDesc);
            AddDoubleProperty(category, this.DefaultObject, StylesStrings.Scale, "SymbolScale", StylesStrings.ScaleDesc, false);
            AddAngleProperty(category, this.DefaultObject, StylesStrings.Rotation, "SymbolRotation", StylesStrings.RotationDesc, false);
            AddColorProperty(category, this.DefaultObject, StylesStrings.ColorSymbol, "SymbolColor", StylesStrings.ColorSymbolDesc, false);
        }
    }
}
