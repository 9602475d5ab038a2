using System.Windows.Forms;

using Bentley.ECObjects;
using Bentley.ECObjects.Lightweight;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.UI;

using Bentley.Geometry;
using Bentley.Properties;         

namespace Bentley.MicroStation.Print     
    {
    /// <summary>
    /// Class containing static functions to create a PrintDefinition Lw class
    /// </summary>
    /// <remarks>
    /// Do not change the class and properties names as MicroStation print definition is built off of them.
    /// </remarks>
    public sealed class PrintDefinitionLwClass
        {
        /// <summary>
        /// Add PrintDefinition properties
        /// </summary>
        /// <param name="isPublicSchema">true indicates public schema, false indicates local schema</param> 
        /// <param name="printSetItemClass">The PrintSetItem class which the PrintDefinition class should derive from.</param> 
        /// <param name="fileSpecClass">The FileSpec class.</param> 
        /// <returns>A print definition class</returns>
        public static LightweightClass CreatePrintDefinitionLwClass (bool isPublicSchema, LightweightClass printSetItemClass, LightweightClass fileSpecClass)
            {
            LightweightProperty prop;
            string propertyName;
            
            // PrintDefinition derives from PrintSetItem, so it inherits Name and, in the local
            // schema, Key and CustomProperties; the class name string must stay as is because
            // print definitions are looked up by it.
            LightweightClass printDefinitionClass = new LightweightClass("PrintDefinition", printSetItemClass);

            // The boolean type is created but no property below uses it.
            var boolType    = PrintSetItemLwClass.CreateLwBooleanType();
            var intType     = PrintSetItemLwClass.CreateLwIntegerType();         
            LightweightStringType strType = PrintSetItemLwClass.CreateLwStringType();

            // The public schema carries display labels, pane priorities and folder numbering for
            // the property pane; the local schema gets only the stored properties and a
            // FileSpec-typed source.
            if (isPublicSchema)
                {
                // UI context information. Not used by foundation print definition
                propertyName = "ParentFolderName";
                prop = new LightweightProperty(propertyName, strType, propertyName);
                prop.DisplayLabel = PrintFoundationResources.GetDisplayLabel(propertyName);
                // Pane priorities fall from 300505 to 300480 down this method, so the pane shows
                // properties in that order; a new property must take a free value in that range to
                // land where intended.
                ECPropertyPane.SetPriority(prop, 300505);  
                printDefinitionClass.Add (prop); 
                
                // UI context information. Not used by foundation print definition
                propertyName = "FolderPrintDefNumber";
                // FolderPrintDefNumber, FolderPrintDefCount and FolderPrintDefCountR are plain
                // integers with no range set here; the schema leaves their meaning to whoever
                // fills them in.
                prop = new LightweightProperty(propertyName, intType, propertyName);
                prop.DisplayLabel = PrintFoundationResources.GetDisplayLabel(propertyName);
                ECPropertyPane.SetPriority(prop, 300500);  
                printDefinitionClass.Add (prop);

                // UI context information. Not used by foundation print definition
                propertyName = "FolderPrintDefCount";
                prop = new LightweightProperty(propertyName, intType, propertyName);
                prop.DisplayLabel = PrintFoundationResources.GetDisplayLabel(propertyName);
                ECPropertyPane.SetPriority(prop, 300498);  
                printDefinitionClass.Add (prop);
      
                // UI context information. Not used by foundation print definition
                propertyName = "FolderPrintDefCountR";
                prop = new LightweightProperty(propertyName, intType, propertyName);
                prop.DisplayLabel = PrintFoundationResources.GetDisplayLabel(propertyName);
                ECPropertyPane.SetPriority(prop, 300497); 
                printDefinitionClass.Add (prop);
                
                // UI context information. Not used by foundation print definition
                propertyName = "SetPrintDefNumber";
                prop = new LightweightProperty(propertyName, intType, propertyName);
                prop.DisplayLabel = PrintFoundationResources.GetDisplayLabel(propertyName);
                ECPropertyPane.SetPriority(prop, 300495);  
                printDefinitionClass.Add (prop);

                // Sequence has no comment marking it UI-only, unlike its neighbours, yet it is
                // still added only to the public schema.
                propertyName = "Sequence";
                prop = new LightweightProperty(propertyName, intType, propertyName);
                prop.DisplayLabel = PrintFoundationResources.GetDisplayLabel(propertyName);
                ECPropertyPane.SetPriority(prop, 300493);  
                printDefinitionClass.Add (prop);
                }

            // UserWorkspace and ProjectWorkspace exist in both schemas; only the label and
            // priority depend on the schema kind.
            propertyName = "UserWorkspace";
            prop = new LightweightProperty(propertyName, strType, propertyName);
            if (isPublicSchema)
                {
                // UI context information. Not used by foundation print definition
                prop.DisplayLabel = PrintFoundationResources.GetDisplayLabel(propertyName);
                ECPropertyPane.SetPriority(prop, 300490);  
                }
            printDefinitionClass.Add (prop);

            propertyName = "ProjectWorkspace";
            prop = new LightweightProperty(propertyName, strType, propertyName);
            if (isPublicSchema)
                {
                // UI context information. Not used by foundation print definition
                prop.DisplayLabel = PrintFoundationResources.GetDisplayLabel(propertyName);
                ECPropertyPane.SetPriority(prop, 300485); 
                }
            printDefinitionClass.Add (prop);

            if (isPublicSchema)
                {
                // The public schema exposes the source as a plain file name string so the pane can
                // use a file name editor.
                propertyName = "SourceFile";
                prop = new LightweightProperty(propertyName, strType, propertyName);
                prop.DisplayLabel = PrintFoundationResources.GetDisplayLabel(propertyName);
                ECPropertyPane.SetPriority(prop, 300480);  
                // The extended type makes the pane treat the string as a file name rather than
                // free text.
                ECPropertyPane.SetExtendedType(prop, FileNameConverter.FileNameExtendedType); 
                printDefinitionClass.Add (prop);
                }
            else
                {
                // add the fspec class to the custom lw class
                propertyName = "SourceFspec";
                // fileSpecClass is used only in this branch; in the public schema it is ignored.
                prop = new LightweightProperty(propertyName, fileSpecClass, propertyName);
                printDefinitionClass.Add(prop);
                }

            return printDefinitionClass;
            }
        }
    }
