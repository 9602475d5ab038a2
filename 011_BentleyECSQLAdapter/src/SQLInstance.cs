using System;
using System.Collections;
using System.Globalization;
using System.Collections.Generic;

namespace Bentley.EC.SQLAdapter
{

    /// <summary>
    /// An instance identifier is simply a class Name, and an ID that can uniquely
    /// identify an item of that class in the DBStore.
    /// </summary>
    public class SQLInstanceIdentifier
    {
        ///<summary>
        /// Constant that is used to identify properties associated with instance 
        ///</summary>
        public const string InstanceID = "Instance ID";

        #region public members

        private object _id;

        /// <summary>
        /// SQLInstanceIdentifier serves for storing Instance ID
        /// </summary>
        /// <value>Current value of ID</value>
        public object ID
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }
        /// <summary>
        /// A string representing the ID which may be different than the actual ID value because is
        /// possible to modify the format of the ID to represent for example special characters that
        /// are not allowed in the DBStore ID's.
        /// </summary>
        public string ComparableID
        {
            get
            {
                string id;
                if (_id is Guid)
                {
                    var guid = (Guid)_id;
                    // A Guid is always rendered as braced upper case, for example {0A1B…}, so
                    // equal IDs compare equal whatever their case or format.
                    return guid.ToString("B").ToUpper(CultureInfo.InvariantCulture);
                }
                // Throws when ID is null.
                var strID = _id.ToString();
                try
                {
                    // Only strings of 33 to 40 characters are tried as Guids. That covers the
                    // 36-character hyphenated form and its braced and parenthesised forms. Strings
                    // that fail to parse are kept as they are.
                    if (strID.Length >= 33 && strID.Length <= 40)
                    {
                        id = new Guid(strID).ToString("B").ToUpper(CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        id = strID;
                    }
                }
                catch (Exception)
                {
                    id = strID;
                }
                return id;
            }
        }

        private string _className;

        /// <summary>
        /// ClassName
        /// </summary>
        /// <value>Current value of ClassName</value>
        public string ClassName
        {
            get
            {
                return _className;
            }
            set
            {
                _className = value;
            }
        }

        private string _schemaName;
        /// <summary>
        /// Schema Namespace Prefix of the ECClass
        /// </summary>
        public string SchemaName
        {
            get
            {
                return _schemaName;
            }
            set
            {
                _schemaName = value;
            }
        }
        /// <summary>
        /// ECClass Full Name, Namespace Prefix plus Class Name
        /// </summary>
        public string FullName
        {
            get
            {
                return SchemaMapping.ECClassMap.BuildFullName(_schemaName, _className);
            }
            set
            {
                // Null is rejected. The schema and class names are both replaced from the one full
                // name, so the two parts can never come from different sources.
                if (value == null)
                {
                    throw new ArgumentNullException("value", LocalizedStrings.CannotSetSQLInstanceFullNameToNULL);
                }
                _schemaName = SchemaMapping.ECClassMap.GetSchemaName(value);
                _className = SchemaMapping.ECClassMap.GetClassName(value);
            }
        }

        #endregion

        /// <summary>
        /// Constructor for SQLInstanceIdentifier
        /// </summary>
        public SQLInstanceIdentifier(){}


    }

    /// <summary>A holder class for an 'Instance', containing a name, raw column data and
    /// some auxiliary info.</summary> 
    public class SQLInstance : SQLInstanceIdentifier, Collections.IExtendable
    {
        /// <summary>
        /// The private key under which ExtraColumns is kept in the extended data, so it should not
        /// collide with keys set by callers.
        /// </summary>
        private const string _notMappedColumnsKey = "SQLInstance_Not_Mapped_Columns_Key";
        /// <summary>
        /// Constants that are used to identify properties associated with instance 
        /// </summary>
        public const string InstanceName = "Instance Name";
        /// <summary>
        /// Constants that are used to identify properties associated with instance 
        /// </summary>
        public const string InstanceLabel = "Instance Label";
        
        #region public members

        private readonly Hashtable _properties = new Hashtable();
        private Collections.OptimizedDictionary<Object> _extendedData = null;

        ///<summary>
        ///provides access to IReadAndRemoveNamedValues operations
        ///</summary>
        public Collections.IReadAndRemoveNamedValues<Object> ExtendedData
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return Collections.OptimizedDictionary<Object>.GetToReadAndRemoveNamedValues(_extendedData); }
        }
        ///<summary>
        ///provides access to IAddAndSetNamedValues operations
        ///</summary>
        public Collections.IAddAndSetNamedValues<Object> ExtendedDataValueSetter
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return Collections.OptimizedDictionary<Object>.GetToAddAndSetNamedValues(ref _extendedData); }
        }

        object m_name;
        /// <summary>
        /// Name may be used for any purpose. 
        /// In static SchemaMapping, it is used to refer to ecText property value
        /// </summary>
        public object Name
        {
            get
            {
                return m_name;
            }
            set
            {
                m_name = value;
            }
        }

        object m_label;
        /// <summary>
        /// Label may be used for any purpose. 
        /// In static SchemaMapping, it is used to refer to ecLabel property value
        /// </summary>
        public object Label
        {
            get
            {
                return m_label;
            }
            set
            {
                m_label = value;
            }
        }

        /// <summary>
        /// Special container for instance properties. This container is included in every instance.
        /// It is not modified by SQLAdapter, but is used at the higher level applications.
        /// </summary>
        public Hashtable Properties
        {
            get
            {
                return _properties;
            }
        }

        ///<summary>
        /// Container for columns not defined in base class
        ///</summary>
        public Dictionary<string, object> ExtraColumns
        {
            get
            {
                // The dictionary is created lazily on first access and the same instance is
                // returned afterwards, so callers can add to it directly.
                if (!ExtendedData.ContainsKey(_notMappedColumnsKey))
                {
                    ExtendedDataValueSetter[_notMappedColumnsKey] = new Dictionary<string, object>();
                }
                if (ExtendedData[_notMappedColumnsKey] is Dictionary<string, object>)
                {
                    return ExtendedData[_notMappedColumnsKey] as Dictionary<string, object>;
                }
                else
                {
                    // Reached only if other code stored something of another type under the
                    // private key.
                    throw new Exception(string.Format(CultureInfo.InvariantCulture, LocalizedStrings.SQLInstanceExtendedDataHasBeenCorruptedNotMappedColumnsItemHasIncorrectType0, ExtendedData[_notMappedColumnsKey].GetType().Name));
                }
            }

        }
        #endregion
    
    }
}
