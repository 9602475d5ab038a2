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
    /// Shows the fill mode by name.
    /// </summary>
    public class AreaFillTypeConverter : StandardValuesTypeConverter
    {
        public AreaFillTypeConverter() : base("None", "Opaque", "Outlined")
        {
        }
    }
}
