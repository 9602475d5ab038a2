/*
 * Registers itself with the PropertyManager as an element property enabler and exposes an
 * element's extended properties as one EC instance. GetProperties builds that instance and adds it
 * to the caller's list. GetInstance, GetPropertyValue and EvaluateProperty each call the one
 * before, narrowing from instance to property value to native value and returning null at the
 * first miss. MakeCategory turns a native category descriptor into a property pane category.
 */
using System;
using System.Runtime.InteropServices;

using Bentley.ECObjects;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;
using Bentley.Ustn.Element;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.Internal.MicroStation.Native;
using Bentley.Internal.MicroStation.Mechanism;
using Bentley.Geometry.Common;
using Bentley.Properties;

[InstanceOnLoadAttribute]
unsafe public partial class ElementHandlerPropertiesEnabler : IElementPropertyEnabler
{
    public ECSchema m_schema;

    public ElementHandlerPropertiesEnabler()
    {
        // Registration runs before m_schema is assigned, so Schema returns null if it is read
        // during AddElementPropertyEnabler.
        PropertyManager.Instance.AddElementPropertyEnabler(this);
        m_schema = new ECSchema("ExtendedElementSchema", 1, 0, "extendedElem");
    }

    public IECInstance MakeCategory(IEcPropertyHandler.EcPropertyCategory* cat)
    {
        int standardCategory = cat->standardCategory;
        // A value of -1 marks a named custom category built from name, label and priority, and an
        // empty name there yields null. Any other value is cast straight to a standard
        // PropertyCategory.
        if (standardCategory == -1)
        {
            if (StdString.IsEmpty(&cat->name))
                return null;
            string key = new string(StdString.CStr(&cat->name));
            string label = new string(StdString.CStr(&cat->label));
            return ECPropertyPane.CreateCategory(key, label, null, cat->priority);
        }

        return ECPropertyPane.CreateStandardCategoryAttribute((ECPropertyPane.PropertyCategory)standardCategory);
    }

    public virtual PropertyStatus GetProperties(ECInstanceList propertyList, Element mstnElement,ECPropertyPane.PropertyCategory categoryMask)
    {
        IECInstance ei=CreatePropertyEnablerInstance(mstnElement);
        // A null instance from CreatePropertyEnablerInstance reports Error and leaves propertyList
        // unchanged.
        if(null==ei)
            return PropertyStatus.Error;
        propertyList.Add(ei);
        return PropertyStatus.Success;
    }

    [return:MarshalAs(UnmanagedType.U1)]
    public static bool ClassMatches(IECClass classDefinition, string className)
    {
        // Compares the class's own name first, then recurses depth-first into its base classes. So
        // if class B derives from A, B matches "A". A null className throws here.
        if (className.Equals(classDefinition.Name))
            return true;
        IECClass[] baseClasses = classDefinition.BaseClasses;
        if (null != baseClasses)
        {
            for (int i = 0; i < baseClasses.Length; ++i)
            {
                if (ClassMatches(baseClasses[i], className))
                    return true;
            }
        }
        return false;
    }

    public virtual IECInstance GetInstance(string className, Element mstnElement)
    {
        ECInstanceList list=new ECInstanceList();
        if(PropertyStatus.Success==GetProperties(list, mstnElement, (ECPropertyPane.PropertyCategory)(-1)))
        {
            // Returns the first instance, in list order, whose class or any ancestor matches. The
            // result is null if GetProperties fails or nothing matches.
            foreach(IECInstance ei in list)
                if(ClassMatches(ei.ClassDefinition, className))
                    return ei;
        }
        return null;
    }

    public virtual IECPropertyValue GetPropertyValue(string className, string accessString, Element mstnElement)
    {
        IECInstance ei=GetInstance(className, mstnElement);
        if(null!=ei)
            return ei[accessString];
        return null;
    }

    public virtual object EvaluateProperty(string className, string accessString, Element mstnElement)
    {
        IECPropertyValue ppv=GetPropertyValue(className, accessString, mstnElement);
        if(null!=ppv)
            return ppv.NativeValue;
        return null;
    }

    public virtual IECSchema Schema { get { return m_schema; } }

    /// <summary>
    /// The setters discard any assignment, so Name and DisplayLabel always return these fixed
    /// strings.
    /// </summary>
    public virtual string Name { get { return "MstnElementHandler"; } set { } }

    public virtual string DisplayLabel { get { return "ElementHandler Properties"; } set { } }
}
