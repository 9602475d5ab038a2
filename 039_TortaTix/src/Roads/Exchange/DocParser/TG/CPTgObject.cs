namespace TortaTix.Roads.Exchange.DocParser.TG
{
    using System;

    /// <summary>
    /// TG base object
    /// </summary>
    internal class CPTgObject : SysaNix.CPNameable
    {
        #region Object management

        /// <summary>
        /// Initializes a new instance of the <see cref="CPTgObject"/> class.
        /// </summary>
        /// <param name="obj">The object attached to this reference</param>
        protected CPTgObject(object obj):base(SysaNix.ObjectType.Undefined, "", "", 1)
        {
            // This constructor ignores the name and description and uses the empty name, empty
            // description and 1 from the base call.
            this.Object = obj;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CPTgObject"/> class.
        /// </summary>
        /// <param name="obj">The object attached to this reference</param>
        /// <param name="name">Point name</param>
        /// <param name="description">Point description</param>
        protected CPTgObject(object obj, string name = "", string description = "") : base(name, description)
        {
            // The name and description go to the base class. The attached object is stored
            // untyped, and the caller casts it.
            this.Object = obj;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the attached object.
        /// </summary>
        /// <value>The point.</value>
        public object Object { get; set; }

        #endregion
    }

}
