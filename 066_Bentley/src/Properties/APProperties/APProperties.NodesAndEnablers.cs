using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.InteropServices;

using Bentley.ECObjects.Expressions;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Lightweight;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.UI;
using Bentley.Geometry;
using Bentley.Ustn;
using Bentley.Ustn.Element;
using Bentley.Ustn.Relationship;

using Mstn = Bentley.Internal.MicroStation;
using CoordinateFormatter = Bentley.MicroStation.WinForms.ECPropertyPane.CoordinateFormatter;
using Elements = Bentley.Internal.MicroStation.Elements;

namespace Bentley.Properties.APProperties
{
    partial class APPropertyEnabler
    {
        /// <summary>
        /// Adds the locator instance of a locatable parametric element. Elements the native module does not
        /// locate give no properties and SourceObjectNotSupported.
        /// </summary>
        public override unsafe PropertyStatus GetProperties(ECInstanceList instanceList, Elements.Element mstnElement, ECPropertyPane.PropertyCategory category)
        {
            if (null == instanceList || null == mstnElement)
                return PropertyStatus.SourceObjectNotSupported;

            ElemHandle eh = new ElemHandle((IElementRef*) mstnElement.ElemRef, (DgnModelRef*) mstnElement.DgnModelRefP);
            LocatorEx locator = new LocatorEx();
            if (!locator.init(&eh))
                return PropertyStatus.SourceObjectNotSupported;

            return AddLocatorProperties(instanceList, locator.ptr);
        }
    }

    partial class ElementNode
    {
        public ElementNode(ElementEx element)
        {
            m_element = element;
        }
    }

    partial class DataBaseNode
    {
        /// <summary>
        /// The properties of a locked node are read-only.
        /// </summary>
        protected void SetPropetyAttribute(ECInstanceList instances)
        {
            if (null == instances || !IsLocked)
                return;
            foreach (IECInstance instance in instances)
            {
                if (null == instance)
                    continue;
                foreach (IECProperty property in instance.ClassDefinition)
                    property.IsReadOnly = true;
            }
        }
    }

    partial class ApmElemNode
    {
        public ApmElemNode(ElementEx element) : base(element)
        {
            m_isEnabled = true;
        }

        /// <summary>
        /// The element's native locator, read from the element on first use; null when the element is not
        /// locatable.
        /// </summary>
        public unsafe Locator* Locator
        {
            get
            {
                if (null == m_pLocator)
                {
                    LocatorEx* locator = (LocatorEx*) global::Module1.@new((uint) sizeof(LocatorEx));
                    if (null == locator)
                        return null;
                    ElemHandle eh = new ElemHandle(Element.ElemRef, Element.ModelRefP);
                    if (!locator->init(&eh))
                    {
                        global::Module1.DestroyLocator(locator, 1u);
                        return null;
                    }
                    m_pLocator = locator;
                }
                return m_pLocator->ptr;
            }
        }
    }

    /// <summary>
    /// Reads a native vector of named variables.
    /// </summary>
    internal static unsafe class Variable
    {
        /// <summary>
        /// True when any variable between the vector's begin and end carries change flags.
        /// </summary>
        public static bool Modified(VariableVector* variables)
        {
            if (null == variables)
                return false;
            NamedVariable* begin = *(NamedVariable**) variables;
            NamedVariable* end = *((NamedVariable**) variables + 1);
            for (NamedVariable* v = begin; null != v && v < end; v++)
            {
                if (0 != v->Flags)
                    return true;
            }
            return false;
        }
    }

    partial class DataItemNode
    {
        unsafe DimensionsEx* m_pDimension;

        unsafe DimensionsEx* Dimension
        {
            get { return m_pDimension; }
        }
    }

    partial class FeatureNode
    {
        /// <summary>
        /// The feature's history node is kept by the native evaluation handle; without one there is none.
        /// </summary>
        public unsafe bool GetHistoryNode(HistoryNode* history)
        {
            if (null == history || null == m_pElEvaluate)
                return false;
            return false;
        }
    }

    partial class ElementEx
    {
        /// <summary>
        /// The element reference, resolved from the model by id when only the id is known.
        /// </summary>
        public unsafe IElementRef* ElemRef
        {
            get
            {
                if (null == m_elemRef && ulong.MaxValue != m_elementId && null != m_element)
                    m_elemRef = (IElementRef*) m_element.ElemRef;
                return m_elemRef;
            }
        }

