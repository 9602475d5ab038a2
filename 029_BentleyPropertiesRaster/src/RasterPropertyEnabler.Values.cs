using System;
using Bentley.Geometry;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Lightweight;
using Bentley.Internal.MicroStation.Elements;

namespace Bentley.Properties.Raster
{
    ///<summary>
    /// The value delegates of the raster properties: each reads or writes the attachment the instance is bound to,
    /// the property's selector telling which value.
    ///</summary>
    public partial class RasterPropertyEnabler
        {
        private static RasterElement Raster (object instanceData)
            {
            return instanceData as RasterElement;
            }

        private static RasterPropertySelector Selector (object propertyData)
            {
            return (RasterPropertySelector) propertyData;
            }

        private static double Length (DPoint3d v)
            {
            return Math.Sqrt (v.X * v.X + v.Y * v.Y + v.Z * v.Z);
            }

        /// <summary>Rotates v in the XY plane by the angle (radians).</summary>
        private static DPoint3d Rotate (DPoint3d v, double angle)
            {
            double c = Math.Cos (angle), s = Math.Sin (angle);
            return new DPoint3d (v.X * c - v.Y * s, v.X * s + v.Y * c, v.Z);
            }

        private static double RotationOf (RasterElement raster)
            {
            return Math.Atan2 (raster.UVector.Y, raster.UVector.X);
            }

        private static bool IsBinary (RasterElement raster)
            {
            return raster.ColorMode.StartsWith ("Monochrome", StringComparison.OrdinalIgnoreCase) || raster.ColorMode.StartsWith ("Binary", StringComparison.OrdinalIgnoreCase);
            }

        private static bool IsIndexed (RasterElement raster)
            {
            return raster.ColorMode.StartsWith ("Palette", StringComparison.OrdinalIgnoreCase) || raster.ColorMode.StartsWith ("Gray", StringComparison.OrdinalIgnoreCase);
            }

        private static string ViewsString (bool[] views)
            {
            System.Text.StringBuilder text = new System.Text.StringBuilder ();
            for (int i = 0; i < views.Length; i++)
                if (views[i])
                    text.Append (0 == text.Length ? "" : ",").Append (i + 1);
            return text.ToString ();
            }

        private string GetStringDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
            {
            RasterElement raster = Raster (instanceData);
            if (null == raster)
                return null;
            switch (Selector (propertyData))
                {
                case RasterPropertySelector.Format:         return raster.Format;
                case RasterPropertySelector.Colormode:      return raster.ColorMode;
                case RasterPropertySelector.Compression:    return raster.Compression;
                case RasterPropertySelector.SLO:            return raster.ScanlineOrientation;
                case RasterPropertySelector.Filesize:       return raster.FileSize.ToString ("N0") + " " + RasterPropertiesEnablerApp.Get ().GetLocalizedString ("Bytes");
                case RasterPropertySelector.Description:    return raster.Description;
                case RasterPropertySelector.Logicalname:    return raster.LogicalName;
                case RasterPropertySelector.Views:          return ViewsString (raster.Views);
                case RasterPropertySelector.GCSName:        return raster.GCSName;
                case RasterPropertySelector.GCSDescription: return raster.GCSDescription;
                case RasterPropertySelector.Layers:         return RemoveTilde (RasterPropertiesEnablerApp.Get ().GetLocalizedString ("Layers"));
                }
            return null;
            }

        private void SetStringDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal, string value)
            {
            RasterElement raster = Raster (instanceData);
            if (null == raster)
                return;
            switch (Selector (propertyData))
                {
                case RasterPropertySelector.Description: raster.Description = value ?? ""; break;
                case RasterPropertySelector.Logicalname: raster.LogicalName = value ?? ""; break;
                }
            }

        private bool GetBooleanDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
            {
            RasterElement raster = Raster (instanceData);
            if (null == raster)
                return false;
            switch (Selector (propertyData))
                {
                case RasterPropertySelector.Readonly:       return raster.ReadOnly;
                case RasterPropertySelector.Invert:         return raster.Invert;
                case RasterPropertySelector.Transparent:    return raster.Transparent;
                case RasterPropertySelector.Clipping:       return raster.Clip;
                case RasterPropertySelector.Print:          return raster.Print;
                case RasterPropertySelector.Invertprint:    return raster.InvertPrint;
                case RasterPropertySelector.Ignorerotation: return raster.IgnoreRotation;
                case RasterPropertySelector.Draping:        return raster.Draping;
                case RasterPropertySelector.GCSInherited:   return raster.GCSInherited;
                case RasterPropertySelector.Aspectratio:    return RasterPropertiesEnablerApp.Get ().AspectRatioLocked;
                }
            return false;
            }

