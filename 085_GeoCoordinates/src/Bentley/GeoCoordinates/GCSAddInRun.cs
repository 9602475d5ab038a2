using System;
using System.Runtime.InteropServices;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo ("085_GeoCoordinates.Tests")]

namespace Bentley.GeoCoordinates
    {
    public sealed partial class GCSAddIn
        {
        /// <summary>
        /// Sets up the add-in's native side: the coordinate system element handler, the reprojection settings
        /// manager the host's reference code asks for settings, and the settings schema's locater.
        /// </summary>
        unsafe protected override int Run (string[] commandLine)
            {
            Module1.s_type66Handler = Module1.GeoCoordType66Handler_Construct ((GeoCoordType66Handler*) Marshal.AllocHGlobal (sizeof (GeoCoordType66Handler)));
            ReprojectionSettingsManager* manager = (ReprojectionSettingsManager*) Marshal.AllocHGlobal (sizeof (ReprojectionSettingsManager));
            *manager = new ReprojectionSettingsManager ();
            Module1.s_reprojectionSettingsManager = manager;
            Module1.RegisterSchemaLocater (manager);
            return 0;
            }
        }
    }
