using Bentley.Civil.DTM;
using Bentley.DTM.Element;
using Bentley.Geometry;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.Ustn.Element;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace TerrainElementTests
{
    /// <summary>Terrain models as 098 makes them, and the host's loading of 078 (its line in host.cfg).</summary>
    internal static class Terrain
    {
        private static bool s_loaded;

        /// <summary>The host loads the assembly as host.cfg lists it: its property enabler is created then.</summary>
        internal static void LoadAsHost ()
        {
            if (s_loaded)
                return;
            s_loaded = true;
            HostSession.LoadAddIn (typeof (DTMElement).Assembly.Location);
        }

        /// <summary>Four corners of a 10 x 20 square and a middle point, triangulated; with a breakline when asked.</summary>
        internal static Bentley.Civil.DTM.DTM Sample (bool withBreakline)
        {
            Bentley.Civil.DTM.DTM dtm = new Bentley.Civil.DTM.DTM ();
            dtm.AddPoints (new[] { new DPoint3d (0, 0, 1), new DPoint3d (10, 0, 2), new DPoint3d (10, 20, 3), new DPoint3d (0, 20, 4), new DPoint3d (5, 10, 7) });
            if (withBreakline)
                dtm.AddLinearFeature (new[] { new DPoint3d (1, 1, 1.5), new DPoint3d (9, 19, 3.5) }, DTMFeatureType.Breakline);
            dtm.Triangulate ();
            return dtm;
        }

        /// <summary>A terrain element made as 098's CreateFromDtm makes it: a new edit handle on the model, ScheduleFromDtm.</summary>
        internal static unsafe Element Create (ModelReference model, Bentley.Civil.DTM.DTM dtm)
        {
            EditElemHandle handle = new EditElemHandle { ModelRef = model.Handle };
            DTMElementManager.ScheduleFromDtm (&handle, dtm, false);
            return Element.FromElementId (handle.ElementId);
        }
    }
}
