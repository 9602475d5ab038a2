using System;
using CPGraphic.Document;

namespace Bentley.topoGRAPH.EngineViewer
{
    /// <summary>
    /// Carries a document an editor has just created, for the project to store and list.
    /// </summary>
    public class DocumentCreatedEventArgs : EventArgs
    {
        public CPGraphDoc GraphDoc { get; private set; }

        public DocumentCreatedEventArgs(CPGraphDoc graphDoc)
        {
            GraphDoc = graphDoc;
        }
    }
}
