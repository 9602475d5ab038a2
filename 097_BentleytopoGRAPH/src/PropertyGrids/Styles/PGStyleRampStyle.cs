/*
 * Builds the grid for a ramp style. After the PGStyle constructor adds the style's name and
 * description, Initialize adds a Line category with the line template and two track bars for the
 * major and minor trace percentages. It then adds a View category with the ramp type and the
 * distance between lines. Rows are bound by property-name strings to the CPStyleRampStyle held in
 * DefaultObject.
 */
using System;
using VisualHint.SmartPropertyGrid;
using CPGraphic.Document.Settings;
using CPGraphic.Style;
using CPGraphic;


namespace Bentley.topoGRAPH.PropertyGrids.Styles
{
    public class PGStyleRampStyle: PGStyle
    {

        /// <summary>
        /// Gets the ramp style.
        /// </summary>
        /// <value>
        /// The ramp style.
        /// </value>
        public CPStyleRampStyle StyleRamp
        {
            get { return this.DefaultObject as CPStyleRampStyle; }
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="PGStyleRampStyle" /> class.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <param name="style">The style.</param>
        /// <param name="parentDlg">The parent dialog.</param>
        public PGStyleRampStyle(CPSettings settings, CPStyleRampStyle style, Bentley.topoGRAPH.Dialogs.DlgStyle parentDlg): base(settings,style, parentDlg)
        {
            // This runs after the PGStyle constructor, which has already built the style category
            // through its own Initialize, so the Line and View categories come after it.
            Initialize();
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        protected void Initialize()
        {
            PropertyEnumerator category = CreateCategory(StylesStrings.Line, StylesStrings.LineDesc);
            AddElementTemplateProperty(category, this.DefaultObject, StylesStrings.LineStyle, "LineTemplateName", StylesStrings.LineStyle);
            // Both percentages are shown as track bars, with 0.0 and 100.0 passed as their limits.
            AddTrackbarProperty(category, this.DefaultObject, StylesStrings.MajorLinePercent, "MajorTracePercent", StylesStrings.MajorLinePercentDesc, 0.0, 100.0, false);
            AddTrackbarProperty(category, this.DefaultObject, StylesStrings.MinorLinePercent, "MinorTracePercent", StylesStrings.MinorLinePercentDesc, 0.0, 100.0, false);
            this.BuildViewCategory();
        }

        /// <summary>
        /// Builds the view category.
        /// </summary>
        private void BuildViewCategory()
        {
            PropertyEnumerator category = CreateCategory(StylesStrings.View, StylesStrings.ViewDesc);
            // The ramp type choices come from FillRampTypeList, which CPEnumHelper for RampType
            // turns into the object array that AddListProperty takes.
            AddListProperty(category, this.DefaultObject, StylesStrings.RampType, "RampType", StylesStrings.RampTypeDesc, SysaNix.CPEnumHelper<CPGraphic.Attribute.RampType>.DictionaryToObjects(CPGraphEnum.FillRampTypeList()), false);
            AddDoubleProperty(category, this.DefaultObject, StylesStrings.DistanceBetweenLines, "Distance", StylesStrings.DistanceBetweenLinesDesc, false);
        }
    }
}
