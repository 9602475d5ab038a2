/*
 * A Table is a named schema node holding a table's columns, primary key, indexes, foreign keys and
 * child foreign keys, each in a collection created with the table as owner. It forwards change
 * notifications from these parts to its owning Database, but only while a Database is set. A table
 * made with the name-only constructor stays silent until SetDataBase assigns one, as
 * TableCollection.Add does. WriteXml writes the name pattern as an attribute and the parts as
 * child elements: columns, primary key, indexes, then foreign keys. ReadXml reads them back in
 * that same sequence after replacing every collection with an empty one, so earlier contents are
 * discarded.
 */
using System;
using System.Xml;

namespace Bentley.EC.DBStructure
{
    [CLSCompliant(false)]
    public class Table : NamedObject 
    {
        /// <summary>
        /// Attribute and element names shared by WriteXml and ReadXml; changing one changes the XML
        /// format in both directions.
        /// </summary>
        private const string _PatternAttr = "namePattern";
        private const string _ColumnsTag = "Columns";
        private const string _IndexesTag = "Indexes";
        private const string _ForeignKeysTag = "ForeignKeys";

        private Database _database;
        private ColumnCollection _columns;
        private PrimaryKeyCollection _pkCollection;
        private IndexCollection _indexes;
        private string _namePattern;
        private ForeignKeyCollection _foreignKeys;
        /// <summary>
        /// Child foreign keys are not written by WriteXml, and ReadXml replaces them with an empty
        /// collection.
        /// </summary>
        private BaseForeignKeyCollection _childForeignKeys;

        /// <summary>
        /// Initializes a new instance of the Table class.
        /// </summary>
        /// <param name="name">The name of the database table.</param>
        public Table(string name) : base(name)
        {
            InitMembers();
        }

        /// <summary>
        /// Initializes a new instance of the Table class.
        /// </summary>
        /// <param name="database">The database where the table resides in.</param>
        /// <param name="name">The name of the database table.</param>
        public Table(Database database, string name) : this(name)
        {
            // Runs after the name-only constructor has created the collections, so the table is
            // complete before it is attached.
            SetDataBase(database);
        }

        public ForeignKeyCollection ForeignKeys { get { return _foreignKeys; } }
        public BaseForeignKeyCollection ChildForeignKeys { get { return _childForeignKeys; } }
        /// <summary>
        /// Only the first entry of the primary key collection counts as the primary key. The result
        /// is null when the collection is empty.
        /// </summary>
        public PrimaryKey PrimaryKey { get { return _pkCollection.Count > 0 ? _pkCollection[0] : null; } }
        public IndexCollection Indexes { get { return _indexes; } }
        public ColumnCollection Columns { get { return _columns; } }
        public Database Database { get { return _database; } }
        /// <summary>
        /// Assigns the owner without raising any notification.
        /// </summary>
        internal void SetDataBase(Database db) { _database = db; }
        public string NamePattern { get { return _namePattern; } set { _namePattern = value; } }
        //PK
        internal PrimaryKeyCollection PrimaryKeys { get { return _pkCollection; } }

        /// <summary>
        /// Returns a string that represents the current table.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Creates a new instance of Primary Key and add it to PrimaryKey collection.
        /// </summary>
        /// <param name="name">The name of the primarykey.</param>
        public void CreatePrimaryKey(string name)
        {
            // If a primary key already exists, PrimaryKey still returns the first one.
            _pkCollection.Add(name);
        }

        internal override void NotifyModified()
        {
            // Raises the table-changed notification only when the table is attached to a database.
            if (this.Database != null)
                this.Database.RaiseTableChanged(this);
        }

