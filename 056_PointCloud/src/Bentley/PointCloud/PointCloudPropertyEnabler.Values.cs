using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Lightweight;
using Bentley.ECObjects.UI;
using Bentley.Geometry;
using Bentley.Internal.MicroStation.Elements;
using Bentley.Properties;

namespace Bentley.PointCloud
{
    /// <summary>
    /// The value delegates of the point cloud properties: each reads or writes the attachment the instance is bound
    /// to, the property's data (a PointCloudProperty) telling which value; metadata values are kept by property name.
    /// </summary>
    public partial class PointCloudPropertyEnabler
    {
        /// <summary>Claims point cloud attachments: one instance of the PointCloud class bound to the element.</summary>
        public override PropertyStatus GetProperties(ECInstanceList propertyListOut, Element mstnElement, ECPropertyPane.PropertyCategory categoryMask)
        {
            if (!(mstnElement is PointCloudElement))
                return (PropertyStatus)(-1);
            propertyListOut.Add(PCPropertiesClass.CreateInstance(mstnElement));
            return PropertyStatus.Success;
        }

        private static PointCloudElement Cloud(object instanceData)
        {
            return instanceData as PointCloudElement;
        }

        private static DPoint3d Size(PointCloudElement cloud)
        {
            DPoint3d low = cloud.LowerExtent, high = cloud.UpperExtent;
            return new DPoint3d((high.X - low.X) * cloud.ScaleFactor.X, (high.Y - low.Y) * cloud.ScaleFactor.Y, (high.Z - low.Z) * cloud.ScaleFactor.Z);
        }

        private LWIsNullReturnValue PropertyNullDelegate(object instanceDataIn, object propertyDataIn, int arrayIndexIn, IECPropertyValue propValIn)
        {
            return null == Cloud(instanceDataIn) ? LWIsNullReturnValue.True : LWIsNullReturnValue.False;
        }

        /// <summary>Placement and size can be edited only while the attachment is not anchored.</summary>
        private bool PropertyReadOnlyDelegate(object instanceDataIn, object propertyDataIn, int arrayIndexIn, IECPropertyValue propValIn)
        {
            PointCloudElement cloud = Cloud(instanceDataIn);
            return null == cloud || cloud.Anchored;
        }

        private bool GetBooleanDelegate(object instanceDataIn, object propertyDataIn, int arrayIndexIn, IECPropertyValue propValIn)
        {
            PointCloudElement cloud = Cloud(instanceDataIn);
            switch ((PointCloudProperty)propertyDataIn)
            {
                case PointCloudProperty.CanLocate: return cloud.CanLocate;
                case PointCloudProperty.Anchored: return cloud.Anchored;
                case PointCloudProperty.RGBChannel: return cloud.HasRGB;
                case PointCloudProperty.IntensityChannel: return cloud.HasIntensity;
                case PointCloudProperty.NormalChannel: return cloud.HasNormals;
                case PointCloudProperty.ClassificationChannel: return cloud.HasClassification;
            }
            return false;
        }

        private void SetBooleanDelegate(object instanceDataIn, object propertyDataIn, int arrayIndexIn, IECPropertyValue propValIn, bool value)
        {
            PointCloudElement cloud = Cloud(instanceDataIn);
            if (PointCloudProperty.CanLocate == (PointCloudProperty)propertyDataIn)
                cloud.CanLocate = value;
            else if (PointCloudProperty.Anchored == (PointCloudProperty)propertyDataIn)
                cloud.Anchored = value;
        }

        private int GetIntDelegate(object instanceDataIn, object propertyDataIn, int arrayIndexIn, IECPropertyValue propValIn)
        {
            PointCloudElement cloud = Cloud(instanceDataIn);
            return PointCloudProperty.Density == (PointCloudProperty)propertyDataIn ? cloud.Density : cloud.NumClouds;
        }

        /// <summary>The density is a share of the points: 0 to 100.</summary>
        private void SetIntDelegate(object instanceDataIn, object propertyDataIn, int arrayIndexIn, IECPropertyValue propValIn, int value)
        {
            if (PointCloudProperty.Density == (PointCloudProperty)propertyDataIn)
                Cloud(instanceDataIn).Density = System.Math.Max(0, System.Math.Min(100, value));
        }

        private long GetInt64Delegate(object instanceDataIn, object propertyDataIn, int arrayIndexIn, IECPropertyValue propValIn)
        {
            return Cloud(instanceDataIn).NumPoints;
        }

