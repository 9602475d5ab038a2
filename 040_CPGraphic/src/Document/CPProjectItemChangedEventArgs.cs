using System;

namespace CPGraphic.Document
{
    // Evento lanciato dal documento quando un oggetto viene aggiunto ad una collezione del progetto
    public class CPProjectItemAddedEventArgs : EventArgs
    {
        // PROPRIETA'
        public CPDocumentInfo DocInfo { get; private set; }

        // COSTRUTTORE
        public CPProjectItemAddedEventArgs(CPDocumentInfo docInfo)
        {
            this.DocInfo = docInfo;
        }
    }

    // Evento lanciato dal documento quando un oggetto viene rimosso da una collezione del progetto
    public class CPProjectItemRemovedEventArgs : EventArgs
    {
        // PROPRIETA'
        public CPDocumentInfo DocInfo { get; private set; }
        public bool SelectParentGraphDocNode { get; set; }

        // COSTRUTTORE
        public CPProjectItemRemovedEventArgs(CPDocumentInfo docInfo)
        {
            this.DocInfo = docInfo;
            // Handlers set this to true to ask that the parent graph document node be selected
            // once the item is gone; it stays false unless a handler changes it.
            this.SelectParentGraphDocNode = false;
        }
    }
}
