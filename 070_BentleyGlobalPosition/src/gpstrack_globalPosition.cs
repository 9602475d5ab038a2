using Bentley.MicroStation;
using Bentley.MicroStation.GeoCoord;

namespace Bentley.GlobalPosition
{
    ////    Class "StatusReporter" is used to forward status messages from the
    ////    currently active GPS device back to the application message center.

    class StatusReporter : IGPSStatusReporter
    {
        /// <summary>
        /// Captured at construction, so whether status is marshalled depends on the thread that
        /// builds this reporter; a null context means status is written directly on the calling
        /// thread.
        /// </summary>
        private System.Threading.SynchronizationContext m_synchronizationContext;

        public StatusReporter()
        {
            // Get the synchronization context for the UI thread.

            m_synchronizationContext = System.Threading.SynchronizationContext.Current;
        }

        /// <summary>
        /// Send blocks the worker until the UI thread has applied the message, so status updates
        /// stay in order.
        /// </summary>
        public virtual void ShowStatus(string status)
        {
            // Used to notify user of device status.
            // May be called on a GPS worker thread.

            if (null != m_synchronizationContext)
            {
                // Send the status string to the UI thread; we're being
                // called on a different thread.

                m_synchronizationContext.Send(ShowStatusMainThread, status);
            }
            else
            {
                // Sending status message from main thread.

                GPSAddIn.Instance.MessageCenter.StatusMessage = status;
            }
        }

        private void ShowStatusMainThread(object statusString)
        {
            GPSAddIn.Instance.MessageCenter.StatusMessage = (string) statusString;
        }
    }

    ////    Class "Keyins" defines MicroStation key-ins to be exposed by the
    ////    GPS Track AddIn.

    public partial class Keyins
    {
        /// <summary>
        /// Set after the first Start whether or not a device was found, so a later Start never
        /// retries device discovery.
        /// </summary>
        private static bool s_initialized = false ;

        ////    Key in is: "start tracking" with no arguments.

        public static void Start(string unparsed)
        {
            // Only need to call GPS manager start tracking once.

            if (!s_initialized)
            {
                // Load AddIn GPS devices (if any), then locate and start
                // tracking with the first available GPS.

                AddIn.LoadAssemblyListByConfigVar("MS_GPSDEVICES",
                                                  "GPSMANAGER",
                                                  typeof(InstanceOnLoadAttribute),
                                                  false,
                                                  null);

                // MicroStation message center will receive status messages
                // from the active GPS device.

                GPSManager.Instance.StatusReporter = new StatusReporter() ;

                // A null argument asks the manager for any available device; when none is found
                // tracking simply does not start.
                IGPSDevice activeGPS = GPSManager.Instance.FindGPS(null);

                if (null != activeGPS)
                {
                    // The manager is passed as the receiver of reports, so position events reach
                    // subscribers through GPSManager.Instance.
                    activeGPS.StartTracking(1000, GPSManager.Instance);
                }

                // Prevent future calls to Keyin (StartTracking).

                s_initialized = true ;
            }
        }

        ////    Key in is: trailing enable
        ////    Other modes are: done, continuous, trailing disable, or trailing distance nn

        public static void StartTrailing(string unparsed)
        {
            // The unsafe block is required by the tracking page calls; both trailing key-ins wrap
            // them the same way.
            unsafe
            {
                if (HPTrackingPage.GetInstance() == null)
                {
                    // Need to start tracking first,  will do nothing if already tracking.

                    StartTracking(null);
                    // If tracking still has no page after the attempt, trailing cannot be enabled
                    // and the key-in quietly does nothing.
                    if (HPTrackingPage.GetInstance() == null)
                    {
                        return;
                    }
                }

                // The page is fetched again rather than cached, since the first lookup may have
                // returned null before tracking started.
                HPTrackingPage.TrailingSetEnabled(HPTrackingPage.GetInstance(), true, false);

                // Force the UI to update if the global position UI is being displayed.

                GPSForm form = GPSForm.GetInstance(false);
                if (null != form)
                {
                    form.UpdateTrackingTrailingButtons();
                }
            }
        }

        public static void StopTrailing(string unparsed)
        {
            unsafe
            {
                // Stopping trailing without a tracking page is a no-op; it does not start
                // tracking.
                if (HPTrackingPage.GetInstance() != null)
                {
                    HPTrackingPage.TrailingSetEnabled(HPTrackingPage.GetInstance(), false, false);

                    // Force the UI to update if the global position UI is being displayed.

                    GPSForm form = GPSForm.GetInstance(false);
                    if (null != form)
                    {
                        form.UpdateTrackingTrailingButtons();
                    }
                }
            }
        }

        public static void Restart(string unparsed)
        {
            // Restart goes through the manager, so it acts on whichever device the manager
            // currently holds.
            GPSManager.Instance.RestartGPS();
        }
    }
}