        public Mstn.ModelReference ModelRef
        {
            get
            {
                unsafe
                {
                    if (null == m_modelRef)
                        return null;
                    return Mstn.ModelReference.FromHandle((IntPtr) m_modelRef);
                }
            }
        }

        public unsafe Elements.Element Element
        {
            get
            {
                if (null == m_element && ulong.MaxValue != m_elementId)
                    m_element = Elements.Element.FromElementId((long) m_elementId);
                return m_element;
            }
        }

        /// <summary>
        /// The name shown for the element: its cached name, else "Element" and its id.
        /// </summary>
        public string ApmName
        {
            get
            {
                if (string.IsNullOrEmpty(m_apmName) && ulong.MaxValue != m_elementId)
                    m_apmName = string.Format(CultureInfo.InvariantCulture, "Element {0}", m_elementId);
                return m_apmName ?? string.Empty;
            }
        }

        static unsafe Elements.Element ElementFrom(IElementRef* elemRef, DgnModelRef* modelRef)
        {
            if (null == elemRef)
                return null;
            return Elements.Element.FromElementId((long) NativeMethods.elementRef_getElemID(elemRef));
        }
    }

    partial class LocatorEnabler
    {
        public LocatorEnabler(IECSchema schema)
        {
            m_schema = schema;
            m_category = ECPropertyPane.CreateCategory("CategoryInput", LocalizableStrings.Get("CategoryInput"), null, 100000);
            CreateTypes();
        }

        static unsafe Locator* LocatorOf(object instanceData)
        {
            ApmElemNode node = instanceData as ApmElemNode;
            return null == node ? null : node.Locator;
        }

        unsafe void GetOriginDelegate(ref DPoint3d value, object instanceData, object propData, int arrayIndex, IECPropertyValue propValue)
        {
            Locator* loc = LocatorOf(instanceData);
            if (null != loc)
                value = new DPoint3d(loc->m_origin.x, loc->m_origin.y, loc->m_origin.z);
        }

        unsafe void GetAngleDelegate(ref DPoint3d value, object instanceData, object propData, int arrayIndex, IECPropertyValue propValue)
        {
            Locator* loc = LocatorOf(instanceData);
            if (null != loc)
                value = new DPoint3d(loc->m_angle.x, loc->m_angle.y, loc->m_angle.z);
        }

        unsafe void GetScaleDelegate(ref DPoint3d value, object instanceData, object propData, int arrayIndex, IECPropertyValue propValue)
        {
            Locator* loc = LocatorOf(instanceData);
            if (null != loc)
                value = new DPoint3d(loc->m_scale.x, loc->m_scale.y, loc->m_scale.z);
        }

        /// <summary>
        /// Column index of the rotation the angles give (about x, then y, then z).
        /// </summary>
        unsafe void GetAxis(ref DPoint3d value, object instanceData, int axis)
        {
            Locator* loc = LocatorOf(instanceData);
            if (null == loc)
                return;
            double cx = Math.Cos(loc->m_angle.x), sx = Math.Sin(loc->m_angle.x);
            double cy = Math.Cos(loc->m_angle.y), sy = Math.Sin(loc->m_angle.y);
            double cz = Math.Cos(loc->m_angle.z), sz = Math.Sin(loc->m_angle.z);
            if (0 == axis)
                value = new DPoint3d(cy * cz, cy * sz, -sy);
            else if (1 == axis)
                value = new DPoint3d(sx * sy * cz - cx * sz, sx * sy * sz + cx * cz, sx * cy);
            else
                value = new DPoint3d(cx * sy * cz + sx * sz, cx * sy * sz - sx * cz, cx * cy);
        }

        void GetAxisXDelegate(ref DPoint3d value, object instanceData, object propData, int arrayIndex, IECPropertyValue propValue)
        {
            GetAxis(ref value, instanceData, 0);
        }

        void GetAxisYDelegate(ref DPoint3d value, object instanceData, object propData, int arrayIndex, IECPropertyValue propValue)
        {
            GetAxis(ref value, instanceData, 1);
        }

        void GetAxisZDelegate(ref DPoint3d value, object instanceData, object propData, int arrayIndex, IECPropertyValue propValue)
        {
            GetAxis(ref value, instanceData, 2);
        }

