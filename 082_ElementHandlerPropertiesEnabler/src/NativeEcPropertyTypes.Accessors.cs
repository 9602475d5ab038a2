using System;
using System.Globalization;
using System.Runtime.InteropServices;

using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;
using Bentley.ECObjects.Lightweight;
using Bentley.Ustn.Element;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.Internal.MicroStation.Native;
using Bentley.Geometry;
using static Bentley.ECObjects.Instance.ECObjectsException;

/// <summary>
/// The handler's accessors: each takes the element handle and a pointer to the value (a StdString for text) and
/// returns 0 on success.
/// </summary>
public abstract unsafe partial class NativeEcPropertyType
{
    public void* m_get;
    public void* m_set;
    public void* m_toString;
    public void* m_fromString;
    public void* m_getIntStringPairs;

    protected NativeEcPropertyType(string name, Type managedType)
        : base(name, managedType)
    {
        m_managedType = managedType;
    }

    /// <summary>The instance data of a handler-described instance is its element handle.</summary>
    public static ElemHandle GetElemHandle(object instanceData)
    {
        return (ElemHandle)instanceData;
    }

    public void GetValue(object instanceData, void* value)
    {
        ElemHandle eh = GetElemHandle(instanceData);
        if (0 != ((delegate*<ElemHandle*, void*, int>)m_get)(&eh, value))
            throw new CantConvert(Name, NativeCLRType.Name);
    }

    public void SetValue(object instanceData, void* value)
    {
        if (null == m_set)
            throw new ReadOnly(null);
        ElemHandle eh = GetElemHandle(instanceData);
        if (0 != ((delegate*<ElemHandle*, void*, int>)m_set)(&eh, value))
            throw new CantConvert(NativeCLRType.Name, Name);
    }

    /// <summary>The handler's own text of the value; null when it formats none.</summary>
    public string FormatValue(object instanceData, void* value)
    {
        if (null == m_toString)
            return null;
        ElemHandle eh = GetElemHandle(instanceData);
        StdString text = new StdString();
        if (0 != ((delegate*<ElemHandle*, void*, StdString*, int>)m_toString)(&eh, value, &text))
            return null;
        return new string(StdString.CStr(&text));
    }

    /// <summary>Reads the text the handler's way into value; false when it cannot.</summary>
    public bool ParseValue(object instanceData, string str, void* value)
    {
        if (null == m_fromString)
            return false;
        ElemHandle eh = GetElemHandle(instanceData);
        StdString text = StdString.Create(str);
        return 0 == ((delegate*<ElemHandle*, StdString*, void*, int>)m_fromString)(&eh, &text, value);
    }
}

