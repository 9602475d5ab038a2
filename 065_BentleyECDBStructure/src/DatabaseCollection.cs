/*
 * A typed collection of Database objects over NamedObjectCollection. It declares the element type,
 * builds new databases by name, and casts its indexer results to Database. CreateObject gives the
 * base class an unnamed Database whenever it needs to make an element itself.
 */
using System;
using System.Windows.Forms;

using Bentley.Exceptions;



namespace Bentley.EC.DBStructure
{
    [CLSCompliant(false)]
	public class DatabaseCollection : NamedObjectCollection
	{
        public DatabaseCollection()
        {
            ElementType = typeof(Database);
        }

        public void Add(Database database)
        {
            base.Add(database);
        }
        
        public Database Add(string databaseName)
        {
            // The new database is returned so the caller can fill in tables and a connection
            // string after it has been added.
            Database table = new Database(databaseName);  
            this.Add(table);
            return (table);
        }
     
        public void Remove(string databaseName)
        {
            base.Remove(databaseName);
        }
      
        public Database this[int index]
        {
            // Because of the "as" cast, an element that is not a Database comes back as null
            // rather than throwing.
            get	{ return (base[index] as Database); }
        }

        public Database this[string name]
        {
            get	{ return (base[name] as Database); }
        }

        protected override NamedObject CreateObject()
        {
            return (new Database(string.Empty));
        }
	}
}
