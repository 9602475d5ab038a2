namespace TortaTix.Roads.Exchange.LandXML
{
    using System;
    using TortaTix.Roads.HorizontalAlignment;
    using TortaTix.Roads.Sections;
    using TortaTix.Roads.VerticalAlignment;

    /// <summary>
    /// Xml alignment structure
    /// </summary>
    public class CPLxAlignments
    {
        /// <summary>
        /// Name of the alignment
        /// </summary>
        private string Name;

        #region Object management methods

        /// <summary>
        /// Initializes a new instance of the <see cref="CPLxAlignments"/> class.
        /// </summary>
        /// <param name="horizontal">The horizontal alignment.</param>
        /// <param name="vertical">The vertical alignment.</param>
        /// <param name="sectionprofile">The section profile.</param>
        /// <param name="name">The alignment name.</param>
        public CPLxAlignments(CPHAlignment horizontal, CPVAlignment vertical, CPSectionProfile sectionprofile, string name = "")
        {
            // Any of the three parts can be null. Nothing here checks that they match each other.
            this.Horizontal = horizontal;
            this.Vertical = vertical;
            this.SectionProfile = sectionprofile;
            // The name is private and has no accessor, so it can only be set through the
            // constructor.
            this.Name = name;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the horizontal alignment.
        /// </summary>
        /// <value>The horizontal alignment.</value>
        public CPHAlignment Horizontal { get; set; }

        /// <summary>
        /// Gets or sets the vertical alignment.
        /// </summary>
        /// <value>The vertical alignment.</value>
        public CPVAlignment Vertical { get; set; }

        /// <summary>
        /// Gets or sets the section profile.
        /// </summary>
        /// <value>The section profile.</value>
        public CPSectionProfile SectionProfile { get; set; }
        #endregion
    }
}
