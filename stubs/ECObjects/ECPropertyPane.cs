// Stand-in for the EC property pane: the presentation metadata set on properties (priority, category, standard
// values, extended types with their converter and editor) and the change events around a multi-instance edit.
// The metadata is kept in each property's Attributes under the names below.
using System;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;

namespace Bentley.ECObjects.UI
{
    public partial class ECPropertyPane
    {
        public enum PropertyExtendedType
        {
            Default = 0,
            Angle = 1,
            DistanceDouble = 2,
            Color = 3,
            NamedScale = 4,
            HasStandardValues = 5,
            FileSize = 6,
            None = 0,
            Scale = 7,
            Gamma = 8,
            ElementColor = 3,
            Transparency = 9,
            DOUBLE_NO_LABEL = 10,
            Level = 11,
            Style = 12,
            Weight = 13,
            Coordinates = 14,
            TextStyle = 15,
        }

        /// <summary>The categories a property enabler is asked for; -1 asks for all.</summary>
        public enum PropertyCategory
        {
            None = 0,
            General = 1,
            Extended = 2,
            Raw = 4,
            All = 7,
            /// <summary>The pane's description category (name, description).</summary>
            Description = 8,
        }

        private static readonly IECType s_typeType = new ECPrimitiveType ("type", typeof (Type));
        private static readonly ECClass s_extendedTypeClass = CreateExtendedTypeClass ();
        private static readonly ECClass s_categoryClass = CreateCategoryClass ();

        /// <summary>Marks the class's properties so the pane leaves out those that hold no value.</summary>
        public static void SetDontShowNullProperties (IECClass ecClass)
        {
            foreach (IECProperty property in ecClass)
                property.Attributes["DontShowNullProperties"] = true;
        }

        public static event EventHandler MultiInstanceBeforeChange;
        public static event EventHandler MultiInstanceAfterChange;

        private static ECClass CreateExtendedTypeClass ()
        {
            ECClass extendedTypeClass = new ECClass ("ExtendedType");
            extendedTypeClass.Add (new ECProperty ("Name", ECObjects.StringType));
            extendedTypeClass.Add (new ECProperty ("TypeConverter", s_typeType));
            extendedTypeClass.Add (new ECProperty ("WinFormUIEditor", s_typeType));
            return extendedTypeClass;
        }

        private static ECClass CreateCategoryClass ()
        {
            ECClass categoryClass = new ECClass ("Category");
            categoryClass.Add (new ECProperty ("Name", ECObjects.StringType));
            categoryClass.Add (new ECProperty ("DisplayLabel", ECObjects.StringType));
            categoryClass.Add (new ECProperty ("Description", ECObjects.StringType));
            categoryClass.Add (new ECProperty ("Priority", ECObjects.IntegerType));
            categoryClass.Add (new ECProperty ("Expand", ECObjects.BooleanType));
            return categoryClass;
        }

        public static void SetPriority (IECProperty property, int priority)
        {
            property.Attributes["Priority"] = priority;
        }

        /// <summary>The format (String.Format pattern) the pane shows the value with.</summary>
        public static void SetFormatString (IECProperty property, string formatString)
        {
            property.Attributes["FormatString"] = formatString;
        }

        public static void HideProperty (IECProperty property)
        {
            property.Attributes["Hidden"] = true;
        }

        /// <summary>Hides or shows the property; hideInSearch is kept for the pane's search.</summary>
        public static void HideProperty (IECProperty property, bool hidden, bool hideInSearch)
        {
            property.Attributes["Hidden"] = hidden;
            property.Attributes["HideInSearch"] = hideInSearch;
        }

        public static bool IsHidden (IECProperty property)
        {
            object hidden;
            return property.Attributes.TryGetValue ("Hidden", out hidden) && true.Equals (hidden);
        }

        /// <summary>The converter the pane uses for the property: its extended type's, else the standard-values or
        /// boolean-display converter when those are set; null for none.</summary>
        public static Type GetTypeConverter (IECProperty property)
        {
            object metadata;
            if (property.Attributes.TryGetValue ("ExtendedType", out metadata) && metadata is IECInstance)
            {
                Type converter = ((IECInstance)metadata)["TypeConverter"].NativeValue as Type;
                if (null != converter)
                    return converter;
            }
            if (property.Attributes.ContainsKey ("StandardValues"))
                return typeof (ECStandardValuesTypeConverter);
            if (property.Attributes.ContainsKey ("BooleanDisplay") || null != property.GetCustomAttributes ("BooleanDisplay"))
                return typeof (ECBooleanDisplayTypeConverter);
            return null;
        }

