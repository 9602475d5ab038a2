using System;
using System.Resources;
using System.Reflection;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Collections;
using System.Runtime.InteropServices;

namespace Bentley.MicroStation.StartPoint
{
    /// <summary>
    /// Utilities is a class containing various commonly used helper methods.
    /// </summary>
    class Utilities
    {
        #region data -----------------------------------------------------------
        static System.Resources.ResourceManager s_resourceManager;
        #endregion

        #region PUBLIC:

        /// <summary>
        /// Attempt to return a localized for the given string. Generate a localized
        /// string if an error occurs, using the following format: "XX-&lt;key&gt;-XX".
        /// </summary>
        /// <param name="key">The key to lookup.</param>
        /// <returns>Returns a localized string corresponding
        /// to the specified key. </returns>
        static public string GetLocalizedString(string key)
        {
            string result = null;
            if (null == key)
                return null;
            // The resource manager is created on first use and then reused for every lookup.
            if (null == s_resourceManager)
            {
                Assembly Assem = System.Reflection.Assembly.GetAssembly(typeof(Utilities));
                s_resourceManager = new ResourceManager("LocalizableStrings", Assem);
            }
            if (null != s_resourceManager)
                result = s_resourceManager.GetString(key);

            // A key with no resource comes back marked rather than null. For example, "Title"
            // gives "XX-<Title>-XX", which keeps missing strings visible in the UI. A null key
            // returns null.
            if (null != result)
                return result;
            else
                return string.Format("XX-<{0}>-XX", key);
        }

        /// <summary>
        /// Determines whether a filename represents
        /// a file on a SharePoint (http/https) server.
        /// </summary>
        /// <param name="filename">The name of a messageboard or file.</param>
        /// <returns>A value true if filename represents
        /// a file on a SharePoint (http/https) server.</returns>
        static public bool IsSharePointType(string filename)
        {
            if (null != filename)
            {
                if (filename.StartsWith("http://") || filename.StartsWith("https://"))
                    return true;
            }
            return false;
        }// IsSharePointType

