using Bentley.ECObjects.Schema;
using Bentley.ECObjects;
using Bentley.ECObjects.Lightweight;
using Bentley.Print;

namespace Bentley.MicroStation.Print
    {
    /// <summary>
    /// The factory class called by DeserializeXml.
    /// </summary>
    public class PrintSetSchemaFactory : IECSchemaFactory
        {
        /// <summary>
        /// Creates an IECSchema object.
        /// </summary>
        /// <param name="schemaName">The name of the schema.</param>
        /// <param name="versionMajor">The major version number.</param>
        /// <param name="versionMinor">The minor version number.</param>
        /// <param name="nameSpacePrefix">The namespace prefix.</param>
        /// <returns>An instance of IECSchema.</returns>
        public IECSchema CreateSchema (string schemaName, int versionMajor, int versionMinor, string nameSpacePrefix)
            {
            return new ECSchema (schemaName, versionMajor, versionMinor, nameSpacePrefix);
            }

        /// <summary>
        /// Creates an IECClass object.
        /// </summary>
        /// <param name="schema">The schema the class will be added to.</param>
        /// <param name="className">The name of the class.</param>
        /// <param name="baseClass">The base class for this class.</param>
        /// <param name="isStruct">Indicates if this is a struct class.</param>
        /// <returns>An instance of IECClass.</returns>
        public IECClass CreateClass (IECSchema schema, string className, IECClass baseClass, bool isStruct)
            {
            IECClass newBaseClass = null;
            // The inheritance chain is fixed here by class name and the base class passed in is
            // ignored. Other names get no base, and a base that is not yet in the schema comes
            // back as null.
            if (className == "PrintSet")
                newBaseClass = schema.GetClass("Folder");
            else if (className == "Folder")
                newBaseClass = schema.GetClass("PrintSetItem");
            else if (className == "PrintDefinition")
                newBaseClass = schema.GetClass("PrintSetItem");
            else if (className == "CadPrintDefinition")
                newBaseClass = schema.GetClass("PrintDefinition");
            else if (className == "QueryPrintDefinition")
                newBaseClass = schema.GetClass("PrintDefinition");
                
            return new LightweightClass (className, newBaseClass, isStruct);
            }

        /// <summary>
        /// Creates an IECRelationshipClass object.
        /// </summary>
        /// <param name="schema">The schema the class will be added to.</param>
        /// <param name="className">The name of the class.</param>
        /// <param name="baseClass">The base class for this class.</param>
        /// <returns>An instance of IECRelationshipClass.</returns>
        public IECRelationshipClass CreateRelationshipClass (IECSchema schema, string className, IECClass baseClass)
            {
            return new ECRelationshipClass (className, baseClass);
            }

        /// <summary>
        /// Creates an IECProperty object.
        /// </summary>
        /// <param name="ecClass">The parent class the property belongs to.</param>
        /// <param name="propertyName">The name of the property.</param>
        /// <param name="propertyType">The type of the property.</param>
        /// <returns>An instance of IECProperty.</returns>
        public IECProperty CreateProperty (IECClass ecClass, string propertyName, IECType propertyType)
            {
            IECLightweightType lwPropType = null;
            
            // Only the three named arrays are mapped. Any other array property leaves lwPropType
            // null, and no property is created for it.
            if (propertyType is ECArrayType)
                {
                if (propertyName == "CustomProperties")
                    {
                    IECClass printSetStruct = ecClass.Schema.GetClass("CustomProperty");
                    lwPropType = PrintSetItemLwClass.CreateLwArrayType((IECLightweightType) printSetStruct);
                    }
                else if (propertyName == "LevelOverrides")
                    {
                    IECClass levelOverridesStruct = ecClass.Schema.GetClass("LevelOverride");
                    lwPropType = PrintSetItemLwClass.CreateLwArrayType((IECLightweightType) levelOverridesStruct);
                    }
                else if (propertyName == "ReferenceOverrides")
                    {
                    IECClass referenceOverriesStruct = ecClass.Schema.GetClass("ReferenceOverride");
                    lwPropType = PrintSetItemLwClass.CreateLwArrayType((IECLightweightType) referenceOverriesStruct);
                    }
                }
            else if (propertyType == ECObjects.ECObjects.IntegerType)
                lwPropType = PrintSetItemLwClass.CreateLwIntegerType ();
            else if (propertyType == ECObjects.ECObjects.LongType)
                lwPropType = PrintSetItemLwClass.CreateLwInt64Type ();
            else if (propertyType == ECObjects.ECObjects.BooleanType)
                lwPropType = PrintSetItemLwClass.CreateLwBooleanType ();
            else if (propertyType == ECObjects.ECObjects.StringType)
                lwPropType = PrintSetItemLwClass.CreateLwStringType ();
            else if (propertyType == ECObjects.ECObjects.BinaryType)
                lwPropType = PrintSetItemLwClass.CreateLwBinaryType ();
            else if (propertyType == ECObjects.ECObjects.DoubleType)
                lwPropType = PrintSetItemLwClass.CreateLwDoubleType ();
            else
                lwPropType = (IECLightweightType) propertyType;

            if (null == lwPropType)
                return null;

            // use the property name as external accessor name
            return new LightweightProperty (propertyName, lwPropType, propertyName);
            }
        }
    }
