using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;

using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.Properties.APProperties;
using Bentley.Ustn;
using Bentley.Ustn.Element;
using Bentley.Ustn.Relationship;

/// <summary>
/// The module's global functions: the native allocator, the scalar deleting destructors of the native members
/// and the helpers the managed classes call by their short names.
/// </summary>
internal static unsafe class Module1
{
    /// <summary>Creates the locator class (Translation, Angle, Scale, BaseCS).</summary>
    internal static IECClass CreateLocatorClass()
    {
        return ApmHelpers.CreateLocatorClass();
    }

    /// <summary>
    /// An instance of the locator class holding the native locator's origin, angles and scale as points and
    /// the name of its base coordinate system; null without a class or a locator.
    /// </summary>
    internal static IECInstance CreateLocatorInstance(IECClass ecLocator, Locator* loc)
    {
        if (null == ecLocator || null == loc)
            return null;
        IECInstance instance = ecLocator.CreateInstance();
        if (null == instance)
            return null;
        instance["Translation"].NativeValue = new Bentley.Geometry.DPoint3d (loc->m_origin.x, loc->m_origin.y, loc->m_origin.z);
        instance["Angle"].NativeValue = new Bentley.Geometry.DPoint3d (loc->m_angle.x, loc->m_angle.y, loc->m_angle.z);
        instance["Scale"].NativeValue = new Bentley.Geometry.DPoint3d (loc->m_scale.x, loc->m_scale.y, loc->m_scale.z);
        instance["BaseCS"].StringValue = BaseCSName(loc->m_baseCS);
        return instance;
    }

    /// <summary>The display name of a base coordinate system kind: the world system for 1 and any unknown kind.</summary>
    internal static string BaseCSName(int baseCS)
    {
        switch ((Bentley.ECObjects.Lightweight.BaseCS.CSType) baseCS)
        {
            case Bentley.ECObjects.Lightweight.BaseCS.CSType.Acs:
                return "ACS";
            case Bentley.ECObjects.Lightweight.BaseCS.CSType.Element:
                return "APM";
            default:
                return ElementUtil.GetWcsName();
        }
    }

    internal static bool IsOfClass(IECClass classDefinition, string className)
    {
        return ApmHelpers.IsOfClass(classDefinition, className);
    }

    /// <summary>Constructs an empty variable vector in place (null begin, end and capacity).</summary>
    internal static VariableVector* ConstructVariableVector(VariableVector* variables)
    {
        IntPtr* p = (IntPtr*) variables;
        p[0] = IntPtr.Zero;
        p[1] = IntPtr.Zero;
        return variables;
    }

    /// <summary>Destroys a locator; bit 1 of flags also frees its memory.</summary>
    internal static void* DestroyLocator(LocatorEx* locator, uint flags)
    {
        if (0 != (flags & 1u))
            delete(locator);
        return locator;
    }

    /// <summary>Destroys a variable vector and its elements; bit 1 of flags also frees the vector itself.</summary>
    internal static void* DestroyVariableVector(VariableVector* variables, uint flags)
    {
        IntPtr* p = (IntPtr*) variables;
        if (IntPtr.Zero != p[0])
            delete((void*) p[0]);
        p[0] = IntPtr.Zero;
        p[1] = IntPtr.Zero;
        if (0 != (flags & 1u))
            delete(variables);
        return variables;
    }

    /// <summary>Destroys an edit handle; bit 1 of flags also frees its memory.</summary>
    internal static void* DestroyEditElemHandle(EditElemHandle* eh, uint flags)
    {
        if (0 != (flags & 1u))
            delete(eh);
        return eh;
    }

    internal static void GetPropertyValueUI(ITypeDescriptorContext context, PropertyDescriptor propertyDesc, ArrayList valueUIItemList)
    {
        ApmHelpers.GetPropertyValueUI(context, propertyDesc, valueUIItemList);
    }

    /// <summary>Zeroed native memory of that size; null when none can be had.</summary>
    internal static void* @new(uint size)
    {
        try
        {
            IntPtr p = Marshal.AllocHGlobal((int) size);
            byte* b = (byte*) p;
            for (uint i = 0; i < size; i++)
                b[i] = 0;
            return (void*) p;
        }
        catch (OutOfMemoryException)
        {
            return null;
        }
    }

    internal static void delete(void* p)
    {
        if (null != p)
            Marshal.FreeHGlobal((IntPtr) p);
    }

    internal static IECSchema GetPlacementComponentSchema()
    {
        return ApmHelpers.GetSchema();
    }

    [DllImport("ustation")]
    internal static extern int mdlDisplayPath_getCount(DisplayPath* path);

    [DllImport("ustation")]
    internal static extern IElementRef* mdlDisplayPath_getElem(DisplayPath* path, int index);

    [DllImport("ustation")]
    internal static extern DgnModelRef* mdlDisplayPath_getPathRoot(DisplayPath* path);
}
