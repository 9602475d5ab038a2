namespace TortaTix.Roads.Exchange.DocParser.TG
{
    using System;
    using System.Collections.Generic;

    using TortaTix.Roads.Sections;

    /// <summary>
    /// TG Section object
    /// </summary>
    internal class CPTgSObject : CPTgObject
    {
        #region Object management

        /// <summary>
        /// Initializes a new instance of the <see cref="CPTgSObject"/> class.
        /// </summary>
        public CPTgSObject() : this(null)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CPTgSObject"/> class.
        /// </summary>
        /// <param name="obj">The object attached to this reference</param>
        public CPTgSObject(object obj) : base(obj)
        {
            this.Points = new List<CPTgSPoint>();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds a point to the section
        /// </summary>
        /// <param name="obj">The object attached to this point</param>
        /// <param name="name">Point name</param>
        /// <param name="description">Point description</param>
        public void AddPoint(object obj, string name = "", string description = "")
        {
            // A null object is ignored, so Points only ever holds entries that have an attached
            // object.
            if (obj != null)
            {
                this.Points.Add(new CPTgSPoint(obj, name, description));
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the Points.
        /// </summary>
        public List<CPTgSPoint> Points { get; protected set; }

        /// <summary>
        /// Gets the section profile built from the points.
        /// </summary>
        /// <value>The section profile</value>
        public CPSectionProfile SectionProfile
        {
            get
            {
                // A section with no points has no profile and returns null, not an empty one.
                if (this.Points.Count == 0)
                {
                    return null;
                }

                CPSectionProfile retval = new CPSectionProfile(ProfileType.Undefined);

                foreach (var point in Points)
                {
                    // This is a direct cast. Every attached object must be a
                    // CPSectionProfilePoint, or an InvalidCastException is thrown. A new profile
                    // is built on every read.
                    retval.Points.Add((TortaTix.Roads.Sections.CPSectionProfilePoint)point.Object);
                }
                return retval;
            }
        }
        #endregion

        

    }

}
