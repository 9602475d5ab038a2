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
    /// Shows a distance that may not be zero (text height and width).
    /// </summary>
    public class NonZeroDistanceTypeConverter : SimpleDistanceTypeConverter
    {
        protected override bool IsValid(double distance)
        {
            return 0.0 != distance;
        }
    }
}
