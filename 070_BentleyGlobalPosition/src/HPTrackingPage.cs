using System;
using System.Runtime.InteropServices;

using Bentley.ECObjects.Instance;
using Bentley.GeoCoordinates;
using Bentley.Geometry;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;

namespace Bentley.GlobalPosition
    {
    /// <summary>
    /// The tracking state: a native block the input queue shares while tracking is on. Each GPS position becomes a
    /// design point (through the model's coordinate system, elevation per altitudeSource); while trailing, the points
    /// make the trail, a line string in the active model, thinned by the distance, angle and area tolerances.
    /// </summary>
    [StructLayout (LayoutKind.Sequential)]
    internal unsafe struct HPTrackingPage
        {
        internal byte               trailing;
        internal byte               showReason;
        internal byte               havePosition;
        internal byte               newTrail;
        internal ElevationSource    altitudeSource;
        internal TrailPersistence   persistence;
        internal double             altitudeOffset;         // meters
        internal double             scale;                  // of the tracking cell
        internal double             distanceTolerance;      // meters
        internal double             angleTolerance;         // degrees
        internal double             areaTolerance;          // square meters
        internal DPoint3d           position;               // last design point, in units of resolution
        internal long               trailElementId;         // the trail's line string; 0 before it starts

        internal static readonly object s_lock = new object ();
        private static GeoTransformer s_transformer;
        private static readonly System.Resources.ResourceManager s_strings = new System.Resources.ResourceManager ("LocalizableStrings", typeof (HPTrackingPage).Assembly);
        private static readonly PositionReportHandler s_positionHandler = new PositionReportHandler (GotGPSPosition);

        internal static HPTrackingPage* GetInstance ()
            {
            return InputQueue.m_shared;
            }

        /// <summary>Starts tracking with the settings (null: the defaults); positions come from the GPS manager.</summary>
        internal static HPTrackingPage* Create (IECInstance settings)
            {
            HPTrackingPage* page = (HPTrackingPage*) Marshal.AllocHGlobal (sizeof (HPTrackingPage));
            *page = new HPTrackingPage ();
            page->altitudeSource = (ElevationSource) IntSetting (settings, "ElevationSource", (int) ElevationSource.AlwaysZero);
            page->altitudeOffset = DoubleSetting (settings, "Elevation", 0.0);
            page->scale = DoubleSetting (settings, "Scale", 1.0);
            page->persistence = (TrailPersistence) IntSetting (settings, "Persistence", (int) TrailPersistence.Session);
            page->distanceTolerance = DoubleSetting (settings, "DistanceTolerance", 10.0);
            page->angleTolerance = DoubleSetting (settings, "AngleTolerance", 3.0);
            page->areaTolerance = DoubleSetting (settings, "AreaTolerance", 0.05);
            page->showReason = (byte) (0 == IntSetting (settings, "ShowReason", 1) ? 0 : 1);

            lock (s_lock)
                {
                // The coordinate system is the active model's at the start of tracking.
                s_transformer = new GeoTransformer ();
                InputQueue.m_shared = page;
                }
            GPSManager.Instance.PositionReportAvailable += s_positionHandler;
            return page;
            }

        /// <summary>Ends tracking; a trail kept only while tracking is on is removed from the model.</summary>
        internal static void Destroy (HPTrackingPage* page)
            {
            GPSManager.Instance.PositionReportAvailable -= s_positionHandler;
            lock (s_lock)
                {
                if (TrailPersistence.WhileOn == page->persistence)
                    {
                    Element trail = Element.FromElementId (page->trailElementId);
                    if (null != trail)
                        trail.GetModelReference ().Elements.Remove (trail);
                    }
                if (InputQueue.m_shared == page)
                    InputQueue.m_shared = null;
                Marshal.FreeHGlobal ((IntPtr) page);
                }
            }

        /// <summary>Turns trailing on or off; with newTrail the next point starts a new line string.</summary>
        internal static void TrailingSetEnabled (HPTrackingPage* page, bool enabled, bool newTrail)
            {
            lock (s_lock)
                {
                page->trailing = (byte) (enabled ? 1 : 0);
                if (newTrail)
                    page->newTrail = 1;
                }
            }

        private static int IntSetting (IECInstance settings, string name, int defaultValue)
            {
            return (null == settings || settings[name].IsNull) ? defaultValue : settings[name].IntValue;
            }

        private static double DoubleSetting (IECInstance settings, string name, double defaultValue)
            {
            return (null == settings || settings[name].IsNull) ? defaultValue : settings[name].DoubleValue;
            }

        private static void GotGPSPosition (object sender, PositionReportEventArgs args)
            {
            IGPSPosition gpsPosition = args.Position;
            if (gpsPosition.Synthesized || !gpsPosition.ValidFix)
                return;

            lock (s_lock)
                {
                HPTrackingPage* page = InputQueue.m_shared;
                if (null == page || null == s_transformer)
                    return;

                GeoPoint latLong = new GeoPoint ();
                latLong.Init (gpsPosition.Longitude, gpsPosition.Latitude, gpsPosition.Elevation);
                DPoint3d point;
                // Without a coordinate system in the model there is no design point to track.
                if (s_transformer.CartesianFromLatLong (out point, latLong) < 0)
                    return;

                double uorsPerMeter = ModelReference.Active.UORsPerMeter;
                if (!s_transformer.Output3D () || ElevationSource.AlwaysZero == page->altitudeSource)
                    point.z = 0.0;
                else if (ElevationSource.Fixed == page->altitudeSource)
                    point.z = page->altitudeOffset * uorsPerMeter;

                page->position = point;
                page->havePosition = 1;
                if (0 != page->trailing)
                    AddToTrail (page, point, uorsPerMeter);
                }
            }

        /// <summary>
        /// A point closer than the distance tolerance to the trail's end is dropped. One that goes straight on (turning
        /// less than the angle tolerance, off the line by less than the area tolerance) moves the end; any other is a
        /// new vertex.
        /// </summary>
        private static void AddToTrail (HPTrackingPage* page, DPoint3d point, double uorsPerMeter)
            {
            Element trail = 0 != page->newTrail ? null : Element.FromElementId (page->trailElementId);
            if (null == trail)
                {
                ModelReference model = ModelReference.Active;
                trail = new Element (model, Element.ElementType.LINE_STRING);
                trail.Points.Add (point);
                page->trailElementId = trail.ElementId;
                page->newTrail = 0;
                return;
                }

            int count = trail.Points.Count;
            DPoint3d last = trail.Points[count - 1];
            double dx = point.x - last.x, dy = point.y - last.y, dz = point.z - last.z;
            double distance = Math.Sqrt (dx * dx + dy * dy + dz * dz) / uorsPerMeter;
            if (distance < page->distanceTolerance)
                return;
            if (1 == count)
                {
                trail.Points.Add (point);
                ShowReason (page, "TrailDistance", distance);
                return;
                }

            DPoint3d previous = trail.Points[count - 2];
            double ax = last.x - previous.x, ay = last.y - previous.y;
            double turn = Math.Abs (Math.Atan2 (ax * dy - ay * dx, ax * dx + ay * dy)) * 180.0 / Math.PI;
            double area = Math.Abs (ax * dy - ay * dx) / 2.0 / (uorsPerMeter * uorsPerMeter);
            if (turn < page->angleTolerance && area < page->areaTolerance)
                {
                trail.Points[count - 1] = point;
                return;
                }
            trail.Points.Add (point);
            if (turn >= page->angleTolerance)
                ShowReason (page, "TrailAngle", turn);
            else
                ShowReason (page, "TrailArea", area);
            }

        private static void ShowReason (HPTrackingPage* page, string key, double value)
            {
            if (0 == page->showReason || null == GPSAddIn.Instance)
                return;
            string format = s_strings.GetString (key);
            GPSAddIn.Instance.MessageCenter.StatusMessage = string.Format (format ?? key + " {0:f2}", value);
            }
        }

    /// <summary>
    /// The input queue's view of tracking: the tracking page it shares while tracking is on (null otherwise).
    /// </summary>
    internal static unsafe class InputQueue
        {
        internal static HPTrackingPage* m_shared;

        internal static void SetScale (HPTrackingPage* page, double scale)
            {
            lock (HPTrackingPage.s_lock)
                page->scale = scale;
            }
        }
    }
