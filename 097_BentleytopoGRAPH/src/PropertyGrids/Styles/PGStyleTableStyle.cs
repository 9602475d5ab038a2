/*
 * Builds the grid for a table style. After the style category added by the PGStyle constructor,
 * Initialize adds one category with the line template, label text style, rotation, and switches
 * for the grid and column titles. A Margin sub-category with the four margin values follows. Each
 * row is bound by a property-name string to the CPStyleTableStyle held in DefaultObject.
 */
using VisualHint.SmartPropertyGrid;
using CPGraphic.Document.Settings;
using CPGraphic.Style;

namespace Bentley.topoGRAPH.PropertyGrids.Styles
{
    public class PGStyleTableStyle: PGStyle
    {

        /// <summary>
        /// Gets the table style.
        /// </summary>
        /// <value>
        /// The table style.
        /// </value>
        public CPStyleTableStyle StyleTable
        {
            // Yields null if DefaultObject is not a CPStyleTableStyle.
            get { return this.DefaultObject as CPStyleTableStyle; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PGStyleTableStyle" /> class.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <param name="style">The style.</param>
        /// <param name="parentDlg">The parent dialog.</param>
        public PGStyleTableStyle(CPSettings settings, CPStyleTableStyle style, Bentley.topoGRAPH.Dialogs.DlgStyle parentDlg): base(settings,style, parentDlg)
        {
            // This is the class's own Initialize, called after the base constructor has already
            // built the inherited style category, so the table rows follow that category.
            Initialize();
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        protected void Initialize()
        {
            this.BuildTableCategory();
        }

        /// <summary>
        /// Builds the table category.
        /// </summary>
        private void BuildTableCategory()
        {
            // The caption is the View string, while the description is TableDesc.
            PropertyEnumerator category = CreateCategory(StylesStrings.View, StylesStrings.TableDesc);
            AddElementTemplateProperty(category, this.DefaultObject, StylesStrings.LineStyle, "LineElementTemplate", StylesStrings.LineStyle);
            AddTextStyleProperty(category, this.DefaultObject, StylesStrings.LabelStyle, "LabelTextStyleName", StylesStrings.LabelStyle);
            AddAngleProperty(category, this.DefaultObject, StylesStrings.Rotation, "Rotation", StylesStrings.RotationDesc, false);
            AddYesNoProperty(category, this.DefaultObject, StylesStrings.ShowGrid, "ShowGrid", StylesStrings.ShowGridDesc, false);
            AddYesNoProperty(category, this.DefaultObject, StylesStrings.ShowColumnTitle, "ShowColumnTitle", StylesStrings.ShowColumnTitleDesc, false);
            // The Margin sub-category is appended after the five rows of the table category. id is
            // pre-incremented, so the sub-category receives a fresh value.
            PropertyEnumerator subCat = base.AppendSubCategory(category, ++id, StylesStrings.Margin);
            this.ColumnCategoryMargin(subCat);
        }

        /// <summary>
        /// Adds the top, bottom, left and right margin doubles to whichever category it is given.
        /// Here that is the Margin sub-category, not the table category itself.
        /// </summary>
        private void ColumnCategoryMargin(PropertyEnumerator category)
        {
            AddDoubleProperty(category, this.DefaultObject, StylesStrings.TopMargin, "TopMargin", StylesStrings.TopMarginDesc, false);
            AddDoubleProperty(category, this.DefaultObject, StylesStrings.BottomMargin, "BottomMargin", StylesStrings.BottomMarginDesc, false);
            AddDoubleProperty(category, this.DefaultObject, StylesStrings.LeftMargin, "LeftMargin", StylesStrings.LeftMarginDesc, false);
            AddDoubleProperty(category, this.DefaultObject, StylesStrings.RightMargin, "RightMargin", StylesStrings.RightMarginDesc, false);
        }

    }
}