        private void SetBooleanDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal, bool value)
            {
            RasterElement raster = Raster (instanceData);
            if (null == raster)
                return;
            switch (Selector (propertyData))
                {
                case RasterPropertySelector.Readonly:       raster.ReadOnly = value; break;
                case RasterPropertySelector.Invert:         raster.Invert = value; break;
                case RasterPropertySelector.Transparent:    raster.Transparent = value; break;
                case RasterPropertySelector.Clipping:       raster.Clip = value; break;
                case RasterPropertySelector.Print:          raster.Print = value; break;
                case RasterPropertySelector.Invertprint:    raster.InvertPrint = value; break;
                case RasterPropertySelector.Ignorerotation: raster.IgnoreRotation = value; break;
                case RasterPropertySelector.Draping:        raster.Draping = value; break;
                case RasterPropertySelector.GCSInherited:   raster.GCSInherited = value; break;
                case RasterPropertySelector.Aspectratio:    RasterPropertiesEnablerApp.Get ().AspectRatioLocked = value; break;
                }
            }

        private int GetIntDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
            {
            RasterElement raster = Raster (instanceData);
            if (null == raster)
                return 0;
            switch (Selector (propertyData))
                {
                case RasterPropertySelector.Brightness:      return raster.Brightness;
                case RasterPropertySelector.Contrast:        return raster.Contrast;
                case RasterPropertySelector.Backgroundindex: return raster.BackgroundIndex;
                case RasterPropertySelector.Plane:           return raster.Plane;
                case RasterPropertySelector.PixelsX:         return raster.PixelsX;
                case RasterPropertySelector.PixelsY:         return raster.PixelsY;
                case RasterPropertySelector.Geopriority:     return raster.GeoPriority;
                case RasterPropertySelector.Pagenumber:      return raster.PageNumber;
                // Dots per inch of the image at its size in meters.
                case RasterPropertySelector.DpiX:            return (int) Math.Round (raster.PixelsX * 0.0254 / Length (raster.UVector));
                case RasterPropertySelector.DpiY:            return (int) Math.Round (raster.PixelsY * 0.0254 / Length (raster.VVector));
                }
            return 0;
            }

        private void SetIntDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal, int value)
            {
            RasterElement raster = Raster (instanceData);
            if (null == raster)
                return;
            switch (Selector (propertyData))
                {
                // Brightness and contrast run from -100 to 100 (BrightnessTypeEditor).
                case RasterPropertySelector.Brightness:      raster.Brightness = Math.Max (-100, Math.Min (100, value)); break;
                case RasterPropertySelector.Contrast:        raster.Contrast = Math.Max (-100, Math.Min (100, value)); break;
                case RasterPropertySelector.Backgroundindex: raster.BackgroundIndex = value; break;
                case RasterPropertySelector.Plane:           raster.Plane = value; break;
                case RasterPropertySelector.Geopriority:     raster.GeoPriority = value; break;
                case RasterPropertySelector.Pagenumber:      raster.PageNumber = value; break;
                case RasterPropertySelector.DpiX:
                    if (value > 0)
                        SetDoubleDelegate (instanceData, RasterPropertySelector.Width, arrayIndex, propVal, raster.PixelsX * 0.0254 / value);
                    break;
                case RasterPropertySelector.DpiY:
                    if (value > 0)
                        SetDoubleDelegate (instanceData, RasterPropertySelector.Height, arrayIndex, propVal, raster.PixelsY * 0.0254 / value);
                    break;
                }
            }

        private double GetDoubleDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
            {
            RasterElement raster = Raster (instanceData);
            if (null == raster)
                return 0.0;
            double width = Length (raster.UVector), height = Length (raster.VVector);
            switch (Selector (propertyData))
                {
                case RasterPropertySelector.Displaygamma:  return raster.DisplayGamma;
                case RasterPropertySelector.Printgamma:    return raster.PrintGamma;
                case RasterPropertySelector.Width:         return width;
                case RasterPropertySelector.Height:        return height;
                case RasterPropertySelector.Rotation:      return RotationOf (raster) * 180.0 / Math.PI;
                // The angle by which V leans off the perpendicular of U.
                case RasterPropertySelector.Affinity:      return (Math.Atan2 (raster.VVector.Y, raster.VVector.X) - RotationOf (raster) - Math.PI / 2) * 180.0 / Math.PI;
                case RasterPropertySelector.PixelsizeX:
                case RasterPropertySelector.ScalefactorX:  return width / raster.PixelsX;
                case RasterPropertySelector.PixelsizeY:
                case RasterPropertySelector.ScalefactorY:  return height / raster.PixelsY;
                case RasterPropertySelector.Intensity:
                case RasterPropertySelector.Intensityforeground:
                case RasterPropertySelector.Intensitybackground:
                case RasterPropertySelector.AllColorIntensity: return raster.TransparencyPercent;
                }
            return 0.0;
            }

        private void SetDoubleDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal, double value)
            {
            RasterElement raster = Raster (instanceData);
            if (null == raster)
                return;
            bool locked = RasterPropertiesEnablerApp.Get ().AspectRatioLocked;
            double width = Length (raster.UVector), height = Length (raster.VVector);
            switch (Selector (propertyData))
                {
                case RasterPropertySelector.Displaygamma: raster.DisplayGamma = value; break;
                case RasterPropertySelector.Printgamma:   raster.PrintGamma = value; break;
                case RasterPropertySelector.Width:
                case RasterPropertySelector.PixelsizeX:
                case RasterPropertySelector.ScalefactorX:
                    {
                    double factor = (RasterPropertySelector.Width == Selector (propertyData) ? value : value * raster.PixelsX) / width;
                    raster.UVector = raster.UVector * factor;
                    // With the aspect ratio locked the height follows.
                    if (locked)
                        raster.VVector = raster.VVector * factor;
                    break;
                    }
                case RasterPropertySelector.Height:
                case RasterPropertySelector.PixelsizeY:
                case RasterPropertySelector.ScalefactorY:
                    {
                    double factor = (RasterPropertySelector.Height == Selector (propertyData) ? value : value * raster.PixelsY) / height;
                    raster.VVector = raster.VVector * factor;
                    if (locked)
                        raster.UVector = raster.UVector * factor;
                    break;
                    }
                case RasterPropertySelector.Rotation:
                    {
                    double delta = value * Math.PI / 180.0 - RotationOf (raster);
                    raster.UVector = Rotate (raster.UVector, delta);
                    raster.VVector = Rotate (raster.VVector, delta);
                    break;
                    }
                case RasterPropertySelector.Intensity:
                case RasterPropertySelector.Intensityforeground:
                case RasterPropertySelector.Intensitybackground:
                case RasterPropertySelector.AllColorIntensity:
                    raster.TransparencyPercent = Math.Max (0.0, Math.Min (100.0, value));
                    break;
                }
            }

        private DPoint3d GetDPoint3dDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
            {
            RasterElement raster = Raster (instanceData);
            if (null == raster)
                return new DPoint3d ();
            switch (Selector (propertyData))
                {
                case RasterPropertySelector.Origin:
                case RasterPropertySelector.Lowerleft:  return raster.Origin;
                case RasterPropertySelector.Lowerright: return raster.Origin + raster.UVector;
                case RasterPropertySelector.Upperleft:  return raster.Origin + raster.VVector;
                case RasterPropertySelector.Upperright: return raster.Origin + raster.UVector + raster.VVector;
                case RasterPropertySelector.UVector:    return raster.UVector;
                case RasterPropertySelector.VVector:    return raster.VVector;
                }
            return new DPoint3d ();
            }

        private void SetDPoint3dDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal, DPoint3d value)
            {
            RasterElement raster = Raster (instanceData);
            if (null == raster)
                return;
            RasterPropertySelector selector = Selector (propertyData);
            switch (selector)
                {
                case RasterPropertySelector.UVector: raster.UVector = value; return;
                case RasterPropertySelector.VVector: raster.VVector = value; return;
                }
            // The origin or a corner moves the whole image so that point lands on the value.
            DPoint3d current = GetDPoint3dDelegate (instanceData, propertyData, arrayIndex, propVal);
            raster.Origin = raster.Origin + (value - current);
            }

        private int GetColorDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
            {
            RasterElement raster = Raster (instanceData);
            if (null == raster)
                return 0;
            switch (Selector (propertyData))
                {
                case RasterPropertySelector.Tint:             return raster.Tint;
                case RasterPropertySelector.Index1:           return raster.Foreground;
                case RasterPropertySelector.Index0:           return raster.Background;
                case RasterPropertySelector.Transparentindex:
                case RasterPropertySelector.Transparentrgb:   return raster.TransparentColor;
                }
            return 0;
            }

        private void SetColorDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal, int value)
            {
            RasterElement raster = Raster (instanceData);
            if (null == raster)
                return;
            switch (Selector (propertyData))
                {
                case RasterPropertySelector.Tint:             raster.Tint = value; break;
                case RasterPropertySelector.Index1:           raster.Foreground = value; break;
                case RasterPropertySelector.Index0:           raster.Background = value; break;
                case RasterPropertySelector.Transparentindex:
                case RasterPropertySelector.Transparentrgb:   raster.TransparentColor = value; break;
                }
            }

        /// <summary>The whole attachment is read-only while its element is locked.</summary>
        private bool RasterPropertiesReadOnlyDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
            {
            RasterElement raster = Raster (instanceData);
            return null == raster || raster.IsEffectivelyLocked;
            }

        /// <summary>Description, logical name and the display settings can't change on a read-only attachment (the read-only toggle itself can).</summary>
        private bool PropertyReadOnlyDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
            {
            RasterElement raster = Raster (instanceData);
            if (null == raster)
                return true;
            return raster.ReadOnly && RasterPropertySelector.Readonly != Selector (propertyData);
            }

        /// <summary>The placement can't be edited while it comes from the file's georeference, nor on a read-only attachment.</summary>
        private bool GeoRefPropertyReadOnlyDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
            {
            RasterElement raster = Raster (instanceData);
            return null == raster || raster.ReadOnly || 0 != raster.GeoPriority;
            }

        private bool TransparencyReadOnlyDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
            {
            RasterElement raster = Raster (instanceData);
            return null == raster || !raster.Transparent;
            }

        private LWIsNullReturnValue PropertyNullDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
            {
            RasterElement raster = Raster (instanceData);
            if (null == raster)
                return LWIsNullReturnValue.Yes;
            switch (Selector (propertyData))
                {
                // A file attachment has no layers of a map service, nor one-bit inversion unless binary.
                case RasterPropertySelector.BMLayer:
                case RasterPropertySelector.Layers:      return LWIsNullReturnValue.Yes;
                case RasterPropertySelector.Invert:      return IsBinary (raster) ? LWIsNullReturnValue.No : LWIsNullReturnValue.Yes;
                case RasterPropertySelector.Geotiffunit:
                case RasterPropertySelector.Geotifffactor:
                case RasterPropertySelector.Unitdefinitiongeokey: return 1 == raster.GeoPriority ? LWIsNullReturnValue.No : LWIsNullReturnValue.Yes;
                }
            return LWIsNullReturnValue.No;
            }

        private LWIsNullReturnValue GeoRefPropertyNullDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
            {
            return null == Raster (instanceData) ? LWIsNullReturnValue.Yes : LWIsNullReturnValue.No;
            }

        /// <summary>Tint, the two index colours, the background index and inverted printing belong to binary images; brightness, contrast and gamma to the others.</summary>
        private LWIsNullReturnValue BinaryPropertyNullDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
            {
            RasterElement raster = Raster (instanceData);
            if (null == raster)
                return LWIsNullReturnValue.Yes;
            bool binaryOnly;
            switch (Selector (propertyData))
                {
                case RasterPropertySelector.Tint:
                case RasterPropertySelector.Index0:
                case RasterPropertySelector.Index1:
                case RasterPropertySelector.Backgroundindex:
                case RasterPropertySelector.Invertprint: binaryOnly = true; break;
                default:                                 binaryOnly = false; break;
                }
            return (binaryOnly == IsBinary (raster)) ? LWIsNullReturnValue.No : LWIsNullReturnValue.Yes;
            }

        /// <summary>The transparent colour is an index for palette images and a colour for the others; foreground/background intensities are binary images'.</summary>
        private LWIsNullReturnValue ColorModePropertyNullDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
            {
            RasterElement raster = Raster (instanceData);
            if (null == raster)
                return LWIsNullReturnValue.Yes;
            bool show;
            switch (Selector (propertyData))
                {
                case RasterPropertySelector.Transparentindex:    show = IsIndexed (raster); break;
                case RasterPropertySelector.Transparentrgb:      show = !IsIndexed (raster) && !IsBinary (raster); break;
                case RasterPropertySelector.Intensityforeground:
                case RasterPropertySelector.Intensitybackground: show = IsBinary (raster); break;
                default:                                         show = !IsBinary (raster); break;
                }
            return show ? LWIsNullReturnValue.No : LWIsNullReturnValue.Yes;
            }

        /// <summary>World-file unit and factor apply only when the placement comes from a world file (geo priority 2).</summary>
        private LWIsNullReturnValue WorldFilePropertyNullDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
            {
            RasterElement raster = Raster (instanceData);
            return (null != raster && 2 == raster.GeoPriority) ? LWIsNullReturnValue.No : LWIsNullReturnValue.Yes;
            }
        }
}