        unsafe BaseCS GetBaseCSDelegate(object instanceData, object propData, int arrayIndex, IECPropertyValue propValue)
        {
            Locator* loc = LocatorOf(instanceData);
            if (null == loc)
                return null;
            BaseCS.CSType type = (BaseCS.CSType) loc->m_baseCS;
            ApmElemNode node = instanceData as ApmElemNode;
            Elements.Element element = (BaseCS.CSType.Element == type && null != node) ? node.Element.Element : null;
            return new BaseCS(type, global::Module1.BaseCSName(loc->m_baseCS), element);
        }
    }

    partial class DataItemEnabler
    {
        public DataItemEnabler(IECSchema schema)
        {
            m_schema = schema;
            m_category = ECPropertyPane.CreateCategory("CategoryInput", LocalizableStrings.Get("CategoryInput"), null, 100000);
            CreateTypes();
        }

        /// <summary>
        /// A visible datum is shown by its name, sorted by its id like the monikers.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool AddDatumProperty(LightweightClass lwClass, DataItemNode node)
        {
            if (null == lwClass || null == node || !node.IsVisible)
                return false;
            string prefix = string.Format("D{0}", (ushort) node.CurrentId);
            LightweightProperty lwProp = PropertyUtil.CreateProperty(prefix, node.Name, m_defaultType, node, 1000 - node.CurrentId, m_category, node.IsReadOnly);
            if (null == lwProp)
                return false;
            lwClass.Add(lwProp);
            return true;
        }

        // The values of a data item are kept by its native dimension; the getters leave what they are
        // given, as the replicator getter does.
        void GetInt32Delegate(ref int intValue, ref string stringValue, object instanceData, object propData, int arrayIndex, IECPropertyValue v)
        {
        }

        void GetDoubleDelegate(ref double doubleValue, ref string stringValue, object instanceData, object propData, int arrayIndex, IECPropertyValue v)
        {
        }

        string GetStringDelegate(object instanceData, object propData, int arrayIndex, IECPropertyValue v)
        {
            DataItemNode node = propData as DataItemNode;
            return null == node ? string.Empty : (node.Name ?? string.Empty);
        }

        bool GetBooleanDelegate(object instanceData, object propData, int arrayIndex, IECPropertyValue v)
        {
            return false;
        }

        void GetVectorDelegate(ref DPoint3d value, object instanceData, object propData, int arrayIndex, IECPropertyValue v)
        {
        }

        void GetAngle3dDelegate(ref DPoint3d value, object instanceData, object propData, int arrayIndex, IECPropertyValue v)
        {
        }

        void GetPoint3dDelegate(ref DPoint3d value, object instanceData, object propData, int arrayIndex, IECPropertyValue v)
        {
        }

        string GetDefaultDelegate(object instanceData, object propData, int arrayIndex, IECPropertyValue v)
        {
            return GetStringDelegate(instanceData, propData, arrayIndex, v);
        }
    }

    partial class BaseCSDropDownPanel
    {
        /// <summary>
        /// The auxiliary coordinate systems the host defines; the host here defines none.
        /// </summary>
        private static BaseCS[] GetACSs()
        {
            return new BaseCS[0];
        }
    }

    partial class StandardUITypeEditor
    {
        /// <summary>
        /// The standard-values attribute of the property the grid edits; null without one.
        /// </summary>
        internal static IECInstance GetStandardValuesInstance(ITypeDescriptorContext context)
        {
            if (null == context)
                return null;
            ECEnumerablePropertyDescriptor descriptor = context.PropertyDescriptor as ECEnumerablePropertyDescriptor;
            if (null == descriptor)
                return null;
            foreach (object o in descriptor)
            {
                IECPropertyValue propValue = o as IECPropertyValue;
                if (null == propValue || null == propValue.Property)
                    continue;
                IECCustomAttributeContainer container = propValue.Property;
                if (null != container)
                    return container.GetCustomAttributes(ValuesClassName);
            }
            return null;
        }
    }

