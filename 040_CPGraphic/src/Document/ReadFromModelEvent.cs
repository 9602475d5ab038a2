using System;

namespace CPGraphic.Document
{
    /// <summary>
    /// Handler of ReadFromModel event
    /// </summary>
    /// <param name="o"></param>
    /// <param name="e"></param>
    public delegate void ReadFromModelHandler(Object o, ModelIOEventArgs e);
}
