/*
 * Hooks the document-open dialog so that, for applications whose group names AutoCAD, the launch
 * command line runs a generated script instead of taking the document path directly. The dialog
 * hooks keep every default; all the work is in OnBuildCommandLine. It writes a script to the temp
 * folder, adds an environment flag and rewrites the command line to point at that script. Any
 * other application gets its command line back unchanged.
 */
using System;
using System.Collections;
using Bentley.Logging;
using System.IO;
using System.Text;

namespace Bentley
{
    public class AutoCADExt : IOpenDocumentsExtension
    {
        /// <summary>
        /// Matched case-insensitively anywhere inside the application's group name, so a group that
        /// merely contains this text also matches.
        /// </summary>
        private const String REGISTRY_NAME = "AutoCAD";

        /// <summary>
        /// Single fixed file name in the temp folder, so each call overwrites the script left by
        /// the previous one.
        /// </summary>
        private const String SCRIPT_NAME = "DMSWS.SCR";

        private ILogger logger;

        public AutoCADExt()
        {
            logger = LoggerFactory.createLogger( "Bentley.OpenDocuments" );
        }

        #region IOpenDocumentsExtension Members

        public void OnBeforeDialogDisplay(string location, string seedLocation, Action action, out bool suppressDialog)
        {           
            suppressDialog = false; // To suppress the dialog simply set suppressDialog to true
        }

        public void OnDialogDisplay(ApplicationSelectForm applSelectForm, string location, string seedLoction, Action action)
        {
        }
       
        public void OnDialogCancel(ApplicationSelectForm applSelectForm, string location, string seedLocation, Action action, out bool suppressCancel)
        {
            suppressCancel = false; //  Setting suppressCancel =true will cause the extension to handle Cancel event       
        }

        public void OnDialogOK(ApplicationSelectForm applSelectForm, string location, string seedLocation, Action action, out bool suppressOK)
        {
            suppressOK = false; //  Setting suppressOK =true will cause the extension to handle OK event
        }