        /// <summary>The EC property a descriptor of the pane (or of a caller's grid) shows; null when it shows none.</summary>
        internal static IECProperty GetProperty (System.ComponentModel.ITypeDescriptorContext context)
        {
            Bentley.EC.Controls.Properties.IECPropertyPropertyDescriptor ecDescriptor = context?.PropertyDescriptor as Bentley.EC.Controls.Properties.IECPropertyPropertyDescriptor;
            if (null != ecDescriptor)
                return ecDescriptor.ECProperty;
            ECEnumerablePropertyDescriptor descriptor = context?.PropertyDescriptor as ECEnumerablePropertyDescriptor;
            if (null != descriptor)
                foreach (IECPropertyValue value in descriptor)
                    return value.Property;
            return null;
        }

        public static void SetRequiresRefresh (IECProperty property)
        {
            property.Attributes["RequiresRefresh"] = true;
        }

        /// <summary>A change of the property makes the pane rebuild (its filters may answer differently).</summary>
        public static void SetRequiresReload (IECProperty property)
        {
            property.Attributes["RequiresReload"] = true;
        }

        /// <summary>What the file picker editor of a file name property shows.</summary>
        public static void SetFilePickerInfo (IECProperty property, string title, string[] filters, int defaultFilterIndex, string defaultDirectory, bool multiSelect, bool saveFile, bool checkFileExists, bool checkPathExists)
        {
            property.Attributes["FilePickerInfo"] = new ECFilePickerEditor.FilePickerInfo { Title = title, Filters = filters, DefaultFilterIndex = defaultFilterIndex, DefaultDirectory = defaultDirectory, SaveFile = saveFile };
        }

        public static void SetStandardIntValues (IECProperty property, bool mustBeFromList, string[] displayStrings, int[] values)
        {
            ECStandardValueMember[] members = new ECStandardValueMember[Math.Min (displayStrings.Length, values.Length)];
            for (int index = 0; index < members.Length; index++)
                members[index] = new ECStandardValueMember (displayStrings[index], values[index]);
            property.Attributes["StandardValues"] = members;
            property.Attributes["MustBeFromList"] = mustBeFromList;
        }

        /// <summary>A custom attribute listing the values an int property takes and the strings the pane shows for them.</summary>
        public static IECInstance CreateStandardIntValuesAttribute (bool mustBeFromList, string[] displayStrings, int[] values)
        {
            ECClass standardValuesClass = new ECClass ("StandardValues");
            standardValuesClass.Add (new ECProperty ("MustBeFromList", ECObjects.BooleanType));
            standardValuesClass.Add (new ECProperty ("ValueMap", new ECPrimitiveType ("valueMap", typeof (ECStandardValueMember[]))));
            ECStandardValueMember[] members = new ECStandardValueMember[Math.Min (displayStrings.Length, values.Length)];
            for (int index = 0; index < members.Length; index++)
                members[index] = new ECStandardValueMember (displayStrings[index], values[index]);
            IECInstance standardValues = standardValuesClass.CreateInstance ();
            standardValues["MustBeFromList"].NativeValue = mustBeFromList;
            standardValues["ValueMap"].NativeValue = members;
            return standardValues;
        }

        /// <summary>A custom attribute naming how a boolean property shows true and false.</summary>
        public static IECInstance CreateBooleanDisplayStringsAttribute (string trueString, string falseString)
        {
            ECClass booleanDisplayClass = new ECClass ("BooleanDisplay");
            booleanDisplayClass.Add (new ECProperty ("TrueString", ECObjects.StringType));
            booleanDisplayClass.Add (new ECProperty ("FalseString", ECObjects.StringType));
            IECInstance booleanDisplay = booleanDisplayClass.CreateInstance ();
            booleanDisplay["TrueString"].StringValue = trueString;
            booleanDisplay["FalseString"].StringValue = falseString;
            return booleanDisplay;
        }

        public static IECInstance CreateCategory (string name, string displayLabel, string description, int priority, bool expand)
        {
            IECInstance category = s_categoryClass.CreateInstance ();
            category["Name"].StringValue = name;
            category["DisplayLabel"].StringValue = displayLabel;
            category["Description"].StringValue = description;
            category["Priority"].IntValue = priority;
            category["Expand"].NativeValue = expand;
            return category;
        }

        /// <summary>A category that starts expanded.</summary>
        public static IECInstance CreateCategory (string name, string displayLabel, string description, int priority)
        {
            return CreateCategory (name, displayLabel, description, priority, true);
        }

        /// <summary>The property's boolean may stand in expressions.</summary>
        public static void SetUseBooleanInExpressions (IECProperty property)
        {
            property.Attributes["UseBooleanInExpressions"] = true;
        }

        /// <summary>How the pane shows true and false for a boolean property.</summary>
        public static void SetBooleanDisplayStrings (IECProperty property, string trueString, string falseString)
        {
            property.Attributes["BooleanDisplay"] = CreateBooleanDisplayStringsAttribute (trueString, falseString);
        }

        /// <summary>The handler that adds value glyphs for properties of the extended type.</summary>
        public static void SetExtendedTypePropertyValueUIHandler (IECInstance extendedType, System.Drawing.Design.PropertyValueUIHandler handler)
        {
            extendedType.ExtendedDataValueSetter["PropertyValueUIHandler"] = handler;
        }

