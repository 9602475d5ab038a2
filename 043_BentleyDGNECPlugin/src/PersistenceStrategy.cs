namespace Bentley.DGNECPlugin
    {
    using System;
    using System.Collections.Generic;
    using Bentley.EC.Persistence;
    using Bentley.ECObjects.Instance;
    using Bentley.ECObjects.Schema;
    using Bentley.ECObjects.XML;

    /// <summary>
    /// Called for each instance a strategy finds on an element; the user object is the one passed
    /// to TraverseECInstances.
    /// </summary>
    public delegate bool TraverseECInstancesDelegate (InstanceArgs instanceArgs, LoadModifiers loadModifiers, object userObj);

    /// <summary>
    /// Called for each instance related to an element, with the relationship that joins them.
    /// </summary>
    public delegate bool TraverseRelatedInstancesDelegate (InstanceArgs relatedInstanceArgs, IECRelationshipInstance relationship, object userArgs);

    /// <summary>
    /// Gives the EC instances of the schemas it handles for the elements of a DGN repository.
    /// Extensions (DgnECPluginExtension) hand out one set of strategies for each connection.
    /// </summary>
    public abstract class PersistenceStrategy
        {
        private readonly List<IECSchema> m_schemas = new List<IECSchema> ();

        protected PersistenceStrategy (IEnumerable<IECSchema> schemasBeingHandled)
            {
            if (null == schemasBeingHandled)
                return;
            foreach (IECSchema schema in schemasBeingHandled)
                AddHandledSchema (schema);
            }

        public IEnumerable<IECSchema> SchemasBeingHandled
            {
            get { return m_schemas; }
            }

        protected void AddHandledSchema (IECSchema schema)
            {
            if (null != schema && !m_schemas.Contains (schema))
                m_schemas.Add (schema);
            }

        protected void RemoveAllHandledSchemas ()
            {
            m_schemas.Clear ();
            }

        public abstract string AppendECInstance (InstanceArgs instanceArgs);

        public abstract void ReplaceECInstance (InstanceArgs instanceArgs);

        public abstract void RemoveECInstance (InstanceArgs instanceArgs);

        public virtual void PreProcessOperations (DgnECOperationsContext operationsContext, IEnumerable<IECInstance> instances)
            {
            }

        public virtual void PostProcessOperations (DgnECOperationsContext operationsContext, IEnumerable<IECInstance> instances)
            {
            }

        /// <summary>
        /// Called once when the connection the strategy was made for closes.
        /// </summary>
        public virtual void DgnRepositoryConnectionClosing (DgnRepositoryConnection repositoryConnection)
            {
            }

        /// <summary>
        /// Gives the element's instances to the delegate (or, without one, adds them to the list
        /// passed as instanceList); true when it gave any.
        /// </summary>
        public abstract bool TraverseECInstances (ElementArgs elementArgs, TraverseECInstancesDelegate traverseElementInstances, IECDeserializationFilter filter, LoadModifiers loadModifiers, Object instanceList);

        public virtual void TraverseECRelationships (ElementArgs elementArgs, DirectedRelationship directedRelationship, bool isRelationshipPolymorphic, TraverseRelatedInstancesDelegate traverseElementInstances, Object userArgs)
            {
            }
        }

    /// <summary>
    /// An element of a DGN repository: its model reference (DgnModelRef*) and element reference
    /// (IElementRef*).
    /// </summary>
    public class ElementArgs
        {
        public ElementArgs (DgnRepositoryConnection connection, IntPtr elementModel, IntPtr elementRef, Int64 localKey, IExtendedParameters extendedParameters)
            {
            DGNConnection = connection;
            ElementModel = elementModel;
            ElementRef = elementRef;
            LocalKey = localKey;
            ExtendedParameters = extendedParameters;
            }

        public DgnRepositoryConnection DGNConnection { get; private set; }

        public IntPtr ElementModel { get; private set; }

        public IntPtr ElementRef { get; private set; }

        public Int64 LocalKey { get; private set; }

        public IExtendedParameters ExtendedParameters { get; private set; }
        }

    /// <summary>
    /// An instance of an element, under the key that tells it apart from the element's other
    /// instances.
    /// </summary>
    public class InstanceArgs
        {
        public InstanceArgs (DgnRepositoryConnection connection, IntPtr elementModel, IntPtr elementRef, string localKey, IECInstance instance, IExtendedParameters extendedParameters)
            {
            DGNConnection = connection;
            ElementModel = elementModel;
            ElementRef = elementRef;
            LocalKey = localKey;
            Instance = instance;
            ExtendedParameters = extendedParameters;
            }

        public DgnRepositoryConnection DGNConnection { get; private set; }

        public IntPtr ElementModel { get; private set; }

        public IntPtr ElementRef { get; private set; }

        public string LocalKey { get; private set; }

        public IECInstance Instance { get; private set; }

        public IExtendedParameters ExtendedParameters { get; private set; }
        }

    /// <summary>
    /// The connection a set of instance operations runs on.
    /// </summary>
    public class DgnECOperationsContext
        {
        public DgnECOperationsContext (DgnRepositoryConnection connection)
            {
            Connection = connection;
            }

        public DgnRepositoryConnection Connection { get; private set; }
        }
    }
