using System.Resources;

using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.CadInputQueue;

namespace Bentley.GlobalPosition
{
    ////    Key-ins of tracking in the design, and the GPS dialog.

    public partial class Keyins
    {
        private static readonly ResourceManager s_strings = new ResourceManager ("LocalizableStrings", typeof (Keyins).Assembly);

        ////    Key in is: "gps track": the design follows the GPS position.

        public static void StartTracking (string unparsed)
        {
            unsafe
            {
                // Will do nothing if already tracking.
                if (null != HPTrackingPage.GetInstance ())
                {
                    return;
                }

                Start (null);

                // The form keeps the GPS settings tracking starts with; it is shown by the dialog key-in only.
                GPSForm form = GPSForm.GetInstance (true);
                form.CreateDialog ();
                HPTrackingPage.Create (form.HostSettings);
                form.UpdateTrackingTrailingButtons ();
                form.EnablePoints (true);
                GPSAddIn.Instance.MessageCenter.StatusMessage = s_strings.GetString ("TrackingOn");
            }
        }

        ////    Key in is: "gps stoptrack".

        public static void StopTracking (string unparsed)
        {
            unsafe
            {
                HPTrackingPage* page = HPTrackingPage.GetInstance ();
                if (null == page)
                {
                    return;
                }

                HPTrackingPage.Destroy (page);

                GPSForm form = GPSForm.GetInstance (false);
                if (null != form)
                {
                    form.UpdateTrackingTrailingButtons ();
                    form.EnablePoints (false);
                }
                GPSAddIn.Instance.MessageCenter.StatusMessage = s_strings.GetString ("TrackingOff");
            }
        }

        ////    Key in is: "gps datapoint": a data point at the GPS position.

        public static void DataPoint (string unparsed)
        {
            unsafe
            {
                lock (HPTrackingPage.s_lock)
                {
                    HPTrackingPage* page = HPTrackingPage.GetInstance ();
                    if (null == page || 0 == page->havePosition)
                    {
                        GPSAddIn.Instance.MessageCenter.ShowErrorMessage (s_strings.GetString ("NoPosition"), null, false);
                        return;
                    }
                    CadInput.SendDataPoint (page->position, 1);
                }
            }
        }

        ////    Key in is: "gps centerview": view 1 centred on the GPS position.

        public static void CenterView (string unparsed)
        {
            unsafe
            {
                lock (HPTrackingPage.s_lock)
                {
                    HPTrackingPage* page = HPTrackingPage.GetInstance ();
                    if (null == page || 0 == page->havePosition)
                    {
                        GPSAddIn.Instance.MessageCenter.ShowErrorMessage (s_strings.GetString ("NoPosition"), null, false);
                        return;
                    }
                    DesignView.Get (1).Center = page->position;
                }
            }
        }

        ////    Key in is: "gps dialog".

        public static void Dialog (string unparsed)
        {
            GPSForm form = GPSForm.GetInstance (true);
            form.CreateDialog ();
            form.SetupPlaybackButtons (GPSManager.Instance.ActiveGPS, true, false);
            form.UpdateTrackingTrailingButtons ();
            unsafe
            {
                form.EnablePoints (null != HPTrackingPage.GetInstance ());
            }
            form.AttachAsTopLevelForm (GPSAddIn.Instance, true, "GPSDialog");
            form.Show ();
        }
    }
}
