using System;
using TortaTix;
using System.Collections.Generic;
using TortaTix.BasicObjects;
using CPGraphic.Attribute;

namespace CPGraphic
{
    /// <summary>
    /// Static class containing all the global enumerations of the assembly
    /// </summary>
    public static class CPGraphEnum
    {
        /// <summary>
        /// Fill all the strings contained in a Dictionary linking the SheetMeshType enum to a description
        /// </summary>
        /// <returns>A dictionary linking the SheetMeshType enum to their description</returns>
        public static Dictionary<SheetMeshType, string> FillMeshTypeList()
        {
            // Each call builds and returns a new dictionary, so callers may change their copy
            // without affecting other callers.
            Dictionary<SheetMeshType, string> myDictionary = new Dictionary<SheetMeshType, string>();
            myDictionary.Add(SheetMeshType.Lines, AttributeStrings.lines);
            myDictionary.Add(SheetMeshType.Cross, AttributeStrings.cross);
            myDictionary.Add(SheetMeshType.Border, AttributeStrings.border);
            myDictionary.Add(SheetMeshType.None, AttributeStrings.none);

            // Only the counts are compared, so this catches an enum member added without a
            // matching Add line above. A repeated key never gets this far because Dictionary.Add
            // throws ArgumentException first.
            if (Enum.GetValues(typeof(SheetMeshType)).Length != myDictionary.Count)
            {
                // This throws on every call, not just once, so a missing text shows up the first
                // time the list is built.
                throw new Exception("A string is missing in the dictionary");
            }

            return myDictionary;
        }

        /// <summary>
        /// Fill all the strings contained in a Dictionary linking the PaperSheetFormat enum to a description
        /// </summary>
        /// <returns>A dictionary linking the PaperSheetFormat enum to their description</returns>
        public static Dictionary<PaperSheetFormat, string> FillSheetFormatList()
        {
            Dictionary<PaperSheetFormat, string> myDictionary = new Dictionary<PaperSheetFormat, string>();
            // ISO format names stay as literal text in every language. Only the free format below
            // uses a translated resource string.
            myDictionary.Add(PaperSheetFormat.A0, "A0");
            myDictionary.Add(PaperSheetFormat.A1, "A1");
            myDictionary.Add(PaperSheetFormat.A2, "A2");
            myDictionary.Add(PaperSheetFormat.A3, "A3");
            myDictionary.Add(PaperSheetFormat.A4, "A4");
            myDictionary.Add(PaperSheetFormat.User, AttributeStrings.user);

            // Adding a format to PaperSheetFormat without a line here makes this method throw.
            if (Enum.GetValues(typeof(PaperSheetFormat)).Length != myDictionary.Count)
            {
                throw new Exception("A string is missing in the dictionary");
            }

            return myDictionary;
        }

        /// <summary>
        /// Fill all the strings contained in a Dictionary linking the GraphLabelHorizAlignment enum to a description
        /// </summary>
        /// <returns>A dictionary linking the GraphLabelHorizAlignment enum to their description</returns>
        public static Dictionary<GraphLabelHorizAlignment, string> FillLabelHorizAlignmentList()
        {
            Dictionary<GraphLabelHorizAlignment, string> myDictionary = new Dictionary<GraphLabelHorizAlignment, string>();
            // The Add order is the order callers get when enumerating, so a list filled from this
            // shows Center first.
            myDictionary.Add(GraphLabelHorizAlignment.Center, AttributeStrings.center);
            myDictionary.Add(GraphLabelHorizAlignment.Right, AttributeStrings.right);
            myDictionary.Add(GraphLabelHorizAlignment.Left, AttributeStrings.left);

            if (Enum.GetValues(typeof(GraphLabelHorizAlignment)).Length != myDictionary.Count)
            {
                throw new Exception("A string is missing in the dictionary");
            }

            return myDictionary;
        }

        /// <summary>
        /// Fill all the strings contained in a Dictionary linking the GraphLabelVertAlignment enum to a description
        /// </summary>
        /// <returns>A dictionary linking the GraphLabelVertAlignment enum to their description</returns>
        public static Dictionary<GraphLabelVertAlignment, string> FillLabelVertAlignmentList()
        {
            Dictionary<GraphLabelVertAlignment, string> myDictionary = new Dictionary<GraphLabelVertAlignment, string>();
            // Middle is added first, so it comes first when the dictionary is enumerated.
            myDictionary.Add(GraphLabelVertAlignment.Middle, AttributeStrings.middle);
            myDictionary.Add(GraphLabelVertAlignment.Top, AttributeStrings.top);
            myDictionary.Add(GraphLabelVertAlignment.Bottom, AttributeStrings.bottom);

            if (Enum.GetValues(typeof(GraphLabelVertAlignment)).Length != myDictionary.Count)
            {
                throw new Exception("A string is missing in the dictionary");
            }

            return myDictionary;
        }

        /// <summary>
        /// Fill all the strings contained in a Dictionary linking the RampType enum to a description
        /// </summary>
        /// <returns>A dictionary linking the RampType enum to their description</returns>
        public static Dictionary<RampType, string> FillRampTypeList()
        {
            Dictionary<RampType, string> myDictionary = new Dictionary<RampType, string>();
            myDictionary.Add(RampType.Head, AttributeStrings.head);
            myDictionary.Add(RampType.Foot, AttributeStrings.foot);

            // RampType must keep exactly two members, Head and Foot, or this check fails.
            if (Enum.GetValues(typeof(RampType)).Length != myDictionary.Count)
            {
                throw new Exception("A string is missing in the dictionary");
            }

            return myDictionary;
        }

        /// <summary>
        /// Fill all the strings contained in a Dictionary linking the SplineType enum to a description
        /// </summary>
        /// <returns>A dictionary linking the SplineType enum to their description</returns>
        public static Dictionary<SplineType, string> FillSplineTypeList()
        {
            Dictionary<SplineType, string> myDictionary = new Dictionary<SplineType, string>();
            // All seven SplineType members, including None, need a text. Leaving out None would
            // fail the count check.
            myDictionary.Add(SplineType.Cubic, AttributeStrings.cubic);
            myDictionary.Add(SplineType.BspLine, AttributeStrings.bspline);
            myDictionary.Add(SplineType.Circular, AttributeStrings.circular);
            myDictionary.Add(SplineType.CubicNatural, AttributeStrings.cubicNatural);
            myDictionary.Add(SplineType.Cardinal, AttributeStrings.cardinal);
            myDictionary.Add(SplineType.Linear, AttributeStrings.linear);
            myDictionary.Add(SplineType.None, AttributeStrings.none);

            // A new spline type added to the enum must get its AttributeStrings entry here, or
            // building this list throws.
            if (Enum.GetValues(typeof(SplineType)).Length != myDictionary.Count)
            {
                throw new Exception("A string is missing in the dictionary");
            }

            return myDictionary;
        }
    }
}
