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
    /// Shows a template setting entry as its two pattern angles.
    /// </summary>
    public class PatternAngleStructTypeConverter : CriteriaStructTypeConverter
    {
        public PatternAngleStructTypeConverter() : base(new AngleTypeConverter(), "Angle1", "Angle2")
        {
        }
    }
}
