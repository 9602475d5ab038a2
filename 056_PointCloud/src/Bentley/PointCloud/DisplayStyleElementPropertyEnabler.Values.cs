using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Lightweight;
using Bentley.ECObjects.UI;
using Bentley.Internal.MicroStation.Elements;
using Bentley.Properties;
using Bentley.Ustn.PointCloud;

namespace Bentley.PointCloud
{
    /// <summary>Which display style value a property is (its property data).</summary>
    public enum DisplayStyleElementProperty
    {
        StyleName, ClassifActivation, RGBActivation, IntensityActivation, IntensityRange, IntensityOffset, IntensityColorization,
        ElevationActivation, ElevationDepth, ElevationStart, ElevationAxis, ElevationColorization, ElevationClamped,
    }

    /// <summary>The order of the display style properties in their categories.</summary>
    public enum DisplayStyleElementEnablerPropertyPriority
    {
        StyleName = 1000, ClassifActivation = 900, RGBActivation = 890, IntensityActivation = 880, IntensityRange = 870, IntensityOffset = 860,
        IntensityColorization = 850, ElevationActivation = 840, ElevationAxis = 830, ElevationDepth = 820, ElevationStart = 810,
        ElevationColorization = 800, ElevationClamped = 790,
    }

    /// <summary>Which value of a class a property is (its property data).</summary>
    public enum ClassificationProperty
    {
        ClassifName, ClassifId, ClassifColor, ClassifChecked,
    }

    public enum ClassificationPropertyEnablerPriority
    {
        ClassifName = 400, ClassifId = 300, ClassifColor = 200, ClassifChecked = 100,
    }

    /// <summary>The axis points are coloured along by elevation; ViewZ: the view's (auxiliary system's) Z.</summary>
    public enum PCDDataOrientation
    {
        X = 0, Y = 1, Z = 2, ViewZ = 3,
    }

    /// <summary>
    /// The value delegates of the display style and class properties: the instance data is the style's or the class's
    /// navigator object, the property data which value.
    /// </summary>
    public partial class DisplayStyleElementPropertyEnabler
    {
        /// <summary>Claims point cloud display style elements: one instance of the display style class.</summary>
        public override PropertyStatus GetProperties(ECInstanceList propertyListOut, Element mstnElement, ECPropertyPane.PropertyCategory categoryMask)
        {
            if (null == PointCloudDisplayStyleListManager.FromElement(mstnElement))
                return (PropertyStatus)(-1);
            propertyListOut.Add(DisplayStyleProperties.CreateInstance(new DisplayStyleNavObject(mstnElement)));
            return PropertyStatus.Success;
        }

        /// <summary>The instance the property pane shows for a node of the styles tree (a style or a class); null for others.</summary>
        public IECInstance GetInstance(object navigatorObject)
        {
            if (navigatorObject is DisplayStyleNavObject)
                return DisplayStyleProperties.CreateInstance(navigatorObject);
            if (navigatorObject is ClassifNavObject)
                return ClassificationProperties.CreateInstance(navigatorObject);
            return null;
        }

        private static PointCloudDisplayStyle Style(object instanceData)
        {
            DisplayStyleNavObject style = instanceData as DisplayStyleNavObject;
            return null == style ? null : style.Style;
        }

        private static PointCloudClassification Class(object instanceData)
        {
            ClassifNavObject classification = instanceData as ClassifNavObject;
            return null == classification ? null : classification.Classification;
        }

        private LWIsNullReturnValue PropertyNullDelegate(object instanceDataIn, object propertyDataIn, int arrayIndexIn, IECPropertyValue propValIn)
        {
            return null == Style(instanceDataIn) && null == Class(instanceDataIn) ? LWIsNullReturnValue.True : LWIsNullReturnValue.False;
        }

        /// <summary>Intensity settings are read-only while intensity is off, elevation settings while elevation is off.</summary>
        private bool PropertyReadOnlyDelegate(object instanceDataIn, object propertyDataIn, int arrayIndexIn, IECPropertyValue propValIn)
        {
            PointCloudDisplayStyle style = Style(instanceDataIn);
            if (null == style || !(propertyDataIn is DisplayStyleElementProperty))
                return false;
            switch ((DisplayStyleElementProperty)propertyDataIn)
            {
                case DisplayStyleElementProperty.IntensityRange:
                case DisplayStyleElementProperty.IntensityOffset:
                case DisplayStyleElementProperty.IntensityColorization:
                    return !style.IntensityActivation;
                case DisplayStyleElementProperty.ElevationDepth:
                case DisplayStyleElementProperty.ElevationStart:
                case DisplayStyleElementProperty.ElevationAxis:
                case DisplayStyleElementProperty.ElevationColorization:
                case DisplayStyleElementProperty.ElevationClamped:
                    return !style.ElevationActivation;
            }
            return false;
        }

