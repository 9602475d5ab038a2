// Stand-in for the EC object framework: the persistence service; it hands each operation to the provider ([ECExtension]
// class in a loaded assembly or one beside this one) whose plug-in id the connection names.
using System;
using System.IO;
using System.Reflection;
using Bentley.EC.Persistence.Query;
using Bentley.ECSystem.Extensibility;
using Bentley.ECSystem.Repository;

namespace Bentley.EC.Persistence
{
    public class PersistenceService
    {
        public QueryResults ExecuteQuery (RepositoryConnection connection, ECQuery query)
        {
            return GetProvider (connection.RepositoryIdentifier.ECPluginId).ExecuteQuery (connection, query, 0, LoadModifiers.None, null);
        }

        /// <summary>The schemas the connection's repository holds (its provider's), to resolve classes read from XML.</summary>
        public object GetSchemaContext (RepositoryConnection connection)
        {
            return GetProvider (connection.RepositoryIdentifier.ECPluginId).GetSchemas (connection);
        }

        internal static PersistenceProvider GetProvider (string pluginId)
        {
            PersistenceProvider provider = FindProvider (AppDomain.CurrentDomain.GetAssemblies (), pluginId);
            if (null != provider)
                return provider;
            string folder = Path.GetDirectoryName (new Uri (typeof (PersistenceService).Assembly.EscapedCodeBase).LocalPath);
            foreach (string file in Directory.GetFiles (folder, "*.dll"))
            {
                Assembly assembly;
                try { assembly = Assembly.LoadFrom (file); }
                catch (Exception) { continue; }
                provider = FindProvider (new Assembly[] { assembly }, pluginId);
                if (null != provider)
                    return provider;
            }
            throw new InvalidOperationException ("No provider for plug-in " + pluginId);
        }

        private static PersistenceProvider FindProvider (Assembly[] assemblies, string pluginId)
        {
            foreach (Assembly assembly in assemblies)
            {
                Type[] types;
                try { types = assembly.GetTypes (); }
                catch (ReflectionTypeLoadException) { continue; }
                foreach (Type type in types)
                {
                    if (type.IsAbstract || !typeof (PersistenceProvider).IsAssignableFrom (type) || !type.IsDefined (typeof (ECExtensionAttribute), false))
                        continue;
                    PersistenceProvider provider = (PersistenceProvider)Activator.CreateInstance (type);
                    if (provider.ECPluginId == pluginId)
                        return provider;
                }
            }
            return null;
        }
    }
}
