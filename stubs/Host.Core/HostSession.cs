// Stand-in for the host program's core: it loads the add-ins its config file lists, creates each AddIn subclass,
// runs it, reads its keyin table and dispatches typed keyins to the handlers the tables name.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using Bentley.MicroStation;
using Bentley.Properties;
using Bentley.MicroStation.XmlObjectModels.CommandTables;

namespace Bentley.Internal.MicroStation
{
    public static class HostSession
    {
        public const string ConfigFileName = "host.cfg";

        private class LoadedAddIn
        {
            public AddIn Instance;
            public AddInAttribute Attribute;
            public KeyinTree KeyinTree;
        }

        private static readonly List<LoadedAddIn> s_addIns = new List<LoadedAddIn> ();
        private static readonly List<LoadedAddIn> s_unloadedAddIns = new List<LoadedAddIn> ();
        private static readonly Dictionary<string, string> s_configVariables = new Dictionary<string, string> (StringComparer.OrdinalIgnoreCase);
        private static bool s_started;

        /// <summary>The host's licensing client publishes the licence state as the host starts.</summary>
        static HostSession ()
        {
            LicensingClient.Publish ();
        }

        public static bool IsStarted
        {
            get { return s_started; }
        }

        /// <summary>Starts the core from the config file in the host's folder; false when there is none.</summary>
        public static bool Start ()
        {
            return Start (Path.Combine (Path.GetDirectoryName (typeof (HostSession).Assembly.Location), ConfigFileName));
        }

        /// <summary>
        /// Reads the config file: a line NAME = value defines a configuration variable, any other line names an
        /// add-in assembly to load. An add-in that fails to load is reported and skipped.
        /// </summary>
        public static bool Start (string configFile)
        {
            if (!File.Exists (configFile))
                return false;
            s_started = true;
            LicensingClient.Publish ();
            string baseDir = Path.GetDirectoryName (Path.GetFullPath (configFile));
            foreach (string rawLine in File.ReadAllLines (configFile))
            {
                string line = rawLine.Trim ();
                if (line.Length == 0 || line.StartsWith ("#"))
                    continue;
                int equals = line.IndexOf ('=');
                if (equals > 0)
                {
                    // A relative path (each of a ';' list) is beside this file, as an add-in's is, whatever folder the
                    // host starts in: one written "./..." or one that is there.
                    string[] values = line.Substring (equals + 1).Trim ().Split (';');
                    for (int i = 0; i < values.Length; i++)
                    {
                        string path = Path.Combine (baseDir, values[i]);
                        if (values[i].Length > 0 && !Path.IsPathRooted (values[i]) && (values[i].StartsWith ("./") || File.Exists (path) || Directory.Exists (path)))
                            values[i] = Path.GetFullPath (path);
                    }
                    s_configVariables[line.Substring (0, equals).Trim ()] = string.Join (";", values);
                    continue;
                }
                try
                {
                    LoadAddIn (Path.Combine (baseDir, line));
                }
                catch (Exception ex)
                {
                    Console.Out.WriteLine ("Error: cannot load add-in " + line + ": " + Cause (ex).Message);
                }
            }
            OpenStartDesignFile ();
            return true;
        }

        /// <summary>
        /// As the host starts: its start-up design file (the session's active one) is open, and the add-ins hear of it
        /// as of a file RD= opens.
        /// </summary>
        private static void OpenStartDesignFile ()
        {
            string path = Session.Instance.GetActiveFileName ();
            Session.Instance.SetActiveFileName (path);
            AddIn.RaiseNewDesignFile (path, AddIn.NewDesignFileEventArgs.When.AfterDesignFileOpen);
        }

        /// <summary>
        /// As the host exits: the add-ins hear of the exit state, then of the active design file closing (as at RD=);
        /// then it unloads the add-ins, last loaded first.
        /// </summary>
        public static void Stop ()
        {
            AddIn.RaiseExitDesignFileState ();
            AddIn.RaiseNewDesignFile (Session.Instance.GetActiveFileName (), AddIn.NewDesignFileEventArgs.When.BeforeDesignFileClose);
            for (int i = s_addIns.Count - 1; i >= 0; i--)
                s_addIns[i].Instance.Unload ();
            s_addIns.Clear ();
            s_unloadedAddIns.Clear ();
            s_configVariables.Clear ();
            s_started = false;
        }

