/*
 * Maps connection strings and provider names to ADO.NET provider factories, connection string
 * builders, connections and builder wrappers. A lazily created singleton holds a fixed list of
 * supported provider names. On first access it builds a cache of factories for the providers that
 * can be loaded on this machine. DetermineProviderName reads either an appended Hint parameter or
 * the OLE DB Provider= keyword to pick one of those names, which callers then pass to
 * GetProviderFactory, CreateConnection, CreateConnectionStringBuilder or
 * WrapConnectionStringBuilder. AppendHint and RemoveHint add and strip the hint so the chosen name
 * can travel inside the connection string itself.
 */
using System;
using System.Data.Common;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.Odbc;


namespace Bentley.EC.DBStructure
{
    /// <summary>
    /// Exception thrown when a connection could not be opened.
    /// </summary>
    [Serializable]
    public class FailedToOpenConnectionException : Exception
    {
        public FailedToOpenConnectionException()
            : base(LocalizedStrings.FailedToOpenConnectionBecauseSpecifiedConnectionStringIsInvalid)
        {
        }

        public FailedToOpenConnectionException(string message)
            : base(message)
        {
        }

        public FailedToOpenConnectionException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Builds a localized message around the inner exception's text and keeps that exception as
        /// InnerException, so callers see both the generic reason and the underlying detail.
        /// </summary>
        public FailedToOpenConnectionException(Exception e)
            : base(string.Format(LocalizedStrings.FailedToOpenConnectionBecauseSpecifiedConnectionStringIsInvalidSeeDetailedDescriptionBelow0, e.Message), e)
        {
        }

        /// <summary>
        /// Restores the exception during runtime deserialization; this class adds no fields of its
        /// own to read back.
        /// </summary>
        protected FailedToOpenConnectionException(System.Runtime.Serialization.SerializationInfo serializationInfo, System.Runtime.Serialization.StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
        {
        }
    }

    /// <summary>
    /// Provider-specific wrapper to gain extra functionality that is not provided through generic approach by .Net only.
    /// </summary>
    public class DbProviderManager
    {
        /// <summary>
        /// Additional parameter to specify explicit provider name.
        /// </summary>
        private const string m_hintParameter = "Hint";

        /// <summary>
        /// Microsoft Access (using Microsoft JET); Native .Net.
        /// </summary>
        private const string m_access = "Microsoft Access Provider"; // ADO.net DbProviderFactories.

        /// <summary>
        /// Single shared instance, created by the Instance getter on first use; the private
        /// constructor means code outside the class cannot make another one.
        /// </summary>
        private static DbProviderManager m_instance;

        // Factories cache.
        private Dictionary<string, DbProviderFactory> m_factories;

        /// <summary>
        /// Names of all supported providers (some might not be avialable).
        /// </summary>
        public string[] SupportedProviderNames
        {
            get
            {
                // Returns the array itself, in the same order DetermineProviderName uses when it
                // looks for a hinted name.
                return m_providerNames;
            }
        }

        /// <summary>
        /// Instance of the provider manager.
        /// </summary>
        public static DbProviderManager Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new DbProviderManager();
                }

