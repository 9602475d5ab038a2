using VisualHint.SmartPropertyGrid;
using SysaNix;
using CPGraphic.Document.Settings;
using CPGraphic.Style;
using CPGraphic;

namespace Bentley.topoGRAPH.PropertyGrids.Styles
{
    /// <summary>
    /// Base for the style editing grids. The base constructor builds the name and description
    /// category first, so it sits above every category that a derived class adds.
    /// </summary>
    public abstract class PGStyle : CPMetaPropertyGrid 
    {
        protected PropertyEnumerator styleCategory;
        protected PropertyEnumerator lineCategory;

        /// <summary>
        /// Gets or sets the parent dialog.
        /// </summary>
        public Bentley.topoGRAPH.Dialogs.DlgStyle ParentDlg
        {
            set; get;
        }

        /// <summary>
        /// Gets the style.
        /// </summary>
        /// <value>
        /// The style.
        /// </value>
        public CPStyle Style
        {
            // Yields null when DefaultObject is not a CPStyle, because "as" does not throw on a
            // type mismatch.
            get { return this.DefaultObject as CPStyle; }
        }
        
        
        /// <summary>
        /// Initializes a new instance of the <see cref="PGStyle" /> class.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <param name="style">The style.</param>
        /// <param name="parentDlg">The parent dialog.</param>
        public PGStyle(CPSettings settings, CPStyle style, Bentley.topoGRAPH.Dialogs.DlgStyle parentDlg): base(settings, style)
        {
            ParentDlg = parentDlg;
            // Initialize is not virtual, so this call always runs PGStyle.Initialize, even when a
            // derived class declares its own Initialize. The derived constructors call theirs
            // afterwards.
            this.Initialize();
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        protected void Initialize()
        {
            this.BuildStyleCategory();
        }

        /// <summary>
        /// Builds the style category.
        /// </summary>
        protected void BuildStyleCategory()
        {
            this.styleCategory = CreateCategory(StylesStrings.Style, StylesStrings.StyleProperties);
            // The last argument passes IsDefaultStyle, so how Name and Description can be edited
            // follows whether the style is the default one. "Name" must match the property name on
            // the style object.
            AddStringProperty(this.styleCategory, DefaultObject, StylesStrings.Name, "Name", StylesStrings.NameDesc, this.Style.IsDefaultStyle);
            AddStringProperty(this.styleCategory, DefaultObject, StylesStrings.Description, "Description", StylesStrings.DescriptionDesc, this.Style.IsDefaultStyle);
        }

        /// <summary>
        /// Builds the line category.
        /// </summary>
        protected void BuildLineCategory()
        {
        }

        /// <summary>
        /// Builds the line style category.
        /// </summary>
        /// <param name="propertStr">The propert string.</param>
        protected void BuildLineStyleCategory(string propertStr)
        {
            // Assigns lineCategory, as BuildElementTemplateCategory also does. Calling both leaves
            // the field pointing at the category that was created last.
            this.lineCategory = CreateCategory(StylesStrings.Line, StylesStrings.LineDesc);
            this.AddLineStyleProperty(this.lineCategory, this.DefaultObject, StylesStrings.LineStyle, propertStr, StylesStrings.LineStyle);
        }


        /// <summary>
        /// Adds the line style property.
        /// </summary>
        /// <param name="category">The category.</param>
        /// <param name="propertStr">The propert string.</param>
        protected void AddLineStyleProperty(PropertyEnumerator category, string propertStr)
        {
            // The grid label and the description both use StylesStrings.LineStyle, so only
            // propertStr changes between callers.
            this.AddLineStyleProperty(category, this.DefaultObject, StylesStrings.LineStyle, propertStr, StylesStrings.LineStyle);
        }

        /// <summary>
        /// Builds the element template category.
        /// </summary>
        /// <param name="propertStr">The propert string.</param>
        protected void BuildElementTemplateCategory(string propertStr)
        {
            // Shares the Line caption and the lineCategory field with BuildLineStyleCategory, but
            // adds an element template editor instead of a line style editor.
            this.lineCategory = CreateCategory(StylesStrings.Line, StylesStrings.LineDesc);
            this.AddElementTemplateProperty(this.lineCategory, this.DefaultObject, StylesStrings.LineStyle, propertStr, StylesStrings.LineStyle);
        }

        /// <summary>
        /// Adds the element template property.
        /// </summary>
        /// <param name="category">The category.</param>
        /// <param name="propertStr">The propert string.</param>
        protected void AddElementTemplateProperty(PropertyEnumerator category, string propertStr)
        {
            this.AddElementTemplateProperty(category, this.DefaultObject, StylesStrings.LineStyle, propertStr, StylesStrings.LineStyle);
        }

        /// <summary>
        /// Builds the label style category.
        /// </summary>
        /// <param name="propertStr">The propert string.</param>
        protected void BuildLabelStyleCategory(string propertStr)
        {
            // The category is kept in a local variable, so later code cannot add more properties
            // to it through a field.
            PropertyEnumerator category = CreateCategory(StylesStrings.Label, StylesStrings.LabelDesc);
            this.AddTextStyleProperty(category, this.DefaultObject, StylesStrings.LabelStyle, propertStr, StylesStrings.LabelStyle);
        }


        /// <summary>
        /// Adds the label style property.
        /// </summary>
        /// <param name="category">The category.</param>
        /// <param name="propertStr">The propert string.</param>
        protected void AddLabelStyleProperty(PropertyEnumerator category, string propertStr)
        {
            this.AddTextStyleProperty(category, this.DefaultObject, StylesStrings.LabelStyle, propertStr, StylesStrings.LabelStyle);
        }
    }
}