        /// <summary>The loaded add-ins, in load order.</summary>
        public static IList<AddIn> LoadedAddIns
        {
            get { return s_addIns.Select (a => a.Instance).ToList (); }
        }

        public static bool IsAddInLoaded (string mdlTaskID)
        {
            return s_addIns.Any (a => string.Equals (a.Attribute.MdlTaskID, mdlTaskID, StringComparison.OrdinalIgnoreCase));
        }

        public static string GetConfigurationVariable (string name)
        {
            string value;
            if (s_configVariables.TryGetValue (name, out value))
                return value;
            value = Environment.GetEnvironmentVariable (name);
            if (null == value && string.Equals (name, "_USTN_HOMEPREFS", StringComparison.OrdinalIgnoreCase))
            {
                // As the host gives it: the user's preferences folder, under the user's own data folder, made when asked for.
                value = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.ApplicationData), "HostUserPrefs") + Path.DirectorySeparatorChar;
                Directory.CreateDirectory (value);
            }
            return value;
        }

        public static void DefineConfigurationVariable (string name, string value)
        {
            s_configVariables[name] = value;
        }

        /// <summary>
        /// Loads an add-in assembly as the host does: creates the classes marked InstanceOnLoad, creates the AddIn
        /// subclass through its descriptor constructor, calls Run and reads the keyin table its attribute names.
        /// </summary>
        public static AddIn LoadAddIn (string assemblyPath)
        {
            return LoadAddIn (assemblyPath, false);
        }

        private static AddIn LoadAddIn (string assemblyPath, bool silent)
        {
            Assembly assembly = Assembly.LoadFrom (assemblyPath);
            Type[] types;
            try
            {
                types = assembly.GetTypes ();
            }
            catch (ReflectionTypeLoadException ex)
            {
                types = ex.Types.Where (t => null != t).ToArray ();
            }
            Type addInType = types.FirstOrDefault (t => typeof (AddIn).IsAssignableFrom (t) && !t.IsAbstract && null != t.GetCustomAttribute<AddInAttribute> ());
            if (null == addInType && types.Any (t => null != t.GetCustomAttribute<InstanceOnLoadAttribute> ()))
            {
                // A library without an add-in class (a property enabler): the host only creates its InstanceOnLoad classes.
                foreach (Type type in types.Where (t => null != t.GetCustomAttribute<InstanceOnLoadAttribute> ()))
                    Activator.CreateInstance (type, true);
                Console.Out.WriteLine ("Loaded " + assembly.GetName ().Name);
                return null;
            }
            if (null == addInType)
                throw new InvalidOperationException ("no AddIn class in " + assembly.GetName ().Name);
            AddInAttribute attribute = addInType.GetCustomAttribute<AddInAttribute> ();
            ConstructorInfo constructor = addInType.GetConstructor (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof (IntPtr) }, null);
            if (null == constructor)
                throw new InvalidOperationException (addInType.FullName + " has no constructor taking the add-in descriptor");
            AddIn addIn = (AddIn)constructor.Invoke (new object[] { new IntPtr (s_addIns.Count + 1) });
            LoadedAddIn loaded = new LoadedAddIn { Instance = addIn, Attribute = attribute, KeyinTree = ReadKeyinTree (assembly, attribute.KeyinTree) };
            s_addIns.Add (loaded);
            foreach (Type type in types.Where (t => null != t.GetCustomAttribute<InstanceOnLoadAttribute> ()))
                Activator.CreateInstance (type, true);
            RasterEngine.Bind (assembly);
            int status = addIn.InvokeRun (new[] { attribute.MdlTaskID });
            if (0 != status)
                Console.Out.WriteLine ("Error: " + attribute.MdlTaskID + " returned " + status + " from Run");
            if (!silent)
                Console.Out.WriteLine ("Loaded " + attribute.MdlTaskID);
            return addIn;
        }

        /// <summary>The keyin table in the assembly's resource of that name; a name ending in .Deflate is compressed.</summary>
        private static KeyinTree ReadKeyinTree (Assembly assembly, string resourceName)
        {
            if (string.IsNullOrEmpty (resourceName))
                return null;
            string found = assembly.GetManifestResourceNames ().FirstOrDefault (n => n == resourceName || n.EndsWith ("." + resourceName, StringComparison.OrdinalIgnoreCase));
            if (null == found)
                return null;
            using (Stream stream = assembly.GetManifestResourceStream (found))
            using (Stream xml = found.EndsWith (".Deflate", StringComparison.OrdinalIgnoreCase) ? new DeflateStream (stream, CompressionMode.Decompress) : stream)
                return (KeyinTree)new KeyinTreeSerializer ().Deserialize (xml);
        }

        /// <summary>Runs a typed keyin through the handler the loaded tables name; false when none takes it.</summary>
        public static bool ProcessKeyin (string keyin)
        {
            // Keyins joined by ';' run in turn.
            if (null != keyin && keyin.Contains (';'))
                return keyin.Split (';').Where (k => k.Trim ().Length > 0).Select (ProcessKeyin).ToList ().All (done => done);
            string[] words = (keyin ?? "").Split ((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length > 0)
            {
                foreach (LoadedAddIn addIn in s_addIns.ToArray ())
                {
                    if (null != addIn.KeyinTree && Dispatch (addIn, words))
                        return true;
                }
            }
            if (words.Length > 1 && "TASK".Equals (words[0], StringComparison.OrdinalIgnoreCase) && ProcessTaskKeyin (words))
                return true;
            if (words.Length > 0 && words[0].StartsWith ("RD=", StringComparison.OrdinalIgnoreCase) && keyin.Trim ().Length > 3)
            {
                OpenDesignFile (keyin.Trim ().Substring (3).Trim ('"'));
                return true;
            }
            if (1 == words.Length && "FILEDESIGN".Equals (words[0], StringComparison.OrdinalIgnoreCase))
            {
                // Add-ins hear of the save before it (to write their data into the file) and after it.
                AddIn.RaiseFileSave (AddIn.FileSaveEventArgs.When.Before, Session.Instance.GetActiveFileName ());
                NativeDocumentManager.Saved (DgnSaveReasons.UserInitiated);
                AddIn.RaiseFileSave (AddIn.FileSaveEventArgs.When.After, Session.Instance.GetActiveFileName ());
                return true;
            }
            if (1 == words.Length && "SAVEAS".Equals (words[0], StringComparison.OrdinalIgnoreCase))
            {
                SaveDesignFileAs ();
                return true;
            }
            if (words.Length > 1 && "REFERENCE".Equals (words[0], StringComparison.OrdinalIgnoreCase) && "ATTACH".Equals (words[1], StringComparison.OrdinalIgnoreCase))
            {
                AttachReference (string.Join (" ", words.Skip (2)).Trim ('"'));
                return true;
            }
            if (words.Length > 2 && "MDL".Equals (words[0], StringComparison.OrdinalIgnoreCase) && ProcessMdlKeyin (words))
                return true;
            if (words.Length > 0 && words[0].StartsWith ("XY=", StringComparison.OrdinalIgnoreCase) && ProcessDataPointKeyin (keyin.Trim ().Substring (3)))
                return true;
            // The host's own RESET keyin: a reset (right click) to the active placement or locate command.
            if (1 == words.Length && "RESET".Equals (words[0], StringComparison.OrdinalIgnoreCase) && PlacementCommand.Reset ())
                return true;
            // The host's LOCK SNAP <mode> keyin: the snap mode of later data points.
            if (3 == words.Length && "LOCK".Equals (words[0], StringComparison.OrdinalIgnoreCase) && "SNAP".Equals (words[1], StringComparison.OrdinalIgnoreCase))
            {
                Bentley.Interop.MicroStationDGN.CommandState.LockSnap (words[2]);
                return true;
            }
            if (ElementKeyins.Process (words))
                return true;
            if (ReferenceKeyins.Process (keyin, words))
                return true;
            AddIn.HostMessageCenter.ShowErrorMessage ("Unknown keyin: " + string.Join (" ", words), null, false);
            return false;
        }

        /// <summary>
        /// The host's RD=file keyin: the active design file closes and the named file becomes the active one (the
        /// document manager's local file when the name is one of its documents). FILEDESIGN saves it (the stand-in's
        /// elements are kept in memory: its document is told).
        /// </summary>
        private static void OpenDesignFile (string fileName)
        {
            MakeActiveDesignFile (NativeDocumentManager.Open (fileName) ?? Path.GetFullPath (fileName));
        }

        /// <summary>
        /// The active design file closes (its command ends, its elements leave the selection set) and the file at the
        /// path becomes the active one, with its own models (moved: the closed file's, as SAVEAS writes them there).
        /// </summary>
        private static void MakeActiveDesignFile (string path, bool moved = false)
        {
            string closed = Session.Instance.GetActiveFileName ();
            AddIn.RaiseNewDesignFile (closed, AddIn.NewDesignFileEventArgs.When.BeforeDesignFileClose);
            s_closedFileModels[Path.GetFullPath (closed)] = ModelReference.Models;
            new Bentley.Interop.MicroStationDGN.CommandState ().StartDefaultCommand ();
            PlacementCommand.End ();
            SelectionSet.Clear ();
            ModelReference.DesignFileChanged (closed, path, moved);
            Session.Instance.SetActiveFileName (path);
            AddIn.RaiseNewDesignFile (path, AddIn.NewDesignFileEventArgs.When.AfterDesignFileOpen);
        }

        /// <summary>The models of each design file the session left, as it left them (the stand-in writes no file).</summary>
        private static readonly Dictionary<string, IList<ModelReference>> s_closedFileModels = new Dictionary<string, IList<ModelReference>> (StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// The models of a design file of the session (not its references' models), as the file holds them: the active
        /// file's now, a file the session left as it was left; none for a file the session has not opened.
        /// </summary>
        public static IList<ModelReference> GetModels (string designFile)
        {
            string path = Path.GetFullPath (designFile);
            IList<ModelReference> models;
            if (string.Equals (path, Path.GetFullPath (Session.Instance.GetActiveFileName ()), StringComparison.OrdinalIgnoreCase))
                models = ModelReference.Models;
            else if (!s_closedFileModels.TryGetValue (path, out models))
                return new ModelReference[0];
            return models.Where (m => null == m.Parent).ToList ();
        }

        /// <summary>The references attached to the models of a design file of the session, as the file holds them (GetModels).</summary>
        public static IList<ReferenceAttachment> GetReferenceAttachments (string designFile)
        {
            return GetModels (designFile).SelectMany (m => m.References).OfType<ReferenceAttachment> ().ToList ();
        }

        /// <summary>
        /// The host's REFERENCE ATTACH [file] keyin (no file: the host's open dialog names it): the file (the document
        /// manager's local copy when the name is one of its documents) is attached to the active model.
        /// </summary>
        private static void AttachReference (string fileName)
        {
            if (0 == fileName.Length)
            {
                using (MSDocumentOpenDialogParams dialogParams = new MSDocumentOpenDialogParams ())
                {
                    MSDocument document = MSDocumentManager.GetInstance ().OpenDocumentDialog (dialogParams, FileListAttr.OpenDialog, MSDocumentOpenMode.Reference);
                    if (null == document)
                        return;
                    fileName = document.GetFileName ();
                }
            }
            string path = NativeDocumentManager.Reference (fileName) ?? Path.GetFullPath (fileName);
            NativeDocumentManager.ReferenceAttached (ModelReference.Active.AttachReference (path), path);
        }

        /// <summary>
        /// The host's SAVEAS keyin: the active design file is written to the new document the document manager names
        /// (without a manager, to the file the host's own create dialog names), which becomes the active design file.
        /// </summary>
        private static void SaveDesignFileAs ()
        {
            string target;
            bool byManager = NativeDocumentManager.CreateNew (out target);
            if (!byManager)
            {
                using (MSDocumentOpenDialogParams dialogParams = new MSDocumentOpenDialogParams ())
                {
                    dialogParams.SetSuggestedFileName (Session.Instance.GetActiveFileName ());
                    MSDocument document = MSDocumentManager.GetInstance ().CreateNewDocumentDialog (dialogParams, MSDocumentCreateOptions.Default);
                    target = null == document ? null : document.GetFileName ();
                }
            }
            if (null == target)
                return;
            File.Copy (Session.Instance.GetActiveFileName (), target, true);
            if (byManager && 0 != NativeDocumentManager.Written ())
                AddIn.HostMessageCenter.ShowErrorMessage ("Cannot save " + target, null, false);
            MakeActiveDesignFile (target, true);
        }

        /// <summary>The task the host's task navigation shows as active (set by TASK ACTIVE and TASK SENDTASKCHANGEDASYNC); null for none.</summary>
        public static string ActiveTaskPath { get; private set; }

        /// <summary>The host's own task keyins: TASK ACTIVE path, TASK SENDTASKCHANGEDASYNC ["path"] (no path: no active task).</summary>
        private static bool ProcessTaskKeyin (string[] words)
        {
            string path = words.Length > 2 ? string.Join (" ", words, 2, words.Length - 2).Trim ('"') : null;
            if ("ACTIVE".Equals (words[1], StringComparison.OrdinalIgnoreCase) && null != path)
                ActiveTaskPath = path;
            else if ("SENDTASKCHANGEDASYNC".Equals (words[1], StringComparison.OrdinalIgnoreCase))
                ActiveTaskPath = string.IsNullOrEmpty (path) ? null : path;
            else
                return false;
            return true;
        }

        /// <summary>The host's own XY=x,y[,z] keyin: a data point at those master-unit coordinates of the active model, in view 1.</summary>
        private static bool ProcessDataPointKeyin (string coordinates)
        {
            string[] parts = coordinates.Split (',');
            double[] values = new double[3];
            if (parts.Length < 2 || parts.Length > 3)
                return false;
            for (int i = 0; i < parts.Length; i++)
                if (!double.TryParse (parts[i].Trim (), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out values[i]))
                    return false;
            double uors = ModelReference.Active.UorPerMaster;
            CadInputQueue.CadInput.SendDataPoint (new Bentley.Geometry.DPoint3d (values[0] * uors, values[1] * uors, values[2] * uors), 1);
            return true;
        }

        /// <summary>The host's own applications whose side the stand-in plays (detailing symbols: IDetailingSymbol, stubs/native/detailingsymbol.c).</summary>
        private static readonly string[] s_hostApplications = { "DETAILINGSYMBOLS" };

        /// <summary>
        /// The host's own MDL keyins: MDL UNLOAD|SILENTUNLOAD task unloads the add-in of that task ID; MDL LOAD|SILENTLOAD
        /// app (its task ID or assembly name, or "assembly,TASK,DOMAIN") loads an add-in unloaded before again, as at
        /// start, and takes one loaded or a host application the stand-in plays as loaded.
        /// </summary>
        private static bool ProcessMdlKeyin (string[] words)
        {
            bool silent = "SILENTLOAD".Equals (words[1], StringComparison.OrdinalIgnoreCase);
            if (silent || "LOAD".Equals (words[1], StringComparison.OrdinalIgnoreCase))
            {
                string name = words[2].Split (',')[0];
                Func<LoadedAddIn, bool> named = a => new[] { a.Attribute.MdlTaskID, a.Instance.GetType ().Assembly.GetName ().Name, a.Instance.GetType ().Assembly.GetName ().Name + ".dll" }.Contains (name, StringComparer.OrdinalIgnoreCase);
                if (s_addIns.Any (named) || s_hostApplications.Contains (name, StringComparer.OrdinalIgnoreCase))
                    return true;
                LoadedAddIn unloaded = s_unloadedAddIns.FirstOrDefault (named);
                if (null == unloaded)
                    return false;
                s_unloadedAddIns.Remove (unloaded);
                LoadAddIn (unloaded.Instance.GetType ().Assembly.Location, silent);
                return true;
            }
            if (!"UNLOAD".Equals (words[1], StringComparison.OrdinalIgnoreCase) && !"SILENTUNLOAD".Equals (words[1], StringComparison.OrdinalIgnoreCase))
                return false;
            LoadedAddIn addIn = s_addIns.FirstOrDefault (a => string.Equals (a.Attribute.MdlTaskID, words[2], StringComparison.OrdinalIgnoreCase));
            if (null == addIn)
                return false;
            s_addIns.Remove (addIn);
            s_unloadedAddIns.Add (addIn);
            addIn.Instance.Unload ();
            Console.Out.WriteLine ("Unloaded " + addIn.Attribute.MdlTaskID);
            return true;
        }

        /// <summary>
        /// Walks the keyword tables from the root, a word a table (a table's Default keyword stands in for a word
        /// it lacks), then runs the handler of the longest keyin walked, passing the words left over.
        /// </summary>
        private static bool Dispatch (LoadedAddIn addIn, string[] words)
        {
            KeyinTree tree = addIn.KeyinTree;
            List<string> walked = new List<string> ();
            List<int> used = new List<int> ();
            int next = 0;
            KeyinTable table = tree.RootKeyinTable;
            while (null != table && null != table.Keyword)
            {
                Keyword keyword = next < words.Length ? table.Keyword.FirstOrDefault (k => string.Equals (k.CommandWord, words[next], StringComparison.OrdinalIgnoreCase)) : null;
                if (null != keyword)
                    next++;
                else if (walked.Count > 0)
                    keyword = table.Keyword.FirstOrDefault (k => null != k.Options && k.Options.Default);
                if (null == keyword)
                    break;
                walked.Add (keyword.CommandWord);
                used.Add (next);
                table = null == keyword.SubtableRef || null == tree.SubKeyinTables ? null : tree.SubKeyinTables.FirstOrDefault (t => t.ID == keyword.SubtableRef);
            }
            for (int n = walked.Count; n > 0; n--)
            {
                string walkedKeyin = string.Join (" ", walked.Take (n));
                KeyinHandler handler = null == tree.KeyinHandlers ? null : tree.KeyinHandlers.FirstOrDefault (h => string.Equals (string.Join (" ", (h.Keyin ?? "").Split ((char[])null, StringSplitOptions.RemoveEmptyEntries)), walkedKeyin, StringComparison.OrdinalIgnoreCase));
                if (null != handler)
                    return Invoke (addIn, handler.Function, string.Join (" ", words.Skip (used[n - 1])));
            }
            return false;
        }

        /// <summary>The exception a reflective call wraps, else the exception itself.</summary>
        private static Exception Cause (Exception ex)
        {
            return ex is TargetInvocationException && null != ex.InnerException ? ex.InnerException : ex;
        }

        private static bool Invoke (LoadedAddIn addIn, string function, string unparsed)
        {
            int dot = (function ?? "").LastIndexOf ('.');
            if (dot <= 0)
                return false;
            string typeName = function.Substring (0, dot);
            try
            {
                Type type = addIn.Instance.GetType ().Assembly.GetType (typeName)
                    ?? AppDomain.CurrentDomain.GetAssemblies ().Select (a => a.GetType (typeName)).FirstOrDefault (t => null != t);
                MethodInfo method = null == type ? null : type.GetMethod (function.Substring (dot + 1), BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof (string) }, null);
                if (null == method)
                    return false;
                method.Invoke (null, new object[] { unparsed });
            }
            catch (Exception ex)
            {
                ReportException (ex);
            }
            return true;
        }

        /// <summary>Shows the exception's cause in the message center and writes it to standard error.</summary>
        internal static void ReportException (Exception ex)
        {
            Exception cause = Cause (ex);
            AddIn.HostMessageCenter.ShowErrorMessage (cause.GetType ().Name + ": " + cause.Message, null, false);
            Console.Error.WriteLine (cause);
        }
    }
}
