using System;
using System.Data;
using System.Xml;
using System.Xml.XPath;
using System.ComponentModel;
using System.IO;
using System.Text;
using Bentley.MicroStation.WinForms;

namespace Bentley.MicroStation.StartPoint
{
    public class UserPreferences
    {
        public static XmlDocument UserPreferencesXmlDoc = null;
        private static XmlNode DialogsRootNode = null;
        private static string UserRefFilepath;
        private static int MaxSavedFiles;

        public static void InitializeDOM(string path)
        {
            XmlNodeList dialogsNodeList = null;
            Exception exc = null;
            UserRefFilepath = path;
            // Loads the file now, creating it when missing, so every later method can rely on
            // UserPreferencesXmlDoc being set. This must run before any other member; until it
            // has, DialogsRootNode stays null and new Dialog nodes cannot be appended.
            UserPreferencesXmlDoc = GetUserPreferencesFile();

            try
            {
                dialogsNodeList = UserPreferencesXmlDoc.GetElementsByTagName("Dialogs");
                // Only the first Dialogs element is used. If there is none, DialogsRootNode keeps
                // its old value.
                if ((null != dialogsNodeList) && (0 < dialogsNodeList.Count))
                    DialogsRootNode = dialogsNodeList[0];
            }
            catch (Exception ex)
            {
                exc = ex;
                Bentley.MicroStation.StartPoint.Log.DisplayMessage("Error in InitializeDOM: " + exc.Message);
            }
        }

        /// <summary>
        /// Given the dialog's ids it will search the xml document for the dialog's user preferences.
        /// </summary>
        /// <param name="defaultDialogId">The default id of the dialog to search for in the xml document.</param>
        /// <param name="dialogId">The id of the dialog to search for in the xml document.</param>
        /// <param name="fileScope">Denotes file source (ie. files from MicroStation or Sol. Designer).</param> 
        /// <returns>If dialog found, returns the dialogs last used information; otherwise, returns null.</returns>
        public static SPDefaultFileInfo GetDialogUserPreference(int defaultDialogId, int dialogId, eFileScope fileScope)
        {
            SPDefaultFileInfo spDefFileInfo = null;
            int n;
            XmlNode spDialogUserPreferenceNode;
            string fileInfoType = null;
            Array spDefFileInfoNames;
            Exception exc = null;
            object spDefFileInfoName = null;

            try
            {
                // This call also stores the dialog's nMaxSaved value in MaxSavedFiles as a side
                // effect. It has to run before that field is copied below.
                spDialogUserPreferenceNode = GetDialogUserPreferenceAsXmlNode(defaultDialogId, dialogId, fileScope);
                if (null != spDialogUserPreferenceNode)
                {
                    spDefFileInfo = new SPDefaultFileInfo();
                    spDefFileInfoNames = Enum.GetNames(typeof(eSPDefaultFileInfo));

                    // Each eSPDefaultFileInfo name is also an element name under the scope node. A
                    // name with no matching element gives null, because GetLastUsedItem logs the
                    // failure and returns null.
                    for (n = 0; n < spDefFileInfoNames.Length; n++)
                    {
                        spDefFileInfoName = spDefFileInfoNames.GetValue(n);
                        fileInfoType = spDefFileInfoName.ToString();
                        spDefFileInfo[fileInfoType] = GetLastUsedItem(spDialogUserPreferenceNode, fileInfoType);
                    }
                    // History is read after the single values, into the same object. The caller
                    // gets null when the dialog or its scope node does not exist.
                    GetMRUList(spDialogUserPreferenceNode, spDefFileInfo);
                    spDefFileInfo.nMaxSavedFiles = MaxSavedFiles;
                }
            }
            catch (Exception ex)
            {
                exc = ex;
                Bentley.MicroStation.StartPoint.Log.DisplayMessage("Error in GetDialogUserPreference: " + exc.Message);
            }
            return spDefFileInfo;
        }

        /// <summary>
        /// Returns the signature from the dialog's xml node in the xml document.
        /// </summary>
        /// <param name="dialogPrefNode">The xml node to search in the xml document.</param>
        /// <returns>The last saved signature or null if unsuccessful.</returns>
        public static string GetLastUsedSignature(XmlNode dialogPrefNode)
        {
            return GetLastUsedItem(dialogPrefNode, "Signature");
        }

