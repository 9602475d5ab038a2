// Stand-in for the host program: the document manager's file dialogs, on the WinForms open and save dialogs.
using System;
using System.IO;
using System.Windows.Forms;

namespace Bentley.Internal.MicroStation
{
    public class MSDocumentManager
    {
        private static readonly MSDocumentManager s_instance = new MSDocumentManager ();

        /// <summary>Whether a managed workspace is assigned to the document; the stand-in manages none.</summary>
        public void GetWorkspaceAssignment (ref bool assigned, MSDocumentMoniker moniker, string generatorArgs)
        {
            assigned = false;
        }

        /// <summary>The managed workspace of the document; the stand-in manages none, so nothing is assigned.</summary>
        public void GetDocumentWorkspace (ref bool assigned, ref System.ValueType workspaceInfo, MSDocumentMoniker moniker, string generatorArgs)
        {
            assigned = false;
        }

        /// <summary>Two documents without managed workspaces share the same (plain) workspace.</summary>
        public void CompareDocumentWorkspaces (ref bool areEqual, MSDocumentMoniker first, MSDocumentMoniker second, string generatorArgs)
        {
            areEqual = true;
        }

        /// <summary>The id of a document management connection shared with another process; -1: the stand-in keeps none.</summary>
        public int AddDmsConnection ()
        {
            return -1;
        }

        /// <summary>The session id of the document management system; the stand-in has no session.</summary>
        public string GetDmsSessionIdString ()
        {
            return null;
        }

        /// <summary>
        /// Looks for a file: the first of the names given that is an existing file is found (its full path comes
        /// back); else a name whose folder exists is not found yet, and with none the search failed.
        /// </summary>
        public string FindFile (ref SearchStatus status, string first, string second, string third, string fourth, bool honorDefaultPath)
        {
            return Find (ref status, File.Exists, name => name, first, second, third, fourth);
        }

        /// <summary>Looks for a folder as FindFile looks for a file.</summary>
        public string FindFolder (ref SearchStatus status, string first, string second, string third, string fourth, bool honorDefaultPath)
        {
            return Find (ref status, Directory.Exists, name => name.TrimEnd ('/', '\\'), first, second, third, fourth);
        }

        /// <summary>The full path of the first name that exists; else a rooted name whose parent folder exists is not found yet.</summary>
        private static string Find (ref SearchStatus status, Func<string, bool> exists, Func<string, string> trimmed, params string[] names)
        {
            foreach (string name in names)
                if (!string.IsNullOrEmpty (name) && exists (name))
                {
                    status = SearchStatus.Found;
                    return Path.GetFullPath (name);
                }
            status = SearchStatus.Failed;
            foreach (string name in names)
                if (!string.IsNullOrEmpty (name) && name.IndexOfAny (Path.GetInvalidPathChars ()) < 0 && Path.IsPathRooted (name) && Directory.Exists (Path.GetDirectoryName (trimmed (name))))
                    status = SearchStatus.NotFound;
            return null;
        }

        public MSFolderMoniker CreateFolderMoniker (string monikerString, string baseFileName, string searchConfigVar, bool isEmbedded)
        {
            return new MSFolderMoniker (monikerString);
        }

        public MSFolderMoniker MonikerFromFolderName (string folderName, string basePath, string searchConfigVar)
        {
            string path = folderName;
            if (!string.IsNullOrEmpty (path) && !Path.IsPathRooted (path) && !string.IsNullOrEmpty (basePath))
                path = Path.Combine (basePath, path);
            return new MSFolderMoniker (path);
        }

        /// <summary>The folder a moniker names; null when it names no existing folder.</summary>
        public MSFolder FolderFromMoniker (MSFolderMoniker moniker)
        {
            string path = moniker.GetMonikerString ();
            return !string.IsNullOrEmpty (path) && Directory.Exists (path) ? new MSFolder (Path.GetFullPath (path)) : null;
        }

