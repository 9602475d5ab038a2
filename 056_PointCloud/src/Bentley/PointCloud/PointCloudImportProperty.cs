using System.Collections;
using Bentley.ECObjects.Instance;

namespace Bentley.PointCloud
{
    /// <summary>
    /// Identifies each property of the import pane; it is the property data the pane's lightweight
    /// properties carry.
    /// </summary>
    public enum PointCloudImportProperty
    {
        NameSrc,
        DescriptionSrc,
        GeocodingSrc,
        GeometryUnit,
        RGBUnit,
        IntensityUnit,
        ImportRGB,
        ImportIntensities,
        ImportNormals,
        ImportClassification,
        NormalizeIntensities,
        GenerateNormals,
        Compression,
        SpatialFilter,
        SpatialSpacing,
        RspDataSource,
        RspIntensitySource,
        RspReflectanceScale,
        NameDst,
        DescriptionDst,
        GeocodingDst,
        Reproject,
        Attach,
        MultipleOutput,
    }

    public unsafe partial class PointCloudImportOptions
    {
        /// <summary>
        /// Attach and interactive placement come from the add-in's preferences; without them the
        /// import is attached and placed at its own coordinates, with no spatial filter.
        /// </summary>
        private void InitFromPrefs()
        {
            PointCloudApp app = PointCloudApp.AppObject;
            string attach = null != app ? app.GetPreference("ImportAttach") : null;
            string place = null != app ? app.GetPreference("ImportPlaceInteractively") : null;
            m_attach = null == attach || attach.Equals("1");
            m_placeInteractively = null != place && place.Equals("1");
            m_defaultSpatialFiltering = -1.0f;
            m_UnitNumber = 0;
        }
    }

    public partial class DensityEditor
    {
        /// <summary>The density, a percentage, is the integer the current instance holds.</summary>
        protected int GetDensity(IEnumerator enumerator)
        {
            IECPropertyValue pv = enumerator.Current as IECPropertyValue;
            return (null == pv || pv.IsNull) ? 100 : pv.IntValue;
        }

        protected void SetDensity(IEnumerator enumerator, int value)
        {
            IECPropertyValue pv = enumerator.Current as IECPropertyValue;
            if (null != pv)
                pv.IntValue = value;
        }
    }
}
