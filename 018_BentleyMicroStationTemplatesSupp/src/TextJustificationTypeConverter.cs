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
    /// Shows the text justification by name.
    /// </summary>
    public class TextJustificationTypeConverter : StandardValuesTypeConverter
    {
        public TextJustificationTypeConverter() : base("LeftTop", "LeftCenter", "LeftBottom", "CenterTop", "CenterCenter", "CenterBottom", "RightTop", "RightCenter", "RightBottom")
        {
        }
    }
}
