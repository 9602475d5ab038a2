/*
 * Represents a named database that owns a table collection and a connection string, and acts as
 * the hub for schema change events. Internal Raise methods invoke the delegates that the public
 * events' accessors store, and the override of NotifyModified turns a generic modification into
 * DatabaseChanged. WriteXml writes the base attributes, the connection string if it is set and a
 * Tables element if any tables exist. ReadXml reads these back in the same order. Only after every
 * table has been read does ReadXml ask each table to build its foreign keys.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Bentley.EC.DBStructure
{
	/// <summary>
    /// Represents a Database
	/// </summary>
    [CLSCompliant(false)]
	public class Database : NamedObject, IXmlSerializable
	{
		#region Constants

        private const string _TablesTag      = "Tables";
        private const string _ConnectionStringAttr = "connectionString";
       
        #endregion


		/// <summary>
		/// Constructor with no arguments
		/// </summary>
		public Database() : this(string.Empty)
		{
		}

                /// <summary>
                /// Starts empty rather than null. ReadXml also maps a missing attribute to empty,
                /// and WriteXml leaves an empty value out, so empty and absent round-trip to the
                /// same state.
                /// </summary>
                private string _ConnectionString="";



		/// <summary>
		/// Constructor
		/// </summary>
        /// <param name="name">the name</param>
		public Database(string name) : base(name)
		{
            // The collection is given this database as its owner. Because both constructors end
            // here, _tables is set from construction onward.
            _tables = new TableCollection(this);
		}


        #region property = Tables
        /// <summary>
        /// Tables
        /// Gets the value
        /// </summary>
        public TableCollection Tables
            {
                get
                    {
                        return (_tables);
                    }
            }
        private TableCollection _tables;
        #endregion

       #region property = NumberOfNonEmptyTables
        /// <summary>
        /// NumberOfNonEmptyTables
        /// Gets the value
        /// </summary>
        public int NumberOfNonEmptyTables
            {
                get
                    {
                        // Counts tables that have at least one column. For example, three tables
                        // with 0, 2 and 5 columns give 2.
                        if (_tables == null || _tables.Count == 0)
                        {
                            return 0;
                        }
                        int nonEmptyTables = 0;
                        foreach (Table table in _tables)
                        {
                            if (table.Columns.Count > 0)
                            {
                                nonEmptyTables++;
                            }
                        }
                        return nonEmptyTables;
                    }
            }
        #endregion


        #region property = ConnectionString
        /// <summary>
        /// ConnectionString
        /// Gets or sets the value
        /// </summary>
        public string  ConnectionString
            {
                get
                    {
                        return (_ConnectionString);
                    }
                set
                    {
                        // Assigning the connection string raises no change event, unlike changes
                        // that go through NotifyModified.
                        _ConnectionString = value;
                    }
            }
        #endregion

        internal override void NotifyModified()
            {
                // Any modification reported to this database through the base class surfaces to
                // subscribers as DatabaseChanged.
                RaiseDatabaseChanged();
            }


        #region Database events

        /// <summary>
        /// Each backing delegate is null until its first subscriber is added. The Raise methods
        /// test for that null before invoking.
        /// </summary>
        private DatabaseEventHandler      _databaseChanged;
        private TableEventHandler      _tableAdded;
        private TableEventHandler      _tableChanged;
        private TableEventHandler      _tableRemoved;
        private ColumnEventHandler     _columnAdded;
        private ColumnEventHandler     _columnRemoved;
        private ColumnEventHandler     _columnChanged;
        private IndexEventHandler      _indexAdded;
        private IndexEventHandler      _indexRemoved;
        private IndexEventHandler      _indexChanged;
        private ForeignKeyEventHandler _foreignKeyAdded;
        private ForeignKeyEventHandler _foreignKeyRemoved;
        private ForeignKeyEventHandler _foreignKeyChanged;

        /// <summary>
        /// Triggered when any change is made to the database.
        /// </summary>
        public event DatabaseEventHandler DatabaseChanged
            {
                // These custom accessors store handlers in private fields so the internal Raise
                // methods can invoke them. Adding the same handler twice makes it run twice.
                add    { _databaseChanged += value; }
                remove { _databaseChanged -= value; }
            }

        /// <summary>
        /// Triggered when a table is added.
        /// </summary>
        public event TableEventHandler TableAdded
            {
                add         { _tableAdded += value; }
                remove      { _tableAdded -= value;  }
            }

        /// <summary>
        /// Triggered when a table is modified.
        /// </summary>
        public event TableEventHandler TableChanged
            {
                add         { _tableChanged += value; }
                remove      { _tableChanged -= value;  }
            }

        /// <summary>
        /// Triggered when a table is removed.
        /// </summary>
        public event TableEventHandler TableRemoved
            {
                add         { _tableRemoved += value; }
                remove      { _tableRemoved -= value; }
            }

        /// <summary>
        /// Triggered when a column is added to a table.
        /// </summary>
        public event ColumnEventHandler ColumnAdded
            {
                add         { _columnAdded += value; }
                remove      { _columnAdded -= value; }
            }

        /// <summary>
        /// Triggered when a column is removed from a table.
        /// </summary>
        public event ColumnEventHandler ColumnRemoved
            {
                add         { _columnRemoved += value; }
                remove      { _columnRemoved -= value; }
            }

        /// <summary>
        /// Triggered when a column's properties are changed
        /// </summary>
        public event ColumnEventHandler ColumnChanged
            {
                add         { _columnChanged += value; }
                remove      { _columnChanged -= value; }
            }

        /// <summary>
        /// Triggered when an index is added to a table.
        /// </summary>
        public event IndexEventHandler IndexAdded
            {
                add         { _indexAdded += value; }
                remove      { _indexAdded -= value; }
            }

        /// <summary>
        /// Triggered when an index is removed from a table.
        /// </summary>
        public event IndexEventHandler IndexRemoved
            {
                add         { _indexRemoved += value; }
                remove      { _indexRemoved -= value; }
            }

        /// <summary>
        /// Triggered when an index is changed
        /// </summary>
        public event IndexEventHandler IndexChanged
            {
                add         { _indexChanged += value; }
                remove      { _indexChanged -= value; }
            }

        /// <summary>
        /// Triggered when a foreign key is added to a table.
        /// </summary>
        public event ForeignKeyEventHandler ForeignKeyAdded
            {
                add         { _foreignKeyAdded += value; }
                remove      { _foreignKeyAdded -= value; }
            }

        /// <summary>
        /// Triggered when a foreign key is removed from a table.
        /// </summary>
        public event ForeignKeyEventHandler ForeignKeyRemoved
            {
                add         { _foreignKeyRemoved += value; }
                remove      { _foreignKeyRemoved -= value; }
            }

        /// <summary>
        /// Triggered when a foreign key is changed
        /// </summary>
        public event ForeignKeyEventHandler ForeignKeyChanged
            {
                add         { _foreignKeyChanged += value; }
                remove      { _foreignKeyChanged -= value; }
            }

        /// <summary>
        /// Handlers run synchronously on the caller's thread, with this database as the sender.
        /// </summary>
        internal void RaiseDatabaseChanged()
            {
                if (_databaseChanged != null)
                    _databaseChanged(this, new DatabaseEventArgs(this));
            }

        internal void RaiseTableAdded(Table table)
            {
                if (_tableAdded != null)
                    _tableAdded(this, new TableEventArgs(table));
            }

        internal void RaiseTableChanged(Table table)
            {
                if (_tableChanged != null)
                    _tableChanged(this, new TableEventArgs(table));
            }

        internal void RaiseTableRemoved(Table table)
            {
                if (_tableRemoved != null)
                    _tableRemoved(this, new TableEventArgs(table));
            }

        /// <summary>
        /// The event arguments carry both the table and the column, so one handler on the database
        /// can track columns of every table.
        /// </summary>
        internal void RaiseColumnAdded(Table table, Column col)
            {
                if (_columnAdded != null)
                    _columnAdded(this, new ColumnEventArgs(table, col));
            }

        internal void RaiseColumnRemoved(Table table, Column col)
            {
                if (_columnRemoved != null)
                    _columnRemoved(this, new ColumnEventArgs(table, col));
            }

        internal void RaiseColumnChanged(Table table, Column col)
            {
                if (_columnChanged != null)
                    _columnChanged(this, new ColumnEventArgs(table, col));
            }

        internal void RaiseForeignKeyAdded(Table table, ForeignKey col)
            {
                if (_foreignKeyAdded != null)
                    _foreignKeyAdded(this, new ForeignKeyEventArgs(table, col));
            }

        internal void RaiseForeignKeyRemoved(Table table, ForeignKey col)
            {
                if (_foreignKeyRemoved != null)
                    _foreignKeyRemoved(this, new ForeignKeyEventArgs(table, col));
            }

        internal void RaiseForeignKeyChanged(Table table, ForeignKey col)
            {
                if (_foreignKeyChanged != null)
                    _foreignKeyChanged(this, new ForeignKeyEventArgs(table, col));
            }

        internal void RaiseIndexAdded(Table table, Index col)
            {
                if (_indexAdded != null)
                    _indexAdded(this, new IndexEventArgs(table, col));
            }

        internal void RaiseIndexRemoved(Table table, Index col)
            {
                if (_indexRemoved != null)
                    _indexRemoved(this, new IndexEventArgs(table, col));
            }

        internal void RaiseIndexChanged(Table table, Index col)
            {
                if (_indexChanged != null)
                    _indexChanged(this, new IndexEventArgs(table, col));
            }

        #endregion


        #region IXmlSerializable implementation


        /// <remarks/>
        public void WriteXml(XmlWriter writer)
            {
                // The base attributes are written first, so the connection string attribute
                // follows them on the same element. The Tables element is written only when at
                // least one table exists.
                base.WriteXml(writer);
                if (!string.IsNullOrEmpty(ConnectionString))
                    writer.WriteAttributeString(_ConnectionStringAttr, ConnectionString);
                if (Tables.Count > 0)
                    XmlHelper.WriteToTag(writer, _TablesTag, Tables.WriteXml);
            }

        /// <remarks/>
        public void ReadXml(XmlReader reader)
            {
                // The connection string attribute must be read here, while the reader is still on
                // the database element, before it advances to the child tags.
                base.ReadXml(reader);
                _ConnectionString = reader.GetAttribute(_ConnectionStringAttr) ?? "";
                // A self-closing database element has no children. Returning here keeps the reader
                // in place and skips foreign key building, since no tables were read.
                if (reader.IsEmptyElement)
                {
                    return;
                }
                XmlHelper.GoToNextTag(reader);
                XmlHelper.ReadOptionalTag(reader, _TablesTag, new XmlHelper.ReadXmlDelegate(Tables.ReadXml), true);
                // This runs only after the whole Tables element has been read, so every table is
                // in the collection when each one builds its foreign keys.
                BuildForeignKeys();
            }


        /// <remarks>
        /// Returns null.
        /// </remarks>
        public System.Xml.Schema.XmlSchema GetSchema()
            {
                return null;
            }

        #endregion

        #region helper methods

        internal void BuildForeignKeys()
            {
                // Tables are visited in collection order, and each table does its own foreign key
                // building.
                foreach (Table tbl in Tables)
                    {
                        tbl.BuildForeignKeys();
                    }
            }



        #endregion

     
    }
}
