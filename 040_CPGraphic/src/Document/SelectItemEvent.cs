using System;

namespace CPGraphic.Document
{
    /// <summary>
    /// Handler for the item selected event
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void SelectItemEventHandler(Object sender, CPProjectItemRemovedEventArgs e);
}
