namespace Bentley.MicroStation.Print
    {
    using Bentley.ECObjects.Schema;
    using Bentley.ECObjects.Lightweight;
    using Bentley.ECObjects.UI;

    /// <summary>
    ///  Helper class that creates and returns the Lightweight Class for a Query PrintDefinition type.
    /// </summary>
    public sealed class QueryPrintDefinitionLwClass
        {
        /// <summary> Create a new QueryPrintDefinition Lightweight Class based on the extensions and saving changes to the corresponding strong or weak type as needed. </summary>
        /// <param name="isPublicSchema">true if the schema is public.</param>
        /// <param name="schema">The SchemaInfo instance representing the schema.</param>
        /// <param name="basePrintDefinitionClass">The base print definition class.</param>
        /// <returns>The newly created QueryPrintDefinition Lightweight Class.</returns>
        public static LightweightClass CreateLwClass (bool isPublicSchema, IECSchema schema, LightweightClass basePrintDefinitionClass)
            {
            string                  propertyName;
            LightweightProperty     lwProperty;
            LightweightClass        lwClass;

            // The base class is passed in, so the Query class inherits every property of the
            // common print definition class and adds only the two below.
            lwClass = new LightweightClass("QueryPrintDefinition", basePrintDefinitionClass);
    
            // A single string type instance is shared by both properties.
            LightweightStringType   lwTypeForStrings = PrintSetItemLwClass.CreateLwStringType();

            propertyName = "ModelName";
            lwProperty = new LightweightProperty(propertyName, lwTypeForStrings, propertyName);    
            // Display labels and pane priorities are set only for the public schema. The internal
            // schema gets bare properties named by their access string.
            if (isPublicSchema)
                {
                lwProperty.DisplayLabel = PrintFoundationResources.GetDisplayLabel(propertyName);
                // The priority orders ModelName in the property pane; it sits just after
                // PrintStyleName at 200210.
                ECPropertyPane.SetPriority(lwProperty, 200215);
                }
    
            lwClass.Add(lwProperty);

            propertyName = "PrintStyleName";
            lwProperty = new LightweightProperty(propertyName, lwTypeForStrings, propertyName);
            if (isPublicSchema)
                {
                lwProperty.DisplayLabel = PrintFoundationResources.GetDisplayLabel(propertyName);
                ECPropertyPane.SetPriority(lwProperty, 200210);
                }
    
            lwClass.Add(lwProperty);

            return lwClass;
            }
        }
    }
