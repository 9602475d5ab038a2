/*
 * Entry points for key-in commands. Each static method receives the key-in's unparsed text and
 * forwards to a helper. Most ignore that text, but the paper-scale and assign commands pass it on
 * together with Boolean flags that select a variant.
 */
using System;

using Bentley.ECObjects.Instance;
using Bentley.General;
using Bentley.MicroStation;
using System.Windows.Forms;

namespace Bentley.GeoCoordinates
    {
    public partial class Keyins
        {
        public static void ShowDialog (String unparsed)
            {
            Module1.JustShowDialog ();
            }

        public static void SelectFromPlacemarks (String unparsed)
            {
            Module1.placemark_GCSFromCmd ();
            }

        public static void SelectFromReference (String unparsed)
            {
            Module1.referenceGCS_GCSFromRefCmd ();
            }

        public static void ToReference(String unparsed)
            {
            Module1.referenceGCS_GCSToRefCmd ();
            }

        public static void SelectFromFile (String unparsed)
            {
            Module1.fromFile_GCSFromCmd ();
            }

        /// <summary>
        /// ShowDetails and EditActiveFileGCS call the same helper and differ only in this flag,
        /// false here and true below.
        /// </summary>
        public static void ShowDetails (String unparsed)
            {
            OpenGCSDialog (false);
            }

        public static void EditActiveFileGCS (String unparsed)
            {
            OpenGCSDialog (true);
            }

        public static void EditSettings (String unparsed)
            {
            Module1.EditSettings ();
            }

        /// <summary>
        /// The two paper-scale commands differ only in the flag, false here and true for
        /// SetPaperScaleReproject.
        /// </summary>
        public static void SetPaperScaleCorrect (String unparsed)
            {
            SetPaperScale (unparsed, false);
            }

        public static void SetPaperScaleReproject (String unparsed)
            {
            SetPaperScale (unparsed, true);
            }

        public static void Assign (String unparsed)
            {
            // Only the first of the three flags is set. AssignReproject sets only the second,
            // AssignMatchUnits sets only the third, and AssignNoQuery sets none.
            Assign (unparsed, true, false, false);
            }

        public static void AssignReproject (String unparsed)
            {
            Assign (unparsed, false, true, false);
            }

        public static void AssignMatchUnits (String unparsed)
            {
            Assign (unparsed, false, false, true);
            }
        public static void AssignNoQuery (String unparsed)
            {
            Assign (unparsed, false, false, false);
            }
        }
    }