        /// <summary>
        /// Converts a relative path to a full path.
        /// </summary>
        /// <param name="rootFilename"> Is the "rootFile" where relative path is referenced,
        /// rootFilename may be specified as "basepath" or "full pathname of a file"</param>
        /// <param name="bRootIsBasePath">if true, then the rootFilename shall be treated
        /// as a base path, else rootFilename shall be treated as fullpath name of a file .</param>
        /// <param name="relativePath"> Is the relative path of filename which needs to converted.
        /// </param>
        /// <returns>A string containing the fullpath name of the relative path specified.
        /// </returns>
        static public string GetFullPath(string rootFilename, bool bRootIsBasePath, string relativePath)
        {
            string abstractFilepath;
            int index, restArg, top;

            string tempPath;
            // On Windows, dirSeparator holds '/' and unixDirSeparator holds '\\'. Only URL roots
            // are split on '/'.
            string dirSeparator = Convert.ToString(Path.AltDirectorySeparatorChar);
            string unixDirSeparator = Convert.ToString(Path.DirectorySeparatorChar);

            tempPath = unixDirSeparator;

            if (IsSharePointType(rootFilename))
                tempPath = dirSeparator;

            // Trimming the separators first stops empty first and last segments. The relative path
            // is always split on '\\', whatever the root type.
            string[] rootPath = rootFilename.Trim((tempPath).ToCharArray()).Split((tempPath).ToCharArray());
            string[] relPath = relativePath.Trim((unixDirSeparator).ToCharArray()).Split((unixDirSeparator).ToCharArray());

            // top is the number of root segments kept. When the root is a file, its last segment
            // (the file name) is dropped.
            int lengthOfRootFile = rootPath.Length;
            top = lengthOfRootFile - 1;
            if (bRootIsBasePath)
                top = lengthOfRootFile;

            restArg = 0;
            index = 0;
            if (0 < relPath.Length)
            {
                // Each ".." drops one kept root segment. Both ".." and "." are counted in restArg
                // so they are skipped when the relative part is appended, which assumes they come
                // first. Example: root "C:\a\b\f.dgn" as a file with relative "..\c\x.dgn" gives
                // top 3-1=2, restArg 1, and the result "C:\a\c\x.dgn".
                do
                {
                    if (true == relPath[index].Equals(".."))
                    {
                        top = top - 1;
                        restArg = restArg + 1;
                    }
                    else if (true == relPath[index].Equals("."))
                    {
                        restArg = restArg + 1;
                    }

                    ++index;
                }
                while (index < relPath.Length);
            }

            abstractFilepath = "";
            index = 0;
            // If the ".." segments use up every root segment, top is 0 or less and no root part is
            // added.
            if (0 < top)
            {
                do
                {
                    abstractFilepath += rootPath[index];
                    abstractFilepath += tempPath;
                    ++index;
                }
                while (index < top);
            }


            int iTemp = restArg;
            if (restArg < relPath.Length)
            {
                do
                {
                    abstractFilepath += relPath[iTemp];
                    abstractFilepath += tempPath;
                    ++iTemp;
                }
                while (iTemp < relPath.Length);
            }

            // This removes the separator added after the last segment, and any leading one.
            return abstractFilepath.Trim(tempPath.ToCharArray());
        }
        /// <summary>
        /// Finds a relative path from one absolute path to another, if possible.
        /// </summary>
        /// <param name="fromDirectory">Is the path to treat as the absolute base path.</param>
        /// <param name="toPath">Is the absolute path on which to calculate a relative
        /// path that must be returned.</param>
        /// <returns>Returns a relative path from fromDirectory to toPath,
        /// or toPath if no relative path exists or both input paths are in different roots.
        /// </returns>
        static public string FindRelativePath(string fromDirectory, string toPath)
        {

            if ((null == fromDirectory) || (null == toPath))
                return null;
            // Roots are compared case-insensitively, so "c:\" and "C:\" count as the same root.
            if ((Path.IsPathRooted(fromDirectory)) && (Path.IsPathRooted(toPath)))
            {
                if (0 != string.Compare(
                    Path.GetPathRoot(fromDirectory), Path.GetPathRoot(toPath), true))
                    //paths are on 2 different roots: there cannot exist a relative path
                    return toPath;
            }

            StringCollection relativePath = new StringCollection();

            // Create separators
            char[] fromSep = new char[] { Path.DirectorySeparatorChar };
            char[] toSep = new char[] { Path.DirectorySeparatorChar };
            // Both paths are split on '\\' only. Paths that use '/' give a single segment each.
            string[] fromVector = fromDirectory.Trim(fromSep).Split(fromSep);
            string[] toVector = toPath.Trim(toSep).Split(toSep);

            int max_Vector = Math.Min(fromVector.Length, toVector.Length);
            int lastCommonRoot = -1;
            int index = 0;
            if (0 < max_Vector)
            {
                //find partial path in both the paths upto length max_vector
                while (string.Compare(fromVector[index], toVector[index], true) == 0)
                {
                    lastCommonRoot = index;
                    index = index + 1;
                    if (index >= max_Vector)
                        break;
                }
            }
            //if partial path has atleast 1 directory name, two paths are relational
            //otherwise return toPath
            if (lastCommonRoot == -1)
                return toPath;

            // Add relative directories
            int fromIndex = lastCommonRoot + 1;
            if (fromIndex < fromVector.Length)
            {
                do
                {
                    // Empty segments from doubled separators add no "..".
                    if (fromVector[fromIndex].Length > 0)
                        relativePath.Add("..");
                    fromIndex = fromIndex + 1;
                }
                while (fromIndex < fromVector.Length);
            }

            // Add destination directories
            int toIndex = lastCommonRoot + 1;
            // Example: from "C:\a\b" to "C:\a\c\x.dgn", the last common index is 1, which adds one
            // ".." and then "c" and "x.dgn", giving "..\c\x.dgn". Equal paths give an empty
            // string.
            if (toIndex < toVector.Length)
            {
                do
                {
                    relativePath.Add(toVector[toIndex]);
                    toIndex = toIndex + 1;
                }
                while (toIndex < toVector.Length);
            }

            // relative path string vector
            string[] relativeParts = new string[relativePath.Count];
            relativePath.CopyTo(relativeParts, 0);

            return string.Join(Convert.ToString(Path.DirectorySeparatorChar), relativeParts);
        }