        private int GetIntDelegate(object instanceDataIn, object propertyDataIn, int arrayIndexIn, IECPropertyValue propValIn)
        {
            if (propertyDataIn is ClassificationProperty)
                return Class(instanceDataIn).Id;
            PointCloudDisplayStyle style = Style(instanceDataIn);
            switch ((DisplayStyleElementProperty)propertyDataIn)
            {
                case DisplayStyleElementProperty.IntensityRange: return style.IntensityRange;
                case DisplayStyleElementProperty.IntensityOffset: return style.IntensityOffset;
                case DisplayStyleElementProperty.IntensityColorization: return style.IntensityColorization;
                case DisplayStyleElementProperty.ElevationAxis: return style.ElevationAxis;
                default: return style.ElevationColorization;
            }
        }

        private void SetIntDelegate(object instanceDataIn, object propertyDataIn, int arrayIndexIn, IECPropertyValue propValIn, int value)
        {
            PointCloudDisplayStyle style = Style(instanceDataIn);
            if (null == style)
                return;
            switch ((DisplayStyleElementProperty)propertyDataIn)
            {
                case DisplayStyleElementProperty.IntensityRange: style.IntensityRange = value; break;
                case DisplayStyleElementProperty.IntensityOffset: style.IntensityOffset = value; break;
                case DisplayStyleElementProperty.IntensityColorization: style.IntensityColorization = value; break;
                case DisplayStyleElementProperty.ElevationAxis: style.ElevationAxis = value; break;
                case DisplayStyleElementProperty.ElevationColorization: style.ElevationColorization = value; break;
            }
        }

        private double GetDoubleDelegate(object instanceDataIn, object propertyDataIn, int arrayIndexIn, IECPropertyValue propValIn)
        {
            PointCloudDisplayStyle style = Style(instanceDataIn);
            return DisplayStyleElementProperty.ElevationDepth == (DisplayStyleElementProperty)propertyDataIn ? style.ElevationDepth : style.ElevationStart;
        }

        /// <summary>The depth the elevation ramp spans cannot be negative.</summary>
        private void SetDoubleDelegate(object instanceDataIn, object propertyDataIn, int arrayIndexIn, IECPropertyValue propValIn, double value)
        {
            PointCloudDisplayStyle style = Style(instanceDataIn);
            if (DisplayStyleElementProperty.ElevationDepth == (DisplayStyleElementProperty)propertyDataIn)
                style.ElevationDepth = System.Math.Max(0.0, value);
            else
                style.ElevationStart = value;
        }

        private string GetStringDelegate(object instanceDataIn, object propertyDataIn, int arrayIndexIn, IECPropertyValue propValIn)
        {
            return propertyDataIn is ClassificationProperty ? Class(instanceDataIn).Name : Style(instanceDataIn).Name;
        }

        /// <summary>A style's name must not be empty.</summary>
        private void SetStringDelegate(object instanceDataIn, object propertyDataIn, int arrayIndexIn, IECPropertyValue propValIn, string value)
        {
            PointCloudDisplayStyle style = Style(instanceDataIn);
            if (null != style && !string.IsNullOrEmpty(value))
                style.Name = value;
        }

        private bool GetBooleanDelegate(object instanceDataIn, object propertyDataIn, int arrayIndexIn, IECPropertyValue propValIn)
        {
            if (propertyDataIn is ClassificationProperty)
                return Class(instanceDataIn).Checked;
            PointCloudDisplayStyle style = Style(instanceDataIn);
            switch ((DisplayStyleElementProperty)propertyDataIn)
            {
                case DisplayStyleElementProperty.ClassifActivation: return style.ClassifActivation;
                case DisplayStyleElementProperty.RGBActivation: return style.RGBActivation;
                case DisplayStyleElementProperty.IntensityActivation: return style.IntensityActivation;
                case DisplayStyleElementProperty.ElevationActivation: return style.ElevationActivation;
                default: return style.ElevationClamped;
            }
        }

        private void SetBooleanDelegate(object instanceDataIn, object propertyDataIn, int arrayIndexIn, IECPropertyValue propValIn, bool value)
        {
            if (propertyDataIn is ClassificationProperty)
            {
                Class(instanceDataIn).Checked = value;
                return;
            }
            PointCloudDisplayStyle style = Style(instanceDataIn);
            switch ((DisplayStyleElementProperty)propertyDataIn)
            {
                case DisplayStyleElementProperty.ClassifActivation: style.ClassifActivation = value; break;
                case DisplayStyleElementProperty.RGBActivation: style.RGBActivation = value; break;
                case DisplayStyleElementProperty.IntensityActivation: style.IntensityActivation = value; break;
                case DisplayStyleElementProperty.ElevationActivation: style.ElevationActivation = value; break;
                case DisplayStyleElementProperty.ElevationClamped: style.ElevationClamped = value; break;
            }
        }

        private int GetColorDelegate(object instanceDataIn, object propertyDataIn, int arrayIndexIn, IECPropertyValue propValIn)
        {
            return Class(instanceDataIn).Color;
        }

        private void SetColorDelegate(object instanceDataIn, object propertyDataIn, int arrayIndexIn, IECPropertyValue propValIn, int value)
        {
            Class(instanceDataIn).Color = value;
        }
    }
}