                return m_instance;
            }
        }

        /// <summary>
        /// Order matters: when a hint is present, DetermineProviderName returns the first of these
        /// names found in the string. The list includes SQL Server Compact and Oracle even when
        /// their factories could not be loaded.
        /// </summary>
        private string[] m_providerNames = new string[]
        {
            m_access,
            m_sqlServer,
            m_sqlServerCe,
            m_oracle,
            m_oledb,
            m_odbc
        };
        
        private DbProviderManager()
        {
        }

        /// <summary>
        /// List of factories available in the system.
        /// </summary>
        public Dictionary<string, DbProviderFactory> AvailableProviderFactories
        {
            get
            {
                // After the first call the cached dictionary is returned, so factories registered
                // later in the process are not picked up.
                if (m_factories != null)
                {
                    return m_factories;
                }

                m_factories = new Dictionary<string, DbProviderFactory>();
                // Access and the generic OLE DB entry share OleDbFactory; only the key differs,
                // which lets CreateConnectionStringBuilder and WrapConnectionStringBuilder treat
                // Access specially.
                m_factories.Add(m_access, OleDbFactory.Instance);
                m_factories.Add(m_sqlServer, SqlClientFactory.Instance);
                // Oracle is looked up by invariant name among the registered providers: ODAC
                // first, then the Microsoft client. If both lookups throw, no Oracle key is added
                // and GetProviderFactory or CreateConnection for it throws.
                try
                {
                    // Oracle''s .Net 2 providers:
                    m_factories.Add(m_oracle, DbProviderFactories.GetFactory("Oracle.DataAccess.Client")); // Oracle Data Access Components (ODAC) (32 and 64-bit),
                }
                catch
                {
                    try
                    {
                        m_factories.Add(m_oracle, DbProviderFactories.GetFactory("System.Data.OracleClient")); // Microsoft .NET Framework Data (32-bit),
                    }
                    catch
                    {
                        // System.Data.OracleClient is not specified in machine.config.
                    }
                }

                try
                {
                    // SQL Server Compact 3.5 is optional; if its invariant name is not registered,
                    // the exception is swallowed and the key is simply absent.
                    DbProviderFactory ceFactory = DbProviderFactories.GetFactory("System.Data.SqlServerCe.3.5");
                    m_factories.Add(m_sqlServerCe, ceFactory);
                }
                catch
                {
                }

                m_factories.Add(m_oledb, OleDbFactory.Instance);
                m_factories.Add(m_odbc, OdbcFactory.Instance);

                return m_factories;
            }
        }

        /// <summary>
        /// This routine gets the provider factory from the cached factories.
        /// </summary>
        /// <param name="providerName"></param>
        /// <returns></returns>
        public DbProviderFactory GetProviderFactory(string providerName)
        {
            if (providerName == null)
            {
                throw new ArgumentNullException("providerName", "Provider name should be specified.");
            }

            DbProviderFactory providerFactory;
            // The dictionary uses its default comparer, so the name must match one of the provider
            // name constants exactly, including case.
            if (!AvailableProviderFactories.TryGetValue(providerName, out providerFactory))
            {
                // An unknown or unloaded provider throws a plain Exception with a localized
                // message, whereas CreateConnectionStringBuilder returns null in the same case.
                throw new Exception(string.Format(LocalizedStrings.ProviderFactoryForProvider0IsNotAvailable, providerName));
            }

            return providerFactory;
        }

        /// <summary>
        /// Determines provider name based on connection string; uses hint to differentiate some providers (SqlClient vs SqlCe).
        /// </summary>
        /// <param name="connectionString"></param>
        /// <returns></returns>
        /// <remarks>
        /// Returns null if provider could not be determined based on the connection string.
        /// </remarks>
        public string DetermineProviderName(string connectionString)
        {

            // connectionString must not be null. The hint is matched case-sensitively anywhere in
            // the string. If it is found, the first supported name contained in the string wins;
            // for example, "Data Source=x;Hint=Generic ODBC Provider" returns the ODBC name. If no
            // name matches, the Provider keyword is tried next.
            if (connectionString.Contains(m_hintParameter))
            {
                foreach (string providerName in m_providerNames)
                {
                    if (connectionString.Contains(providerName))
                    {
                        return providerName;
                    }
                }
            }

            // The Provider keyword itself is found case-insensitively; a string without it yields
            // null.
            int providerIndex = connectionString.IndexOf("Provider=", StringComparison.InvariantCultureIgnoreCase);
            if (providerIndex < 0)
            {
                return null;
            }

            // For "Provider=SQLOLEDB.1;Data Source=srv", start falls just after the '=' and end at
            // the ';', so the value is "SQLOLEDB.1". With no ';' after it, the value runs to the
            // end of the string.
            int start = providerIndex + "Provider=".Length;
            int end = connectionString.IndexOf(";", start);
            if (end < 0)
            {
                end = connectionString.Length;
            }

            // Upper-casing lets every check below compare against upper-case tokens only.
            string provider = connectionString.Substring(start, end - start).ToUpper();

            // Microsoft.Jet.OLEDB.4.0;Data Source="C:\TestOledb.mdb"; Jet OLEDB:Engine Type=5
            if (provider.Contains("MICROSOFT.JET.OLEDB"))
            {
                return m_access;
            }

            if (provider.Contains("SQLOLEDB") || provider.Contains("SQLNCLI"))
            {
                return m_sqlServer;
            }

            if (provider.Contains("ORAOLEDB") || provider.Contains("MSDAORA"))
            {
                return m_oracle;
            }

            if (provider.Contains("MSDASQL"))
            {
                return m_odbc;
            }

            // This generic test must stay last: Jet, SQLOLEDB and ORAOLEDB values also contain
            // OLEDB and would otherwise land here.
            if (provider.Contains("OLEDB"))
            {
                return m_oledb;
            }

            // A provider value with none of the known tokens yields null, the same result as a
            // string with no Provider keyword.
            return null;
        }

        /// <summary>
        /// This call works around fact that not all providers are defined in machine.config; uses list this manager is aware of.
        /// </summary>
        /// <param name="providerName"></param>
        /// <returns></returns>
        public DbConnectionStringBuilder CreateConnectionStringBuilder(string providerName)
        {
            if (providerName == null)
            {
                throw new ArgumentNullException("providerName", "Provider name should be specified.");
            }

            DbProviderFactory factory;
            // Returns null instead of throwing when the name is not in the factory cache.
            if (this.AvailableProviderFactories != null && this.AvailableProviderFactories.TryGetValue(providerName, out factory))
            {
                // SQL Server Compact gets its own builder type rather than one created by its
                // factory.
                if (providerName == m_sqlServerCe)
                {
                    return new SqlCeConnectionStringBuilder();
                }

                DbConnectionStringBuilder builder = factory.CreateConnectionStringBuilder();

                // A bit of black magic, specific for ACE. It somehow verifies that specified connection string is for OleDb.
                if (providerName == m_access)
                {
                    // Access shares the OLE DB factory, so the builder is seeded with the Jet
                    // provider value, which DetermineProviderName maps back to the Access name.
                    builder.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0";
                }

                return builder;
            }

            return null;
        }

        /// <summary>
        /// Supplies the builder property names handed to the custom wrapper. It returns null for
        /// Access, ODBC and any name without a case, including SQL Server Compact, which
        /// WrapConnectionStringBuilder never sends here.
        /// </summary>
        private static string[] GetPrimaryPropertyNames(string providerName)
        {
            switch (providerName)
            {
                case m_access:
                    {
                        return null;
                    }

                case m_sqlServer:
                    {
                        return new string[]
                        {
                            "DataSource",
                            "UserID",
                            "Password",
                            "InitialCatalog",
                            "IntegratedSecurity",
                            "PersistSecurityInfo"
                        };
                    }

                case m_oracle:
                    {
                        return new string[]
                        {
                            "DataSource",
                            "UserID",
                            "Password",
                            "PersistSecurityInfo"
                        };
                    }

                case m_oledb:
                    {
                        return new string[]
                        {
                            "DataSource",
                            "Provider"
                        };
                    }

                case m_odbc:
                    {
                        return null;
                    }

                default:
                    {
                        return null;
                    }
            }
        }

        /// <summary>
        /// Creates DbConnection for selected provider (throws if provider is not supported).
        /// </summary>
        /// <param name="providerName"></param>
        /// <returns></returns>
        public DbConnection CreateConnection(string providerName)
        {
            if (providerName == null)
            {
                throw new ArgumentNullException("providerName", "Provider name should be specified.");
            }

            DbProviderFactory factory;
            // Each call creates a new, unopened connection from the cached factory; an unavailable
            // provider throws a plain Exception.
            if (this.AvailableProviderFactories != null && this.AvailableProviderFactories.TryGetValue(providerName, out factory))
            {
                return factory.CreateConnection();
            }

            throw new Exception(string.Format(LocalizedStrings.Provider0IsNotAvailable, providerName));
        }

        /// <summary>
        /// Appends ";Hint=&lt;name&gt;" without checking for an existing hint. For example, ("Data
        /// Source=x", "Generic ODBC Provider") gives "Data Source=x;Hint=Generic ODBC Provider",
        /// which DetermineProviderName and RemoveHint read back.
        /// </summary>
        public string AppendHint(string connectionString, string providerName)
        {
            return string.Format("{0};{1}={2}", connectionString, m_hintParameter, providerName);
        }
        
        public string RemoveHint(string connectionString)
        {
            // The string is cut at the character before "Hint", which is the ';' when AppendHint
            // added it, so the hint and anything after it are dropped. The AppendHint example
            // becomes "Data Source=x" again.
            if (connectionString.Contains(m_hintParameter))
            {
                // Remove hint as a part of the string.
                int index = connectionString.IndexOf(m_hintParameter) - 1; // ';'
                return connectionString.Substring(0, index);
            }

            // Without a hint, the Provider keyword is stripped only for SQL Server and Oracle OLE
            // DB values; Jet, MSDASQL and other values stay in place.
            int start = connectionString.IndexOf("Provider=", StringComparison.InvariantCultureIgnoreCase);
            if (start >= 0)
            {
                int end = connectionString.IndexOf(";", start + "Provider=".Length);
                if (end < 0)
                {
                    end = connectionString.Length;
                }

                // Unlike DetermineProviderName, this substring includes the "Provider=" prefix,
                // which only affects the token search below.
                string provider = connectionString.Substring(start, end - start).ToUpper();
                if (provider.Contains("SQLOLEDB") || provider.Contains("SQLNCLI") || provider.Contains("ORAOLEDB") || provider.Contains("MSDAORA"))
                {
                    // At the end of the string there is no trailing ';' to remove. Otherwise one
                    // extra character takes the ';' too, so "Provider=SQLOLEDB;Data Source=x"
                    // becomes "Data Source=x".
                    if (end == connectionString.Length)
                    {
                        return connectionString.Remove(start, end - start);
                    }
                    else
                    {
                        return connectionString.Remove(start, end - start + 1);
                    }
                }
            }

            return connectionString;
        }

        /// <summary>
        /// Access, Oracle and SQL Server Compact get dedicated wrappers. Every other name,
        /// including unknown ones, gets the custom wrapper with the list from
        /// GetPrimaryPropertyNames, which may be null.
        /// </summary>
        internal IConnectionStringBuilderWrapper WrapConnectionStringBuilder(DbConnectionStringBuilder connectionStringBuilder, string providerName)
        {
            switch (providerName)
            {
                case m_access:
                    return new AccessWrapper(connectionStringBuilder);
                case m_oracle:
                    return new OracleWrapper(connectionStringBuilder);
                case m_sqlServerCe:
                    return new SqlCeConnectionStringBuilderWrapper(connectionStringBuilder);
                default:
                    return new CustomConnectionStringBuilderWrapper(connectionStringBuilder, GetPrimaryPropertyNames(providerName));
            }
        }
        
        #region Provider Names

        private const string m_sqlServer = "Microsoft SQL Server .Net Provider"; // Microsoft Sql Client (native .net).
        private const string m_sqlServerCe = "Microsoft SQL Server Compact Provider"; // Microsoft.SqlServerCe.Client (native .net but not machine.config).
        /// <summary>
        /// Internal rather than private, so other types in the assembly can refer to the Oracle
        /// provider name.
        /// </summary>
        internal const string m_oracle = "Oracle .Net Provider"; // Oracle Data Access Components (ODAC), Microsoft OLEDB (native .net)?
        private const string m_oledb = "Generic OLEDB Provider"; // N/A; Microsoft OLEDB (native .net)
        private const string m_odbc = "Generic ODBC Provider"; // N/A

        #endregion
    }
}
