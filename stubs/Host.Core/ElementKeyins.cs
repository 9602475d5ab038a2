// Stand-in for the host program: its own element keyins CHOOSE ALL (every element of the active model into the
// selection set), PLACE SHAPE and PLACE FENCE (each data point a corner; a reset closes the shape or defines the fence,
// from three corners, and the tool waits for the next one, as the host's tools stay active).
using System;
using System.Collections.Generic;
using System.Linq;
using Bentley.Geometry;
using Bentley.Internal.MicroStation.Elements;

namespace Bentley.Internal.MicroStation
{
    internal static class ElementKeyins
    {
        /// <summary>Runs the keyin's words when they are one of these keyins; false when not.</summary>
        internal static bool Process (string[] words)
        {
            if (2 != words.Length)
                return false;
            if ("CHOOSE".Equals (words[0], StringComparison.OrdinalIgnoreCase) && "ALL".Equals (words[1], StringComparison.OrdinalIgnoreCase))
            {
                foreach (Element element in ModelReference.Active.Elements.Where (e => !e.IsComplexComponent).ToList ())
                    SelectionSet.Add (element);
                return true;
            }
            bool fence = "FENCE".Equals (words[1], StringComparison.OrdinalIgnoreCase);
            if (!"PLACE".Equals (words[0], StringComparison.OrdinalIgnoreCase) || !fence && !"SHAPE".Equals (words[1], StringComparison.OrdinalIgnoreCase))
                return false;
            List<DPoint3d> corners = new List<DPoint3d> ();
            PlacementCommand.Start (fence ? "Place Fence" : "Place Shape", fence ? "Enter fence point" : "Enter shape vertex", point => false, point =>
            {
                corners.Add (point);
                return false;
            }, () =>
            {
                if (fence)
                    Bentley.Interop.MicroStationDGN.Fence.Define (corners);
                else if (corners.Count > 2)
                {
                    Element shape = new Element (ModelReference.Active, Element.ElementType.SHAPE);
                    foreach (DPoint3d corner in corners.Concat (new[] { corners[0] }))
                        shape.Points.Add (corner);
                }
                corners.Clear ();
            });
            return true;
        }
    }
}
