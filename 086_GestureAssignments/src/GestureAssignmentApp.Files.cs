using System;
using System.IO;
using System.Runtime.InteropServices;

public sealed partial class GestureAssignmentApp
    {
    private const string AssignmentsFileName = "gestureassignments.xml";

    [DllImport ("ustation.dll")]
    private static extern IntPtr mdlNativeWindow_getMainHandle (int screen);

    /// <summary>
    /// The user's gesture file (in the user preference folder), which OK writes; null when the host
    /// defines no user preference folder.
    /// </summary>
    private static string GetUserPrefFileName ()
        {
        string prefs = Bentley.Internal.MicroStation.Environment.ExpandVariable ("_USTN_HOMEPREFS");
        if (string.IsNullOrEmpty (prefs))
            return null;
        return Path.Combine (prefs, AssignmentsFileName);
        }

    /// <summary>
    /// The file the editor starts from: the user's file when there is one, else the system file
    /// in the host's data folder; null when neither exists.
    /// </summary>
    private static string GetFileName ()
        {
        string userFile = GetUserPrefFileName ();
        if (null != userFile && File.Exists (userFile))
            return Path.GetFullPath (userFile);
        string data = Bentley.Internal.MicroStation.Environment.ExpandVariable ("MS_DATA");
        if (!string.IsNullOrEmpty (data) && File.Exists (Path.Combine (data, AssignmentsFileName)))
            return Path.GetFullPath (Path.Combine (data, AssignmentsFileName));
        return null;
        }
    }
