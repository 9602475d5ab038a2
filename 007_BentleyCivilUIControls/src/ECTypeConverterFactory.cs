using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;

using Bentley.ECObjects;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;


namespace Bentley.Civil.UI.Controls
{
  /// <summary>
  /// This is a factory class used to get a <see cref="TypeConverter"/> based on the given <see cref="IECProperty"/>
  /// </summary>
  /// <remarks>Do not subclass and do not create your own implementation</remarks>
    public sealed class ECTypeConverterFactory
    {
        /// <summary>
        /// Reference to such extended type's IsStandardValues attribute
        /// </summary>
        internal const string STANDARD_VALUES_CLASSNAME = "StandardValues";

        /// <summary>
        /// Attribute class name that selects the boolean display converter.
        /// </summary>
        internal const string BOOLEAN_DISPLAY_CLASSNAME = "BooleanDisplay";

        /// <summary>
        /// Attribute class name that holds extended-type data; GetTypeEditor reads the editor from
        /// it.
        /// </summary>
        internal const string EXTENDEDTYPE_CLASSNAME = "ExtendType";

        /// <summary>
        /// Private, so the static factory cannot be instantiated.
        /// </summary>
        private ECTypeConverterFactory()
        {
        }

        /// <summary>
        /// The attribute name parameter is not read. Null is returned for non-primitive types and
        /// for DPoint3d, which leaves those properties without a converter.
        /// </summary>
        private static Type GetTypeConverter(IECProperty property, string customAttributeClassName)
        {
            if (property == null)
            {
                throw new ArgumentNullException("property");
            }

            Type converter = null;

            IECPrimitiveType primitiveType = property.Type as IECPrimitiveType;
            if (primitiveType != null && primitiveType.NativeCLRType != typeof(Bentley.Geometry.DPoint3d))
            {
                if (property.GetCustomAttributes(BOOLEAN_DISPLAY_CLASSNAME) != null)
                {
                    converter = typeof(ECBooleanDisplayTypeConverter);
                }
                else
                {
                    converter = ECPropertyPane.GetTypeConverter(property);
                }
            }

            return converter;
        }


        /// <summary>
        /// Gets a <see cref="TypeConverter"/> for the given <see cref="IECProperty"/>.  
        /// </summary>
        /// <remarks>Will check for the StandardValues custom attribute on the Property
        /// and then for the ExtendType custom attribute</remarks>
        /// <param name="property">The <see cref="IECProperty"/> to examine</param>
        /// <returns>The appropriate Type converter based on the custom attributes on the property</returns>
        public static Type GetTypeConverter(IECProperty property)
        {
            // StandardValues takes precedence over every other converter choice.
            if (property.GetCustomAttributes(STANDARD_VALUES_CLASSNAME) != null)
            {
                return typeof(ECStandardValuesTypeConverter);
            }
            else
            {
                return GetTypeConverter(property, EXTENDEDTYPE_CLASSNAME);
            }
        }


        /// <summary>
        /// Gets the <see cref="Type"/> for the type's editor control on the given <see cref="IECProperty"/>
        /// </summary>
        /// <param name="property">The <see cref="IECProperty"/> to examine</param>
        /// <returns>The appropriate Type editor, null if none is found</returns>
        public static Type GetTypeEditor(IECProperty property)
        {
            try
            {
                // Only the first ExtendType attribute is used. Any exception while reading it
                // gives null, the same as when there is no editor.
                IList<IECInstance> custAttList = property.GetCustomAttributeList();

                if (custAttList != null)
                {
                    foreach (IECInstance instance in custAttList)
                    {
                        if (instance.ClassDefinition.Name == EXTENDEDTYPE_CLASSNAME)
                        {
                            return ECHelper.GetExtendedTypeWinFormUIEditor(instance);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return null;
        }


        /// <summary>
        /// Gets the <see cref="TypeConverter"/> instance for the given <see cref="IECProperty"/>
        /// </summary>
        /// <param name="property">The property to examine</param>
        /// <returns>The instance of TypeConverter, null if none was found</returns>
        public static TypeConverter GetTypeConverterInstance(IECProperty property)
        {
            return CreateTypeConverterInstance(GetTypeConverter(property));
        }


        private static TypeConverter CreateTypeConverterInstance(Type converterType)
        {
            if (converterType != null)
            {
                try
                {
                    // Needs a public parameterless constructor. A failed creation or a type that
                    // is not a TypeConverter gives null instead of an exception.
                    return converterType.InvokeMember(null, BindingFlags.Instance | BindingFlags.Public | BindingFlags.CreateInstance, null, null, null, CultureInfo.CurrentCulture) as TypeConverter;
                }
                catch (Exception)
                {
                }
            }
            return null;
        }

    }
}
