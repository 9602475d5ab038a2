// Stand-in for the host program: the property pane's manager, holding the presentation filters it asks and the
// element property enablers that give an element's EC instances.
using System.Collections.Generic;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;
using Bentley.Internal.MicroStation.Elements;

namespace Bentley.Properties
{
    public class PropertyManager
    {
        private static readonly PropertyManager s_instance = new PropertyManager ();
        private readonly List<IECPresentationFilter> m_propertyFilters = new List<IECPresentationFilter> ();

        public static PropertyManager Instance
        {
            get { return s_instance; }
        }

        /// <summary>The property pane's own text for the key; the host's string table is not here, so the key itself.</summary>
        public static string GetLocalizedString (string key)
        {
            return key;
        }

        public List<IECPresentationFilter> PropertyFilters
        {
            get { return m_propertyFilters; }
        }

        private readonly ECMenuProviderList m_menuProviders = new ECMenuProviderList ();

        /// <summary>The context menu providers the property pane asks.</summary>
        public ECMenuProviderList MenuProviders
        {
            get { return m_menuProviders; }
        }

        public void AddContextMenuProvider (Bentley.ECObjects.UI.IECContextMenuProvider provider)
        {
            m_menuProviders.Add (provider);
        }

        private readonly List<IPropertyEnabler> m_elementPropertyEnablers = new List<IPropertyEnabler> ();

        public List<IPropertyEnabler> ElementPropertyEnablers
        {
            get { return m_elementPropertyEnablers; }
        }

        public void AddElementPropertyEnabler (IElementPropertyEnabler enabler)
        {
            m_elementPropertyEnablers.Add (enabler);
        }

        public void RemoveElementPropertyEnabler (IElementPropertyEnabler enabler)
        {
            m_elementPropertyEnablers.Remove (enabler);
        }

        private readonly List<BaseObjectPropertyEnabler> m_objectPropertyEnablers = new List<BaseObjectPropertyEnabler> ();

        public void AddObjectPropertyEnabler (BaseObjectPropertyEnabler enabler)
        {
            m_objectPropertyEnablers.Add (enabler);
        }

        public void RemoveObjectPropertyEnabler (BaseObjectPropertyEnabler enabler)
        {
            m_objectPropertyEnablers.Remove (enabler);
        }

        /// <summary>The registered object enabler whose class has that name; null when none is registered.</summary>
        public BaseObjectPropertyEnabler GetObjectPropertyEnabler (string name)
        {
            return m_objectPropertyEnablers.Find (e => e.GetType ().Name == name);
        }

        /// <summary>Lengths in the units of resolution of the model (DgnModelRef*) to meters.</summary>
        /// <summary>
        /// The values of every instance of the set as they are now (access string to value, per instance), for a
        /// modal dialog that may be cancelled.
        /// </summary>
        public static object MakeModalCopy (Bentley.ECObjects.Instance.ECInstanceListSet instanceListSet)
        {
            System.Collections.Generic.Dictionary<Bentley.ECObjects.Instance.IECInstance, System.Collections.Generic.Dictionary<string, object>> copy =
                new System.Collections.Generic.Dictionary<Bentley.ECObjects.Instance.IECInstance, System.Collections.Generic.Dictionary<string, object>> ();
            if (null == instanceListSet)
                return copy;
            foreach (Bentley.ECObjects.Instance.ECInstanceList list in instanceListSet)
                foreach (Bentley.ECObjects.Instance.IECInstance instance in list)
                {
                    if (copy.ContainsKey (instance))
                        continue;
                    System.Collections.Generic.Dictionary<string, object> values = new System.Collections.Generic.Dictionary<string, object> ();
                    foreach (Bentley.ECObjects.Instance.IECPropertyValue value in instance)
                        if (!value.IsReadOnly)
                            values[value.AccessString] = value.IsNull ? null : value.NativeValue;
                    copy[instance] = values;
                }
            return copy;
        }

        /// <summary>The dialog was accepted: the instances were edited in place and stand; the copy is dropped.</summary>
        public static void AcceptModalCopy (object modalCopy, Bentley.ECObjects.Instance.ECInstanceListSet instanceListSet)
        {
        }