        #region IXml Members
        /// <summary>
        /// Write in member to a xml string.
        /// </summary>
        /// <param name="writer"></param>
        protected internal override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            // A null pattern omits the attribute. On reading, GetAttribute returns null for a
            // missing attribute, so null round-trips.
            if (this.NamePattern != null)
                writer.WriteAttributeString(_PatternAttr, this.NamePattern);
            if (this.Columns.Count > 0)
                XmlHelper.WriteToTag(writer, _ColumnsTag, this.Columns.WriteXml);
            if (this.PrimaryKey != null)
                XmlHelper.WriteToTag(writer, this.PrimaryKey.GetType().Name, this.PrimaryKey.WriteXml);
            if (this.Indexes.Count > 0)
                XmlHelper.WriteToTag(writer, _IndexesTag, this.Indexes.WriteXml);
            if (this.ForeignKeys.Count > 0)
                XmlHelper.WriteToTag(writer, _ForeignKeysTag, this.ForeignKeys.WriteXml);
        }
        /// <summary>
        /// Read in a table from a xml string.
        /// </summary>
        /// <param name="reader"></param>
        protected internal override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);
            // Fresh collections are created before reading, so children from any earlier state do
            // not survive.
            this.InitMembers();
            this.NamePattern = reader.GetAttribute(_PatternAttr);
            // A self-closing element has no children; the table keeps its new empty collections.
            if (reader.IsEmptyElement)
                return;
            XmlHelper.GoToNextTag(reader);
            XmlHelper.ReadOptionalTag(reader, _ColumnsTag, this.Columns.ReadXml , true);
            string tagName = typeof(PrimaryKey).Name;
            // The primary key is created with an empty name before reading, so that its ReadXml
            // has an object to fill.
            if (reader.LocalName == tagName)
            {
                _pkCollection.Add(new PrimaryKey(this, ""));
                XmlHelper.ReadOptionalTag(reader, tagName, this.PrimaryKey.ReadXml , false);
            }
            XmlHelper.ReadOptionalTag(reader, _IndexesTag, this.Indexes.ReadXml , true);
            XmlHelper.ReadOptionalTag(reader, _ForeignKeysTag, this.ForeignKeys.ReadXml, true );
        }
        #endregion
        private void InitMembers()
        {
            _columns = new ColumnCollection(this);
            _indexes = new IndexCollection(this);
            _pkCollection = new PrimaryKeyCollection(this);
            _namePattern = null;
            _childForeignKeys = new BaseForeignKeyCollection(this);
            _foreignKeys = new ForeignKeyCollection(this);
        }
        /// <summary>
        /// Each foreign key builds its own parent references; the table only iterates over them.
        /// </summary>
        internal void BuildForeignKeys()
        {
            foreach (ForeignKey key in ForeignKeys)
            {
                key.BuildParentReferences();
            }
        }
        /// <summary>
        /// This and the other Raise methods pass the change to the owning Database together with
        /// this table, and do nothing while the table is detached.
        /// </summary>
        internal void RaiseColumnAdded(Column col)
        {
            if (this.Database!=null)
                this.Database.RaiseColumnAdded(this, col);
        }
        internal void RaiseColumnRemoved(Column col)
        {
            if (this.Database != null)
                this.Database.RaiseColumnRemoved(this, col);
        }
        internal void RaiseColumnChanged(Column col)
        {
            if (this.Database != null)
                this.Database.RaiseColumnChanged(this, col);
        }
        internal void RaiseForeignKeyAdded(ForeignKey col)
        {
            if (this.Database != null)
                this.Database.RaiseForeignKeyAdded(this, col);
        }
        internal void RaiseForeignKeyRemoved(ForeignKey col)
        {
            if (this.Database != null)
                this.Database.RaiseForeignKeyRemoved(this, col);
        }
        internal void RaiseForeignKeyChanged(ForeignKey col)
        {
            if (this.Database != null)
                this.Database.RaiseForeignKeyChanged(this, col);
        }
        internal void RaiseIndexAdded(Index col)
        {
            if (this.Database != null)
                this.Database.RaiseIndexAdded(this, col);
        }
        internal void RaiseIndexRemoved(Index col)
        {
            if (this.Database != null)
                this.Database.RaiseIndexRemoved(this, col);
        }
        internal void RaiseIndexChanged(Index col)
        {
            if (this.Database != null)
                this.Database.RaiseIndexChanged(this, col);
        }
    }
}
