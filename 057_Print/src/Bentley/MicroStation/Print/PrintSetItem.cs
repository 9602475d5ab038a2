using System;
using System.Collections.Generic;
using System.Xml;
using Bentley.Print;

namespace Bentley.MicroStation.Print
    {
    /// <summary>
    /// The base class for all items derived from PrintSet.
    /// </summary>
    /// <remarks>
    /// <para>An <see cref="PrintSet"/> is normally associated with a 
    /// <see cref="IPrinter"/>, which it uses to render its <see cref="IPrintSet.Sheets"/>.</para>
    /// </remarks>
    public abstract class PrintSetItem : MarshalByRefObject, IInternalPrintSetItem
        {
        #region Public Methods

        /// <summary>
        /// Initializes an instance of the <see cref="PrintSetItem"/> class with the specified parameters.
        /// </summary>
        /// <param name="printSet">The associated <see cref="IPrintSet"/>.</param>
        public PrintSetItem (IPrintSet printSet)
            {
            // Each new item starts with a fresh random key; Copy keeps this key unless asked for a
            // new one, so two items can share a key until SetKey is called.
            m_key = System.Guid.NewGuid();
            // The cast throws InvalidCastException if the print set does not also implement
            // IInternalPrintSet; a null print set passes through, as the surrogate constructors
            // rely on.
            m_printSet = (IInternalPrintSet) printSet;
            m_customProperties = new System.Collections.Generic.Dictionary<string, string>();
            }
            
        /// <summary>
        /// Returns a copy of this item.
        /// </summary>
        /// <param name="generateUniqueKey">
        /// True to generate a unique item key for the copied item, False to retain the source item key.
        /// </param>
        /// <returns>
        /// A clone of this <see cref="IPrintSetItem"/>.
        /// </returns>
        public virtual IPrintSetItem Copy (bool generateUniqueKey)
            {
            // MemberwiseClone copies fields shallowly, so the clone shares the print set, parent
            // folder and any event subscribers with the source until they are replaced.
            PrintSetItem newItem = (PrintSetItem) this.MemberwiseClone();
            
            if (newItem == null)
                return null;
                
            // Make separate copies of the dictionaries.
            if (null != m_customProperties)
                {
                // Without this copy both items would edit one dictionary, and a change to the
                // clone's custom properties would show up on the source.
                newItem.m_customProperties = new Dictionary<string, string>(m_customProperties);
                }
            // The unknown-properties dictionary is created lazily by SetUnknownPropertyValue, so
            // it may still be null here; a null stays null on the clone.
            if (null != m_unknownProperties)
                {
                newItem.m_unknownProperties = new Dictionary<string, string>(m_unknownProperties);
                }
            
            // The new item needs a new unique identity.
            if (generateUniqueKey)
                newItem.SetKey (InternalPrintSet.GetNewItemKey());
                
            return newItem;
            }

        #endregion Public Methods
            
        #region Public properties

        /// <summary>
        /// Gets the <see cref="PrintSetItemType"/> of this item.
        /// </summary>
        public PrintSetItemType ItemType
            {
            get { return m_itemType; }
            }

        /// <summary>
        /// Gets and sets the user-supplied name of this item.
        /// </summary>
        /// <remarks>
        /// <note>In a pricipal print set or one of its subsets, two items can have the same name.
        /// However, names cannot be changed once they have been assigned to items in a print set.
        /// </note>
        /// </remarks>
        public virtual string Name
            {
            get { return m_name; }
            
            set 
                { 
                // Compute the change before assigning so that setting the same name again raises
                // no event and leaves IsModified untouched.
                bool nameChanged = (m_name != value);
                m_name = value;
                if (nameChanged)
                    {
                    InvokePropertyValueChangedEvent("Name");
                    IsModified = true;
                    }
                }
            }

        /// <summary>
        /// Gets the system-supplied unique key of this item.
        /// </summary>
        public Guid Key
            {
            get { return m_key; }
            }

        /// <summary>
        /// The containing <see cref="IFolder"/>.
        /// </summary>
        public IFolder ParentFolder
            {
            get { return m_parentFolder; }
            }
            
        /// <summary>
        /// Gets the current major version number of the ECSchema used to represent this item.
        /// </summary>
        public int CurrentSchemaMajorVersion
            {
            get { return m_currentSchemaMajorVersion; }
            }
            
        /// <summary>
        /// Gets the current minor version number of the ECSchema used to represent this item.
        /// </summary>
        public int CurrentSchemaMinorVersion
            {
            get { return m_currentSchemaMinorVersion; }
            }

        #endregion Public properties

        #region Internal methods
        
        /// <summary>
        /// Sets the key for this item.
        /// </summary>
        /// <param name="key">The new key for this item.</param>
        /// <remarks>
        /// If this operation generates a duplicate key, the caller will raise an exception.
        /// </remarks>
        public void SetKey (Guid key)
            {
            m_key = key;
            }

        /// <summary>
        /// Sets the parent folder.
        /// </summary>
        /// <param name="parentFolder">The parent folder.</param>
        public void SetParentFolder (IFolder parentFolder)
            {
            m_parentFolder = parentFolder;
            }
            
        #endregion Internal methods

        #region Public members needed only by PrintLib

        /// <summary>
        /// Gets a value indicating whether de-serialization is active.
        /// </summary>
        public bool IsDeserializeActive
            {
            get { return m_isDeserializeActive; }
            }

        /// <summary>
        /// The parent print set - accessible only to PrintLib.
        /// </summary>
        public IPrintSet PrintSet
            {
            get { return m_printSet; }
            }
            
        /// <summary>
        /// Gets an <see cref="IDictionary"/> of custom self-defined properties.
        /// </summary>
        public IDictionary<string,string> CustomProperties
            {
            get { return m_customProperties; }
            }
            
        /// <summary>
        /// Notify the observer that custom properties have been modified.
        /// </summary>
        public void SetCustomPropertiesModified()
            {
            InvokePropertyValueChangedEvent ("CustomProperties");
            IsModified = true;
            }

        /// <summary>
        /// Gets and sets the parent <see cref="IInternalPrintSet"/>.
        /// </summary>
        public virtual IInternalPrintSet InternalPrintSet 
            { 
            get { return m_printSet; } 
            set { m_printSet = value; } 
            }
            
        /// <summary>
        /// Gets and sets the folder sort order.
        /// </summary>
        public int SortOrder
            {
            get { return m_sortOrder; }
            set { m_sortOrder = value; }
            }
            
        /// <summary>
        /// Gets the <see cref="IInternalPrinter"/> for this item.
        /// </summary>
        /// <returns>
        /// An <see cref="IPrinter"/>, or null if there is no printer.
        /// </returns>
        public virtual IInternalPrinter InternalPrinter 
            { 
            get 
                {
                if (null == m_printSet)
                    return null;
                // Returns null when the printer is absent or does not implement IInternalPrinter.
                return m_printSet.Printer as IInternalPrinter;
                }
            }
            

        #endregion Public members needed only by PrintLib

        #region Public methods visible only to PrintLib

        /// <summary>
        /// Gets or sets a <see cref="Boolean"/> value indicating whether 
        /// the print set results have been modified since it was last 
        /// serialized to MicroStation XML.
        /// </summary>
        public virtual bool IsModified 
            { 
            get
                {
                return m_isModified ; 
                }
                
            set 
                {
                // Setting false also clears the print set's flag, even if other items in the set
                // are still modified.
                m_isModified = value; 
                
                // If this item is a member of a print set, propagate the change to the print set.
                if (null != m_printSet && m_printSet != this)
                    m_printSet.IsModified  = value; 
                }
            }
                
        /// <summary>
        /// This function must be called before calling the Serialize function on this item.
        /// </summary>
        public virtual void BeginSerialize()
            {
            }
        
        /// <summary>
        /// This function must be called after the Serialize function on this item has completed.
        /// </summary>
        public virtual void EndSerialize()
            {
            IsModified = false;      // notify base class
            }

        /// <summary>
        /// This function must be called before calling the Deserialize function on this item.
        /// </summary>
        public virtual void BeginDeserialize()
            {
            m_isDeserializeActive = true;
            }

        /// <summary>
        /// This function must be called after the Deserialize function on this item has completed.
        /// </summary>
        /// <returns>
        /// <c>true</c> if the print set item was successfully deserialized.
        /// </returns>
        /// <remarks>
        /// The caller should check the result before invoking other functions that might not operate properly on a print set item that has partial property values.
        /// Other derived classes of this function may have their own EndDeserialize functions to finalize the deserialization of each derived class.
        /// </remarks>
        public virtual bool EndDeserialize()
            {
            // Writes the field directly instead of the IsModified property, so the parent print
            // set's flag is left as it was.
            m_isModified = false;  // bypass the propagation to parent functionality to save time
            
            m_isDeserializeActive = false;
            
            return true;
            }

        /// <summary>
        /// Invoke the OnUserMessage event.
        /// </summary>
        /// <param name="userMessage">The user message to report.</param>
        public virtual void InvokeUserMessageEvent (IUserMessage userMessage)
            {
            if (null != m_printSet)
                m_printSet.InvokeUserMessageEvent (userMessage);
            }
            
        /// <summary>
        /// Get the full name of the item, composed of all ancestral folder names 
        /// <em>and</em> the item name.
        /// </summary>
        /// <param name="separator">The folder separator.</param>
        /// <returns>The name of the item beginning with a separator.</returns>
        /// <remarks>
        /// For example: GetFullName() might return the string "\FolderA\FolderB\ItemC"
        /// </remarks>
        public string GetFullName (string separator)
            {
            string fullName = Name;
            
            IFolder folder ;
            // The walk stops at the print set, so the print set's own name never appears in the
            // result. With separator "\" and folders A and B above item C, the result is "A\B\C";
            // a separator is placed only between names.
            for (folder = m_parentFolder; null != folder && folder != m_printSet; folder = folder.ParentFolder)
                {
                fullName = folder.Name + separator + fullName;
                }

            return fullName;
            }

        public static int GetArrayIndexFromAccessString(string accessString)
            {
            #region Get the array index number

            // Look for an expression in the form: text[##]
            int firstBracketChar = accessString.IndexOf('[');
            int len = accessString.Length;
            // The text needs a '[' with at least one character after it; "a[" or "[]" gives -1.
            if ((len < 3) || (firstBracketChar < 0) || (firstBracketChar+1 >= len))
                return -1;

            // See if there is a matching terminator bracket.
            int lastBracketChar = accessString.IndexOf(']');
            // IndexOf finds the first ']', so in "Arr[2].X[5]" the index read is 2.
            if ((lastBracketChar < 2) || (lastBracketChar < firstBracketChar) )
                return -1;

            string arrayPositionText = accessString.Substring (firstBracketChar+1, (lastBracketChar - firstBracketChar) - 1);
            #endregion Get the array index number
            
            // Throws FormatException when the text between the brackets is not an integer, such as
            // "x[a]".
            return Int32.Parse (arrayPositionText);
            }
            
        public static string GetStructMemberNameFromAccessString(string accessString)
            {
            // Everything after the first period is returned. "CustomProperties[1].Value" gives
            // "Value"; with no period the result is null.
            int firstPeriodChar = accessString.IndexOf('.');
            if (firstPeriodChar < 0)
                return null;
            return accessString.Substring(firstPeriodChar + 1, accessString.Length - firstPeriodChar - 1);
            }
            
        private string GetCustomPropertyKeyFromArrayIndex (int arrayIndex)
            {
            string key = null;
            
            // Find the key to the item at the array index
            int count = 0;
            // The index is a position in the dictionary's enumeration order, not a stored value.
            // An index out of range or negative gives null.
            foreach (string keyEnum in m_customProperties.Keys)
                {
                if (count == arrayIndex)
                    {
                    key = keyEnum;
                    break;
                    }
                count++;
                }
            return key;
            }
            
        private string GetCustomPropertyValueFromArrayIndex (int arrayIndex)
            {
            string value = null;
            
            // Find the value of the item at the array index
            int count = 0;
            foreach (string valueEnum in m_customProperties.Values)
                {
                if (count == arrayIndex)
                    {
                    value = valueEnum;
                    break;
                    }
                count++;
                }
            return value;
            }
            
        /// <summary>
        /// Gets the value of an fspec struct member by fspec name.
        /// </summary>
        /// <param name="fspec">The FileSpec.</param>
        /// <param name="accessString">e.g. PrinterSettingsFspec.Ufs</param>
        /// <returns>The file name desired if not null.</returns>
        public string GetFileSpecMemberFromAccessString (FileSpec fspec, string accessString)
            {
            if (null == fspec)
                return null;

            string fspecMemberName = GetStructMemberNameFromAccessString(accessString);
            if (fspecMemberName == "Ufs")    // Ufs
                return fspec.Ufs;
            if (fspecMemberName == "Hfs")    // Hfs
                return fspec.Hfs;
            if (fspecMemberName == "Moniker")    // Moniker
                {
                if (! fspec.IsDefinedMonikerString)
                    return null;
                return fspec.MonikerString;
                }
            return null; // something wrong
            }

        /// <summary>
        /// Sets the value of an fspec structure member by its name.
        /// </summary>
        /// <param name="fspec">The FileSpec instance to change.</param>
        /// <param name="accessString">String denoting which field of fspec structure member to set.</param>
        /// <param name="value">String to set.</param>
        public void SetFileSpecMemberFromAccessString (ref FileSpec fspec, string accessString, string value)
            {
            if (null == fspec)
                fspec = new FileSpec();

            string fspecMemberName = GetStructMemberNameFromAccessString(accessString);
            if (fspecMemberName == "Ufs")
                fspec.Ufs = value;
            if (fspecMemberName == "Hfs")
                fspec.Hfs = value;
            if (fspecMemberName == "Moniker")
                fspec.MonikerString = value;
            }
        

        /// <summary>
        /// Gets the value of a property.
        /// </summary>
        /// <param name="accessString">The path to the value expression - e.g. "Color" or "AuxTransform.ZextScale" or "ClipBoundary.Vertices[2]".</param>
        /// <returns>The value of the property - an object compatible with the corresponding of type <see cref="FoundationIFECType"/>.</returns>
        public virtual object GetPropertyValue (string accessString)
            {
            if (accessString == "Name")
                return m_name;
            if (accessString == "Key")
                return m_key.ToString();

            // This is a prefix match on "CustomProperties", so any access string that begins with
            // it reaches this branch.
            if (0 == String.Compare(accessString, 0, "CustomProperties", 0, ("CustomProperties".Length)))
                {
                int arrayIndex = GetArrayIndexFromAccessString(accessString);
                string structMemberName = GetStructMemberNameFromAccessString (accessString);
                // The array index is ignored for "Name" lookups until this point; a missing
                // bracket index gives -1 and therefore null.
                if (structMemberName == "Name")
                    return GetCustomPropertyKeyFromArrayIndex (arrayIndex);
                if (structMemberName == "Value")
                    return GetCustomPropertyValueFromArrayIndex (arrayIndex);
                }
            
            return null;
            }



        /// <summary>
        /// Sets the value of a property.
        /// </summary>
        /// <param name="accessString">The path to the value - e.g. "Color" or "AuxTransform.ZextScale" or "ClipBoundary.Vertices[2]".</param>
        /// <param name="propertyValue">An object representing the new value - only the types listed in <see cref="FoundationIFECType"/> are allowed.</param>
        public virtual bool SetPropertyValue (string accessString, object propertyValue)
            {
            if (accessString == "Name")
                {
                // Unlike the Name property, this raises no change event and does not set
                // IsModified, so loading a name does not mark the item modified.
                m_name = propertyValue as string;
                return true;
                }

            if (accessString == "Key")
                {
                // XmlConvert.ToGuid throws on a null or badly formed string.
                SetKey (XmlConvert.ToGuid(propertyValue as string));
                return true;
                }

            if (0 == String.Compare(accessString, 0, "CustomProperties", 0, ("CustomProperties".Length)))
                {
                string structMemberName = GetStructMemberNameFromAccessString (accessString);
                if (structMemberName == "Name")
                    {
                    // The name becomes the key with a null value. When the key already exists, its
                    // value is overwritten with the name itself.
                    string newKey = (string)propertyValue;
                    if (m_customProperties.ContainsKey(newKey)) 
                        m_customProperties[newKey] = (string)propertyValue;
                    else
                        m_customProperties.Add (newKey, null); // This is for new structure which only have name set in constructor
                    }
                else if (structMemberName == "Value")
                    {
                    int arrayIndex = GetArrayIndexFromAccessString(accessString);
                    string key = GetCustomPropertyKeyFromArrayIndex(arrayIndex);
                    if (null != key)
                        m_customProperties[key] = (string)propertyValue;
                    }

                return true;
                }
            return false;
            }

        /// <summary>
        /// Gets unknown property value to set unknown property value.
        /// </summary>
        /// <param name="accessString"></param>
        /// <returns>string unknown property value</returns>
        public string GetUnknownPropertyValue (string accessString)
            {
            if (null == m_unknownProperties)
                return null;

            // The indexer throws KeyNotFoundException for an access string that was never set,
            // unlike the null dictionary case above.
            return m_unknownProperties [accessString];
            }

        /// <summary>
        /// Sets unknown property value to set unknown property value.
        /// </summary>
        /// <param name="accessString"></param>
        /// <param name="propertyValue">string unknown property value</param>
        public void SetUnknownPropertyValue (string accessString, string propertyValue)
            {
            if (null == m_unknownProperties)
                m_unknownProperties = new Dictionary<string, string> ();

            m_unknownProperties [accessString] = propertyValue;
            }

        /// <summary>
        /// Gets the number of elements in an array property.
        /// </summary>
        /// <param name="propertyName">The name of the array property.</param>
        /// <returns>The number of current elements in the array, which must be greater or equal to 0. If the specified name does not represent an array property, then -1 is returned.</returns>
        public virtual int ArrayPropertyCount (string propertyName)
            {
            if (propertyName == "CustomProperties")
                return m_customProperties.Count;

            // if can't parse
            return -1;
            }

        /// <summary>
        /// Gets a value indicating whether an array property is fixed size.
        /// </summary>
        /// <param name="propertyName">The name of the array property.</param>
        /// <returns>0 to indicate a dynamic array - 1 to indicate a fixed size array - -1 to indicate that "arrayPropertyName" is not an array property supported by this object.</returns>
        public virtual int ArrayPropertyIsFixedSize (string propertyName)
            {
            if (propertyName == "CustomProperties")
                return 0;

            // if can't parse
            return -1;
            }

        /// <summary>
        /// Removes an element from an array property.
        /// </summary>
        /// <param name="propertyName">The name of the array property.</param>
        /// <param name="arrayIndex">The array index of the element to remove.</param>
        /// <returns>True if successful, False to indicate that the specified name does not represent an array property or bad array index.</returns>
        public virtual bool ArrayPropertyRemoveAt (string propertyName, int arrayIndex)
            {
            if (propertyName == "CustomProperties")
                {
                string key = GetCustomPropertyKeyFromArrayIndex(arrayIndex);
                if (null != key)
                    m_customProperties.Remove (key);
                // Returns true even when the index matched no entry and nothing was removed.
                return true;
                }

            return false;
            }

        /// <summary>
        /// Clears an array property.
        /// </summary>
        /// <param name="propertyName">The name of the array property to clear.</param>
        /// <returns>True if successful, False to indicate that the specified name does not represent an array property.</returns>
        public virtual bool ArrayPropertyClear (string propertyName)
            {
            if (propertyName == "CustomProperties")
                {
                m_customProperties.Clear();
                return true;
                }

            return false;
            }

        #endregion Public methods visible only to PrintLib

        #region Public events

        private PropertyValueChangedDelegate m_onPropertyValueChanged = null;
        /// <summary>
        /// This event is raised whenever a property value is changed.
        /// </summary>
        public event PropertyValueChangedDelegate OnPropertyValueChanged
            {
            // Synchronized locks on the instance, so concurrent add and remove calls cannot lose
            // each other's subscribers.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { m_onPropertyValueChanged = (PropertyValueChangedDelegate) System.Delegate.Combine(m_onPropertyValueChanged, value); }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { m_onPropertyValueChanged = (PropertyValueChangedDelegate) System.Delegate.Remove(m_onPropertyValueChanged, value); }
            }
        #endregion Public events
        
        #region Protected members

            #region Fields
        /// <summary>
        /// The API type ID as an enumeration value.
        /// </summary>
        protected PrintSetItemType m_itemType;
        
        /// <summary>
        /// The name of this item.
        /// </summary>
        protected string m_name;
        
        /// <summary>
        /// The major version number of the ECSchema used to represent this item.
        /// </summary>
        protected int m_currentSchemaMajorVersion = 1;
        
        /// <summary>
        /// The minor version number of the ECSchema used to represent this item.
        /// </summary>
        protected int m_currentSchemaMinorVersion = 1;
        
        /// <summary>
        /// The key for this item.
        /// </summary>
        protected Guid m_key;
            
        /// <summary>
        /// The parent folder.
        /// </summary>
        protected IFolder m_parentFolder;

        /// <summary>
        /// The associated print set.
        /// </summary>
        protected IInternalPrintSet m_printSet;
        
        /// <summary>
        /// The folder sort order, or zero if sort is not based on order.
        /// </summary>
        protected int m_sortOrder;
        
        
        /// <summary>
        /// Dictionary containing custom self-defined properties added to this print set item.
        /// </summary>
        protected Dictionary<string, string> m_customProperties;

        /// <summary>
        /// Dictionary containing Unknown custom self-defined properties added to this print set item.
        /// </summary>
        protected Dictionary<string, string> m_unknownProperties;

        #endregion Fields

        #endregion Protected members

        #region Internal members
        
            #region Fields

        /// <summary>
        /// True if the print set results have been modified since it was last 
        /// serialized to MicroStation XML.
        /// </summary>
        bool m_isModified;
 
        /// <summary>
        /// Flag indicating DeserializeActive state.
        /// </summary>
        bool m_isDeserializeActive;

        /// <summary>
        /// Flag indicating whether PropertyChanged event is enabled.
        /// </summary>
        bool m_enablePropertyChangedEvent;

            #endregion Fields

        #endregion Internal members

        #region Public properties used by derived classes

        /// <summary>
        /// Flag indicating whether PropertyChanged event is enabled.
        /// </summary>
        public bool EnablePropertyChangedEvent
            {
            get { return m_enablePropertyChangedEvent; }
            set { m_enablePropertyChangedEvent = value; }
            }

        #endregion Public properties used by derived classes

        #region Internal methods to be called only by derived classes

        /// <summary>
        /// Raises the OnPropertyValueChanged event for this item.
        /// </summary>
        public void InvokePropertyValueChangedEvent (string accessString)
            {
            InvokePropertyValueChangedEvent (this, accessString);
            }

        /// <summary>
        /// Raises the OnPropertyValueChanged event, or passes it on to the print set when the event is disabled.
        /// </summary>
        public void InvokePropertyValueChangedEvent (IPrintSetItem printSetItem, string accessString)
            {
            // When the event is disabled, the change is forwarded to the print set instead. The
            // print set != this check keeps the print set from forwarding changes to itself.
            if (! m_enablePropertyChangedEvent)
                {
                // Propagate this event upward
                if (null != m_printSet && m_printSet != this)
                    m_printSet.InvokePropertyValueChangedEvent (printSetItem, accessString);
                return;
                }

            if (null != m_onPropertyValueChanged)
                try { m_onPropertyValueChanged(printSetItem, accessString); }     // call the event registrants
                catch (Exception) {}
            }
            
        /// <summary>
        /// Gets the dictionary that contains the associated file specs.
        /// </summary>
        public virtual IDictionary<string, FileSpec> AssociatedFileSpecs
            {
            get { return null; }
            }
        #endregion Internal methods to be called only by derived classes
        }
    }
