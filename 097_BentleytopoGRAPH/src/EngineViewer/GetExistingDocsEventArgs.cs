using System;
using System.Collections.Generic;
using SysaNix;
using CPGraphic.Document;
using Bentley.topoGRAPH.Controls;

namespace Bentley.topoGRAPH.EngineViewer
{
    /// <summary>
    /// Asks the project for the documents of one kind (under one parent object, or the project when null);
    /// the handler fills the lists.
    /// </summary>
    public class GetExistingDocsEventArgs : EventArgs
    {
        public TreeViewTagType DocType { get; private set; }

        public CPObject ParentObj { get; private set; }

        /// <summary>Main objects of the documents that are open.</summary>
        public List<CPObject> ExistingOpenDocs { get; private set; }

        /// <summary>Every document of the kind, open or not.</summary>
        public List<CPDocumentInfo> ExistingDocInfos { get; private set; }

        public GetExistingDocsEventArgs(TreeViewTagType docType, CPObject parentObj)
        {
            DocType = docType;
            ParentObj = parentObj;
            ExistingOpenDocs = new List<CPObject>();
            ExistingDocInfos = new List<CPDocumentInfo>();
        }

        /// <summary>The names of the documents found, for a new document's name to differ from.</summary>
        public List<string> GetExistingNames()
        {
            List<string> names = new List<string>();
            foreach (CPDocumentInfo info in ExistingDocInfos)
                names.Add(info.Name);
            return names;
        }
    }
}
