using System;
using System.Runtime.InteropServices;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;
using Bentley.GeoCoordinates;
using Bentley.Internal.MicroStation.Elements;
using Bentley.Ustn.Raster;

/// <summary>
/// The raster engine's record of an attachment's coordinate system: the coordinate system and the raster it was
/// read from.
/// </summary>
[StructLayout (LayoutKind.Sequential)]
public unsafe struct RasterMstnGCS
{
    public MstnGCS*   gcs;
    public HIERaster* raster;
}

internal partial class Module1
{
    [DllImport ("ustation.dll")]
    internal static extern int mdlCapability_isEnabled (uint capability);

    [DllImport ("ustation.dll")]
    internal static extern void mdlRaster_eventGroupStart (int eventType, int option);

    [DllImport ("ustation.dll")]
    internal static extern void mdlRaster_eventGroupEnd (int eventType);

    /// <summary>The units a world file or a GeoTIFF's unit may name: the value is the unit's code.</summary>
    private static readonly string[] s_unitNames = { "Meters", "Feet", "US Survey Feet", "Inches", "Kilometers", "Miles", "Centimeters", "Millimeters", "Degrees" };

    internal static void FillUnitList (ECStandardValueMemberArray unitList)
    {
        Bentley.Properties.Raster.RasterPropertiesEnablerApp app = Bentley.Properties.Raster.RasterPropertiesEnablerApp.Get ();
        for (int i = 0; i < s_unitNames.Length; i++)
            unitList.Add (new ECStandardValueMember (app.GetLocalizedString (s_unitNames[i]), i));
    }

    /// <summary>
    /// Adds the unit each selected raster holds when the list lacks it (shown by its code), so the current value can
    /// always be displayed. geotiff: the GeoTIFF unit, else the world file's.
    /// </summary>
    internal static void AddUnitValues (ECStandardValueMemberArray unitList, ECEnumerablePropertyDescriptor propertyDescriptor, bool geotiff)
    {
        if (null == propertyDescriptor)
            return;
        foreach (IECPropertyValue value in propertyDescriptor)
        {
            if (null == value || value.IsNull)
                continue;
            int unit = Convert.ToInt32 (value.NativeValue);
            if (null == unitList.Find (m => m.Value == unit))
                unitList.Add (new ECStandardValueMember (unit.ToString (), unit));
        }
    }

    internal static unsafe MstnGCS* GetMstnGCS (RasterMstnGCS* rasterMstnGCS)
    {
        return null == rasterMstnGCS ? null : rasterMstnGCS->gcs;
    }

    /// <summary>A copy of the record's coordinate system the caller owns; null when it has none.</summary>
    internal static unsafe MstnGCS* GetMstnGCSCopy (RasterMstnGCS* rasterMstnGCS)
    {
        MstnGCS* gcs = GetMstnGCS (rasterMstnGCS);
        if (null == gcs)
            return null;
        MstnGCS* copy = (MstnGCS*) Marshal.AllocHGlobal (sizeof (MstnGCS));
        *copy = *gcs;
        return copy;
    }

    /// <summary>Gives the raster the record's coordinate system; 32768 when the raster is not an attachment.</summary>
    internal static unsafe int GetRasterMstnGCSFromHandle (RasterMstnGCS* rasterMstnGCS, HIERaster* rasterP)
    {
        RasterElement raster = RasterElement.FromRasterP (rasterP);
        if (null == raster || null == rasterMstnGCS)
            return 32768;
        raster.GCS = (IntPtr) rasterMstnGCS->gcs;
        if (null == rasterMstnGCS->gcs)
        {
            raster.GCSName = "";
            raster.GCSDescription = "";
        }
        else
        {
            RasterElement source = RasterElement.FromRasterP (rasterMstnGCS->raster);
            if (null != source)
            {
                raster.GCSName = source.GCSName;
                raster.GCSDescription = source.GCSDescription;
            }
        }
        return 0;
    }
}
