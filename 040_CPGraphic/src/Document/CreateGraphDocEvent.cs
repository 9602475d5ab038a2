using System;

namespace CPGraphic.Document
{
    /// <summary>
    /// Handler for the graph document creation event
    /// </summary>
    /// <param name="o"></param>
    /// <param name="e"></param>
    public delegate void CreateGraphDocHandler(Object o, CreateGraphDocEventArgs e);
}
