/*
 * Base for the topoGRAPH add-in: the constructor records the single instance and creates a native
 * dynamic-linking manager and the menu toggle manager, while Run, which the AddIn host invokes,
 * builds the four managers, hooks the host's unload and reload events, registers design-file and
 * EC events, starts MDLAccessor, registers the expression and symbol providers and the transaction
 * monitor, then writes the legal text to the status bar. The unloaded handler undoes these
 * registrations. The manager properties return null until Run has called ResetManagers. Other code
 * reaches the add-in through the static Instance.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

using Bentley.Interop.MicroStationDGN;
using Bentley.MicroStation;


namespace Bentley.topoGRAPH.Core
{
    public abstract partial class TGApplicationBase : AddIn, IUStaApplicationManager, IDisposable
    {
        /// <summary>
        /// Shared singleton; each construction overwrites it, so the most recently constructed
        /// add-in wins, and the public setter can replace it.
        /// </summary>
        private static TGApplicationBase s_app;

        #region Members

        private TGModelManager _modelManager;
        private TGViewManager _viewManager;
        private TGElementFactory _elementFactory;
        private TGObjectConverter _objectConverter;
        private AddInEventsBase _addInEvents;

        /// <summary>
        /// Native pointer created once in the constructor and handed to native calls such as
        /// SetStatusBarText through RuntimeDynamicLinkingManager.
        /// </summary>
        unsafe private RunTimeDynamicLinkingManager* _runTimeDynamicLinkingManager;

        private TGMenuItemToggleManager _menuItemToggleManager;
        #endregion

        public abstract IUStaWindowManager WindowManager
        {
            get;
        }

        public abstract AgendaEventsBase AgendaEvents
        {
            get;
        }


        protected abstract AddInEventsBase CreateAddInEvents();

        protected unsafe TGApplicationBase(IntPtr mdldesc)
            : base(mdldesc)
        {
            s_app = this;

            _runTimeDynamicLinkingManager = (RunTimeDynamicLinkingManager*)Native.CreateRunTimeDynamicLinkingManager(100);

            _menuItemToggleManager = new TGMenuItemToggleManager();
        }

        public static TGApplicationBase Instance 
        {
          get { return s_app;  } 
          set { s_app = value; } 
        }

        /// <summary>
        /// A null Instance yields null; an Instance that is not a T throws InvalidCastException.
        /// </summary>
        public static T GetInstanceAs<T>() where T : TGApplicationBase
        {
            return (T)Instance;
        }

        #region Managers
        /// <summary>
        /// Holds null until ResetManagers runs, which Run does first.
        /// </summary>
        public virtual ITGModelManager ModelManager
        {
            get
            {
                return _modelManager;
            }
        }

        public virtual ITGViewManager ViewManager
        {
            get
            {
                return _viewManager;
            }
        }

        public virtual ITGElementFactory ElementFactory
        {
            get
            {
                return _elementFactory;
            }
        }

        public virtual ITGObjectConverter ObjectConverter
        {
            get
            {
                return _objectConverter;
            }
        }

        /// <summary>
        /// Access to design file and EC events.
        /// </summary>
        public AddInEventsBase AddInEvents
        {
          get 
          {
            // Created on first use through the derived class's factory, so registration in Run and
            // unregistration at unload act on the same object.
            if (_addInEvents == null) 
              _addInEvents = CreateAddInEvents();

            return _addInEvents;
          }
        }

        /// <summary>
        /// This manager is used by classes to register for information about
        /// menu item toggle events.
        /// </summary>
        public TGMenuItemToggleManager MenuItemToggleManager
        {
            get
            {
                return _menuItemToggleManager;
            }
        }
        #endregion

        #region MicroStation event handling
        /// <summary>
        /// Not pretty, but this is the only way I could figure out that a non-topoGRAPH
        /// transaction is in progress...
        /// </summary>
        private bool _committingEcChanges;
        /// <summary>
        /// Plain storage; nothing in this class reads or sets it, so its meaning depends on
        /// callers.
        /// </summary>
        public bool CommittingECChanges
        {
            get { return _committingEcChanges; }
            set { _committingEcChanges = value; }
        }
        #endregion

        /// <summary>
        /// Replaces all four managers with fresh instances, dropping any state the old ones held;
        /// calling it again discards that state too.
        /// </summary>
        public virtual void ResetManagers()
        {
            _modelManager = new TGModelManager();
            _viewManager = new TGViewManager();
            _elementFactory = new TGElementFactory();
            _objectConverter = new TGObjectConverter();
        }

        #region ChainStyle/TextStyle

        /// <summary>
        /// The default returns null, not an empty list, so callers must handle null unless a
        /// derived class overrides it.
        /// </summary>
        public virtual List<CPGraphic.Style.CPStyle> GetStyles(CPGraphic.Style.StyleType type)
        {
            return null;
        }

        public virtual List<string> GetTextStyles()
        {
            return null;
        }
        #endregion

        #region Agenda events

        
        internal unsafe RunTimeDynamicLinkingManager* RuntimeDynamicLinkingManager
        {
            get { return _runTimeDynamicLinkingManager; }
        }

        #endregion


        protected override unsafe Int32 Run(String[] commandLine)
        {
            // Managers must exist before the event registrations below, because events may arrive
            // as soon as they are registered.
            ResetManagers();

            //register as a host to handle events
            StartMicroStationEventChannel();
            AddInEvents.RegisterDesignFileEvents();
            AddInEvents.RegisterECEvents();

            //start MDLAccessor services
            MDLAccessor.Startup();

            // start the Expression Provider.
            Native.RegisterERTExpressionProvider();
            TGExpressionProvider.Register();
            TGSymbolProvider.Register();
            Native.RegisterTxnMonitor();

            StringBuilder sb = new StringBuilder();

            sb.Append(Environment.NewLine);
            sb.Append(Environment.NewLine);

            string legalText = TGResourceManager.Instance.GetString("additionalLegalText");
            // Splits on the two-character text backslash-n rather than a real newline, so a
            // resource of "A\nB" gives "A" and "B"; empty pieces are dropped.
            string[] lines = legalText.Split(new string[] { "\\n" }, StringSplitOptions.RemoveEmptyEntries);

            if (lines != null)
            {
                for (int i = 0; i < lines.Length; i++)
                {
                    sb.Append(lines[i]);
                    sb.Append(Environment.NewLine);
                }
            }

            // Copies the text to unmanaged memory so the native call gets a fixed UTF-16 pointer;
            // the finally frees it even if the call throws.
            IntPtr pointer = System.Runtime.InteropServices.Marshal.StringToHGlobalUni(sb.ToString());
            try
            {
                Native.SetStatusBarText(RuntimeDynamicLinkingManager, (char*)pointer.ToPointer(), 0);
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(pointer);
            }

            

            return 0;
        }

        private void StartMicroStationEventChannel()
        {
            UnloadingEvent += new UnloadingEventHandler(HandleUnloadingEvent);
            UnloadedEvent += new UnloadedEventHandler(HandleUnloadedEvent);
            ReloadEvent += new ReloadEventHandler(HandleReloadEvent);
        }

        private void StopMicroStationEventChannel()
        {
            // Removing a fresh delegate works because delegate removal matches on target and
            // method, not on the instance.
            UnloadingEvent -= new UnloadingEventHandler(HandleUnloadingEvent);
            UnloadedEvent -= new UnloadedEventHandler(HandleUnloadedEvent);
            ReloadEvent -= new ReloadEventHandler(HandleReloadEvent);
        }

        private void HandleReloadEvent(AddIn sender, ReloadEventArgs eventArgs)
        {
            
        }

        private void HandleUnloadingEvent(AddIn sender, UnloadingEventArgs eventArgs)
        {
            // Unloading is never vetoed.
            eventArgs.ResponseCode = UnloadingEventArgs.Response.Allow;
        }

        /// <summary>
        /// Teardown mirrors Run: MDLAccessor stops, the event registrations and host handlers are
        /// removed, then the transaction monitor and the providers are unregistered.
        /// </summary>
        private void HandleUnloadedEvent(AddIn sender, UnloadedEventArgs eventArgs)
        {
            MDLAccessor.Terminate();

            AddInEvents.UnregisterDesignFileEvents();
            AddInEvents.UnregisterECEvents();
            StopMicroStationEventChannel();

            //turn off Event Transaction Monitor
            Native.UnRegisterTxnMonitor();

            TGSymbolProvider.UnRegister();
            TGExpressionProvider.UnRegister();
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
        {
          if (disposing)
          {
            // Native resources are released only on explicit disposal, not on the false path.
            ReleaseNativeResources();
          }
        }
        /// <summary>
        /// Sealed so derived classes change cleanup through Dispose(bool); suppressing finalization
        /// avoids a second cleanup pass.
        /// </summary>
        public sealed override void Dispose()
        {
          Dispose( true );
          GC.SuppressFinalize( this );
        }
    }
}