        /// <summary>The document a moniker names, asked for with an access.</summary>
        public MSDocument DocumentFromMoniker (MSDocumentMoniker moniker, MSDocumentAccess access, MSDocumentOpenMode openMode)
        {
            return DocumentFromMoniker (moniker, 0, openMode);
        }

        /// <summary>The document a moniker names, for a window.</summary>
        public MSDocument DocumentFromMoniker (MSDocumentMoniker moniker, MSWindow window, MSDocumentOpenMode openMode)
        {
            return DocumentFromMoniker (moniker, 0, openMode);
        }

        /// <summary>The document a moniker names; a file is opened only when it exists, except in write mode.</summary>
        public MSDocument DocumentFromMoniker (MSDocumentMoniker moniker, int defaultFileId, MSDocumentOpenMode openMode)
        {
            string path = moniker.GetFileName ();
            if (string.IsNullOrEmpty (path) || (MSDocumentOpenMode.Write != openMode && !File.Exists (path)))
                return null;
            return new MSDocument (path);
        }

        /// <summary>A new document of that name in the folder (when the name has no folder of its own).</summary>
        public MSDocument CreateNewDocument (string fileName, MSFolder folder, string searchConfigVar, int defaultFileId, string defaultFileName, MSDocumentCreateOptions options)
        {
            string path = fileName;
            if (string.IsNullOrEmpty (path))
                path = defaultFileName;
            if (!Path.IsPathRooted (path) && null != folder)
                path = Path.Combine (folder.GetFolderName (), path);
            return new MSDocument (Path.GetFullPath (path));
        }

        /// <summary>The session keeps no list of documents here.</summary>
        public void AddToSessionDocumentList (MSDocument document)
        {
        }

        /// <summary>Checks the documents in; plain files have nothing to check in.</summary>
        public void PutDocumentListByOptions (MSDocumentList documents, MSDocumentPutOptions options, string comment)
        {
        }

        public static MSDocumentManager GetInstance ()
        {
            return s_instance;
        }

        /// <summary>Lets the user pick an existing file; null when cancelled.</summary>
        public MSDocument OpenDocumentDialog (MSDocumentOpenDialogParams dialogParams, FileListAttr attributes, MSDocumentOpenMode openMode)
        {
            using (OpenFileDialog dialog = new OpenFileDialog ())
                return Run (dialog, dialogParams);
        }

        /// <summary>Lets the user name a file to create; null when cancelled.</summary>
        public MSDocument CreateNewDocumentDialog (MSDocumentOpenDialogParams dialogParams, MSDocumentCreateOptions options)
        {
            using (SaveFileDialog dialog = new SaveFileDialog ())
                return Run (dialog, dialogParams);
        }

        /// <summary>
        /// A moniker of the named file: a relative name is taken from the base file's folder (the search variable
        /// names no further folders here). The stand-in's files are plain files, none embedded in a package.
        /// </summary>
        public MSDocumentMoniker CreateDocumentMoniker (string monikerString, string baseFileName, string searchConfigVar, bool isEmbedded)
        {
            string path = monikerString;
            if (!string.IsNullOrEmpty (path) && !Path.IsPathRooted (path) && !string.IsNullOrEmpty (baseFileName))
                path = Path.Combine (Path.GetDirectoryName (baseFileName), path);
            return new MSDocumentMoniker (monikerString, null == path ? null : Path.GetFullPath (path), isEmbedded);
        }

        /// <summary>A moniker of the file, relative names taken from the base folder.</summary>
        public MSDocumentMoniker MonikerFromFileName (string fileName, string basePath, string searchConfigVar)
        {
            string path = fileName;
            if (!string.IsNullOrEmpty (path) && !Path.IsPathRooted (path) && !string.IsNullOrEmpty (basePath))
                path = Path.Combine (basePath, path);
            return new MSDocumentMoniker (path, null == path ? null : Path.GetFullPath (path), false);
        }

