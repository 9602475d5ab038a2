using Bentley.ECObjects.Schema;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Bentley.ECObjects;

namespace Bentley.OgrUtility
{
    /// <summary>
    /// Builds a text form of EC classes and properties in a fixed order, then hashes it with SHA-1.
    /// This lets a change be detected by comparing hex strings. Any change to the serialized format
    /// changes every stored hash.
    /// </summary>
    public static class ECHashCalculator
    {

        /// <summary>
        /// Controls what parts of the EC Classes are included in the hash.
        /// </summary>
        public class Options
        {
            public Options()
            {
                // These defaults decide the hash. Changing them changes the result for callers
                // that never set options. UseCustomAttributes is not read by any serializer shown
                // here.
                m_useDescriptionFields = true;
                m_useCustomAttributes = false;
                m_includeClassNamesInHash = true;
            }

            private bool m_useDescriptionFields;

            /// <summary>
            /// Use the description fields (DisplayLabel and Description) to include as part of the
            /// SHA-1 hash.
            /// </summary>
            public bool UseDescriptionFields
            {
                set { m_useDescriptionFields = value; }
                get { return m_useDescriptionFields; }
            }

            private bool m_includeClassNamesInHash;

            /// <summary>
            /// Include the class names as part of the SHA-1 hash.
            /// </summary>
            public bool IncludeClassNamesInHash
            {
                set { m_includeClassNamesInHash = value; }
                get { return m_includeClassNamesInHash; }
            }

            private bool m_useCustomAttributes;

            /// <summary>
            /// Use CustomAttributeContainer defined in an EC Class when calculating the hash.
            /// </summary>
            public bool UseCustomAttributes
            {
                set { m_useCustomAttributes = value; }
                get { return m_useCustomAttributes; }
            }
        }

        /// <summary>
        /// One shared instance is used. HashAlgorithm.ComputeHash is not thread safe, so calls to it
        /// are serialized with a lock.
        /// </summary>
        static private HashAlgorithm hash = new SHA1CryptoServiceProvider();

        /// <summary>
        /// Compute a SHA-1 hash of the contents of an IECSchema. 
        /// 
        /// Each class is serialized starting with the class name and subclassification traits
        /// followed by the base classes and then each property in alphabetical order.
        /// Each serialized class is followed by a new line character.
        /// </summary>
        /// <remarks>
        /// </remarks>
        /// <param name="iecSchema"></param>
        /// <returns></returns>
        public static String GetHash(IECSchema iecSchema, ECHashCalculator.Options options)
        {
            StringWriter sw = new StringWriter();
            SerializeClasses(iecSchema.GetClasses(), sw, options);
            return CalculateHash(sw);
        }

        /// <summary>
        /// Compute a SHA-1 hash of the contents of a set of IECClasses. 
        /// 
        /// Each class is serialized starting with the class name and subclassification traits
        /// followed by the base classes and then each property in alphabetical order.
        /// Each serialized class is followed by a new line character.
        /// </summary>
        /// <remarks>
        /// </remarks>
        /// <param name="iecClasses"></param>
        /// <returns></returns>
        public static String GetHash(IEnumerable<IECClass> iecClasses, ECHashCalculator.Options options)
        {
            StringWriter sw = new StringWriter();
            SerializeClasses(iecClasses, sw, options);
            return CalculateHash(sw);
        }

        /// <summary>
        /// Compute a SHA-1 hash of the contents of an IECClass. 
        /// </summary>
        /// <remarks>
        /// </remarks>
        /// <param name="iecClass"></param>
        /// <returns></returns>
        public static String GetHash(IECClass iecClass, ECHashCalculator.Options options)
        {
            StringWriter sw = new StringWriter();
            SerializeClass(iecClass, sw, options);
            return CalculateHash(sw);
        }

        /// <summary>
        /// Compute a SHA-1 hash of the contents of an IECProperty. 
        /// </summary>
        /// <remarks>
        /// </remarks>
        /// <param name="iecProperty"></param>
        /// <returns></returns>
        public static String GetHash(IECProperty iecProperty, ECHashCalculator.Options options)
        {
            StringWriter sw = new StringWriter();
            SerializeProperty(iecProperty, sw, options);
            return CalculateHash(sw);
        }

        private static void SerializeProperty(IECProperty iecProperty, StringWriter sw, ECHashCalculator.Options options)
        {
            // '%' separates fields so that neighbouring values cannot run together. A name or
            // label that contains '%' could still make two inputs serialize the same.
            sw.Write("%" + iecProperty.Name + "%");
            //For performance reasons we do not want to factor in descriptive information in the hash.
            if (options.UseDescriptionFields)
            {
                sw.Write(iecProperty.DisplayLabel + "%");
                sw.Write(iecProperty.Description + "%");
            }
            sw.Write((iecProperty.IsReadOnly ? 1 : 0) + "%");
            // This tests the property object, not its Type. Array-ness is still captured by
            // SerializeType through the element type and occurrence bounds.
            sw.Write((iecProperty is IECArrayType ? 1 : 0) + "%");
            SerializeType(iecProperty.Type, sw, options);
        }

