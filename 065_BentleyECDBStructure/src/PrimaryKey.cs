using System;

namespace Bentley.EC.DBStructure
{
    [CLSCompliant(false)]
    public class PrimaryKey : Index
    {
        /// <summary>
        /// Initializes a new instance of the PrimaryKey class.
        /// </summary>
        /// <param name="table">The table this primary key resides in.</param>
        /// <param name="name">The name of the primary key.</param>
        public PrimaryKey(Table table, string name) : base(table, name) { }

        /// <summary>
        /// A primary key is always a unique index.
        /// </summary>
        public override bool Unique
        {
            // Unique is always true; assignments are ignored, including any made while reading
            // XML.
            get { return true; }
            set { }
        }
    }
}
