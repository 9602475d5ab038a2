/*
 * Hosts the WMS client as a MicroStation add-in. Construction builds the EC object model, and Run
 * records the live instance and loads the server list. The static Keyins methods route key-ins to
 * that instance. The servers file path comes from configuration variables, and the file is seeded
 * from a template when it is missing. Each command reloads servers first, which does nothing after
 * a successful load, then opens a modal dialog bound to the shared object model.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Windows.Forms;
using Bentley.WmsClient;
using Bentley.MicroStation;
using Bentley.MicroStation.InteropServices;


namespace Bentley.WmsClient
{
[Bentley.MicroStation.AddInAttribute (KeyinTree="WmsClient.xml.Deflate", MdlTaskID="WMSCLIENT")]
public class ClientApp : Bentley.MicroStation.AddIn
    {
    /// <summary>
    /// Set only after a successful load, so a failed load is retried by the next command that calls
    /// LoadServersFile.
    /// </summary>
    private static bool             s_serversFileLoaded;

    /// <summary>
    /// Keyins call through this, so they need Run to have stored the instance before any key-in
    /// arrives.
    /// </summary>
    private   static ClientApp          s_wmsClientApp;

    private WmsECObjectModel  m_wmsECObjectModel;
    
    /// <summary>
    /// Clears the static only when it still refers to this instance, so a different instance's
    /// registration is left in place.
    /// </summary>
    protected void OnUnLoaded (UnloadedEventArgs argsIn)
        {
        if (this == s_wmsClientApp)
            s_wmsClientApp  = null;
        }


    private ClientApp (System.IntPtr mdlDescIn) : base (mdlDescIn)
        {
        m_wmsECObjectModel = new WmsECObjectModel();
        _ = m_wmsECObjectModel.Schema;
        }


    /// <summary>
    /// Treats path as a semicolon-separated directory list; for example, "a;b" scans a, then b, for
    /// entries matching the extension pattern. A directory that cannot be listed is skipped
    /// silently. A file that fails to load shows its path and error, and the loop goes on.
    /// </summary>
    internal void LoadWmsFiles (string path, string extension)
        {
        string[] pathArray = path.Split(';');

        WmsECObjectModel    objectModel = this.ObjectModel;

        foreach (string fullpath in pathArray)
            {
            string[]          fileEntries;
            try
                {
                fileEntries = Directory.GetFileSystemEntries(fullpath, extension);
                }
            catch (System.Exception)
                {
                continue;
                }

            foreach(string file2load in fileEntries)
                {
                try
                    {
                    MapSpecification   mapSpec = XwmsHandler.LoadXwmsSpecification (file2load);
                    }
                catch (System.Exception e)
                    {
                        MessageBox.Show(file2load + ":  " + e.Message);
                    }
                }
            }
        }


    /// <summary>
    /// Returns 0 on every path and reports failures to the message center, not to the caller. On
    /// its first success it creates the servers file from the seed if the file is absent, then
    /// loads it into ServerSet.AllServers.
    /// </summary>
    private Int32 LoadServersFile()
        {
        String            serversFile, defaultsDir = null, serverSeedFileName = null;
        System.Exception  exception;

        if (s_serversFileLoaded)
            return  0;

        serversFile = Utilities.StringFromCfgVar ("MS_WMS_SERVERS");

        if (null == serversFile)
            {
            Utilities.WriteErrorToMessageCenter (String.Format (WmsClientLocalization.GetLocalizedString ("ConfigVarNotDefined"), "MS_WMS_SERVERS"), null);
            return 0;
            }

        try
            {
            /* If the servers file does not exist, initialize it with the default server list.
            */
            if (!File.Exists (serversFile))
                {
                serverSeedFileName = Utilities.StringFromCfgVar ("MS_WMS_SERVERS_SEED");
                if (null == serverSeedFileName)
                    {
                    String  msg = WmsClientLocalization.GetLocalizedString ("ConfigVarNotDefined");
                    Utilities.WriteErrorToMessageCenter (String.Format (msg, "MS_WMS_SERVERS_SEED"), null);
                    return 0;
                    }

                defaultsDir = Path.GetDirectoryName (serversFile);
                if (!Directory.Exists (defaultsDir))
                    Directory.CreateDirectory (defaultsDir);

                // Overwrite is requested, but this only runs when the servers file does not exist.
                File.Copy (serverSeedFileName, serversFile, true);
                }

            ServerUtilities.LoadServerList (ServerSet.AllServers, serversFile, false);
             
            s_serversFileLoaded = true;
            }
        catch (System.Exception e)
            {
            exception = e;
            Utilities.WriteErrorToMessageCenter (WmsClientLocalization.GetLocalizedString ("ErrorLoadingServers"), exception.Message);
            }

        return 0;
        }


    /// <summary>
    /// Stores this as the shared instance before loading servers, so AppObject is set even when the
    /// load fails.
    /// </summary>
    protected override int Run (string[] commandLine)
        {
        s_wmsClientApp = this;  

        LoadServersFile();
 
        ReloadEvent += new ReloadEventHandler (ReloadEventMethod);
        
        return 0;
        }


    public static ClientApp AppObject 
        {
        get {return s_wmsClientApp;}
        }


     void OpenMapEditor (MapEditorArguments  args)
        {
        using (MapDefinitionForm dlg = new MapDefinitionForm (ObjectModel))
            {
            dlg.OpenMapEditor (args);
            }
         }


     void ReloadEventMethod (Bentley.MicroStation.AddIn sender, ReloadEventArgs eventArgs)
         {
         }


     public void EditMapCommand (string server)
         {
         LoadServersFile();
         // Trimming comes before the length test, so a blank argument opens the editor with no
         // input file.
         server = server.Trim();

         MapEditorArguments  dlgArgs = new MapEditorArguments();

         if (0 < server.Length)
             dlgArgs.InputFileName = server;

         OpenMapEditor (dlgArgs);
         }


     /*-------------------------------------------------------------------------**//**
     * Sample key-in: wmsclient showserversdialog
     * @param path IN
     +---------------+---------------+---------------+---------------+---------------+------*/
     public void ShowServersDialogCommand (string path)
         {
         LoadServersFile();
         // The dialog edits a clone, so Cancel leaves AllServers untouched. The match is looked up
         // in the live list, not in the clone.
         ServerSet   serverSet = ServerSet.AllServers.Clone();

         Server matchingServer = ServerSet.AllServers.FindFirstMatchingServer (path);

         using (ServersManagerForm dlg = new ServersManagerForm (WmsClientLocalization.GetLocalizedString ("ServersManager"), this.ObjectModel, true))
             {
             // The edited list takes the place of the list in use and is saved when OK changed it.
             if (DialogResult.OK == dlg.ShowDialog (this, serverSet, matchingServer) && serverSet.Changed)
                 {
                 ServerSet.AllServers = serverSet;
                 // A set with no path is adopted but not written to disk.
                 if (null != serverSet.Path)
                     ServerUtilities.SaveServerSet (serverSet, serverSet.Path);
                 }
             }
         }

         
    public WmsECObjectModel ObjectModel
        {
            get { return m_wmsECObjectModel; }
        }

    }
}

namespace Bentley.WmsClient
{
/// <summary>
/// Static entry points for key-ins; each forwards its argument to the instance stored by Run.
/// </summary>
public class Keyins
    {
    public static void WebmapEdit (string stringIn)
        {
        ClientApp.AppObject.EditMapCommand (stringIn);
        }

    public static void WebmapShowServersDialog (string stringIn)
        {
        ClientApp.AppObject.ShowServersDialogCommand (stringIn);
        }
    }
}
