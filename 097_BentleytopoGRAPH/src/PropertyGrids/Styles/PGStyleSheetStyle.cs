/*
 * Builds the grid for a sheet style. After the style category from the PGStyle constructor,
 * Initialize adds three categories in order. The label category holds the horizontal and vertical
 * label text, the label text style, and a Show sub-category for the four sides. The sheet category
 * holds the line template, height and width, and the mesh category holds visibility, mesh type and
 * cross size. Some rows go through the short helpers inherited from PGStyle, which supply the
 * LineStyle and LabelStyle captions themselves.
 */
using VisualHint.SmartPropertyGrid;
using CPGraphic.Document.Settings;
using CPGraphic.Style;
using CPGraphic;
using TortaTix.BasicObjects;


namespace Bentley.topoGRAPH.PropertyGrids.Styles
{
    public class PGStyleSheetStyle : PGStyle
    {

        /// <summary>
        /// Gets the sheet style.
        /// </summary>
        /// <value>
        /// The sheet style.
        /// </value>
        public CPStyleSheetStyle StyleSheet
        {
            get { return this.DefaultObject as CPStyleSheetStyle; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PGStyleSheetStyle" /> class.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <param name="style">The sheet style.</param>
        /// <param name="parentDlg">The parent dialog.</param>
        public PGStyleSheetStyle(CPSettings settings, CPStyleSheetStyle style, Bentley.topoGRAPH.Dialogs.DlgStyle parentDlg): base(settings, style, parentDlg)
        {
            // This Initialize hides PGStyle.Initialize. By the time it runs, the base constructor
            // has already added the Name and Description rows.
            Initialize();
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        protected void Initialize()
        {
            this.BuildLabelCategory();
            this.BuildSheetCategory();
            this.BuildMeshCategory();
        }

        /// <summary>
        /// Builds the label category.
        /// </summary>
        private void BuildLabelCategory()
        {
            // The caption and description come from GlobalStrings, not from StylesStrings like the
            // other categories in this file.
            PropertyEnumerator category = CreateCategory(Bentley.topoGRAPH.Resources.Strings.GlobalStrings.Label, Bentley.topoGRAPH.Resources.Strings.GlobalStrings.LabelProperties);
            AddStringProperty(category, this.DefaultObject, StylesStrings.HorizontalLabel, "HorizontalLabel", StylesStrings.HorizontalLabelDesc, false);
            AddStringProperty(category, this.DefaultObject, StylesStrings.VerticalLabel, "VerticalLabel", StylesStrings.VerticalLabelDesc, false);
            // This inherited helper adds a text style row captioned StylesStrings.LabelStyle and
            // bound to LabelTextStyleName.
            AddLabelStyleProperty(category, "LabelTextStyleName");
            // The Show sub-category is nested in the label category, so it can only be built after
            // that category exists.
            this.TextCategoryShow(category);
        }

        /// <summary>
        /// Builds the show subcategory.
        /// </summary>
        private void TextCategoryShow(PropertyEnumerator category)
        {
            // id is incremented before the call, so this sub-category receives the next value
            // rather than the current one.
            PropertyEnumerator subCat =base. AppendSubCategory(category, ++id, StylesStrings.Show);
            // There are four switches, one per side, each bound to its own Show property on the
            // sheet style.
            AddYesNoProperty(subCat, this.DefaultObject, StylesStrings.Top, "ShowTop", StylesStrings.Top_description, false);
            AddYesNoProperty(subCat, this.DefaultObject, StylesStrings.Bottom, "ShowBottom", StylesStrings.Bottom_description, false);
            AddYesNoProperty(subCat, this.DefaultObject, StylesStrings.Left, "ShowLeft", StylesStrings.Left_description, false);
            AddYesNoProperty(subCat, this.DefaultObject, StylesStrings.Right, "ShowRight", StylesStrings.Right_description, false);
        }


        /// <summary>
        /// Builds the sheet category.
        /// </summary>
        private void BuildSheetCategory()
        {
            PropertyEnumerator category = CreateCategory(StylesStrings.Sheet, StylesStrings.SheetDesc);
            // This inherited overload captions the row StylesStrings.LineStyle and binds it to
            // LineElementTemplate on DefaultObject.
            AddElementTemplateProperty(category, "LineElementTemplate");
            AddDoubleProperty(category, this.DefaultObject, StylesStrings.Height, "Height", StylesStrings.HeightDesc, false);
            AddDoubleProperty(category, this.DefaultObject, StylesStrings.Width, "Width", StylesStrings.WidthDesc, false);
        }

        /// <summary>
        /// Builds the mesh category.
        /// </summary>
        private void BuildMeshCategory()
        {
            PropertyEnumerator category = CreateCategory(StylesStrings.Mesh, StylesStrings.MeshDesc);
            AddYesNoProperty(category, this.DefaultObject, StylesStrings.ShowMesh, "ShowMesh", StylesStrings.ShowMeshDescription, false);
            // The mesh type choices are built from FillMeshTypeList and converted by CPEnumHelper
            // for SheetMeshType into the list's object array.
            AddListProperty(category, this.DefaultObject, StylesStrings.MeshType, "MeshType", StylesStrings.MeshTypeDesc, SysaNix.CPEnumHelper<SheetMeshType>.DictionaryToObjects(CPGraphEnum.FillMeshTypeList()), false);
            AddDoubleProperty(category, this.DefaultObject, StylesStrings.MeshCrossSize, "MeshCrossSize", StylesStrings.MeshCrossSizeDesc, false);
        }
    }
}
