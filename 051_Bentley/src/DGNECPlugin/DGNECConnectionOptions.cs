/*
 * Holds five settings for a DGN repository connection and converts them to and from the string
 * fields of a ConnectionInfo. The five settings are referenced-model scope, editing,
 * component-type discovery, property-enabler search support and change notifications.
 * GetConnectionFormat describes the five fields, pairing their allowed enum-name values with
 * localized labels. CreateConnectionInfoObjectFromOptions walks that format and emits one field
 * per ID, while CreateConnectionOptions reads fields back by the same ID constants. Because both
 * directions use the same constants and enum names, a written ConnectionInfo parses back to the
 * same settings. Instances can also be stored in and fetched from a named-value context through a
 * private accessor type.
 */
#region UsingDirectives
using System;
using System.Collections.Generic;
using System.Linq;

using Bentley.Collections;
using Bentley.EC.Persistence;
using Bentley.ECSystem.Extensibility;


using Bentley.ECSystem.Repository;

#endregion

namespace Bentley.DGNECPlugin
    {
    /// <summary>
    /// Each option has a default that applies whenever a ConnectionInfo lacks the matching field:
    /// All, editing on, All, None and notifications off.
    /// </summary>
    public class DgnECConnectionOptions
        {
        //Constructor
        public DgnECConnectionOptions ()
            {
            // Passing null leaves only the defaults that CreateConnectionOptions sets before its
            // null check.
            CreateConnectionOptions (null);
            }

        public DgnECConnectionOptions (ConnectionInfo connectionInfo)
            {
            CreateConnectionOptions (connectionInfo);
            }

        /// <summary>
        /// First resets every option to its default, so nothing from an earlier ConnectionInfo
        /// survives a second call through the ConnectionInfoObject setter. It then overrides only
        /// the options whose field is present. Enum.Parse here is case-sensitive and throws
        /// ArgumentException for a string that is not an enum name, for example "all" instead of
        /// "All".
        /// </summary>
        private void CreateConnectionOptions (ConnectionInfo connectionInfo)
            {
            // These defaults repeat the field initializers at the end of the class, and the two
            // sets must stay in agreement.
            m_referenceModelScopeOption = ReferenceModelScopeOptions.All;
            m_allowEditingOption = true;
            m_discoverComponentTypeOption = DiscoverComponentTypesOptions.All;
            m_PropertyEnablerSearchSupportOption = PropertyEnablerSearchSupportOptions.None;
            m_changeNotificationOption = false;
            if (connectionInfo == null)
                {
                return;
                }
            ConnectionFieldInfo field;
            // A null field means the ConnectionInfo has no entry with this ID, so the option keeps
            // its default.
            field = connectionInfo.GetField (REFERENCED_MODELS);
            if (field != null)
                {
                    m_referenceModelScopeOption = (ReferenceModelScopeOptions)System.Enum.Parse(typeof(ReferenceModelScopeOptions), field.Value);
                }

            field = connectionInfo.GetField (ALLOW_EDITING);
            if (field != null)
                {
                    // Only the exact enum name for Yes turns editing on. Any other string,
                    // including "yes", "No" or an empty value, turns it off instead of throwing,
                    // unlike the enum-typed fields.
                    m_allowEditingOption = (field.Value == System.Enum.GetName(typeof(AllowEditingOptions), AllowEditingOptions.Yes)) ? (true) : (false);
                }
            field = connectionInfo.GetField (DISCOVER_COMPONENT_TYPES);
            if (field != null)
                {
                    m_discoverComponentTypeOption = (DiscoverComponentTypesOptions)Enum.Parse(typeof(DiscoverComponentTypesOptions), field.Value);
                }
            field = connectionInfo.GetField (PROPERTY_ENABLER_SEARCH_SUPPORT);
            if (field != null)
                {
                this.m_PropertyEnablerSearchSupportOption =
                    (PropertyEnablerSearchSupportOptions)
                    Enum.Parse (typeof (PropertyEnablerSearchSupportOptions), field.Value);
                }
            field = connectionInfo.GetField (CHANGE_NOTIFICATIONS);
            if (field != null)
                {
                    // Follows the same rule as AllowEditing: "Yes" gives true, and "No", "true" or
                    // any other text gives false.
                    this.m_changeNotificationOption = (field.Value == System.Enum.GetName(typeof(ChangeNotificationsOptions), ChangeNotificationsOptions.Yes)) ? (true) : (false);
                }
            }

        /// <summary>
        /// Produces a new ConnectionInfo with one field per format field, in format order:
        /// ReferencedModels, AllowEditing, DiscoverComponentTypes, PropertyEnablerSearchSupport,
        /// ChangeNotifications. Each value is the enum name of the current option, so
        /// CreateConnectionOptions can read it back.
        /// </summary>
        private ConnectionInfo CreateConnectionInfoObjectFromOptions()
            {
            ConnectionFormatInfo format = GetConnectionFormat (null);
            List<ConnectionFieldInfo> fields = new List<ConnectionFieldInfo>();
            ConnectionFieldInfo field;
            foreach (ConnectionFormatFieldInfo fieldFormat in format.Fields)
                {
                field = new ConnectionFieldInfo();
                field.ID = fieldFormat.ID;
                // The switch matches on the ID string constants. A field ID in GetConnectionFormat
                // must equal one of these constants to get a real value.
                switch (field.ID)
                    {
                    case REFERENCED_MODELS:
                        {
                            field.Value = System.Enum.GetName(typeof(ReferenceModelScopeOptions), m_referenceModelScopeOption);
                            break;
                        }
                    case ALLOW_EDITING:
                        // The bool is written as the Yes or No enum name, which is the exact
                        // string the reading side compares against.
                        field.Value = System.Enum.GetName(typeof(AllowEditingOptions), m_allowEditingOption == true ? AllowEditingOptions.Yes : AllowEditingOptions.No);
                        break;
                    case CHANGE_NOTIFICATIONS:
                        field.Value = System.Enum.GetName (typeof (ChangeNotificationsOptions),
                                                           m_changeNotificationOption == true
                                                               ? ChangeNotificationsOptions.Yes
                                                               : ChangeNotificationsOptions.No);
                        break;
                    case DISCOVER_COMPONENT_TYPES:
                        field.Value = System.Enum.GetName(typeof(DiscoverComponentTypesOptions), m_discoverComponentTypeOption);
                        break;
                    case PROPERTY_ENABLER_SEARCH_SUPPORT:
                        field.Value =
                            System.Enum.GetName (typeof (PropertyEnablerSearchSupportOptions),
                                          m_PropertyEnablerSearchSupportOption);
                        break;
                    // A format field whose ID has no case gets an empty value. A field added to
                    // GetConnectionFormat therefore also needs a case here and a branch in
                    // CreateConnectionOptions.
                    default:
                        field.Value = "";
                        break;
                    }
                fields.Add (field);
                }
            ConnectionInfo c = new ConnectionInfo();
            // The list preserves format order, so the field array lines up with format.Fields
            // index by index.
            c.Fields = fields.ToArray();
            return c;
            }

        /// <summary>
        /// Gets a ConnectionFormatInfo for this navex
        /// </summary>
        /// <returns>ConnectionFormatInfo</returns>
        public static ConnectionFormatInfo GetConnectionFormat()
            {
            return GetConnectionFormat (null);
            }
        
        /// <summary>
        /// Builds a fresh description of the five fields on each call. Browsing is by files, using
        /// a localized file filter. Every field is non-credential and disallows custom values.
        /// Values holds the enum names that are stored in a ConnectionInfo, and DisplayValues holds
        /// the localized label at the matching index. The extendedParameters argument is not read.
        /// </summary>
        public static ConnectionFormatInfo GetConnectionFormat (IExtendedParameters extendedParameters)
            {
            ConnectionFormatInfo format = new ConnectionFormatInfo();
            format.LocationBrowsing = ConnectionFormatInfo.LocationBrowsingType.files;
            format.FileFilter = Resources.GetLocalizedString (LocalizedStrings.RepositoryFileTypes);
            // The array length must equal the number of fields filled in below, because
            // CreateConnectionInfoObjectFromOptions iterates every slot.
            format.Fields = new ConnectionFormatFieldInfo[5];
            format.Fields[0] = new ConnectionFormatFieldInfo();
            format.Fields[0].ID = REFERENCED_MODELS;
            format.Fields[0].DisplayName = Resources.GetLocalizedString (LocalizedStrings.ReferencedModelsDisplayLabel);
            format.Fields[0].IsCredential = false;
            format.Fields[0].AllowCustomValue = false;
            // DisplayValues and Values are parallel arrays. For example, the label at index 1
            // corresponds to the stored value "DirectOnly" at index 1 of Values.
            format.Fields[0].DisplayValues = new string[]
                            {
                                Resources.GetLocalizedString (LocalizedStrings.ReferenceModelScopeOptionsAll),
                                Resources.GetLocalizedString(LocalizedStrings.ReferenceModelScopeOptionsDirectOnly),
                                Resources.GetLocalizedString(LocalizedStrings.ReferenceModelScopeOptionsNone)
                            };
            format.Fields[0].Values = new string[] { (ReferenceModelScopeOptions.All).ToString(), (ReferenceModelScopeOptions.DirectOnly).ToString(), (ReferenceModelScopeOptions.None).ToString() };

            format.Fields[1] = new ConnectionFormatFieldInfo();
            format.Fields[1].ID = ALLOW_EDITING;
            format.Fields[1].DisplayName = Resources.GetLocalizedString(LocalizedStrings.AllowEditingDisplayLabel);
            format.Fields[1].IsCredential = false;
            format.Fields[1].AllowCustomValue = false;
               // No comes before Yes in both arrays, keeping each label beside its value.
               format.Fields[1].DisplayValues = new string[] { Resources.GetLocalizedString(LocalizedStrings.AllowEditingOptionsNo) ,  Resources.GetLocalizedString(LocalizedStrings.AllowEditingOptionsYes) };
            format.Fields[1].Values = new string[] { (AllowEditingOptions.No).ToString(), (AllowEditingOptions.Yes).ToString() };

            format.Fields[2] = new ConnectionFormatFieldInfo();
            format.Fields[2].ID = DISCOVER_COMPONENT_TYPES;
            format.Fields[2].DisplayName = Resources.GetLocalizedString(LocalizedStrings.DiscoverComponentTypesDisplayLabel);
            format.Fields[2].IsCredential = false;
            format.Fields[2].AllowCustomValue= false;
            // This field and the two after it are flagged IsAdvanced; the first two fields are
            // not.
            format.Fields[2].IsAdvanced = true;
            format.Fields[2].DisplayValues = new string[] 
                            {
                                Resources.GetLocalizedString (LocalizedStrings.DiscoverComponentTypesOptionsAll),
                                Resources.GetLocalizedString(LocalizedStrings.DiscoverComponentTypesOptionsScanForComponentsUsedInTheFile), 
                                Resources.GetLocalizedString(LocalizedStrings.DiscoverComponentTypesOptionsScanForSchemasStoredInTheFile), 
                                // Hide it
                                "**DO NOT DISPLAY IN GUI**"
                            };
            // None is still an accepted stored value, so a ConnectionInfo holding "None" parses
            // correctly even though its label is the placeholder string.
            format.Fields[2].Values = new string[] 
                            {
                                (DiscoverComponentTypesOptions.All).ToString(), 
                                (DiscoverComponentTypesOptions.ScanForComponentsUsedInTheFile).ToString(), 
                                (DiscoverComponentTypesOptions.ScanForSchemasStoredInTheFile).ToString(), 
                                (DiscoverComponentTypesOptions.None).ToString(),
                            };

            format.Fields[3] = new ConnectionFormatFieldInfo();
            format.Fields[3].ID = PROPERTY_ENABLER_SEARCH_SUPPORT;
            format.Fields[3].DisplayName = Resources.GetLocalizedString (LocalizedStrings.PropertyEnablerSearchSupportDisplayLabel);
            format.Fields[3].IsCredential = false;
            format.Fields[3].AllowCustomValue = false;
            format.Fields[3].IsAdvanced = true;
            format.Fields[3].DisplayValues = new string[]
                                                 {
                                                     Resources.GetLocalizedString (LocalizedStrings.PropertyEnablerSearchSupportOptionsEngineeringContent),
                                                     Resources.GetLocalizedString (LocalizedStrings.PropertyEnablerSearchSupportOptionsAll),
                                                     Resources.GetLocalizedString (LocalizedStrings.PropertyEnablerSearchSupportOptionsNone)
                                                 };
            // The order here is EngineeringContent, All, None, which does not start with the
            // default None.
            format.Fields[3].Values = new string[]
                                          {
                                              (PropertyEnablerSearchSupportOptions.EngineeringContent).ToString(),
                                              (PropertyEnablerSearchSupportOptions.All).ToString(), 
                                              (PropertyEnablerSearchSupportOptions.None).ToString(),
                                          };

            format.Fields[4] = new ConnectionFormatFieldInfo();
            format.Fields[4].ID = CHANGE_NOTIFICATIONS;
            format.Fields[4].DisplayName = Resources.GetLocalizedString (LocalizedStrings.ChangeNotificationsDisplayLabel);
            format.Fields[4].IsCredential = false;
            format.Fields[4].AllowCustomValue = false;
            format.Fields[4].IsAdvanced = true;
                format.Fields[4].DisplayValues = new string[] { Resources.GetLocalizedString(LocalizedStrings.ChangeNotificationsOptionsNo), Resources.GetLocalizedString(LocalizedStrings.ChangeNotificationsOptionsYes) };
            format.Fields[4].Values = new string[] { (ChangeNotificationsOptions.No).ToString(), (ChangeNotificationsOptions.Yes).ToString() };
            return format;
            }
        
        /// <summary>
        /// Stores the instance itself in the context under the accessor's key; GetOptions reads
        /// from the same key.
        /// </summary>
        public static void SetOptions(IAddAndSetNamedValues<object> context, DgnECConnectionOptions options)
            {
            NamedValueAccessor<ECRepositoryConnectionOptionsAccessor, DgnECConnectionOptions>.SetIn(context, options);
            }

        /// <summary>
        /// Never returns null. If the context holds no options, a new default instance is returned
        /// but not put into the context, so changes to it reach later callers only if SetOptions is
        /// called.
        /// </summary>
        public static DgnECConnectionOptions GetOptions(IReadAndRemoveNamedValues<object> context)
            {
            DgnECConnectionOptions options;
            NamedValueAccessor<ECRepositoryConnectionOptionsAccessor, DgnECConnectionOptions>.TryGetFrom(context, out options);
            if (options == null)
                {
                options = new DgnECConnectionOptions();
                }
            return options;     
            }

        /// <summary>
        /// Exists only to supply the type arguments for the NamedValueAccessor calls in SetOptions
        /// and GetOptions.
        /// </summary>
        private class ECRepositoryConnectionOptionsAccessor : NamedValueAccessor<ECRepositoryConnectionOptionsAccessor, DgnECConnectionOptions>
            {
            }

        public ReferenceModelScopeOptions ReferenceModelScope
            {
            get
                {
                return m_referenceModelScopeOption;
                }
            set
                {
                m_referenceModelScopeOption = value;
                }
            }

        public bool AllowEditing
            {
            get
                {
                return m_allowEditingOption;
                }
            set
                {
                m_allowEditingOption = value;
                }
            }

        public bool ChangeNotifications
            {
            get
                {
                return m_changeNotificationOption;
                }
            set
                {
                m_changeNotificationOption = value;
                }
            }

        public DiscoverComponentTypesOptions DiscoverComponentTypes
            {
            get
                {
                return this.m_discoverComponentTypeOption;
                }
            set
                {
                m_discoverComponentTypeOption = value;
                }
            }

        public PropertyEnablerSearchSupportOptions PropertyEnablerSearchSupport
            {
            get
                {
                return this.m_PropertyEnablerSearchSupportOption;
                }
            set
                {
                this.m_PropertyEnablerSearchSupportOption = value;
                }
            }

        /// <summary>
        /// The getter builds a new ConnectionInfo on every read, so editing the returned object
        /// does not change these options. The setter resets every option to its default and then
        /// applies the fields present, so a null value simply resets them.
        /// </summary>
        public ConnectionInfo ConnectionInfoObject
            {
            get
                {
                return this.CreateConnectionInfoObjectFromOptions();
                }
            set
                {
                CreateConnectionOptions (value);
                }
            }

        /// <summary>
        /// Determines whether [is connection info has same values] [the specified connection info].
        /// </summary>
        /// <param name="connectionInfo">The connection info.</param>
        /// <returns>
        ///   <c>true</c> if [is connection info has same values] [the specified connection info]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsConnectionInfoHasSameValues(ConnectionInfo connectionInfo)
            {
            // The comparison is one-directional. Each of the five generated fields must exist in
            // connectionInfo with an identical string, while extra fields in connectionInfo are
            // ignored. String == is case-sensitive, so "all" against "All" returns false. A null
            // connectionInfo throws NullReferenceException at GetField.
            ConnectionInfo newConnectionInfo = this.CreateConnectionInfoObjectFromOptions();
            foreach (ConnectionFieldInfo field in newConnectionInfo.Fields)
                {
                // GetField returns null when the ID is missing, which counts as a difference.
                ConnectionFieldInfo oldField = connectionInfo.GetField(field.ID);
                if (oldField == null ||
                     oldField.Value != field.Value)
                    {
                    return false;
                    }
                }
            return true;
            }

        /// <summary>
        /// Defines the name of the ConnectionOptions.
        /// </summary>
        internal const string REFERENCED_MODELS = "ReferencedModels";
        /// <summary>
        /// These strings are the field IDs used both in the format and in stored ConnectionInfo
        /// fields. Changing one changes the ID that is written and looked up.
        /// </summary>
        internal const string ALLOW_EDITING = "AllowEditing";
        internal const string CHANGE_NOTIFICATIONS = "ChangeNotifications";
        internal const string DISCOVER_COMPONENT_TYPES = "DiscoverComponentTypes";
        internal const string PROPERTY_ENABLER_SEARCH_SUPPORT = "PropertyEnablerSearchSupport";

        /// <summary>
        /// The initial values must match the resets at the top of CreateConnectionOptions.
        /// </summary>
        private ReferenceModelScopeOptions m_referenceModelScopeOption = ReferenceModelScopeOptions.All;
        private bool m_allowEditingOption = true;
        private DiscoverComponentTypesOptions m_discoverComponentTypeOption = DiscoverComponentTypesOptions.All;
        private PropertyEnablerSearchSupportOptions m_PropertyEnablerSearchSupportOption = PropertyEnablerSearchSupportOptions.None;
        private bool m_changeNotificationOption = false;
        }
    }
