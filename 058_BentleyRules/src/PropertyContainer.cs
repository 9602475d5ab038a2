using System;
using System.Text;
using Bentley.ECObjects;
using Bentley.ECObjects.Schema;
using Bentley.EC.Persistence.Query;
using Bentley.ECObjects.Instance;
using Bentley.Exceptions;

namespace Bentley.Rules
    {
    /// <summary>
    /// A helper object that contains a handle to an ECClass and an IECProperty.
    /// Optionally, it may also contain a handle to a specifier for a related property.
    /// If a related class is specified, the only property that is examined is the related
    /// property specifier. The ECClass that was passed into the constructor is simply stored
    /// as a reference to the originating class.
    /// </summary>
    /// <remarks>
    /// 	<para><see cref="PropertyValueHelper" /> contains a number of simplified property setters.</para>
    /// </remarks>
    public class PropertyContainer
        {
        private IECClass        m_ecClass;
        private IECProperty     m_property;
        private RelatedPropertySpecifier m_propertySpecifier;
        private string m_propertyAccessString;

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyContainer" /> class by interpreting 
        /// the specified <paramref name="propertyAccessor" /> within the scope of a particular schema.
        /// </summary>
        /// <param name="defaultSchema">The default schema in which to look for the class component of the property accessor in the event
        /// that the accessor itself is not fully-qualified (e.g. if <paramref name="propertyAccessor" /> = "RoadRules_Signal.Installed",
        /// then the defaultSchema will be used to parse it).</param>
        /// <param name="propertyAccessor">The property accessor, which may optionally be fully-qualified.</param>
        /// <param name="schemaContext">The schema context (e.g. a <see cref="Bentley.ECSystem.Repository.RepositoryConnection" />)
        /// to use when attempting to locate another schema specified in the accessor that may not be cross-referenced by the default schema.</param>
        /// <exception cref="ArgumentNullException" />
        public PropertyContainer (IECSchema defaultSchema, string propertyAccessor, object schemaContext)
            {
            // A null or empty accessor is rejected before any parsing, so the later code never
            // splits or searches an empty string.
            if (String.IsNullOrEmpty (propertyAccessor))
                throw ThrowingPolicy.Apply (new ArgumentNullException ("propertyAccessor"));

            // The related-accessor test runs first because a related accessor also contains ':'
            // and '.', and the plain parser would otherwise split it into the wrong number of
            // parts.
            if(PropertyValueHelper.IsRelatedPropertyAccessor(propertyAccessor))
                {
                // For a related accessor the stored class is the origin of the relationship, while
                // the stored property is the one on the related class. The two then belong to
                // different classes.
                PropertySpecifier = new RelatedPropertySpecifier(defaultSchema, schemaContext, propertyAccessor);
                Class = PropertySpecifier.OriginClass;
                Property = PropertySpecifier.RelatedProperty;
                }
            else
                {
                // Plain path: "Schema:Class.Prop" or "Class.Prop" is resolved now, and anything
                // else is kept as raw text.
                string schemaName, className, propertyName;
                if (ParsePropertyAccessor (propertyAccessor, out schemaName, out className, out propertyName))
                    {
                    IECSchema schema;
                    // Another schema is looked up only when the accessor names one that differs
                    // from the default. An unqualified accessor or a matching name reuses
                    // defaultSchema with no lookup.
                    if (!String.IsNullOrEmpty (schemaName) && defaultSchema.Name != schemaName)
                        schema = ECObjects.ECObjects.LocateSchema (schemaName, SchemaMatchType.LatestCompatible, null, schemaContext);
                    else
                        schema = defaultSchema;
                    // A named class or property that cannot be found throws here, instead of
                    // producing a container with a null Class or Property.
                    Class = schema[className];
                    if (null == Class)
                        throw ThrowingPolicy.Apply (new ECObjectsException.ClassNotFound (className, schema.FullName));
                    Property = Class[propertyName];
                    if (null == Property)
                        throw ThrowingPolicy.Apply (new ECObjectsException.PropertyNotFound (Class, propertyName));
                    }
                else
                    {
                    // A bare name with no separators is stored unresolved. Class and Property stay
                    // null here, and the caller may fill them in later.
                    m_propertyAccessString = propertyAccessor;
                    }
                }
            }

        /// <summary>
        /// Splits on both ':' and '.', so "S:C.P" gives three parts and "C.P" gives two. Any other
        /// count, such as a bare name or extra separators, returns false with every out value
        /// empty.
        /// </summary>
        private static bool ParsePropertyAccessor (string propertyAccessor, out string schemaName, out string className, out string propertyName)
            {
            // The two separators are treated the same, so "S.C.P" also parses as schema, class and
            // property.
            var parts = propertyAccessor.Split (':', '.');
            if (3 == parts.Length)
                {
                schemaName = parts[0];
                ECNameValidation.Validate (schemaName);
                className = parts[1];
                ECNameValidation.Validate (className);
                propertyName = parts[2];
                ECNameValidation.Validate (propertyName);
                return true;
                }
            else if (2 == parts.Length)
                {
                schemaName = String.Empty;
                className = parts[0];
                ECNameValidation.Validate (className);
                propertyName = parts[1];
                ECNameValidation.Validate (propertyName);
                return true;
                }
            
            // The whole accessor is still validated as a single name, so a malformed name is
            // reported here and never cached as raw text.
            ECNameValidation.Validate (propertyAccessor);
            schemaName = String.Empty;
            className = String.Empty;
            propertyName = String.Empty;
            return false;
            }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyContainer" /> class, given a specific class, schema,
        /// and property, where the implicit class for the property is unknown. If a class
        /// specifier is provided, it will only be used to master the related property specifier.
        /// </summary>
        /// <param name="ecClass">The class in which the property resides.</param>
        /// <param name="property">The property.</param>
        /// <param name="classSpecifier">Class specifier.</param>
        /// <param name="relatedClassSpecifierOrigin">The origin class for the related class specifier.</param>
        public PropertyContainer(IECClass ecClass, IECProperty property, RelatedClassSpecifier classSpecifier, IECClass relatedClassSpecifierOrigin)
            {
            // The stored class stays ecClass even when a specifier is given. Only Property is
            // replaced with the related property.
            Class = ecClass;
            Property = property;

            if (null != classSpecifier)
                {
                // relatedClassSpecifierOrigin is used only on this branch. It is the origin of the
                // relationship, not necessarily ecClass.
                PropertySpecifier = new RelatedPropertySpecifier(relatedClassSpecifierOrigin, classSpecifier, property);
                Property = PropertySpecifier.RelatedProperty;
                }
            }

        /// <summary>
        /// The org.ecclass which contains the property. If the property is a related 
        /// property, the property comes from ClassSpecifierProperty.
        /// </summary>
        /// <remarks>
		/// <para>May be set independently of <see cref="Property" /></para>
        /// </remarks>
        public IECClass Class
            {
            get { return m_ecClass; }
            set { m_ecClass = value; }
            }
        
        /// <summary>
        /// The actual property.
        /// </summary>
        public IECProperty Property
            {
            get { return m_property; }
            set { m_property = value; }
            }

        /// <summary>
        /// Gets the property accessor string.
        /// </summary>
        /// <value>The property accessor string.</value>
        /// <remarks>
		/// <para>At a minimum, you should set either <see cref="Property" /> or
        /// <see cref="PropertySpecifier" />. Setting one or the other will indicate
        /// if the property is a related property.</para>
        /// </remarks>
        public string PropertyAccessor
            {
            get 
                {
                // Related accessors take priority, then the resolved property name. The raw text
                // is returned only when no property was ever resolved.
                if (IsRelatedProperty)
                    return PropertySpecifier.RelatedPropertyAccessor;
                
                if (Property != null)
                    return Property.Name;
                else
                    return m_propertyAccessString;
                }
            }

        /// <summary>
        /// The related class specifier of the related property specifier, or null if there is none.
        /// </summary>
        public RelatedClassSpecifier ClassSpecifier
            {
            get 
                {
                // Returns null when no property specifier exists.
                if (null != m_propertySpecifier)
                    return m_propertySpecifier.RelatedClassSpecifier;
                
                return null;
                }

            set 
                {
                // Without a property specifier the assignment is silently dropped.
                if (null != m_propertySpecifier)
                    m_propertySpecifier.RelatedClassSpecifier = value;
                }
            }

        /// <summary>
        /// Specifier for a related property. May be null.
        /// </summary>
        public RelatedPropertySpecifier PropertySpecifier
            {
            get { return m_propertySpecifier; }
            set { m_propertySpecifier = value; }
            }

        /// <summary>
        /// Gets a value indicating whether this instance describes a related property
        /// </summary>
        /// <value><c>true</c> if this instance is a related property.</value>
        public bool IsRelatedProperty
            {
            get { return (null != PropertySpecifier); }
            }

        /// <summary>
        /// Gets the property specifier string, which will be in the format of "ClassAccessor.PropertyAccessor" 
        /// for a related property, or just "PropertyAccessor" for a non-related property
        /// </summary>
        /// <param name="returnFullyQualifiedSpecifier">If set to <c>true</c>, the specifier will
        /// be returned fully qualified, otherwise only the name of the properties will be returned.</param>
        /// <returns></returns>
        public string PropertySpecifierString (bool returnFullyQualifiedSpecifier)
            {
            // An empty string signals that no property has been resolved, even when raw accessor
            // text is stored.
            if (Property == null)
                return "";

            if (IsRelatedProperty)
                return PropertySpecifier.ToString (returnFullyQualifiedSpecifier);
            else if (returnFullyQualifiedSpecifier)
                return PropertyAccessHelper.CreateFullyQualifiedAccessor (Class, Property);
            else
                return Property.Name;
            }

        /// <summary>
        /// Gets the property specifier as a display string. This will return
        /// the display labels of ECClasses involved.
        /// </summary>
        /// <value>The property specifier display string.</value>
        public string PropertySpecifierDisplayString
            {
            get 
                {
                if (Property == null)
                    return "No Property";

                var sb = new StringBuilder ();
                if (IsRelatedProperty)
                    {
                    sb.Append (PropertySpecifier.OriginClass.DisplayLabel);
                    sb.Append (" -> ");
                    RelatedInstanceDirection role = RelatedInstanceDirection.Forward;

                    // The role label is taken from the end opposite to the stored direction. A
                    // forward specifier therefore shows the backward role's label.
                    if (RelatedInstanceDirection.Forward == PropertySpecifier.RelatedDirection)
                        role = RelatedInstanceDirection.Backward;

                    sb.Append (ECRelationshipClass.GetRoleLabel (PropertySpecifier.RelationshipClass, role));
                    sb.Append (" -> ");
                    }

                // For a related property, Class is the origin class, so the text ends with the
                // origin class label and not the related class label.
                sb.Append (Class.DisplayLabel);
                sb.Append (".");
                sb.Append (Property.DisplayLabel);
                return sb.ToString ();
                }
            }

        /// <summary>
        /// Gets the display label.
        /// </summary>
        /// <value>The display label.</value>
        /// <remarks>
		/// <para>If the property is related, the label is the display label of 
		/// the property preceded by the display label of the class followed by
        /// a period. If the property isn't related, the display label of the
        /// property is returned. If the property is null, returns
        /// "No Property".</para></remarks>
        public string DisplayLabel
            {
            get
                {
                if (null == Property)
                    return "No Property";

                if (IsRelatedProperty)
                    {
                    // Uses the stored Class label, which for a related property is the origin
                    // class.
                    return Class.DisplayLabel + "." + Property.DisplayLabel;
                    }
                else
                    return Property.DisplayLabel;
                }
            }
        }
    }
