using System;

namespace CPGraphic.Document
{
    /// <summary>
    /// Handler for Item Renamed event
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void ItemRenamedEventHandler(Object sender, CPProjectItemRemovedEventArgs e);
}