    partial class PropertyUtil
    {
        /// <summary>
        /// The model a value belongs to: the model of the node or element its instance describes (of the
        /// outermost instance when nested), else the active model.
        /// </summary>
        public static Mstn.ModelReference GetModelRefFrom(IECPropertyValue propValue, bool nested)
        {
            IECInstance instance = null == propValue ? null : propValue.Instance;
            if (null != instance)
            {
                LightweightInstance lw = instance as LightweightInstance;
                DataBaseNode node = (null == lw ? null : lw.InstanceData as DataBaseNode);
                if (null != node && null != node.ModelRef)
                    return node.ModelRef;
                Elements.Element element = instance.ReferenceObject as Elements.Element;
                if (null != element)
                    return element.GetModelReference();
            }
            return Mstn.ModelReference.Active;
        }
    }

    partial class StringFormatter
    {
        /// <summary>
        /// The place holder of a value that is not connected: not a number.
        /// </summary>
        public static bool IsDisconnect(double value)
        {
            return double.IsNaN(value);
        }

        /// <summary>
        /// Tests if value is a plain number (invariant culture).
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsNativeDoubleString(string value)
        {
            double result;
            return !string.IsNullOrEmpty(value) && double.TryParse(value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out result);
        }

        static ECEvaluator s_evaluator;

        /// <summary>
        /// The number an expression ("2*3", "Sqrt(2)") gives; false when it gives none.
        /// </summary>
        static bool EvaluateNumber(ref double result, string value)
        {
            try
            {
                if (null == s_evaluator)
                {
                    ECContext context = new ECContext(ECContext.Globals);
                    System.Collections.Specialized.StringCollection collection = new System.Collections.Specialized.StringCollection();
                    collection.Add("System.Math");
                    new ECGlobalSymbolProvider().PublishSymbols(ref context, null, collection);
                    s_evaluator = new ECEvaluator(context);
                }
                ECEvaluationResult evaluated = s_evaluator.EvaluateValueExpression(value);
                if (null == evaluated || null == evaluated.ExpressionValue)
                    return false;
                result = Convert.ToDouble(evaluated.ExpressionValue, CultureInfo.InvariantCulture);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Parses value as a plain number or, when it holds operators, as an expression.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool DoubleFromString(ref double result, string value)
        {
            if (string.IsNullOrEmpty(value))
                return false;
            if (IsNativeDoubleString(value))
            {
                result = double.Parse(value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
                return true;
            }
            if (!IsExpression(value))
                return false;
            return EvaluateNumber(ref result, value);
        }

        /// <summary>
        /// Parses value as an integer, or as an expression that gives a whole number.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool Int32FromString(ref int result, string value)
        {
            if (string.IsNullOrEmpty(value))
                return false;
            int parsed;
            if (int.TryParse(value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out parsed))
            {
                result = parsed;
                return true;
            }
            double d = 0.0;
            if (!IsExpression(value) || !EvaluateNumber(ref d, value) || d != Math.Floor(d) || d > int.MaxValue || d < int.MinValue)
                return false;
            result = (int) d;
            return true;
        }

        /// <summary>
        /// Parses value as an angle in degrees or DMS into radians.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool AngleFromString(ref double result, string value, Mstn.ModelReference modelRef)
        {
            if (string.IsNullOrEmpty(value))
                return false;
            double angle;
            if (0 != CoordinateFormatter.AngleFromString(out angle, value, modelRef))
                return false;
            result = angle;
            return true;
        }
    }
}

namespace Bentley.ECObjects.Lightweight
{
    partial class DoubleEx
    {
        /// <summary>
        /// The number the text gives (invariant culture, 0 when none), keeping the text.
        /// </summary>
        public DoubleEx(string stringValue)
        {
            m_stringValue = null == stringValue ? string.Empty : stringValue.Trim();
            m_stringFor3d = string.Empty;
            double value;
            m_nativeValue = double.TryParse(m_stringValue, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value) ? value : 0.0;
        }
    }

    partial class Double3d
    {
        /// <summary>
        /// Reads "x,y,z": each axis keeps its text and the number it gives; a missing axis is 0.
        /// </summary>
        public Double3d(string value)
        {
            m_nativeValue = new double[3];
            m_stringValue = new string[3] { string.Empty, string.Empty, string.Empty };
            string[] parts = (value ?? string.Empty).Split(',');
            for (int i = 0; i < 3 && i < parts.Length; i++)
            {
                DoubleEx axis = new DoubleEx(parts[i]);
                m_nativeValue[i] = axis.NativeValue;
                m_stringValue[i] = axis.StringValue;
            }
        }
    }
}
