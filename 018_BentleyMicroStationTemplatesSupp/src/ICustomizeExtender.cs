using System;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;

namespace Bentley.MicroStation.Templates.Support
    {
    /// <summary>
    /// Interface to extend Element Parameter, UI and Style template instance customization
    /// </summary>
    public interface ICustomizeExtender
        {
        #region properties
        /// <summary>
        /// Returns the class name from the schema file
        /// </summary>
        String ClassName
            {
            // This is the class within Schema that the extender handles, so the two properties
            // must agree.
            get;
            }

        /// <summary>
        /// The Schema that contains the C# styling script
        /// </summary>
        IECSchema Schema
            {
            // This is the schema that holds the styling script; ClassName is looked up in it.
            get;
            }
        #endregion

        #region template plugin handling routines
        /// <summary>
        /// Create the new template instance data
        /// </summary>
        void CreateNewInstanceData(ECXDataTreeNode newTemplateInstance);

        /// <summary>
        /// Handle a session start event - this is called after all UI has been CONSTRUCTED
        /// </summary>
        void SessionStart();

        /// <summary>
        /// Handle a session shutdown event
        /// </summary>
        void SessionShutdown();

        /// <summary>
        /// Handle the DesignFileOpened event
        /// </summary>
        void HandleNewDesignFileEvent(AddIn.NewDesignFileEventArgs eventArgs);
        #endregion
        }
    }
