/*
 * Builds an in-memory EC schema of custom attribute classes on first use, and provides helpers
 * that attach those attributes to IECProperty objects and test for them later. Attribute classes
 * are looked up by name in the cached schema, instantiated and set on a property. The query
 * methods find attributes by the same class names, so the name constants are the contract between
 * writers and readers. A lock pairing stores the partner's name on one property and a marker on
 * the other. A static map also links extended type names to WinForms UI editor types.
 */
using System;
using System.Collections.Generic;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects;
using System.Windows.Forms;

namespace Bentley.Civil.UI.Controls
{
#pragma warning disable 1591
    /// <summary>
    /// <para>ECHelper is a static class that provides helper methods for creating ECSchemas and ECClasses</para>
    /// </summary>
    public sealed class ECHelper
    {
        //Custom Attributes
        internal const string EDITOR_SCHEMA_NAME = "CivilEditorCustomAttributes";

        /// <summary>
        /// Class names inside the editor schema. Every getter and query below finds classes and
        /// attributes by these strings, so renaming one changes which existing attributes are
        /// found.
        /// </summary>
        internal const string HIDE_PROPERTY_CLASSNAME = "CivilHideProperty";
        internal const string LOCK_PROPERTY_CLASSNAME = "CivilLockProperty";
        internal const string TOOL_PROPERTY_CLASSNAME = "CivilToolProperty";
        internal const string IS_LOCK_PROPERTY_CLASSNAME = "CivilIsLockProperty";
        internal const string PROPERTY_PRIORITY_CLASSNAME = "PropertyPriority";

        public const string EXTENDEDTYPE_CLASSNAME = "ExtendType";

        /// <summary>
        /// The text an editor shows for a property whose selected instances hold different values.
        /// </summary>
        public const string VariesString = "*Varies*";

        /// <summary>
        /// Cached schema, created by the first read of EditorCustomAttributesSchema and reused
        /// after that.
        /// </summary>
        static Bentley.ECObjects.Schema.ECSchema s_editorCustomAttributesSchema = null;
        /// <summary>
        /// Static map from an extended type's Name string to a WinForms editor Type, shared by
        /// every caller.
        /// </summary>
        static Dictionary<string, Type> s_TypeEditors = new Dictionary<string, Type>();

        private ECHelper(){}

        internal static Bentley.ECObjects.Schema.ECSchema EditorCustomAttributesSchema
        {
            get
            {
                // The schema is built only when the cache is empty, so each class below is added
                // once and later reads return the same schema.
                if (s_editorCustomAttributesSchema == null)
                {
                    //Create the schema
                    s_editorCustomAttributesSchema = new Bentley.ECObjects.Schema.ECSchema(ECHelper.EDITOR_SCHEMA_NAME, 1, 0, "bceca");

                    //HideProperty
                    Bentley.ECObjects.Schema.ECClass hidePropertyClass = new Bentley.ECObjects.Schema.ECClass(ECHelper.HIDE_PROPERTY_CLASSNAME, false);
                    hidePropertyClass.IsCustomAttribute = true;
                    s_editorCustomAttributesSchema.AddClass(hidePropertyClass);

                    //LockProperty
                    Bentley.ECObjects.Schema.ECClass lockPropertyClass = new Bentley.ECObjects.Schema.ECClass(ECHelper.LOCK_PROPERTY_CLASSNAME, false);
                    // This is the only attribute class with a property. It holds the name of the
                    // partner property that locks this one, which GetLockPropertyName reads back.
                    lockPropertyClass.Add(new ECProperty("LockPropertyName", ECObjects.ECObjects.StringType));
                    lockPropertyClass.IsCustomAttribute = true;
                    s_editorCustomAttributesSchema.AddClass(lockPropertyClass);

                    //ToolProperty
                    Bentley.ECObjects.Schema.ECClass toolPropertyClass = new Bentley.ECObjects.Schema.ECClass(ECHelper.TOOL_PROPERTY_CLASSNAME, false);
                    toolPropertyClass.IsCustomAttribute = true;
                    s_editorCustomAttributesSchema.AddClass(toolPropertyClass);

                    //IsLockProperty
                    Bentley.ECObjects.Schema.ECClass isLockPropertyClass = new Bentley.ECObjects.Schema.ECClass(ECHelper.IS_LOCK_PROPERTY_CLASSNAME, false);
                    isLockPropertyClass.IsCustomAttribute = true;
                    s_editorCustomAttributesSchema.AddClass(isLockPropertyClass);
                }
                return s_editorCustomAttributesSchema;
            }
        }

        /// <summary>
        /// Each read looks the class up by name in the cached schema, so the first use of any of
        /// these getters creates the schema.
        /// </summary>
        internal static Bentley.ECObjects.Schema.IECClass HidePropertyClass
        {
            get
            {
                return ECHelper.EditorCustomAttributesSchema.GetClass(ECHelper.HIDE_PROPERTY_CLASSNAME);
            }
        }

        internal static Bentley.ECObjects.Schema.IECClass ToolPropertyClass
        {
            get
            {
                return ECHelper.EditorCustomAttributesSchema.GetClass(ECHelper.TOOL_PROPERTY_CLASSNAME);
            }
        }

        internal static Bentley.ECObjects.Schema.IECClass LockPropertyClass
        {
            get
            {
                return ECHelper.EditorCustomAttributesSchema.GetClass(ECHelper.LOCK_PROPERTY_CLASSNAME);
            }
        }

        internal static Bentley.ECObjects.Schema.IECClass IsLockPropertyClass
        {
            get
            {
                return ECHelper.EditorCustomAttributesSchema.GetClass(ECHelper.IS_LOCK_PROPERTY_CLASSNAME);
            }
        }

