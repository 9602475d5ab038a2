/*
 * Plugs the AP persistence strategy into the DGN EC plugin, one strategy per repository
 * connection. A strategy is created only when the connection options ask for component types to be
 * discovered. Each strategy is stored in a static map keyed by connection, and reference attach,
 * detaching and detached events use that map to find it. The attach and detached hooks return a
 * list with that strategy after forwarding the event, or an empty list when the connection has
 * none. Closing a connection removes its entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Bentley.DGNECPlugin;
using static Bentley.MicroStation.AddIn;
using ReferenceAttachedEventArgs = Bentley.DGNECPlugin.ReferenceAttachedEventArgs;
using ReferenceDetachedEventArgs = Bentley.DGNECPlugin.ReferenceDetachedEventArgs;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECSystem.Extensibility;

namespace Bentley.Properties.APProperties
{
    enum MonikerType
    {
        Unknown = 0,
        SnapPoint = 0x1,
        StaticPoint = 0x2,
        Element = 0x3,
        Feature = 0x4,
    }

    [ECExtension]
    class APDgnECPluginExtension : DgnECPluginExtension
    {
        static ArrayList s_propertyEnablers;
        /// <summary>
        /// Shared by every instance of the extension and created on first use. A second strategy
        /// for the same connection replaces the first entry.
        /// </summary>
        static Dictionary<DgnRepositoryConnection, APPersistenceStrategy> s_mapConnectionsToStrategies;

        public APDgnECPluginExtension ()
        {
        }

        public override string FriendlyName
        {
            get { return "APK Items"; }
        }

        protected override IEnumerable<PersistenceStrategy> GetPersistenceStrategies (DgnRepositoryConnection repositoryConnection)
        {
            List<PersistenceStrategy> strategies = new List<PersistenceStrategy> ();

            DgnECConnectionOptions options = new DgnECConnectionOptions (repositoryConnection.ECConnection.ConnectionInfo);
            // With discovery turned off, no strategy is created and the map is left untouched.
            if (options.DiscoverComponentTypes == DiscoverComponentTypesOptions.None)
                return strategies;

            // No schemas are passed in; the strategy registers its own schema in its constructor.
            APPersistenceStrategy strategy = new APPersistenceStrategy (null, repositoryConnection);
            strategies.Add (strategy);

            if (null == s_mapConnectionsToStrategies)
                s_mapConnectionsToStrategies = new Dictionary<DgnRepositoryConnection, APPersistenceStrategy> ();
            s_mapConnectionsToStrategies [repositoryConnection] = strategy;
            return strategies;
        }

        protected void removeAllPropertyEnablers ()
        {
            List<IPropertyEnabler> enablers = PropertyManager.Instance.ElementPropertyEnablers;
            int i = 0;
            if (0 < enablers.Count)
            {
                do
                {
                    IElementPropertyEnabler enabler = enablers [i] as IElementPropertyEnabler;
                    if (enabler.GetType () == typeof (APPropertyEnabler))
                        PropertyManager.Instance.RemoveElementPropertyEnabler (enabler);
                    i++;
                }
                while (i < enablers.Count);
            }
        }

        protected override IEnumerable<PersistenceStrategy> GetUpdatedPersistenceStrategiesAfterReferenceAttachedEvent (DgnRepositoryConnection repositoryConnection, ReferenceAttachedEventArgs args)
        {
            List<PersistenceStrategy> strategies = new List<PersistenceStrategy> ();
            APPersistenceStrategy strategy = null;
            if (null != s_mapConnectionsToStrategies)
                s_mapConnectionsToStrategies.TryGetValue (repositoryConnection, out strategy);
            if (null == strategy)
                return strategies;

            strategy.HandleReferenceAttachedEvent (repositoryConnection, args);
            strategies.Add (strategy);
            return strategies;
        }

        protected override IEnumerable<PersistenceStrategy> GetUpdatedPersistenceStrategiesAfterReferenceDetachedEvent (DgnRepositoryConnection repositoryConnection, EventArgs args)
        {
            List<PersistenceStrategy> strategies = new List<PersistenceStrategy> ();
            APPersistenceStrategy strategy = null;
            if (null != s_mapConnectionsToStrategies)
                s_mapConnectionsToStrategies.TryGetValue (repositoryConnection, out strategy);
            if (null == strategy)
                return strategies;

            strategy.HandleReferenceDetachedEvent (repositoryConnection);
            strategies.Add (strategy);
            return strategies;
        }

        protected override void OnReferenceDetaching (DgnRepositoryConnection repositoryConnection, ReferenceDetachedEventArgs args)
        {
            APPersistenceStrategy strategy = null;
            if (null != s_mapConnectionsToStrategies)
                s_mapConnectionsToStrategies.TryGetValue (repositoryConnection, out strategy);
            if (null != strategy)
                strategy.HandleReferenceDetachingEvent (repositoryConnection, args);
        }

        internal static void HandleRepositoryConnectionClosing (DgnRepositoryConnection repositoryConnection)
        {
            // If no connection ever got a strategy, the map is still null and there is nothing
            // to remove.
            if (null != s_mapConnectionsToStrategies && s_mapConnectionsToStrategies.ContainsKey (repositoryConnection))
                s_mapConnectionsToStrategies.Remove (repositoryConnection);
        }
    }
}