        /// <summary>Puts every property of the class in the category.</summary>
        public static void SetCategory (IECClass ecClass, IECInstance category)
        {
            foreach (IECProperty property in ecClass)
                SetCategory (property, category);
        }

        /// <summary>Puts the property in a standard pane category.</summary>
        public static void SetCategory (IECProperty property, PropertyCategory category)
        {
            SetCategory (property, CreateStandardCategoryAttribute (category));
        }

        /// <summary>The name the property has in DWG files; none when null.</summary>
        public static void SetDWGPropertyName (IECProperty property, string dwgName)
        {
            if (null != dwgName)
                property.Attributes["DWGPropertyName"] = dwgName;
        }

        public static void SetCategory (IECProperty property, IECInstance category)
        {
            property.Attributes["Category"] = category;
        }

        public static IECInstance CreateExtendedType (string name)
        {
            IECInstance extendedType = s_extendedTypeClass.CreateInstance ();
            extendedType["Name"].StringValue = name;
            return extendedType;
        }

        public static void SetExtendedTypeTypeConverter (IECInstance extendedType, Type converterType)
        {
            extendedType["TypeConverter"].NativeValue = converterType;
        }

        public static void SetExtendedTypeWinFormUIEditor (IECInstance extendedType, Type editorType)
        {
            extendedType["WinFormUIEditor"].NativeValue = editorType;
        }

        public static void SetExtendedType (IECProperty property, IECInstance extendedType)
        {
            property.Attributes["ExtendedType"] = extendedType;
        }

        public static void SetExtendedType (IECProperty property, PropertyExtendedType extendedType)
        {
            property.Attributes["ExtendedType"] = extendedType;
        }

        /// <summary>The name of the property's extended type; null when it has none.</summary>
        public static string GetExtendedTypeName (IECProperty property)
        {
            object extendedType;
            if (!property.Attributes.TryGetValue ("ExtendedType", out extendedType) || null == extendedType)
                return null;
            IECInstance instance = extendedType as IECInstance;
            return null != instance ? instance["Name"].StringValue : extendedType.ToString ();
        }

        /// <summary>The value formatter set on the property's own type; null when there is none.</summary>
        public static IECPropertyValueFormatter GetPropertyValueFormatter (IECProperty property)
        {
            return null == property.Type ? null : GetPropertyValueFormatter (property.Type.Name) as IECPropertyValueFormatter;
        }

        /// <summary>The extended type given by its name.</summary>
        public static void SetExtendedType (IECProperty property, string extendedTypeName)
        {
            property.Attributes["ExtendedType"] = extendedTypeName;
        }

        /// <summary>The extended type of each member of an array property.</summary>
        public static void SetMemberExtendedType (IECProperty property, IECInstance extendedType)
        {
            property.Attributes["MemberExtendedType"] = extendedType;
        }

        public static void SetMemberExtendedType (IECProperty property, PropertyExtendedType extendedType)
        {
            property.Attributes["MemberExtendedType"] = extendedType;
        }

        /// <summary>The category instance of a standard pane category: named after it, in its order.</summary>
        public static IECInstance CreateStandardCategoryAttribute (PropertyCategory category)
        {
            return CreateCategory (category.ToString (), category.ToString (), null, (int)category);
        }

        private static readonly System.Collections.Generic.Dictionary<string, object> s_valueFormatters = new System.Collections.Generic.Dictionary<string, object> ();

        /// <summary>The value formatter registered for the type of that name; null when there is none.</summary>
        public static object GetPropertyValueFormatter (string typeName)
        {
            object formatter;
            lock (s_valueFormatters)
                return s_valueFormatters.TryGetValue (typeName, out formatter) ? formatter : null;
        }

        /// <summary>Makes values of the type show through the formatter.</summary>
        public static void SetExtendedTypePropertyValueFormatter (IECType type, object formatter)
        {
            lock (s_valueFormatters)
                s_valueFormatters[type.Name] = formatter;
        }

        /// <summary>Makes values of the extended type (CreateExtendedType) show through the formatter.</summary>
        public static void SetExtendedTypePropertyValueFormatter (IECInstance extendedType, object formatter)
        {
            lock (s_valueFormatters)
                s_valueFormatters[extendedType["Name"].StringValue] = formatter;
        }

        public static void CallMultiInstanceBeforeChangeEvent (ECEnumerablePropertyDescriptor propertyDescriptor)
        {
            MultiInstanceBeforeChange?.Invoke (propertyDescriptor, EventArgs.Empty);
        }

        public static void CallMultiInstanceAfterChangeEvent (ECEnumerablePropertyDescriptor propertyDescriptor)
        {
            MultiInstanceAfterChange?.Invoke (propertyDescriptor, EventArgs.Empty);
        }
    }
}
