/*
 * Keeps the add-in's single instance in a static field so forms can pass it when they attach as
 * top-level windows.
 */
using System;
using Bentley.General;
using Bentley.MicroStation;
using Bentley.Internal.MicroStation.Interop;
using System.Windows.Forms;
using Bentley.MicroStation.WinForms;
using Bentley.ECObjects.Instance;
using System.Resources;

namespace Bentley.GeoCoordinates
    {
    [AddInAttribute (MdlTaskID = "GCSDIALOG", KeyinTree = "CoordinateDialog.keyins", Password = "ADDIN_PASSWORD_PLACEHOLDER")]
    public sealed partial class GCSAddIn : AddIn
        {
        private static GCSAddIn s_addIn;
        
        private GCSAddIn (System.IntPtr mdlDesc) : base(mdlDesc) 
            {
            // Instance stays null until the host constructs the add-in. A later construction would
            // replace the stored instance.
            s_addIn = this;
            }

        public static GCSAddIn Instance { get { return s_addIn; } }
        }
    }
