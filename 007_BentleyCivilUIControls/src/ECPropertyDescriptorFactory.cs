/*
 * Builds and caches property-grid descriptors for EC property values that are single primitives,
 * not arrays or structs. GetPropertyDescriptor looks up a static Hashtable keyed by class name and
 * access string. On a miss, it asks ECTypeConverterFactory for a converter type and an editor type
 * and wraps them as attributes on a new ECBasePropertyDescriptor. That descriptor reports the EC
 * property's name, display label, read-only flag and the primitive type's CLR type.
 */
using System;
using System.ComponentModel;
using Bentley.ECObjects;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.Geometry;
using System.Windows.Forms.Design;
using Bentley.EC.Controls.Properties;
using Bentley.Civil.UI.Controls;
using System.Collections;

namespace Bentley.Civil.UI.Controls
	{
	internal sealed class ECPropertyDescriptorFactory
		{
		private ECPropertyDescriptorFactory ()
			{
			}

		#region Static Members

		internal static PropertyDescriptor GetPropertyDescriptor (IECPropertyValue propertyValue)
			{
			ECBasePropertyDescriptor desc = null;
			// For class "Pipe" and access string "Diameter" the key is "Pipe_Diameter". The first
			// descriptor built for that pair is reused for every later value with the same key.
			String key = ((IECNamed)((IECNamedValueContainer)propertyValue.Instance).ClassDefinition).Name + "_" + propertyValue.AccessString;
			if ( s_existingProperties.ContainsKey(key) )
				{
				desc = (ECBasePropertyDescriptor) s_existingProperties[key];
				}
			else if ( !propertyValue.IsArray && !propertyValue.IsStruct )
				{
				// Non-primitive types leave desc null and add nothing to the cache, so the method
				// returns null. Array and struct values also return null.
				IECPrimitiveType pType = propertyValue.Property.Type as IECPrimitiveType;
				if ( pType != null )
					{
					Type typeConverterType = ECTypeConverterFactory.GetTypeConverter(propertyValue.Property);
					// One slot covers the cases with only an editor or only a converter; it is
					// replaced by a two-slot array only when both exist.
					Attribute[] attributes = new Attribute[1];
					Type editorType = ECTypeConverterFactory.GetTypeEditor(propertyValue.Property);
					if ( editorType != null )
						{
						if ( typeConverterType != null )
							{
							attributes = new Attribute[2];
							attributes[0] = new TypeConverterAttribute( typeConverterType );
							attributes[1] = new EditorAttribute( editorType, typeof( System.Drawing.Design.UITypeEditor ) );
							}
						else
							{
							attributes[0] = new EditorAttribute( editorType, typeof( System.Drawing.Design.UITypeEditor ) );
							}
						desc = new ECBasePropertyDescriptor( propertyValue.Property, pType.NativeCLRType, attributes );
						}
					else if ( typeConverterType != null )
						{
						attributes[0] = new TypeConverterAttribute( typeConverterType );
						desc = new ECBasePropertyDescriptor( propertyValue.Property, pType.NativeCLRType, attributes );
						}
					else
						{
						desc = new ECBasePropertyDescriptor( propertyValue.Property, pType.NativeCLRType );
						}
					// Hashtable.Add throws on a duplicate key; that cannot happen here because
					// this branch runs only after ContainsKey returned false.
					s_existingProperties.Add(key, desc);
					}
				}
			return desc;
			}

		#endregion

		#region Members

		/// <summary>
		/// Static, so one cache is shared by all callers, and nothing here removes entries.
		/// </summary>
		private static Hashtable s_existingProperties = new Hashtable();

		#endregion
		}

	public class ECBasePropertyDescriptor : PropertyDescriptor , IECPropertyPropertyDescriptor
		{
        #region Members

        private IECProperty     m_property;
        private Type            m_propertyType;

		#endregion

		#region Constructors

		public ECBasePropertyDescriptor ( IECProperty property, Type propertyType, Attribute[] attributes )
			:	base ( property.Name, attributes )
			{
			if ( property == null )
				throw new ArgumentNullException("property");
			m_property = property;
			m_propertyType = propertyType;
			}
		
		/// <summary>
		/// Passes null attributes to the base, giving a descriptor with no converter or editor
		/// attribute.
		/// </summary>
		public ECBasePropertyDescriptor ( IECProperty property, Type propertyType )
			: this( property, propertyType, null )
			{							
			}

		#endregion

		#region Properties
		protected string PropertyName
			{
			get
				{
				return m_property.Name;
				}
			}
		public override string DisplayName
			{
			get
				{
				return m_property.DisplayLabel;
				}
			}
		public override bool IsReadOnly
			{
			get
				{
				return m_property.IsReadOnly;
				}
			}
		public override void SetValue(object component, object value)
			{
			}
		public override bool CanResetValue(object component)
			{
			return false;
			}
		public override void ResetValue(object component)
			{
			}
		public override bool ShouldSerializeValue(object component)
			{
			return false;
			}
		public override Type ComponentType
			{
			get { return null; }
			}
		public override Type PropertyType
			{
			get { return m_propertyType; }
			}
		public override object GetValue(object component)
			{
			return null;
			}
		public IECProperty ECProperty
			{
			get { return m_property; }
			}
		#endregion
		}
	}