public unsafe partial class NativeEcPropertyStringType
{
    public override string GetStringValue(object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
    {
        StdString value = new StdString();
        GetValue(instanceData, &value);
        return new string(StdString.CStr(&value));
    }

    public override void SetStringValue(object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal, string value)
    {
        StdString native = StdString.Create(value);
        SetValue(instanceData, &native);
    }
}

public unsafe partial class NativeEcPropertyTimeMillisType
{
    static readonly DateTime s_epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    public override object GetNativeValue(object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
    {
        double millis = 0;
        GetValue(instanceData, &millis);
        return s_epoch.AddMilliseconds(millis).ToLocalTime();
    }

    public override void SetNativeValue(object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal, object nativeVal)
    {
        double millis = (((DateTime)nativeVal).ToUniversalTime() - s_epoch).TotalMilliseconds;
        SetValue(instanceData, &millis);
    }

    public override string GetStringValue(object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
    {
        return ((DateTime)GetNativeValue(instanceData, propertyData, arrayIndex, propVal)).ToString(CultureInfo.CurrentCulture);
    }
}

public unsafe partial class NativeEcPropertyIntType
{
    public override int GetIntValue(object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
    {
        int value = 0;
        GetValue(instanceData, &value);
        return value;
    }

    public override object GetNativeValue(object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
    {
        return GetIntValue(instanceData, propertyData, arrayIndex, propVal);
    }

    public override void SetIntValue(object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal, int value)
    {
        SetValue(instanceData, &value);
    }

    public override void SetNativeValue(object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal, object nativeVal)
    {
        SetIntValue(instanceData, propertyData, arrayIndex, propVal, Convert.ToInt32(nativeVal, CultureInfo.InvariantCulture));
    }

    /// <summary>Values the handler formats itself show through its converter.</summary>
    public override void BindToProperty(LightweightProperty prop1, string xtname, [MarshalAs(UnmanagedType.U1)] bool isArrayMember)
    {
        if (null != m_toString)
            this.SetTypeConverter(prop1, xtname, typeof(NativeEcPropertyIntTypeStringConverter), null, isArrayMember);
    }
}

public unsafe partial class NativeEcPropertyIntTypeStringConverter
{
    public override string ConvertToString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, CultureInfo culture, object value)
    {
        NativeEcPropertyType type = (NativeEcPropertyType)propVal.Property.Type;
        int v = Convert.ToInt32(value, culture);
        return type.FormatValue(((LightweightInstance)propVal.Instance).InstanceData, &v) ?? v.ToString(culture);
    }

    public override object ConvertFromString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, CultureInfo culture, string value)
    {
        NativeEcPropertyType type = (NativeEcPropertyType)propVal.Property.Type;
        int v = 0;
        if (type.ParseValue(((LightweightInstance)propVal.Instance).InstanceData, value, &v))
            return v;
        return int.Parse(value, culture);
    }
}

public unsafe partial class NativeEcPropertyStringListType
{
    public override int GetIntValue(object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
    {
        int value = 0;
        GetValue(instanceData, &value);
        return value;
    }

    public override object GetNativeValue(object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
    {
        return GetIntValue(instanceData, propertyData, arrayIndex, propVal);
    }

    public override void SetIntValue(object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal, int value)
    {
        SetValue(instanceData, &value);
    }

    public override void SetNativeValue(object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal, object nativeVal)
    {
        SetIntValue(instanceData, propertyData, arrayIndex, propVal, Convert.ToInt32(nativeVal, CultureInfo.InvariantCulture));
    }

    /// <summary>The list's choices as the handler gives them: value and label pairs.</summary>
    public ECStandardValueMemberArray GetMembers(object instanceData)
    {
        const int maxPairs = 256;
        ECStandardValueMemberArray members = new ECStandardValueMemberArray();
        if (null == m_getIntStringPairs)
            return members;
        ElemHandle eh = GetElemHandle(instanceData);
        int* values = stackalloc int[maxPairs];
        StdString* labels = stackalloc StdString[maxPairs];
        int count = ((delegate*<ElemHandle*, int*, StdString*, int, int>)m_getIntStringPairs)(&eh, values, labels, maxPairs);
        for (int i = 0; i < count && i < maxPairs; ++i)
            members.Add(new ECStandardValueMember(new string(StdString.CStr(&labels[i])), values[i]));
        return members;
    }
}

public partial class NativeEcSimpleListTypeConverter
{
    protected override ECStandardValueMemberArray GetStandardValueMemberArray(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor)
    {
        NativeEcPropertyStringListType type = (NativeEcPropertyStringListType)propVal.Property.Type;
        return type.GetMembers(((LightweightInstance)propVal.Instance).InstanceData);
    }
}

public unsafe partial class NativeEcPropertyDoubleType
{
    /// <summary>The handler keeps element units; the pane shows the property manager's.</summary>
    public override double GetDoubleValue(object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
    {
        double value = 0;
        GetValue(instanceData, &value);
        ElemHandle eh = GetElemHandle(instanceData);
        return m_frompmu(value, &eh);
    }

    public override void SetDoubleValue(object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal, double value)
    {
        ElemHandle eh = GetElemHandle(instanceData);
        double native = m_topmu(value, &eh);
        SetValue(instanceData, &native);
    }

    public override void SetNativeValue(object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal, object nativeVal)
    {
        SetDoubleValue(instanceData, propertyData, arrayIndex, propVal, Convert.ToDouble(nativeVal, CultureInfo.InvariantCulture));
    }

    /// <summary>Distances and angles get the pane's unit formatting; handler-formatted values its converter.</summary>
    public override void BindToProperty(LightweightProperty prop1, string xtname, [MarshalAs(UnmanagedType.U1)] bool isArrayMember)
    {
        if (IEcPropertyHandler.EcValueAccessor.StandardDoubleType.Distance == m_subType)
            this.SetExtendedType(prop1, ECPropertyPane.PropertyExtendedType.DistanceDouble, isArrayMember);
        else if (IEcPropertyHandler.EcValueAccessor.StandardDoubleType.Angle == m_subType)
            this.SetExtendedType(prop1, ECPropertyPane.PropertyExtendedType.Angle, isArrayMember);
        else if (null != m_toString)
            this.SetTypeConverter(prop1, xtname, typeof(NativeEcPropertyDoubleTypeStringConverter), null, isArrayMember);
    }
}

public unsafe partial class NativeEcPropertyDoubleTypeStringConverter
{
    public override string ConvertToString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, CultureInfo culture, object value)
    {
        NativeEcPropertyType type = (NativeEcPropertyType)propVal.Property.Type;
        double v = Convert.ToDouble(value, culture);
        return type.FormatValue(((LightweightInstance)propVal.Instance).InstanceData, &v) ?? v.ToString(culture);
    }

    public override object ConvertFromString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, CultureInfo culture, string value)
    {
        NativeEcPropertyType type = (NativeEcPropertyType)propVal.Property.Type;
        double v = 0;
        if (type.ParseValue(((LightweightInstance)propVal.Instance).InstanceData, value, &v))
            return v;
        return double.Parse(value, culture);
    }
}

public unsafe partial class NativeEcPropertyBooleanType
{
    public override object GetNativeValue(object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
    {
        int value = 0;
        GetValue(instanceData, &value);
        return 0 != value;
    }

    public override void SetNativeValue(object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal, object nativeVal)
    {
        int value = Convert.ToBoolean(nativeVal, CultureInfo.InvariantCulture) ? 1 : 0;
        SetValue(instanceData, &value);
    }

    public override string GetStringValue(object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
    {
        int value = (bool)GetNativeValue(instanceData, propertyData, arrayIndex, propVal) ? 1 : 0;
        return FormatValue(instanceData, &value) ?? (0 != value).ToString(CultureInfo.InvariantCulture);
    }

    public override void SetStringValue(object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal, string value)
    {
        SetNativeValue(instanceData, propertyData, arrayIndex, propVal, bool.Parse(value));
    }

    /// <summary>Yes/No and On/Off booleans show their own words.</summary>
    public override void BindToProperty(LightweightProperty prop1, string xtname, [MarshalAs(UnmanagedType.U1)] bool isArrayMember)
    {
        if (IEcPropertyHandler.EcValueAccessor.StandardBooleanType.YesNo == m_subType)
            ECPropertyPane.SetBooleanDisplayStrings(prop1, "Yes", "No");
        else if (IEcPropertyHandler.EcValueAccessor.StandardBooleanType.OnOff == m_subType)
            ECPropertyPane.SetBooleanDisplayStrings(prop1, "On", "Off");
    }
}

public unsafe partial class NativeEcPropertyDPoint3dType
{
    public override object GetNativeValue(object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
    {
        _dPoint3d point = new _dPoint3d();
        GetValue(instanceData, &point);
        ElemHandle eh = GetElemHandle(instanceData);
        m_frpmu(&point, &eh);
        return new DPoint3d(point.x, point.y, point.z);
    }

    public override void SetNativeValue(object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal, object nativeVal)
    {
        DPoint3d value = (DPoint3d)nativeVal;
        _dPoint3d point = new _dPoint3d { x = value.X, y = value.Y, z = value.Z };
        ElemHandle eh = GetElemHandle(instanceData);
        m_topmu(&point, &eh);
        SetValue(instanceData, &point);
    }

    public override string GetStringValue(object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
    {
        DPoint3d p = (DPoint3d)GetNativeValue(instanceData, propertyData, arrayIndex, propVal);
        return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", p.X, p.Y, p.Z);
    }

    public override void BindToProperty(LightweightProperty prop1, string xtname, [MarshalAs(UnmanagedType.U1)] bool isArrayMember)
    {
    }
}

public unsafe partial class NativeEcPropertyElementColorType
{
    public override object GetNativeValue(object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
    {
        int index = 0;
        GetValue(instanceData, &index);
        if (unchecked((int)0xFFFFFFFF) == index)
            return new ElementColor(ColorSource.Level);
        return new ElementColor(index);
    }

    public override void SetNativeValue(object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal, object nativeVal)
    {
        ElemHandle eh = GetElemHandle(instanceData);
        int index = FromNative(nativeVal, &eh);
        SetValue(instanceData, &index);
    }

    public override string GetStringValue(object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
    {
        return GetNativeValue(instanceData, propertyData, arrayIndex, propVal).ToString();
    }
}

public unsafe partial class NativeEcPropertyNamedScaleType
{
    public override object GetNativeValue(object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
    {
        scaleInfo info = new scaleInfo();
        GetValue(instanceData, &info);
        ElemHandle eh = GetElemHandle(instanceData);
        return ToNative(&info, &eh);
    }

    public override void SetNativeValue(object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal, object nativeVal)
    {
        Scale scale = (Scale)nativeVal;
        scaleInfo info = new scaleInfo();
        byte[] name = System.Text.Encoding.Default.GetBytes(scale.DisplayName ?? "");
        for (int i = 0; i < name.Length && i < 511; ++i)
            info.name[i] = (sbyte)name[i];
        info.scale = scale.Value;
        SetValue(instanceData, &info);
    }

    public override string GetStringValue(object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
    {
        return ((Scale)GetNativeValue(instanceData, propertyData, arrayIndex, propVal)).DisplayName;
    }
}

public unsafe partial class NativeEcArrayAdapter
{
    /// <summary>An array of the descriptor's member kind; read-only when the handler says so.</summary>
    public NativeEcArrayAdapter(IEcPropertyHandler.EcPropertyDescriptor* pd)
        : base(Module1.CreateLightweightType(pd->arrayMember))
    {
        m_readOnly = 0 != pd->readOnly;
    }
}

/// <summary>The unit pairs of the double and point adapters: element units to the pane's (…toP) and back.</summary>
internal static unsafe class UOR
{
    public static double PtoUOR(double value, ElemHandle* eh) { return Module1.MetersToUors(value, eh); }
    public static double UORToP(double value, ElemHandle* eh) { return Module1.UorsToMeters(value, eh); }

    public static void PointPtoUOR(_dPoint3d* point, ElemHandle* eh)
    {
        point->x = Module1.MetersToUors(point->x, eh);
        point->y = Module1.MetersToUors(point->y, eh);
        point->z = Module1.MetersToUors(point->z, eh);
    }

    public static void PointUORToP(_dPoint3d* point, ElemHandle* eh)
    {
        point->x = Module1.UorsToMeters(point->x, eh);
        point->y = Module1.UorsToMeters(point->y, eh);
        point->z = Module1.UorsToMeters(point->z, eh);
    }
}

/// <summary>The handler keeps angles in radians, the pane shows degrees.</summary>
internal static unsafe class ANGLE
{
    public static double PtoANGLE(double value, ElemHandle* eh) { return value * Math.PI / 180.0; }
    public static double ANGLEtoP(double value, ElemHandle* eh) { return value * 180.0 / Math.PI; }
}

internal static unsafe class AREA
{
    public static double PtoAREA(double value, ElemHandle* eh) { return Module1.MetersSquaredToUorsSquared(value, eh); }
    public static double AREAtoP(double value, ElemHandle* eh) { return Module1.UorsSquaredToMetersSquared(value, eh); }
}

internal static unsafe class NOUNIT
{
    public static double Identity(double value, ElemHandle* eh) { return Module1.NoConversion(value, eh); }
    public static void PointIdentity(_dPoint3d* point, ElemHandle* eh) { Module1.NoPointConversion(point, eh); }
}
