/*
 * Event argument types that carry the objects affected by schema change notifications.
 * NamedObjectEventArgs and its swapped variant carry one or two named objects, and
 * NameChangedEventArgs adds the old and new names. A database-rooted chain adds a table, then a
 * foreign key, index or column. Each type stores its references as given and exposes them through
 * read-only properties, with no copying or validation.
 */
using System;

namespace Bentley.EC.DBStructure
{
    /// <summary>
    /// Object that participate in events.
    /// </summary>
    [CLSCompliant(false)]
    public class NamedObjectEventArgs : EventArgs
    {
        private NamedObject _no;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="no"></param>
        public NamedObjectEventArgs(NamedObject no)
        {
            _no = no;
        }

        public NamedObject Object
        {
            get { return _no; }
        }
    }

    [CLSCompliant(false)]
    public class NamedObjectSwappedEventArgs : NamedObjectEventArgs
    {
        /// <summary>
        /// Holds the second object in a field of its own; the first stays in the base class and is
        /// read through the inherited Object property.
        /// </summary>
        private NamedObject _no;

        public NamedObjectSwappedEventArgs(NamedObject a, NamedObject b)
            :
            base(a)
        {
            _no = b;
        }

        /// <inheritdoc cref="NamedObjectEventArgs.Object"/>
        public NamedObject SecondNamedObject
        {
            get { return _no; }
        }
    }

    /// <summary>
    /// Argument for the event of name change.
    /// </summary>
    [CLSCompliant(false)]
    public class NameChangedEventArgs : EventArgs
    {
        private string _oldName;
        private string _newName;
        private NamedObject _no;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="no"></param>
        /// <param name="oldName"></param>
        public NameChangedEventArgs(NamedObject no, string oldName, string newName)
        {
            // Both names are stored exactly as passed; nothing checks that they differ or are
            // non-null.
            _oldName = oldName;
            _newName = newName;
            _no = no;
        }

        public NamedObject NamedObject
        {
            get { return _no; }
        }

        public string OldName
        {
            get { return _oldName; }
        }

        public string NewName
        {
            get
            {
                return _newName;
            }
        }
    }

    /// <summary>
    /// Contains database as a property.
    /// </summary>
    [CLSCompliant(false)]
    public class DatabaseEventArgs : EventArgs
    {
        private Database _db;

        public DatabaseEventArgs(Database db)
        {
            _db = db;
        }

        public Database Database
        {
            get { return _db; }
        }
    }

    /// <summary>
    /// Contains table reference.
    /// </summary>
    [CLSCompliant(false)]
    public class TableEventArgs : DatabaseEventArgs
    {
        private Table _table;

        /// <summary>
        /// The database is taken from the table, so a null table gives a null Database rather than
        /// throwing.
        /// </summary>
        public TableEventArgs(Table table)
            :
            base(table == null? null: table.Database)
        {
            _table = table;
        }

        public Table Table
        {
            get { return _table; }
        }
    }

    /// <summary>
    /// Contains foregn key reference in addition to table.
    /// </summary>
    [CLSCompliant(false)]
    public class ForeignKeyEventArgs : TableEventArgs
    {
        private ForeignKey _idx;

        /// <summary>
        /// The table comes from the tbl argument, not from the foreign key, so handlers see both
        /// exactly as the raiser passed them.
        /// </summary>
        public ForeignKeyEventArgs(Table tbl, ForeignKey idx)
            :
            base(tbl)
        {
            _idx = idx;
        }

        public ForeignKey ForeignKey
        {
            get { return _idx; }
        }
    }

    /// <summary>
    /// Contains index reference in addition to table.
    /// </summary>
    [CLSCompliant(false)]
    public class IndexEventArgs : TableEventArgs
    {
        private Index _idx;

        /// <summary>
        /// As with foreign keys, the table is the one passed in, not one read from the index.
        /// </summary>
        public IndexEventArgs(Table tbl, Index idx)
            :
            base(tbl)
        {
            _idx = idx;
        }

        public Index Index
        {
            get { return _idx; }
        }
    }

    /// <summary>
    /// Argument of the event with column and table references.
    /// </summary>
    [CLSCompliant(false)]
    public class ColumnEventArgs : TableEventArgs
    {
        private Column _column;

        public ColumnEventArgs(Table table, Column column)
            :
            base(table)
        {
            _column = column;
        }

        public Column Column
        {
            get { return _column; }
        }
    }
}
