// Stand-in for the host program: its own keyins on references and levels. REFERENCE CLIP BOUNDARY (the element method):
// the first data point identifies the closed element that bounds the clip (of the active model, or shown through one of
// its references), the second accepts it; the third identifies the reference to clip (by an element it shows), the
// fourth accepts, and that reference's clip boundary is the element's outline in the active model; a reset starts again.
// LEVEL SET DISPLAY ON|OFF [file:<logical name>] "<level>": the display of the active model's level, or of the attached
// model's level in the active model's reference of that logical name.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Bentley.Geometry;
using Bentley.MicroStation;
using InteropElement = Bentley.Interop.MicroStationDGN.Element;
using InteropPoint = Bentley.Interop.MicroStationDGN.Point3d;

namespace Bentley.Internal.MicroStation
{
    internal static class ReferenceKeyins
    {
        private static readonly Regex s_levelDisplay = new Regex ("^LEVEL\\s+SET\\s+DISPLAY\\s+(ON|OFF)\\s+(?:FILE:(\\S*)\\s+)?\"?([^\"]+)\"?$", RegexOptions.IgnoreCase);

        /// <summary>Runs the keyin when it is one of these keyins; false when not.</summary>
        internal static bool Process (string keyin, string[] words)
        {
            Match level = s_levelDisplay.Match (keyin.Trim ());
            if (level.Success)
            {
                SetLevelDisplay (level.Groups[2].Success ? level.Groups[2].Value : null, level.Groups[3].Value.Trim (), "ON".Equals (level.Groups[1].Value, StringComparison.OrdinalIgnoreCase));
                return true;
            }
            if (3 != words.Length || !"REFERENCE".Equals (words[0], StringComparison.OrdinalIgnoreCase) || !"CLIP".Equals (words[1], StringComparison.OrdinalIgnoreCase)
                || !"BOUNDARY".Equals (words[2], StringComparison.OrdinalIgnoreCase))
                return false;
            StartClipBoundary ();
            return true;
        }

        private static void SetLevelDisplay (string logicalName, string levelName, bool on)
        {
            ModelReference model = ModelReference.Active;
            ReferenceAttachment reference = null;
            if (null != logicalName)
            {
                reference = model.References.OfType<ReferenceAttachment> ().FirstOrDefault (r => string.Equals (r.LogicalName, logicalName, StringComparison.OrdinalIgnoreCase));
                model = null == reference ? null : AttachedModel (reference);
            }
            Level level = null == model ? null : model.FindLevel (levelName);
            if (null == level)
            {
                AddIn.HostMessageCenter.ShowErrorMessage ("Level not found: " + (null != logicalName ? "file:" + logicalName + " " : "") + levelName, null, false);
                return;
            }
            if (null == reference)
                level.IsDisplayed = on;
            else if (on)
                reference.LevelsNotDisplayed.Remove (level.Name);
            else
                reference.LevelsNotDisplayed.Add (level.Name);
        }

        /// <summary>The design file's model a reference shows (attached by its name); null for none.</summary>
        private static ModelReference AttachedModel (ReferenceAttachment reference)
        {
            return ModelReference.Models.FirstOrDefault (m => m.IsRoot && string.Equals (m.Name, reference.Name, StringComparison.OrdinalIgnoreCase));
        }

        private static void StartClipBoundary ()
        {
            DPoint3d[] outline = null;
            ReferenceAttachment clipped = null;
            int step = 0;
            PlacementCommand.Start ("Clip Reference", "Identify element", point => false, point =>
            {
                DPoint3d master = InteropPoint.FromUors (point, ModelReference.Active).ToDPoint3d ();
                if (0 == step)
                {
                    outline = ClosedOutline (master);
                    if (null == outline)
                        AddIn.HostMessageCenter.ShowErrorMessage ("Clip Reference: no closed element there", null, false);
                }
                else if (2 == step)
                {
                    clipped = ModelReference.Active.References.OfType<ReferenceAttachment> ().FirstOrDefault (r => null != LocateThrough (r, master));
                    if (null == clipped)
                        AddIn.HostMessageCenter.ShowErrorMessage ("Clip Reference: no reference there", null, false);
                }
                else if (3 == step)
                    clipped.ClipBoundary = outline.ToList ();
                if ((0 == step && null == outline) || (2 == step && null == clipped))
                    return false;
                return 4 == ++step;
            }, () => step = 0);
        }

        /// <summary>The outline (the active model's master units) of the closed element at the point: the active model's, else one a reference shows.</summary>
        private static DPoint3d[] ClosedOutline (DPoint3d master)
        {
            InteropElement element = Bentley.Interop.MicroStationDGN.CommandState.LocateElement (ModelReference.Active, InteropPoint.FromDPoint3d (master));
            if (IsClosed (element))
                return ((Bentley.Interop.MicroStationDGN.TraversableElement)element).GetVertices ().Select (v => v.ToDPoint3d ()).ToArray ();
            foreach (ReferenceAttachment reference in ModelReference.Active.References.OfType<ReferenceAttachment> ())
            {
                element = LocateThrough (reference, master);
                if (IsClosed (element))
                    return ((Bentley.Interop.MicroStationDGN.TraversableElement)element).GetVertices ().Select (v => ToParent (reference, v.ToDPoint3d ())).ToArray ();
            }
            return null;
        }

        private static bool IsClosed (InteropElement element)
        {
            return element is Bentley.Interop.MicroStationDGN.ClosedElement && element is Bentley.Interop.MicroStationDGN.TraversableElement;
        }

        /// <summary>The element the reference shows at the point of its parent (master units); null for none.</summary>
        private static InteropElement LocateThrough (ReferenceAttachment reference, DPoint3d master)
        {
            ModelReference model = AttachedModel (reference);
            if (null == model)
                return null;
            DPoint3d point = new DPoint3d (reference.ReferenceOrigin.X + (master.X - reference.MasterOrigin.X) / reference.ScaleMasterUnits,
                reference.ReferenceOrigin.Y + (master.Y - reference.MasterOrigin.Y) / reference.ScaleMasterUnits, 0);
            return Bentley.Interop.MicroStationDGN.CommandState.LocateElement (model, InteropPoint.FromDPoint3d (point));
        }

        /// <summary>A point of the attached model (its master units) in the parent's master units.</summary>
        private static DPoint3d ToParent (ReferenceAttachment reference, DPoint3d point)
        {
            return new DPoint3d (reference.MasterOrigin.X + (point.X - reference.ReferenceOrigin.X) * reference.ScaleMasterUnits,
                reference.MasterOrigin.Y + (point.Y - reference.ReferenceOrigin.Y) * reference.ScaleMasterUnits, 0);
        }
    }
}
