// Stand-in for the host program: the settings of the host's file open/save dialog.
using System;

namespace Bentley.Internal.MicroStation
{
    public class MSDocumentOpenDialogParams : IDisposable
    {
        public string Title { get; private set; }

        public FileListAttr OpenCreate { get; private set; }

        /// <summary>The WinForms filter made of "pattern,description" pairs separated by commas (e.g. "*.xml,XML Files,*.txt,Text Files").</summary>
        public string Filter { get; private set; }

        public string DefaultFilter { get; private set; }

        public string SuggestedFileName { get; private set; }

        public int DefFileId { get; private set; }

        public void SetDialogTitle (string title)
        {
            Title = title;
        }

        public void SetOpenCreate (FileListAttr attributes)
        {
            OpenCreate = attributes;
        }

        public void SetFilterInfoString (string filterInfo)
        {
            string[] parts = filterInfo.Split (',');
            string[] filters = new string[(parts.Length + 1) / 2];
            for (int i = 0; i < parts.Length; i += 2)
                filters[i / 2] = i + 1 < parts.Length ? parts[i + 1] + " (" + parts[i] + ")|" + parts[i] : parts[i] + "|" + parts[i];
            Filter = string.Join ("|", filters);
        }

        public void SetPreIncludeCADFileOpenFilters (bool include)
        {
        }

        /// <summary>The dialog offers the design-file filters after its own (the stand-in's dialog has its own only).</summary>
        public void SetPostIncludeCADFileOpenFilters (bool include)
        {
        }

        public void SetDefaultFilter (string extension)
        {
            DefaultFilter = extension;
        }

        /// <summary>The folder the dialog opens in when no file name is suggested.</summary>
        public string DefaultDir { get; private set; }

        public void SetDefaultDir (string directory)
        {
            DefaultDir = directory;
        }

        public void SetSuggestedFileName (string fileName)
        {
            SuggestedFileName = fileName;
        }

        public void SetDefFileId (int fileId)
        {
            DefFileId = fileId;
        }

        public void Dispose ()
        {
        }

        public int DialogId { get; private set; }

        public void SetDialogId (int dialogId)
        {
            DialogId = dialogId;
        }
    }
}
