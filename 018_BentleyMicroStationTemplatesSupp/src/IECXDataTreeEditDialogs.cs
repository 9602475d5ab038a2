using Bentley.ECObjects.Instance;

namespace Bentley.MicroStation.Templates.Support
    {
    /// <summary>
    /// Interface defining the required methods for the tree data edit dialogs.
    /// </summary>
    public interface IECXDataTreeEditDialogs
        {
        #region methods
        #region "Session Events"
        /// <summary>
        /// Notifies the dialog that the design file has been opened
        /// </summary>
        void DesignFileOpened();

        /// <summary>
        /// Notifies the dialog that the design file is closing
        /// </summary>
        void DesignFileClosing();

        /// <summary>
        /// Notifies the dialog that the dialog is closing
        /// </summary>
        void DialogClosing();
        #endregion

        #region "programmatic event processing"
        /// <summary>
        /// Clears processing of any property value change events for any data being handled
        /// by the tree UI object.
        /// </summary>
        void ClearPropertyGridInstanceChangeProcessing(ECXDataTree dataTree);

        /// <summary>
        /// requests the indicated data tree refresh it's data from the file.
        /// </summary>
        void RefreshTreeData(ECXDataTree dataTree);

        /// <summary>
        /// requests the specified node be selected and the edit lifecycle be started
        /// </summary>
        void SelectNodeToEdit(ECXDataTreeNode dataNode);

        /// <summary>
        /// requests the indicated data tree refresh it's property grid data from the file.
        /// </summary>
        void RefreshPropertyGridData(ECXDataTree dataTree);

        /// <summary>
        /// Enables or disables handling of processing for any property value change events for any data being handled
        /// by the specified tree. 
        /// </summary>
        /// <param name="dataTree">the data tree that contains the observed data</param>
        /// <param name="enable">true to enable processing, false to disable it</param>
        /// <param name="changedProperty">The property value that was modified, used when disabling processing to
        /// prevent the next change event for that data from turning the processing back on.
        /// </param>
        void EnablePropertyGridInstanceChangeProcessing(ECXDataTree dataTree, bool enable, IECPropertyValue changedProperty);
        #endregion
        #endregion
        }
    }
