/*
 * Connects a MicroStation session to a document repository and routes the host's file events
 * through managed documents. Run sets up the shared static state (session, workspace, native
 * document manager, user preferences) and then reads the command line, which may open a workspace
 * dialog or the new-from-seed flow. The save-as, upload and print-to-file hooks push the local
 * copy to the server by upload, put or check-in, and fetch it back in whatever mode the session
 * state calls for. Login opens the repository connection and checks the license before it switches
 * the session to integrated mode. The organizer dialogs record check-in choices that
 * UnloadedHandler applies at unload, and most failures are shown through HandleExceptions and
 * turned into an ignored or zero result instead of being rethrown.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Security.Principal;
using System.Windows.Forms;
using System.Management;


using Bentley.ECSystem;
using Microsoft.Win32;
using Bentley.EC.Persistence;
using Bentley.EC.Controls;
using Bentley.ECObjects.Instance;
using Bentley.ECSystem.Repository;
using Bentley.Collections;
using Bentley.Designlinks;
using Bentley.EC.Presentation.Navigation;

using Bentley.EC.Persistence.Operations;
using Bentley.MicroStation.WinForms.Controls;

using PropertyManager = Bentley.Properties.PropertyManager;
using Bentley.Ustn;
using Bentley.MicroStation.ECIntegration;
using RepositoryConnection = Bentley.ECSystem.Repository.RepositoryConnection;
using Bentley.MicroStation.Interfaces;
using Bentley.PowerPlatform;
using Bentley.Internal.MicroStation;

namespace Bentley.MicroStation.StartPoint
{
  public partial class StartPointUstationHooks : IDisposable
  {
    /// <summary>
    /// Set by Login through OpenRepositoryConnection. SessionFileManager and Properties read its
    /// location for the unreachable-destination message and use the null-conditional operator,
    /// because it stays null until a login has opened a connection.
    /// </summary>
    public static RepositoryConnection CurrentRepositoryConnection;

    /// <summary>
    /// Backing fields for the lazily created CurrentMSSession and CurrentMSWorkspace.
    /// InitializeGlobals replaces both with fresh instances and Cleanup sets both back to null.
    /// </summary>
    private static MSSession m_currentMSSession;
    private static MSWorkspace m_currentMSWorkspace;
    /// <summary>
    /// Cache for CurrentAuthenticatedSiteName; it stays null until a lookup finds at least one open
    /// connection.
    /// </summary>
    private static string m_currentAuthenticatedSiteName;
    private static SPManagedDocument m_previousSPManagedDocument;
    /// <summary>
    /// The document whose print output MSPrintToFilePost commits. Callers set it through
    /// TempPrintSPManagedDocument before printing, and it is cleared only after a commit runs
    /// through without an early return or exception.
    /// </summary>
    private static SPManagedDocument m_tempPrintSPManagedDocument;

    /// <summary>
    /// Points at unmanaged memory from AllocHGlobal, in which InitializeGlobals constructs the
    /// native document manager. This class owns the block until Cleanup frees it, and MSFolderOpen
    /// passes it when building folder monikers.
    /// </summary>
    private unsafe static SPDocumentManager* m_SPDocumentManager = null;
    /// <summary>
    /// Created in InitializeGlobals and cleared by UnloadedHandler after the preferences are saved;
    /// Dispose releases the workspace only while this is non-null.
    /// </summary>
    public static UserPreferences m_userPreferences = null;
    /// <summary>
    /// Joined to the local user application-data folder in InitializeGlobals to form the full path
    /// of the preferences XML.
    /// </summary>
    private static string UsersPrefFilename = "StartPointUserPreferences.xml";
    private static bool m_bIsSessionClosed = false;
    private static bool m_bIsFollowExternalLink = false;
    public static SPManagedDocument delayedActiveFileOnApply = null;
    public static string m_currentUser = null;
    /// <summary>
    /// Set to true by CheckLicense when the license check fails; exposed through IsLicenseDisabled.
    /// </summary>
    private static bool m_bIsLicenseDisabled = false;

    /// <summary>
    /// UnloadedHandler checks in this document automatically when a check-in option other than
    /// unknown or organizer-shown is configured and its check-out mode is set.
    /// </summary>
    private static SPManagedDocument m_previousDocument;
    private static SPManagedDocument m_tempPrintDocument;

    /// <summary>
    /// Dialog identifiers handed unchanged to DocumentCreateFromSeedDialog in SharepointNew.
    /// </summary>
    private const int NATIVE_SPECTEMPLATE_FILE_LIST_ID = -52;
    private const int NATIVE_SEED_FILE_ID_NEW = -128;
    private const int CUSTOM_TEMPLATE_FILE_LIST_ID = -101;

    /// <summary>
    /// Feature aspect ids tested by Run in this order; only the first one allowed changes the
    /// session mode.
    /// </summary>
    private const AspectID designReviewMicroStationInUse = unchecked((AspectID)(-366046301));
    private const AspectID designNavigatorMode = unchecked((AspectID)1594502310);
    private const AspectID designViewerMode = unchecked((AspectID)(-863830076));

    /// <summary>
    /// Put mode that MSPrintToFilePost uses as the second put, after a plain Put, for EC documents.
    /// </summary>
    private const MSDocumentPutMode PRINT_FINAL_PUT_MODE = (MSDocumentPutMode)1;

    #region Native Win32
    [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
    static extern int GetShortPathName([MarshalAs(UnmanagedType.LPTStr)] string lpszLongPath, [MarshalAs(UnmanagedType.LPTStr)] StringBuilder lpszShortPath, uint cchBuffer);
    #endregion

    /// <summary>
    /// Walks the host command line once and tests each entry against the prefixes in order, so the
    /// first match wins. An http entry switches to SharePoint integrated mode, a design-file
    /// extension selects a file, -r sets read-only, and -i and -w entries fill the out flags, the
    /// default location and the workspace fields. The bools behind the pointers are only ever set
    /// to true here and are never reset.
    /// </summary>
    private unsafe void ParseCommandLineArguments(string[] commandLine, ref string cmdLineFilename, ref string defaultLocation
                                                  , bool* bNew, bool* bView, bool* bShowWorkspaceDialog)
    {
      // Log all of the command line arguments.
      Log.DisplayMessage("commandLine array :");
      string key;

      int i, j;
      // Chosen file names come from this list of original arguments and not from commandLine, so
      // the value returned is the first matching original entry. When no entry matches,
      // cmdLineFilename keeps its earlier value, and that value is what StartDownloadTest
      // receives.
      ArrayList args = Utilities.GetOriginalCommandLineArguments();

      // MicroStation passes both configvars and command line arguments in via the commandline[] array.  Parse command line arguments only.
      for (i = 0; i < commandLine.Length; i++)
      {
        Log.DisplayMessage("commandLine[" + Convert.ToString (i) + "] : " + commandLine[i]);
        // Lowercased copy used only for matching. Values copied out (the -il location and the -wp,
        // -wu and -wi names) are read from commandLine[i], so "-WPMyProj" matches "-w" and "p" but
        // sets the project to "MyProj" with its case kept.
        key = commandLine[i].ToLower();

        // Any entry that starts with http triggers the scan below. The scan always stops at the
        // first http entry in args, so several such entries all yield that same first one.
        if (key.StartsWith("http"))
        {
            // when active file is specified as first arg when starting SELECT...regardless of file type.
            MSSession.IntegratedMode = eIntegratedMode.SharePoint;
          for (j = 0; j < args.Count; j++)
          {
            key = (args[j] as String).ToLower();
            if (key.StartsWith("http"))
            {
              cmdLineFilename = args[j] as String;
              break;
            }
          }
            PerfTestLogFile.StartDownloadTest(cmdLineFilename);
        }
        else if (key.EndsWith(".dgn") || key.EndsWith(".dgnlib") || key.EndsWith(".cel") || key.EndsWith(".dwg"))
        {
          // when file is dragged onto miui, it shows up as editor's commandline.
          for (j = 0; j < args.Count; j++)
          {
            key = (args[j] as String).ToLower();
            // The same four extensions are tested again on the original arguments; a dragged
            // "Plan.DGN" matches because the comparison is made on a lowercased copy.
            if (key.EndsWith(".dgn") || key.EndsWith(".dgnlib") || key.EndsWith(".cel") || key.EndsWith(".dwg"))
            {
              cmdLineFilename = args[j] as String;
              break;
            }
          }
          PerfTestLogFile.StartDownloadTest(cmdLineFilename);
        }

        #region -rwVibm
        else if (key.StartsWith("-r"))
        {
          // Every entry that begins with "-r" turns on read-only mode, whatever follows the
          // prefix.
          MSSession.SetMSReadOnlyMode(1);
        }
        else if (key.StartsWith("-i"))
        {
          // -im new=default
          // -im new
          // -im view=default
          // -im view

          string subKey = key.Substring(2);
          // subKey drops the leading "-i". For "-im=view", subKey is "m=view", the "=" sits at
          // index 3 of key, and key becomes "view", so bView is set and read-only mode is turned
          // on. An -im entry without "=" changes nothing.
          if (subKey.StartsWith("m"))
          {
            int index = key.IndexOf ("=");
            if (index >= 0)
            {
              key = key.Substring (index + 1);
              if (0 == string.Compare(key, "new", true))
              {
                *bNew = true;
              }
              else if (0 == string.Compare(key, "view", true))
              {
                *bView = true;
                // Viewing implies read-only, the same call that -r makes.
                MSSession.SetMSReadOnlyMode(1);
              }
            }
          }
          else if (subKey.StartsWith("l"))
          {
            int index = key.IndexOf ("=");
            if (index >= 0)
            {
              // The position of "=" found on the lowercased key is applied to the original entry,
              // so the location keeps its case. Double quotes are removed, so "-il=\"C:\\Work\""
              // yields C:\Work.
              defaultLocation = commandLine[i].Substring(index + 1).Replace ("\"", "");
            }
          }
          else if (subKey.StartsWith("w"))
          {
            // The text after "-iw" is compared without regard to case. "-iwtrue" and "-iw1"
            // request the workspace dialog, and any other value leaves the flag alone.
            string sandy = subKey.Substring(1);

            if (0 == string.Compare (sandy, "true", true) ||
                0 == string.Compare (sandy, "1", true))
            {
              *bShowWorkspaceDialog = true;
            }
          }
        }
        else if (key.StartsWith("-w"))
        {
          string subKey = key.Substring(2);
          if (subKey.StartsWith("p"))
          {
            // Remove(0, 3) drops the three-character switch, so "-wpBridge" sets Project to
            // "Bridge". Going through CurrentMSWorkspace creates the workspace first if none
            // exists yet.
            CurrentMSWorkspace.Project = commandLine[i].Remove(0, 3);
          }
          else if (subKey.StartsWith("u"))
          {
            CurrentMSWorkspace.User = commandLine[i].Remove(0, 3);
          }
          else if (subKey.StartsWith("i"))
          {
            CurrentMSWorkspace.Interface = commandLine[i].Remove(0, 3);
          }
          #endregion
        }
      }

      // The list from GetOriginalCommandLineArguments is disposed only when its runtime type
      // implements IDisposable.
      IDisposable ustnStringListDisposable = args as IDisposable;
      if (ustnStringListDisposable!=null)
        ustnStringListDisposable.Dispose();
    }

    /// <summary>
    /// Builds an MSSession on the first read while the field is null. Assigning null makes the next
    /// read build a fresh one.
    /// </summary>
    public static MSSession CurrentMSSession
    {
      get
      {
        if (null == m_currentMSSession)
        {
          m_currentMSSession = new MSSession();
        }

        return m_currentMSSession;
      }

      set { m_currentMSSession = value; }
    }

    /// <summary>
    /// Asks ECOMProvider on the first read and caches the answer. A null answer is not cached, so
    /// it is requested again on the next read.
    /// </summary>
    public static string CurrentUser
    {
      get
      {
        if (m_currentUser == null)
        {
          m_currentUser = ECOMProvider.GetCurrentUser();
        }

        return m_currentUser;
      }
    }

    public static SPManagedDocument PreviousDocument
    {
        get
        {
            return m_previousDocument;
        }
        set
        {
            m_previousDocument = value;
        }
    }

    public static SPManagedDocument TempPrintSPManagedDocument
    {
      get
      {
        return m_tempPrintSPManagedDocument;
      }
      set
      {
        m_tempPrintSPManagedDocument = value;
      }
    }

    static bool m_isFollowExternalLink = false;
    public static bool IsFollowExternalLink
    {
      get
      {
        return m_isFollowExternalLink;
      }
      set
      {
        m_isFollowExternalLink = value;
      }
    }

    /// <summary>
    /// Looks up the open connections of this provider's plugin once and caches the location of the
    /// last connection enumerated. When none is open, or the lookup throws (the exception is
    /// swallowed), the value stays null and the lookup runs again on the next read.
    /// </summary>
    public static string CurrentAuthenticatedSiteName
    {
      get
      {
          IEnumerator connIter = null;
          RepositoryConnection conn = null;

          if (m_currentAuthenticatedSiteName == null)
          {
              try
              {
                  string[] ids = new string[1];
                  ids[0] = ECOMProvider.RepositoryConnectionService.GetECPluginIdentifier(ECOMProvider.CurrentECSession, ECOMProvider.ProviderID).ECPluginID;
                  // Restricts GetOpenConnections to the plugin id that the connection service
                  // reports for ECOMProvider.ProviderID.
                  ProviderFilter filter = new ProviderFilter(true, ids);
                  Bentley.EC.Persistence.IExtendedParameters extendedParams = NamedValueAccessor<ProviderFilter, ProviderFilter>.CreateExtendedParametersContaining(filter);
                  ICollection<RepositoryConnection> openConnections = ECOMProvider.RepositoryConnectionService.GetOpenConnections(ECOMProvider.CurrentECSession, extendedParams);
                  conn = null;
                  connIter = openConnections.GetEnumerator();
                  while (connIter.MoveNext())
                  {
                      conn = (RepositoryConnection)connIter.Current;
                      m_currentAuthenticatedSiteName = conn.RepositoryIdentifier.Location;
                  }
              }
              catch (Exception)
              {
              }
          }

          return m_currentAuthenticatedSiteName;
      }
    }

    public static MSWorkspace CurrentMSWorkspace
    {
      get
      {
        if (null == m_currentMSWorkspace)
        {
          m_currentMSWorkspace = new MSWorkspace();
        }

        return m_currentMSWorkspace;
      }
      set { m_currentMSWorkspace = value; }
    }

    public static bool IsLicenseDisabled
    {
      get
      {
        return m_bIsLicenseDisabled;
      }
      set
      {
        m_bIsLicenseDisabled = value;
      }
    }


    public StartPointUstationHooks()
    {
    }

    // Actual dispose.
    protected virtual void Dispose(bool isCalledFromDispose)
    {
      // Only the managed workspace is released here. The unmanaged document manager is freed in
      // Cleanup, not by Dispose.
      if (isCalledFromDispose)
      {
        //Clean up managed resources
        if (null != m_userPreferences)
        {
          IDisposable workspaceDisposable = m_currentMSWorkspace as IDisposable;
          if (null != workspaceDisposable)
          {
            workspaceDisposable.Dispose();
          }
        }
      }
    }

    // Implementation of IDisposable dispose.
    public void Dispose()
    {
      //Clean up managed and unmanaged resources
      Dispose(true);

      //Supress callback to finalizer
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Entry point for the add-in. InitializeGlobals runs before the command line is parsed, so the
    /// -w values land on the workspace it creates and are not lost when it replaces
    /// CurrentMSWorkspace. The value returned is whatever ProcessCommandLineArgs returns, which is
    /// 0.
    /// </summary>
    public int Run(String[] commandLine)
    {
      Log.Initialize("Bentley.MicroStation.StartPoint");
      Log.DisplayMessage("==================================== New MicroStation Session ====================================");

      // fire off our interface.
      Log.DisplayMessage("StartPoint CLRApp is running...");

      // Start up a busy cursor
      global::Module1.mdlSystem_startBusyCursor();

      // Load MicroStation's commandline and initialize any globals.
      InitializeGlobals();

      

      // Tested in priority order: redline beats navigator and navigator beats viewer. Redline mode
      // also switches off the ribbon interface.
      if (FeatureAspects.IsAllowed(designReviewMicroStationInUse)) {
            MSSession.isRedlineMode = true;
            CurrentMSWorkspace.DisableInterface = true;  //Set Ribbon UI to off
      }
      else if (FeatureAspects.IsAllowed(designNavigatorMode))
      {
          MSSession.isNavigatorMode = true;
      }
      else if (FeatureAspects.IsAllowed(designViewerMode))
      {
          MSSession.isViewMode = true;
      }
    
      // Process the command line.
      return ProcessCommandLineArgs(commandLine);
    }


    /// <summary>
    /// Runs the new-from-seed dialog until a document is created or the user cancels. The result is
    /// Created only when CreateFromSeed succeeds; it is Ignored outside integrated mode, on cancel
    /// and on any caught exception.
    /// </summary>
    public static eFileOpenPreprocess SharepointNew(string defaultLocation, string defaultTemplateFilename)
      {

      Log.BeginFunction("SharePointNew");

      eFileOpenPreprocess retVal = eFileOpenPreprocess.Ignored;
      if (!MSSession.InIntegratedMode())
      {
        return eFileOpenPreprocess.Ignored;
      }

      SPManagedDocument originalSPMgdDoc = null;
      DocumentCreateFromSeedDialog ccDialog = null;
      try
      {
        ccDialog = new DocumentCreateFromSeedDialog(defaultLocation, defaultTemplateFilename);
        ccDialog.NewFromSharePoint = true;
        ccDialog.DialogId = NATIVE_SPECTEMPLATE_FILE_LIST_ID;
        ccDialog.DefaultSeedFileId = NATIVE_SEED_FILE_ID_NEW;
        ccDialog.UserDefaultDialogId = CUSTOM_TEMPLATE_FILE_LIST_ID;
        ccDialog.DefaultDirectory = "_DGNDIR";
        ccDialog.DirectoryCfgVar = "MS_DEF";

        // The template name may be the file taken from the command line. "site.dwg" makes the
        // dialog filter "*.dwg", while a null or any other name gives "*.dgn".
        if ((null != defaultTemplateFilename) &&
            Utilities.IsAutoCadDesignFile (defaultTemplateFilename))
        {
          ccDialog.DefaultFilter = "*.dwg";
        }
        else
        {
          ccDialog.DefaultFilter = "*.dgn";
        }
        // The dialog is shown again while the result stays Ignored. Cancel leaves the loop, and
        // Handled calls CreateFromSeed, which returns Ignored for a missing seed or a failed
        // upload and so brings the dialog back. Any other dialog result also reshows it.
        while (eFileOpenPreprocess.Ignored == retVal)
        {
          // Clears the documents returned by the previous pass, so a reshown dialog does not carry
          // them over.
          ccDialog.ReturnedSPManagedDocuments.Clear();
          eDialogResult res = ccDialog.ShowDialog();
          if (eDialogResult.Canceled == res)
          {
            break;
          }
          else if (eDialogResult.Handled == res)
          {
            originalSPMgdDoc = ccDialog.ReturnedSPManagedDocument;
            SPManagedDocument seedSPManagedDocument = ccDialog.ReturnedSeedSPManagedDocument;

            retVal = CreateFromSeed(originalSPMgdDoc, seedSPManagedDocument, ccDialog.UserDefaultDialogId);
          }
        }
      }
      catch (LockRequiredException lrEx)
      {
          // A lock conflict is shown as information rather than as an error, and the flow ends as
          // Ignored.
          StartPointMessageBox.Show(lrEx.Message, Utilities.GetLocalizedString("Caption_Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
        retVal = eFileOpenPreprocess.Ignored;
      }
      catch (FileTransferCancelException)
      {
        retVal = eFileOpenPreprocess.Ignored;
      }
      catch (Exception ex)
      {
        Log.DisplayMessage(ex.Message);
        // originalSPMgdDoc lets the message name the server file. It is still null when the
        // failure comes before the dialog has returned a document.
        HandleExceptions(originalSPMgdDoc, "Error_MSFileNew", ex);
        retVal = eFileOpenPreprocess.Ignored;
      }
      finally
      {
        // Runs on every path, including cancel and exceptions, so the dialog is disposed whenever
        // it implements IDisposable.
        if (null != ccDialog)
        {
          // if ccDialog is disposable - dispose of and null it
          IDisposable ccDisp = ccDialog as IDisposable;
          if (null != ccDisp)
          {
            ccDisp.Dispose();
          }
        }

        Log.EndFunction("SharePointNew");
      }

      return retVal;
    }

    /// <summary>
    /// Post-save-as hook that maps the native document to its managed counterpart. It returns the
    /// first non-zero code from UploadNewDocument or PutEx, and 0 otherwise, including when the
    /// document is not managed here or an exception is caught.
    /// </summary>
    public static unsafe Int32 MSFileSaveAsPost(SPDocument* DMDocumentP)
    {
      int retVal = 0;

      Log.BeginFunction ("MSFileSaveAsPost");

      SPManagedDocument spmgdDoc = global::Module1.GetSPManagedDocument (DMDocumentP);
      MSDocumentFetchMode fetchMode = MSDocumentFetchMode.UpdateRefFiles;
      bool bPrinting = false;
      // Target format of the active model's file. The Print format means this save-as produces
      // print output, and in that case no local copy is fetched back.
      DgnFileFormatType fileFormat = (DgnFileFormatType) global::Module1.dgnFileObj_getTargetFormat (global::Module1.mdlModelRef_getDgnFile (global::Module1.mdlModelRef_getActive ()));
      if (DgnFileFormatType.Print == fileFormat)
      {
        bPrinting = true;
      }

      try
      {
        if (null != spmgdDoc)
        {
          // Default fetch mode for a pushed document; it switches to RefreshOnSave below when the
          // file must be reopened read-only.
          fetchMode = MSDocumentFetchMode.RefreshForAttach;

          switch (spmgdDoc.DocumentCreateState)
          {
            case MSDocumentState.NonEC:
              {
                retVal = spmgdDoc.UploadNewDocument();
                if (0 != retVal)
                {
                  return retVal;
                }

                // For server version 3 or higher, a document that requires check-out is checked in
                // as a minor version right after upload and, unless printing, checked out again
                // for editing. ServerVersion comes from OpenRepositoryConnection.
                if (3 <= (int)MSSession.ServerVersion &&
                    true == spmgdDoc.RequireCheckOut)
                {
                  spmgdDoc.CheckInType = eCheckInType.MinorCheckIn;
                  spmgdDoc.PutEx(MSDocumentPutMode.CheckIn);

                  if (false == bPrinting)
                  {
                    spmgdDoc.FetchEx(MSDocumentFetchMode.Edit, 0);
                  }
                }

                if (false == spmgdDoc.IsExported)
                {
                  // A non-zero usedAsRef means the saved file is attached as a reference. It is
                  // fetched back with RefreshOnSave and the session becomes read-only, as happens
                  // for a view-only redline session.
                  Byte flag = DMDocumentP->usedAsRef;
                  if (0 != flag)
                  {
                    fetchMode = MSDocumentFetchMode.RefreshOnSave;
                    MSSession.SetMSReadOnlyMode(1);
                  }
                  else if (MSSession.isRedlineMode && eRedLineInterfaceInfo.VIEWONLY == MSSession.RedLineInterfaceInfo)
                  {
                    fetchMode = MSDocumentFetchMode.RefreshOnSave;
                    MSSession.SetMSReadOnlyMode(1);
                  }

                  if (false == bPrinting)
                  {
                    spmgdDoc.FetchEx(fetchMode, 0);
                  }
                }
              }
              break;

            // Reference-type documents are not pushed after a save-as.
            case MSDocumentState.FederatedMrfRef:
            case MSDocumentState.SourceControlRef:
              break;

            case MSDocumentState.EC:
              {
                // A document that is not exported gets a plain Put and is then fetched back. An
                // exported one is checked in as a minor version and is not fetched.
                if (false == spmgdDoc.IsExported)
                {
                  fetchMode = MSDocumentFetchMode.RefreshForAttach;
                  retVal = spmgdDoc.PutEx(MSDocumentPutMode.Put);
                  if (0 != retVal)
                  {
                    return retVal;
                  }

                  if (MSSession.isRedlineMode && eRedLineInterfaceInfo.VIEWONLY == MSSession.RedLineInterfaceInfo)
                  {
                    fetchMode = MSDocumentFetchMode.RefreshOnSave;
                  }

                  // now fetch the new file
                  if (false == bPrinting)
                  {
                    spmgdDoc.FetchEx(fetchMode, 0);
                  }
                }
                else
                {
                  spmgdDoc.CheckInType = eCheckInType.MinorCheckIn;
                  retVal = spmgdDoc.PutEx(MSDocumentPutMode.CheckIn);
                  if (0 != retVal)
                  {
                    return retVal;
                  }
                }
                // The session's design-file list is keyed by lowercased local file name, so
                // "C:\\W\\A.dgn" is looked up as "c:\\w\\a.dgn" and removed after an EC save-as.
                if (MSSession.DesignFilesList.ContainsKey(spmgdDoc.LocalFilename.ToLower()))
                {
                  MSSession.DesignFilesList.Remove(spmgdDoc.LocalFilename.ToLower() );
                }
              }
              break;

          }
        }
      }
      catch (FileTransferCancelException)
      {
      }
      catch (Exception ex)
      {
        Log.DisplayMessage(ex.ToString());
        // Cancelled transfers pass silently, and other errors are shown with the server file name.
        // retVal is still 0 here, because every non-zero code has already been returned.
        HandleExceptions(spmgdDoc, "Error_MSFileSaveAs", ex);
      }
      Log.EndFunction("MSFileSaveAsPost");
      return retVal;
    }

    /*--------------------------------------------------------------------------+
          Function : MSFileUpload
    +--------------------------------------------------------------------------*/
    public static int MSFileUpload(SPManagedDocument DMManagedDocumentP, bool requiredCheckOut)
    {
      // Uploads a new document and, when requiredCheckOut is true and the upload returned 0,
      // fetches it for editing. The upload's non-zero code is returned unchanged, and a null
      // document or a caught exception gives 0.
      int retVal = 0;
      Log.BeginFunction("MSFileUpload");
      try
      {
        if (null != DMManagedDocumentP)
        {
          retVal = DMManagedDocumentP.UploadNewDocument();
          if (0 != retVal)
          {
            return retVal;
          }

          if (requiredCheckOut)
          {
            DMManagedDocumentP.FetchEx(MSDocumentFetchMode.Edit, 0);
          }
        }
      }
      catch (FileTransferCancelException)
      {
      }
      catch (Exception ex)
      {
        Log.DisplayMessage(ex.ToString());
        HandleExceptions(DMManagedDocumentP, "Error_MSFileUpload", ex);
      }
      Log.EndFunction("MSFileUpload");
      return retVal;
    }

    /*--------------------------------------------------------------------------+
          Function : MSPrintToFilePost
    +--------------------------------------------------------------------------*/
    public static unsafe Int32 MSPrintToFilePost(Int32 type, mswindow* plotWindowP)
    {
      // Commits the pending print document after print-to-file. It returns the code of the first
      // failing upload or put, and 0 when nothing is pending, when all calls succeed or when an
      // exception is caught.
      int retVal = 0;

      Exception exception = null;
      Log.BeginFunction("MSPrintToFilePost");
      try
      {
          int result = 0;
          // Nothing is done unless a print document was set through TempPrintSPManagedDocument
          // beforehand.
          if (null != m_tempPrintSPManagedDocument)
          {
            switch (m_tempPrintSPManagedDocument.DocumentCreateState)
            {
              case MSDocumentState.NonEC:
                {
                  // Upload the document, post put by source control provider calls the required
                  // providers in SourceControlEnablerProvider.
                  result = m_tempPrintSPManagedDocument.UploadNewDocument();
                  if (0 != result)
                  {
                    return result;
                  }

                  // Same server-version rule as in save-as, except that nothing is fetched back,
                  // since this is print output.
                  if (3 <= (int)MSSession.ServerVersion &&
                      true == m_tempPrintSPManagedDocument.RequireCheckOut)
                  {
                    m_tempPrintSPManagedDocument.CheckInType = eCheckInType.MinorCheckIn;
                    m_tempPrintSPManagedDocument.PutEx(MSDocumentPutMode.CheckIn);
                  }

                  break;
                }
              case MSDocumentState.FederatedMrfRef:
              case MSDocumentState.SourceControlRef:
                break;
              case MSDocumentState.EC:
                {
                    // Commit the file.
                    result = m_tempPrintSPManagedDocument.PutEx(MSDocumentPutMode.Put);
                    if (0 != result)
                    {
                        return result;
                    }

                    // Each put's failure is returned at once, before the field below is cleared.
                    result = m_tempPrintSPManagedDocument.PutEx(PRINT_FINAL_PUT_MODE);
                    if (0 != result)
                    {
                        return result;
                    }

                    break;
                }
            }

            // Reached only when the switch finishes. A failing call or an exception keeps the
            // field set to this document.
            m_tempPrintSPManagedDocument = null;
          }
      }
      catch (FileTransferCancelException)
      {
        Log.Info("Caught FileTransferCancelException");
      }
      catch (Exception ex)
      {
        exception = ex;
        Log.Error(string.Format("MSPrintToFilePost caught exception: {0}\n{1}",
                                exception.GetType().FullName, exception.ToString()));
        HandleExceptions(m_tempPrintSPManagedDocument, "Error_MSPrintToFile", exception);
      }
      finally
      {
        Log.EndFunction("MSPrintToFilePost");
      }

      return retVal;
    }

    /// <summary>
    /// Shows the folder dialog and returns the native moniker of the chosen folder, or null when
    /// the dialog is not Handled. *bFolderOpenAborted is written only when an exception is caught.
    /// </summary>
    public static unsafe MSFolderMoniker* MSFolderOpen(bool* bFolderOpenAborted, MSDocumentOpenDialogParams* @params, int attributes,
                                                       char* basePath, MSDocumentOpenMode openMode)
    {
      SPManagedFolder spMgdFolder = null;

      Exception exception = null;
      Log.BeginFunction("MSFolderOpen");
      FolderOpenDialog dialog;
      MSFolderMoniker* folderMoniker = null;
      try
      {
        dialog = new FolderOpenDialog(@params, attributes, openMode);
        if (eDialogResult.Handled == dialog.ShowDialog())
        {
          spMgdFolder = dialog.ReturnedSPManagedFolder;
          if ( null != spMgdFolder)
          {
            MSSession.AddSPFolderToList(spMgdFolder);
          }
          // Built with the native manager from InitializeGlobals. It is requested even when the
          // dialog returned no folder, in which case null is passed.
          folderMoniker = global::Module1.GetSPFolderMoniker (m_SPDocumentManager, spMgdFolder);
        }
      }
      catch ( Exception fileOpenException )
      {
        exception = fileOpenException;
        *bFolderOpenAborted = true;
        Log.DisplayMessage(exception.ToString());
        HandleExceptions(null, "Error_MSFolderOpen", exception);
      }

      Log.EndFunction("MSFolderOpen");
      return folderMoniker;
    }

    /*--------------------------------------------------------------------------+
            Function : NavigatorPublishProtectedDgnFile
    +--------------------------------------------------------------------------*/
    public static unsafe eFileOpenPreprocess NavigatorPublishProtectedDgnFile(sbyte* fullLocalFilename, fileopenparams* fopenParamsP)
    {
      // The result is Ignored outside integrated mode and Canceled in a captive environment;
      // otherwise it stays Ignored.
      eFileOpenPreprocess retVal = eFileOpenPreprocess.Ignored;

      Log.BeginFunction("NavigatorPublishProtectedDgnFile");

      DebugUtils.DumpFopenParams(fopenParamsP);

      if (!MSSession.InIntegratedMode())
      {
        return eFileOpenPreprocess.Ignored;
      }

      if (MSSession.InCaptiveEnvironment())
      {
        retVal = eFileOpenPreprocess.Canceled;
      }

      try
      {
      }
      catch (FileTransferCancelException)
      {
        return retVal;
      }
      catch (Exception ex)
      {
        Log.DisplayMessage(ex.ToString());
        HandleExceptions(null, "Error_NavigatorPublishProtectedDgnFile", ex);
        return retVal;
      }

      Log.EndFunction("NavigatorPublishProtectedDgnFile");
      return retVal;
    }

    /// <summary>
    /// Key-in handler. When connected it opens the organizer over the session's design files, so
    /// the user's check-in choices are stored in SelectedFilesList; otherwise it reports that the
    /// destination is unreachable.
    /// </summary>
    public static void SessionFileManager(String unparsed)
    {
      Exception ex = null;
      string msg = null;

      try
      {
          Log.BeginFunction("StartPointUstationHooks::SessionFileManager");

          if (IsConnected())
          {
              ShowOrganizer(MSSession.DesignFilesList, eOrganizerEventTrigger.SessionFileManager);
          }
          else
          {
              // With no connection yet, the null-conditional operator yields null and
              // string.Format renders it as an empty location.
              msg = string.Format(
                  Utilities.GetLocalizedString("General_TargetDestinationUnreachable")
                  , CurrentRepositoryConnection?.RepositoryIdentifier.Location);
              StartPointMessageBox.Show(msg);
          }

          Log.EndFunction("StartPointUstationHooks::SessionFileManager");
      }
      catch (FileTransferCancelException)
      {
      }
      catch (Exception exception)
      {
          ex = exception;

          Log.DisplayMessage(ex.ToString());
          // Errors here are shown directly with their message rather than through
          // HandleExceptions, so no file name is added.
          StartPointMessageBox.Show(ex.Message, Utilities.GetLocalizedString("Caption_Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
      }

    }

    /*--------------------------------------------------------------------------+
            Process Name            : Function : WorkspaceDialog
    +--------------------------------------------------------------------------*/
    public void WorkspaceDialog()
    {
      // A separate MSWorkspace instance, not the one behind CurrentMSWorkspace.
      MSWorkspace workspace = new MSWorkspace();
      workspace.ShowDialogIfNeeded();
    }
    /*--------------------------------------------------------------------------+
            Process Name            : Function : Properties
    +--------------------------------------------------------------------------*/
    public static void Properties(string unparsed)
    {
      Log.BeginFunction("StartPointUstationHooks::Properties");

      // When CheckForActiveReferenceMode(true) reports true, no properties are shown.
      if (MSSession.CheckForActiveReferenceMode(true))
      {
        return;
      }

      if (ECOMProvider.IsConnected())
      {
        // Properties shown are those of the session's active managed document.
        SPManagedDocument spMgdDesignDoc = CurrentMSSession.ActiveSPManagedDocument;
        DocumentPropertiesDialog propertiesDialog = DocumentPropertiesDialog.Get();

        propertiesDialog.BuildAndShowDialog(spMgdDesignDoc, false);
      }
      else
      {
        StartPointMessageBox.Show(string.Format(Utilities.GetLocalizedString("General_TargetDestinationUnreachable")
                                                , CurrentRepositoryConnection?.RepositoryIdentifier.Location));
      }

      Log.EndFunction("StartPointUstationHooks::Properties");
    }

    /*--------------------------------------------------------------------------+
            Function : Purge
    +--------------------------------------------------------------------------*/
    public static void Purge(string unparsed)
    {
    }

    /// <summary>
    /// Help: shows the add-in's key-ins, or the one named after "help".
    /// </summary>
    public static void Help(string unparsed)
    {
      Log.BeginFunction("StartPointUstationHooks::Help");
      // "help  fetch " shows the topic "fetch" after Trim, and a null or empty argument shows the
      // general text. A whitespace-only argument is not empty, so it formats the topic with an
      // empty name.
      StartPointMessageBox.Show(string.IsNullOrEmpty(unparsed) ? Utilities.GetLocalizedString("General_Help")
                                                               : string.Format(Utilities.GetLocalizedString("Format_HelpTopic"), unparsed.Trim()),
                                Utilities.GetLocalizedString("Caption_Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
      Log.EndFunction("StartPointUstationHooks::Help");
    }

    /// <summary>
    /// Opens the organizer over the documents; the checked-out ones are offered for check-in, the
    /// active design file's as the active document. The documents OK collects join the session's
    /// selected files with the chosen option, type and comment.
    /// </summary>
    public static void ShowOrganizer(Dictionary<string, SPManagedDocument> documents, eOrganizerEventTrigger eventTrigger)
    {
      // A document that is both checked out to the user and active lands in both dictionaries. The
      // third dictionary passed to the dialog is always empty.
      Dictionary<string, SPManagedDocument> checkedOutItems = new Dictionary<string, SPManagedDocument>();
      Dictionary<string, SPManagedDocument> activeItems = new Dictionary<string, SPManagedDocument>();
      SPManagedDocument activeDoc = CurrentMSSession.ActiveSPManagedDocument;
      if (null != documents)
      {
        foreach (KeyValuePair<string, SPManagedDocument> item in documents)
        {
          if (item.Value.IsCheckedOutToCurrentUser())
            checkedOutItems.Add(item.Key, item.Value);
          if (item.Value == activeDoc)
            activeItems.Add(item.Key, item.Value);
        }
      }
      SessionFileManagerDialog organizer = new SessionFileManagerDialog(Utilities.GetLocalizedString("Title_Organizer"), checkedOutItems,
                                                                        activeItems, new Dictionary<string, SPManagedDocument>(), eventTrigger);
      // OrganizerDisplayed is true only while the dialog is up, and the finally clears it even if
      // ShowDialog throws. Any result other than OK returns without touching SelectedFilesList.
      MSSession.OrganizerDisplayed = true;
      try
      {
        if (DialogResult.OK != organizer.ShowDialog())
          return;
      }
      finally
      {
        MSSession.OrganizerDisplayed = false;
      }
      if (null == MSSession.SelectedFilesList)
        MSSession.SelectedFilesList = new Dictionary<string, SPManagedDocument>();
      foreach (KeyValuePair<string, SPManagedDocument> item in organizer.SelectedItems)
      {
        item.Value.CheckInWhenClosed = organizer.CheckInOption;
        item.Value.CheckInType = organizer.CheckInType;
        item.Value.CheckInComment = organizer.CheckInComment;
        // The indexer overwrites an entry with the same key, so a later organizer run replaces
        // earlier choices instead of throwing on a duplicate.
        MSSession.SelectedFilesList[item.Key] = item.Value;
      }
    }

    /// <summary>
    /// Acts on each of the documents with the option chosen for it in the organizer: check in,
    /// update the server copy (also for leave checked out) or undo the check-out.
    /// </summary>
    private static void CommitCheckInAction(Dictionary<string, SPManagedDocument> documents)
    {
      if (null == documents)
        return;
      foreach (SPManagedDocument spMgdDoc in documents.Values)
      {
        // LeaveCheckedOut and UpdateServerCopy both put with UpdateTemp. Any other option value
        // leads to no put.
        switch (spMgdDoc.CheckInWhenClosed)
        {
          case eCheckInOption.CheckIn:
            spMgdDoc.PutEx(MSDocumentPutMode.Commit);
            break;
          case eCheckInOption.LeaveCheckedOut:
          case eCheckInOption.UpdateServerCopy:
            spMgdDoc.PutEx(MSDocumentPutMode.UpdateTemp);
            break;
          case eCheckInOption.UndoCheckOut:
            spMgdDoc.PutEx(MSDocumentPutMode.Discard);
            break;
        }
      }
    }

    /// <summary>
    /// After a save as, the references of the active model are made relative to its new place;
    /// queryChange asks the user about each one.
    /// </summary>
    private static unsafe void MakeRefsRelative()
    {
      // Passes queryChange to the native call as a function pointer, so each reference is
      // confirmed through a message box.
      global::Module1.mdlRefFile_makeAllRelative(global::Module1.mdlModelRef_getActive(), (void*)Marshal.GetFunctionPointerForDelegate(s_queryChange));
    }

    unsafe delegate bool QueryChangeFunction(int* doChange, sbyte* relativePath, referenceFile* refP);
    /// <summary>
    /// The static readonly field keeps the delegate reachable, so the garbage collector cannot
    /// reclaim it while native code holds the pointer from GetFunctionPointerForDelegate.
    /// </summary>
    static readonly unsafe QueryChangeFunction s_queryChange = new QueryChangeFunction(queryChange);

    /// <summary>
    /// Creates the new library document from the seed: the seed's local copy becomes the new
    /// file, which is uploaded and added to the session.
    /// </summary>
    private static eFileOpenPreprocess CreateFromSeed(SPManagedDocument newSPMgdDoc, SPManagedDocument seedSPMgdDoc, int dialogId)
    {
      // Any missing input gives Ignored, which makes SharepointNew show its dialog again. The
      // seed's local file must exist before anything is copied.
      if (null == newSPMgdDoc || null == seedSPMgdDoc || !File.Exists(seedSPMgdDoc.LocalFilename))
        return eFileOpenPreprocess.Ignored;
      newSPMgdDoc.EnsureLocalDirectoryExists();
      // Overwrite is true, so a file already at the new local path is replaced by the seed's copy.
      File.Copy(seedSPMgdDoc.LocalFilename, newSPMgdDoc.LocalFilename, true);
      // A non-zero upload code gives Ignored, and the document is then not added to the session.
      if (0 != newSPMgdDoc.UploadNewDocument())
        return eFileOpenPreprocess.Ignored;
      MSSession.AddSPManagedDocumentToList(newSPMgdDoc);
      return eFileOpenPreprocess.Created;
    }

    /// <summary>
    /// Reads the command line; a workspace dialog or a new library document is started when it
    /// asks for one.
    /// </summary>
    private unsafe int ProcessCommandLineArgs(string[] commandLine)
    {
      string cmdLineFilename = null;
      string defaultLocation = null;
      bool bNew = false, bView = false, bShowWorkspaceDialog = false;
      // A null command line becomes an empty array, so the parser's loop runs zero times. The
      // locals are passed by address as the parser's out flags.
      ParseCommandLineArguments(commandLine ?? new string[0], ref cmdLineFilename, ref defaultLocation, &bNew, &bView, &bShowWorkspaceDialog);
      // The workspace dialog comes before the new-document flow. cmdLineFilename doubles as the
      // template name, so "-im=new" together with "seed.dwg" opens the dialog with the dwg filter.
      if (bShowWorkspaceDialog)
        WorkspaceDialog();
      if (bNew)
        SharepointNew(defaultLocation, cmdLineFilename);
      // Always 0; the result of SharepointNew is not passed on.
      return 0;
    }

    public static bool IsConnected()
    {
      return ECOMProvider.IsConnected();
    }

    /// <summary>
    /// On failure this sets the license-disabled flag and returns 32768, the value Login checks
    /// for.
    /// </summary>
    public static int CheckLicense(Bentley.ECSystem.Session.ECSession pSession)
    {
      if (!Bentley.MicroStation.StartPoint.Licensing.CheckLicense(pSession))
      {
        m_bIsLicenseDisabled = true;
        return 32768;
      }

      return 0;
    }

    /// <summary>
    /// Connects only when not already connected, so an existing connection leaves
    /// CurrentRepositoryConnection as it was. The license is checked either way, and integrated
    /// mode is switched on only after both steps succeed. An empty location opens without a
    /// location.
    /// </summary>
    public static int Login(string location)
    {
      int retVal = 0;
      Exception exception = null;
     
      try
      {
        // Connect to sharepoint if it is not connected already.
        if (false == IsConnected())
        {
          CurrentRepositoryConnection = OpenRepositoryConnection(location, "Bentley.ECOM.SharePointProvider");
          if (null == CurrentRepositoryConnection)
          {
             return 32768;
          }
        }

        if (32768 == CheckLicense(ECOMProvider.CurrentECSession))
        {
          return 32768;
        }

        MSSession.IntegratedMode = eIntegratedMode.SharePoint;

        retVal = 0;  //http success.
      }
      catch (Exception ex)
      {
        exception = ex;
        // "Login" is used as the localization key for the error caption.
        HandleExceptions(null, "Login", exception);
          retVal = 32768; //using http error because this method is specified in the .config file to start an mdl application.
      }

      return retVal;
    }
	
	/// <summary>
	/// Starts another host process with the current worker mode and waits for it to end. Only an
	/// exact, case-sensitive "debug" runs it under the IDE executable.
	/// </summary>
	public static void TestWorkerMode(string location)
    {
      Log.BeginFunction("StartPointUstationHooks::TestWorkerMode");

      int workerMode = Convert.ToInt32 (global::Module1.mdlSystem_getWorkerMode());

      string configVar;
      int testWorkerMode = workerMode;
      // Worker mode 1, for example, gives the quoted single argument "-ws_USTN_WORKERMODE=1".
      configVar = "\"-ws_USTN_WORKERMODE=" + testWorkerMode + "\"";

      string ustnEXE = "c:\\_dev\\out811\\Mstn\\Bentley\\MicroStation\\ustation.exe ";
      string devEnvEXE = "C:\\VisualStudio2005\\Common7\\IDE\\devenv.exe";

      ProcessStartInfo startInfo = new ProcessStartInfo();
      if (0 == String.Compare(location, "debug", false))
      {
        startInfo.FileName = devEnvEXE;
        startInfo.Arguments = ustnEXE + " " + configVar;
      }
      else
      {
        startInfo.FileName = ustnEXE;
        startInfo.Arguments = configVar;
      }

      // With shell execution off, FileName is started directly as an executable.
      startInfo.UseShellExecute = false;

      Process myProcess = Process.Start(startInfo);
      // Blocks the calling thread until the child process exits.
      myProcess.WaitForExit();

      Log.EndFunction("StartPointUstationHooks::TestWorkerMode");
    }

    // new file state
    public static void WorkflowStart(String unparsed)
    {
     Log.BeginFunction("StartPointUstationHooks::WorkflowStart");
     Log.EndFunction("StartPointUstationHooks::WorkflowStart");
   }

    public static void WorkflowTasks(string unparsed)
    {
     Log.BeginFunction("StartPointUstationHooks::WorkflowTasks");
     Log.EndFunction("StartPointUstationHooks::WorkflowTasks");
   }

    public static void WorkflowModify(string unparsed)
    {
     Log.BeginFunction("StartPointUstationHooks::WorkflowModify");
     Log.EndFunction("StartPointUstationHooks::WorkflowModify");
   }

    public static void WorkflowStatus(string unparsed)
    {
     Log.BeginFunction("StartPointUstationHooks::WorkflowStatus");
     Log.EndFunction("StartPointUstationHooks::WorkflowStatus");
   }

    /*--------------------------------------------------------------------------+
              Function : UserHasCreateRights
    +--------------------------------------------------------------------------*/
    public static bool UserHasCreateRights()
    {
      bool retVal = true;
      return retVal;
    }

    /*--------------------------------------------------------------------------+
      Function : IsIntegratedDialog
    +--------------------------------------------------------------------------*/
    public static unsafe bool IsIntegratedDialog(fileopenparams* fopenParamsP)
    {
      // Null parameters give false without any logging.
      bool retVal = false;

      if (null != fopenParamsP)
      {
        Log.DisplayMessage("IsIntegratedDialog");
        // DialogTitle is read as a null-terminated UTF-16 string.
        Log.DisplayMessage (string.Format("  DialogTitle  :{0}", new string ((char*)fopenParamsP->DialogTitle)));
        int dialogID = fopenParamsP->DialogId;
        Log.DisplayMessage (string.Format("  DialogId     :{0}", dialogID.ToString()));
        int defFileId = fopenParamsP->DefaultFileId;
        Log.DisplayMessage (string.Format("  Def File Id  :{0}", defFileId.ToString()));

        int theDialogId = fopenParamsP->DefaultFileId;
        // A zero id gives false without asking the session.
        if (0 != theDialogId)
        {
          retVal = MSSession.IsIntegratedDialog (theDialogId);
        }
      }

      return retVal;
    }

    /*--------------------------------------------------------------------------+
              Function : InitializeGlobals
    +--------------------------------------------------------------------------*/
    public unsafe void InitializeGlobals()
    {
      // Fresh session and empty file and folder lists replace any earlier ones, so a second call
      // drops every document tracked before it.
      m_currentMSSession = new MSSession();
      MSSession.DesignFilesList = new Dictionary<string, SPManagedDocument>();
      MSSession.FolderList = new Dictionary<string, String>();

      // The transfer dialog delays are set only when the host runs with graphics.
      if (!MSSession.RunningInNonGraphicsMode())
      {
        InitializeTransferDialog();
      }

      PerfTestLogFile.Initialize();

      m_currentMSWorkspace = new MSWorkspace();

      // Unmanaged block sized for the native manager, which ConstructSPDocumentManager builds in
      // place with the current task id. isConstructed is set only after that call returns, so a
      // throw frees the block in the finally, while on success the block is kept until Cleanup.
      SPDocumentManager* spDocMgr = (SPDocumentManager*)Marshal.AllocHGlobal(sizeof(SPDocumentManager));
      bool isConstructed = false;
      try
      {
        if (null == spDocMgr)
        {
          m_SPDocumentManager = null;
        }
        else
        {
          m_SPDocumentManager = global::Module1.ConstructSPDocumentManager(spDocMgr, global::Module1.mdlSystem_getCurrTaskID());
        }
        isConstructed = true;
      }
      finally
      {
        if (!isConstructed)
        {
          Marshal.FreeHGlobal((IntPtr)spDocMgr);
        }
      }

      // Registered with the host only after construction has completed.
      global::Module1.MSDocumentManager_SetManager((MSDocumentManager*)m_SPDocumentManager);

      m_userPreferences = new UserPreferences();
      // The preferences file is the local user application-data folder, a backslash, and
      // UsersPrefFilename.
      UserPreferences.InitializeDOM(Bentley.General.Switchboard.StandardFileLocations.LocalUserApplicationDataPath + "\\" + UsersPrefFilename);
    }

    public void InitializeTransferDialog()
    {
        // Both delays are taken from session settings.
        TransferProgressManager.OpenDelay = MSSession.TransferDialogOpenDelay;
        TransferProgressManager.CloseDelay = MSSession.TransferDialogCloseDelay;
    }

	/*--------------------------------------------------------------------------+
            Function : IsSharePointProviderConfigured
    +--------------------------------------------------------------------------*/
    public static bool IsSharePointProviderConfigured()
    {
      // When the provider is missing, the configuration error is shown and the same flag is
      // returned to the caller.
      bool isSPProviderConfigured = ECOMProvider.IsSharePointProviderConfigured();

      if (false == isSPProviderConfigured)
      {
        string toBeDisplayed =
              "Could not find the Bentley.ECOM.SharePointProvider" + "\n" +
              "Make sure that the Bentley.ECOM.SharepointProvider" + "\n" +
              " is properly defined in ustation.exe.config";

        StartPointMessageBox.Show(toBeDisplayed, "Configuration Error", MessageBoxButtons.OK);
      }

      return isSPProviderConfigured;
    }

    /// <summary>
    /// Releases the statics that InitializeGlobals set up. CloseAll runs while the native manager
    /// is still in place, and only then is its memory freed. Nulling the pointer makes a second
    /// Cleanup pass IntPtr.Zero, for which FreeHGlobal does nothing.
    /// </summary>
    public unsafe void Cleanup()
    {
      m_currentMSSession = null;

      m_currentMSWorkspace = null;

      global::Module1.MSDocumentManager_CloseAll();

      Marshal.FreeHGlobal((IntPtr)m_SPDocumentManager);
      m_SPDocumentManager = null;
    }

    /*--------------------------------------------------------------------------+
            Function : HandleExceptions
    +--------------------------------------------------------------------------*/
    public static void HandleExceptions(SPManagedDocument errorDocument, String functionName, Exception exception)
    {
      // functionName is the localization key for the caption, such as "Error_MSFileSaveAs". In the
      // file-name format, literal backslash-n pairs are turned into real line breaks, and its
      // placeholders take the exception message and then the server file name.
      string msg;
      if (null != errorDocument && errorDocument.ServerFilename != null)
      {
        msg = string.Format(Utilities.GetLocalizedString("Format_ExceptionWithFileName").Replace("\\n", "\n")
                            , exception.Message, errorDocument.ServerFilename);
      }
      else
      {
        msg = exception.Message;
      }

      StartPointMessageBox.Show(msg, Utilities.GetLocalizedString(functionName), MessageBoxButtons.OK, MessageBoxIcon.Error);
    }


    #region Native Function Callbacks

    /// <summary>
    /// Native callback, run once per reference. Yes leaves *doChange as the caller set it and No
    /// writes 0 to it. Only Cancel returns true, and every other answer returns false to the native
    /// caller.
    /// </summary>
    public static unsafe bool queryChange(int* doChange, sbyte* relativePath, referenceFile* refP)
    {
      // The prompt shows the reference id, its current file name and the proposed relative path.
      DialogResult result = StartPointMessageBox.Show(string.Format(Utilities.GetLocalizedString("Alert_ReferenceFile_MakeRelative")
                                                        , Convert.ToString ( refP->referenceID)
                                                        , new string (refP->fileName)
                                                        , new string ((char *) relativePath)),
                                        Utilities.GetLocalizedString("Caption_Alert"),
                                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
      if (DialogResult.No == result)
      {
        *doChange = 0;
      }
      else if (DialogResult.Cancel == result)
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// Looks up the reference attachment by element id in the owning model's cache and writes its
    /// element descriptor through refAttachEdP. The result is Error when the id is not found or
    /// when mdlElmdscr_getByElemRef returns 0, and Success otherwise.
    /// </summary>
    public static unsafe int reference_locateAttachElemDescr(msElementDescr** refAttachEdP, ulong refAttachElemID, DgnModelRef* owningModelRef)
    {
      IElementRef* refAttachElemRef = global::Module1.dgnCache_findElemByID(global::Module1.mdlModelRef_getCache(owningModelRef), refAttachElemID);
      if (null != refAttachElemRef)
      {
        BentleyStatus status;
        if (0 == global::Module1.mdlElmdscr_getByElemRef(refAttachEdP, refAttachElemRef, owningModelRef, 0, 0))
        {
          status = BentleyStatus.Error;
        }
        else
        {
          status = BentleyStatus.Success;
        }

        return (int)status;
      }

      return (int)BentleyStatus.Error;
    }

    /*--------------------------------------------------------------------------+
          Method Name       : SystemFileSave
    +--------------------------------------------------------------------------*/
    public static unsafe void SystemFileSave(global::ProcessChangesWhen when, global::DgnFileChangesFlag changesFlag, global::DgnSaveReasons reason, double timestamp, DgnFile* fileP)
    {
    }


    /*--------------------------------------------------------------------------+
            Function : SystemFileSaveAs
    +--------------------------------------------------------------------------*/
    public static unsafe void SystemFileSaveAs(Int32 postSave, sbyte* destinationFileName)
    {
      Log.BeginFunction("SystemFileSaveAs");

      // Only the call after the save (postSave non-zero) makes the active model's references
      // relative; the call before the save only logs.
      if (0 != postSave)
      {
        MakeRefsRelative();
      }

      Log.EndFunction("SystemFileSaveAs");
    }

    /*--------------------------------------------------------------------------+
            Function : InputFileEditDialogPreprocess
    +--------------------------------------------------------------------------*/
    public static unsafe int InputFileEditDialogPreprocess(void* tmp, fileeditparams* pFileEditParams, void* tmp1)
    {
      Log.BeginFunction("InputFileEditDialogPreprocess");
      // Returns 2 in a captive environment and 0 otherwise.
      int retVal = 0;

      if (MSSession.InCaptiveEnvironment())
      {
        retVal = 2;
      }

      if (null == pFileEditParams)
      {
        return retVal;
      }

      if (!MSSession.InIntegratedMode())
      {
        return retVal;
      }

      const uint FILEEDITPARAM_FLAG_READONLY = 1 << 8;

      if (0 == ((pFileEditParams->Flags) & FILEEDITPARAM_FLAG_READONLY))
      {
        return retVal;
      }
      Log.EndFunction("InputFileEditDialogPreprocess");
      return retVal;
    }

    /*--------------------------------------------------------------------------+
            Function : UnloadedHandler
    +--------------------------------------------------------------------------*/
    public static void UnloadedHandler(AddIn sender, AddIn.UnloadedEventArgs eventArgs)
    {
      // Unload order: documents are put first, then preferences are saved, the result collections
      // are disposed, and MSDocumentManager_CloseAll runs last.
      Log.BeginFunction("UnloadedHandler");
      
      // put out any checked out files.
        if (eCheckinOpt.UNKNOWN != MSSession.CheckinOpt &&
            eCheckinOpt.SHOWN_SFM != MSSession.CheckinOpt)
        {
            // Checkin current file....
            if (null != m_previousDocument && m_previousDocument.IsCheckOutModeSet)
            {
                m_previousDocument.CheckInType = MSSession.CheckinType_NOSFM;
                m_previousDocument.CheckInComment = string.Format(Utilities.GetLocalizedString("General_AutoCheckinComment"), ECOMProvider.GetCurrentUser());
                m_previousDocument.PutEx(MSSession.PutMode_NOSFM);
            }
        }
        else
        {
            CommitCheckInAction(MSSession.SelectedFilesList);
        }
      
      // save out the user preferences
      UserPreferences.SaveUserPreferences();
      if (null != m_userPreferences)
      {
        m_userPreferences = null;
      }

      // Each results collection is disposed only when its runtime type implements IDisposable.
      IDisposable ecPerfDisposable = ECOMProvider.SuccessResults as IDisposable;
      if (null != ecPerfDisposable)
      {
        ecPerfDisposable.Dispose();
      }

      ecPerfDisposable = ECOMProvider.FailureResults as IDisposable;
      if (null != ecPerfDisposable)
      {
        ecPerfDisposable.Dispose();
      }

      global::Module1.MSDocumentManager_CloseAll();
      Log.EndFunction("UnloadedHandler");
    }

    /*--------------------------------------------------------------------------+
            Function : SystemReferenceAttached
    +--------------------------------------------------------------------------*/
    public static unsafe Int32 SystemReferenceAttached(DgnModelRef* modelRef, int cause)
    {
      string causeString = null;
      Log.BeginFunction("SystemReferenceAttached");
      // Causes 0 to 5 map to log text; any other value leaves causeString null, and null is
      // logged.
      switch (cause)
      {
        case 0: // SYSTEM_REFATTACHED_NEW
          {
            causeString = "  cause::SYSTEM_REFATTACHED_NEW";
          }
          break;

        case 1: // SYSTEM_REFATTACHED_REATTACH
          {
            causeString = "  cause::SYSTEM_REFATTACHED_REATTACHED";
          }
          break;

        case 2: // SYSTEM_REFATTACHED_UNDONEDETACH
          {
            causeString = "  cause::SYSTEM_REFATTACHED_UNDONEDETACH";
          }
          break;

        case 3: // SYSTEM_REFATTACHED_REDONEATTACH
          {
            causeString = "  cause::SYSTEM_REFATTACHED_REDONEATTACH";
          }
          break;

        case 4: // SYSTEM_REFATTACHED_RELOADED
          {
            causeString = "  cause::SYSTEM_REFATTACHED_RELOADED";
          }
          break;

        case 5: // SYSTEM_REFATTACHED_REATTACHUNDOREDO
          {
            causeString = "  cause::SYSTEM_REFATTACHED_REATTACHUNDOREDO";
          }
          break;
      }

      Log.DisplayMessage(causeString);
      // A reload clears ReattachingRefFile and returns before the reference info is read.
      if (4 == cause) // SYSTEM_REFATTACHED_RELOADED
      {
        MSSession.ReattachingRefFile = false;
        return 0;
      }

      referenceFile* refP = global::Module1.mdlRefFile_getInfo(modelRef);

      // any redfile detach should not downloaded...
      if (null != refP && 0 != (refP->flags.MRFlags & 
          0x00000080 ))
      {
        return 0;
      }

      Log.EndFunction("SystemReferenceAttached");
      return 0;
    }

    /*--------------------------------------------------------------------------+
            Function : SystemReferenceModified
    +--------------------------------------------------------------------------*/
    public static unsafe void SystemReferenceModified(referenceFile* pOldRef, referenceFile* pNewRef, DgnModelRef* modelRef, Int32 changesWritten)
    {
      Log.BeginFunction("SystemReferenceModified");
      Log.EndFunction("SystemReferenceModified");
     }

    /*--------------------------------------------------------------------------+
            Function : SystemBatchProcessState
    +--------------------------------------------------------------------------*/
    public static void SystemBatchProcessState(global::BatchProcessing_States state)
    {
      Log.BeginFunction("SystemBatchProcessState");
      Log.EndFunction("SystemBatchProcessState");
    }

    /*--------------------------------------------------------------------------+
            Function : SystemBatchConvertState
    +--------------------------------------------------------------------------*/
    public static unsafe void SystemBatchConvertState(BatchConvert_Info* currentInfo)
    {
      Log.BeginFunction("SystemBatchConvertState");
      Log.EndFunction("SystemBatchConvertState");
    }

    public static void ExitDesignFileStateHandler(AddIn sender, EventArgs voidEventArgs)
    {
      Log.BeginFunction("ExitDesignFileStateHandler");

      Log.DisplayMessage("StartPoint: MicroStation has exited the design file state.");
      Log.EndFunction("ExitDesignFileStateHandler");
    }

    /*--------------------------------------------------------------------------+
            Function : GetSPCandidateRedFiles

            Description   : fetch the .red files that belong to the design file
    +--------------------------------------------------------------------------*/
    public static void GetSPCandidateRedFiles(SPManagedDocument spMgdDesignDoc)
    {
      // The redline directory moniker is derived from the design file's server name. A null
      // moniker means nothing is fetched.
      string spRedMoniker = Utilities.GetDefaultSPRedDirectory(spMgdDesignDoc.ServerFilename);

      if (null != spRedMoniker)
      {
        NavNode redNode = ECOMProvider.GetNodeByMoniker(spRedMoniker);
        if (null != redNode && redNode.HasChildren)
        {
          // The request excludes container nodes, and each remaining child without children of its
          // own is then tested.
          IExtendedParameters extendedParams = ExtendedParameters.Create("NonContainerNodesExclude", new object());
          // The using block disposes the pageable container even if a fetch throws, and
          // ElementsInAllPages walks every page, not just the first one.
          using (PageableContainer<NavNode> children = ECOMProvider.GetChildren(redNode, 0, extendedParams))
          {
            foreach (NavNode file in children.ElementsInAllPages)
            {
              // Each child whose label passes the candidate test against the design file's local
              // name is wrapped in a new managed document and fetched with RefreshOnSave.
              if (false == file.HasChildren && Utilities.IsValidRedLineCandidate(spMgdDesignDoc.LocalFilename, file.Label))
              {
                string redMoniker = ECOMProvider.GetMonikerByNode(file);
                SPManagedDocument redDocument = new SPManagedDocument();
                redDocument.ECFileNode = file;
                redDocument.ServerFilename = redMoniker;
                redDocument.Fetch(MSDocumentFetchMode.RefreshOnSave, 0);
              }
            }
          }
        }
      }
    }

    /*--------------------------------------------------------------------------+
            Function : RedfileDetach

            Description   : Detach redlines files
    +--------------------------------------------------------------------------*/
    public static unsafe void RedfileDetach()
    {
      // The flag is cleared first and stays false even when the detach throws. The model ref is
      // nulled in every case, so the next call skips the detach.
      MSSession.RedfileOn = false;

      try
      {
        if (null != MSSession.DefaultRedlineModelRef)
        {
          global::Module1.mdlRefFile_detach(MSSession.DefaultRedlineModelRef);
        }
      }
      catch (Exception)
      {
      }

      MSSession.DefaultRedlineModelRef = null;
    }



    public static void RedfilesCopyOut()
    {
      // The flag is set before the fetch and stays true even when the fetch fails, since that
      // exception is swallowed.
      MSSession.RedfileOn = true;

      try
      {
        SPManagedDocument spManagedDocument = StartPointUstationHooks.CurrentMSSession.ActiveSPManagedDocument;
        if (null != spManagedDocument)
        {
          GetSPCandidateRedFiles(spManagedDocument);
        }
      }
      catch (Exception)
      {
      }
    }    

    /*--------------------------------------------------------------------------+
            Function : RedfilesClean

            Description   : Cleanup on exit in MDlOn/Off redline case 
    +--------------------------------------------------------------------------*/
    public static void RedfilesClean()
    {
      MSSession.RedfileOn = false;
     }

    /*--------------------------------------------------------------------------+
            Function : OpenRepositoryConnection
    +--------------------------------------------------------------------------*/
    public static Bentley.ECSystem.Repository.RepositoryConnection OpenRepositoryConnection(string location, String ProviderID)
    {
      // Only an empty string opens without a location. A null location takes the located Open,
      // because null is not equal to "". On failure null is returned and the error is shown, and
      // Login turns that null into 32768.
      Bentley.ECSystem.Repository.RepositoryConnection conn = null;

      try
      {
        OpenRepositoryControl openRepositoryControl = new OpenRepositoryControl();
        openRepositoryControl.DisplayWorkingDirectoryLocations = true;

        openRepositoryControl.Session = ECOMProvider.CurrentECSession;

        if (location == "")
        {
          conn = openRepositoryControl.Open(ProviderID, false);
        }
        else
        {
          ConnectionInfo openRequestConnectionInfo = new ConnectionInfo();

          conn = openRepositoryControl.Open(ProviderID, false, location, openRequestConnectionInfo, true, false);
        }

        if (null != conn)
        {
            // ServerVersion changes only when the connection reports one. A stored "3", for
            // example, goes through Convert.ToInt32 to 3, the value that MSFileSaveAsPost compares
            // against.
            if (conn.ExtendedData.ContainsKey("ServerVersion"))
            {
                MSSession.ServerVersion = (eServerVersionType)Convert.ToInt32(conn.ExtendedData["ServerVersion"]);
            }
        }
      }
      catch (Exception ex)
      {
        Log.DisplayMessage(ex.Message);
        Log.DisplayMessage(ex.StackTrace);
        HandleExceptions(null, "Error_OpenRepositoryConnection", ex);
      }
      return conn;
    }

    /// <summary>
    /// Cancel returns null at once. OK with UndoCheckOut needs a confirming OK in a second message
    /// box, while a declined confirmation or any other dialog result shows the organizer again.
    /// </summary>
    public static SFMReturnInfo ShowSFM(string dialogTitle, bool allowCancel, Dictionary<string, SPManagedDocument> checkedOutItemList, Dictionary<string, SPManagedDocument> activeItemList)
    {
      OrganizerDialog oDlg = new OrganizerDialog(dialogTitle, allowCancel, checkedOutItemList, activeItemList);

      bool showDialog = false;
      do
      {
        DialogResult retVal = oDlg.ShowDialog();
        if (DialogResult.Cancel == retVal)
        {
          return null;
        }

        if (DialogResult.OK == retVal)
        {
          if (eCheckInOption.UndoCheckOut == oDlg.CheckInWhenClosed)
          {
            if (DialogResult.OK == StartPointMessageBox.Show(Utilities.GetLocalizedString("Warning_SharePoint_UndoCheckOut")
                                                            , Utilities.GetLocalizedString("Title_ConfirmUndoCheckOut")
                                                            , MessageBoxButtons.OKCancel
                                                            , MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
            {
              showDialog = true;
            }
          }
          else
          {
            showDialog = true;
          }
        }
      } while (false == showDialog);

      // Packages the dialog's selections with the chosen option, check-in type and comment.
      return (new SFMReturnInfo(oDlg.SelectedItems, oDlg.CheckInWhenClosed, oDlg.CheckInType, oDlg.checkInComment));
    }

    /// <summary>
    /// Each manager, handler and enabler is created or added only when its MSSession slot is null,
    /// so repeated calls do not register duplicates. Errors are shown, not rethrown.
    /// </summary>
    public static void RegisterSPPropertyHandler()
    {
      Exception exception = null;

      try
      {
        if (null == MSSession.fieldMgr)
        {
          MSSession.fieldMgr = BentleyECFields.ECFieldManager.Instance;
        }

        if (null == MSSession.spDocPropHandler)
        {
          MSSession.spDocPropHandler = new BentleyECFields.SPDocPropertiesHandler();
          MSSession.fieldMgr.Handlers.Add(MSSession.spDocPropHandler);
        }

        if (null == MSSession.propertyMgr)
        {
          MSSession.propertyMgr = Bentley.Properties.PropertyManager.Instance;
        }

        if (null == MSSession.spDocPropEnabler)
        {
          MSSession.spDocPropEnabler = new Bentley.Properties.SPDocPropertyEnabler();
          MSSession.propertyMgr.AddObjectPropertyEnabler(MSSession.spDocPropEnabler);
        }
      }
      catch (Exception ex)
      {
        exception = ex;

        Log.DisplayMessage(exception.ToString());
        HandleExceptions(null, "Error_RegisterSPPropertyHandler", exception);
      }
    }

    /// <summary>
    /// Removes the handler and the enabler and nulls them, so a later RegisterSPPropertyHandler
    /// adds them again. The managers themselves stay set.
    /// </summary>
    public static void UnregisterSPPropertyHandler()
    {
      Exception exception = null;

      try
      {
        if (null != MSSession.fieldMgr && null != MSSession.spDocPropHandler)
        {
          MSSession.fieldMgr.Handlers.Remove(MSSession.spDocPropHandler);
          MSSession.spDocPropHandler = null;
        }

        if (null != MSSession.propertyMgr && null != MSSession.spDocPropEnabler)
        {
          MSSession.propertyMgr.RemoveObjectPropertyEnabler(MSSession.spDocPropEnabler);
          MSSession.spDocPropEnabler = null;
        }
      }
      catch (Exception ex)
      {
        exception = ex;

        Log.DisplayMessage(exception.ToString());
        HandleExceptions(null, "Error_UnRegisterSPPropertyHandler", exception);
      }
    }
    #endregion
  }
}
