// Stand-in for the host program's WinForms controls: the drop-down list of a model's line styles.
using System.Collections.Generic;
using System.Linq;
using Bentley.Internal.MicroStation;

namespace Bentley.MicroStation.WinForms.Controls
{
    public class LineStyleDropDownPanel : ValueDropDownPanel
    {
        public LineStyleDropDownPanel (ModelReference model, bool allowStyleByLevel, LineStyleID? current) : base (Styles (model, allowStyleByLevel).Select (s => (object)s.GetNumber (false)).ToArray (), Styles (model, allowStyleByLevel).Select (s => s.Name).ToArray ())
        {
            if (current.HasValue)
                SelectedObject = current.Value;
        }

        private static List<LineStyle> Styles (ModelReference model, bool allowStyleByLevel)
        {
            List<LineStyle> styles = new List<LineStyle> ();
            using (LineStyleEnumerator enumerator = new LineStyleEnumerator (model, null, true))
            {
                while (enumerator.MoveNext ())
                {
                    if (allowStyleByLevel || LineStyleID.StyleByLevel != enumerator.Current.GetNumber (false))
                        styles.Add (enumerator.Current);
                }
            }
            return styles;
        }

        /// <summary>The selected style's LineStyleID; InvalidStyle when none is selected.</summary>
        public object SelectedValue
        {
            get { return SelectedObject ?? LineStyleID.InvalidStyle; }
            set { SelectedObject = value; }
        }
    }
}