        /// <summary>
        /// Returns the version from the dialog's xml node in the xml document.
        /// </summary>
        /// <param name="dialogPrefNode">The xml node to search in the xml document.</param>
        /// <returns>The last saved version or null if unsuccessful.</returns>
        public static string GetLastUsedVersion(XmlNode dialogPrefNode)
        {
            return GetLastUsedItem(dialogPrefNode, "Version");
        }

        /// <summary>
        /// Returns the filename from the dialog's xml node in the xml document.
        /// </summary>
        /// <param name="dialogPrefNode">The xml node to search in the xml document.</param>
        /// <returns>The last saved filename or null if unsuccessful.</returns>
        public static string GetLastUsedFilename(XmlNode dialogPrefNode)
        {
            return GetLastUsedItem(dialogPrefNode, "Filename");
        }

        /// <summary>
        /// Returns the filter from the dialog's xml node in the xml document.
        /// </summary>
        /// <param name="dialogPrefNode">The xml node to search in the xml document.</param>
        /// <returns>The last saved filter or null if unsuccessful.</returns>
        public static string GetLastUsedFilter(XmlNode dialogPrefNode)
        {
            return GetLastUsedItem(dialogPrefNode, "Filter");
        }

        /// <summary>
        /// Returns the directory from the dialog's xml node in the xml document.
        /// </summary>
        /// <param name="dialogPrefNode">The xml node to search in the xml document.</param>
        /// <returns>The last saved directory or null if unsuccessful.</returns>
        public static string GetLastUsedDirectory(XmlNode dialogPrefNode)
        {
            return GetLastUsedItem(dialogPrefNode, "Directory");
        }

        /// <summary>
        /// Deletes the xml file on user's local machine
        /// </summary>
        public static void DeleteUserPreferences(string path)
        {
            try
            {
                // Checking first means a missing file is not reported as an error. Other failures,
                // such as access errors, are logged and not thrown.
                if (File.Exists(path))
                    File.Delete(path);
            }
            catch (Exception exc)
            {
                Bentley.MicroStation.StartPoint.Log.DisplayMessage("Error in DeleteUserPreferences: " + exc.Message);
            }
        }

        /// <summary>
        /// Given the dialog's ids it will search the xml document for the dialog's user preferences and remove its node.
        /// </summary>
        /// <param name="defaultDialogId">The default id of the dialog to search for in the xml document.</param>
        /// <param name="dialogId">The id of the dialog to search for in the xml document.</param>
        public static void RemoveDialogUserPreference(int defaultDialogId, int dialogId)
        {
            string xpathExpr = null;
            XmlNodeList dialogsNodeList = null;
            XmlNode dialogNode;
            XmlNode dialogsRootNode = null;
            Exception exc = null;

            try
            {
                dialogsNodeList = UserPreferencesXmlDoc.GetElementsByTagName("Dialogs");
                if ((null != dialogsNodeList) && (0 < dialogsNodeList.Count))
                {
                    dialogsRootNode = dialogsNodeList[0];
                    // The ids are ints, so the XPath string only ever holds digits and an optional
                    // minus sign. Both attributes must match for a node to be selected.
                    xpathExpr = "//Dialog[@dialogId=\"" + Convert.ToString(dialogId);
                    xpathExpr += "\" and @defaultDialogId=\"" + Convert.ToString(defaultDialogId) + "\"]";
                    dialogNode = dialogsRootNode.SelectSingleNode(xpathExpr);
                    if (null != dialogNode)
                        dialogsRootNode.RemoveChild(dialogNode);
                }
                else
                    return;
            }
            catch (Exception ex)
            {
                exc = ex;
                Bentley.MicroStation.StartPoint.Log.DisplayMessage("Error in RemoveDialogUserPreference: " + exc.Message);
            }

            // Saving runs even when no matching node was found or removal failed, so the file on
            // disk always mirrors the in-memory document.
            SaveUserPreferences();
        }

