// Stand-in for the print API: interface IFileManager (the members the parts call).
using System;
using System.Collections.Generic;
using Bentley.Print;

namespace Bentley.MicroStation.Print
{
    public interface IFileManager
    {
        bool SearchForHfs(FileSpec fspec, string searchPath);
        bool SearchForHfs(FileSpec fspec);
        bool BuildAndCreateHfs(FileSpec fileSpec);
        bool FindFile(FileSpec fileSpec, FolderSpec parentFolder);
        bool FindFileParentFolder(FileSpec fileSpec, FolderSpec parentFolder);
        Bentley.Internal.MicroStation.MSDocument FindCreateDMSDocument(Bentley.Internal.MicroStation.MSFolder msFolder, FileSpec filespec);
        void AddFileSpecToDocumentList(Bentley.Internal.MicroStation.MSDocumentList documentList, FileSpec fileSpec);
        void CheckInDocumentList(Bentley.Internal.MicroStation.MSDocumentList documentList, Bentley.Internal.MicroStation.MSDocumentPutOptions documentPutOptions);
        bool IsValidFileSpecification(string fileSpecUfs);
        bool IsValidFileSpecification(FileSpec fileSpec);
        bool IsValidFolderSpecification(string folderspecUfs);
        bool IsValidFolderSpecification(FolderSpec folderSpec);
    }
}
