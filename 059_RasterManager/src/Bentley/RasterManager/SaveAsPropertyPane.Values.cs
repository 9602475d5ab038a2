using System;
using System.Collections.Generic;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Lightweight;
using Bentley.Properties;

namespace Bentley.RasterManager
{
    /// <summary>
    /// The value delegates of the save-as pane: each reads or writes the settings record the instance was created
    /// for (its instance data), the property's SelectorSaveAsProperty telling which value.
    /// </summary>
    public partial class SaveAsPropertyPane
    {
        /// <summary>The coordinate-system names given through the pane, per settings record (the record's name can only be written).</summary>
        private readonly Dictionary<MRasterSaveAsSettings, string> m_gcsNames = new Dictionary<MRasterSaveAsSettings, string> ();

        /// <summary>allowFileTypeChange: whether the file type may be changed.</summary>
        public SaveAsPropertyPane (bool allowFileTypeChange)
        {
            m_AllowFileTypeChange       = allowFileTypeChange;
            m_propertyReadOnlyDelegate  = new ReadOnlyDelegate (PropertyReadOnlyDelegate);
            m_propertyNullDelegate      = new IsNullDelegate (PropertyNullDelegate);

            m_intType       = new LightweightInt32Type (GetIntDelegate, SetIntDelegate);
            m_stringType    = new LightweightStringType (GetStringDelegate, SetStringDelegate);
            m_colorType     = new LightweightElementColorType (GetIntDelegate, SetIntDelegate);
            m_boolType      = new LightweightBooleanType (GetBoolDelegate, SetBoolDelegate);
            m_intType.IsReadOnlyDelegate    = m_propertyReadOnlyDelegate;
            m_boolType.IsReadOnlyDelegate   = m_propertyReadOnlyDelegate;
            m_intType.IsNullDelegate        = m_propertyNullDelegate;
            m_stringType.IsNullDelegate     = m_propertyNullDelegate;
        }

        /// <summary>Resampling, reprojection and the coordinate-system source can be changed only where the record enables them.</summary>
        private bool PropertyReadOnlyDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
        {
            MRasterSaveAsSettings settings = (MRasterSaveAsSettings) instanceData;
            switch ((SelectorSaveAsProperty) propertyData)
            {
                case SelectorSaveAsProperty.Resampled:      return !settings.ResampledEnableState;
                case SelectorSaveAsProperty.Reprojected:    return !settings.ReprojectedEnableState;
                case SelectorSaveAsProperty.TakeGCSFrom:    return !settings.TakeGCSFromEnableState;
            }
            return false;
        }

        /// <summary>The number of colours applies to the 256-colour mode only; the name and its description to a named coordinate system only.</summary>
        private LWIsNullReturnValue PropertyNullDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
        {
            MRasterSaveAsSettings settings = (MRasterSaveAsSettings) instanceData;
            switch ((SelectorSaveAsProperty) propertyData)
            {
                case SelectorSaveAsProperty.NumberOfColors:
                    return 2 == settings.ColorMode ? LWIsNullReturnValue.NotNull : LWIsNullReturnValue.Yes;
                case SelectorSaveAsProperty.GCSName:
                case SelectorSaveAsProperty.GCSDescription:
                    return RasterGCSInputSource.NameSpecified == settings.TakeGCSFrom ? LWIsNullReturnValue.NotNull : LWIsNullReturnValue.Yes;
            }
            return LWIsNullReturnValue.NotNull;
        }

        private int GetIntDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
        {
            MRasterSaveAsSettings settings = (MRasterSaveAsSettings) instanceData;
            switch ((SelectorSaveAsProperty) propertyData)
            {
                case SelectorSaveAsProperty.FileType:           return (int) settings.FileType;
                case SelectorSaveAsProperty.ColorMode:          return (int) settings.ColorMode;
                case SelectorSaveAsProperty.Compression:        return (int) settings.Compression;
                case SelectorSaveAsProperty.BackgroundColor:    return (int) settings.BackFillColor;
                case SelectorSaveAsProperty.NumberOfColors:     return (int) settings.MaxColor;
                case SelectorSaveAsProperty.SisterFile:         return (int) settings.SisterFileType;
                case SelectorSaveAsProperty.TakeGCSFrom:        return (int) settings.TakeGCSFrom;
            }
            throw new ArgumentException ("not an int save-as property: " + propertyData);
        }

        private void SetIntDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal, int value)
        {
            MRasterSaveAsSettings settings = (MRasterSaveAsSettings) instanceData;
            switch ((SelectorSaveAsProperty) propertyData)
            {
                case SelectorSaveAsProperty.FileType:           settings.FileType = (uint) value; break;
                case SelectorSaveAsProperty.ColorMode:          settings.ColorMode = (uint) value; break;
                case SelectorSaveAsProperty.Compression:        settings.Compression = (uint) value; break;
                case SelectorSaveAsProperty.BackgroundColor:    settings.BackFillColor = (uint) value; break;
                case SelectorSaveAsProperty.NumberOfColors:     settings.MaxColor = (uint) value; break;
                case SelectorSaveAsProperty.SisterFile:         settings.SisterFileType = (uint) value; break;
                case SelectorSaveAsProperty.TakeGCSFrom:        settings.TakeGCSFrom = (RasterGCSInputSource) value; break;
                default: throw new ArgumentException ("not an int save-as property: " + propertyData);
            }
        }

        private string GetStringDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
        {
            string name;
            if (!m_gcsNames.TryGetValue ((MRasterSaveAsSettings) instanceData, out name))
                name = "";
            switch ((SelectorSaveAsProperty) propertyData)
            {
                case SelectorSaveAsProperty.GCSName:
                    return name;
                case SelectorSaveAsProperty.GCSDescription:
                    if (0 == name.Length)
                        return "";
                    try
                    {
                        return new Bentley.GeoCoordinates.BaseGeoCoordinateSystem (name).Description;
                    }
                    catch (Exception)
                    {
                        return "";
                    }
            }
            throw new ArgumentException ("not a string save-as property: " + propertyData);
        }

        private void SetStringDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal, string value)
        {
            if (SelectorSaveAsProperty.GCSName != (SelectorSaveAsProperty) propertyData)
                throw new ArgumentException ("not a settable string save-as property: " + propertyData);
            MRasterSaveAsSettings settings = (MRasterSaveAsSettings) instanceData;
            settings.RasterFileGCSName = value;
            m_gcsNames[settings] = value ?? "";
        }

        private bool GetBoolDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
        {
            MRasterSaveAsSettings settings = (MRasterSaveAsSettings) instanceData;
            switch ((SelectorSaveAsProperty) propertyData)
            {
                case SelectorSaveAsProperty.Tiled:          return settings.Tiled;
                case SelectorSaveAsProperty.Resampled:      return settings.Resampled;
                case SelectorSaveAsProperty.Reprojected:    return settings.Reprojected;
            }
            throw new ArgumentException ("not a boolean save-as property: " + propertyData);
        }

        private void SetBoolDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal, bool value)
        {
            MRasterSaveAsSettings settings = (MRasterSaveAsSettings) instanceData;
            switch ((SelectorSaveAsProperty) propertyData)
            {
                case SelectorSaveAsProperty.Tiled:          settings.Tiled = value; break;
                case SelectorSaveAsProperty.Resampled:      settings.Resampled = value; break;
                case SelectorSaveAsProperty.Reprojected:    settings.Reprojected = value; break;
                default: throw new ArgumentException ("not a boolean save-as property: " + propertyData);
            }
        }
    }
}
