using System;
using System.Collections.Generic;
using System.Collections;
using System.IO.IsolatedStorage;
using System.Windows.Forms;
using Bentley.Print;
// It is not possible to store an object in the hash table that is not serializable.
namespace PrintOrganizer
	{
    /// <summary>
    /// Only the string dictionary is stored. Override flags are excluded, so after loading saved
    /// settings ApplyOverrideSettings must run again to restore them.
    /// </summary>
    [Serializable()]
	internal class PersistentSettings
		{
        private Dictionary<string, string>  m_dictionary;
        /// <summary>
        /// This stays null until ApplyOverrideSettings runs, and IsOverrideDefined treats null as
        /// "not overridden".
        /// </summary>
        [NonSerialized()] private Dictionary<string, bool> m_isOverrideDefined;

		#region Constructors

		public PersistentSettings()
			{
			m_dictionary = new Dictionary<string, string>();
            // Defaults are written at construction time, so every Get method finds these keys
            // unless they are removed later.
            LoadDefaultSettings();
			}

		#endregion

        #region Properties
        ///<summary>Deliver dictionary of settings</summary>
        public IDictionary Settings { get { return m_dictionary; } }
        #endregion

        #region Methods 
        /// <summary>
        /// Initial a table of settings that keyed by a string. Used only when there is no settings stored previously.
        /// </summary>
        private void LoadDefaultSettings()
            {
            // Set defaults for options dialog
            m_dictionary["PrefOpenReadOnly"] = "true";
            
            // search for default pdf.pltcfg on MS_PLTCFG_PATH
            string pltCfgPath = Bentley.Internal.MicroStation.Environment.ExpandVariable("MS_PLTCFG_PATH"); 
            // When the search finds nothing, the bare file name is stored as the setting.
            // Otherwise the path found by the search is turned into a full path.
            string pdfPltCfg = FUTools.SearchUfs("pdf.pltcfg", pltCfgPath, null, null);
            if (string.IsNullOrEmpty(pdfPltCfg))
                {m_dictionary["PrefCreatePdfPltcfg"] = "pdf.pltcfg";}
            else
                {
                pdfPltCfg = FUTools.FindFullHfs(pdfPltCfg);
                m_dictionary["PrefCreatePdfPltcfg"] = pdfPltCfg;
                }
            
            }
        /// <summary>
        /// Finally, apply NPC-defined setting overrides if they are defined in the configuraiton
        /// file for this application
        /// </summary>
        public void ApplyOverrideSettings()
            {
            // Create a data structure to keep track of which settings related to 
            // NPC overrides.  GetBool/GetInt and GetString are NOT aware of NPC and so 
            // we chose here to create a new data set to track which settings in the dictionary were set
            // by override variables.
            m_isOverrideDefined = new Dictionary<string, bool>();

            // Check the environment to see if any settings are being defined
            string envVar = Bentley.Internal.MicroStation.Environment.ExpandVariable("MS_PRINTORGANIZER_OPEN_DGN_READWRITE");
            // An empty or undefined variable leaves both the value and the override flag
            // unchanged.
            if (false == string.IsNullOrEmpty(envVar))
                {
                // we only want one way to determine if the settings is defined by an NPC ops file
                m_isOverrideDefined["PrefOpenReadOnly"] = true;

                // if the environment variable is void (variable not defined) then this override won't apply and
                // settings will be determined by the other mechanisms
                // In theory, the expression is evaluated...some expressions could be broken but that's up to an admin configuring things
                if (0 == string.Compare(envVar, "1"))
                    {m_dictionary["PrefOpenReadOnly"] = "false";}
                else
                    {m_dictionary["PrefOpenReadOnly"] = "true";} // would apply if value is 0 or not valid
                }
            // Any non-empty value is stored as given, with no check on the path. It replaces the
            // default found by the search.
            envVar = Bentley.Internal.MicroStation.Environment.ExpandVariable("MS_PRINTORGANIZER_CREATEPDF_PLTCFG");
            if (false == string.IsNullOrEmpty(envVar))
                {
                // we only want one way to determine if the settings is defined by an NPC ops file
                m_isOverrideDefined["PrefCreatePdfPltcfg"] = true;
                   
                // if the environment variable is void (variable not defined) then this override won't apply and
                // settings will be determined by the other mechanisms
                m_dictionary["PrefCreatePdfPltcfg"] = envVar;
                }
            }

        /// <summary>Set string value at key. If string is null then do nothing</summary>
        /// <param name="key">For a corresponding string</param>
        /// <param name="strValue">String setting to persist</param>
        public void SetStringValue(string key, string strValue)
            {
            // A null value is ignored rather than stored, so there is no way to clear a key
            // through this method; use RemoveValue instead.
            if (string.IsNullOrEmpty(key) || strValue == null)
                return;
            m_dictionary[key] = strValue;
            }

        /// <summary>
        /// Get a certain value via a key.
        /// </summary>
        /// <param name="key">Key of a ptential setting item</param>
        /// <param name="defaultValue">Value returned if no value corresponds to the key</param>
        /// <returns>String setting value corresponding to key or return the default value
        ///          provided by the caller if none is found</returns>
        public string GetStringValue(string key, string defaultValue)
            {
            if (String.IsNullOrEmpty(key))
                return defaultValue;
            // This returns the stored value even when it is an empty string. The default is
            // returned only when the key is missing.
            if ((m_dictionary.Count > 0) && (m_dictionary.ContainsKey(key)))
                {
                return m_dictionary[key];
                }
            return defaultValue;
            }

        /// <summary>Set an integer value. <br/></summary>
        /// <param name="key">For the corresponding individual setting item</param>
        /// <param name="intValue">Integer setting to persist</param>
        public void SetIntValue(string key, int intValue)
            {
            if (string.IsNullOrEmpty(key) )
                return;
            m_dictionary[key] = intValue.ToString();
            }

        /// <summary>Function to get an integer setting value</summary>
        /// <param name="key">Key of a ptential setting item</param>
        /// <param name="defaultValue">Value returned if no corresponds value with the key</param>
        /// <returns>A setting integer value corresponding to key.</returns>
        public int GetIntValue(string key, int defaultValue)
            {
            if (String.IsNullOrEmpty(key))
                return defaultValue;
            if ((m_dictionary.Count > 0) && (m_dictionary.ContainsKey(key)))
                {
                int result;
                // A stored value that cannot be parsed, or that is outside the int range, falls
                // back to the default rather than throwing.
                if (false == int.TryParse(m_dictionary[key], out result))
                    return defaultValue;
                return result;
                }
            return defaultValue;
            }

        /// <summary>Set a bool value.</summary>
        /// <param name="key">Key for the bool setting item to persist</param>
        /// <param name="boolValue">Value assigned to the corresponding key item</param>
        public void SetBoolValue(string key, bool boolValue)
            {
             if (string.IsNullOrEmpty(key) )
                return;
            m_dictionary[key] = boolValue?"true":"false";
            }

        /// <summary>Function to get a bool setting value</summary>
        /// <param name="key">Key of a ptential setting item</param>
        /// <param name="defaultValue">Value returned if no key corresponds to a value</param>
        /// <returns>A setting bool corresponding to the key.</returns>
        public bool GetBoolValue(string key, bool defaultValue)
            {
            if (String.IsNullOrEmpty(key))
                return defaultValue;
            if ((m_dictionary.Count > 0) && (m_dictionary.ContainsKey(key)))
                {
                // The comparison ignores case. Any stored text other than "true" reads as false,
                // not as the default.
                if (0 != string.Compare(m_dictionary[key], "true", true))
                    return false;
                return true;
                }
            return defaultValue;
            }

        /// <summary>
        /// Allow the dictionary of setting values to be modified to remove a key-setting pair
        /// </summary>
        /// <param name="key">For the corresponding setting to persist.</param>
        /// <returns></returns>
        public bool RemoveValue(string key)
            {
            if (String.IsNullOrEmpty(key))
                return false;
            return m_dictionary.Remove(key);
           }
        /// <summary>
        /// Return true if this key is overridden by the NPC environment
        /// </summary>
        /// <param name="key">A settings key</param>
        /// <returns></returns>
        public bool IsOverrideDefined(string key)
            {
            if (string.IsNullOrEmpty(key))
                return false;
            // ApplyOverrideSettings must have run first; until then, every key reports as not
            // overridden.
            if (null == m_isOverrideDefined)
                return false;
            if (0 == m_isOverrideDefined.Count)
                return false;
            if (false == m_isOverrideDefined.ContainsKey(key))
                return false;
            return m_isOverrideDefined[key];
            }
		#endregion
		}
	}