        /// <summary>
        /// Given the dialog's ids it will search for the dialog's xml node and if not found will
        /// create a node, using the dialog's unique user preferences as elements and attributes
        /// of that node.
        /// </summary>
        /// <param name="defaultDialogId">The default dialog's id to search for or create.</param>
        /// <param name="dialogId">The dialog's id to search for or create.</param>
        /// <param name="dialogName">The name of the dialog shown in the title bar.</param>
        /// <param name="fileScope">Denotes file source (ie. files from MicroStation or Sol. Designer).</param>
        /// <param name="spDefFileInfo">The unique user settings of the dialog to write to the xml document.</param>
        public static void SetDialogUserPreference(int defaultDialogId, int dialogId, 
            string dialogName, eFileScope fileScope, SPDefaultFileInfo spDefFileInfo)
        {
            int nodeCount;
            int n, m;
            string xpathExpr;
            XmlNode dialogPrefNode;
            XmlNodeList dialogXpathNode;
            XmlElement fileScopeElement = null;
            XmlNode fileScopeNode = null;
  
            XmlNode fileScopeNewNode = null;
            XmlNode fileInfoNewNode;
            string fileScopeName = Enum.GetName(typeof(eFileScope), fileScope);
            string fileInfoType = null;
            XmlElement fileInfoElement;
            SPDefaultFileInfo prevSPDefFileInfo = null;
            object spDefFileInfoName, spFileScope;
            Array spDefFileInfoNames, spFileScopeNames;
            XmlElement fileScopeMRUElement;
            string fileScopeMRUType = null;
            Exception exc = null;

            dialogPrefNode = null;
            fileInfoNewNode = null;
            fileInfoType = null;
            fileInfoElement = null;
            spFileScopeNames = null;
            spFileScope = null;
            fileScopeMRUType = null;
            fileScopeMRUElement = null;
            dialogXpathNode = null;
            prevSPDefFileInfo = null;
            fileScopeNewNode = null;
            exc = null;

            fileScopeName = Enum.GetName(typeof(eFileScope), fileScope);
            fileScopeNode = null;

            try
            {
                xpathExpr = "//Dialog[@dialogId=\"" + Convert.ToString(dialogId);
                xpathExpr += "\" and @defaultDialogId=\"" + Convert.ToString(defaultDialogId) + "\"]";
                dialogPrefNode = UserPreferencesXmlDoc.SelectSingleNode(xpathExpr);

                if (null == dialogPrefNode)
                {
                    fileScopeElement = UserPreferencesXmlDoc.CreateElement("Dialog");
                    fileScopeElement.SetAttribute("dialogId", Convert.ToString(dialogId));
                    fileScopeElement.SetAttribute("defaultDialogId", Convert.ToString(defaultDialogId));
                    fileScopeElement.SetAttribute("dialogName", dialogName);
                    // New dialogs start with a history cap of 4 entries per history list.
                    // SetMaxSavedFiles changes this later.
                    fileScopeElement.SetAttribute("nMaxSaved", "4");
                    dialogPrefNode = DialogsRootNode.AppendChild(fileScopeElement);
                }

                // Find/append by file scope
                xpathExpr = ".//" + fileScopeName;
                fileScopeNode = dialogPrefNode.SelectSingleNode(xpathExpr);
                if (null == fileScopeNode)
                {
                    fileScopeNewNode = UserPreferencesXmlDoc.CreateElement(fileScopeName);
                    fileScopeNode = dialogPrefNode.AppendChild(fileScopeNewNode);
                    spDefFileInfoNames = Enum.GetNames(typeof(eSPDefaultFileInfo));

                    for (m = 0; m < spDefFileInfoNames.Length; m++)
                    {
                        spDefFileInfoName = spDefFileInfoNames.GetValue(m);
                        fileInfoType = spDefFileInfoName.ToString();

                        fileInfoElement = UserPreferencesXmlDoc.CreateElement(fileInfoType);
                        // MRU holds no text of its own. It only holds one Saved* container per
                        // eSavedHistory name, added below.
                        if (!fileInfoElement.Name.Equals("MRU"))
                            fileInfoElement.InnerText = spDefFileInfo[fileInfoType];
                        fileInfoNewNode = fileScopeNode.AppendChild(fileInfoElement);

                        if (fileInfoNewNode.Name.Equals("MRU"))
                        {
                            spFileScopeNames = Enum.GetNames(typeof(eSavedHistory));
                            for (n = 0; n < spFileScopeNames.Length; n++)
                            {
                                spFileScope = spFileScopeNames.GetValue(n);
                                // Container names are "Saved" plus the plural of the history name,
                                // e.g. "Directory" gives "SavedDirectories" and "Filter" gives
                                // "SavedFilters". GetMRUList builds the same names to read them
                                // back.
                                fileScopeMRUType = "Saved" + ToPluralForm(spFileScope.ToString());
                                fileScopeMRUElement = UserPreferencesXmlDoc.CreateElement(fileScopeMRUType);
                                fileInfoNewNode.AppendChild(fileScopeMRUElement);
                            }
                        }
                    }
                }
                else
                {
                    // This selects the direct children of the scope element in document order.
                    // Because they were created in eSPDefaultFileInfo order, their names match the
                    // indexer keys.
                    xpathExpr = ".//*[parent::" + fileScopeName + "]";
                    dialogXpathNode = dialogPrefNode.SelectNodes(xpathExpr);
                    prevSPDefFileInfo = new SPDefaultFileInfo();

                    // The last child is skipped. This relies on MRU being the last element under
                    // the scope node, so its child history text is never overwritten by a single
                    // value.
                    for (nodeCount = 0; nodeCount < dialogXpathNode.Count - 1; nodeCount++)
                    {
                        // The old values are kept before being replaced, so they can be pushed
                        // into the history lists.
                        prevSPDefFileInfo[dialogXpathNode[nodeCount].Name] = dialogXpathNode[nodeCount].InnerText;
                        dialogXpathNode[nodeCount].InnerText = spDefFileInfo[dialogXpathNode[nodeCount].Name];
                    }

                    // On a first-time scope nothing is pushed to history; only an existing scope
                    // records its previous values.
                    UpdateSavedHistory(fileScopeNode, prevSPDefFileInfo);
                }
            }
            catch (Exception ex)
            {
                exc = ex;
                Bentley.MicroStation.StartPoint.Log.DisplayMessage("Error in SetDialogUserPreference: " + exc.Message);
            }

            SaveUserPreferences();
        }

