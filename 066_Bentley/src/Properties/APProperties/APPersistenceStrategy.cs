/*
 * Exposes DGN elements as EC instances of one schema, held in m_schema, which is also where
 * relationship classes are looked up. The constructor registers the placement component schema
 * when Module1 returns one. If it is still missing when a reference attaches, a schema is located
 * by exact name and registered. TraverseECInstances resolves the element's class in that schema,
 * applies the optional filter, builds the instance and hands it to a callback or appends it to a
 * caller list. Appending and replacing throw, while removal and the pre- and post-processing hooks
 * do nothing. Closing a connection tells the extension to forget this strategy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Bentley.DGNECPlugin;
using Bentley.EC.Persistence;
using Bentley.EC.Persistence.Query;
using Bentley.ECObjects;
using Bentley.ECObjects.DynamicObject;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.XML;
using Bentley.Geometry;
using static Bentley.MicroStation.AddIn;
using ReferenceAttachedEventArgs = Bentley.DGNECPlugin.ReferenceAttachedEventArgs;
using ReferenceDetachedEventArgs = Bentley.DGNECPlugin.ReferenceDetachedEventArgs;
using Bentley.Ustn;
using Bentley.Ustn.Element;
using Bentley.Interop.MicroStationDGN;
using Bentley.ECSystem.Extensibility;

namespace Bentley.Properties.APProperties
{
    [ECExtension]
    partial class APPersistenceStrategy : PersistenceStrategy
    {

        private IECClass m_ecClass;
        /// <summary>
        /// Null until a schema has been found, either by the constructor or by
        /// HandleReferenceAttachedEvent. Every class lookup in this type goes through it.
        /// </summary>
        private IECSchema m_schema;
        private int m_componentNumber;
        /// <summary>
        /// Only acted on by HandleReferenceDetachedEvent: when true there, it is reset and every
        /// handled schema is dropped.
        /// </summary>
        private bool m_reEvaluateOnDetach;
        /// <summary>
        /// Filled by GetElementsFromNamedGroup with distinct, non-zero element reference handles.
        /// While it is null, that callback collects nothing.
        /// </summary>
        private IList<IntPtr> m_relatedElementsList;

        /// <summary>
        /// schemasBeingHandled goes straight to the base class. The placement component schema is
        /// added only when the lookup returns one, so m_schema may stay null at this point.
        /// </summary>
        public APPersistenceStrategy (IEnumerable<IECSchema> schemasBeingHandled, DgnRepositoryConnection repositoryConnection) : base (schemasBeingHandled)
        {
            m_componentNumber = 0;
            IECSchema schema = Module1.GetPlacementComponentSchema ();
            m_schema = schema;
            if (null != schema)
                base.AddHandledSchema (schema);
        }

        public override string AppendECInstance (InstanceArgs instanceArgs)
        {
            // Instances cannot be appended or replaced through this strategy, so callers of either
            // method get NotSupportedException.
            throw new System.NotSupportedException ();
        }

        public override void DgnRepositoryConnectionClosing (DgnRepositoryConnection repositoryConnection)
        {
            // Drops this connection's entry in the extension's static connection-to-strategy map.
            APDgnECPluginExtension.HandleRepositoryConnectionClosing (repositoryConnection);
        }

        public override void PostProcessOperations (DgnECOperationsContext operationsContext, IEnumerable<IECInstance> instances)
        {
        }

        public override void PreProcessOperations (DgnECOperationsContext operationsContext, IEnumerable<IECInstance> instances)
        {
        }

        /// <summary>
        /// Removal is accepted but changes nothing on the element.
        /// </summary>
        public override void RemoveECInstance (InstanceArgs instanceArgs)
        {
        }

        public override void ReplaceECInstance (InstanceArgs instanceArgs)
        {
            throw new System.NotSupportedException ();
        }

        [return: MarshalAs (UnmanagedType.U1)]
        public override unsafe bool TraverseECInstances (ElementArgs elementArgs, TraverseECInstancesDelegate traverseElementInstances, IECDeserializationFilter filter, LoadModifiers loadModifiers, Object instanceList)
        {
            DgnRepositoryConnection repositoryConnection = elementArgs.DGNConnection;
            IECClass ecClass = GetECClassForElement ((IElementRef*) elementArgs.ElementRef, (DgnModelRef*) elementArgs.ElementModel, m_schema);
            if (null == ecClass)
                return false;

            // A null filter accepts everything; otherwise the schema is checked before the class.
            if (null != filter)
            {
                if (!filter.AcceptableSchema (ecClass.Schema))
                    return false;
                if (!filter.AcceptableClass (ecClass.Schema, ecClass.Name))
                    return false;
            }

            IECInstance ecInstance = GetECInstanceForElement (repositoryConnection, (IElementRef*) elementArgs.ElementRef, (DgnModelRef*) elementArgs.ElementModel, ecClass);
            if (null == ecInstance)
                return false;

            bool result = false;
            if (null != traverseElementInstances)
            {
                // The instance is passed with the fixed key "APKLocalKey". The callback gets
                // default LoadModifiers, not the loadModifiers argument.
                InstanceArgs instanceArgs = new InstanceArgs (elementArgs.DGNConnection, elementArgs.ElementModel, elementArgs.ElementRef, "APKLocalKey", ecInstance, elementArgs.ExtendedParameters);
                traverseElementInstances (instanceArgs, default (LoadModifiers), instanceList);
                result = true;
            }
            else
            {
                // Without a callback, instanceList must be an IList<IECInstance>; any other
                // object, or null, makes the method return false.
                IList<IECInstance> instances = instanceList as IList<IECInstance>;
                if (null != instances)
                {
                    instances.Add (ecInstance);
                    result = true;
                }
            }

            return result;
        }

        public override unsafe void TraverseECRelationships (ElementArgs elementArgs, DirectedRelationship directedRelationship, [MarshalAs (UnmanagedType.U1)] bool isRelationshipPolymorphic, TraverseRelatedInstancesDelegate traverseElementInstances, Object userArgs)
        {
            DgnRepositoryConnection connection = elementArgs.DGNConnection;
            DgnModelRef* model = (DgnModelRef*) elementArgs.ElementModel;
            IElementRef* elementRef = (IElementRef*) elementArgs.ElementRef;
            Int64 localKey = elementArgs.LocalKey;
            IECClass ecClass = GetECClassForElement (elementRef, model, m_schema);
            if (null == ecClass)
                return;

            // Traverse all related connections..
#pragma warning disable 168
            foreach (IntPtr elementRef1 in GetRelatedElements (elementRef, model))
            {
            }
#pragma warning restore 168
        }


        //---------------------------------------------------------------
        // Internal methods
        //---------------------------------------------------------------

        IECRelationshipInstance CreateAndAddRelationship (IECInstance sourceECInstance, IECInstance targetECInstance)
        {
            // Accepts only a SampleComponent source with a SampleComponent2 target; any other
            // pairing returns null. m_schema must be non-null, and the named class must be a
            // relationship class or the cast throws InvalidCastException.
            if ("SampleComponent" != sourceECInstance.ClassDefinition.Name)
                return null;
            if ("SampleComponent2" != targetECInstance.ClassDefinition.Name)
                return null;

            IECRelationshipClass relationshipClass = (IECRelationshipClass) m_schema.GetClass ("SamlpeComponentIsConnectedToSampleComponent2");
            if (null == relationshipClass)
                return null;

            IECRelationshipInstance relationship = (IECRelationshipInstance) relationshipClass.CreateInstance ();
            if (null == relationship)
                return null;

            // Both ends are set before the relationship is added to each endpoint's list, so
            // either side sees a complete relationship.
            relationship.Source = sourceECInstance;
            relationship.Target = targetECInstance;

            // The relationship is added to the source's list and to the target's list, whichever
            // of the two exists.
            IECRelationshipInstanceList sourceCollection = sourceECInstance.GetRelationshipInstances ();
            if (null != sourceCollection)
                sourceCollection.Add (relationship);
            IECRelationshipInstanceList targetCollection = targetECInstance.GetRelationshipInstances ();
            if (null != targetCollection)
                targetCollection.Add (relationship);
            return relationship;
        }

        unsafe int GetElementsFromNamedGroup (DisplayPath* path, NamedGroup* groupP, int index, void* args)
        {
            if (null == m_relatedElementsList)
                return 1;

            int pathIndex = 0;
            // The count is checked before the do-while, so an empty path adds nothing. The loop
            // then re-reads the count on each pass.
            if (0 < Module1.mdlDisplayPath_getCount (path))
            {
                do
                {
                    IElementRef* elementRef = Module1.mdlDisplayPath_getElem (path, pathIndex);
                    // The element's reference itself is listed, so an element already in the list
                    // matches and nothing is allocated.
                    IntPtr handle = (IntPtr) elementRef;
                    if ((IntPtr.Zero != handle) && !m_relatedElementsList.Contains (handle))
                        m_relatedElementsList.Add (handle);
                    pathIndex++;
                } while (pathIndex < Module1.mdlDisplayPath_getCount (path));
            }
            return 0;
        }

        /// <summary>
        /// One relationship class serves both orders. SampleComponent to SampleComponent2 gives
        /// Forward, the reverse gives Backward, and any other pair or a missing class gives null.
        /// </summary>
        DirectedRelationship GetDirectedRelationship (IECClass sourceClass, IECClass targetClass)
        {
            if (("SampleComponent" == sourceClass.Name) && ("SampleComponent2" == targetClass.Name))
            {
                IECRelationshipClass relClass = (IECRelationshipClass) m_schema.GetClass ("SamlpeComponentIsConnectedToSampleComponent2");
                if (null == relClass)
                    return null;
                return new DirectedRelationship (relClass, RelatedInstanceDirection.Forward);
            }
            else if (("SampleComponent2" == sourceClass.Name) && ("SampleComponent" == targetClass.Name))
            {
                IECRelationshipClass relClass = (IECRelationshipClass) m_schema.GetClass ("SamlpeComponentIsConnectedToSampleComponent2");
                if (null == relClass)
                    return null;
                return new DirectedRelationship (relClass, RelatedInstanceDirection.Backward);
            }
            else
                return null;
        }

        internal unsafe void HandleReferenceAttachedEvent (DgnRepositoryConnection repositoryConnection, ReferenceAttachedEventArgs eventArgs)
        {
            DgnModelRef* modelRef = (DgnModelRef*) eventArgs.ReferenceAttachment.DgnModelRefPtr;
            if (null == m_schema)
            {
                IECSchema schema = Bentley.ECObjects.ECObjects.LocateSchema ("SamplePersistenceStrategySchema.01.00", SchemaMatchType.Exact, null, null);
                m_schema = schema;
                if (null != schema)
                    base.AddHandledSchema (schema);
            }
        }

        internal unsafe void HandleReferenceDetachingEvent (DgnRepositoryConnection repositoryConnection, ReferenceDetachedEventArgs eventArgs)
        {
            m_reEvaluateOnDetach = false;
            if (null != m_schema)
            {
                DgnModelRef* modelRef = (DgnModelRef*) eventArgs.ReferenceAttachment.DgnModelRefPtr;
            }
        }

        internal void HandleReferenceDetachedEvent (DgnRepositoryConnection repositoryConnection)
        {
            if (m_reEvaluateOnDetach)
            {
                m_reEvaluateOnDetach = false;
                base.RemoveAllHandledSchemas ();
            }
        }
    }
}