        /// <summary>
        /// Determines whether two filenames, after removing their extensions, are same or not.
        /// </summary>
        /// <param name="firstName">Path of the 1st file.</param>
        /// <param name="secondName">Path of the 2nd file.</param>
        /// <returns>A value true if the basenames, excluding their extentions, are same.</returns>
        static public bool BasenameIsSame(string firstName, string secondName)
        {
            if ((null != firstName) && (null != secondName))
            {
                //Get filenames without extensions
                string name1 = Path.GetFileNameWithoutExtension(firstName);
                string name2 = Path.GetFileNameWithoutExtension(secondName);
                // Directories are ignored, but case matters: "A.dgn" and "a.dwg" do not match.
                if (0 == string.Compare(name1, name2, false))
                    return true;
            }
            return false;
        }// BasenameisSame

        /// <summary>
        /// Determines whether a file is a redline file
        /// i.e. a filename ends with "_redline.dwg" or is a *.rdl file.
        /// </summary>
        /// <param name="filename">Is the full path name of the file to be checked.</param> 
        /// <returns>A value true if the file is a redline file,
        /// that is, if the file has a ".rdl" extension, or
        /// if it is a DWG file, whose basename ends with "_redline".</returns>
        /// <summary>
        /// A drawing of the CAD exchange formats (.dwg, .dxf).
        /// </summary>
        static public bool IsAutoCadDesignFile(string filename)
        {
            string ext = Path.GetExtension(filename ?? "").ToLower();
            return ext == ".dwg" || ext == ".dxf";
        }

