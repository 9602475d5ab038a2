using System;

using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace Bentley.MicroStation.Print    {
    // ---------------------------------------------------------------------------
    /// <summary> 
    /// Implements the ICadPrintStyleSection interface class to support interaction with a XAIF print definition           
    /// </summary>
    // ---------------------------------------------------------------------------
    public partial class CadPrintStyleSection : ICadPrintStyleSection, IInternalPrintStyleSection  {        
        #region ICadPrintStyleSection xml creation methods

        /// <summary> Creates an XML node for a node that contains text.  Doesn't append to any XmlNode. Meant for reusage with other XmlNodes that do </summary>
        /// <param name="xmlDoc"> [required][in] XmlDocument used to create the node </param>
        /// <param name="fragmentName"> [required][in] Name of the node that will contain the text </param>
        /// <param name="fragmentData"> [required][in] Text to be assigned to the xml node </param>
        /// <returns> the newly created XmlDocumentFragment containing the converted XML </returns>
        public XmlDocumentFragment  CreateTextXmlFragment (XmlDocument xmlDoc, string fragmentName, string fragmentData)   {

            
            // Returns null instead of throwing when any argument is null. Callers that pass the
            // result to AppendChild need to handle that case.
            if (xmlDoc == null  || fragmentName == null || fragmentData == null)    {
                return null;
            }

            //  Create the document fragment and add the xml                        
            XmlDocumentFragment xmlFragment  = xmlDoc.CreateDocumentFragment();
            XmlElement xmlFragmentName       = xmlDoc.CreateElement (fragmentName);
            XmlText xmlFragmentData          = xmlDoc.CreateTextNode(fragmentData);
            
            xmlFragmentName.AppendChild (xmlFragmentData);
            xmlFragment.AppendChild     (xmlFragmentName);

            return xmlFragment;
        }

        /// <summary> Creates an XML node for a boolean.  Doesn't append to any XmlNode. Meant for reusage with other XmlNodes </summary>
        /// <param name="xmlDoc"> [required][in] XmlDocument used to create the node </param>
        /// <param name="name"> [required][in] Name of the node that will contain the boolean </param>
        /// <param name="data"> [required][in] Boolean to be assigned to the xml node </param>
        /// <returns> the newly created XmlDocumentFragment containing the converted XML </returns>
        public XmlDocumentFragment  CreateBoolXmlFragment    (XmlDocument xmlDoc, string name,  bool data) {
            bool localData          = data;

            if (xmlDoc == null || name == null)     {
                return null;
            }

            //  Create the document fragment and add the xml            
            XmlDocumentFragment xmlFragment  = xmlDoc.CreateDocumentFragment();
            XmlText xmlData;            
            XmlElement xmlFragmentName       = xmlDoc.CreateElement (name);

            // Booleans are stored as "1" or "0", not "true" or "false". The readers parse this
            // form as an integer and treat nonzero as true.
            if (localData == true)  {
                xmlData = xmlDoc.CreateTextNode("1");
            }
            else    {
                xmlData = xmlDoc.CreateTextNode("0");
            }

            xmlFragmentName.AppendChild (xmlData);
            xmlFragment.AppendChild     (xmlFragmentName);

            return xmlFragment;
        }

        /// <summary> Creates an XML node for a list of strings.  Doesn't append to any XmlNode. Meant for reusage with other XmlNodes </summary>        
        /// <param name="xmlDoc"     > [required][in] XmlDocument used to create the node </param>
        /// <param name="outerName"  > [required][in] Name of the outer node that contains a list of nodes </param>
        /// <param name="innerName"  > [required][in] Name of the each inner node which contains the string </param>
        /// <param name="stringList" > [required][in] List of strings to be assigned to the xml nodes </param>
        /// <returns> the newly created XmlDocumentFragment containing the converted XML </returns>
        public XmlDocumentFragment CreateStringListXmlFragment (XmlDocument xmlDoc,string outerName, string innerName, IList<string> stringList)  {

            if (xmlDoc == null || outerName == null || innerName == null || stringList == null) {
                return null;
            }

            // Create the document fragment and add the xml
            XmlDocumentFragment xmlFragment  = xmlDoc.CreateDocumentFragment();
            XmlElement outerNameXml          = xmlDoc.CreateElement (outerName);
            
            // Loop through each string in the string list and add it to the xml
            foreach (string s in stringList) {
                // Each string becomes one inner element, in list order. An empty list still
                // produces an empty outer element, not a null result.
                XmlDocumentFragment xmlInnerFragment = CreateTextXmlFragment (xmlDoc, innerName, s);
                outerNameXml.AppendChild(xmlInnerFragment);
            }
            
            xmlFragment.AppendChild (outerNameXml);                         
            return xmlFragment;
        }

        /// <summary> Creates an XML node for a list of unsigned integers.  Doesn't append to any XmlNode. Meant for reusage with other XmlNodes </summary>
        /// <param name="xmlDoc"     > [required][in] XmlDocument used to create the node </param>
        /// <param name="outerName"  > [required][in] Name of the outer node that contains a list of nodes, which contains number </param>
        /// <param name="innerName"  > [required][in] Name of the each inner node which contains the number </param>
        /// <param name="uintList"   > [required][in] List of unsigned integers to be assigned to the xml nodes </param>
        /// <returns> the newly created XmlDocumentFragment containing the converted XML </returns>
        public XmlDocumentFragment CreateUintListXmlFragment (XmlDocument xmlDoc,string outerName,string innerName,IList<uint> uintList)    {

            if (xmlDoc == null || outerName == null || innerName == null || uintList == null) {
                return null;
            }

            // Create the document fragment and add the xml
            XmlDocumentFragment  xmlFragment  = xmlDoc.CreateDocumentFragment();
            XmlElement outerNameXml           = xmlDoc.CreateElement (outerName);
            
            // Loop through each unsigned integer in the uint list and add it to the xml
            foreach (uint u in uintList)  {
                // Uses invariant, general-format integers so the text does not depend on the
                // current culture.
                XmlDocumentFragment xmlInnerFragment = CreateTextXmlFragment(xmlDoc,innerName,u.ToString("G",CultureInfo.InvariantCulture));                    
                outerNameXml.AppendChild (xmlInnerFragment);
            }
            
            xmlFragment.AppendChild (outerNameXml);                                    
            return xmlFragment;
        }

        /// <summary> Creates an XML node for a array of boolean values at specific indices.  Doesn't append to any XmlNode. Meant for reusage with other XmlNodes </summary>
        /// <param name="xmlDoc"    > [required][in] XmlDocument used to create the node </param>
        /// <param name="outerName" > [required][in] Name of the outer node that contains a list of nodes, which contains number </param>
        /// <param name="innerName" > [required][in] Name of the each inner node which contains the index which has a true value </param>
        /// <param name="boolArray" > [required][in] Array of boolean values whose set indices are assigned to the xml nodes </param>
        /// <returns> the newly created XmlDocumentFragment containing the converted XML </returns>
        public XmlDocumentFragment CreateBoolArrayIndicesXmlFragment (XmlDocument xmlDoc,string outerName,string innerName,bool[] boolArray)    {
            bool localBool = true;

            if (xmlDoc == null || outerName == null || innerName == null || boolArray == null) {
                return null;
            }

            // Create the document fragment and add the xml
            XmlDocumentFragment xmlFragment = xmlDoc.CreateDocumentFragment();
            XmlElement outerNameXml         = xmlDoc.CreateElement (outerName);
            
            // Loop through each index in the array which is equal to true and add it to the xml
            for (int arrayIndex = 0; arrayIndex < boolArray.Length; arrayIndex++)    {

                // Only the indices of true entries are written, as invariant integers. For
                // example, {false, true, true} becomes "1" and "2". The array length is not
                // stored, so trailing false entries are lost.
                if (boolArray[arrayIndex] == localBool)    {
                    XmlDocumentFragment xmlInnerFragment = CreateTextXmlFragment(xmlDoc,innerName,arrayIndex.ToString("G",CultureInfo.InvariantCulture));                    
                    outerNameXml.AppendChild (xmlInnerFragment);
                }

            }
            
            xmlFragment.AppendChild (outerNameXml);                                    
            return xmlFragment;
        }

        /// <summary> Creates an XML node for a the list of model names assigned only to this print definition.  Doesn't append to any XmlNode. Meant for reusage with other XmlNodes </summary>
        /// <param name="xmlDoc"> [required][in] XmlDocument used to create the node </param>
        /// <returns> the newly created XmlDocumentFragment containing the converted XML </returns>
        public XmlDocumentFragment CreateModelNamesXmlFragment (XmlDocument xmlDoc)    {               
            if (xmlDoc == null) {
                return null;
            }

            // Create the document fragment and add the xml
            XmlDocumentFragment xmlFragment  = xmlDoc.CreateDocumentFragment();
            XmlElement xmlModelNamesXml      = xmlDoc.CreateElement (CadPrintStyleSectionXmlTag.ModelNames);
            
            // Loop through each model name in the model name list and add it to the xml            
            foreach (string s in ModelNames) {
                XmlDocumentFragment xmlInnerFragment = CreateTextXmlFragment(xmlDoc,CadPrintStyleSectionXmlTag.ModelName,s);                    
                xmlModelNamesXml.AppendChild(xmlInnerFragment);
            }
            
            xmlFragment.AppendChild (xmlModelNamesXml);                                    
            return xmlFragment;
        }

        /// <summary> Creates an XML node for the MU/SU/PU of a specific coordinate.  Doesn't append to any XmlNode. Meant for reusage with other XmlNodes </summary>
        /// <param name="xmlDoc"       > [required][in] XmlDocument used to create the node </param>
        /// <param name="name"         > [required][in] Name of the coordinate node that will contain the MU/SU/PU node </param>
        /// <param name="coordMuSuPu"  > [required][in] MU/SU/PU coordinate to be assigned to the xml </param>
        /// <returns> the newly created XmlDocumentFragment containing the converted XML </returns>
        public XmlDocumentFragment CreateCoordinateMuSuPuXmlFragment (XmlDocument xmlDoc,string name, CoordinateMuSuPu coordMuSuPu) {
            
            if (xmlDoc == null || name == null) {
                return null;
            }

            //  Create the document fragment and add the xml            
            XmlDocumentFragment xmlFragment  = xmlDoc.CreateDocumentFragment();            
            XmlElement coordinateMuSuPuNameXml  = xmlDoc.CreateElement (name);

            //  Add the MU data
            XmlDocumentFragment muXmlFragment;
            double doubleMu                 = coordMuSuPu.MU;            
            // "G17" writes enough significant digits for values to round-trip exactly. For
            // example, 1234.56789 is read back as 1234.56789.
            // InvariantCulture keeps the decimal point as "." on every machine, which matches the
            // invariant parse in GetCoordinateFromXmlNode.
            muXmlFragment                   = CreateTextXmlFragment (xmlDoc,CadPrintStyleSectionXmlTag.MU,doubleMu.ToString("G17",CultureInfo.InvariantCulture));            
            coordinateMuSuPuNameXml.AppendChild (muXmlFragment);

            //  Add the SU data
            XmlDocumentFragment suXmlFragment;
            double doubleSu                 = coordMuSuPu.SU;
            suXmlFragment                   = CreateTextXmlFragment (xmlDoc,CadPrintStyleSectionXmlTag.SU,doubleSu.ToString("G17",CultureInfo.InvariantCulture));            
            coordinateMuSuPuNameXml.AppendChild (suXmlFragment);            

            //  Add the PU data            
            XmlDocumentFragment puXmlFragment;
            double doublePu                 = coordMuSuPu.PU;
            puXmlFragment                   = CreateTextXmlFragment (xmlDoc,CadPrintStyleSectionXmlTag.PU,doublePu.ToString("G17",CultureInfo.InvariantCulture));
            coordinateMuSuPuNameXml.AppendChild (puXmlFragment);

            xmlFragment.AppendChild (coordinateMuSuPuNameXml);                    
            return xmlFragment;             
        }

        /// <summary> Creates an XML node for fence point.  Doesn't append to any XmlNode. Meant for reusage with other XmlNodes </summary>
        /// <param name="xmlDoc"  > [required][in] XmlDocument used to create the node </param>
        /// <param name="mspPoint"> [required][in] PointMuSuPu instance to be assigned to the xml </param>
        /// <returns> the newly created XmlDocumentFragment containing the converted XML </returns>
        public XmlDocumentFragment CreateFencePointXmlFragment (XmlDocument xmlDoc,PointMuSuPu mspPoint) {
            if (xmlDoc == null) {
                return null;
            }
                        
            //  Create the document fragment and add the xml            
            XmlDocumentFragment xmlFragment  = xmlDoc.CreateDocumentFragment();
            XmlDocumentFragment xyzXmlFragment;
            XmlElement fencePointNameXml     = xmlDoc.CreateElement (CadPrintStyleSectionXmlTag.FencePoint);

            // Children are appended in X, Y, Z order. GetFencePointsFromXmlNode reads them back by
            // that position, so this order must not change.
            xyzXmlFragment = CreateCoordinateMuSuPuXmlFragment (xmlDoc,CadPrintStyleSectionXmlTag.X,mspPoint.X);            
            fencePointNameXml.AppendChild (xyzXmlFragment);

            xyzXmlFragment = CreateCoordinateMuSuPuXmlFragment (xmlDoc,CadPrintStyleSectionXmlTag.Y,mspPoint.Y);            
            fencePointNameXml.AppendChild (xyzXmlFragment);

            xyzXmlFragment = CreateCoordinateMuSuPuXmlFragment (xmlDoc,CadPrintStyleSectionXmlTag.Z,mspPoint.Z);            
            fencePointNameXml.AppendChild (xyzXmlFragment);

            xmlFragment.AppendChild (fencePointNameXml);
            return xmlFragment;
        }

        /// <summary> Creates an XML node that contains a list of fence points. Doesn't append to any XmlNode. Meant for reusage with other XmlNodes </summary>
        /// <param name="xmlDoc"> [required][in] XmlDocument used to create the node </param>
        /// <returns> the newly created XmlDocumentFragment containing the converted XML </returns>
        public XmlDocumentFragment CreateFencePointsXmlFragment (XmlDocument xmlDoc) {    
            if (xmlDoc == null) {
                return null;
            }
            
            //  Create the document fragment and add the xml            
            XmlDocumentFragment     xmlFragment         = xmlDoc.CreateDocumentFragment();
            XmlDocumentFragment     xmlInnerFragment;
            XmlElement              fencePointsNameXml  = xmlDoc.CreateElement (CadPrintStyleSectionXmlTag.FencePoints);

            // Points are written in list order, which is the order they are read back and added.
            foreach (PointMuSuPu p in FencePoints) {
                xmlInnerFragment = CreateFencePointXmlFragment (xmlDoc,p);
                fencePointsNameXml.AppendChild (xmlInnerFragment);
            }

            xmlFragment.AppendChild (fencePointsNameXml);
            return xmlFragment;
        }

        /// <summary> Creates an XML node for a level override. Doesn't append to any XmlNode. Meant for reusage with other XmlNodes </summary>
        /// <param name="xmlDoc"            > [required][in] XmlDocument used to create the node </param>
        /// <param name="levelOverrideInfo" > [required][in] LevelOverrideInfo instance to be assigned to the xml </param>
        /// <returns> the newly created XmlDocumentFragment containing the converted XML </returns>
        public XmlDocumentFragment CreateLevelOverrideXmlFragment (XmlDocument xmlDoc,LevelOverrideInfo levelOverrideInfo) {
            if (xmlDoc == null) {
                return null;
            }

            //  Create the document fragment and add the xml            
            XmlDocumentFragment xmlFragment  = xmlDoc.CreateDocumentFragment();
            XmlDocumentFragment xmlInnerFragment;
            XmlElement levelOverrideNameXml  = xmlDoc.CreateElement (CadPrintStyleSectionXmlTag.LevelOverride);

            // Both regex strings are written as element text. A null regex makes
            // CreateTextXmlFragment return null for that child.
            xmlInnerFragment = CreateTextXmlFragment (xmlDoc,CadPrintStyleSectionXmlTag.LevelNameRegex,levelOverrideInfo.LevelNameRegex);            
            levelOverrideNameXml.AppendChild (xmlInnerFragment);

            xmlInnerFragment = CreateTextXmlFragment (xmlDoc,CadPrintStyleSectionXmlTag.FileNameRegex,levelOverrideInfo.FileNameRegex);            
            levelOverrideNameXml.AppendChild (xmlInnerFragment);

            xmlInnerFragment = CreateBoolXmlFragment (xmlDoc,CadPrintStyleSectionXmlTag.IsOn,levelOverrideInfo.IsOn);            
            levelOverrideNameXml.AppendChild (xmlInnerFragment);
            
            xmlFragment.AppendChild (levelOverrideNameXml);
            return xmlFragment;
        }

        /// <summary> Creates an XML node that contains a list of level overrides. Doesn't append to any XmlNode. Meant for reusage with other XmlNodes </summary>
        /// <param name="xmlDoc"> [required][in] XmlDocument used to create the node </param>
        /// <returns> the newly created XmlDocumentFragment containing the converted XML </returns>
        public XmlDocumentFragment CreateLevelOverridesXmlFragment (XmlDocument xmlDoc) {    
            if (xmlDoc == null) {
                return null;
            }
            
            //  Create the document fragment and add the xml            
            XmlDocumentFragment     xmlFragment          = xmlDoc.CreateDocumentFragment();
            XmlDocumentFragment     xmlInnerFragment;
            XmlElement              levelOverridesNameXml= xmlDoc.CreateElement (CadPrintStyleSectionXmlTag.LevelOverrides);

            foreach (LevelOverrideInfo li in LevelOverrides) {
                xmlInnerFragment = CreateLevelOverrideXmlFragment (xmlDoc,li);
                levelOverridesNameXml.AppendChild (xmlInnerFragment);
            }

            xmlFragment.AppendChild (levelOverridesNameXml);
            return xmlFragment;
        }

        /// <summary> Creates an XML node for a reference override. Doesn't append to any XmlNode. Meant for reusage with other XmlNodes </summary>
        /// <param name="xmlDoc"               > [required][in] XmlDocument used to create the node </param>
        /// <param name="referenceOverrideInfo"> [required][in] ReferenceOverrideInfo instance to be assigned to the xml </param>
        /// <returns> the newly created XmlDocumentFragment containing the converted XML </returns>
        public XmlDocumentFragment CreateReferenceOverrideXmlFragment (XmlDocument xmlDoc,ReferenceOverrideInfo referenceOverrideInfo) {
            if (xmlDoc == null) {
                return null;
            }

            //  Create the document fragment and add the xml            
            XmlDocumentFragment    xmlFragment         = xmlDoc.CreateDocumentFragment();
            XmlDocumentFragment    xmlInnerFragment;
            XmlElement             referenceOverrideNameXml  = xmlDoc.CreateElement (CadPrintStyleSectionXmlTag.ReferenceOverride);

            xmlInnerFragment = CreateTextXmlFragment (xmlDoc,CadPrintStyleSectionXmlTag.FileNameRegex,referenceOverrideInfo.FileNameRegex);            
            referenceOverrideNameXml.AppendChild (xmlInnerFragment);

            xmlInnerFragment = CreateBoolXmlFragment (xmlDoc,CadPrintStyleSectionXmlTag.IsOn,referenceOverrideInfo.IsOn);            
            referenceOverrideNameXml.AppendChild (xmlInnerFragment);
            
            xmlFragment.AppendChild (referenceOverrideNameXml);
            return xmlFragment;
        }

        /// <summary> Creates an XML node that contains a list of reference overrides. Doesn't append to any XmlNode. Meant for reusage with other XmlNodes </summary>
        /// <param name="xmlDoc"> [required][in] XmlDocument used to create the node </param>
        /// <returns> the newly created XmlDocumentFragment containing the converted XML </returns>
        public XmlDocumentFragment CreateReferenceOverridesXmlFragment (XmlDocument xmlDoc) {    
            if (xmlDoc == null) {
                return null;
            }
            
            //  Create the document fragment and add the xml            
            XmlDocumentFragment     xmlFragment             = xmlDoc.CreateDocumentFragment();
            XmlDocumentFragment     xmlInnerFragment;
            XmlElement              referenceOverridesNameXml= xmlDoc.CreateElement (CadPrintStyleSectionXmlTag.ReferenceOverrides);

            foreach (ReferenceOverrideInfo li in ReferenceOverrides) {
                xmlInnerFragment = CreateReferenceOverrideXmlFragment (xmlDoc,li);
                referenceOverridesNameXml.AppendChild (xmlInnerFragment);
            }

            xmlFragment.AppendChild (referenceOverridesNameXml);
            return xmlFragment;
        }

        /// <summary> Creates an XML node for a name/value pair. Doesn't append to any XmlNode. Meant for reusage with other XmlNodes </summary>
        /// <param name="xmlDoc"         > [required][in] XmlDocument used to create the node </param>
        /// <param name="settingsProperty"> [required][in] SettingsCustomProperty pair to be assigned to the xml </param>
        /// <returns> the newly created XmlDocumentFragment containing the converted XML </returns>
        public XmlDocumentFragment CreateCustomPropertyXmlFragment (XmlDocument xmlDoc,SettingsCustomProperty settingsProperty) {

            if (xmlDoc == null || settingsProperty == null) {
                return null;
            }

            //  Create the document fragment            
            XmlDocumentFragment xmlFragment     = xmlDoc.CreateDocumentFragment();            
            XmlElement customPropertyNameXml    = xmlDoc.CreateElement (CadPrintStyleSectionXmlTag.CustomProperty);

            //  Add the type data
            XmlDocumentFragment innerFragment = CreateTextXmlFragment (xmlDoc,CadPrintStyleSectionXmlTag.Type,settingsProperty.Type.ToString());
            customPropertyNameXml.AppendChild (innerFragment);

            //  Add the name data
            innerFragment = CreateTextXmlFragment (xmlDoc,CadPrintStyleSectionXmlTag.Name,settingsProperty.Name);
            customPropertyNameXml.AppendChild (innerFragment);

            //  Add the value data if needed
            if (settingsProperty.Type == SettingsCustomPropertyType.NameValue)  {
                innerFragment = CreateTextXmlFragment (xmlDoc,CadPrintStyleSectionXmlTag.Value,settingsProperty.Value);
                customPropertyNameXml.AppendChild (innerFragment);
            }        
            xmlFragment.AppendChild (customPropertyNameXml);

            return xmlFragment;
        }

        /// <summary> Creates an XML node that contains a list of name/value pairs. Doesn't append to any XmlNode. Meant for reusage with other XmlNodes </summary>
        /// <param name="xmlDoc"> [required][in] XmlDocument used to create the node </param>
        /// <returns> the newly created XmlDocumentFragment containing the converted XML </returns>
        public XmlDocumentFragment CreateCustomPropertiesXmlFragment (XmlDocument xmlDoc)    {
            
            if (xmlDoc == null) {
                return null;
            }
            
            // Create the document fragment and add the xml
            XmlDocumentFragment xmlFragment  = xmlDoc.CreateDocumentFragment();
            XmlElement customPropertiesXml   = xmlDoc.CreateElement (CadPrintStyleSectionXmlTag.CustomProperties);
            
            // Loop through each custom property in the custom properties list and add it to the xml                 
            foreach (SettingsCustomProperty customProperty in CustomProperties)    {
                XmlDocumentFragment customPropertyXmlFragment = CreateCustomPropertyXmlFragment (xmlDoc,customProperty);
                customPropertiesXml.AppendChild (customPropertyXmlFragment);                                               
            }

            xmlFragment.AppendChild (customPropertiesXml);
            return xmlFragment;
        }    

        /// <summary> Creates an XML node for the auto area instance. Doesn't append to any XmlNode. Meant for reusage with other XmlNodes </summary>
        /// <param name="xmlDoc"> [required][in] XmlDocument used to create the node </param>
        /// <returns> the newly created XmlDocumentFragment containing the converted XML </returns>
        public XmlDocumentFragment CreateAutoAreaXmlFragment (XmlDocument xmlDoc)    {
            if (xmlDoc == null) {
                return null;
            }
            
            // Create the document fragment and add the xml
            XmlDocumentFragment xmlFragment = xmlDoc.CreateDocumentFragment();
            XmlElement autoAreaXml          = xmlDoc.CreateElement (CadPrintStyleSectionXmlTag.AutoArea);
            
            // Add the xml node for the auto area mode using the enum value as a string 
            XmlDocumentFragment modeXmlFragment      = CreateTextXmlFragment(xmlDoc,CadPrintStyleSectionXmlTag.AutoAreaMode,(AutoArea.Mode).ToString() ); 
            autoAreaXml.AppendChild (modeXmlFragment);

            //  Create a node for the search master model
            //  Ignore the values by the time we get here, the interface does not allow
            //  the user to specify that the master model should not be included in the
            //  search list
            if (AutoArea.SearchMasterModel)    {                
                XmlDocumentFragment searchMasterModelXmlFragment = CreateBoolXmlFragment(xmlDoc,CadPrintStyleSectionXmlTag.SearchMasterModel,true); 
                autoAreaXml.AppendChild (searchMasterModelXmlFragment);
            }

            //  Create a node for the search references
            //  Don't store the search references property if we're going to store
            //  the invidual references... it just redundant
            if (AutoArea.SearchReferences || AutoArea.References.Count > 0)   {
                XmlDocumentFragment searchReferencesXmlFragment  = CreateBoolXmlFragment(xmlDoc,CadPrintStyleSectionXmlTag.SearchReferences,true); 
                autoAreaXml.AppendChild (searchReferencesXmlFragment);
            }
                        
            // Add the string list reference if the auto area response contains them
            if ( AutoArea.References.Count > 0) {
                XmlDocumentFragment referencesXmlFragment = CreateStringListXmlFragment(xmlDoc,CadPrintStyleSectionXmlTag.AutoAreaReferences,CadPrintStyleSectionXmlTag.AutoAreaReference,AutoArea.References);
                autoAreaXml.AppendChild (referencesXmlFragment);
            }

            // Add the string list levels if the auto area response contains them            
            if ( AutoArea.Levels.Count > 0) {
                XmlDocumentFragment levelsXmlFragment = CreateStringListXmlFragment(xmlDoc,CadPrintStyleSectionXmlTag.AutoAreaLevels,CadPrintStyleSectionXmlTag.AutoAreaLevel,AutoArea.Levels);

                autoAreaXml.AppendChild (levelsXmlFragment);
            }

            //  Add the indices of the selected colors if the auto area contains a color array
            if (AutoArea.Colors.Length > 0)  {                                
                XmlDocumentFragment colorsXmlFragment = CreateBoolArrayIndicesXmlFragment (xmlDoc,CadPrintStyleSectionXmlTag.AutoAreaColors,CadPrintStyleSectionXmlTag.AutoAreaColor,AutoArea.Colors);                
                autoAreaXml.AppendChild (colorsXmlFragment);
            }

            //  Add the indices of the selected weights if the auto area contains a weight array
            if (AutoArea.Weights.Length > 0)  {                
                XmlDocumentFragment weightsXmlFragment = CreateBoolArrayIndicesXmlFragment (xmlDoc,CadPrintStyleSectionXmlTag.AutoAreaWeights,CadPrintStyleSectionXmlTag.AutoAreaWeight,AutoArea.Weights);                
                autoAreaXml.AppendChild (weightsXmlFragment);
            }

            //  Add the indices of the selected line styles if the auto area contains a line style array
            if (AutoArea.Styles.Length > 0)   {                
                XmlDocumentFragment stylesXmlFragment = CreateBoolArrayIndicesXmlFragment (xmlDoc,CadPrintStyleSectionXmlTag.AutoAreaStyles,CadPrintStyleSectionXmlTag.AutoAreaStyle,AutoArea.Styles);                
                autoAreaXml.AppendChild (stylesXmlFragment);
            }
                            
            //  Add the indices of the selected element types if the auto area contains an element type array
            if (AutoArea.Types.Length > 0)    {                
                XmlDocumentFragment typesXmlFragment = CreateBoolArrayIndicesXmlFragment (xmlDoc,CadPrintStyleSectionXmlTag.AutoAreaTypes,CadPrintStyleSectionXmlTag.AutoAreaType,AutoArea.Types);                
                autoAreaXml.AppendChild (typesXmlFragment);
            }
            
            //  Add the string list of cell names if the auto area contains them
            if (AutoArea.CellNames.Count > 0)  {  
                XmlDocumentFragment cellNamesXmlFragment = CreateStringListXmlFragment(xmlDoc,CadPrintStyleSectionXmlTag.AutoAreaCellNames,CadPrintStyleSectionXmlTag.AutoAreaCellName,AutoArea.CellNames);  
                autoAreaXml.AppendChild (cellNamesXmlFragment);
            }

            xmlFragment.AppendChild (autoAreaXml);
            return xmlFragment;
        }                    
       
        #endregion
        #region ICadPrintStyleSection xml reading methods

        #region Custom properties Methods

        /// <summary> Creates a list of name/value pair custom properties in the current section from a xml node </summary>
        /// <param name="xmlNode"> [required][in] XmlNode which contains the name/value pair custom properties </param>
        /// <returns> true if the custom properties list were successfully created, false if not </returns>
        public bool GetCustomPropertiesFromXmlNode (XmlNode xmlNode) {

            if (xmlNode == null) {
                return false;
            }
                        
            foreach (XmlNode node in xmlNode.ChildNodes) {
                
                // A new property is built for each child element, and its fields are filled from
                // the inner elements, whose order does not matter.
                SettingsCustomProperty customProperty = new SettingsCustomProperty();

                foreach (XmlNode innerNode in node.ChildNodes) {
                    //  Get the type
                    if (String.Compare (innerNode.Name,CadPrintStyleSectionXmlTag.Type,true) == 0)   {
                        // The Type text is compared case-insensitively against the enum names,
                        // which matches the writer's Type.ToString() output.
                        if (String.Compare (innerNode.InnerText,SettingsCustomPropertyType.NameValue.ToString(),true) == 0) {
                            customProperty.Type = SettingsCustomPropertyType.NameValue;
                        }
                        else if (String.Compare (innerNode.InnerText,SettingsCustomPropertyType.ColorIndex.ToString(),true) == 0) {
                            customProperty.Type = SettingsCustomPropertyType.ColorIndex;
                        }
                    }
                    //  Get the name
                    else if (String.Compare (innerNode.Name,CadPrintStyleSectionXmlTag.Name,true) == 0) {
                        customProperty.Name = innerNode.InnerText;
                    }
                    //  Get the value
                    else if (String.Compare (innerNode.Name,CadPrintStyleSectionXmlTag.Value,true) == 0) {
                        customProperty.Value = innerNode.InnerText;
                    }                    
                }
                
                // A property whose Type text matched neither known name, or that has no Name
                // element, is dropped. The check depends on the Type a new SettingsCustomProperty
                // starts with.
                if (customProperty.Type == SettingsCustomPropertyType.NameValue || customProperty.Type == SettingsCustomPropertyType.ColorIndex)   {
                    if (customProperty.Name != null)    {
                        CustomProperties.Add (customProperty);
                    }
                }                
            }

            // The modified flag is raised only when the list holds entries after reading. The
            // count includes any entries that were already there before this call, so the result
            // can be true even when the node added nothing.
            if (CustomProperties.Count > 0)   {
                SetCustomPropertiesModified();
            }

            // The same count rule decides the return value. An empty CustomProperties node on an
            // empty list returns false.
            return (CustomProperties.Count > 0) ? true : false;
        }
        #endregion

        #region Coordinate MU/SU/PU Methods

        /// <summary> Gets a MU/SU/PU coordinate from a list of xml nodes </summary>
        /// <param name="xmlNode"> [required][in] xml node with the coordinates in the mu/su/pu format </param>        
        /// <param name="coord"  > [required][in,out] The mu/su/pu coordinate that is filled in from the xml input </param>
        /// <returns> true if the mu/su/pu coordinate was successfully created, false if not </returns>
        public bool GetCoordinateFromXmlNode (XmlNode xmlNode,ref CoordinateMuSuPu coord) {

            if (xmlNode == null ) {
                return false;
            }
            
            // Tag names are compared case-insensitively, and unknown children are ignored. If a
            // tag repeats, the last parsable value wins.
            foreach (XmlNode node in xmlNode.ChildNodes) {
                double outDouble;
                //  Get the MU value
                if (String.Compare (node.Name,CadPrintStyleSectionXmlTag.MU,true) == 0)   {
                    // A value that fails to parse is skipped silently and the coordinate keeps
                    // whatever value it had before. Reading with NumberStyles.Float accepts the
                    // exponent form that "G17" can produce, such as "1.5E+20".
                    if (Double.TryParse (node.InnerText,NumberStyles.Float,CultureInfo.InvariantCulture,out outDouble) == true)   {
                        coord.MU = outDouble;
                    }
                }
                //  Get the SU value
                else if (String.Compare (node.Name,CadPrintStyleSectionXmlTag.SU,true) == 0)   {
                    if (Double.TryParse (node.InnerText,NumberStyles.Float,CultureInfo.InvariantCulture,out outDouble) == true)   {
                        coord.SU = outDouble;
                    }
                }
                //  Get the PU value
                else if (String.Compare (node.Name,CadPrintStyleSectionXmlTag.PU,true) == 0)   {
                    if (Double.TryParse (node.InnerText,NumberStyles.Float,CultureInfo.InvariantCulture,out outDouble) == true)   {
                        coord.PU = outDouble;
                    }
                }
            }

            // Returns true for any non-null node, even one with no usable children. Callers cannot
            // use this result to tell whether anything was read.
            return true;
        }

        #endregion

        #region Fence Points Methods

        /// <summary> Creates a list of fence points in the current section from a xml node </summary>
        /// <param name="xmlNode"> [required][in] XmlNode which contains the fence points </param>
        /// <returns> true if the list of fence points was successfully created, false if not </returns>
        public bool GetFencePointsFromXmlNode (XmlNode xmlNode) {

            if (xmlNode == null) {
                return false;
            }
            
            // Loop through all the child nodes and store the fence points in the list
            foreach (XmlNode node in xmlNode.ChildNodes) {
                // Each coordinate starts at its default, so an MU, SU or PU tag that is missing or
                // fails to parse reads back as that default and does not fail the point.
                CoordinateMuSuPu x = default(CoordinateMuSuPu);
                CoordinateMuSuPu y = default(CoordinateMuSuPu);
                CoordinateMuSuPu z = default(CoordinateMuSuPu);

                // Reads a fence point's X, Y and Z by child position, not by tag name, so the
                // writer's X, Y, Z order must be kept. A point with fewer than three children
                // gives a null node for each missing one. GetCoordinateFromXmlNode then returns
                // false, and that coordinate stays at its default value.
                GetCoordinateFromXmlNode (node.ChildNodes[0],ref x);
                GetCoordinateFromXmlNode (node.ChildNodes[1],ref y);
                GetCoordinateFromXmlNode (node.ChildNodes[2],ref z);                                

                PointMuSuPu mspPoint = new PointMuSuPu (x,y,z);
                FencePoints.Add (mspPoint);
            }

            // Reading any fence point also resets IgnoreGlobalOriginForFencePoints to false.
            if (FencePoints.Count > 0)  {
                SetFencePointsModified();
                IgnoreGlobalOriginForFencePoints = false;
            }

            return (FencePoints.Count > 0) ? true : false;
        }
        #endregion

        #region Level Overrides Methods

        /// <summary> Creates a list of levels in the current section from a xml node </summary>
        /// <param name="xmlNode"> [required][in] Non-NULL XmlNode which contains the level overrides </param>
        /// <returns> true if the list of levels was successfully created, false if not </returns>
        public bool GetLevelOverridesFromXmlNode (XmlNode xmlNode) {

            if (xmlNode == null) {
                return false;
            }
            
            // Loop through all the level override nodes and copy the list to the level overrides list            
            foreach (XmlNode node in xmlNode.ChildNodes) {

                // Fields missing from the XML keep the initial values of a new LevelOverrideInfo.
                LevelOverrideInfo levelOverride = new LevelOverrideInfo();
                
                foreach (XmlNode levelNode in node.ChildNodes) {
                    //  Get the level name
                    if (String.Compare (levelNode.Name,CadPrintStyleSectionXmlTag.LevelNameRegex,true) == 0)   {
                        levelOverride.LevelNameRegex = levelNode.InnerText;
                    }
                    //  Get the file name
                    else if (String.Compare (levelNode.Name,CadPrintStyleSectionXmlTag.FileNameRegex,true) == 0) {
                        levelOverride.FileNameRegex = levelNode.InnerText;
                    }
                    //  Get the on/off
                    else if (String.Compare (levelNode.Name,CadPrintStyleSectionXmlTag.IsOn,true) == 0) {
                        int isOn;                    
                        // A value written as "1" or "0" by CreateBoolXmlFragment reads back as
                        // true or false, and any nonzero integer also counts as true. Text that is
                        // not an integer leaves IsOn at its initial value. Int32.TryParse here
                        // uses the current culture.
                        bool success = Int32.TryParse(levelNode.InnerText,out isOn);
                        if (success == true) {
                            bool isOnBool = (isOn !=0) ? true : false;
                            levelOverride.IsOn = isOnBool;
                        }
                        
                    }
                }
                
                // Each child node adds one override, even if none of its fields matched. Entries
                // are appended, so calling this twice duplicates the list.
                LevelOverrides.Add (levelOverride);               
            }

            if (LevelOverrides.Count > 0)  {
                SetLevelOverridesModified();
            }

            return (LevelOverrides.Count > 0) ? true : false;
        }
        #endregion

        #region Reference Overrides Methods

        /// <summary> Creates a list of refences in the current section from a xml node </summary>
        /// <param name="xmlNode"> [required][in] Non-NULL XmlNode which contains the reference overrides </param>
        /// <returns> true if the list of references was successfully created, false if not </returns>
        public bool GetReferenceOverridesFromXmlNode (XmlNode xmlNode) {

            if (xmlNode == null) {
                return false;
            }
            
            // Loop through all the reference override nodes and copy the list to the reference overrides list            
            foreach (XmlNode node in xmlNode.ChildNodes) {

                ReferenceOverrideInfo referenceOverride = new ReferenceOverrideInfo();
                
                foreach (XmlNode levelNode in node.ChildNodes) {
                    //  Get the file name
                    if (String.Compare (levelNode.Name,CadPrintStyleSectionXmlTag.FileNameRegex,true) == 0) {
                        referenceOverride.FileNameRegex = levelNode.InnerText;
                    }
                    //  Get the on/off
                    else if (String.Compare (levelNode.Name,CadPrintStyleSectionXmlTag.IsOn,true) == 0) {
                        int isOn;                    
                        // Same parse rule as for level overrides: only an integer changes IsOn,
                        // and any nonzero value means on.
                        bool success = Int32.TryParse(levelNode.InnerText,out isOn);
                        if (success == true) {
                            bool isOnBool = (isOn !=0) ? true : false;
                            referenceOverride.IsOn = isOnBool;
                        }
                        
                    }
                }
                
                // Every child node adds an entry, including one with no recognized fields. Nothing
                // is deduplicated.
                ReferenceOverrides.Add (referenceOverride);               
            }

            if (ReferenceOverrides.Count > 0)  {
                SetReferenceOverridesModified();
            }

            return (ReferenceOverrides.Count > 0) ? true : false;
        }
        #endregion

        #region Auto Design Plane Methods

        /// <summary> Gets the settings for the auto area information from the xml  </summary>
        /// <param name="xmlNode"      > [required][in] Non-NULL XmlNode which contains the auto design plane information </param>
        /// <param name="autoArea"> [required][in] Non-NULL auto area instance to be filled in with the information contained in the xml </param>
        /// <returns> true if the auto area was successfully retrieved, false if not </returns>
        public bool GetAutoAreaModeFromXmlNode (XmlNode xmlNode,SettingsAutoArea autoArea) {

            if (xmlNode != null && autoArea != null)  {                                
                // The mode text is compared case-insensitively with each enum name, matching the
                // writer's Mode.ToString(). Text that matches no name leaves autoArea.Mode
                // unchanged.
                if (String.Compare (xmlNode.InnerText,AutoAreaMode.DoNotIncludeOrRemove.ToString(),true) == 0) {
                    autoArea.Mode = AutoAreaMode.DoNotIncludeOrRemove;
                }
                else if (String.Compare (xmlNode.InnerText,AutoAreaMode.IncludeWithViewsOnly.ToString(),true) == 0) {
                    autoArea.Mode = AutoAreaMode.IncludeWithViewsOnly;
                }            
                else if (String.Compare (xmlNode.InnerText,AutoAreaMode.IncludeWithViewsOnlyAndRemove.ToString(),true) == 0) {
                    autoArea.Mode = AutoAreaMode.IncludeWithViewsOnlyAndRemove;
                }
                else if (String.Compare (xmlNode.InnerText,AutoAreaMode.IncludeWithViewsIndependently.ToString(),true) == 0) {
                    autoArea.Mode = AutoAreaMode.IncludeWithViewsIndependently;
                }
                else if (String.Compare (xmlNode.InnerText,AutoAreaMode.IncludeWithViewsIndependentlyAndRemove.ToString(),true) == 0) {
                    autoArea.Mode = AutoAreaMode.IncludeWithViewsIndependentlyAndRemove;
                }
                else if (String.Compare (xmlNode.InnerText,AutoAreaMode.IncludeWithActiveModel.ToString(),true) == 0) {
                    autoArea.Mode = AutoAreaMode.IncludeWithActiveModel;
                }
                else if (String.Compare (xmlNode.InnerText,AutoAreaMode.IncludeWithActiveModelAndRemove.ToString(),true) == 0) {
                    autoArea.Mode = AutoAreaMode.IncludeWithActiveModelAndRemove;
                }                                                

                // Returns true whenever both arguments are non-null, whether or not the mode text
                // was recognized.
                return true;
            }
            return false;
        }             
        #endregion            
        #endregion
    }
}
