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

        public List<IECPresentationFilter> PropertyFilters
        {
            get { return m_propertyFilters; }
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

        /// <summary>Lengths in the units of resolution of the model (DgnModelRef*) to meters.</summary>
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

        /// <summary>The instances of a non-element object: an element's, when the object is an element; else none.</summary>
        public ECInstanceList GetObjectProperties (object obj)
        {
            Element element = obj as Element;
            return null == element ? new ECInstanceList () : GetElementProperties (element, (ECPropertyPane.PropertyCategory)(-1), false);
        }
    }
}