        public static Bentley.ECObjects.Instance.IECInstance CreateHidePropertyAttribute()
        {
            Bentley.ECObjects.Instance.IECInstance instance = ECHelper.HidePropertyClass.CreateInstance();
            return instance;
        }

        public static Bentley.ECObjects.Instance.IECInstance CreateToolPropertyAttribute()
        {
            Bentley.ECObjects.Instance.IECInstance instance = ECHelper.ToolPropertyClass.CreateInstance();
            return instance;
        }

        public static Bentley.ECObjects.Instance.IECInstance CreateLockPropertyAttribute(string lockPropertyName)
        {
            Bentley.ECObjects.Instance.IECInstance instance = ECHelper.LockPropertyClass.CreateInstance();
            instance["LockPropertyName"].StringValue = lockPropertyName;
            return instance;
        }

        public static Bentley.ECObjects.Instance.IECInstance CreateIsLockPropertyAttribute()
        {
            Bentley.ECObjects.Instance.IECInstance instance = ECHelper.IsLockPropertyClass.CreateInstance();
            return instance;
        }

        /// <summary>
        /// Throws ArgumentNullException for a null property. Otherwise it sets a new HideProperty
        /// attribute, which GetHidden detects later.
        /// </summary>
        public static void HideProperty(IECProperty property)
        {
            if (property == null)
            {
                throw new ArgumentNullException("property");
            }

            property.SetCustomAttribute(ECHelper.CreateHidePropertyAttribute());
        }

        public static void ToolProperty(IECProperty property)
        {
            if (property == null)
            {
                throw new ArgumentNullException("property");
            }

            property.SetCustomAttribute(ECHelper.CreateToolPropertyAttribute());
        }

        /// <summary>
        /// Only presence matters: the result is true whenever an attribute of the HideProperty
        /// class name is found, whatever its values.
        /// </summary>
        internal static bool GetHidden(IECProperty property)
        {
            Bentley.ECObjects.Instance.IECInstance hide = property.GetCustomAttributes(ECHelper.HIDE_PROPERTY_CLASSNAME);
            if (hide != null)
            {
                return true;
            }
            return false;
        }

        internal static bool HasTool(IECProperty property)
        {
            Bentley.ECObjects.Instance.IECInstance tool = property.GetCustomAttributes(ECHelper.TOOL_PROPERTY_CLASSNAME);
            if (tool != null)
            {
                return true;
            }
            return false;
        }

        public static bool IsLockProperty(IECProperty property)
        {
            Bentley.ECObjects.Instance.IECInstance hide = property.GetCustomAttributes(ECHelper.IS_LOCK_PROPERTY_CLASSNAME);
            if (hide != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Links two properties. For example, with "Elevation" and lock property "ElevationLock",
        /// Elevation gets a LockProperty attribute holding "ElevationLock", and ElevationLock gets
        /// an IsLockProperty marker. Both arguments must be non-null.
        /// </summary>
        public static void SetLockProperty(IECProperty property, IECProperty lockProperty)
        {
            if (property == null)
            {
                throw new ArgumentNullException("property");
            }

            if (lockProperty == null)
            {
                throw new ArgumentNullException("lockProperty");
            }

            property.SetCustomAttribute(ECHelper.CreateLockPropertyAttribute(lockProperty.Name));
            lockProperty.SetCustomAttribute(ECHelper.CreateIsLockPropertyAttribute());
        }

        /// <summary>
        /// Returns the stored partner name, or an empty string when there is no LockProperty
        /// attribute, so callers test Length rather than null.
        /// </summary>
        internal static string GetLockPropertyName(IECProperty property)
        {
            Bentley.ECObjects.Instance.IECInstance lockProperty = property.GetCustomAttributes(ECHelper.LOCK_PROPERTY_CLASSNAME);
            if (lockProperty != null)
            {
                return lockProperty["LockPropertyName"].StringValue;
            }
            return String.Empty;
        }

        /// <summary>
        /// Fetches the partner value from the same instance, or returns null when the property has
        /// no lock partner. In the example, the value of "Elevation" yields
        /// instance["ElevationLock"].
        /// </summary>
        public static IECPropertyValue GetLockPropertyValue(IECPropertyValue propertyValue)
        {
            string lockPropertyName = GetLockPropertyName(propertyValue.Property);
            if (lockPropertyName.Length > 0)
            {
                return propertyValue.Instance[lockPropertyName];
            }
            return null;
        }

        /// <summary>
        /// Returns 0 both when the attribute is absent and when its Priority value is null.
        /// </summary>
        internal static int GetPropertyPriority(IECProperty property)
        {
            Bentley.ECObjects.Instance.IECInstance priorityValue = property.GetCustomAttributes(PROPERTY_PRIORITY_CLASSNAME);
            if (priorityValue != null && !priorityValue["Priority"].IsNull)
            {
                return priorityValue["Priority"].IntValue;
            }
            return 0;
        }

        /// <summary>
        /// Registers the editor under the extended type's Name. Dictionary.Add throws
        /// ArgumentException if that name is already registered, so each name can be set only once.
        /// </summary>
        public static void SetExtendedTypeWinFormUIEditor(Bentley.ECObjects.Instance.IECInstance extendedType, Type type)
        {
            s_TypeEditors.Add(extendedType["Name"].StringValue, type);
        }

        /// <summary>
        /// Returns the editor registered by SetExtendedTypeWinFormUIEditor for this Name, or null
        /// when none was registered.
        /// </summary>
        public static Type GetExtendedTypeWinFormUIEditor(Bentley.ECObjects.Instance.IECInstance extendedType)
        {
            if (s_TypeEditors.ContainsKey(extendedType["Name"].StringValue))
            {
                return s_TypeEditors[extendedType["Name"].StringValue];
            }
            return null;
        }
    }
}
#pragma warning restore 1591
