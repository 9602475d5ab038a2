/*
 * Provides pluggable strategies for producing primary keys ahead of an insert, discoverable by
 * full type name through PrimaryKeyGeneratorsManager. One strategy fills every requested column
 * with one new GUID. The other queries the table for each column's current maximum and adds one.
 */
using System.Collections.Generic;
using Bentley.EC.SchemaMapping;

namespace Bentley.EC.SQLAdapter
    {
    /// <summary>
    /// Binds the generic implementation manager to IPrimaryKeyGenerator, so its Instance scans for
    /// and caches every generator type that has a public parameterless constructor.
    /// </summary>
    [System.CLSCompliant(false)]
    public class PrimaryKeyGeneratorsManager : InterfaceImplementationsManager<IPrimaryKeyGenerator>
        {
        }

    //Implementations
    /// <summary>
    /// Uses GUID as primary key 
    /// </summary>
    [System.CLSCompliant(false)]
    public class NewGuidPKGenerator : IPrimaryKeyGenerator
        {
        public Dictionary<string, object> GetNewPK(SQLPersistenceProvider caller, ECClassMap classMap, string table, params string[] columns)
            {
            // A single GUID is generated per call and assigned to every requested column, so all
            // the columns receive the same key value.
            System.Guid guid = System.Guid.NewGuid();
            Dictionary<string, object> retVal = new Dictionary<string, object>();
            foreach (string column in columns)
                {
                retVal.Add(column, guid);
                }
            return retVal;
            }
        }

    /// <summary>
    /// Executes SELECT MAX(column)+1 for each columns
    /// </summary>
    [System.CLSCompliant(false)]
    public class MaxPlusOnePKGenerator : IPrimaryKeyGenerator
        {
        public Dictionary<string, object> GetNewPK(SQLPersistenceProvider caller, ECClassMap classMap, string table, params string[] columns)
            {
            Dictionary<string, object> retVal = new Dictionary<string, object>();
            SQLAdapter adapter = caller.GetSQLAdapter(classMap.DatabaseName);
            string command = "SELECT ";
            foreach (string column in columns)
                {
                command = command + "MAX(" + column + "), ";
                }
            // Strips the trailing ", " left by the loop. For example, columns A and B with table T
            // give "SELECT MAX(A), MAX(B) FROM T".
            command = command.Substring(0, command.Length - 2);
            command = command + " FROM " + table;
            DataReader reader = adapter.ExecuteStatement(command);
            // If the query returns no row, the returned dictionary is empty.
            if (reader.Read())
                {
                for (int i = 0; i < columns.Length; i++)
                    {
                    // A NULL maximum, as from an empty table, counts as 0, so the first key handed
                    // out is 1. A maximum of 41 yields 42.
                    long maxPlusOne = 0;
                    if (reader[i] != System.DBNull.Value)
                        {
                        maxPlusOne = System.Convert.ToInt64(reader[i], System.Globalization.CultureInfo.InvariantCulture);
                        }
                    retVal.Add(columns[i], maxPlusOne + 1);
                    }
                }
            reader.Close();
            return retVal;
            }
        }
        
    }