        /// <summary>0 when both monikers name the same file (compared without case), else the order of their full names.</summary>
        public int CompareMonikers (MSDocumentMoniker first, MSDocumentMoniker second)
        {
            return string.Compare (first.FullPath, second.FullPath, System.StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The moniker, relative to the old base file, rewritten relative to the new base file's folder.</summary>
        public string MonikerToNewBasePath (string monikerString, string oldBaseFileName, string newBaseFileName)
        {
            if (string.IsNullOrEmpty (monikerString) || Path.IsPathRooted (monikerString))
                return monikerString;
            string full = Path.GetFullPath (Path.Combine (Path.GetDirectoryName (oldBaseFileName), monikerString));
            System.Uri newBase = new System.Uri (Path.GetFullPath (Path.GetDirectoryName (newBaseFileName)) + Path.DirectorySeparatorChar);
            return System.Uri.UnescapeDataString (newBase.MakeRelativeUri (new System.Uri (full)).ToString ()).Replace ('/', Path.DirectorySeparatorChar);
        }

        /// <summary>When set (a script or test answering for the user), the next dialog takes this file name without a window.</summary>
        public static string AnswerFileName { get; set; }

        private static MSDocument Run (FileDialog dialog, MSDocumentOpenDialogParams dialogParams)
        {
            if (null != AnswerFileName)
            {
                string answer = AnswerFileName;
                AnswerFileName = null;
                return new MSDocument (answer);
            }
            dialog.Title = dialogParams.Title;
            dialog.Filter = dialogParams.Filter;
            dialog.DefaultExt = dialogParams.DefaultFilter;
            dialog.InitialDirectory = dialogParams.DefaultDir;
            if (!string.IsNullOrEmpty (dialogParams.SuggestedFileName))
            {
                dialog.FileName = Path.GetFileName (dialogParams.SuggestedFileName);
                dialog.InitialDirectory = Path.GetDirectoryName (dialogParams.SuggestedFileName);
            }
            return DialogResult.OK == dialog.ShowDialog () ? new MSDocument (dialog.FileName) : null;
        }

        public MSBaseMonikerList CreateMSBaseMonikerList ()
        {
            return new MSBaseMonikerList ();
        }

        public MSDocumentMonikerList MonikerListFromDocumentList (MSDocumentList documents)
        {
            MSDocumentMonikerList monikers = new MSDocumentMonikerList ();
            for (int i = 0; i < documents.GetCount (); i++)
                monikers.Add (documents.GetEntry (i).GetMoniker ());
            return monikers;
        }

        /// <summary>Lets the user pick one or more files; null when cancelled.</summary>
        public MSDocumentList OpenDocumentListEditDialog (MSDocumentOpenDialogParams dialogParams, MSDocumentList initialList, FileListAttr attributes, string searchConfigVar, string defaultDir, MSDocumentOpenMode openMode)
        {
            MSDocument document = OpenDocumentDialog (dialogParams, attributes, openMode);
            if (null == document)
                return null;
            MSDocumentList documents = new MSDocumentList ();
            documents.Add (document);
            return documents;
        }

        /// <summary>Lets the user pick a folder (AnswerFileName answers for the user); null when cancelled.</summary>
        public MSFolderMoniker OpenFolderDialog (MSDocumentOpenDialogParams dialogParams, FileListAttr attributes, string searchConfigVar, MSDocumentOpenMode openMode)
        {
            if (null != AnswerFileName)
            {
                string answer = AnswerFileName;
                AnswerFileName = null;
                return new MSFolderMoniker (answer);
            }
            using (FolderBrowserDialog dialog = new FolderBrowserDialog ())
            {
                dialog.Description = dialogParams.Title;
                dialog.ShowNewFolderButton = FileListAttr.ALLOW_CREATE_FOLDER == (attributes & FileListAttr.ALLOW_CREATE_FOLDER);
                return DialogResult.OK == dialog.ShowDialog () ? new MSFolderMoniker (dialog.SelectedPath) : null;
            }
        }
    }
}
