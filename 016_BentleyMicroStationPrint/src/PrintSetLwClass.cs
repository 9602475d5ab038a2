namespace Bentley.MicroStation.Print
{
    using System;
    using Bentley.ECObjects.Lightweight;
    using Bentley.ECObjects.Schema;
    using Bentley.ECObjects.UI;

    /// <summary>
    /// Encapsulates the PrintSet lightweight class.  Its instances are serialized as the PrintSet print set item.
    /// </summary>
    internal sealed class PrintSetLwClass
    {
        #region Methods
        
        /// <summary>
        /// Creates the PrintSet lightweight class
        /// </summary>
        /// <param name="isPublicSchema">True to create the class to only have properties that are shown in Designer, false to
        /// create all the internal working class properties.</param>
        /// <param name="folderClass">The Folder lightweight class which is the base class for the PrintSet</param>
        /// <param name="fileSpecClass">The FileSpec lightweight class</param>
        /// <returns>The created PrintSet lightweight class</returns>
        public static LightweightClass CreatePrintSetLwClass(bool isPublicSchema, LightweightClass folderClass, LightweightClass fileSpecClass)
        {
            String propName;
            LightweightProperty prop;

            // PrintSet derives from the Folder class, so it inherits every Folder property and
            // only the print-specific ones are added here.
            LightweightClass lwClass = new LightweightClass("PrintSet", folderClass);
            // A single integer type and a single string type are shared by all properties of this
            // class.
            LightweightInt32Type lwIntegerType = PrintSetItemLwClass.CreateLwIntegerType();
            LightweightStringType lwStringType = PrintSetItemLwClass.CreateLwStringType();

            // Public properties shown in Designer for all PrintSet
            if (isPublicSchema)
            {
                // In the public schema the printer configuration is a plain string, shown as a
                // file name. The internal schema instead keeps a whole FileSpec struct under a
                // different property name.
                propName = "PrinterConfigurationFile";

                prop = new LightweightProperty(propName, lwStringType, propName);
                prop.DisplayLabel = PrintFoundationResources.GetDisplayLabel(propName);
                // The priorities fall in steps of 10 (300800, 300790, 300780), which sets the
                // display order of these properties in Designer.
                ECPropertyPane.SetPriority(prop, 300800);

                // Normally FileName properties will get this ExtendedType because of their name, otherwise we can specify that we want an extended type control for file selection.
                ECPropertyPane.SetExtendedType(prop, Bentley.Properties.FileNameConverter.FileNameExtendedType);
                lwClass.Add(prop);
            }
            else // Internal working properties
            {
                // This name differs from the public PrinterConfigurationFile, so the two schemas
                // never share a property for the printer configuration.
                propName = "PrinterConfigurationFspec"; // Internal name, but storage stores the full FileSpec class as a struct property

                prop = new LightweightProperty(propName, fileSpecClass, propName);
                lwClass.Add(prop);
            }

            // PrintFileExtension and SystemPrinterName exist in both schemas; only the public one
            // gives them a display label and a priority.
            propName = "PrintFileExtension"; // Internal name

            prop = new LightweightProperty(propName, lwStringType, propName);
            if (isPublicSchema)
            {
                prop.DisplayLabel = PrintFoundationResources.GetDisplayLabel(propName);
                ECPropertyPane.SetPriority(prop, 300790);
            }
            lwClass.Add(prop);

            propName = "SystemPrinterName";

            prop = new LightweightProperty(propName, lwStringType, propName);
            if (isPublicSchema)
            {
                prop.DisplayLabel = PrintFoundationResources.GetDisplayLabel(propName);
                ECPropertyPane.SetPriority(prop, 300780);
            }
            lwClass.Add(prop);
            
            // Internal working properties
            if (!isPublicSchema)
            {
                // Everything below is added only to the internal working class, so the public
                // Designer schema never shows these properties.
                propName = "PrinterConfigurationType"; // Internal name
                
                prop = new LightweightProperty(propName, lwIntegerType, propName);
                lwClass.Add(prop);
            }

            // These properties only account for the expression type of FileOutput
            if (!isPublicSchema)
            {
                // The OutputFname properties follow one pattern: an expression string, an integer
                // expression type, an integer standard value and a name string.
                propName = "OutputFnameExpr"; // Internal name

                prop = new LightweightProperty(propName, lwStringType, propName);
                lwClass.Add(prop);
            }

            if (!isPublicSchema)
            {
                propName = "OutputFnameExprType"; // Internal name
                
                prop = new LightweightProperty(propName, lwIntegerType, propName);
                lwClass.Add(prop);
            }
            
            // These properties only account for the Standard type of FileOutput
            if (!isPublicSchema)
            {
                propName = "OutputFnameExprStd"; // Internal name
                
                prop = new LightweightProperty(propName, lwIntegerType, propName);
                lwClass.Add(prop);
            }

            // These properties only account for the Named type of FileOutput
            if (!isPublicSchema)
            {
                propName = "OutputFnameExprName"; // Internal name

                prop = new LightweightProperty(propName, lwStringType, propName);
                lwClass.Add(prop);
            }
     
            // These properties only account for the expression type of CadPrintDefinition
            if (!isPublicSchema)
            {
                // The PrintDefName properties repeat the same four-property pattern as the
                // OutputFname properties.
                propName = "PrintDefNameExpr"; // Internal name

                prop = new LightweightProperty(propName, lwStringType, propName);
                lwClass.Add(prop);
            }

            if (!isPublicSchema)
            {
                propName = "PrintDefNameExprType"; // Internal name
                
                prop = new LightweightProperty(propName, lwIntegerType, propName);
                lwClass.Add(prop);
            }
            
            // These properties only account for the Standard type of CadPrintDefinition
            if (!isPublicSchema)
            {
                propName = "PrintDefNameExprStd"; // Internal name
                
                prop = new LightweightProperty(propName, lwIntegerType, propName);
                lwClass.Add(prop);
            }

            // These properties only account for the Named type of CadPrintDefinition
            if (!isPublicSchema)
            {
                propName = "PrintDefNameExprName"; // Internal name

                prop = new LightweightProperty(propName, lwStringType, propName);
                lwClass.Add(prop);
            }
            
            return lwClass;
        }
        #endregion // Methods
    }
}
