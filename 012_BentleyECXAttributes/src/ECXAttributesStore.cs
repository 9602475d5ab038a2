using System;
using System.Collections.Generic;
using System.IO;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.XML;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;

namespace Bentley.ECXAttributes
    {
    /// <summary>
    /// Keeps EC schemas as XAttributes of the design file and EC instances as XAttributes of its elements.
    /// A DgnCache pointer and a DgnModelRef pointer both name the model by its handle.
    /// </summary>
    public static class ECXAttributes
        {
        /// <summary>Handler id of a stored schema (its XML).</summary>
        public const uint SchemaHandlerId = 0x56FF0001;
        /// <summary>Handler id of a stored instance (its XML).</summary>
        public const uint InstanceHandlerId = 0x56FF0002;

        static bool s_initialized;
        static readonly ResourceManager s_strings = new ResourceManager ("Bentley.ECXAttributes.Strings", typeof (ECXAttributes).Assembly);
        /// <summary>The element each instance was read from or written to, and the id of the XAttribute that holds it there.</summary>
        static readonly ConditionalWeakTable<IECInstance, Tuple<Element, uint>> s_instanceOwners = new ConditionalWeakTable<IECInstance, Tuple<Element, uint>>();

        class StoredSchemaLocater : IECSchemaLocater
            {
            public IECSchema LocateSchema (string schemaName, int versionMajor, int versionMinor)
                {
                return FindStoredSchema (ModelReference.Active.Handle, schemaName, versionMajor, versionMinor);
                }
            }

        /// <summary>Lets the framework find the schemas the active file stores; later calls do nothing.</summary>
        public static void Initialize ()
            {
            if (s_initialized)
                return;
            s_initialized = true;
            Bentley.ECObjects.ECObjects.AddSchemaLocater (new StoredSchemaLocater());
            }

        public static string GetLocalizedString (string key)
            {
            return s_strings.GetString (key) ?? key;
            }

        static ModelReference GetModel (IntPtr modelOrCache)
            {
            ModelReference model = ModelReference.FromHandle (modelOrCache);
            if (null == model)
                throw new ArgumentException ("No design file model for handle " + modelOrCache);
            return model;
            }

        static IECSchema ReadSchema (XAttribute xAttribute)
            {
            return new ECSchemaXmlStringReader (Encoding.UTF8.GetString (xAttribute.ReadRawData())).Deserialize();
            }

        /// <summary>The id (as a pointer) of the XAttribute holding the schema of that full name; zero when none.</summary>
        public static IntPtr FindStoredSchemaElementRef (IntPtr dgnCache, IECSchema schema)
            {
            foreach (XAttribute xAttribute in GetModel (dgnCache).XAttributes)
                {
                if (xAttribute.HandlerId == SchemaHandlerId && ReadSchema (xAttribute).FullName == schema.FullName)
                    return new IntPtr (xAttribute.ID);
                }
            return IntPtr.Zero;
            }

        /// <summary>Stores the schema in the file; an existing copy of the same full name is replaced when replace is set, else kept.</summary>
        public static IntPtr ImportSchema (IntPtr dgnCache, IECSchema schema, bool replace)
            {
            ModelReference model = GetModel (dgnCache);
            IntPtr existing = FindStoredSchemaElementRef (dgnCache, schema);
            if (IntPtr.Zero != existing)
                {
                if (!replace)
                    return existing;
                RemoveXAttribute (model, existing.ToInt32());
                }
            uint id = 1;
            foreach (XAttribute xAttribute in model.XAttributes)
                id = Math.Max (id, xAttribute.ID + 1);
            byte[] data = Encoding.UTF8.GetBytes (new ECSchemaXmlStringWriter().Serialize (schema));
            model.XAttributes.Add (new XAttribute (SchemaHandlerId, id, data));
            return new IntPtr (id);
            }

        static void RemoveXAttribute (ModelReference model, int id)
            {
            for (int i = 0; i < model.XAttributes.Count; i++)
                if (model.XAttributes[i].ID == id)
                    {
                    model.XAttributes.RemoveAt (i);
                    return;
                    }
            }

        /// <summary>The stored schema of that name and version; null when the file has none.</summary>
        public static IECSchema FindStoredSchema (IntPtr dgnCache, string schemaName, int versionMajor, int versionMinor)
            {
            IList<string> errors;
            foreach (IECSchema schema in DiscoverStoredSchemas (dgnCache, 0, 0, out errors))
                if (schema.Name == schemaName && schema.VersionMajor == versionMajor && schema.VersionMinor == versionMinor)
                    return schema;
            return null;
            }

        /// <summary>Every schema the file stores; a stored schema that cannot be read gives an error line instead.</summary>
        public static IList<IECSchema> DiscoverStoredSchemas (IntPtr dgnModelRef, int schemaTypes, int maxSchemas, out IList<string> errors)
            {
            List<IECSchema> schemas = new List<IECSchema>();
            errors = new List<string>();
            foreach (XAttribute xAttribute in GetModel (dgnModelRef).XAttributes)
                {
                if (xAttribute.HandlerId != SchemaHandlerId)
                    continue;
                try
                    {
                    schemas.Add (ReadSchema (xAttribute));
                    }
                catch (Exception ex)
                    {
                    errors.Add (string.Format ("Stored schema {0}: {1}", xAttribute.ID, ex.Message));
                    }
                }
            return schemas;
            }

        /// <summary>Removes the stored schema; throws when the file does not hold it.</summary>
        public static void DeleteSchema (IntPtr dgnCache, string schemaName, int versionMajor, int versionMinor)
            {
            IECSchema schema = FindStoredSchema (dgnCache, schemaName, versionMajor, versionMinor);
            if (null == schema)
                throw new ArgumentException (string.Format (GetLocalizedString ("FailedToLoadSchema_"), string.Format ("{0}.{1:D2}.{2:D2}", schemaName, versionMajor, versionMinor)));
            RemoveXAttribute (GetModel (dgnCache), FindStoredSchemaElementRef (dgnCache, schema).ToInt32());
            }

        /// <summary>The instance's XML, as an instance XAttribute holds it.</summary>
        public static byte[] SerializeInstance (IECInstance instance)
            {
            StringBuilder text = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create (text, new XmlWriterSettings { OmitXmlDeclaration = true }))
                new ECInstanceXmlStringWriter().Serialize (writer, instance);
            return Encoding.UTF8.GetBytes (text.ToString());
            }

        /// <summary>The instance an instance XAttribute holds, its class found among the schemas.</summary>
        public static IECInstance DeserializeInstance (XAttribute xAttribute, IList<IECSchema> schemas)
            {
            ECInstanceXmlStringReader reader = new ECInstanceXmlStringReader (Encoding.UTF8.GetString (xAttribute.ReadRawData()));
            reader.SchemaContext = schemas;
            return reader.Deserialize();
            }

        /// <summary>Stores the instance as an XAttribute of the element, replacing the one it was read from or written to there; returns the XAttribute.</summary>
        public static XAttribute WriteInstance (Element element, IECInstance instance)
            {
            byte[] data = SerializeInstance (instance);
            uint id = 1;
            int index = -1;
            Tuple<Element, uint> owner;
            bool stored = s_instanceOwners.TryGetValue (instance, out owner) && owner.Item1 == element;
            for (int i = 0; i < element.XAttributes.Count; i++)
                {
                id = Math.Max (id, element.XAttributes[i].ID + 1);
                if (stored && element.XAttributes[i].HandlerId == InstanceHandlerId && element.XAttributes[i].ID == owner.Item2)
                    index = i;
                }
            XAttribute xAttribute;
            if (index >= 0)
                element.XAttributes[index] = xAttribute = new XAttribute (InstanceHandlerId, element.XAttributes[index].ID, data);
            else
                element.XAttributes.Add (xAttribute = new XAttribute (InstanceHandlerId, id, data));
            s_instanceOwners.Remove (instance);
            s_instanceOwners.Add (instance, Tuple.Create (element, xAttribute.ID));
            return xAttribute;
            }

        /// <summary>The instances stored on the element, each with the XAttribute that holds it; the schemas come from the file, and an
        /// instance whose schema the file no longer stores is left out.</summary>
        public static IList<KeyValuePair<IECInstance, XAttribute>> ReadInstances (Element element)
            {
            IList<string> errors;
            IList<IECSchema> schemas = DiscoverStoredSchemas (element.GetModelReference().Handle, 0, 0, out errors);
            List<KeyValuePair<IECInstance, XAttribute>> instances = new List<KeyValuePair<IECInstance, XAttribute>>();
            foreach (XAttribute xAttribute in element.XAttributes)
                {
                if (xAttribute.HandlerId != InstanceHandlerId)
                    continue;
                IECInstance instance;
                try
                    {
                    instance = DeserializeInstance (xAttribute, schemas);
                    }
                catch (ECObjectsException.SchemaNotFound)
                    {
                    continue;
                    }
                s_instanceOwners.Add (instance, Tuple.Create (element, xAttribute.ID));
                instances.Add (new KeyValuePair<IECInstance, XAttribute> (instance, xAttribute));
                }
            return instances;
            }

        /// <summary>The element an instance was read from or written to; null for others.</summary>
        public static Element GetOwner (IECInstance instance)
            {
            Tuple<Element, uint> owner;
            return s_instanceOwners.TryGetValue (instance, out owner) ? owner.Item1 : null;
            }
        }

    public partial class ECXAttributesPropertyEnabler
        {
        /// <summary>The instances the element stores, each handed to GetPropertiesDelegate.</summary>
        public override Bentley.Properties.PropertyStatus GetProperties (ECInstanceList propertyList, Element mstnElement, Bentley.ECObjects.UI.ECPropertyPane.PropertyCategory categoryMask)
            {
            IList<KeyValuePair<IECInstance, XAttribute>> instances = ECXAttributes.ReadInstances (mstnElement);
            foreach (KeyValuePair<IECInstance, XAttribute> entry in instances)
                GetPropertiesDelegate (entry.Key, new IntPtr (entry.Value.ID), propertyList);
            return instances.Count > 0 ? Bentley.Properties.PropertyStatus.Success : Bentley.Properties.PropertyStatus.NoProperty;
            }

        /// <summary>Writes a changed instance back to the element it came from.</summary>
        void ECInstanceChanged (object sender, ECPropertyValueChangedEventArgs args)
            {
            IECInstance instance = sender as IECInstance;
            Element element = null == instance ? null : ECXAttributes.GetOwner (instance);
            if (null != element)
                ECXAttributes.WriteInstance (element, instance);
            }
        }

    public sealed partial class ECXAttributesApp
        {
        static void MessageWarn (string message)
            {
            Bentley.MicroStation.Application.MessageCenter.ShowErrorMessage (message, message, false);
            }

        static void MessageInfo (string message)
            {
            Bentley.MicroStation.Application.MessageCenter.ShowInfoMessage (message, message, false);
            }
        }

    internal static unsafe partial class Module1
        {
        internal static Bentley.Ustn.DgnModelRef* mdlModelRef_getActive ()
            {
            return (Bentley.Ustn.DgnModelRef*) ModelReference.Active.Handle;
            }

        internal static DgnCache* mdlModelRef_getCache (Bentley.Ustn.DgnModelRef* modelRef)
            {
            return (DgnCache*) modelRef;
            }
        }
    }
