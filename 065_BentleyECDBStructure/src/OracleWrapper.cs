/*
 * Exposes the Data Source, User ID, Password and Persist Security Info entries of a wrapped
 * DbConnectionStringBuilder as attributed properties for a property grid. Each entry is read and
 * written through the builder's indexer. The nested OracleDataSourceConverter gives Data Source a
 * drop-down of instance names, enumerated by a provider factory that DbProviderManager looks up by
 * name. If that factory cannot be obtained or cannot enumerate, the field stays a plain text box.
 * The listed names are only suggestions, so any typed value is still accepted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Data;

namespace Bentley.EC.DBStructure
{
    /// <summary>
    /// Oracle wrapper.
    /// </summary>
    [DefaultProperty("DataSource")]
    internal class OracleWrapper : IConnectionStringBuilderWrapper
    {
        /// <summary>
        /// ata Source comverter
        /// </summary>
        private class OracleDataSourceConverter : StringConverter
        {
            /// <summary>
            /// Remains null when the factory lookup threw; GetStandardValuesSupported checks for
            /// this.
            /// </summary>
            private DbProviderFactory m_oracleFactory;
            /// <summary>
            /// Initializes a new instance of the <see cref="OracleDataSourceConverter"/> class.
            /// </summary>
            public OracleDataSourceConverter()
            {
                // Any exception from the lookup is swallowed, so the designer can still create the
                // converter and simply shows no drop-down.
                try
                {
                    m_oracleFactory = DbProviderManager.Instance.GetProviderFactory("Oracle .Net Provider");
                }
                catch
                {
                }
            }
            /// <summary>
            /// Gets the standard values.
            /// </summary>
            /// <param name="context">The context.</param>
            /// <returns></returns>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Any failure here, such as a null factory, an enumeration error or a missing
                // InstanceName column, makes the method return null instead of a list.
                StandardValuesCollection strCollection;
                DbDataSourceEnumerator enumerator;
                DataTable foundProviders;
                try
                {
                    enumerator = m_oracleFactory.CreateDataSourceEnumerator();
                    foundProviders = enumerator.GetDataSources();
                    // Capacity is preset to the row count, since one name is added per row.
                    List<string> instanceNames = new List<string>(foundProviders.Rows.Count);
                    foreach (DataRow dr in foundProviders.Rows)
                    {
                        instanceNames.Add(dr["InstanceName"].ToString());
                    }
                    // Sorts by the current culture, ignoring case. For example, "prod", "Dev" and
                    // "test" become "Dev", "prod", "test".
                    instanceNames.Sort(StringComparer.CurrentCultureIgnoreCase);
                    strCollection = new StandardValuesCollection(instanceNames);
                }
                catch
                {
                    strCollection = null;
                }
                return strCollection;
            }
            /// <summary>
            /// Determines whether [is standard values exclusive].
            /// </summary>
            /// <param name="context">The context.</param>
            /// <returns></returns>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                // False lets the user type a name that is not in the list.
                return false;
            }
            /// <summary>
            /// Determines whether [is standard values supported].
            /// </summary>
            /// <param name="context">The context.</param>
            /// <returns></returns>
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                // Both checks are needed: the lookup may have failed, or the factory may not
                // support enumeration.
                return m_oracleFactory != null && m_oracleFactory.CanCreateDataSourceEnumerator;
            }
        }
        /// <summary>
        /// The builder all properties delegate to; no values are copied into the wrapper.
        /// </summary>
        private DbConnectionStringBuilder m_connectionStringBuilder;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="connectionStringBuilder"></param>
        public OracleWrapper(DbConnectionStringBuilder connectionStringBuilder)
        {
            m_connectionStringBuilder = connectionStringBuilder;
        }

        /// <summary>
        /// data Source
        /// </summary>
        [DisplayName("Data Source")]
        [Category("Source")]
        [Description("Indicates the name of the Oracle database to connect to.")]
        [TypeConverter(typeof(OracleDataSourceConverter))]
        public string DataSource
        {
            get { return m_connectionStringBuilder["Data Source"].ToString(); }
            set { m_connectionStringBuilder["Data Source"] = value; }
        }
        /// <summary>
        /// user Id
        /// </summary>
        [Category("Security")]
        [DisplayName("User ID")]
        [Description("Indicates the name of the Oracle user.")]
        public string UserID
        {
            get { return m_connectionStringBuilder["User ID"].ToString(); }
            set { m_connectionStringBuilder["User ID"] = value; }
        }
        /// <summary>
        /// password
        /// </summary>
        [Category("Security")]
        [DisplayName("Password")]
        [Description("Indicates the password.")]
        [PasswordPropertyText(true)]
        public string Password
        {
            // Unlike the .mdb wrapper, the password here uses the plain "Password" keyword.
            get { return m_connectionStringBuilder["Password"].ToString(); }
            set { m_connectionStringBuilder["Password"] = value; }
        }
        /// <summary>
        /// persist secure info
        /// </summary>
        [Category("Security")]
        [DefaultValue(false)]
        [DisplayName("Persist Security Info")]
        [Description("When false, security-sensitive information, such as the password, is not returned as part of the connection if connection is open or has ever been in an open state.")]
        public bool PersistSecurityInfo
        {
            // Convert.ToBoolean handles both a stored bool and text from a parsed connection
            // string. A null value yields false.
            get { return Convert.ToBoolean(m_connectionStringBuilder["Persist Security Info"]); }
            set { m_connectionStringBuilder["Persist Security Info"] = value; }
        }
        [Browsable(false)]
        public DbConnectionStringBuilder WrappedBuilder
        {
            // Returns the shared builder, whose connection string carries the edits.
            get { return m_connectionStringBuilder; }
        }
    }
}
