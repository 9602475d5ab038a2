using System;

namespace CPGraphic.Document
{
    /// <summary>
    /// Handler for the graph document changed event
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void GraphDocChangedEventHandler(Object sender, CPGraphDocChangedEventArgs e);
}
