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
    /// Shows the element class by name.
    /// </summary>
    public class ElementClassTypeConverter : StandardValuesTypeConverter
    {
        public ElementClassTypeConverter() : base("Primary", "PatternComponent", "Construction", "Dimension", "PrimaryRule", "LinearPatterned", "ConstructionRule")
        {
        }
    }
}
