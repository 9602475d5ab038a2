using VisualHint.SmartPropertyGrid;
using CPGraphic.Document.Settings;
using CPGraphic.Style;

namespace Bentley.topoGRAPH.PropertyGrids.Styles
{
    /// <summary>
    /// Grid for graphic scale styles. Its only category is View, and it comes after the base Style
    /// category.
    /// </summary>
    class PGStyleGraphicScaleStyle : PGStyle
    {

        /// <summary>
        /// Gets the graphic scale style.
        /// </summary>
        /// <value>
        /// The graphic scale style.
        /// </value>
        public CPStyleGraphicScaleStyle StyleGraphicScale
        {
            // Null when the grid was built for a different style type.
            get { return this.DefaultObject as CPStyleGraphicScaleStyle; }
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="PGStyleGraphicScaleStyle" /> class.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <param name="style">The style.</param>
        /// <param name="parentDlg">The parent dialog.</param>
        public PGStyleGraphicScaleStyle(CPSettings settings, CPStyleGraphicScaleStyle style, Bentley.topoGRAPH.Dialogs.DlgStyle parentDlg) : base(settings, style, parentDlg)
        {
            // Runs after the base constructor, so the View category follows the Style category.
            Initialize();
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        protected void Initialize()
        {
            this.BuildViewCategory();   
        }

        /// <summary>
        /// Builds the view category.
        /// </summary>
        private void BuildViewCategory()
        {
            PropertyEnumerator category = CreateCategory(StylesStrings.View, StylesStrings.ViewDesc);
            AddElementTemplateProperty(category, this.DefaultObject, StylesStrings.LineStyle, "LineElementTemplate", StylesStrings.LineStyle);
            AddTextStyleProperty(category, this.DefaultObject, StylesStrings.LabelStyle, "LabelTextStyleName", StylesStrings.LabelStyle);
            AddColorProperty(category, this.DefaultObject, StylesStrings.FillColor, "FillColor", StylesStrings.FillColorDesc, false);
            // Alternating value and display pairs, so an entry such as 7.5 is shown as " 7.50 cm".
            // The leading space on the single-digit entries pads them to the width of "10.00 cm",
            // which keeps the column aligned. Keep the pairs intact when adding choices.
            object[] values = { 2.5, " 2.50 cm", 3.0, " 3.00 cm", 4.0, " 4.00 cm", 5.0, " 5.00 cm", 7.5, " 7.50 cm", 10.0, "10.00 cm", 15.0, "15.00 cm", 20.0, "20.00 cm" };
            this.AddListProperty(category, this.DefaultObject, StylesStrings.Width, "Width", StylesStrings.WidthDesc, values, false);
            // Height is a free number while Width is restricted to the list above.
            AddDoubleProperty(category, this.DefaultObject, StylesStrings.Height, "Height", StylesStrings.HeightDesc, false);
        }
    }
}
