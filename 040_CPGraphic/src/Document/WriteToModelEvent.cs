using System;

namespace CPGraphic.Document
{
    /// <summary>
    /// Handler of the Write to Model event
    /// </summary>
    /// <param name="o"></param>
    /// <param name="e"></param>
    public delegate void WriteToModelHandler(Object o, ModelIOEventArgs e);
}
