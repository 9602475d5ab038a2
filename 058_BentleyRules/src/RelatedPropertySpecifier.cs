using System;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.EC.Persistence.Query;
using Bentley.ECObjects;
using Bentley.Exceptions;
using static Bentley.ECObjects.Instance.ECObjectsException;
using System.Globalization;

namespace Bentley.Rules
    {
    /// <summary>
    /// Contains enough information to specify a relationship and related class and a property on that related class.
    /// </summary>
    public class RelatedPropertySpecifier
        {
        private IECClass m_originClass;
        private RelatedClassSpecifier m_relatedClassSpecifier;
        private IECProperty m_relatedProperty;
        private string m_relatedPropertyAccessString;

        #region constructors
        /// <summary>
        /// Initializes a related property specifier instance from a related class specifier and a property name on that class.
        /// </summary>
        /// <param name="originClass">Class expected to relate to this property instance</param>
        /// <param name="classSpecifier">Specifies how the related class is related to the expected Class parameter.</param>
        /// <param name="property">Specifies which property should be retrieved from this class.</param>
        public RelatedPropertySpecifier(IECClass originClass, RelatedClassSpecifier classSpecifier, IECProperty property)
            {
            // originClass may be null; HasOriginClass and ToString then use the form without an
            // origin class.
            if (null == classSpecifier)
                throw ThrowingPolicy.Apply(new ArgumentNullException("classSpecifier"));

            if (null == property)
                throw ThrowingPolicy.Apply(new ArgumentNullException("property"));

            // TFS#307019: we need to know and validate relationship class for the related class AND the origin class
            // we get the relationship class and direction off of the relatedClassSpecifier - once we've used it.
            m_originClass = originClass;
            m_relatedClassSpecifier = classSpecifier;
            m_relatedProperty = property;
            // Only the bare property name is kept as the access string.
            m_relatedPropertyAccessString = property.Name;
            }

        /// <summary>
        /// Initializes a RelatedPropertySpecifier from a string in the form of RelationshipClassName.[Forward | Backward].ClassName.PropertyName
        /// </summary>
        /// <param name="defaultSchema">The default schema to resolve unqualified ECClass names within</param>
        /// <param name="schemaContext">Schema context</param>
        /// <param name="accessor">The accessor string to use.</param>
        public RelatedPropertySpecifier(IECSchema defaultSchema, object schemaContext, string accessor)
            {
            if (null == defaultSchema)
                throw ThrowingPolicy.Apply(new ArgumentNullException("defaultSchema"));

            if (string.IsNullOrEmpty(accessor))
                throw ThrowingPolicy.Apply(new ArgumentNullException("accessor"));

            // Everything after the first period is the property access string, so the class part
            // must contain no period.
            int periodIndex = accessor.IndexOf('.');

            // do basic validation now rather than let the related class specifier thrown an exception
            if (periodIndex > -1)
                {
                string relativeClassAccessor = accessor.Substring(0, periodIndex);
                // we need to get multiple pieces from this
                string[] parts = relativeClassAccessor.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);

                string direction = "";
                string originClassName = "";
                // The part count gives the layout: 3 and 5 have no origin class, 4 puts an
                // unqualified origin class first, and 7 puts a schema-qualified one first. In the
                // 4-part form "Origin:Rel:0:Target" the direction is "0", and the trimmed accessor
                // "Rel:0:Target" goes to RelatedClassSpecifier.
                if (parts.Length == 3)
                    {
                    direction = parts[1];
                    }
                else if (parts.Length == 5)
                    {
                    direction = parts[2];
                    }
                else if (parts.Length == 4)
                    {
                    direction = parts[2];
                    originClassName = parts[0];
                    // Strips the origin prefix and its colon; this assumes a single colon after
                    // it, because Split dropped empty entries.
                    relativeClassAccessor = relativeClassAccessor.Substring(originClassName.Length + 1);
                    }
                else if (parts.Length == 7)
                    {
                    direction = parts[4];
                    originClassName = parts[0] + ":" + parts[1];
                    relativeClassAccessor = relativeClassAccessor.Substring(originClassName.Length + 1);
                    }
                // Direction must be the literal "0" or "1"; any other part count leaves it "" and
                // fails here.
                if (direction != "0" && direction != "1")
                    throw ThrowingPolicy.Apply(new ArgumentException(String.Format(CultureInfo.CurrentCulture, "The accessor '{0}' does not have the related class specifier formatted correctly.", accessor)));

                m_relatedClassSpecifier = new RelatedClassSpecifier(defaultSchema, schemaContext, relativeClassAccessor);
                m_relatedPropertyAccessString = accessor.Substring(periodIndex + 1);
                // A property missing on the related class is reported with the text after the
                // period.
                m_relatedProperty = m_relatedClassSpecifier.RelatedClass[m_relatedPropertyAccessString];
                if (null == m_relatedProperty)
                    throw ThrowingPolicy.Apply(new PropertyNotFound(m_relatedClassSpecifier.RelatedClass, accessor.Substring(periodIndex + 1)));
                // Resolved last, after the related class and property are found; an empty name
                // gives a null origin class.
                m_originClass = GetOriginClass(defaultSchema, schemaContext, originClassName);
                }
            else
                throw ThrowingPolicy.Apply(new ArgumentException(String.Format(CultureInfo.CurrentCulture, "The accessor '{0}' does not have the related property specified.", accessor)));
            }

        private static IECClass GetOriginClass(IECSchema defaultSchema, object schemaContext, string originClassName)
            {
            if (String.IsNullOrEmpty(originClassName))
                {
                return null;
                }
            IECClass originClass = null;
            string[] parts = originClassName.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
            // An unqualified name is looked up in the default schema only.
            if (parts.Length == 1)
                {
                originClass = defaultSchema.GetClass(originClassName);
                }
            else
                {
                IECSchema originSchema;
                string schemaPart = parts[0];
                // A prefix equal to the default schema's name reuses that schema without calling
                // LocateSchema.
                if (defaultSchema.Name == schemaPart)
                {
                    originSchema = defaultSchema;
                }
                else
                {
                    originSchema = ECObjects.ECObjects.LocateSchema(parts[0], SchemaMatchType.Latest, null, schemaContext);
                    if (null == originSchema)
                        throw ThrowingPolicy.Apply(new SchemaNotFound(parts[0]));
                }
                originClass = originSchema.GetClass(parts[1]);
                }
            // A name that cannot be resolved throws instead of returning null, so a null result
            // here means only that there was no origin class name.
            if (null == originClass)
                throw ThrowingPolicy.Apply(new ClassNotFound(originClassName));
            return originClass;
            }

        #endregion

        #region properties

        /// <summary>
        /// Class relationship specifier - specifies a class related to the expected class
        /// </summary>
        public RelatedClassSpecifier RelatedClassSpecifier
            {
            get { return m_relatedClassSpecifier; }
            // Replacing the specifier does not update RelatedProperty or the access string, so
            // they can stop matching the new class.
            set
                {
                if (null == value)
                    throw new ArgumentError("CantBeNullExceptionMessage", "RelatedClassSpecifier");
                m_relatedClassSpecifier = value;
                }
            }

        /// <summary>
        /// Gets the relationship class that the property relates to.
        /// </summary>
        public IECRelationshipClass RelationshipClass
            {
            get
                {
                return m_relatedClassSpecifier.RelationshipClass;
                }
            }

        /// <summary>
        /// Gets the direction instances of the target class must be located in some relationship
        /// </summary>
        public RelatedInstanceDirection RelatedDirection
            {
            get
                {
                return m_relatedClassSpecifier.RelatedDirection;
                }
            }

        /// <summary>
        /// Gets the absolute related class in the Class->Relationship-RelatedClass construct
        /// </summary>
        public IECClass RelatedClass
            {
            get
                {
                return m_relatedClassSpecifier.RelatedClass;
                }
            }

        /// <summary>
        /// gets the actual property specified by <see cref="RelatedPropertyAccessor"/>
        /// </summary>
        public IECProperty RelatedProperty
            {
            get
                {
                return m_relatedProperty;
                }
            }

        /// <summary>
        /// gets the access string to the specified instance property
        /// </summary>
        public string RelatedPropertyAccessor
            {
            get
                {
                return m_relatedPropertyAccessString;
                }
            }

        /// <summary>
        /// gets the expected class expected to be related by the related instance relative to the __This instance.
        /// </summary>
        public IECClass OriginClass
            {
            get
                {
                return m_originClass;
                }
            protected set
                {
                m_originClass = value;
                }
            }

        /// <summary>
        /// returns whether the origin class is set on this instance or not.
        /// </summary>
        public bool HasOriginClass
            {
            get
                {
                return null != m_originClass;
                }
            }

        #endregion

        #region methods

        /// <summary>
        /// Formats a specifier string using the current relationship and property - fully qualified.
        /// </summary>
        public override string ToString()
            {
            return ToString(true);
            }

        /// <summary>
        /// Formats a specifier string using the current relationship and property.
        /// </summary>
        /// <param name="fullyQualified">If true, the formatted name is fully qualified</param>
        public string ToString(bool fullyQualified)
            {
            // With no origin class the direction comes from the specifier; with one, the direction
            // is recomputed from the relationship's source.
            if (null == OriginClass)
                {
                return FormatSpecifierString(RelationshipClass, RelatedDirection, RelatedClass, RelatedPropertyAccessor, fullyQualified);
                }
            else
                {
                return FormatSpecifierString(OriginClass, RelationshipClass, RelatedClass, RelatedPropertyAccessor, fullyQualified);
                }
            }

        /// <summary>
        /// Formats this parameter value into a known format string.
        /// </summary>
        /// <param name="relationshipClass">The relationship class of the related property.</param>
        /// <param name="relatedProperty">The property of the relationship to expose.</param>
        /// <param name="fullyQualified">If true, the related class is fully qualified.</param>
        public static string FormatSpecifierString(IECRelationshipClass relationshipClass, RelatedInstanceDirection relatedInstanceDirection, IECClass relatedClass, IECProperty relatedProperty, bool fullyQualified)
            {
            return FormatSpecifierString(relationshipClass, relatedInstanceDirection, relatedClass, relatedProperty.Name, fullyQualified);
            }

        /// <summary>
        /// Formats this parameter value into a known format string.
        /// </summary>
        /// <param name="relationshipClass">The relationship class of the related property.</param>
        /// <param name="relatedPropertyAccessor">The property of the relationship to expose.</param>
        /// <param name="fullyQualified">If true, the formatted name is fully qualified</param>
        public static string FormatSpecifierString(IECRelationshipClass relationshipClass, RelatedInstanceDirection relatedInstanceDirection, IECClass relatedClass, string relatedPropertyAccessor, bool fullyQualified)
            {
            if (null == relationshipClass)
                throw ThrowingPolicy.Apply(new ArgumentNullException("relationshipClass"));

            if (null == relatedClass)
                throw ThrowingPolicy.Apply(new ArgumentNullException("relatedClass"));

            if (String.IsNullOrEmpty(relatedPropertyAccessor))
                throw ThrowingPolicy.Apply(new ArgumentNullException("relatedPropertyAccessor"));

            if (fullyQualified)
                {
                // The fully qualified form passes the class objects so RelatedClassSpecifier can
                // include schema names; otherwise only bare names are used.
                return RelatedClassSpecifier.FormatString(relationshipClass, relatedInstanceDirection, relatedClass) + "." + relatedPropertyAccessor;
                }
            else
                {
                return RelatedClassSpecifier.FormatString(relationshipClass.Name, relatedInstanceDirection, relatedClass.Name) + "." + relatedPropertyAccessor;
                }
            }


        /// <summary>
        /// Formats this parameter value into a known format string.
        /// </summary>
        /// <param name="originClass">The origin class this property was relative to.</param>
        public static string FormatSpecifierString(IECClass originClass, IECRelationshipClass relationshipClass, IECClass relatedClass, IECProperty relatedProperty, bool fullyQualified)
            {
            return FormatSpecifierString(originClass, relationshipClass, relatedClass, relatedProperty.Name, fullyQualified);
            }

        /// <summary>
        /// Formats this parameter value into a known format string.
        /// </summary>
        /// <param name="originClass">The origin class this property was relative to.</param>
        /// <param name="fullyQualified">If true, the formatted name is fully qualified</param>
        public static string FormatSpecifierString(IECClass originClass, IECRelationshipClass relationshipClass, IECClass relatedClass, string relatedPropertyAccessor, bool fullyQualified)
            {
            // TFS#307019: we must include relationship, origin class, relationship direction, and related class in the accessor.
            if (null == originClass)
                throw ThrowingPolicy.Apply(new ArgumentNullException("originClass"));

            if (null == relationshipClass)
                throw ThrowingPolicy.Apply(new ArgumentNullException("relationshipClass"));

            if (null == relatedClass)
                throw ThrowingPolicy.Apply(new ArgumentNullException("relatedClass"));

            if (String.IsNullOrEmpty(relatedPropertyAccessor))
                throw ThrowingPolicy.Apply(new ArgumentNullException("relatedPropertyAccessor"));

            // ok - we have to get the direction
            RelatedInstanceDirection direction = GetRelatedInstanceDirection(originClass, relationshipClass);

            // Produces "Origin:" followed by the relationship form, and when fully qualified
            // "Schema:Origin:" before that, which matches the 4- and 7-part layouts the parsing
            // constructor accepts.
            string fString = originClass.Name + ":" + FormatSpecifierString(relationshipClass, direction, relatedClass, relatedPropertyAccessor, fullyQualified);
            if (fullyQualified)
                fString = originClass.Schema.Name + ":" + fString;
            return fString;
            }

        private static RelatedInstanceDirection GetRelatedInstanceDirection(IECClass originClass, IECRelationshipClass relationshipClass)
            {
            // Any class the source does not support gives Backward, even if the target does not
            // support it either.
            if (relationshipClass.Source.SupportsClass(originClass))
                return RelatedInstanceDirection.Forward;
            else
                return RelatedInstanceDirection.Backward;
            }

        #endregion
        }
    }
