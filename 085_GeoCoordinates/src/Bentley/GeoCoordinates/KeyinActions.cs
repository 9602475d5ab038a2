using System;
using System.Globalization;
using Bentley.Internal.MicroStation;
using Bentley.Ustn;

namespace Bentley.GeoCoordinates
    {
    public partial class Keyins
        {
        /// <summary>Shows the properties of the active model's coordinate system; with edit, OK stores the edited system.</summary>
        unsafe private static void OpenGCSDialog (bool edit)
            {
            MstnGCS* gcs = Module1.MstnGCS_FromModel (Module1.ActiveModelRef, true);
            if (null == gcs)
                {
                Module1.Error ("NoActiveGCS");
                return;
                }
            if (Module1.ShowGCSPropertiesDialog (gcs, edit, edit) && edit)
                {
                Module1.MstnGCS_Store (gcs, Module1.ActiveModelRef, true, true, false);
                Module1.Info ("GCSStored", ModelReference.Active.Name);
                }
            MstnGCS.Free (gcs);
            }

        /// <summary>Sets the paper scale of the active model's coordinate system from the keyin's number (e.g. "1:500" or "500").</summary>
        unsafe private static void SetPaperScale (String unparsed, bool reproject)
            {
            string text = (unparsed ?? "").Trim ();
            int colon = text.IndexOf (':');
            double numerator = 1.0, scale;
            if (colon >= 0 && !double.TryParse (text.Substring (0, colon), NumberStyles.Float, CultureInfo.InvariantCulture, out numerator))
                numerator = 0.0;
            if (!double.TryParse (colon >= 0 ? text.Substring (colon + 1) : text, NumberStyles.Float, CultureInfo.InvariantCulture, out scale) || scale <= 0.0 || numerator <= 0.0)
                {
                Module1.Error ("BadPaperScale", text);
                return;
                }
            MstnGCS* gcs = Module1.MstnGCS_FromModel (Module1.ActiveModelRef, true);
            if (null == gcs)
                {
                Module1.Error ("NoActiveGCS");
                return;
                }
            gcs->m_paperScale = scale / numerator;
            Module1.MstnGCS_Store (gcs, Module1.ActiveModelRef, true, true, reproject);
            Module1.Info ("PaperScaleSet", gcs->m_paperScale, ModelReference.Active.Name);
            MstnGCS.Free (gcs);
            }

        /// <summary>
        /// Assigns the named coordinate system (key or EPSG:n) to the active model. query asks first whether the model's
        /// data are to be reprojected; matchUnits makes the system's unit the model's (metres).
        /// </summary>
        unsafe private static void Assign (String unparsed, bool query, bool reproject, bool matchUnits)
            {
            string name = (unparsed ?? "").Trim ().Trim ('"');
            if (0 == name.Length)
                {
                Module1.Error ("NoGCSName");
                return;
                }
            BaseGeoCoordinateSystem gcs;
            try
                {
                gcs = new BaseGeoCoordinateSystem (name);
                }
            catch (ArgumentException)
                {
                Module1.Error ("UnknownGCS", name);
                return;
                }
            using (gcs)
                {
                if (matchUnits && 4 != gcs.UnitCode)
                    {
                    gcs.CanEdit = true;
                    gcs.UnitCode = 1;
                    gcs.CanEdit = false;
                    }
                if (query)
                    reproject = System.Windows.Forms.DialogResult.Yes == System.Windows.Forms.MessageBox.Show (
                                    GeoCoordinateLocalization.GetLocalizedString ("ReprojectQuery"), GeoCoordinateLocalization.GetLocalizedString ("SelectGCS"), System.Windows.Forms.MessageBoxButtons.YesNo);
                Module1.StoreGCS (gcs, Module1.ActiveModelRef, reproject);
                Module1.Info ("GCSAssigned", gcs.Name, ModelReference.Active.Name);
                }
            }
        }
    }