        private static void SerializeType(IECType iecType, StringWriter sw, ECHashCalculator.Options options)
        {
            if (iecType is IECArrayType)
            {
                IECArrayType arrayType = iecType as IECArrayType;
                sw.Write(arrayType.ElementType.Name + "%");
                sw.Write(arrayType.MinOccurs + "%");
                sw.Write(arrayType.MaxOccurs + "%");
            }
            else
            {
                sw.Write(iecType.Name + "%");
            }
        }

        private static void SerializeRelationshipConstraint(IECRelationshipConstraint iecRelationshipConstraint, StringWriter sw, ECHashCalculator.Options options)
        {
            if (0 != iecRelationshipConstraint.GetClassCount())
            {
                List<string> classes = new List<string>();
                foreach (IECRelationshipConstraintClass constraintClass in iecRelationshipConstraint.GetClasses())
                    classes.Add(constraintClass.Class.Name);
                // Constraint class names are sorted, so the order they are declared in does not
                // change the hash.
                classes.Sort();
                foreach (string s in classes)
                    sw.Write(s + " ");
            }
            bool unbounded = iecRelationshipConstraint.Cardinality.IsUpperLimitUnbounded();
            // The upper limit is written only when bounded. The flag before it keeps an unbounded
            // limit distinct from any number.
            sw.Write("$" + (unbounded ? 1 : 0) + "$");
            sw.Write(iecRelationshipConstraint.Cardinality.LowerLimit + "$");
            if (!unbounded)
            {
                sw.Write(iecRelationshipConstraint.Cardinality.UpperLimit);
            }
            sw.Write("$" + (iecRelationshipConstraint.IsPolymorphic ? 1 : 0) + "$");
            sw.Write((iecRelationshipConstraint.IsMultiple ? 1 : 0) + "$");

            //For performance reasons we do not want to factor in descriptive information in the hash.
            if (options.UseDescriptionFields)
            {
                sw.Write(iecRelationshipConstraint.RoleLabel);
            }
        }

        private static void SerializeClass(IECClass iecClass, StringWriter sw, ECHashCalculator.Options options)
        {
            if (options.IncludeClassNamesInHash)
            {
                sw.Write("@" + iecClass.Name + "@");
            }
            sw.Write((iecClass.IsCustomAttribute ? 1 : 0) + "@");
            sw.Write((iecClass.IsDomainClass ? 1 : 0) + "@");
            sw.Write((iecClass.IsStruct ? 1 : 0) + "@");

            //For performance reasons we do not want to factor in descriptive information in the hash.
            if (options.UseDescriptionFields)
            {
                //For performance reasons we do not want to factor in descriptive information in the hash.
                sw.Write(iecClass.DisplayLabel + "@");
                sw.Write(iecClass.Description + "@");
            }
            if (iecClass is IECRelationshipClass)
            {
                IECRelationshipClass relClass = iecClass as IECRelationshipClass;
                sw.Write("#" + relClass.Strength + "#");
                sw.Write(relClass.StrengthDirection + "#");
                sw.Write((relClass.IsExplicit ? 1 : 0) + "#");
                SerializeRelationshipConstraint(relClass.Source, sw, options);
                sw.Write("#");
                SerializeRelationshipConstraint(relClass.Target, sw, options);
                sw.Write("#");
            }

            sw.Write("@");
            // Base class names are sorted and space-separated, and '@' marks each side. No base
            // classes gives "@@".
            if (iecClass.HasBaseClasses)            
            {
                List<string> baseNames = new List<string>();
                foreach (IECClass baseClass in iecClass.BaseClasses)
                    baseNames.Add(baseClass.Name);
                baseNames.Sort();
                foreach (string s in baseNames)
                    sw.Write(s + " ");
            }
            sw.Write("@");
            List<IECProperty> propList = new List<IECProperty>();
            foreach (IECProperty iecProperty in iecClass)
            {
                propList.Add(iecProperty);
            }
            // Depends on IECProperty's own comparison for a stable order. If it does not compare
            // by name, equal schemas could hash differently.
            propList.Sort();
            foreach (IECProperty iecProperty in propList)
            {
                SerializeProperty(iecProperty, sw, options);
            }
        }

        private static void SerializeClasses(IEnumerable<IECClass> iecClasses, StringWriter sw, ECHashCalculator.Options options)
        {
            SortedList<string, IECClass> classList = new SortedList<string,IECClass>();
            foreach (IECClass iecClass in iecClasses)
            {
                // SortedList orders classes by name and throws ArgumentException if two classes
                // share a name.
                classList.Add(iecClass.Name, iecClass);
            }
            foreach (string name in classList.Keys)
            {
                SerializeClass(classList[name], sw, options);
                // The newline separates classes, so properties cannot run over into the next
                // class.
                sw.Write("\n");
            }
        }

        private static String CalculateHash(StringWriter sw)
        {
            // StringWriter reports UTF-16 (Encoding.Unicode), so the hash is over UTF-16 bytes.
            // Changing the encoding changes every hash.
            byte[] Hash;
            lock (hash)
            {
                Hash = hash.ComputeHash(sw.Encoding.GetBytes(sw.ToString()));
            }
            // Gives 40 uppercase hex characters, since the 20 SHA-1 bytes appear as "AB-CD-..."
            // with the dashes removed.
            return BitConverter.ToString(Hash).Replace("-", "");
        }
    }
}