        /// <summary>
        /// Given the dialog's ids this will change the maximum saved files allowed in history.
        /// </summary>
        /// <param name="defaultDialogId">The default dialog's id to search for or create.</param>
        /// <param name="dialogId">The dialog's id to search for or create.</param>
        /// <param name="nMaxSavedFiles">The maximum saved files allowed in history.</param>
        public static void SetMaxSavedFiles(int defaultDialogId, int dialogId, int nMaxSavedFiles)
        {
            string xpathExpr;
            XmlNode dialogPrefNode = null;
            Exception exc = null;
            XmlNode nMaxSavedNode;
            XmlAttributeCollection xAttrCollection = null;

            nMaxSavedNode = null;
            exc = null;

            try
            {
                xpathExpr = "//Dialog[@dialogId=\"" + Convert.ToString(dialogId);
                xpathExpr += "\" and @defaultDialogId=\"" + Convert.ToString(defaultDialogId) + "\"]";
                dialogPrefNode = UserPreferencesXmlDoc.SelectSingleNode(xpathExpr);

                if (null != dialogPrefNode)
                {
                    xAttrCollection = dialogPrefNode.Attributes;
                    nMaxSavedNode = xAttrCollection.GetNamedItem("nMaxSaved");
                    // Only the attribute changes; entries already stored beyond the new cap are
                    // left in place. A Dialog node without nMaxSaved makes this throw, and the
                    // failure is logged.
                    nMaxSavedNode.InnerText = Convert.ToString(nMaxSavedFiles);
                }
            }
            catch (Exception ex)
            {
                exc = ex;
                Bentley.MicroStation.StartPoint.Log.DisplayMessage("Error in SetMaxSavedFiles: " + exc.Message);
            }

            // Saved even when the dialog was not found.
            SaveUserPreferences();
        }

