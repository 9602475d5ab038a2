using Bentley.ECObjects;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;

using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;

namespace Bentley.MicroStation.WinForms.ECPropertyPane
{
    /// <summary>
    /// This class is for holding some utility methods
    /// </summary>
    public class Utils
    {
        private Utils()
        {
            // should not be instantiated.
        }
        /// <summary>
        /// Given an IECInstance, this routine finds the ModelReference used to create
        /// or edit the item associated with that instance.
        /// </summary>
        /// <param name="instance">IECInstance of element</param>
        /// <returns>ModelReference of the instanced item.</returns>
        public static ModelReference GetModelRefFromInstance(IECInstance instance)
        {
            if (instance == null)
            {
                return null;
            }
            if (instance.ReferenceObject is ModelReference)
            {
                return (ModelReference)instance.ReferenceObject;
            }
            else if (instance.ReferenceObject is Element)
            {
                Element element = (Element)instance.ReferenceObject;
                return element.GetModelReference();
            }
            return null;
        }
    }   
}
