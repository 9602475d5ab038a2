/*
 * Supplies property-grid editing and text conversion for EC properties. SetStandardValues attaches
 * a custom attribute, named by ValuesClassName, that holds a MustBeFromList flag and a ValueMap
 * array of DisplayString/Value pairs. GetStandardValueMap reads that array back, and
 * GetStandardNativeValue and GetStandardDisplayString translate between display strings and values
 * through it. StandardUITypeEditor reports a DropDown style when a standard-values instance and a
 * context instance exist, while ExpressionUITypeEditor reports Modal and shows a dialog. The
 * remaining converters format and parse numbers, coordinates, distances and angles through
 * StringFormatter. Those deriving from StandardValuesTypeConverter try the base conversion first
 * and fall back to their own formatting or parsing only when it yields nothing.
 */
#nullable enable

using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;

namespace Bentley.Properties.APProperties
    {
#pragma warning disable CA1001    // m_edSvc is not guaranteed to be disposed
    internal partial class StandardUITypeEditor : ECPropertyUITypeEditor
        {
        /// <summary>
        /// Name of the custom attribute class that SetStandardValues creates and
        /// GetStandardValueMap looks up; both must use the same name for the map to be found.
        /// </summary>
        private static string ValuesClassName = "ApmStandardValuesType";
        /// <summary>
        /// Captured by EditValue; the escape handler closes the drop-down through it and then
        /// clears it.
        /// </summary>
        private IWindowsFormsEditorService? m_edSvc;
        /// <summary>
        /// Set from the incoming value at the start of EditValue and read back as its result.
        /// </summary>
        private object? m_value;

        private void OnEditorItemSelected (object? sender, EventArgs args)
            {
            }
        /// <summary>
        /// Relies on EditValue having stored an editor service first, because m_edSvc is
        /// dereferenced without a null check.
        /// </summary>
        private void OnEditorEscapePressed (object? sender, EventArgs args)
            {
            m_edSvc!.CloseDropDown ();
            m_edSvc = null;
            }
        
        /// <summary>
        /// Checks the source property to see if it has a StandardValues
        /// custom attribute defined for it and if it does, returns it.
        /// </summary>
        private static IECArrayValue? GetStandardValueMap (IECPropertyValue? propValue)
            {
            // Returns null when the property value or its property is missing, when the property
            // has no attribute of this class, or when its ValueMap entry is not an array value.
            if (null == propValue || null == propValue.Property)
                return null;

            IECInstance? ecInstance = propValue.Property.GetCustomAttributes (ValuesClassName);

            if (null == ecInstance)
                return null;

            // "ValueMap" must match the property name that SetStandardValues gives the array.
            IECPropertyValue possibleArrayValues = ecInstance["ValueMap"];

            return possibleArrayValues as IECArrayValue;
            }


        /// <summary>
        /// Overridden to determine whether an StandardValues type is defined for this type.
        /// If so, set the EditStyle to DropDown.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle (ITypeDescriptorContext? context)
            {
            // Reports DropDown only when a standard-values instance exists and the context has an
            // instance; every other case defers to the base style.
            if (null == GetStandardValuesInstance (context))
                return base.GetEditStyle (context);

            if (null != context && null != context.Instance)
                return UITypeEditorEditStyle.DropDown;
            
            return base.GetEditStyle (context);
            }
        
        /// <summary>
        /// EditValue allows us to do a modal popup for editing the value in the property grid.
        /// Return the changed value on return.
        /// </summary>
        public override object? EditValue (ITypeDescriptorContext? context, IServiceProvider? provider, object? value, IECPropertyValue? propValue, ECEnumerablePropertyDescriptor? propDescr)
            {
            // Each guard returns the incoming value unchanged: no standard-values instance, no
            // context instance, provider or property value, or no value map.
            if (null == GetStandardValuesInstance (context))
                return value;
            
            if (null == context || null == context.Instance || null == provider || null == propValue)
                return value;
            
            if (null == GetStandardValueMap (propValue))
                return value;
            
            m_value = value;

            // The as-cast yields null when the provider does not offer an
            // IWindowsFormsEditorService.
            IWindowsFormsEditorService? svc = provider.GetService (typeof (IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            m_edSvc = svc;

            if (null == svc)
                return value;
            
            // Now just return whatever m_value is, since the pick has been completed.
            object? ret = m_value;
            // Returns m_value when it differs by reference from the incoming value, and the
            // incoming value otherwise.
            return ((value != ret) ? ret : value);       
            }
        
        // PaintValue and GetPaintValueSupported are not implemented for this type.
        
        public override bool GetPaintValueSupported (ITypeDescriptorContext? context, IECPropertyValue? propValue, ECEnumerablePropertyDescriptor? propDescr) 
            {
            // No custom painting is offered, so the grid shows only the text.
            return false;       
            }
        
        public override void PaintValue (PaintValueEventArgs args, IECPropertyValue? propValue, ECEnumerablePropertyDescriptor? propDescr)
            {
            // Do nothing.
            }
                
        /// <summary>
        /// Add the standard values to the specified property as a list type.
        /// </summary>
        internal static void SetStandardValues (IECProperty prop, bool mustBeFromList, string[]? displayStrings, object[]? standardValues)
            {
            // Returns without changing prop when any argument is null, the arrays are empty or
            // differ in length, the property is not primitive, or the first standard value's type
            // differs from the property's CLR type. Only element 0's type is compared. For an int
            // property with displayStrings {"Low","High"} and standardValues {1,2}, the result is
            // a ValueMap holding ("Low",1) and ("High",2) with an Integer Value member.
            if (null == prop || null == displayStrings || null == standardValues)
                return;
            
            int numStdValues = displayStrings.Length;
            
            if (numStdValues <= 0 || numStdValues != standardValues.Length)
                return;
            
            IECPrimitiveType? primType = prop.Type as IECPrimitiveType;
            
            if (null == primType || !primType.NativeCLRType.Equals (standardValues[0].GetType ()))
                return; // Types don't match
            
            // First create the "schema" that defines the standard values value type
            ECClass stdValuesClass = new ECClass ("ValueMap", true);  // This is the generated (custom attribute) class holding the standard values array.
            ECProperty displayStringProp = new ECProperty ("DisplayString", ECObjects.ECObjects.StringType);
            stdValuesClass.Add (displayStringProp);
            
            // The Value member's EC type follows the property's CLR type: int gives Integer,
            // double gives Double, and any other type gives Binary.
            if (typeof (int).Equals (primType.NativeCLRType))
                {
                ECProperty valueProp = new ECProperty ("Value", ECObjects.ECObjects.IntegerType);
                stdValuesClass.Add (valueProp);
                }
            else if (typeof (double).Equals (primType.NativeCLRType))
                {
                ECProperty valueProp = new ECProperty ("Value", ECObjects.ECObjects.DoubleType);
                stdValuesClass.Add (valueProp);
                }
            else 
                {
                ECProperty valueProp = new ECProperty ("Value", ECObjects.ECObjects.BinaryType);  
                stdValuesClass.Add (valueProp);
                }

            // Each array element is a struct of the ValueMap class, pairing one display string
            // with its value.
            ECArrayType arrayType = new ECArrayType (stdValuesClass);
            ECClass customAttributeClass = new ECClass (ValuesClassName, false); // This is the main custom attribute class. Note that we still want to allow inheriting from these if needed.
            ECProperty mustBeFromListProp = new ECProperty ("MustBeFromList", ECObjects.ECObjects.BooleanType);
            customAttributeClass.Add (mustBeFromListProp);
            ECProperty valueMapProp = new ECProperty ("ValueMap", arrayType);
            customAttributeClass.Add (valueMapProp);
            // The class is marked as a custom attribute and not as a domain class before an
            // instance of it is attached with SetCustomAttribute below.
            customAttributeClass.IsCustomAttribute = true;
            customAttributeClass.IsDomainClass = false;
            
            // Create an instance of it and give it the values from the StandardValues instance
            IECInstance customAttributeInstance = customAttributeClass.CreateInstance ();
            customAttributeInstance["MustBeFromList"].NativeValue = mustBeFromList;

            // If the ValueMap entry is not an array value, no attribute is set and the property
            // stays unchanged.
            if (customAttributeInstance["ValueMap"] is IECArrayValue arrayValue)
                {
                int i;

                for (i = 0; i < standardValues.Length; ++i)
                    {
                    // Entry i pairs displayStrings[i] with standardValues[i], so the two arrays
                    // must be in the same order.
                    IECStructValue structInstance = (IECStructValue) arrayValue[i];

                    structInstance["DisplayString"].StringValue = displayStrings[i];
                    structInstance["Value"].NativeValue = standardValues[i];
                    }

                // Now set the custom attribute instance to the prop
                prop.SetCustomAttribute (customAttributeInstance);
                }
            
            // UI has to handle the rest in GetStandardValuesInstance
            }            
        
        /// <summary>
        /// Matches display strings case-insensitively (the true argument to string.Compare) and
        /// returns the first match's value, skipping entries with an empty display string. With a
        /// map of ("Low",1) and ("High",2), "high" returns 2. It returns null when there is no map
        /// or no match.
        /// </summary>
        internal static object? GetStandardNativeValue (IECPropertyValue propValue, string displayString)
            {
            if (null == displayString || null == propValue)
                return null;
            
            IECArrayValue? arrayValue = GetStandardValueMap(propValue);

            if (null == arrayValue)
                return null;

            foreach (IECStructValue stdValue in arrayValue)
                {
                // Shouldn't happen, but just in case skip nulls
                if (null == stdValue)
                    continue;
                
                string? text = stdValue["DisplayString"]!.StringValue;
                
                if (string.IsNullOrEmpty (text))
                    continue;
                
                if (0 == string.Compare (text, displayString, true))
                    return stdValue["Value"]!.NativeValue;
                }
            
            return null; // No value found
            }
        
        /// <summary>
        /// Returns string.Empty, not null, when an input is null, there is no map, or nothing
        /// matches. Matching uses Equals on the boxed values, so the types must agree: a stored int
        /// 1 does not match a double 1.0.
        /// </summary>
        internal static string? GetStandardDisplayString (IECPropertyValue? propValue, object? nativeValue)
            {
            if (null == nativeValue || null == propValue)
                return string.Empty;
            
            IECArrayValue? arrayValue = GetStandardValueMap(propValue);

            if (null == arrayValue)
                return string.Empty;

            foreach (IECStructValue stdValue in arrayValue)
                {
                // Shouldn't happen, but just in case skip nulls
                if (null == stdValue)
                    continue;
                
                object val = stdValue["Value"]!.NativeValue;
                
                if (null == val)
                   continue;
                
                if (nativeValue.Equals (val))
                    return stdValue["DisplayString"]!.StringValue;
                }
                
                return string.Empty; // No value found
            }
        }

    /// <summary>
    /// Keeps its own m_edSvc, separate from the base class's private field of the same name.
    /// </summary>
    internal class ExpressionUITypeEditor : StandardUITypeEditor
        {
        private IWindowsFormsEditorService? m_edSvc;

        /// <summary>
        /// Overridden to set the EditStyle to Modal when there is an instance context.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle (ITypeDescriptorContext? context)
            {
            // Unlike the base class, does not check for standard values: any context with an
            // instance gets the Modal style.
            if (null != context && null != context.Instance)
                return UITypeEditorEditStyle.Modal;
            
            return base.GetEditStyle (context);
            }
        
        /// <summary>
        /// EditValue allows us to do a modal popup for editing the value in the property grid.
        /// Return the changed value on return.
        /// </summary>
        public override object? EditValue (ITypeDescriptorContext? context, IServiceProvider? provider, object value, IECPropertyValue? propValue, ECEnumerablePropertyDescriptor? propDescr)
            {
            // Returns the value unchanged when the context, its instance, the provider or the
            // property value is missing, or when no editor service is available.
            if (null == context || null == context.Instance || null == provider || null == propValue)
                return value;
            
            IWindowsFormsEditorService? svc = provider.GetService (typeof (IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            m_edSvc = svc;

            if (null == svc)
                return value;
            
            Form form = new Form ();
            form.Text = "Expression";
            // ShowDialog blocks until the form titled "Expression" closes; the form is then
            // disposed and the original value is returned unchanged.
            m_edSvc!.ShowDialog (form);
            form.Dispose ();
           
            return value;
            }
        }

    /// <summary>
    /// A custom format type converter to convert a double from the internal format &apos;millimeters&apos; to the defined &apos;coordinate&apos; display.
    /// </summary>
    public class Point3dTypeConverter : ECCustomFormatTypeConverter
        {
        /// <summary>
        /// For a double, the disconnect placeholder becomes DisconnectString; any other double is
        /// formatted by CoordinateToString with the given coordinate index and the model reference.
        /// Strings pass through unchanged. Other types, a null value or a null property value give
        /// an empty string.
        /// </summary>
        public override string? ConvertToString (IECPropertyValue? propValue, ECEnumerablePropertyDescriptor? propDescr, int coordinate, System.Globalization.CultureInfo? culture, object? value)
            {
            if (null != propValue && null != value)
                {
                if (typeof (double).Equals (value.GetType ()))
                    {
                    // Check for place holder in value
                    if (StringFormatter.IsDisconnect ((double) value))
                        return StringFormatter.DisconnectString;
                    
                    Bentley.Internal.MicroStation.ModelReference? modelRef = PropertyUtil.GetModelRefFrom (propValue, true);  // Get modelRef taking nested instances into account
                    return StringFormatter.CoordinateToString ((double) value, modelRef, coordinate, true);
                    }

                else if (typeof (string).Equals (value.GetType ()))
                    return value as string;

                else return string.Empty;
                }
                
            return String.Empty;
            }
        
        /// <summary>
        /// A null property value or a null or empty string gives null; otherwise the text is parsed
        /// by CoordinateFromString with the same coordinate index and model reference.
        /// </summary>
        public override object? ConvertFromString (IECPropertyValue? propValue, ECEnumerablePropertyDescriptor? propDescr, int coordinate, System.Globalization.CultureInfo? culture, String? value)
            {
            if (null != propValue && !String.IsNullOrEmpty (value))
                {                
                Bentley.Internal.MicroStation.ModelReference? modelRef = PropertyUtil.GetModelRefFrom (propValue, true);  // Get modelRef taking nested instances into account
                return StringFormatter.CoordinateFromString (value!, modelRef, coordinate, true);
                }
            
            return null;
            }
        }

    /// <summary>
    /// The converter for Vector3D types
    /// </summary>
    public class Vector3dTypeConverter : ECCustomFormatTypeConverter
        {


        /// <summary>
        /// Formats doubles with the plain DoubleToString, with no model reference and no disconnect
        /// check. Strings pass through, and any other type gives an empty string.
        /// </summary>
        public override string? ConvertToString (IECPropertyValue? propValue, ECEnumerablePropertyDescriptor? propDescr, int coordinate, System.Globalization.CultureInfo? culture, object? value)
            {
            if (null != propValue && null != value)
                {
                if (typeof (double).Equals (value.GetType ()))
                    return StringFormatter.DoubleToString ((double) value);
                
                if (typeof (string).Equals (value.GetType ()))
                    return value as String;
                
                
                return String.Empty;
                }
                
            return String.Empty;
            }
        
        /// <summary>
        /// Returns whatever DoubleFromString gives for non-empty text, and null otherwise.
        /// </summary>
        public override object? ConvertFromString (IECPropertyValue? propValue, ECEnumerablePropertyDescriptor? propDescr, int coordinate, System.Globalization.CultureInfo? culture, String? value)
            {
            if (null != propValue && !String.IsNullOrEmpty (value))
                return StringFormatter.DoubleFromString (value!);
            
            return null;
            }
        }

    public class DistanceTypeConverter : StandardValuesTypeConverter
        {
        /// <summary>
        /// Both branches call the base with the same arguments, so the result always comes from the
        /// base class.
        /// </summary>
        public override bool CanConvertFrom (ITypeDescriptorContext? context, Type? sourceType)
            {
            if (null != context)
                {
                bool canConvert = base.CanConvertFrom (context, sourceType);
                return canConvert;
                }

            return base.CanConvertFrom (context, sourceType);
            }

        /// <summary>
        /// A non-empty base result, such as a standard value's display string, wins. Otherwise a
        /// double is formatted as a distance, with the disconnect placeholder mapped to
        /// DisconnectString, and a string passes through.
        /// </summary>
        public override string? ConvertToString (IECPropertyValue? propValue, ECEnumerablePropertyDescriptor? propDescr, int coordinate, System.Globalization.CultureInfo? culture, object? value)
            {
            if (null != propValue && null != value)
                {
                string str = base.ConvertToString (propValue, propDescr, coordinate, culture, value)!;
                
                if (!string.IsNullOrEmpty (str))
                    return str;                
                
                if (typeof (double).Equals (value.GetType ()))
                    {
                    // Check for place holder in value
                    if (StringFormatter.IsDisconnect ((double) value))
                        return StringFormatter.DisconnectString;
                    
                    Bentley.Internal.MicroStation.ModelReference? modelRef = PropertyUtil.GetModelRefFrom (propValue, true);  // Get modelRef taking nested instances into account
                    return StringFormatter.DistanceToString ((double) value, modelRef);
                    }

                else if (typeof (string).Equals (value.GetType ()))
                    return value as string;

                else return string.Empty;
                }
                
            return String.Empty;
            }
        
        /// <summary>
        /// The base conversion is tried first. If DistanceFromString then fails, the original text
        /// is returned rather than null; for example "abc", when it is neither a standard value nor
        /// a distance, comes back as "abc".
        /// </summary>
        public override object? ConvertFromString (IECPropertyValue? propValue, ECEnumerablePropertyDescriptor? propDescr, int coordinate, System.Globalization.CultureInfo? culture, String? value)
            {
            if (null != propValue && !String.IsNullOrEmpty (value))
                {
                // Handle the case when the value is a standard value string
                object? sValue = base.ConvertFromString (propValue, propDescr, coordinate, culture, value);
                
                if (null != sValue)
                    return sValue;
                                
                Bentley.Internal.MicroStation.ModelReference? modelRef = PropertyUtil.GetModelRefFrom (propValue, true);  // Get modelRef taking nested instances into account

                double dValue = 0;
                if (StringFormatter.DistanceFromString (ref dValue, value!, modelRef))
                    return dValue;
                else
                    return value;
                }
            
            return null;
            }
        }
    
    /// <summary>
    /// The angle converter.
    /// </summary>
    public class AngleTypeConverter : StandardValuesTypeConverter
        {
        public override bool CanConvertFrom (ITypeDescriptorContext? context, Type? sourceType)
            {
            if (null != context)
                {
                bool canConvert = base.CanConvertFrom (context, sourceType);
                return canConvert;
                }

            return base.CanConvertFrom (context, sourceType);
            }

        /// <summary>
        /// Same order as the distance converter, but doubles go to AngleToString and there is no
        /// disconnect check.
        /// </summary>
        public override string? ConvertToString (IECPropertyValue? propValue, ECEnumerablePropertyDescriptor? propDescr, int coordinate, System.Globalization.CultureInfo? culture, object? value)
            {
            if (null != propValue && null != value)
                {
                string? str = base.ConvertToString (propValue, propDescr, coordinate, culture, value);
                
                if (!string.IsNullOrEmpty (str))
                    return str;  
                                
                if (typeof (double).Equals (value.GetType ()))
                    {
                    Bentley.Internal.MicroStation.ModelReference? modelRef = PropertyUtil.GetModelRefFrom (propValue, true); // Get modelRef taking nested instances into account
                    return StringFormatter.AngleToString ((double) value, modelRef);
                    }

                else if (typeof (string).Equals (value.GetType ()))
                    return value as string;

                else return string.Empty;
                }
                
            return String.Empty;
            }

        /// <summary>
        /// The base conversion is tried first, then AngleFromString. Text that fails both is
        /// returned as the original string.
        /// </summary>
        public override object? ConvertFromString (IECPropertyValue? propValue, ECEnumerablePropertyDescriptor? propDescr, int coordinate, System.Globalization.CultureInfo? culture, String? value)
            {
            if (null != propValue && !String.IsNullOrEmpty (value))
                {
                // Handle the case when the value is a standard value string
                object? sValue = base.ConvertFromString (propValue, propDescr, coordinate, culture, value);
                
                if (null != sValue)
                    return sValue;
                
                Bentley.Internal.MicroStation.ModelReference? modelRef = PropertyUtil.GetModelRefFrom (propValue, true); // Get modelRef taking nested instances into account
                
                double dValue = 0;
                if (StringFormatter.AngleFromString (ref dValue, value!, modelRef))
                    return dValue;
                else
                    return value;
                }
            
            return null;
            }
        }

    /// <summary>
    /// A custom format type converter to convert a double to corresponding string
    /// </summary>
    public class DoubleTypeConverter : StandardValuesTypeConverter
        {
        public override bool CanConvertFrom (ITypeDescriptorContext? context, Type? sourceType)
            {
            if (null != context)
                {
                bool canConvert = base.CanConvertFrom (context, sourceType);
                return canConvert;
                }

            return base.CanConvertFrom (context, sourceType);
            }

        /// <summary>
        /// Uses the base result when it is non-empty, then DoubleToString for doubles; strings pass
        /// through and other types give an empty string.
        /// </summary>
        public override string? ConvertToString (IECPropertyValue? propValue, ECEnumerablePropertyDescriptor? propDescr, int coordinate, System.Globalization.CultureInfo? culture, object? value)
            {
            if (null != propValue && null != value)
                {
                string? str = base.ConvertToString (propValue, propDescr, coordinate, culture, value);
                
                if (!string.IsNullOrEmpty (str))
                    return str;
                
                if (typeof (double).Equals (value.GetType ()))
                    return StringFormatter.DoubleToString ((double) value);

                else if (typeof (string).Equals (value.GetType ()))
                    return value as string;

                else return string.Empty;
                }
                
            return String.Empty;
            }
        
        /// <summary>
        /// The base conversion is tried first, then the ref-overload DoubleFromString. A parse
        /// failure returns the original string.
        /// </summary>
        public override object? ConvertFromString (IECPropertyValue? propValue, ECEnumerablePropertyDescriptor? propDescr, int coordinate, System.Globalization.CultureInfo? culture, String? value)
            {
            if (null != propValue && !String.IsNullOrEmpty (value))
                {
                // Handle the case when the value is a standard value string
                object? sValue = base.ConvertFromString (propValue, propDescr, coordinate, culture, value);
                
                if (null != sValue)
                    return sValue;
                
                double dValue = 0;
                
                if (StringFormatter.DoubleFromString (ref dValue, value!))
                    return dValue;
                else
                    return value;
                }                
            
            return null;
            }
        }

    /// <summary>
    /// Converts only one way: ConvertToString shows a BaseCS's Text (or an empty string for
    /// anything else), while CanConvertFromString is always false and ConvertFromString always
    /// returns null.
    /// </summary>
    internal class BaseCSConverter : ECCustomFormatTypeConverter
        {
        public override bool CanConvertFromString (IECPropertyValue? propValue, ECEnumerablePropertyDescriptor? propDescr, int coordinate)
            {
            return false;
            }

        public override string? ConvertToString (IECPropertyValue? propValue, ECEnumerablePropertyDescriptor? propDescr, int coordinate, System.Globalization.CultureInfo? culture, object? value)
            {
            if (null != propValue && null != value)
                {
                if (!(value is Bentley.ECObjects.Lightweight.BaseCS bCS))
                    return string.Empty;
                    
                return bCS.Text;
                }
                
            return string.Empty;
            }
        
        public override object? ConvertFromString (IECPropertyValue? propValue, ECEnumerablePropertyDescriptor? propDescr, int coordinate, System.Globalization.CultureInfo? culture, String? value)
            {
            return null;
            }      
        }
    
    public class IntegerTypeConverter : StandardValuesTypeConverter
        {
        public override bool CanConvertFrom (ITypeDescriptorContext? context, Type? sourceType)
            {
            if (null != context)
                {
                bool canConvert = base.CanConvertFrom (context, sourceType);
                return canConvert;
                }

            return base.CanConvertFrom (context, sourceType);
            }

        /// <summary>
        /// Only an exact int is formatted through Int32ToString, so a long or short value gives an
        /// empty string unless the base conversion already matched it.
        /// </summary>
        public override string? ConvertToString (IECPropertyValue? propValue, ECEnumerablePropertyDescriptor? propDescr, int coordinate, System.Globalization.CultureInfo? culture, object? value)
            {
            if (null != propValue && null != value)
                {
                string? str = base.ConvertToString (propValue, propDescr, coordinate, culture, value);
                
                if (!string.IsNullOrEmpty (str))
                    return str;
                
                if (typeof (int).Equals (value.GetType ()))
                    return StringFormatter.Int32ToString ((int) value);

                else if (typeof (string).Equals (value.GetType ()))
                    return value as string;

                else return string.Empty;
                }
                
            return String.Empty;
            }
        
        /// <summary>
        /// The base conversion is tried first, then Int32FromString. Text that fails both is
        /// returned as the original string, not null.
        /// </summary>
        public override object? ConvertFromString (IECPropertyValue? propValue, ECEnumerablePropertyDescriptor? propDescr, int coordinate, System.Globalization.CultureInfo? culture, String? value)
            {
            if (null != propValue && !String.IsNullOrEmpty (value))
                {
                // Handle the case when the value is a standard value string
                object? sValue = base.ConvertFromString (propValue, propDescr, coordinate, culture, value);
                
                if (null != sValue)
                    return sValue;
                
                int iValue = 0;
                
                if (StringFormatter.Int32FromString (ref iValue, value!))
                    return iValue;
                else
                    return value;
                }
            
            return null;
            }
        }
    }
#nullable disable