        /// <summary>
        /// Save the xml document on user's local machine
        /// </summary>
        public static void SaveUserPreferences()
        {
            Exception exc = null;

            try
            {
                // Writes to the path given to InitializeDOM. A failure is only logged, so callers
                // never see it.
                UserPreferencesXmlDoc.Save(UserRefFilepath);
            }
            catch (Exception ex)
            {
                exc = ex;
                Bentley.MicroStation.StartPoint.Log.DisplayMessage("Error in SaveUserPreferences: " + exc.Message);
            }
        }

        /// <summary>
        /// Retrieves the xml file from the user's local machine
        /// </summary>
        /// <returns>xml doc</returns>
        public static XmlDocument GetUserPreferencesFile()
        {
            XmlTextWriter xtw;
            bool fileLoaded = false;
            XmlDocument prefsXmlDoc = new XmlDocument();
            // With no resolver, the loader does not fetch external entities or DTDs referenced by
            // the file.
            prefsXmlDoc.XmlResolver = null;
            Exception exc = null;
            XmlException xmlExc = null;
            FileNotFoundException fNFE = null;

            // Loops until a load succeeds. A parse error leaves by throwing. Any other failure,
            // such as a locked or unreadable file, is logged and retried right away without limit.
            while (!fileLoaded)
            {
                try
                {
                    prefsXmlDoc.Load(UserRefFilepath);
                    fileLoaded = true;
                }
                catch (FileNotFoundException ex)
                {
                    // create/load a new file
                    fNFE = ex;
                    Bentley.MicroStation.StartPoint.Log.DisplayMessage("User's prefs file not found: " + fNFE.Message);
                    // The new file is written with an empty Dialogs element, since InitializeDOM
                    // needs that element to append dialogs. Reloading it below keeps a single code
                    // path for the returned document.
                    xtw = new XmlTextWriter(UserRefFilepath, Encoding.UTF8);
                    xtw.Formatting = Formatting.Indented;
                    xtw.WriteProcessingInstruction("xml", "version='1.0' encoding='UTF-8'");
                    // prefs
                    xtw.WriteStartElement("UserPreferences");
                    // version
                    xtw.WriteStartElement("Version");
                    xtw.WriteAttributeString("major", "1");
                    xtw.WriteAttributeString("minor", "0");
                    xtw.WriteEndElement();
                    // dialogs
                    xtw.WriteStartElement("Dialogs");
                    xtw.WriteEndElement();
                    // /prefs
                    xtw.WriteEndElement();
                    xtw.Close();
                    prefsXmlDoc.Load(UserRefFilepath);
                    fileLoaded = true;
                }
                catch (XmlException xEx)
                {
                    xmlExc = xEx;
                    // A malformed file is not overwritten. The localized message gets the path and
                    // the parser text as its two format arguments.
                    throw new Exception(string.Format(Utilities.GetLocalizedString("Error_XMLParse"),
                        UserRefFilepath, xmlExc.Message));
                }
                catch (Exception ex)
                {
                    exc = ex;
                    Bentley.MicroStation.StartPoint.Log.DisplayMessage("User's pref file is not available: " + exc.Message);
                }
            }
            return prefsXmlDoc;
        }

