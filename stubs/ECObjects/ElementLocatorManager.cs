// Stand-in for the EC object framework: finds the design file elements an EC instance of a repository stands for.
using System;
using System.Collections.Generic;
using Bentley.ECObjects.Instance;

namespace Bentley.ECSystem.Repository
{
    public static class ElementLocatorManager
    {
        /// <summary>
        /// Handles of the elements behind the instance. The in-memory repositories of this process keep no element
        /// behind their instances, so the list is empty.
        /// </summary>
        public static IList<IntPtr> GetElement (RepositoryConnection connection, IECInstance instance, Bentley.EC.Persistence.IExtendedParameters parameters)
        {
            return new List<IntPtr> ();
        }
    }
}
