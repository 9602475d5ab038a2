namespace Bentley.MicroStation.Print
    {
    using Bentley.ECObjects.Schema;
    using Bentley.ECObjects.Lightweight;
    using Bentley.ECObjects.UI;

    /// <summary>
    /// Helper class that creates and returns the Lightweight Class for a dummy CAD PrintDefinition type.
    /// </summary>
    public sealed class DummyCadPrintDefinitionLwClass
        {
        /// <summary> Create a new CadPrintDefinition Lightweight Class based on the extensions and saving changes to the corresponding strong or weak type as needed. </summary>
        /// <param name="isPublicSchema">true if the schema is public.</param>
        /// <param name="schema">The SchemaInfo instance representing the schema.</param>
        /// <param name="basePrintDefinitionClass">The base print definition class.</param>
        /// <returns>The newly created CadPrintDefinition Lightweight Class.</returns>
        public static LightweightClass CreateLwClass (bool isPublicSchema, IECSchema schema, LightweightClass basePrintDefinitionClass)
            {
            string                  propertyName;
            LightweightProperty     lwProperty;
            LightweightClass        lwClass;

            // The class is registered under the CAD class name, so these properties appear like a
            // real CAD definition's.
            lwClass = new LightweightClass("CadPrintDefinition", basePrintDefinitionClass);

            LightweightStringType   lwTypeForStrings = PrintSetItemLwClass.CreateLwStringType();

            // Master Model name of the PrintDefinition
            propertyName = "MasterModelName";
            lwProperty = new LightweightProperty(propertyName, lwTypeForStrings, propertyName);
            if (isPublicSchema)
                {
                lwProperty.DisplayLabel = PrintFoundationResources.GetDisplayLabel(propertyName);
                // The priority orders MasterModelName in the pane. It comes after SheetName at
                // 200203 and just before the Query properties at 200210 and above.
                ECPropertyPane.SetPriority (lwProperty, 200205);
                }
    
            lwClass.Add(lwProperty);

            // Sheet name of the PrintDefinition
            propertyName = "SheetName";
            lwProperty = new LightweightProperty(propertyName, lwTypeForStrings, propertyName);
            if (isPublicSchema)
                {
                lwProperty.DisplayLabel = PrintFoundationResources.GetDisplayLabel(propertyName);
                ECPropertyPane.SetPriority (lwProperty, 200203);
                }
    
            lwClass.Add(lwProperty);

            return lwClass;
            }
        }
    }
