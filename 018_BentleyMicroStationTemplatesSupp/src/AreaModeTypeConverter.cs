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
    /// Shows the area mode (solid or hole) by name.
    /// </summary>
    public class AreaModeTypeConverter : StandardValuesTypeConverter
    {
        public AreaModeTypeConverter() : base("Solid", "Hole")
        {
        }
    }
}
