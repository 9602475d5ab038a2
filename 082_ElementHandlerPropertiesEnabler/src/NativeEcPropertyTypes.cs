/*
 * Describes property types whose values live in native element handlers, so the lightweight EC
 * property system can read, write and display them. Each constructor copies accessor pointers from
 * a native EcPropertyDescriptor (getValue, setValue and, per type, toString, fromString or
 * getIntStringPairs), and some also copy a subtype that picks unit conversions. BindToProperty,
 * through IBindToProperty, attaches the pane-side extended type, formatter or type converter to a
 * LightweightProperty. NativeEcArrayAdapter forwards binding to its element type with
 * isArrayMember set, so array members get member-level settings.
 */
using System;
using System.Runtime.InteropServices;

using Bentley.ECObjects;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;
using static Bentley.ECObjects.Instance.ECObjectsException;
using Bentley.ECObjects.Lightweight;
using Bentley.Ustn.Element;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.Internal.MicroStation.Mechanism;
using Bentley.Internal.MicroStation.Native;
using Bentley.Geometry;
using Bentley.Geometry.Common;

/// <summary>
/// Implemented by both the scalar native types and the array adapter, so NativeEcArrayAdapter can
/// bind its element type without knowing its concrete class.
/// </summary>
public interface IBindToProperty
{
    void BindToProperty(LightweightProperty prop1, string xtname, [MarshalAs(UnmanagedType.U1)] bool isArrayMember);
}

public abstract partial class NativeEcPropertyType : LightweightPrimitiveType, IBindToProperty
{
    public Type m_managedType;

    public abstract void BindToProperty(LightweightProperty prop1, string xtname, [MarshalAs(UnmanagedType.U1)] bool isArrayMember);

    public override Type NativeCLRType
    {
        get { return m_managedType; }
    }

    /// <summary>
    /// isArrayMember decides where the setting lands. True applies it to each member of an array
    /// property through SetMemberExtendedType, and false applies it to the property itself. The
    /// IECInstance overload below follows the same rule.
    /// </summary>
    public unsafe void SetExtendedType(LightweightProperty prop1, ECPropertyPane.PropertyExtendedType extendedType, [MarshalAs(UnmanagedType.U1)] bool isArrayMember)
    {
        if (isArrayMember)
            ECPropertyPane.SetMemberExtendedType(prop1, extendedType);
        else
            ECPropertyPane.SetExtendedType(prop1, extendedType);
    }

    public void SetExtendedType(LightweightProperty prop1, IECInstance extendedType, [MarshalAs(UnmanagedType.U1)] bool isArrayMember)
    {
        if (isArrayMember)
            ECPropertyPane.SetMemberExtendedType(prop1, extendedType);
        else
            ECPropertyPane.SetExtendedType(prop1, extendedType);
    }

    /// <summary>
    /// Builds an extended type instance named xtname and attaches it to the property or its
    /// members. It then sets npTypeConverter on that same instance, so the converter reaches the
    /// property only through the attached instance. npTypeConverterProcessor is not used.
    /// </summary>
    public void SetTypeConverter(LightweightProperty prop1, string xtname, Type npTypeConverter, object npTypeConverterProcessor, [MarshalAs(UnmanagedType.U1)] bool isArrayMember)
    {
        IECInstance instance = Bentley.ECObjects.UI.ECPropertyPane.CreateExtendedType(xtname);
        this.SetExtendedType(prop1, instance, isArrayMember);
        Bentley.ECObjects.UI.ECPropertyPane.SetExtendedTypeTypeConverter(instance, npTypeConverter);
    }

