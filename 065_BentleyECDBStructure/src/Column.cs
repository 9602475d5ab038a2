using System;
using System.Xml;

namespace Bentley.EC.DBStructure
{
    /// <summary>
    /// A column of a table with its storage type.
    /// </summary>
    [CLSCompliant(false)]
    public class Column : NamedObject, ITableChild
    {
        private Table _table;
        private ColumnType _type = new ColumnType();

        public Column(string name) : base(name)
        {
            _type.SetColumn(this);
        }

        public Column(Table table, string name) : this(name)
        {
            _table = table;
        }

        public Table Table
        {
            get { return _table; }
        }

        internal void SetTable(Table table)
        {
            _table = table;
        }

        public ColumnType Type
        {
            get { return _type; }
        }

        internal override void NotifyModified()
        {
            if (_table != null)
                _table.RaiseColumnChanged(this);
        }

        protected internal override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            _type.WriteXml(writer);
        }

        protected internal override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);
            if (reader.IsEmptyElement)
                return;
            XmlHelper.GoToNextTag(reader);
            // Leaves the reader on the column's end tag.
            _type.ReadXml(reader);
        }
    }

    /// <summary>
    /// The columns of a table.
    /// </summary>
    [CLSCompliant(false)]
    public class ColumnCollection : NamedObjectCollection, ITableChild
    {
        private Table _table;

        internal ColumnCollection(Table table)
        {
            ElementType = typeof(Column);
            _table = table;
        }

        public Table Table
        {
            get { return _table; }
        }

        public new Column this[int index]
        {
            get { return base[index] as Column; }
        }

        public new Column this[string name]
        {
            get { return base[name] as Column; }
        }

        public void Add(Column column)
        {
            base.Add(column);
            column.SetTable(_table);
            _table.RaiseColumnAdded(column);
        }

        public Column Add(string columnName)
        {
            Column column = new Column(columnName);
            Add(column);
            return column;
        }

        /// <summary>
        /// Removes the column of that name; an unknown name does nothing.
        /// </summary>
        public new void Remove(string columnName)
        {
            Column column = base.Remove(columnName) as Column;
            if (column == null)
                return;
            column.SetTable(null);
            _table.RaiseColumnRemoved(column);
        }

        protected override NamedObject CreateObject()
        {
            return new Column(_table, string.Empty);
        }
    }

    /// <summary>
    /// Columns of one table that a key refers to, in key order.
    /// </summary>
    [CLSCompliant(false)]
    public class ColumnReferencesCollection : System.Collections.CollectionBase, ITableChild
    {
        private Table _table;

        public ColumnReferencesCollection(Table table)
        {
            _table = table;
        }

        public Table Table
        {
            get { return _table; }
        }

        internal void SetTable(Table table)
        {
            _table = table;
        }

        public Column this[int index]
        {
            get { return (Column)List[index]; }
        }

        public void Add(Column column)
        {
            List.Add(column);
        }
    }

    /// <summary>
    /// An object that belongs to a table.
    /// </summary>
    [CLSCompliant(false)]
    public interface ITableChild
    {
        Table Table { get; }
    }

    /// <summary>
    /// Rule applied to child rows when a parent row is updated or deleted.
    /// </summary>
    public enum ForeignKeyRule
    {
        RESTRICT,
        SET_NULL,
        CASCADE
    }

    public delegate void DatabaseEventHandler(object sender, DatabaseEventArgs e);
    public delegate void TableEventHandler(object sender, TableEventArgs e);
    public delegate void ColumnEventHandler(object sender, ColumnEventArgs e);
    public delegate void IndexEventHandler(object sender, IndexEventArgs e);
    public delegate void ForeignKeyEventHandler(object sender, ForeignKeyEventArgs e);

    /// <summary>
    /// A connection string builder shown in a property grid through a wrapper that picks its properties.
    /// </summary>
    internal interface IConnectionStringBuilderWrapper
    {
        System.Data.Common.DbConnectionStringBuilder WrappedBuilder { get; }
    }
}
