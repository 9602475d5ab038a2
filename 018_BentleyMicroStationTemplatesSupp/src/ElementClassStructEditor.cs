using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;
using Bentley.MicroStation.WinForms.ECPropertyPane;

namespace Bentley.MicroStation.Templates.Support
{
    /// <summary>
    /// Picks the element class of a template setting entry.
    /// </summary>
    public class ElementClassStructEditor : CriteriaStructListEditor
    {
        public ElementClassStructEditor() : base(new ElementClassTypeConverter())
        {
        }
    }
}
