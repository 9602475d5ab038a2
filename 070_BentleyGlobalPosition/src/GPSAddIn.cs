/*
 * A MicroStation add-in subscribes to host events so that GPS tracking stops through
 * Keyins.StopTracking whenever the model is cleared or a new design file has opened, and it keeps
 * its instance in a static field read through Instance. GeoTransformer takes the geo coordinate
 * system of the model that is active when it is constructed and uses it to turn latitude/longitude
 * points into design coordinates.
 */
using System;
using System.Runtime.InteropServices;

using System.Windows.Forms;

using Bentley.MicroStation;
using Bentley.GeoCoordinates;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.Internal.MicroStation.Interop;
using Bentley.Interop.MicroStationDGN;
using ModelReference = Bentley.Internal.MicroStation.ModelReference;
using Bentley.Internal.MicroStation.ECObjects;
using Bentley.Internal.MicroStation.CadInputQueue;
using Bentley.Geometry;


namespace Bentley.GlobalPosition
    {
    [AddInAttribute(MdlTaskID = "GPSTRACK", KeyinTree = "GPSTrack.keyins", Password = "YOUR_ADDIN_PASSWORD")]
    public sealed class GPSAddIn : AddIn
        {
        /// <summary>
        /// Assigned by the private constructor, so Instance returns null until the host has created
        /// the add-in.
        /// </summary>
        static private GPSAddIn s_addIn;

        private GPSAddIn(IntPtr mdlDesc)
            : base(mdlDesc)
            {
            s_addIn = this;
            }

        private static void ModelChangedHandler(AddIn sender, AddIn.ModelChangedEventArgs args)
            {
            // Only the Clear change stops tracking; any other model change leaves it running.
            if (AddIn.ModelChangedEventArgs.ChangeType.Clear == args.Change)
                Keyins.StopTracking(null);
            }

        private static void NewFileHandler(AddIn sender, AddIn.NewDesignFileEventArgs args)
            {
            // Acts only once the new file has finished opening, not at earlier stages of the
            // switch.
            if (AddIn.NewDesignFileEventArgs.When.AfterDesignFileOpen == args.WhenCode)
                Keyins.StopTracking(null);
            }

        protected override int Run (string[] commandLine)
            {
            // Tracking follows the design: it stops when the model is cleared or another file opens.
            ModelChangedEvent += new ModelChangedEventHandler (ModelChangedHandler);
            NewDesignFileEvent += new NewDesignFileEventHandler (NewFileHandler);
            return 0;
            }

        internal static GPSAddIn Instance
            {
            get
                {                   
                return s_addIn;
                }
            }
        }

    // The GeoCoordinate system needed for long/lat/height to cartesian coordinates
    public class GeoTransformer
        {
        /// <summary>
        /// Stays null when no model was active at construction, and it is never refreshed
        /// afterwards.
        /// </summary>
        MstnGeoCoordinateSystem m_gcs;
        public
        GeoTransformer()
            {
            ModelReference activeModel = ModelReference.Active;
            if (null != activeModel)
                m_gcs = MstnGeoCoordinateSystem.FromModel(activeModel, true);
            }
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual
            bool Output3D()
            {
            // Reads the model that is active at call time, which may not be the one m_gcs came
            // from.
            return ModelReference.Active.Is3D;
            }
        public virtual int
            CartesianFromLatLong(out DPoint3d cartesian, GeoPoint latLong)
            {
            // An out parameter must be set on every path, so callers get (0,0,0) alongside the -1
            // failure code.
            cartesian.x = 0.0;
            cartesian.y = 0.0;
            cartesian.z = 0.0;

            if (null == m_gcs)
                return -1;

            // Any status code from the conversion is passed straight back to the caller.
            return m_gcs.UorsFromLatLong(ref cartesian, ref latLong);
            }

        public MstnGeoCoordinateSystem GCS { get { return m_gcs; } }
        }
    }//Namespace
