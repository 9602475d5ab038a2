namespace TortaTix.Roads.Exchange.DocParser.TG
{
    /// <summary>
    /// TG Point object
    /// </summary>
    internal class CPTgSPoint : CPTgObject
    {
        #region Object management

        /// <summary>
        /// Initializes a new instance of the <see cref="CPTgSPoint" /> class.
        /// </summary>
        /// <param name="obj">The object attached to this reference</param>
        public CPTgSPoint(object obj) : base(obj)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CPTgSPoint" /> class.
        /// </summary>
        /// <param name="obj">The object attached to this reference</param>
        /// <param name="name">Point name</param>
        /// <param name="description">Point description</param>
        public CPTgSPoint(object obj, string name = "", string description = "") : base(obj, name, description)
        {

        }

        #endregion
    }

}