        /// <summary>Puts back the values MakeModalCopy took: the dialog was cancelled.</summary>
        public static void AcceptModalCopy (Bentley.ECObjects.Instance.ECInstanceListSet instanceListSet, object modalCopy)
        {
            System.Collections.Generic.Dictionary<Bentley.ECObjects.Instance.IECInstance, System.Collections.Generic.Dictionary<string, object>> copy =
                modalCopy as System.Collections.Generic.Dictionary<Bentley.ECObjects.Instance.IECInstance, System.Collections.Generic.Dictionary<string, object>>;
            if (null == copy)
                return;
            foreach (System.Collections.Generic.KeyValuePair<Bentley.ECObjects.Instance.IECInstance, System.Collections.Generic.Dictionary<string, object>> entry in copy)
                foreach (System.Collections.Generic.KeyValuePair<string, object> value in entry.Value)
                {
                    Bentley.ECObjects.Instance.IECPropertyValue propertyValue = entry.Key[value.Key];
                    if (null != propertyValue && null != value.Value)
                        propertyValue.NativeValue = value.Value;
                }
        }

        public static double UORsToMeters (double uors, System.IntPtr modelRef)
        {
            return uors / Bentley.Internal.MicroStation.ModelReference.FromHandle (modelRef).UORsPerMeter;
        }

        public static double MetersToUORs (double meters, System.IntPtr modelRef)
        {
            return meters * Bentley.Internal.MicroStation.ModelReference.FromHandle (modelRef).UORsPerMeter;
        }

        public static double UORsSquaredToMetersSquared (double uors, System.IntPtr modelRef)
        {
            double perMeter = Bentley.Internal.MicroStation.ModelReference.FromHandle (modelRef).UORsPerMeter;
            return uors / (perMeter * perMeter);
        }

        public static double MetersSquaredToUORsSquared (double meters, System.IntPtr modelRef)
        {
            double perMeter = Bentley.Internal.MicroStation.ModelReference.FromHandle (modelRef).UORsPerMeter;
            return meters * perMeter * perMeter;
        }

        public static double UORsCubedToMetersCubed (double uors, System.IntPtr modelRef)
        {
            double perMeter = Bentley.Internal.MicroStation.ModelReference.FromHandle (modelRef).UORsPerMeter;
            return uors / (perMeter * perMeter * perMeter);
        }

        public static double MetersCubedToUORsCubed (double meters, System.IntPtr modelRef)
        {
            double perMeter = Bentley.Internal.MicroStation.ModelReference.FromHandle (modelRef).UORsPerMeter;
            return meters * perMeter * perMeter * perMeter;
        }

        /// <summary>Makes the class's values read-only while the element its instance refers to is locked or in a read-only model.</summary>
        public static void SetElementReadOnlyDelegate (Bentley.ECObjects.Lightweight.LightweightClass ecClass)
        {
            ecClass.IsReadOnlyDelegate = delegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
            {
                Element element = null == propVal || null == propVal.Instance ? null : propVal.Instance.ReferenceObject as Element;
                return null != element && (element.IsEffectivelyLocked || element.GetModelReference ().IsReadOnly);
            };
        }

        /// <summary>The instances every registered element enabler gives for the element, in registration order.</summary>
        public ECInstanceList GetElementProperties (Element element, ECPropertyPane.PropertyCategory categoryMask, bool includeExtended)
        {
            ECInstanceList list = new ECInstanceList ();
            foreach (IPropertyEnabler enabler in m_elementPropertyEnablers.ToArray ())
            {
                IElementPropertyEnabler elementEnabler = enabler as IElementPropertyEnabler;
                if (null != elementEnabler)
                    elementEnabler.GetProperties (list, element, categoryMask);
            }
            return list;
        }

        /// <summary>
        /// The instances of an object: an element's, when the object is an element; else those every registered
        /// object enabler gives for it, in registration order.
        /// </summary>
        public ECInstanceList GetObjectProperties (object obj)
        {
            Element element = obj as Element;
            if (null != element)
                return GetElementProperties (element, (ECPropertyPane.PropertyCategory)(-1), false);
            ECInstanceList list = new ECInstanceList ();
            if (null != obj)
                foreach (BaseObjectPropertyEnabler enabler in m_objectPropertyEnablers.ToArray ())
                    enabler.GetProperties (list, obj);
            return list;
        }
    }
}
