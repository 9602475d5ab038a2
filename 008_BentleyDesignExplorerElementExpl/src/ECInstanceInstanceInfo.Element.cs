using System;
using Bentley.ECObjects.Instance;

internal partial class ECInstanceInstanceInfo
{
    /// <summary>
    /// The label (or class name) of the first EC instance of the element that has one; empty
    /// when none has.
    /// </summary>
    public String GetProperty (Bentley.Internal.MicroStation.Elements.Element elementIn)
    {
        ECInstanceList instances = Bentley.Properties.PropertyManager.Instance.GetElementProperties (elementIn, Bentley.ECObjects.UI.ECPropertyPane.PropertyCategory.All, false);
        if (null == instances)
            return m_value;
        foreach (IECInstance instance in instances)
        {
            if (TraverseXAttribute (instance, IntPtr.Zero, null))
                break;
        }
        return m_value;
    }
}