        /// <summary>
        /// Logs the exception and tells the user.
        /// </summary>
        static public void HandleAllExceptions(Exception exception)
        {
            Log.Error(exception.ToString());
            StartPointMessageBox.Show(exception.Message, GetLocalizedString("Caption_Error"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        }

        static public bool IsRedLineType(string filename)
        {
            if (null != filename)
        {
            string extension = Path.GetExtension(filename);
            // The extension check is case-sensitive, so ".RDL" is not a redline extension.
            if (0 == string.Compare(extension, ".rdl", false))
                return true;
            else if (0 == string.Compare(extension, ".dwg", false)
                && 0 < filename.IndexOf("_redline"))
                return true;
        }
            return false;
        }// IsRedLineType

        /// <summary>
        /// Removes the "_redline" suffix from a DWG filename.
        /// </summary>
        /// <param name="filename">A DWG filename with the "_redline" suffix.</param>
        /// <returns>The DWG filename with the "_redline" suffix removed.</returns>
        static public string TrimRedlineSuffix(string filename)
        {
            if (null != filename)
        {
            string basename = Path.GetFileNameWithoutExtension(filename);
            if (basename.EndsWith("_redline"))
            {
                // The first "_redline" in the whole string is removed, and 8 is its length. When
                // the basename does not end with the suffix, the result is null.
                int index = filename.IndexOf("_redline");
                if (index > 0)
                    return filename.Remove(index, 8);
            }
        }
            return null;
        }// TrimRedLineSuffix

        /// <summary>
        /// Determines whether a candidate file is a redline file
        /// of a given master file.
        /// </summary>
        /// <param name="masterFilename"> The full path of the master design file.</param>
        /// <param name="redlineCandidate">The full path of the candidate file.</param>
        /// <returns>A value true if candidateFile is a Redline file that can
        /// be associated with masterFile, that is, masterFile and
        /// redlineCandidate must be same file types (.dwg or .dgn),
        /// and candidateFile.TrimRedlineSuffix() == master.TrimRedlineSuffix().</returns>
        static public bool IsValidRedLineCandidate(string masterFilename, string redlineCandidate)
        {

        string basename = null;
            //Redline suffix is "_redline" for .dwg files.

            string masterBasename = Path.GetFileNameWithoutExtension(masterFilename);
            string extension = Path.GetExtension(masterFilename);

            string redlineBasename = Path.GetFileNameWithoutExtension(redlineCandidate);
            string redlineExt = Path.GetExtension(redlineCandidate);

            //.dwg extension
            if (0 == string.Compare(extension, ".dwg", false))
            {
                // A DWG master only pairs with a DWG candidate, and a DGN master only with an .rdl
                // candidate. Any other master extension leaves basename null, so the result is
                // false.
                if (0 != string.Compare(redlineExt, ".dwg", false))
                    return false;
                basename = masterBasename + "_redline";
            }
            //.dgn extension
            else if (0 == string.Compare(extension, ".dgn", false))
            {
                if (0 != string.Compare(redlineExt, ".rdl"))
                    return false;
                basename = masterBasename;
            }
            //Do the actual check
            if ((null != basename) && (redlineBasename.Length == basename.Length) &&
                (redlineBasename.IndexOf(basename) == 0))
                return true;
            else
                return false;
        }// IsValidRedLineCandidate

        /// <summary>
        /// Creates a default path for all the server files(*.dgn, *.dwg)
        /// 
        /// </summary>
        /// <param name="serverDesignFilename">
        /// The URL of the SharePoint file, server type file can be either
        /// design file or redlinefile.
        /// </param>
        /// <returns>A string containing the default directory path of SharePoint file
        /// downloaded on client system. </returns>
        /// <example>If filename is "http://mydomain:3131/DSSystem/default.dgn" 
        /// return value will be "http://mydomain:3131/DSSystem"
        /// </example>
        static public string GetDefaultSPRedDirectory(string serverDesignFilename)
        {
            // A string with no '/' makes LastIndexOf return -1, and Substring then throws. A null
            // argument throws as well.
            return serverDesignFilename.Substring(0, serverDesignFilename.LastIndexOf("/"));
        }// GetDefaultSPRedFilename

        /// <summary>
        /// Creates a default name for SharePoint client redline file.
        /// </summary>
        /// <param name="serverDesignFilename">The URL of the SharePoint design file.
        /// </param>
        /// <returns>A string containing the default redline filename for the design file.</returns>
        /// <example>If filename is "http://mydomain:3131/DSSystem/default.dgn"
        /// return value will be "default.rdl". If filename is "default.dwg"
        /// return value will be "default_redline.dwg"</example>
        static public string GetDefaultRedFilename(string serverDesignFilename)
        {
            string redFilename = null;

            if (null != serverDesignFilename)
            {
                string shortFilename = Path.GetFileName(serverDesignFilename);
                // Only a lowercase ".dwg" gets the "_redline" name. Every other name, ".DWG"
                // included, gets ".rdl". Any directory or URL part is dropped.
                if (0 == string.Compare(".dwg", Path.GetExtension(shortFilename), false))
                {
                    redFilename = Path.GetFileNameWithoutExtension(shortFilename);
                    string ext = Path.GetExtension(shortFilename);
                    redFilename = string.Concat(redFilename, "_redline", ext);
                }
                else
                {
                    redFilename = Path.ChangeExtension(shortFilename, ".rdl");
                }
            }
            return redFilename;
        }// GetDefaultRedFilename

        /// <summary>
        /// Replaces invalid characters from an input string with underscores(_).
        /// </summary>
        /// <param name="inStr"> input string from which invalid characters need to be removed.
        /// </param>
        /// <returns> input string after replacing invalid characters with underscores.</returns>
        static public string ReplaceIllegalChars(string inStr)
        {
            // Null is passed back rather than throwing.
            if (null == inStr)
                return inStr;

            // Each listed character becomes one member of a regex character class.
            char[] charList = new char[]{
               ',', '.', '<', '>', '+', '-', (char) 0x2a, (char) 0x2f, (char) 0x26, (char) 0x7c, (char) 0x5e,
               (char) 0x7e, (char) 0x21, (char) 0x3d, (char) 0x3a, (char) 0x5b, (char) 0x5d, (char) 0x7b,
               (char) 0x7d, (char) 0x28, (char) 0x29, (char) 0x22, (char) 0x20, (char) 0x5c};

            char[] esc = new char[] { (char)0x5c };
            string regEx = "[";

            int index = 0;
            if (0 < charList.Length)
            {
                do
                {
                    char charToEscape = charList[index];
                    if (charToEscape.Equals("\""))
                        regEx = regEx + esc[0];
                    // Each character is followed by a backslash as it is added to the pattern.
                    regEx = regEx + (charList[index]) + esc[0];
                    ++index;
                }
                while (index < charList.Length);
            }
            regEx = regEx.Remove(regEx.Length - 2, 1);
            regEx = regEx + "]";

            // Each match becomes exactly one underscore, so the output has the same length as the
            // input.
            return Regex.Replace(inStr, regEx, "_");
        }// ReplaceIllegalChars

        /// <summary>
        /// Parses a given URL and returns the site name portion of it.
        /// </summary>
        /// <param name="inStr">The SharePoint URL.</param>
        /// <returns>A string containing the site name
        /// </returns>
        static public string GetServerUrl(string inStr)
        {
            if ((null != inStr) &&
              (((inStr.StartsWith("http://", StringComparison.OrdinalIgnoreCase)) ||
                (inStr.StartsWith("https://", StringComparison.OrdinalIgnoreCase)))))
            {
                string shortname = null;
                if (inStr.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
                {
                    string tInStr = inStr.Remove(0, 7);
                    int index = tInStr.IndexOf("/");

                    if (-1 != index)
                        shortname = "http://" + tInStr.Substring(0, index);
                    else
                        shortname = inStr;
                }
                else if (inStr.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                {
                    String tInStr = inStr.Remove(0, 8);
                    int index = tInStr.IndexOf("/");


                    if (-1 != index)
                        shortname = "https://" + tInStr.Substring(0, index);
                    else
                        shortname = inStr;
                }
                return shortname;
            }
            return null;
        }// GetServerUrl

        /// <summary>
        /// Get command line arguments with quotes and other characters intact.
        /// </summary>
        /// <returns>A collection with original command line arguments.</returns>
        static public ArrayList GetOriginalCommandLineArguments()
        {
            // Environment.CommandLine keeps quotes and spacing, which GetCommandLineArgs strips.
            string cmdline = Environment.CommandLine;
            Log.BeginFunction("Utilities::GetOriginalCommandLineArguments");
            Log.Info(cmdline);

            int end_mark;
            int next_i;
            int i;
            ArrayList argv = new ArrayList();
            for (i = 0; i < cmdline.Length; i++)
            {
                int arg_start;
                // A quoted argument is stored without its quotes.
                if (cmdline[i] == '"') // find terminating quote
                {
                    arg_start = i + 1;
                    end_mark = cmdline.IndexOf('"', arg_start);
                    // An unclosed quote ends parsing, and any later text is dropped.
                    if (end_mark == -1)
                        break; // finish parsing even if it means skipping few ending args
                    next_i = end_mark;
                }
                else if (cmdline[i] == ' ') // find terminating space or quote
                {
                    arg_start = i + 1;
                    // A space followed by a quote is skipped, so the next pass parses the quoted
                    // argument.
                    if (arg_start < cmdline.Length && cmdline[arg_start] == '"')
                        continue; // when two spaces between args execute next test
                    end_mark = cmdline.IndexOf(' ', arg_start);
                    if (end_mark == -1)
                        end_mark = cmdline.Length;
                    next_i = end_mark - 1;
                }
                else // find terminating space and keep quotes
                {
                    arg_start = i;
                    end_mark = cmdline.IndexOf(' ', arg_start);
                    if (end_mark == -1)
                        end_mark = cmdline.Length;
                    next_i = end_mark - 1;
                }

                // end_mark - arg_start is the distance from arg_start to the terminator. Two spaces in
                // a row add an empty argument.
                argv.Add(cmdline.Substring(arg_start, end_mark - arg_start));
                // The loop's increment then moves past the closing quote, or lands on the
                // terminating space.
                i = next_i;
            }

            Log.EndFunction("Utilities::GetOriginalCommandLineArguments");
            return argv;
        }

        /// <summary>
        /// Gets the max length of the file path. For now we define it as the url decoded length of the UTF-16 encoding of the path.
        /// Path is considered to be not Url Encoded
        /// </summary>
        /// <param name="filepath">the filepath to use</param>
        static public int GetMaxLength(string filepath)
        {
            Encoding unicode = Encoding.Unicode;
            // The UTF-16 round trip gives back the same text. The length counts UTF-16 units after
            // URL decoding, so "a%20b" counts as 3 and '+' becomes a space. A null path throws.
            Byte[] bytes = unicode.GetBytes (filepath);
            String encodedstring = HttpUtility.UrlDecode(unicode.GetString(bytes));
            int maxlength = encodedstring.Length;

            return maxlength;
        }

        #endregion  //  PUBLIC

    } //class Utilities
}//namespace MicroStation.StartPoint
