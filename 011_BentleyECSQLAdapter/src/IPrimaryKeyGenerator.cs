using System.Collections.Generic;
using Bentley.EC.SchemaMapping;

namespace Bentley.EC.SQLAdapter
    {
    /// <summary>
    /// Gets new set of primary keys for the database table
    /// </summary>
    [System.CLSCompliant(false)]
    public interface IPrimaryKeyGenerator
        {
        /// <summary>
        /// Generates primary key for specified table and column(s)
        /// All new primary keys are generated once because we can't Insert and then Select it because for
        /// abstract classes Insert is decomposed into two (or even more) Inserts to different tables. In such cases
        /// we would have to first Insert into all tables and only then Select back values.
        /// To avoid this we generate new primary keys in advance and then set them in newly created table row
        /// </summary>
        /// <param name="caller">main SQLPersistenceProvider which we may need to exeute SQL statements</param>
        /// <param name="classMap">ClassMap that is used for new instance insertion</param>
        /// <param name="table">table where we are going to insert new row</param>
        /// <param name="columns">columns in the row where we need to set new PKs</param>
        Dictionary<string, object> GetNewPK(SQLPersistenceProvider caller, ECClassMap classMap, string table, params string[] columns);
        }
    }
