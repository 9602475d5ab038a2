using System;
using Bentley.ECObjects.Instance;

namespace Bentley.MicroStation.Templates.Support
    {
    #region delegates
    /// <summary>
    /// A delegate type for hosting a TemplateDataGridDataChanged event.
    /// </summary>
    /// <param name="sender"> the object raising the event.</param>
    /// <param name="e">Standard Property Value Changed event arguments, contains the changed property. </param>
    public delegate void TemplateDataGridDataChangedEventHandler(Object sender, ECPropertyValueChangedEventArgs e);
    #endregion
    }