        /// <summary>
        /// Given the dialog's ids it will search the xml document for the dialog's user preferences.
        /// </summary>
        /// <param name="defaultDialogId">The default id of the dialog to search for in the xml document.</param>
        /// <param name="dialogId">The id of the dialog to search for in the xml document.</param>
        /// <param name="fileScope">Denotes file source (ie. files from MicroStation or Sol. Designer).</param>
        /// <returns>If dialog found, returns the dialogs last used information; otherwise, returns null.</returns>
        private static XmlNode GetDialogUserPreferenceAsXmlNode(int defaultDialogId, int dialogId, eFileScope fileScope)
        {
            string xpathExpr;
            XmlNode dialogPrefNode, dialogNode;
            Exception exc = null;
            XmlAttributeCollection xAttrCollection = null;
            XmlNode nMaxSavedNode = null;

            dialogNode = null;
            exc = null;
            dialogPrefNode = null;

            try
            {
                string fileScopeName = Enum.GetName(typeof(eFileScope), fileScope);
                // This matches the scope element anywhere below the matching Dialog, but
                // ParentNode below is taken as the Dialog. That only holds when the scope is a
                // direct child, which is how SetDialogUserPreference creates it.
                xpathExpr = "//" + fileScopeName;
                xpathExpr += "[ancestor::Dialog[@dialogId=\"" + Convert.ToString(dialogId);
                xpathExpr += "\" and @defaultDialogId=\"" + Convert.ToString(defaultDialogId) + "\"]]";
                dialogNode = UserPreferencesXmlDoc.SelectSingleNode(xpathExpr);

                if (null != dialogNode)
                {
                    dialogPrefNode = dialogNode.ParentNode;
                    xAttrCollection = dialogPrefNode.Attributes;
                    nMaxSavedNode = xAttrCollection.GetNamedItem("nMaxSaved");
                    // MaxSavedFiles is static, so it always holds the cap of the most recently
                    // looked-up dialog. A missing or non-numeric nMaxSaved is logged, and the
                    // found node is still returned.
                    MaxSavedFiles = Convert.ToInt32(nMaxSavedNode.InnerText);
                }
            }
            catch (Exception ex)
            {
                exc = ex;
                Bentley.MicroStation.StartPoint.Log.DisplayMessage("Error in GetDialogUserPreferenceAsXmlNode: " + exc.Message);
            }
            return dialogNode;
        }

        /// <summary>
        /// Update SavedHistory
        /// </summary>
        private static void UpdateSavedHistory(XmlNode fileScopeNode, SPDefaultFileInfo prevSPDefFileInfo)
        {
            XmlNodeList dialogXpathNode;
            int i;
            string fileInfoElement;
            int n;
            XmlElement newFileInfoElement = null;
            string xpathExpr;
            Array spFileScopeNames;
            int maxSavedFiles;
            string oldestSavedText;
            XmlNode fileInfoNode, UserPrefNode, newUserPrefNode;
            Exception exc = null;

            UserPrefNode = null;
            newUserPrefNode = null;
            exc = null;

            try
            {
                xpathExpr = "./MRU";
                fileInfoNode = fileScopeNode.SelectSingleNode(xpathExpr);
                // The cap is read from the Dialog element that is the scope node's parent, one
                // value for all history lists of that dialog.
                maxSavedFiles = Convert.ToInt32(fileScopeNode.ParentNode.Attributes.GetNamedItem("nMaxSaved").Value);
                spFileScopeNames = Enum.GetNames(typeof(eSavedHistory));

                for (n = 0; n < spFileScopeNames.Length; n++)
                {
                    fileInfoElement = spFileScopeNames.GetValue(n).ToString();
                    xpathExpr = ".//" + fileInfoElement;
                    dialogXpathNode = fileInfoNode.SelectNodes(xpathExpr);

                    // If the newest history entry already equals the previous value, this
                    // history list is left as it is and the next one is updated.
                    if ((0 < dialogXpathNode.Count) &&
                        (dialogXpathNode[0].InnerText.Equals(prevSPDefFileInfo[fileInfoElement])))
                        continue;

                    // This shifts entries one place toward the end, starting from the last.
                    // Indices at or above the cap are never overwritten, and index 0 is left for
                    // the new value. The oldest entry is kept first, for the element appended below.
                    oldestSavedText = (0 < dialogXpathNode.Count) ? dialogXpathNode[dialogXpathNode.Count - 1].InnerText : null;
                    for (i = dialogXpathNode.Count - 1; i > 0; i--)
                        if (i >= maxSavedFiles)
                            continue;
                        else
                            dialogXpathNode[i].InnerText = dialogXpathNode[i - 1].InnerText;

                    // A new element is only added while the list is below the cap. For example,
                    // with a cap of 4 and 4 entries, nothing is appended.
                    if (maxSavedFiles > dialogXpathNode.Count)
                    {
                        newFileInfoElement = UserPreferencesXmlDoc.CreateElement(fileInfoElement);
                        if (0 < dialogXpathNode.Count)
                            newFileInfoElement.InnerText = oldestSavedText;
                        else
                            newFileInfoElement.InnerText = prevSPDefFileInfo[fileInfoElement];

                        // This relies on the Saved* containers under MRU being in the same order
                        // as the eSavedHistory names, as SetDialogUserPreference creates them.
                        UserPrefNode = fileInfoNode.ChildNodes[n];
                        newUserPrefNode = UserPrefNode.AppendChild(newFileInfoElement);
                    }

                    if (0 < dialogXpathNode.Count)
                        dialogXpathNode[0].InnerText = prevSPDefFileInfo[fileInfoElement];
                }
            }
            catch (Exception ex)
            {
                exc = ex;
                Bentley.MicroStation.StartPoint.Log.DisplayMessage("Error in UpdateSavedHistory: " + exc.Message);
            }
            SaveUserPreferences();
        }

