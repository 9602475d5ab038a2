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
    /// Edits the level of a template setting entry.
    /// </summary>
    public class LevelStructEditor : CriteriaStructEditor
    {
        public LevelStructEditor() : base(new LevelEditor())
        {
        }
    }
}
