using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Lightweight;
using Bentley.ECObjects.UI;
using Bentley.Ustn.Element;
using Bentley.Internal.MicroStation.Elements;
using Bentley.Internal.MicroStation.Native;

unsafe public partial class ElementHandlerPropertiesEnabler
{
    /// <summary>
    /// One instance of a class named after the element's handler, a property per descriptor the handler gives,
    /// its values read and written through the handler's accessors; null when the handler describes none.
    /// </summary>
    public IECInstance CreatePropertyEnablerInstance(Element mstnElement)
    {
        ElemHandle eh = new ElemHandle(mstnElement);
        IEcPropertyHandler handler = IEcPropertyHandler.GetHandler(&eh);
        if (null == handler)
            return null;
        int count;
        IEcPropertyHandler.EcPropertyDescriptor* pds = handler.GetEcProperties(&eh, out count);
        if (null == pds || 0 == count)
            return null;

        LightweightClass ecClass = new LightweightClass(handler.HandlerName);
        for (int i = 0; i < count; ++i)
        {
            IEcPropertyHandler.EcPropertyDescriptor* pd = &pds[i];
            IECLightweightType type = Module1.CreateLightweightType(pd);
            if (null == type)
                continue;
            string name = new string(StdString.CStr(&pd->name));
            LightweightProperty prop = new LightweightProperty(name, type, (System.IntPtr)pd);
            if (!StdString.IsEmpty(&pd->label))
                prop.DisplayLabel = new string(StdString.CStr(&pd->label));
            prop.IsReadOnly = null == pd->setValue;
            ecClass.Add(prop);
            IBindToProperty bind = type as IBindToProperty;
            if (null != bind)
                bind.BindToProperty(prop, handler.HandlerName + "." + name, false);
            if (null != pd->category)
            {
                IECInstance category = MakeCategory(pd->category);
                if (null != category)
                    ECPropertyPane.SetCategory(prop, category);
            }
        }
        m_schema.AddClass(ecClass);
        return ecClass.CreateInstance(eh);
    }
}
