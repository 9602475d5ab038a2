using System;
using Bentley.topoGRAPH.EngineViewer.ObjectCreation;

namespace Bentley.topoGRAPH.EngineViewer
{
    /// <summary>
    /// Asks for the drawing scale 1:N of a plan view; N is a whole number above zero.
    /// </summary>
    public class DlgGraphicScale : DlgInsertValues
    {
        public DlgGraphicScale(int graphicScale)
            : base(CPTG3DStrings.Scale)
        {
            PositiveOnly = true;
            AddNumberRow(CPTG3DStrings.Scale + " 1:", graphicScale, 0);
            AddButtons();
        }

        public int GraphicScale
        {
            get { return Math.Max(1, (int)Math.Round(GetValue(0))); }
        }
    }
}
