/*
 * Reads the auto-area part of a Cad print style from XML into a new SettingsAutoArea and stores it
 * in AutoArea. GetAutoAreaFromXmlNode walks the child elements and matches each name, ignoring
 * case, against tag constants. It passes list and flag children to helpers that append strings,
 * append positive uints, or set bool array slots from index text. The helpers only add to the
 * collections they are given, so entries already there stay. A null node returns false and leaves
 * AutoArea unchanged.
 */
using System.Xml;
using System.Collections.Generic;

namespace Bentley.MicroStation.Print
{
    /// <summary>
    /// Represents the collection of Cad style settings.
    /// Inheritance: Object ➜ CadPrintStyleSection
    /// </summary>
    public partial class CadPrintStyleSection : ICadPrintStyleSection, IInternalPrintStyleSection
    {
        //*********************************************************************
        #region Initializer methods

        /// <summary>
        /// Initializes string list data of SettingsAutoArea by XmlNode object.
        /// </summary>
        /// <param name="xmlNode">An XmlNode object contains document data.</param>
        /// <param name="stringList">A IList(string) object.</param>
        /// <returns>A bool value indicates success or fail.</returns>
        public bool GetAutoAreaStringListFromXmlNode(XmlNode xmlNode, IList<string> stringList)
        {
            // Both arguments must be non-null, or nothing is added and false is returned. An
            // element with no children still returns true and leaves the list unchanged.
            if (null != xmlNode && null != stringList)
            {
                foreach (XmlNode node in xmlNode.ChildNodes)
                {
                    // InnerText is added as is, so empty text becomes an entry and duplicates are
                    // kept in document order.
                    stringList.Add(node.InnerText);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Initializes LevelIdList data of SettingsAutoArea by XmlNode object.
        /// </summary>
        /// <param name="xmlNode">An XmlNode object contains document data.</param>
        /// <param name="uintList">A IList(uint) object.</param>
        /// <returns>A bool value indicates success or fail.</returns>
        public bool GetAutoAreaUintListFromXmlNode(XmlNode xmlNode, IList<uint> uintList)
        {
            // Returns true for any non-null pair even when no child parsed, so the result does not
            // show how many ids were added.
            if (null != xmlNode && null != uintList)
            {
                foreach (XmlNode node in xmlNode.ChildNodes)
                {
                    uint value;
                    bool success = uint.TryParse(node.InnerText, out value);
                    // Zero and text that uint parsing rejects, such as "-3" or "abc", are skipped
                    // without error; "7" adds 7.
                    if (success && 0 < value)
                    {
                        uintList.Add(value);
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Initializes bool array data of SettingsAutoArea by XmlNode object.
        /// </summary>
        /// <param name="xmlNode">An XmlNode object contains document data.</param>
        /// <param name="boolArray">A bool array.</param>
        /// <returns>A bool value indicates success or fail.</returns>
        public bool GetAutoAreaBoolArrayFromXmlNode(XmlNode xmlNode, bool[] boolArray)
        {
            if (null != xmlNode && null != boolArray)
            {
                int index;
                // Unlike the other helpers, true here means at least one slot was set, and the
                // caller relies on that to mark the category as defined.
                bool returnValue = false;
                foreach (XmlNode node in xmlNode.ChildNodes)
                {
                    bool success = int.TryParse(node.InnerText, out index);
                    // Out-of-range indices are ignored instead of throwing: with a 256-length
                    // array, "255" sets the last slot, while "256" or "-1" is dropped. Slots are
                    // only ever set, never cleared, so a repeated index has no further effect.
                    if (success && 0 <= index && index < boolArray.Length)
                    {
                        boolArray[index] = true;
                        returnValue = true;
                    }
                }
                return returnValue;
            }
            return false;
        }

        /// <summary>
        /// Initializes SettingsAutoArea data by XmlNode object.
        /// </summary>
        /// <param name="xmlNode">An XmlNode object contains document data.</param>
        /// <returns>A bool value indicates success or fail.</returns>
        public bool GetAutoAreaFromXmlNode(XmlNode xmlNode)
        {
            if (null == xmlNode)
                return false;

            // Both search flags start false, so each becomes true only when a matching child
            // appears.
            SettingsAutoArea settingsAutoArea = new SettingsAutoArea();
            settingsAutoArea.SearchMasterModel = false;
            settingsAutoArea.SearchReferences = false;

            foreach (XmlNode node in xmlNode.ChildNodes)
            {
                // string.Compare with true ignores case, so "autoareamode" and "AUTOAREAMODE" both
                // match. Children whose names match no tag are skipped.
                if (0 == string.Compare(node.Name, CadPrintStyleSectionXmlTag.AutoAreaMode, true))
                {
                    GetAutoAreaModeFromXmlNode(node, settingsAutoArea);
                }
                else if (0 == string.Compare(node.Name, CadPrintStyleSectionXmlTag.SearchMasterModel, true))
                {
                    settingsAutoArea.SearchMasterModel = true;
                }
                else if (0 == string.Compare(node.Name, CadPrintStyleSectionXmlTag.SearchReferences, true))
                {
                    settingsAutoArea.SearchReferences = true;
                }
                else if (0 == string.Compare(node.Name, CadPrintStyleSectionXmlTag.AutoAreaReferences, true))
                {
                    GetAutoAreaStringListFromXmlNode(node, settingsAutoArea.References);
                    // A references list with at least one name turns reference searching on even
                    // when no SearchReferences element is present.
                    if (0 < settingsAutoArea.References.Count)
                    {
                        settingsAutoArea.SearchReferences = true;
                    }
                }
                else if (0 == string.Compare(node.Name, CadPrintStyleSectionXmlTag.AutoAreaLevels, true))
                {
                    GetAutoAreaStringListFromXmlNode(node, settingsAutoArea.Levels);
                }
                else if (0 == string.Compare(node.Name, CadPrintStyleSectionXmlTag.AutoAreaColors, true))
                {
                    // The Is...Defined flag is set only when the helper placed at least one valid
                    // index, so an element holding only bad indices does not set it.
                    if (GetAutoAreaBoolArrayFromXmlNode(node, settingsAutoArea.Colors))
                    {
                        settingsAutoArea.IsColorsDefined = true;
                    }
                }
                else if (0 == string.Compare(node.Name, CadPrintStyleSectionXmlTag.AutoAreaWeights, true))
                {
                    if (GetAutoAreaBoolArrayFromXmlNode(node, settingsAutoArea.Weights))
                    {
                        settingsAutoArea.IsWeightsDefined = true;
                    }
                }
                else if (0 == string.Compare(node.Name, CadPrintStyleSectionXmlTag.AutoAreaStyles, true))
                {
                    if (GetAutoAreaBoolArrayFromXmlNode(node, settingsAutoArea.Styles))
                    {
                        settingsAutoArea.IsStylesDefined = true;
                    }
                }
                else if (0 == string.Compare(node.Name, CadPrintStyleSectionXmlTag.AutoAreaTypes, true))
                {
                    if (GetAutoAreaBoolArrayFromXmlNode(node, settingsAutoArea.Types))
                    {
                        settingsAutoArea.IsTypesDefined = true;
                    }
                }
                else if (0 == string.Compare(node.Name, CadPrintStyleSectionXmlTag.AutoAreaCellNames, true))
                {
                    // Cell names use the same string helper, and its return value is not checked
                    // here.
                    GetAutoAreaStringListFromXmlNode(node, settingsAutoArea.CellNames);
                }
            }

            // The new object is assigned only after every child has been handled, even when some
            // children contributed nothing.
            AutoArea = settingsAutoArea;
            return true;
        }

        #endregion

        /// <summary>
        /// Being static, this one value is shared by all instances of the partial class.
        /// </summary>
        private static string s_name = "Cad";
    }
}
