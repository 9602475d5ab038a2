using System;
using System.Collections.Generic;

namespace Bentley.EC.DBStructure
{
    [CLSCompliant(false)]
    public class TableCollection : NamedObjectCollection 
    {
        /// <summary>
        /// Initializes a new instance of the TableCollection class.
        /// </summary>
        internal TableCollection()
        {
            // Tells the base collection which element type it holds.
            ElementType = typeof(Table);
        }

        /// <summary>
        /// Initializes a new instance of the TableCollection class.
        /// </summary>
        /// <param name="database">The Database this TableCollection resides in</param>
        internal TableCollection(Database database) : this()
        {
            _database = database;
        }

        /// <summary>
        /// Adds a table to a the collection.
        /// </summary>
        /// <param name="table">The table to be added to the collection.</param>
        public void Add(Table table)
        {
            // The database is assigned after the base add and before the event, so handlers see
            // the table already attached.
            base.Add(table);
            table.SetDataBase(_database);
            this.Database.RaiseTableAdded(table);
        }

        /// <summary>
        /// Creates a new instance of the Table class, using the supplied table namea and add it to collection.
        /// </summary>
        /// <param name="tableName">The name of the table.</param>
        /// <returns>An instance of Table.</returns>
        public Table Add(string tableName)
        {
            // Created without a database; Add(Table) attaches it.
            Table table = new Table(tableName);
            Add(table);
            return table;
        }

        /// <summary>
        /// Removes a table from the collection.
        /// </summary>
        /// <param name="tableName">The name of the table.</param>
        public void Remove(string tableName)
        {
            // Detached before the event is raised, so handlers see a table whose Database is null.
            Table table = (Table)base.Remove(tableName);
            table.SetDataBase(null);
            this.Database.RaiseTableRemoved(table);
        }

        private Database _database;
        /// <summary>
        /// Gets the owner Database of this TableCollection.
        /// </summary>
        public Database Database { get { return _database; } }

        /// <summary>
        /// Gets the Table at the specified index.
        /// </summary>
        public Table this[int index] { get { return base[index] as Table; } }

        /// <summary>
        /// Gets the Table with the specified name.
        /// </summary>
        public Table this[string name] { get { return base[name] as Table; } }

        /// <summary>
        /// OVERRIDE
        ///</summary>
        ///<returns></returns>
        protected override NamedObject CreateObject()
        {
            // The base collection gets a table already tied to this collection's database, with an
            // empty name.
            return new Table(_database, string.Empty);
        }
    }
}