    /// <summary>
    /// Each of these base conversions fails with CantConvert unless a derived type overrides it.
    /// </summary>
    public override Bentley.Geometry.Common.IGeometry GetGeometryValue(object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
    {
        throw new CantConvert("", "");
    }

    public override string GetStringValue(object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
    {
        throw new CantConvert("", "");
    }

    public override void SetStringValue(object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal, string value)
    {
        throw new CantConvert("", "");
    }

    public override void SetIntValue(object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal, int value)
    {
        throw new CantConvert("", "");
    }

    public override void SetDoubleValue(object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal, double value)
    {
        throw new CantConvert("", "");
    }
}

public partial class NativeEcPropertyStringType : NativeEcPropertyType
{
    /// <summary>
    /// Copies only the getValue and setValue accessors. The descriptor pointer is dereferenced at
    /// once, so it must be valid.
    /// </summary>
    public unsafe NativeEcPropertyStringType(IEcPropertyHandler.EcPropertyDescriptor* pd)
        : base("NativeEcPropertyStringType", typeof(string))
    {
        this.m_get = pd->getValue;
        this.m_set = pd->setValue;
    }

    /// <summary>
    /// Attaches no extended type or converter, so a string property is bound as it stands.
    /// </summary>
    public override void BindToProperty(LightweightProperty prop1, string xtname, [MarshalAs(UnmanagedType.U1)] bool isArrayMember)
    {}

    public override Bentley.Geometry.Common.IGeometry GetGeometryValue(object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
    {
        throw new CantConvert("", "");
    }

    public override object GetNativeValue(object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
    {
        // For this type, native access and string access are the same path: the native value is
        // whatever the string getter returns.
        return GetStringValue(instanceData, propertyData, arrayIndex, propVal);
    }

    public override void SetNativeValue(object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal, object nativeVal)
    {
        // The cast needs nativeVal to be a string or null. Any other object throws
        // InvalidCastException before the setter runs.
        SetStringValue(instanceData, propertyData, arrayIndex, propVal, (string)nativeVal);
    }
}

public partial class NativeEcPropertyTimeMillisType : NativeEcPropertyType
{
    /// <summary>
    /// Presents the value as a DateTime, while the descriptor's getValue and setValue accessors do
    /// the reading and writing.
    /// </summary>
    public unsafe NativeEcPropertyTimeMillisType(IEcPropertyHandler.EcPropertyDescriptor* pd)
        : base("NativeEcPropertyTimeMillisType", typeof(DateTime))
    {
        this.m_get = pd->getValue;
        this.m_set = pd->setValue;
    }

    public override Bentley.Geometry.Common.IGeometry GetGeometryValue(object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
    {
        throw new CantConvert("", "");
    }

    public override void BindToProperty(LightweightProperty prop1, string xtname, [MarshalAs(UnmanagedType.U1)] bool isArrayMember)
    {
        // The standard DateTime value formatter is registered against this type object itself. So
        // prop1, xtname and isArrayMember have no effect on it.
        ECPropertyPane.SetExtendedTypePropertyValueFormatter(this, Bentley.ECObjects.UI.ECPropertyPane.GetPropertyValueFormatter(Bentley.ECObjects.ECObjects.DateTimeType.Name));
    }
}

public partial class NativeEcPropertyIntType : NativeEcPropertyType
{
    public IEcPropertyHandler.EcValueAccessor.StandardIntType m_subType;

    /// <summary>
    /// Keeps toString and fromString as well as get and set. It also records the descriptor's
    /// subType cast to StandardIntType.
    /// </summary>
    public unsafe NativeEcPropertyIntType(IEcPropertyHandler.EcPropertyDescriptor* pd)
        : base("NativeEcPropertyIntType", typeof(int))
    {
        this.m_get = pd->getValue;
        this.m_set = pd->setValue;
        this.m_toString = pd->toString;
        this.m_fromString = pd->fromString;
        this.m_subType = (IEcPropertyHandler.EcValueAccessor.StandardIntType)pd->subType;
    }

    public override Bentley.Geometry.Common.IGeometry GetGeometryValue(object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
    {
        throw new CantConvert("", "");
    }
}

public partial class NativeEcPropertyIntTypeStringConverter : Bentley.ECObjects.UI.ECCustomFormatTypeConverter
{

}

public partial class NativeEcPropertyStringListType : NativeEcPropertyType
{
    /// <summary>
    /// The managed type is int. The descriptor's getIntStringPairs accessor is kept alongside get
    /// and set.
    /// </summary>
    public unsafe NativeEcPropertyStringListType(IEcPropertyHandler.EcPropertyDescriptor* pd)
        : base("NativeEcPropertyStringListType", typeof(int))
    {
        this.m_get = pd->getValue;
        this.m_set = pd->setValue;
        this.m_getIntStringPairs = pd->getIntStringPairs;
    }

    public override Bentley.Geometry.Common.IGeometry GetGeometryValue(object instanceData, object propertyData, int arrayIndex, Bentley.ECObjects.Instance.IECPropertyValue propVal)
    {
        throw new CantConvert("", "");
    }

    public override void BindToProperty(Bentley.ECObjects.Lightweight.LightweightProperty prop1, string xtname, [MarshalAs(UnmanagedType.U1)] bool isArrayMember)
    {
        // Binds a simple-list converter through an extended type named xtname, and supplies no
        // converter processor.
        this.SetTypeConverter(prop1, xtname, typeof(NativeEcSimpleListTypeConverter), null, isArrayMember);
    }
}

public partial class NativeEcSimpleListTypeConverter : Bentley.ECObjects.UI.ECSimpleListTypeConverter
{
}

public partial class NativeEcPropertyDoubleType : NativeEcPropertyType
{
    public IEcPropertyHandler.EcValueAccessor.StandardDoubleType m_subType;
    /// <summary>
    /// A pair of conversion delegates chosen once by subtype in the constructor: one converts
    /// toward property manager units and the other converts back.
    /// </summary>
    DoubleToPropertyManagerUnits m_topmu;
    DoubleFromPropertyManagerUnits m_frompmu;

    public unsafe NativeEcPropertyDoubleType(IEcPropertyHandler.EcPropertyDescriptor* pd)
        : base("NativeEcPropertyDoubleType", typeof(double))
    {
        this.m_subType = (IEcPropertyHandler.EcValueAccessor.StandardDoubleType)pd->subType;
        this.m_get = pd->getValue;
        this.m_set = pd->setValue;
        this.m_toString = pd->toString;
        this.m_fromString = pd->fromString;

        // The subtype picks the unit pair. Distance uses the UOR conversions, Angle the ANGLE ones
        // and Area the AREA ones. Every other subtype, including values that name no enum member,
        // maps both ways through NOUNIT.Identity.
        switch (m_subType)
        {
            case IEcPropertyHandler.EcValueAccessor.StandardDoubleType.Distance:
                m_topmu = UOR.PtoUOR;
                m_frompmu = UOR.UORToP;
                break;
            case IEcPropertyHandler.EcValueAccessor.StandardDoubleType.Angle:
                m_topmu = ANGLE.PtoANGLE;
                m_frompmu = ANGLE.ANGLEtoP;
                break;
            case IEcPropertyHandler.EcValueAccessor.StandardDoubleType.Area:
                m_topmu = AREA.PtoAREA;
                m_frompmu = AREA.AREAtoP;
                break;
            default:
                m_topmu = NOUNIT.Identity;
                m_frompmu = NOUNIT.Identity;
                break;
        }
    }

    public override Bentley.Geometry.Common.IGeometry GetGeometryValue(object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
    {
        throw new CantConvert("", "");
    }

    public override object GetNativeValue(object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
    {
        // Returns the double from GetDoubleValue boxed as an object.
        return GetDoubleValue(instanceData, propertyData, arrayIndex, propVal);
    }
}

public partial class NativeEcPropertyDoubleTypeStringConverter : Bentley.ECObjects.UI.ECCustomFormatTypeConverter
{

}

public partial class NativeEcPropertyBooleanType : NativeEcPropertyType
{
    public IEcPropertyHandler.EcValueAccessor.StandardBooleanType m_subType;

    /// <summary>
    /// Keeps toString but, unlike the int and double types, no fromString.
    /// </summary>
    public unsafe NativeEcPropertyBooleanType(IEcPropertyHandler.EcPropertyDescriptor* pd)
        : base("NativeEcPropertyBooleanType", typeof(bool))
    {
        this.m_get = pd->getValue;
        this.m_set = pd->setValue;
        this.m_toString = pd->toString;
        this.m_subType = (IEcPropertyHandler.EcValueAccessor.StandardBooleanType)pd->subType;
    }

    public override Bentley.Geometry.Common.IGeometry GetGeometryValue(object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
    {
        throw new CantConvert("", "");
    }
}

public partial class NativeEcPropertyDPoint3dType : NativeEcPropertyType
{
    public IEcPropertyHandler.EcValueAccessor.StandardDPoint3dType m_subType;
    DPoint3dToPropertyManagerUnits m_topmu;
    DPoint3dFromPropertyManagerUnits m_frpmu;

    public unsafe NativeEcPropertyDPoint3dType(IEcPropertyHandler.EcPropertyDescriptor* pd)
        : base("NativeEcPropertyDPoint3dType", typeof(DPoint3d))
    {
        this.m_get = pd->getValue;
        this.m_set = pd->setValue;

        // A raw subtype of 1 selects the UOR point conversions, and any other value leaves points
        // unchanged through NOUNIT.PointIdentity. The enum cast keeps the raw value even when it
        // names no member.
        int stdType = pd->subType;
        m_subType = (IEcPropertyHandler.EcValueAccessor.StandardDPoint3dType)stdType;

        if (stdType == 1)
        {
            this.m_topmu = UOR.PointPtoUOR;
            this.m_frpmu = UOR.PointUORToP;
        }
        else
        {
            this.m_topmu = NOUNIT.PointIdentity;
            this.m_frpmu = NOUNIT.PointIdentity;
        }
    }

    public override Bentley.Geometry.Common.IGeometry GetGeometryValue(object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
    {
        throw new CantConvert("", "");
    }
}

public partial class NativeEcPropertyElementColorType : NativeEcPropertyType
{
    public unsafe NativeEcPropertyElementColorType(IEcPropertyHandler.EcPropertyDescriptor* pd)
        : base("NativeEcPropertyElementColorType", typeof(ElementColor))
    {
        this.m_get = pd->getValue;
        this.m_set = pd->setValue;
    }

    /// <summary>
    /// nativeValue must be a boxed ElementColor, and eh must be a valid handle because it is
    /// dereferenced. The raw color index is resolved against that element's handle.
    /// </summary>
    public unsafe int FromNative(object nativeValue, ElemHandle* eh)
    {
        return ((ElementColor)nativeValue).GetRawColorIndex(eh->MslElementHandle);
    }

    public override Bentley.Geometry.Common.IGeometry GetGeometryValue(object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
    {
        throw new CantConvert("", "");
    }

    public override void BindToProperty(LightweightProperty prop1, string xtname, [MarshalAs(UnmanagedType.U1)] bool isArrayMember)
    {
        // Marks the property, or each of its members, with the Color extended type. xtname is not
        // used.
        this.SetExtendedType(prop1, ECPropertyPane.PropertyExtendedType.Color, isArrayMember);
    }
}

public partial class NativeEcPropertyNamedScaleType : NativeEcPropertyType
{
    public unsafe NativeEcPropertyNamedScaleType(IEcPropertyHandler.EcPropertyDescriptor* pd)
        : base("NativeEcPropertyNamedScaleType", typeof(Scale))
    {
        this.m_get = pd->getValue;
        this.m_set = pd->setValue;
    }

    /// <summary>
    /// Reads the name as a null-terminated byte string starting at the address of propVal itself,
    /// so the name must sit at the start of scaleInfo. The name is then paired with the scale
    /// ratio.
    /// </summary>
    public unsafe Scale ToNative(scaleInfo* propVal, ElemHandle* eh)
    {
        string pName = new string((sbyte*)propVal);
        double pRatio = propVal->scale;
        return new Scale(pName, ref pRatio);
    }

    public override Bentley.Geometry.Common.IGeometry GetGeometryValue(object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
    {
        throw new CantConvert("", "");
    }

    public override void BindToProperty(LightweightProperty prop1, string xtname, [MarshalAs(UnmanagedType.U1)] bool isArrayMember)
    {
        this.SetExtendedType(prop1, ECPropertyPane.PropertyExtendedType.NamedScale, isArrayMember);
    }
}

public partial class NativeEcArrayAdapter : LightweightArrayType, IBindToProperty
{
    /// <summary>
    /// Copied onto IsReadOnly of each property this adapter binds.
    /// </summary>
    public bool m_readOnly;

    public virtual void BindToProperty(LightweightProperty prop1, string xtname, [MarshalAs(UnmanagedType.U1)] bool isArrayMember)
    {
        // HasStandardValues is always set on the array property itself, before the element type
        // adds its own member-level settings.
        Bentley.ECObjects.UI.ECPropertyPane.SetExtendedType(prop1, ECPropertyPane.PropertyExtendedType.HasStandardValues);
        prop1.IsReadOnly = m_readOnly;

        // An element type that does not implement IBindToProperty gets no further binding. One
        // that does is bound with isArrayMember true, so its settings go to the members.
        IBindToProperty bindToProp = this.ElementType as IBindToProperty;
        if (null != bindToProp)
        {
            bindToProp.BindToProperty(prop1, xtname, true);
        }
    }
}

/// <summary>
/// Point converters change the point in place through the pointer, while the double converters
/// return the converted value. Each takes the element handle as context.
/// </summary>
internal unsafe delegate void DPoint3dFromPropertyManagerUnits(_dPoint3d* point, ElemHandle* eh);
internal unsafe delegate void DPoint3dToPropertyManagerUnits(_dPoint3d* point, ElemHandle* eh);
internal unsafe delegate double DoubleFromPropertyManagerUnits(double value, ElemHandle* eh);
internal unsafe delegate double DoubleToPropertyManagerUnits(double value, ElemHandle* eh);
