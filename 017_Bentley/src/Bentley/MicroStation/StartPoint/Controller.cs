using System;
using System.Data.OleDb;
using Bentley.Windowing;
using Bentley.MicroStation;
using Bentley.MicroStation.WinForms;
using System.Windows.Forms;

namespace Bentley.MicroStation.StartPoint
{
    [AddInAttribute(MdlTaskID = "StartPoint",
     KeyinTree = "StartPoint.xml.Deflate", Password = "YOUR_ADDIN_PASSWORD")]

    public sealed partial class Controller : AddIn
    {
        #region INITIALIZATION:

        /// <summary>
        /// Private constructor - default c'tor is enough, just get rid of the default
        /// so's we don't create instance of the task.
        /// </summary>

        private Controller(System.IntPtr mdlDescIn)
            : base(mdlDescIn)
        {
            //Initialize data members
            m_InputFileOpenDialogPreprocessDelegate = null;
            // These fields are static, so creating a Controller resets the hook and delegate state
            // shared by all callers.
            m_InputFileEditDialogPreprocessDelegate = null;
            m_InputCommandFilterDelegate = null;
            m_SystemFileSaveDelegate = null;
            m_SystemFileSaveAsDelegate = null;
            m_SystemFileOutDatedCheckDelegate = null;
            m_SystemReferenceAttachDelegate = null;
            m_SystemReferenceAttachedDelegate = null;
            m_SystemReferenceNestingDelegate = null;
            m_SystemReferenceModifiedDelegate = null;
            m_SystemReferenceDetachedDelegate = null;
            m_SystemBatchProcessStateDelegate = null;
            m_SystemBatchConvertStateDelegate = null;
            m_PlotUpdateDelegate = null;
            m_RasterEventAppDelegate = null;
            m_RasterEventDelegate = null;
            // These assignments go through the property setters, which clear the static hook
            // fields.
            cPWSPUstationHooks = null;
            cRaster = null;
        }// PrivateController


        #region PUBLIC:
        #region Static:
        /// <summary>
        ///Controller instance (since we don't define it)
        /// </summary>
        public static Controller Instance;

        /// <summary>
        /// This exposes the static hook object; the getter returns null until something assigns it.
        /// </summary>
        static public StartPointUstationHooks cPWSPUstationHooks
        {
            set
            {
                startPointUstationHooks = value;
            }
            get
            {
                return startPointUstationHooks;
            }
        }
        static public RasterHooks cRaster
        {
            set
            {
                raster = value;
            }
            get
            {
                return raster;
            }
        }
        #endregion  //  static

        #region PUBLIC
        /// <summary>
        ///Unloading handler
        /// </summary>
        public void UnloadedHandler(AddIn sender, AddIn.UnloadedEventArgs eventArgs)
        {
            // The hooks' own unload handling runs before host and raster events are unregistered,
            // while the registrations are still in place.
            StartPointUstationHooks.UnloadedHandler(sender, eventArgs);
            UnRegisterForMicroStationEvents();
            UnRegisterForRasterEvents();
        }//Unloaded 
        #endregion
        #endregion
        #endregion

        #region DATA:

        /// <summary>
        /// Keeping the delegate in a static field holds a reference to it for as long as native
        /// code may call it. A delegate the garbage collector frees can no longer be called from
        /// native code.
        /// </summary>
        static Bentley.Internal.MicroStation.FileSaveAsDelegateUnsafe m_SystemFileSaveAsDelegate;
        /// <summary>
        /// The raster event handles start at zero before any registration.
        /// </summary>
        static int m_rasterEventAppFunctionHandle = 0;
        static int m_rasterEventFunctionHandle = 0;

        //Hooks
        static StartPointUstationHooks startPointUstationHooks;
        static RasterHooks raster;
        #endregion  //      
    }//class
}//namespace MicroStation.StartPoint
