namespace Bentley.DGNECPlugin
    {
    using System.Collections.Generic;
    using Bentley.EC.Persistence;
    using Bentley.ECObjects.Instance;
    using Bentley.ECSystem.Repository;
    using Bentley.Internal.MicroStation.Elements;

    /// <summary>
    /// Loads the instances an element holds, as the DGN repository plug-in reads them.
    /// </summary>
    public static class ECInstancePersistenceManager
        {
        /// <summary>
        /// The element's instances seen through the connection: those its strategies give, then those
        /// stored on the element (as the connection's commit stores them); empty when the connection is
        /// not an open DGN connection, the element is null or not in one of the connection's models.
        /// </summary>
        public static IList<IECInstance> LoadECInstanceListFilteredByConnection (RepositoryConnection connection, Element element, LoadModifiers loadModifiers)
            {
            DgnRepositoryConnection dgnConnection = Utils.GetDgnRepositoryConnection (connection);
            if (null == dgnConnection || null == element || !dgnConnection.GetModels ().Contains (element.GetModelReference ()))
                return new List<IECInstance> ();
            return new List<IECInstance> (dgnConnection.GetElementInstances (element, null, loadModifiers));
            }
        }
    }
