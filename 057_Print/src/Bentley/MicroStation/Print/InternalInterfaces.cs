using Bentley.MicroStation.General;
using Bentley.Print;
using System;
using System.ServiceModel;
using System.Xml;

namespace Bentley.MicroStation.Print
{
    /// <summary>
    /// Each section loads from and writes to a shared XmlDocument; both return false on failure.
    /// </summary>
    public interface IInternalPrintStyleSection
    {
        bool InitializeFromXmlDocument(XmlDocument xmlDoc);
        bool WriteToXmlDocument(XmlDocument xmlDoc);
    }

    /// <summary>
    /// This interface defines the internal methods of the IPrintSetItem interface.
    /// </summary>
    public interface IInternalPrintSetItem : IPrintSetItem
    {
        /// <summary>
        /// Back reference to the owning print set; may be null until the item is added to a set.
        /// </summary>
        IInternalPrintSet InternalPrintSet { get; set; }
        /// <summary>
        /// Get or Set the sort order of this Print Set Item within the Folder.
        /// </summary>
        int SortOrder { get; set; }

        /// <summary>
        /// Gets the InternalPrinter cast from the Printer stored in the Item.
        /// Can be null if the item doesn't support Printer property.
        /// </summary>
        IInternalPrinter InternalPrinter { get; }

        /// <summary>
        /// True between BeginDeserialize and EndDeserialize, so change events raised during loading
        /// can be told apart from edits.
        /// </summary>
        bool IsDeserializeActive { get; }

        /// <summary>
        /// Schema version the item currently uses, for reading older saved data.
        /// </summary>
        int CurrentSchemaMajorVersion { get; }

        int CurrentSchemaMinorVersion { get; }

        /// <summary>
        /// Key and parent folder are assigned by the print set and folders, not by callers.
        /// </summary>
        void SetKey(Guid key);
        void SetParentFolder(IFolder parentFolder);

        // NOTE: These methods allow Print Foundation DLLs to call the non-public invocation methods
        //       of the EventBase in the Persistence Manager.
        void BeginSerialize();
        /// <summary>
        /// Each BeginSerialize must be paired with an EndSerialize.
        /// </summary>
        void EndSerialize();

        // NOTE: These methods allow Print Foundation DLLs to call the non-public invocation methods
        //       of the DeserializeEventBase in the Persistence Manager.
        void BeginDeserialize();
        /// <summary>
        /// Returns false if finishing deserialization fails.
        /// </summary>
        bool EndDeserialize();

        /// <summary>
        /// Invoke the PropertyValueChanged event (expose protected method).
        /// </summary>
        void InvokePropertyValueChangedEvent(string accessString);
        /// <summary>
        /// Lets a change be raised on behalf of a different item, such as a child within a folder.
        /// </summary>
        void InvokePropertyValueChangedEvent(IPrintSetItem printSetItem, string accessString);

        /// <summary>
        /// Invoke the UserMessage event (expose protected method).
        /// </summary>
        void InvokeUserMessageEvent(IUserMessage userMessage);
    }
}