        /// <summary>
        /// Returns the last used item from the dialog's xml node in the xml document.
        /// </summary>
        /// <param name="itemName">The item name to seach in the xml document.</param>
        /// <returns>The last saved itemName or null if unsuccessful.</returns>
        private static string GetLastUsedItem(XmlNode dialogPrefNode, string itemName)
        {
            string xpathExpr;
            string itemValue = null;
            Exception exc = null;

            try
            {
                xpathExpr = ".//" + itemName;
                // ".//" returns the first matching descendant in document order. A missing element
                // throws, which is logged, and null is returned.
                itemValue = dialogPrefNode.SelectSingleNode(xpathExpr).InnerText;
            }
            catch (Exception ex)
            {
                exc = ex;
                Bentley.MicroStation.StartPoint.Log.DisplayMessage("Error in GetLastUsedItem: " + exc.Message);
            }
            return itemValue;
        }

        /// <summary>
        /// Returns the string as a pluralized value
        /// </summary>
        /// <param name="strSingularForm">The string in its singular form</param>
        /// <returns>String as plural form</returns>
        static string ToPluralForm(string strSingularForm)
        {
            // This only handles a trailing "y" and the plain "s" case, e.g. "History" gives
            // "Histories" and "Filename" gives "Filenames". The names it builds must match the
            // element names already in existing files.
            if (strSingularForm.EndsWith("y"))
                return strSingularForm.Substring(0, strSingularForm.Length - 1) + "ies";
            return strSingularForm + "s";
        }
       
        /// <summary>
        /// Get all MRU lists for file directory scope in the xml document for given dialog.
        /// </summary>
        /// <param name="dialogPrefNode">The dialog's xml node to search in the xml document.</param>
        /// <param name="prevSPDefFileInfo">Prev file directory scope information.</param>
        private static void GetMRUList(XmlNode dialogPrefNode, SPDefaultFileInfo prevSPDefFileInfo)
        {
            int iteratingNode;
            int n;
            string MRUXpathExpr;
            XmlNodeList tempNodeList;
            string fileScopeItemName;
            Array spFileScopeNames = Enum.GetNames(typeof(eSavedHistory));

            try
            {
                // Casting the loop index to eSavedHistory assumes the enum values run from 0 in
                // the same order as Enum.GetNames returns them.
                for (n = 0; n < spFileScopeNames.Length; n++)
                {
                    fileScopeItemName = spFileScopeNames.GetValue(n).ToString();
                    MRUXpathExpr = ".//MRU/" + "Saved" + ToPluralForm(fileScopeItemName);
                    MRUXpathExpr += "/" + fileScopeItemName;
                    tempNodeList = dialogPrefNode.SelectNodes(MRUXpathExpr);

                    // Entries are copied in document order, so index 0 is the newest value pushed
                    // by UpdateSavedHistory.
                    for (iteratingNode = 0; iteratingNode < tempNodeList.Count; iteratingNode++)
                        prevSPDefFileInfo[(eSavedHistory)n, iteratingNode] = tempNodeList[iteratingNode].InnerText;
                }
            }
            catch (Exception exc)
            {
                Bentley.MicroStation.StartPoint.Log.DisplayMessage("Error in GetMRUList: " + exc.Message);
            }
        }

        private static void Log(string m) { Bentley.MicroStation.StartPoint.Log.DisplayMessage(m); }
    }
}
