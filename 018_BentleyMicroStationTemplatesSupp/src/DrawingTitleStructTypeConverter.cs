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
    /// Shows a template setting entry as its drawing title style name.
    /// </summary>
    public class DrawingTitleStructTypeConverter : CriteriaStructTypeConverter
    {
        public DrawingTitleStructTypeConverter() : base(new DrawingTitleTypeConverter(), "Value")
        {
        }
    }
}
