using System;
using System.Collections.Generic;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.Exceptions;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using ECXA = Bentley.ECXAttributes.ECXAttributes;

namespace Bentley.MicroStation.XmlInstanceCore
    {
    /// <summary>Creates instances on elements (or the model) of the design file.</summary>
    public static class XmlInstanceCreate
        {
        public static string CreateInstance(IntPtr elementReference, IntPtr modelRefP, IECInstance instance)
            {
            var model = XmlInstanceECXAttributes.GetModel(modelRefP);
            var elementId = elementReference.ToInt64();
            return XmlInstanceECXAttributes.Store(XmlInstanceECXAttributes.GetHolder(model, elementId), elementId, ECXA.InstanceHandlerId, instance);
            }

        public static string CreateInstance(IntPtr modelRefP, IECInstance instance)
            {
            return CreateInstance(IntPtr.Zero, modelRefP, instance);
            }

        public static string CreateRelationshipInstance(IntPtr modelRefP, IECRelationshipInstance relationshipInstance)
            {
            var model = XmlInstanceECXAttributes.GetModel(modelRefP);
            // Both ends must be instances of this file.
            XmlInstanceRead.ReadInstance(relationshipInstance.Source.InstanceId, modelRefP);
            XmlInstanceRead.ReadInstance(relationshipInstance.Target.InstanceId, modelRefP);
            return XmlInstanceECXAttributes.Store(model.XAttributes, 0, XmlInstanceRead.RelationshipHandlerId, relationshipInstance);
            }
        }

    /// <summary>Reads instances stored in the design file.</summary>
    public static class XmlInstanceRead
        {
        /// <summary>Handler id of a stored relationship instance.</summary>
        public const uint RelationshipHandlerId = 0x56FF0003;

        static unsafe IList<IECSchema> Schemas(ModelReference model)
            {
            return XmlInstanceECXAttributes.GetSchemas((Bentley.Ustn.DgnModelRef*) model.Handle);
            }

        static IECInstance Read(XAttribute xAttribute, long elementId, IList<IECSchema> schemas)
            {
            var instance = ECXA.DeserializeInstance(xAttribute, schemas);
            instance.InstanceId = XmlInstanceECXAttributes.MakeId(elementId, xAttribute.ID);
            return instance;
            }

        public static IECInstance ReadInstance(string instanceId, IntPtr modelRefP)
            {
            var model = XmlInstanceECXAttributes.GetModel(modelRefP);
            long elementId;
            uint id;
            int index = -1;
            IList<XAttribute> holder = null;
            if (XmlInstanceECXAttributes.ParseId(instanceId, out elementId, out id))
                {
                holder = XmlInstanceECXAttributes.GetHolder(model, elementId);
                index = XmlInstanceECXAttributes.FindIndex(holder, ECXA.InstanceHandlerId, id);
                }
            if (index < 0)
                throw ThrowingPolicy.Apply(new ArgumentException(string.Format(XmlInstanceCoreLogger.GetLocalizedString("INSTANCE_NOT_FOUND"), instanceId)));
            return Read(holder[index], elementId, Schemas(model));
            }

        public static ECInstanceList ReadInstances(IntPtr elementReference, IntPtr modelRefP)
            {
            var model = XmlInstanceECXAttributes.GetModel(modelRefP);
            var schemas = Schemas(model);
            var instances = new ECInstanceList();
            foreach (var xAttribute in XmlInstanceECXAttributes.GetHolder(model, elementReference.ToInt64()))
                if (xAttribute.HandlerId == ECXA.InstanceHandlerId)
                    instances.Add(Read(xAttribute, elementReference.ToInt64(), schemas));
            return instances;
            }

        /// <summary>The relationships whose source or target is the instance.</summary>
        public static IECRelationshipInstanceList ReadRelationshipInstances(string instanceId, IntPtr modelRefP)
            {
            var model = XmlInstanceECXAttributes.GetModel(modelRefP);
            var schemas = Schemas(model);
            var relationships = new ECRelationshipInstanceList();
            foreach (var xAttribute in model.XAttributes)
                {
                if (xAttribute.HandlerId != RelationshipHandlerId)
                    continue;
                var relationship = (IECRelationshipInstance) Read(xAttribute, 0, schemas);
                if (relationship.Source.InstanceId == instanceId || relationship.Target.InstanceId == instanceId)
                    relationships.Add(relationship);
                }
            return relationships;
            }
        }

    /// <summary>Writes a changed instance back over its stored copy.</summary>
    public static class XmlInstanceUpdate
        {
        public static bool UpdateInstance(IECInstance instance, IntPtr modelRefP, bool createIfMissing)
            {
            var model = XmlInstanceECXAttributes.GetModel(modelRefP);
            long elementId;
            uint id;
            if (XmlInstanceECXAttributes.ParseId(instance.InstanceId, out elementId, out id))
                {
                var holder = XmlInstanceECXAttributes.GetHolder(model, elementId, true);
                var index = XmlInstanceECXAttributes.FindIndex(holder, ECXA.InstanceHandlerId, id);
                if (index >= 0)
                    {
                    holder[index] = new XAttribute(ECXA.InstanceHandlerId, id, ECXA.SerializeInstance(instance));
                    return true;
                    }
                }
            if (!createIfMissing)
                return false;
            XmlInstanceCreate.CreateInstance(modelRefP, instance);
            return true;
            }
        }

    /// <summary>Removes stored instances and relationships.</summary>
    public static class XmlInstanceDelete
        {
        /// <summary>1 when the instance was removed (with the relationships that name it), 0 when the file has no such instance.</summary>
        public static int DeleteInstance(string instanceId, IntPtr modelRefP)
            {
            var model = XmlInstanceECXAttributes.GetModel(modelRefP);
            long elementId;
            uint id;
            if (!XmlInstanceECXAttributes.ParseId(instanceId, out elementId, out id))
                return 0;
            var holder = XmlInstanceECXAttributes.GetHolder(model, elementId, true);
            var index = XmlInstanceECXAttributes.FindIndex(holder, ECXA.InstanceHandlerId, id);
            if (index < 0)
                return 0;
            foreach (IECRelationshipInstance relationship in XmlInstanceRead.ReadRelationshipInstances(instanceId, modelRefP))
                DeleteRelationshipInstance(modelRefP, relationship);
            holder.RemoveAt(index);
            return 1;
            }

        /// <summary>Removes the stored relationship of the same class between the same ends.</summary>
        public static bool DeleteRelationshipInstance(IntPtr modelRefP, IECRelationshipInstance relationshipInstance)
            {
            var model = XmlInstanceECXAttributes.GetModel(modelRefP);
            foreach (IECRelationshipInstance stored in XmlInstanceRead.ReadRelationshipInstances(relationshipInstance.Source.InstanceId, modelRefP))
                {
                if (stored.ClassDefinition.Name != relationshipInstance.ClassDefinition.Name || stored.Target.InstanceId != relationshipInstance.Target.InstanceId)
                    continue;
                long elementId;
                uint id;
                XmlInstanceECXAttributes.ParseId(stored.InstanceId, out elementId, out id);
                model.XAttributes.RemoveAt(XmlInstanceECXAttributes.FindIndex(model.XAttributes, XmlInstanceRead.RelationshipHandlerId, id));
                return true;
                }
            return false;
            }
        }
    }