        /// <summary>
        /// Returns a new builder for matching applications, or the incoming commandLine object
        /// itself otherwise. On any exception it logs and returns an empty builder, because the
        /// result is only filled in as the very last step.
        /// </summary>
        public System.Text.StringBuilder OnBuildCommandLine(ApplicationSelectForm applSelectForm, String location, String seedLocation, Action action, StringBuilder commandLine, Hashtable envList)
        {
            StringBuilder resultStr = new StringBuilder();
            if (applSelectForm.ApplStartInfo.Group.IndexOf(REGISTRY_NAME, StringComparison.OrdinalIgnoreCase) >= 0)
            {
                // we build a new command line for the external process here.
                String appKey = applSelectForm.ApplStartInfo.ApplicationKey;
                bool useSJIS = false;

                try
                {
                    // For example, a key containing "2010" sets the flag. That selects a UTF-16
                    // writer and skips the leading vbastmt line, while other keys write bytes in
                    // the system default code page.
                    if (appKey.Contains("2007") ||
                        appKey.Contains("2008") ||
                        appKey.Contains("2009") ||
                        appKey.Contains("2010") ||
                        appKey.Contains("2011"))
                    {
                        useSJIS = true;
                    }
                    // Create a script file and pass this to command line.
                    FileStream fs = new FileStream(System.IO.Path.GetTempPath() + SCRIPT_NAME,
                                                   FileMode.Create, FileAccess.Write, FileShare.None);
                    StreamWriter sw;
                    if (useSJIS)
                    {
                        sw = new StreamWriter(fs, Encoding.Unicode);
                    }
                    else
                    {
                        sw = new StreamWriter(fs, Encoding.Default);
                    }

                    // The location is normalized before it goes into the script: "%20" becomes a
                    // space, and quotes and line breaks are dropped, so "C:\My%20Docs\a.dwg"
                    // becomes C:\My Docs\a.dwg.
                    String locationCmd = location;
                    locationCmd = locationCmd.Replace("%20", " ");
                    locationCmd = locationCmd.Replace("\"", "");
                    locationCmd = locationCmd.Replace("\r", "").Replace("\n", "");
                    // this will potentially cause problems for documents with intentional leading/trailing spaces in their names, but this is a better option than 
                    // potentially breaking the functionality for documents ending in spaces caused by URLs that end in %20 (artifact of the web frontend)
                    locationCmd = locationCmd.Trim();
                    byte[] stringBytes;
                    if (!useSJIS)
                    {
                        // Without the flag, each script line is converted to the default code page
                        // and written straight to the file stream, bypassing the writer, and this
                        // line always comes first.
                        stringBytes = Encoding.Convert(Encoding.Unicode, Encoding.Default, Encoding.Unicode.GetBytes("(command \"._vbastmt\" \"\")\r\n"));
                        fs.Write(stringBytes, 0, stringBytes.Length);
                    }
                    // Edit opens the document for full access and Reference opens it read-only.
                    // Save passes the location and the form's default save location as two
                    // separate lines. Any other action writes nothing beyond the optional first
                    // line.
                    switch (action)
                    {
                        case Action.Edit:
                            if (!useSJIS)
                            {
                                stringBytes = Encoding.Convert(Encoding.Unicode, Encoding.Default, Encoding.Unicode.GetBytes("_spGetFile full " + locationCmd + "\r\n"));
                                fs.Write(stringBytes, 0, stringBytes.Length);
                            }
                            else
                            {
                                sw.WriteLine("_spGetFile full " + locationCmd);
                            }
                            break;
                        case Action.Reference:
                            if (!useSJIS)
                            {
                                stringBytes = Encoding.Convert(Encoding.Unicode, Encoding.Default, Encoding.Unicode.GetBytes("_spGetFile read-only " + locationCmd + "\r\n"));
                                fs.Write(stringBytes, 0, stringBytes.Length);
                            }
                            else
                            {
                                sw.WriteLine("_spGetFile read-only " + locationCmd);
                            }
                            break;
                        case Action.Save:
                            // Read only for Save, from the parent of the selection form.
                            String saveLocationCmd = applSelectForm.OpenDocumentsParent.DefaultSaveLocation;
                            if (!useSJIS)
                            {
                                stringBytes = Encoding.Convert(Encoding.Unicode, Encoding.Default, Encoding.Unicode.GetBytes("_spNewFile " + locationCmd + "\r\n" + saveLocationCmd + "\r\n"));
                                fs.Write(stringBytes, 0, stringBytes.Length);
                            }
                            else
                            {
                                sw.WriteLine("_spNewFile " + locationCmd + "\n" + saveLocationCmd);
                            }
                            break;
                    }
                    // Flushing the writer before closing the stream pushes any lines written
                    // through the writer into the file; the direct byte writes need no flush.
                    sw.Flush();
                    fs.Close();
                    // Hashtable.Add throws if this key is already present. That lands in the catch
                    // below and yields an empty result, even though the script file was already
                    // written.
                    envList.Add("BENTLEY_START_FROM_OPENDOC", "1");

                    // StringBuilder.Replace edits the caller's commandLine in place, removing the
                    // quoted document path. The /B switch then names the script, so the document
                    // path reaches the application only through the script.
                    String appStr = commandLine.Replace("\"" + location + "\"", "").ToString();
                    appStr = appStr + "/B \"" + System.IO.Path.GetTempPath() + "DMSWS.SCR\"";
                    resultStr.Insert(0, appStr);
                }
                catch (Exception e)
                {
                    logger.error("AutoCAD extension error: " + e.Message);
                }
            }
            else
            {
                // Hands back the caller's own builder, not a copy.
                resultStr = commandLine;
            }

            return resultStr;
        }
        #endregion
    }
}
