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
    /// Shows a template setting entry as its scale point, no coordinate zero.
    /// </summary>
    public class NonZeroPointStructTypeConverter : CriteriaStructTypeConverter
    {
        public NonZeroPointStructTypeConverter() : base(new NonZeroPointTypeConverter(), "Value")
        {
        }
    }
}
