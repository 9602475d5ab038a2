using System;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;

namespace Bentley.Civil.CadSystem
{
    #region ITemplateExtender

    /// <summary>
    /// Interface to used to extend template instance handling of a particular ECClass.
    /// </summary>
    public interface ITemplateExtender
    {
        /// <summary>
        /// Gets the class name of the template.
        /// </summary>
        /// <value>The name of the class.</value>
        String ClassName { get; }

        /// <summary>
        /// Gets the schema.
        /// </summary>
        /// <value>The schema.</value>
        IECSchema Schema { get; }

        /// <summary>
        /// Creates the new instance data.
        /// </summary>
        /// <param name="newTemplateInstance">An instance of <see cref="IToolDataNode"/>
        /// that represents the new template instance to be created.</param>
        void CreateNewInstanceData(IToolDataNode newTemplateInstance);

        /// <summary>
        /// Converts to export ECInstance.
        /// </summary>
        /// <param name="ecInstance">An instance of <see cref="IECInstance"/>
        /// that represents the instance to be exported.</param>
        /// <param name="fragmentCollectionProcessed">An instance of <see cref="IToolDataNode"/>
        /// for the current fragment collection being processed.</param>
        IECInstance ConvertToExportInstance( IECInstance ecInstance, IToolDataNode fragmentCollectionProcessed );

        /// <summary>
        /// Converts from import instance
        /// </summary>
        /// <param name="importedInstance">An instance of <see cref="IECInstance"/> the instance to convert</param>
        IECInstance ConvertFromImportInstance( IECInstance importedInstance );

        /// <summary>
        /// Called when session is started
        /// </summary>
        void SessionStart();

        /// <summary>
        /// Called when session shuts down
        /// </summary>
        void SessionShutdown();

        /// <summary>
        /// Called when at the start of new design file event
        /// </summary>
        void HandleNewDesignFileEvent();

    }
    #endregion ITemplateExtender

}
