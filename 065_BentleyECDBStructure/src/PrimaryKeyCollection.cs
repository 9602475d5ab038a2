using System;

namespace Bentley.EC.DBStructure
{
    [CLSCompliant(false)]
    [System.Serializable]
    public class PrimaryKeyAlreadyExistException : Exceptions.ProgrammerException
    {
        public PrimaryKeyAlreadyExistException()
            :
            base(LocalizedStrings.PrimaryKeyAlreadyExists)
        {
        }

        public PrimaryKeyAlreadyExistException(string message)
            : base(message)
        {
        }

        public PrimaryKeyAlreadyExistException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected PrimaryKeyAlreadyExistException(System.Runtime.Serialization.SerializationInfo serializationInfo, System.Runtime.Serialization.StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
        {
        }
    }


    /// <summary>
    /// Primary key is a special type of index.
    /// </summary>
    [CLSCompliant(false)]
    public class PrimaryKeyCollection : IndexCollection
    {
        /// <summary>
        /// Constructure for teh deserialization.
        /// </summary>
        public PrimaryKeyCollection()
            : base()
        {
            // Replaces the element type set by the base constructor so that only primary keys are
            // created during deserialization.
            this.ElementType = typeof(PrimaryKey);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="table"></param>
        internal PrimaryKeyCollection(Table table)
            : this()
        {
            this.SetTable(table);
        }

        /// <summary>
        /// Get primary key by index. Index is always equals to 0.
        /// </summary>
        public new PrimaryKey this[int index]
        {
            get { return base[index] as PrimaryKey; }
        }

        /// <summary>
        /// Get primary key by its name.
        /// </summary>
        public new PrimaryKey this[string name]
        {
            get { return base[name] as PrimaryKey; }
        }
        
        /// <summary>
        /// Add new Index to the collection.
        /// </summary>
        /// <param name="index"></param>
        /// \throws PrimaryKeyAlreadyExistException if primary key already exist.
        public new void Add(PrimaryKey index)
        {
            // A table can have only one primary key, so a second add throws and the collection is
            // left unchanged.
            if (Count > 0)
            {
                throw new PrimaryKeyAlreadyExistException();
            }
            
            // This calls the base Add directly, so primary keys raise no IndexAdded event, unlike
            // ordinary indexes.
            base.Add(index);

            index.SetTable(this.Table);
        }

        /// <summary>
        /// Add new index with specified name to the db.
        /// </summary>
        /// <param name="indexName"></param>
        /// <returns></returns>
        /// \throws PrimaryKeyAlreadyExistException if primary key already exist.
        public new PrimaryKey Add(string indexName)
        {
            if (Count > 0)
            {
                throw new PrimaryKeyAlreadyExistException();
            }

            PrimaryKey primary = new PrimaryKey(this.Table, indexName);
            this.Add(primary);

            return primary;
        }

        protected override NamedObject CreateObject()
        {
            return new PrimaryKey(this.Table, string.Empty);
        }
    }
}
