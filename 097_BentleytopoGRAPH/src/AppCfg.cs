using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using SysaNix;
using CPGraphic;
using CPGraphic.Document;
using CPGraphic.Document.Settings;
using CPGraphic.Font;
using Janus.Windows.UI.Dock;
using Bentley.topoGRAPH.EngineViewer;
using Bentley.MicroStation.InteropServices;
using CPAppConfig;

using Bentley.topoGRAPH.Dialogs.DlgBasic;


namespace Bentley.topoGRAPH
    {
    /// <summary>
    /// Represents app configuration information
    /// </summary>
    public sealed class AppCfg : CPObject
        {
        #region Constant
        private const string configFilename = "BentleytopoGRAPH.cfg";
        private const string datumFilename = "Datum.dat";
        private const string equipmentFilename = "Equipment.dat";
        private const string camerasFilename = "Cameras.dat";
        private const string userServiceNotesFilename = "ServiceNotes.dat";
        
        private const string projectDataModelName = "___TG___";
        #endregion

        #region Static fields and properties
        public static string ProjectDataModelName
            {
            get
                {
                return projectDataModelName;
                }
            }
        

        /// <summary>
        /// Lazily created singleton. The static constructor in Nested keeps the runtime from
        /// running the initializer before Instance is first read.
        /// </summary>
        public static AppCfg Instance
            {
            get
                {
                return Nested.instance;
                }
            }

        private class Nested
            {
            // explicit static constructor to tell C# compiler
            // not to mark type as before field init
            static Nested()
                {
                }

            /// <summary>
            /// Creating the instance registers MSIdleHandler with the application object from
            /// Utilities.ComApp. That registration happens on the first access to Instance.
            /// </summary>
            internal static readonly AppCfg instance = new AppCfg();
            }

        #endregion

        #region Fields
        // program data folder
        private string programDataFolder;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets current application name
        /// </summary>
        public string AppName { get; private set; }

        /// <summary>
        /// Gets  main path for current configuration file
        /// </summary>
        public string ConfigPath { get; private set; }

        /// <summary>
        /// Gets or sets  main path for default template files
        /// </summary>
        public string AppTemplatePath { get; set; }

        /// <summary>
        /// Gets or sets  path for point clouds files
        /// </summary>
        public string PointsCloudPath { get; set; }

        /// <summary>
        /// Gets or sets path for road files
        /// </summary>
        public string RoadPath { get; set; }

        /// <summary>
        /// Gets or sets path for importing DWG drawing files
        /// </summary>
        public string DwgPath { get; set; }

        /// <summary>
        /// Gets or sets path for importing Survey files
        /// </summary>
        public string SurveyPath { get; set; }

        /// <summary>
        /// Gets or sets path for importing Photo files
        /// </summary>
        public string PhotoPath { get; set; }

        /// <summary>
        /// Gets or sets path for importing user settings/rules
        /// </summary>
        public string SettingsPath { get; set; }

        /// <summary>
        /// Gets or sets path for importing blocks for symbols
        /// </summary>
        public string BlockPath { get; set; }

        /// <summary>
        /// Gets or sets path for importing/exporting files with coordinates
        /// </summary>
        public string CoordinatesPath { get; set; }

        /// <summary>
        /// Target location for Equipment.dat, which MoveDatFiles moves here from the config folder.
        /// </summary>
        public string EquipmentFilePath
            {
            get
                {
                return programDataFolder + equipmentFilename;
                }
            }

        /// <summary>
        /// Target location for Datum.dat, which MoveDatFiles moves here from the config folder.
        /// </summary>
        public string DatumFilePath
            {
            get
                {
                return programDataFolder + datumFilename;
                }
            }

        /// <summary>
        /// Target location for Cameras.dat, which MoveDatFiles moves here from the config folder.
        /// </summary>
        public string CamerasFilePath
            {
            get
                {
                return programDataFolder + camerasFilename;
                }
            }

        /// <summary>
        /// Target location for ServiceNotes.dat, which MoveDatFiles moves here from the config
        /// folder.
        /// </summary>
        public string UserServiceNotesPath
            {
            get
                {
                return programDataFolder + userServiceNotesFilename;
                }
            }

        /// <summary>
        /// Gets or sets TG98 folder path
        /// </summary>
        public string Tg98Path { get; set; }


        /// <summary>
        /// Gets or sets move/copy parameter
        /// </summary>
        public int MoveCopyParameter { get; set; }

        /// <summary>
        /// Gets or sets flag for showing properties window
        /// </summary>
        public bool ShowPropertiesOnCreation { get; set; }

        /// <summary>
        /// Gets or sets flag for freecreating points
        /// </summary>
        public bool FreeCreation { get; set; }

        /// <summary>
        /// Gets or sets flag for joining points
        /// </summary>
        public bool JoinPoints { get; set; }

        /// <summary>
        /// Gets or sets  current document view that is at forefront
        /// </summary>
        public CPProjectDoc CurrentProjectDoc { get; set; }

        /// <summary>
        /// Gets or sets  current graphics view that is at forefront
        /// </summary>
        public CPGraphView CurrentGraphView { get; set; }

        /// <summary>
        /// Gets or sets  application settings
        /// </summary>
        public CPSettings AppSettings { get; set; }

        /// <summary>
        /// Gets  current application version
        /// </summary>
        public string ApplicationVersion
            {
            get
                {
                // Version of this add-in's own assembly, not of the host application.
                return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
                }
            }

        /// <summary>
        /// Gets current program vector fonts
        /// </summary>
        public CPFontVectorCollection VectorFonts
            {
            get
                {
                // Throws if AppSettings has been set to null.
                return AppSettings.DrawingSettings.VectorFonts;
                }
            }
        #endregion

        #region Properties of main window UI
        /// <summary>
        /// Gets or sets state if 'Properties' window is shown
        /// </summary>
        public bool PropertiesWindowVisible { get; set; }

        /// <summary>
        /// Gets or sets dock state of 'Properties' window
        /// </summary>
        public PanelDockState PropertiesWindowDockState { get; set; }

        /// <summary>
        /// Gets or sets dock style of 'Properties' window
        /// </summary>
        public PanelDockStyle PropertiesWindowDockStyle { get; set; }

        /// <summary>
        /// Gets or sets size of 'Properties' window
        /// </summary>
        public Size PropertiesWindowSize { get; set; }

        /// <summary>
        /// Gets or sets location of 'Properties' window
        /// </summary>
        public Point PropertiesWindowLocation { get; set; }
        #endregion

        #region Properties of Recent Opened Projects

        /// <summary>
        /// Gets or sets list of recently opened projects
        /// </summary>
        public List<string> RecentOpenedProjects { get; set; }
        #endregion

        #region Properties of Project Tree
        /// <summary>
        /// Gets or sets state of surveying measurements tree node
        /// </summary>
        public bool SurveyingTreeNodeExpanded { get; set; }

        /// <summary>
        /// Gets or sets state of coordinates tree node
        /// </summary>
        public bool CoordinatesTreeNodeExpanded { get; set; }

        /// <summary>
        /// Gets or sets state of topographic points tree node
        /// </summary>
        public bool TopographicTreeNodeExpanded { get; set; }

        /// <summary>
        /// Gets or sets state of geodetic points tree node
        /// </summary>
        public bool GeodeticTreeNodeExpanded { get; set; }

        /// <summary>
        /// Gets or sets state of UTM points tree node
        /// </summary>
        public bool UtmTreeNodeExpanded { get; set; }

        /// <summary>
        /// Gets or sets state of cartesian points tree node
        /// </summary>
        public bool CartesianTreeNodeExpanded { get; set; }

        /// <summary>
        /// Gets or sets state of roads tree node
        /// </summary>
        public bool RoadsTreeNodeExpanded { get; set; }

        /// <summary>
        /// Gets or sets state of eartworks tree node
        /// </summary>
        public bool EarthworkTreeNodeExpanded { get; set; }

        /// <summary>
        /// Gets or sets state of points cloud tree node
        /// </summary>
        public bool PointsCloudTreeNodeExpanded { get; set; }

        /// <summary>
        /// Gets or sets state of *.3DS tree node
        /// </summary>
        public bool ThreeDTreeNodeExpanded { get; set; }

        /// <summary>
        /// Gets or sets state of DWG/DXF tree node
        /// </summary>
        public bool DrawingsTreeNodeExpanded { get; set; }
        #endregion

        #region Dialogs configuration
        // list of dialogs for show
        private Dictionary<string, CPDialogCfg> dialogCfg = new Dictionary<string, CPDialogCfg>();
        #endregion

        #region MicroStation Idle Event Handler
        /// <summary>
        /// Only the instance created in the constructor is registered with the idle event.
        /// Assigning a new one later does not register it.
        /// </summary>
        public IdleEventHandler MSIdleHandler { get; set; }
        #endregion
        #region Constructor and destructor
        // private constructor
        private AppCfg()
            : base(ObjectType.Undefined, 1)
            {
            // app name
            AppName = "Bentley topoGRAPH";

            // The data folder ends with a separator, so the .dat path properties are plain
            // concatenations, e.g. data folder + "Equipment.dat".
            programDataFolder = Bentley.General.Switchboard.StandardFileLocations.CommonApplicationDataPath + Path.DirectorySeparatorChar;

            // move/copy parameter
            MoveCopyParameter = 1;

            // do not show properties window on object creation
            ShowPropertiesOnCreation = false;

            // create points without special elements on object creation
            FreeCreation = true;

            // join points flag on object creation
            JoinPoints = true;

            // current active document
            CurrentProjectDoc = null;

            //current active graphics view
            CurrentGraphView = null;


            // application settings
            AppSettings = new CPSettings(this, null);

            //Properties window visible
            PropertiesWindowVisible = true;

            //Properties window dock state
            PropertiesWindowDockState = PanelDockState.AutoHide;

            //Properties window dock style
            PropertiesWindowDockStyle = PanelDockStyle.Left;

            //Properties window size
            PropertiesWindowSize = new Size(238, 300);

            //Properties window location on desktop
            PropertiesWindowLocation = new Point(100, 80);

            //Recent coped projects
            RecentOpenedProjects = new List<string>();

            //Project tree nodes states
            SurveyingTreeNodeExpanded = true;
            CoordinatesTreeNodeExpanded = true;
            TopographicTreeNodeExpanded = false;
            GeodeticTreeNodeExpanded = false;
            UtmTreeNodeExpanded = false;
            CartesianTreeNodeExpanded = false;
            RoadsTreeNodeExpanded = false;
            EarthworkTreeNodeExpanded = false;
            PointsCloudTreeNodeExpanded = false;
            ThreeDTreeNodeExpanded = false;
            DrawingsTreeNodeExpanded = false;


            // Created before registration below, so the handler exists for the lifetime of the
            // singleton.
            MSIdleHandler = new IdleEventHandler();
            var msApp = Utilities.ComApp;
            
            Tg98Path = @"C:\Tg98SE";
            msApp.AddEnterIdleEventHandler(MSIdleHandler);
            }

        // destructor
        ~AppCfg()
            {
            }

        #endregion

        #region Config I/O
        #region Load Configuration File
        public void Load(string configPath)
            {
            // default directory
            if (!Directory.Exists(configPath))
                {
                // The folder is created even when no config file exists yet, so a later Save can
                // write there.
                Directory.CreateDirectory(configPath);
                }

            // Paths are built by plain concatenation, so ConfigPath must end with a backslash. A
            // path ending in '/' still gets a backslash added. Example: "C:\Cfg" becomes "C:\Cfg\"
            // and the file is "C:\Cfg\BentleytopoGRAPH.cfg".
            if (!configPath.EndsWith(@"\"))
                {
                configPath += @"\";
                }
            ConfigPath = configPath;

            // filename
            string filename = ConfigPath + configFilename;

            // read config
            if (File.Exists(filename))
                {
                StreamReader r = null;
                try
                    {
                    r = new StreamReader(filename);
                    // StreamReader only opens the file. All reads go through BinaryReader on its
                    // base stream, and closing r in finally also closes that stream.
                    BinaryReader br = new BinaryReader(r.BaseStream);

                    //check configuration version
                    Version = br.ReadByte();
                    // Version is the first byte of the file. A version 0 file stops here, so every
                    // field keeps its current value. Later fields are read only from files new
                    // enough to hold them: version 2 adds JoinPoints and version 3 adds Tg98Path.
                    // For a version 1 file, JoinPoints and Tg98Path keep their constructor values
                    // of true and C:\Tg98SE.
                    if (Version >= 1)
                        {
                        //List of dialogs
                        dialogCfg.Clear();
                        // The read order below must match Save field for field. Adding, removing
                        // or retyping a field in one and not the other shifts every later read.
                        int dialogsCount = br.ReadInt32();
                        for (int i = 0; i < dialogsCount; i++)
                            {
                            string dlgName = br.ReadString();

                            CPDialogCfg diaCfg = new CPDialogCfg();
                            diaCfg.SerializeIn(br);

                            // Dictionary.Add throws on a duplicate dialog name. The catch below
                            // then ends the load, and every later field keeps its earlier value.
                            dialogCfg.Add(dlgName, diaCfg);
                            }


                        // read default paths
                        AppTemplatePath = br.ReadString();
                        PointsCloudPath = br.ReadString();
                        RoadPath = br.ReadString();
                        DwgPath = br.ReadString();
                        SurveyPath = br.ReadString();
                        PhotoPath = br.ReadString();
                        SettingsPath = br.ReadString();
                        BlockPath = br.ReadString();
                        CoordinatesPath = br.ReadString();
                        // Files up to version 3 hold three strings here, which are skipped. The
                        // same files trigger moving the .dat files, so the move is tried on every
                        // load until Save rewrites the file as version 4.
                        if (Version <= 3)
                            {
                            br.ReadString();//not use
                            br.ReadString();//not use
                            br.ReadString();//not use
                            // ConfigPath is already set above, and MoveDatFiles needs it to find
                            // the old files.
                            MoveDatFiles();
                            }

                        // read move/copy parameter
                        MoveCopyParameter = br.ReadInt32();

                        // read point property on creation
                        ShowPropertiesOnCreation = br.ReadBoolean();
                        // read free/object creation
                        FreeCreation = br.ReadBoolean();


                        // read application settings
                        AppSettings.SerializeIn(br);

                        //ShowPropertiesWindow
                        PropertiesWindowVisible = br.ReadBoolean();

                        //properties window dock state
                        PropertiesWindowDockState = (PanelDockState)br.ReadInt32();
                        //properties window dock style
                        PropertiesWindowDockStyle = (PanelDockStyle)br.ReadInt32();
                        //properties window size
                        int width = br.ReadInt32();
                        int height = br.ReadInt32();
                        PropertiesWindowSize = new Size(width, height);
                        //properties windows location
                        int left = br.ReadInt32();
                        int top = br.ReadInt32();
                        PropertiesWindowLocation = new Point(left, top);

                        //Recent coped projects
                        RecentOpenedProjects.Clear();
                        // The dialog counter is reused as the number of recent projects. The list
                        // is cleared first, so the file replaces it rather than adding to it, and
                        // stored order is kept.
                        dialogsCount = br.ReadInt32();
                        for (int i = 0; i < dialogsCount; i++)
                            {
                            string projectFile = br.ReadString();
                            RecentOpenedProjects.Add(projectFile);
                            }

                        //Project tree nodes states
                        SurveyingTreeNodeExpanded = br.ReadBoolean();
                        CoordinatesTreeNodeExpanded = br.ReadBoolean();
                        TopographicTreeNodeExpanded = br.ReadBoolean();
                        GeodeticTreeNodeExpanded = br.ReadBoolean();
                        UtmTreeNodeExpanded = br.ReadBoolean();
                        CartesianTreeNodeExpanded = br.ReadBoolean();
                        RoadsTreeNodeExpanded = br.ReadBoolean();
                        EarthworkTreeNodeExpanded = br.ReadBoolean();
                        PointsCloudTreeNodeExpanded = br.ReadBoolean();
                        ThreeDTreeNodeExpanded = br.ReadBoolean();
                        DrawingsTreeNodeExpanded = br.ReadBoolean();

                        //TG98 Join possibility
                        if (Version >= 2)
                            {
                            JoinPoints = br.ReadBoolean();
                            }

                        if (Version >= 3)
                            {
                            Tg98Path = br.ReadString();
                            }
                        }
                    }
                catch (Exception ex)
                    {
                    // Any read error, including a truncated file, is shown to the user and not
                    // rethrown. Fields read before the error keep the file's values and the rest
                    // keep what they had.
                    CPUserMessage.Show(ex.Message, MessageType.Error);
                    }
                finally
                    {
                    if (r != null)
                        {
                        r.Close();
                        }
                    }
                }
            else
                {
                // get user document folder path
                string documentsFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                // The documents folder gets a trailing backslash, the same rule as ConfigPath, so
                // every default folder below ends with one.
                if (!documentsFolder.EndsWith(@"\"))
                    {
                    documentsFolder += @"\";
                    }


                //Setup starter default directories
                AppTemplatePath = Bentley.General.Switchboard.StandardFileLocations.CommonApplicationDataPath + @"\Tpl";
                PointsCloudPath = documentsFolder;
                RoadPath = documentsFolder;
                DwgPath = documentsFolder;
                SurveyPath = documentsFolder;
                PhotoPath = documentsFolder;
                SettingsPath = documentsFolder;
                BlockPath = documentsFolder;
                CoordinatesPath = documentsFolder;
                // Same default as the constructor; keep the two in step.
                Tg98Path = @"C:\Tg98SE";
                }

            }
        #endregion

        #region Move Equipment.dat
        //Begin to move Datum.dat, Equipment.dat and Cameras.dat files to Applocation\Data folder.
        private void MoveDatFiles()
            {
            // Each file is moved only when it exists in the config folder and not yet in the data
            // folder, so an existing target is never overwritten and a second run does nothing.
            // One try wraps all four moves, so the first failure is swallowed silently and the
            // remaining moves are skipped.
            try
                {
                //Move Equipment.dat file
                if (File.Exists(ConfigPath + equipmentFilename) && !File.Exists(EquipmentFilePath))
                    {
                    File.Move(ConfigPath + equipmentFilename, EquipmentFilePath);
                    }
                //Move Datum.dat file
                if (File.Exists(ConfigPath + datumFilename) && !File.Exists(DatumFilePath))
                    {
                    File.Move(ConfigPath + datumFilename, DatumFilePath);
                    }
                //Move Cameras.dat file
                if (File.Exists(ConfigPath + camerasFilename) && !File.Exists(CamerasFilePath))
                    {
                    File.Move(ConfigPath + camerasFilename, CamerasFilePath);
                    }
                //Move ServiceNotes.dat file
                if (File.Exists(ConfigPath + userServiceNotesFilename) && !File.Exists(UserServiceNotesPath))
                    {
                    File.Move(ConfigPath + userServiceNotesFilename, UserServiceNotesPath);
                    }
                }
            catch (Exception)
                {
                }
            }
        #endregion

        /// <summary>
        /// Write configuration settings to file
        /// </summary>
        public void Save()
            {
            // filename
            string filename = ConfigPath + configFilename;


            // write config
            try
                {
                // Save always writes the newest layout, version 4. It has no unused strings, and
                // JoinPoints and Tg98Path come last, so Load reads both back.
                Version = 4;

                // Load must run first to set ConfigPath; with it null, only the bare file name is
                // used. Opening the writer replaces the existing file, so if a write below throws
                // (for example a path property set to null), the message is shown and the file is
                // left partly written.
                StreamWriter r = new StreamWriter(filename);

                BinaryWriter br = new BinaryWriter(r.BaseStream);

                // write version
                br.Write(Version);

                //dialogs configuration
                br.Write(dialogCfg.Count);
                // Each entry is written as its name followed by the dialog's own serialized data,
                // the pair Load reads back.
                foreach (KeyValuePair<string, CPDialogCfg> pair in dialogCfg)
                    {
                    br.Write(pair.Key);
                    pair.Value.SerializeOut(br);
                    }


                // write default paths
                br.Write(AppTemplatePath);
                br.Write(PointsCloudPath);
                br.Write(RoadPath);
                br.Write(DwgPath);
                br.Write(SurveyPath);
                br.Write(PhotoPath);
                br.Write(SettingsPath);
                br.Write(BlockPath);
                br.Write(CoordinatesPath);

                // write move/copy parameter
                br.Write(MoveCopyParameter);
                // write point property on creation
                br.Write(ShowPropertiesOnCreation);

                // write free/object creation
                br.Write(FreeCreation);

                // write application settings
                AppSettings.SerializeOut(br);

                //ShowPropertiesWindow
                br.Write(PropertiesWindowVisible);

                //properties window dock state
                br.Write((int)PropertiesWindowDockState);
                //properties window dock style
                br.Write((int)PropertiesWindowDockStyle);
                //properties window size
                br.Write(PropertiesWindowSize.Width);
                br.Write(PropertiesWindowSize.Height);
                //properties windows location
                br.Write(PropertiesWindowLocation.X);
                br.Write(PropertiesWindowLocation.Y);

                //Recent Opened Projects
                br.Write(RecentOpenedProjects.Count);
                foreach (string projectFile in RecentOpenedProjects)
                    {
                    br.Write(projectFile);
                    }

                //Project tree nodes states
                br.Write(SurveyingTreeNodeExpanded);
                br.Write(CoordinatesTreeNodeExpanded);
                br.Write(TopographicTreeNodeExpanded);
                br.Write(GeodeticTreeNodeExpanded);
                br.Write(UtmTreeNodeExpanded);
                br.Write(CartesianTreeNodeExpanded);
                br.Write(RoadsTreeNodeExpanded);
                br.Write(EarthworkTreeNodeExpanded);
                br.Write(PointsCloudTreeNodeExpanded);
                br.Write(ThreeDTreeNodeExpanded);
                br.Write(DrawingsTreeNodeExpanded);

                //TG98 Join possibility
                br.Write(JoinPoints);

                //TG98 folder path
                br.Write(Tg98Path);

                r.Close();
                }
            catch (Exception ex)
                {
                CPUserMessage.Show(ex.Message, MessageType.Error);
                }
            }
        #endregion

        #region Dialogs
        /// <summary>
        /// Returns null for a name that was never written or loaded, and callers must handle that.
        /// </summary>
        public CPDialogCfg ReadDlgCfg(string dlgName)
            {
            if (dialogCfg.ContainsKey(dlgName))
                {
                return dialogCfg[dlgName];
                }

            // no such dialog - return null
            return null;
            }

        /// <summary>
        /// An existing entry is updated in place, so an object already obtained from ReadDlgCfg
        /// sees the new values. Changes stay in memory until Save.
        /// </summary>
        public void WriteDlgCfg(string dlgName, Point location, Size size, FormWindowState state)
            {
            if (dialogCfg.ContainsKey(dlgName))
                {
                // replace
                CPDialogCfg cfg = dialogCfg[dlgName];

                cfg.Location = new Point(location.X, location.Y);
                cfg.Size = new Size(size.Width, size.Height);
                cfg.State = state;
                }
            else
                {
                // create new
                CPDialogCfg cfg = new CPDialogCfg(dlgName, location, size, state);

                dialogCfg.Add(dlgName, cfg);
                }
            }
        #endregion
        }
    }
