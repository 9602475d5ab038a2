using System;

namespace CPGraphic.Document
{
    /// <summary>
    /// Handler for Item Removed event
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void ItemRemovedEventHandler(Object sender, CPProjectItemRemovedEventArgs e);
}
