using System;
using System.Xml;
using System.Runtime.CompilerServices;

namespace Bentley.EC.DBStructure
{
    /// <summary>
    /// Index class.
    /// </summary>
    [CLSCompliant(false)]
    public class Index: Key
    {
        protected const string _IndexTag = "Index";
        private const string _UniqueAttr = "unique";

        private bool _unique;

        public Index(Table table, string name)
            :
            base(table, name)
        {
        }

        #region Properties

        /// <summary>
        /// Index is unique or not.
        /// </summary>
        public virtual bool Unique
        {
            get { return _unique;}
            set
            {
                _unique = value; 
                NotifyModified();
            }
        }

        #endregion

        #region Xml Serialization

        protected internal override void WriteXml(XmlWriter writer)
        {
            // Names are compared rather than types, so a primary key writes and reads no "unique"
            // attribute, while every other Index type must have one.
            if (GetType().Name != typeof (PrimaryKey).Name)
            {
                writer.WriteAttributeString(_UniqueAttr, Unique.ToString());
            }

            base.WriteXml(writer);
        }

        protected internal override void ReadXml(XmlReader reader)
        {
            if (GetType().Name != typeof(PrimaryKey).Name)
            {
                // Sets the field directly, so no IndexChanged event is raised while the index is
                // being loaded.
                _unique = bool.Parse(XmlHelper.GetAttribute(reader, _UniqueAttr, true));
            }

            base.ReadXml(reader);
        }

        #endregion

        internal override void NotifyModified()
        {
            if (this.Table != null)
                this.Table.RaiseIndexChanged(this);
        }
    }

    /// <summary>
    /// Collection of the indexes.
    /// </summary>
    [CLSCompliant(false)]
    public class IndexCollection: NamedObjectCollection, ITableChild
    {
        private Table _table;
        
        /// <summary>
        /// Constructor for Deserializer.
        /// </summary>
        public IndexCollection()
            : base()
        {
            ElementType = typeof(Index);
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="table"></param>
        internal IndexCollection(Table table)
            : this()
        {
            _table = table;
        }

        /// <summary>
        /// Table that the index collection belongs to.
        /// </summary>
        public Table Table
        {
            get { return _table; }
        }

        /// <summary>
        /// Change table reference for the index.
        /// </summary>
        /// <param name="table"></param>
        internal void SetTable(Table table)
        {
            // Changing the table removes every index, because they belong to the previous table.
            this.Clear();
            _table = table;
        }

        /// <summary>
        /// Get index by position.
        /// </summary>
        public new Index this[int index]
        {
            get { return base[index] as Index; }
        }

        /// <summary>
        /// Get index by name.
        /// </summary>
        public new Index this[string name]
        {
            get { return base[name] as Index; }
        }

        /// <summary>
        /// Add mew idex to the collection.
        /// </summary>
        /// <param name="index"></param>
        public new void Add(Index index)
        {
            base.Add(index);
            // Index and table are linked after the base add; an index with a different table loses
            // its column references here.
            index.SetTable(this.Table);
            
            this.Table.RaiseIndexAdded(index);
        }

        /// <summary>
        /// Add new index with specified name to the db.
        /// </summary>
        /// <param name="indexName"></param>
        /// <returns></returns>
        public Index Add(string indexName)
        {
            Index index = new Index(_table, indexName);
            this.Add(index);

            return index;
        }

        /// <summary>
        /// Remove index by name.
        /// </summary>
        public new void Remove(string indexName)
        {
            // An unknown name throws: a cast of null stays null and the next line then fails.
            Index index = (Index)base.Remove(indexName);
            index.SetTable(null);

            this.Table.RaiseIndexRemoved(index);
        }

        protected override NamedObject CreateObject()
        {
            return new Index(_table, string.Empty);
        }
    }
}
