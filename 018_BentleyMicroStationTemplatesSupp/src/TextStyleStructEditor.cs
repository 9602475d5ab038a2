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
    /// Picks the text style of a template setting entry among the names the templates use.
    /// </summary>
    public class TextStyleStructEditor : CriteriaStructListEditor
    {
    }
}
