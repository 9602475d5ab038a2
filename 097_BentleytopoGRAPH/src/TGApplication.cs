/*
 * MicroStation add-in entry class for topoGRAPH, registered with the keyin tree in tg.commands.xml
 * and task ID TG. It holds the project control, a docking window manager, a closing flag and one
 * agenda-events object, and serves them through overrides of TGApplicationBase. Run prepares the
 * UI culture, user configuration, menu toggles and the OpenGL control before handing over to the
 * base Run.
 */
using Bentley.topoGRAPH.Core;
using SysaNix;
using CPEngineControl.OpenGL;
using CPGraphic;
using CPGraphic.Style;
using System;
using Bentley.Interop.MicroStationDGN;
using Bentley.MicroStation.InteropServices;
using Utilities = Bentley.MicroStation.InteropServices.Utilities;
using System.Collections.Generic;
using Bentley.General.Switchboard;
using System.Reflection;
using System.Globalization;
using System.Threading;
using System.IO;

namespace Bentley.topoGRAPH
{
    [Bentley.MicroStation.AddIn(KeyinTree = "tg.commands.xml", MdlTaskID = "TG")]
    public class TGApplication : TGApplicationBase
    {
        private CPProjectControl _projectControl;
        private DockingWindowManager _windowManager;
        private bool _isClosing;
        /// <summary>
        /// Created once with the application; ResetManagers does not replace it.
        /// </summary>
        private AgendaEvents _agendaEvents = new AgendaEvents();

        public TGApplication(IntPtr mdldesc)
            : base(mdldesc)
        {
        }

        public CPProjectControl ProjectControl
        {
            get { return _projectControl; }
            set
            {
                _projectControl = value;
            }
        }

        /// <summary>
        /// Returns null until ResetManagers creates the manager.
        /// </summary>
        public override IUStaWindowManager WindowManager
        {
            get
            {
                return _windowManager;
            }
        }

        public bool IsClosing
        {
            get { return _isClosing; }
            set { _isClosing = value; }
        }

        public override AgendaEventsBase AgendaEvents
        {
            get
            {
                return _agendaEvents;
            }
        }
        public override void ResetManagers()
        {
            // Base state is reset first, then work starts over with a fresh window manager and a
            // cleared closing flag.
            base.ResetManagers();

            _windowManager = new DockingWindowManager();
            _isClosing = false;
        }

        public override List<CPStyle> GetStyles(StyleType type)
        {
            // Needs ProjectControl to be set; with no current drawing it returns a new empty list
            // rather than null.
            if (_projectControl.CurrentDrawingDoc != null)
            {
                return _projectControl.CurrentDrawingDoc.Settings.DrawingSettings.StyleCollection.GetStyleCollection(type);
            }
            return new List<CPStyle>();
        }

        public override List<string> GetTextStyles()
        {
            // Names of every text style in the active design file, in the order the collection
            // enumerates them.
            TextStyles styles = Utilities.ComApp.ActiveDesignFile.TextStyles;
            List<string> textStyles = new List<string>();
            foreach (TextStyle ts in styles)
            {
                textStyles.Add(ts.Name);
            }
            return textStyles;
        }

        protected override AddInEventsBase CreateAddInEvents()
        {
            return new AddInEvents();
        }

        protected override int Run(string[] commandLine)
        {
            Application application = Utilities.ComApp;
            // Portuguese (Brazil) is the default UI culture; an "es" folder under the add-in's
            // base directory switches it to Spanish (Spain).
            var inv_culture = new CultureInfo("pt-BR");
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            if (Directory.Exists(baseDir + @"\es"))
            {
                inv_culture = new CultureInfo("es-ES");
            }
            Thread.CurrentThread.CurrentUICulture = inv_culture;

            // The next line sets the default culture for your application domain. 
            // Using the User Interface localization, rather than the Windows DateTime stype.
            CultureInfo.DefaultThreadCurrentUICulture = inv_culture;

            AppCfg.Instance.Load(StandardFileLocations.LocalUserApplicationDataPath);
            // Each toggle flips the current menu state, so it is called only when that state
            // differs from the saved configuration; an unconditional call would invert a state
            // that already matches.
            if (AppCfg.Instance.FreeCreation != MenuItemToggleManager.FreeElement)
            {
                MenuItemToggleManager.ToggleFreeElement();
            }
            if (AppCfg.Instance.JoinPoints != MenuItemToggleManager.JoinPoints)
            {
                MenuItemToggleManager.ToggleJoinPoints();
            }

            // Initialize OpenGl Control
            CPOpenGLControl.InitializeOpenGlControl();

            // Base Run comes last, after culture, configuration and OpenGL are ready.
            return base.Run(commandLine);
        }
    }
}