        private void SetInt64Delegate(object instanceDataIn, object propertyDataIn, int arrayIndexIn, IECPropertyValue propValIn, long value)
        {
        }

        /// <summary>Views: the numbers of the views showing the attachment, e.g. "1,3"; the rest: name and metadata.</summary>
        private string GetStringDelegate(object instanceDataIn, object propertyDataIn, int arrayIndexIn, IECPropertyValue propValIn)
        {
            PointCloudElement cloud = Cloud(instanceDataIn);
            if (null == cloud)
                return null;
            PointCloudProperty property = (PointCloudProperty)propertyDataIn;
            if (PointCloudProperty.Name == property)
                return cloud.Name;
            if (PointCloudProperty.Views == property)
            {
                System.Collections.Generic.List<string> views = new System.Collections.Generic.List<string>();
                for (int i = 0; i < cloud.Views.Length; i++)
                    if (cloud.Views[i])
                        views.Add((i + 1).ToString());
                return string.Join(",", views.ToArray());
            }
            string value;
            return cloud.Metadata.TryGetValue(property.ToString(), out value) ? value : null;
        }

        private void SetStringDelegate(object instanceDataIn, object propertyDataIn, int arrayIndexIn, IECPropertyValue propValIn, string value)
        {
            PointCloudElement cloud = Cloud(instanceDataIn);
            PointCloudProperty property = (PointCloudProperty)propertyDataIn;
            if (PointCloudProperty.Name == property)
                cloud.Name = value;
            else if (PointCloudProperty.Views == property)
            {
                for (int i = 0; i < cloud.Views.Length; i++)
                    cloud.Views[i] = false;
                foreach (string view in (value ?? "").Split(','))
                {
                    int number;
                    if (int.TryParse(view.Trim(), out number) && number >= 1 && number <= cloud.Views.Length)
                        cloud.Views[number - 1] = true;
                }
            }
            else
                cloud.Metadata[property.ToString()] = value;
        }

        private DPoint3d GetDPoint3dDelegate(object instanceDataIn, object propertyDataIn, int arrayIndexIn, IECPropertyValue propValIn)
        {
            PointCloudElement cloud = Cloud(instanceDataIn);
            switch ((PointCloudProperty)propertyDataIn)
            {
                case PointCloudProperty.Origin: return cloud.Origin;
                case PointCloudProperty.ScaleFactor: return cloud.ScaleFactor;
                case PointCloudProperty.LowerExtent: return cloud.LowerExtent;
                default: return cloud.UpperExtent;
            }
        }

        private void SetDPoint3dDelegate(object instanceDataIn, object propertyDataIn, int arrayIndexIn, IECPropertyValue propValIn, DPoint3d value)
        {
            PointCloudElement cloud = Cloud(instanceDataIn);
            if (PointCloudProperty.Origin == (PointCloudProperty)propertyDataIn)
                cloud.Origin = value;
            else if (PointCloudProperty.ScaleFactor == (PointCloudProperty)propertyDataIn)
                cloud.ScaleFactor = value;
        }

        /// <summary>Length, width and height: the extent along X, Y and Z, scaled.</summary>
        private double GetDimensionDelegate(object instanceDataIn, object propertyDataIn, int arrayIndexIn, IECPropertyValue propValIn)
        {
            DPoint3d size = Size(Cloud(instanceDataIn));
            switch ((PointCloudProperty)propertyDataIn)
            {
                case PointCloudProperty.Length: return size.X;
                case PointCloudProperty.Width: return size.Y;
                default: return size.Z;
            }
        }

        /// <summary>A new length, width or height scales the attachment along that axis.</summary>
        private void SetDimensionDelegate(object instanceDataIn, object propertyDataIn, int arrayIndexIn, IECPropertyValue propValIn, double value)
        {
            PointCloudElement cloud = Cloud(instanceDataIn);
            DPoint3d size = Size(cloud), scale = cloud.ScaleFactor;
            switch ((PointCloudProperty)propertyDataIn)
            {
                case PointCloudProperty.Length: if (0 != size.X) scale.X *= value / size.X; break;
                case PointCloudProperty.Width: if (0 != size.Y) scale.Y *= value / size.Y; break;
                default: if (0 != size.Z) scale.Z *= value / size.Z; break;
            }
            cloud.ScaleFactor = scale;
        }
    }
}
