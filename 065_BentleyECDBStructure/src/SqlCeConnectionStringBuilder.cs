/*
 * SqlCeConnectionStringBuilder is a DbConnectionStringBuilder with typed properties for five
 * keywords. Each getter returns a fixed default when its key is absent, and each setter removes
 * the key when given that default, so the connection string carries only non-default settings. Its
 * ICustomTypeDescriptor methods pass true to TypeDescriptor, so designers see the properties
 * reflected from the class rather than the base builder's own custom descriptors.
 * SqlCeConnectionStringBuilderWrapper narrows the shown properties to Data Source and Password,
 * and it needs the builder passed in to be a SqlCeConnectionStringBuilder.
 */
using System;
using System.ComponentModel;
using System.Data.Common;
using System.Drawing.Design;

namespace Bentley.EC.DBStructure
{
    internal class SqlCeConnectionStringBuilder : DbConnectionStringBuilder, ICustomTypeDescriptor
    {
        /// <summary>
        /// DbConnectionStringBuilder compares keys without regard to case, so these lowercase keys
        /// also match "Data Source" and the like in a parsed string.
        /// </summary>
        private const string cDataSource = "data source";
        private const string cPassword = "password";
        private const string cEncryptDatabase = "encrypt database";
        private const string cMaxDataBaseSize = "max database size";
        private const string cDefaultLockEscalation = "default lock escalation";

        /// <summary>
        /// 数据源
        /// </summary>
        [DisplayName("Data Source")]
        [Category("Source")]
        [Description("Indicates path to database file.")]
        [Editor(typeof(SqlCeDataSourceEditor), typeof(UITypeEditor))]
        public string DataSource
        {
            get
            {
                // The ContainsKey check guards the indexer, which throws for a missing key. An
                // absent key reads as an empty string.
                if (ContainsKey(cDataSource) == false)
                    return string.Empty;
                return this[cDataSource].ToString();
            }
            set
            {
                // Null or empty removes the key, so an empty value round-trips as an absent key.
                if (string.IsNullOrEmpty(value))
                    Remove(cDataSource);
                else
                    this[cDataSource] = value;
            }
        }
        /// <summary>
        /// 密码
        /// </summary>
        [DisplayName("Password")]
        [Category("Security")]
        [PasswordPropertyText(true)]
        [Description("The database password. It can be up to 40 characters in length.")]
        public string Password
        {
            get
            {
                if (ContainsKey(cPassword) == false)
                    return string.Empty;
                return this[cPassword].ToString();
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                    Remove(cPassword);
                else
                    this[cPassword] = value;
            }
        }
        /// <summary>
        /// 是否加密
        /// </summary>
        [DefaultValue(false)]
        [Category("Security")]
        [DisplayName("Encrypt Database")]
        [Description("Indicates whether databae is encrypted.")]
        public bool EncryptDatabase
        {
            get
            {
                if (ContainsKey(cEncryptDatabase) == false)
                    return false;
                // Convert.ToBoolean accepts a stored bool or text such as "True" from a parsed
                // string.
                return Convert.ToBoolean( this[cEncryptDatabase]);
            }
            set
            {
                // False is the default and is stored by removing the key.
                if (value == false)
                    Remove(cEncryptDatabase);
                else
                    this[cEncryptDatabase] = value;
            }
        }
        /// <summary>
        /// 最大数据库大小
        /// </summary>
        [DefaultValue(128)]
        [Category("Advanced")]
        [DisplayName("Maximun Database Size")]
        [Description("The maximum size of the database, in Megabytes.")]
        public int MaxDataBaseSize
        {
            get
            {
                // 128 is the default size. Setting 256 writes "max database size=256", which the
                // getter reads back as 256. Setting 128 removes the key, and the getter then falls
                // back to 128.
                if (ContainsKey(cMaxDataBaseSize) == false)
                    return 128;
                // Convert.ToInt32 turns stored text such as "256" into a number; non-numeric text
                // throws FormatException.
                return Convert.ToInt32(this[cMaxDataBaseSize]);
            }
            set
            {
                if (value == 128)
                    Remove(cMaxDataBaseSize);
                else
                    this[cMaxDataBaseSize] = value;
            }
        }
        /// <summary>
        /// Default lock escalation
        /// </summary>
        [DefaultValue(100)]
        [Category("Advanced")]
        [DisplayName("Default Lock Escalation")]
        [Description("The number of locks a transaction will acquire before attempting escalation from row to page, or from page to table.")]
        public int DefaultLockEscalation
        {
            get
            {
                if (ContainsKey(cDefaultLockEscalation) == false)
                    return 100;
                return Convert.ToInt32(this[cDefaultLockEscalation]);
            }
            set
            {
                // Same scheme as MaxDataBaseSize, with 100 as the default: setting 100 removes the
                // key and the getter then returns 100.
                if (value == 100)
                    Remove(cDefaultLockEscalation);
                else
                    this[cDefaultLockEscalation] = value;
            }
        }

        #region ICustomTypeDescriptor Members

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // The attribute filter is applied, for example when a grid asks only for browsable
            // properties.
            return TypeDescriptor.GetProperties(this, attributes, true);
        }

        public PropertyDescriptorCollection GetProperties()
        {
            return TypeDescriptor.GetProperties(this, true);
        }

        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            // The builder owns its own properties, so edits apply to this instance.
            return this;
        }

        #endregion
    }
    internal class SqlCeConnectionStringBuilderWrapper : IConnectionStringBuilderWrapper
    {
        private SqlCeConnectionStringBuilder m_connectionStringBuilder;
        public SqlCeConnectionStringBuilderWrapper(DbConnectionStringBuilder builder)
        {
            // The cast throws InvalidCastException for any other builder type. A null builder
            // passes the cast.
            m_connectionStringBuilder = (SqlCeConnectionStringBuilder)builder;
        }
        
        /// <summary>
        /// 数据源
        /// </summary>
        [DisplayName("Data Source")]
        [Category("Source")]
        [Description("Path to database file.")]
        [Editor(typeof(SqlCeDataSourceEditor), typeof(UITypeEditor))]
        public string DataSource
        {
            // Goes through the typed property, so an absent key reads as an empty string rather
            // than throwing.
            get { return m_connectionStringBuilder.DataSource; }
            set { m_connectionStringBuilder.DataSource = value; }
        }

        /// <summary>
        /// 密码
        /// </summary>
        [DisplayName("Password")]
        [Category("Security")]
        [PasswordPropertyText(true)]
        [Description("The database password. It can be up to 40 characters in length.")]
        public string Password
        {
            get { return m_connectionStringBuilder.Password; }
            set { m_connectionStringBuilder.Password = value; }
        }
        /// <summary>
        /// Returns the same builder that was passed in.
        /// </summary>
        [Browsable(false)]
        public DbConnectionStringBuilder WrappedBuilder
        {
            get { return m_connectionStringBuilder; }
        }
    }
}
