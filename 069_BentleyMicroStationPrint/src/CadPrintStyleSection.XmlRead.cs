/*
 * Reads the print settings of a "Cad" section out of an XML document into the properties of this
 * print style section. The method scans every element named Section and takes the first one whose
 * first attribute matches "Cad", ignoring case. It then walks that element's direct children in
 * document order and dispatches on each child's tag name. Simple values are parsed inline, while
 * the area, fence, level, reference and custom property children are passed as whole nodes to
 * helper methods. Unrecognized tags are kept as raw XML in UnprocessedItems, and the return value
 * is worked out from IsEmpty and that list once the walk ends.
 */
using System;
using System.Globalization;
using System.Xml;

using Bentley.Geometry;


namespace Bentley.MicroStation.Print
    {
    using Units = Bentley.Print.Units;
    /*======================================================================================+
    |   class CadPrintStyleSection
    +======================================================================================*/
    public partial class CadPrintStyleSection : ICadPrintStyleSection, IInternalPrintStyleSection
        {
        /*------------------------------------------------------------------------------------**/
        /// <summary>
        /// Initializes this section from the specified XmlDocument.
        /// </summary>
        /// <param name="xmlDoc">   (in) XmlDocument to import settings from. </param>
        /// <returns>
        /// true if any settings were found in the Xml;
        /// false if no recognizable data was encountered.
        /// </returns>
        /*---------------+---------------+---------------+---------------+---------------+------*/
        public virtual bool InitializeFromXmlDocument (System.Xml.XmlDocument xmlDoc)
            {
            // Holds true so that each TryParse result can be compared against it. "== paramOk"
            // therefore reads as "the parse succeeded", and a property is assigned only on that
            // path.
            bool paramOk = true;

            // GetElementsByTagName searches the whole document at any depth, so it finds a Section
            // element nested inside other elements as well as one at the top level.
            XmlNodeList sections = xmlDoc.GetElementsByTagName ("Section");

            XmlNode thisSection = null;

            // Only the first matching section is used. The break means any later Section whose
            // first attribute is also "Cad" is never read.
            foreach (XmlNode section in sections)
                {
                // Only the first attribute is compared, and it is chosen by position rather than
                // by name. The section is therefore recognized only when its identifying attribute
                // comes first on the element. The comparison ignores case, so "cad" and "CAD"
                // match as well.
                if (String.Compare (section.Attributes[0].Value, "Cad", true) == 0) 
                    {
                    thisSection = section;
                    break;
                    }
                }

            // When no Cad section is found, nothing is read or changed. The result then depends
            // only on the IsEmpty and UnprocessedItems state the object already had before the
            // call.
            if (thisSection != null)
                {
                // Children are handled in document order, and each property is written only when
                // its tag appears. Settings that are not mentioned keep their previous values, so
                // the read merges into the current state. When a tag appears twice, the later
                // value wins.
                foreach (XmlNode node in thisSection.ChildNodes)
                    {
                    // Each tag test is a case-insensitive comparison of the node name against a
                    // tag constant, and the tests run top to bottom, so the first branch that
                    // matches handles the node.
                    if (String.Compare (node.Name, CadPrintStyleSectionXmlTag.SourceFilePath, true) == 0)
                        {
                        // String settings take the element's inner text as it stands. An empty
                        // element gives an empty string, and no trimming or validation happens at
                        // this point.
                        SourceFilePath = node.InnerText;                        
                        }
                    else if (String.Compare (node.Name, CadPrintStyleSectionXmlTag.ModelNames, true) == 0)
                        {
                        // The inner text of each child of the ModelNames node is appended to the
                        // list. The list is not cleared first, so names already present stay, and
                        // reading the same document twice adds the same names again.
                        foreach (XmlNode modelNode in node.ChildNodes)
                            {
                            ModelNames.Add(modelNode.InnerText);
                            }
                        // The modified mark is set whenever the list is non-empty after this node
                        // is read, and that count includes names that were in the list before. An
                        // empty ModelNames node with an already empty list leaves the mark alone.
                        if (ModelNames.Count > 0)
                            SetModelNamesModified();
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.ViewGroupName, true) == 0)
                        {
                        ViewGroupName = node.InnerText;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.UpdateName, true) == 0)
                        {
                        // UpdateName is switched on by the mere presence of the tag. Its content
                        // is not read, and no path in this method turns the flag off.
                        UpdateName = true;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.UpdateFromSource, true) == 0)
                        {
                        // UpdateFromSource follows the same presence-only rule as UpdateName.
                        UpdateFromSource = true;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.NoProjectWorkspace, true) == 0)
                        {
                        // Flags are stored as integers: "1" gives true, and any other integer,
                        // such as "0" or "2", gives false. Int32.Parse uses the current culture
                        // and throws on empty or non-numeric text. That exception ends the whole
                        // read, and any properties already assigned by earlier children stay
                        // changed.
                        bool noProjectWorkspace = Int32.Parse(node.InnerText) == 1;

                        NoProjectWorkspace = noProjectWorkspace;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.ProjectWorkspace, true) == 0)
                        {
                        ProjectWorkspace = node.InnerText;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.NoUserWorkspace, true) == 0)
                        {
                        // Uses the same 0/1 integer convention as NoProjectWorkspace. The
                        // workspace path itself comes from a separate tag, and this method does
                        // not link the two.
                        bool noUserWorkspace = Int32.Parse(node.InnerText) == 1;

                        NoUserWorkspace = noUserWorkspace;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.UserWorkspace, true) == 0)
                        {
                        UserWorkspace = node.InnerText;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.PrintDefsCreationFromModelMode, true) == 0)
                        {
                        // The text is matched case-insensitively against the name of each listed
                        // member, so "views" selects Views. Text that matches none of them leaves
                        // the property as it was, raises no error and is not added to
                        // UnprocessedItems.
                        if (String.Compare (node.InnerText, PrintDefsCreationFromModelMode.Expanded.ToString(), true) == 0)
                            PrintDefsCreationFromModelMode = PrintDefsCreationFromModelMode.Expanded;
                        else if (String.Compare (node.InnerText, PrintDefsCreationFromModelMode.ViewGroups.ToString(), true) == 0)
                            PrintDefsCreationFromModelMode = PrintDefsCreationFromModelMode.ViewGroups;
                        else if (String.Compare (node.InnerText, PrintDefsCreationFromModelMode.Views.ToString(), true) == 0)
                            PrintDefsCreationFromModelMode = PrintDefsCreationFromModelMode.Views;
                        else if (String.Compare (node.InnerText, PrintDefsCreationFromModelMode.Models.ToString(), true) == 0)
                            PrintDefsCreationFromModelMode = PrintDefsCreationFromModelMode.Models;
                        else if (String.Compare (node.InnerText, PrintDefsCreationFromModelMode.CurrentModel.ToString(), true) == 0)
                            PrintDefsCreationFromModelMode = PrintDefsCreationFromModelMode.CurrentModel;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.Units, true) == 0)
                        {
                        // Units follows the same name-matching rule. The six listed names are the
                        // only ones accepted, and any other text, such as "Yards", is dropped
                        // without changing the property.
                        if (String.Compare (node.InnerText, Units.Feet.ToString(), true) == 0)
                            Units = Units.Feet;
                        else if (String.Compare (node.InnerText, Units.Inches.ToString(), true) == 0)
                            Units = Units.Inches;
                        else if (String.Compare (node.InnerText, Units.Meters.ToString(), true) == 0)
                            Units = Units.Meters;
                        else if (String.Compare (node.InnerText, Units.Millimeters.ToString(), true) == 0)
                            Units = Units.Millimeters;
                        else if (String.Compare (node.InnerText, Units.WorkingUnits.ToString(), true) == 0)
                            Units = Units.WorkingUnits;
                        else if (String.Compare (node.InnerText, Units.Points.ToString(), true) == 0)
                            Units = Units.Points;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.PaperSource, true) == 0)
                        {
                        PaperSource = node.InnerText;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.PrinterForm, true) == 0)
                        {
                        PrinterForm = node.InnerText;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.Orientation, true) == 0)
                        {
                        // Only Landscape and Portrait are recognized. Any other text leaves
                        // Orientation unchanged.
                        if (String.Compare (node.InnerText, Orientation.Landscape.ToString(), true) == 0)
                            Orientation = Orientation.Landscape;
                        else if (String.Compare (node.InnerText, Orientation.Portrait.ToString(), true) == 0)
                            Orientation = Orientation.Portrait;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.ViewNumber, true) == 0)
                        {
                        int viewNbr = 0;

                        // The view number is parsed with the invariant culture and integer style,
                        // which allows a leading sign and surrounding white space, so "3", "-2"
                        // and " 3 " all succeed. On failure ViewNumber keeps its previous value.
                        if (Int32.TryParse (node.InnerText, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out viewNbr) == paramOk)
                            ViewNumber = viewNbr;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.ViewName, true) == 0)
                        {
                        ViewName = node.InnerText;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.AutoArea, true) == 0)
                        {
                        // The helper receives the whole AutoArea node and reads its children
                        // itself. Nothing here checks what it found or affects the return value
                        // directly.
                        GetAutoAreaFromXmlNode (node);
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.FencePoints, true) == 0)
                        {
                        // Fence points are handed to a helper as a whole node, in the same way as
                        // the auto area.
                        GetFencePointsFromXmlNode (node);
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.NoLevelOverrides, true) == 0)
                        {
                        // NoLevelOverrides and the LevelOverrides node are separate tags. One is a
                        // 0/1 flag and the other is read by a helper, and neither clears the other
                        // here.
                        bool noLevelOverrides = Int32.Parse(node.InnerText) == 1;

                        NoLevelOverrides = noLevelOverrides;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.LevelOverrides, true) == 0)
                        {
                        GetLevelOverridesFromXmlNode (node);
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.NoReferenceOverrides, true) == 0)
                        {
                        // The reference override flag and node mirror the level override pair
                        // above.
                        bool noReferenceOverrides = Int32.Parse(node.InnerText) == 1;

                        NoReferenceOverrides = noReferenceOverrides;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.ReferenceOverrides, true) == 0)
                        {
                        GetReferenceOverridesFromXmlNode (node);
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.DesignAreaMode, true) == 0)
                        {
                        // Drawing, Full and Clip are the only names accepted. Anything else leaves
                        // DesignAreaMode unchanged.
                        if (String.Compare (node.InnerText, DesignAreaMode.Drawing.ToString(), true) == 0)
                            DesignAreaMode = DesignAreaMode.Drawing;
                        else if (String.Compare (node.InnerText, DesignAreaMode.Full.ToString(), true) == 0)
                            DesignAreaMode = DesignAreaMode.Full;
                        else if (String.Compare (node.InnerText, DesignAreaMode.Clip.ToString(), true) == 0)
                            DesignAreaMode = DesignAreaMode.Clip;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.FullSheet, true) == 0)
                        {
                        // An Int32.Parse failure on any of these 0/1 flags throws, rather than
                        // being skipped the way the TryParse fields are.
                        bool enabled = Int32.Parse(node.InnerText) == 1;

                        FullSheet = enabled;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.Rotation, true) == 0)
                        {
                        double rot = 0;

                        // Floating-point values use the invariant culture, so the decimal
                        // separator must be a period. "90.5" parses, while "90,5" fails and leaves
                        // Rotation unchanged. No range is applied, so a value such as 450 is
                        // stored as given.
                        if (Double.TryParse (node.InnerText, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out rot) == paramOk)
                            Rotation = rot;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.AutoFenceAlignMode, true) == 0)
                        {
                        // Only the two listed align modes are recognized, and any other text is
                        // ignored.
                        if (String.Compare (node.InnerText, AutoAlignMode.HorizontalLandscape.ToString(), true) == 0)
                            AutoFenceAlignMode = AutoAlignMode.HorizontalLandscape;
                        else if (String.Compare (node.InnerText, AutoAlignMode.VerticalPortrait.ToString(), true) == 0)
                            AutoFenceAlignMode = AutoAlignMode.VerticalPortrait;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.Rescale, true) == 0)
                        {
                        // Rescale is written as two numbers separated by a comma, for example
                        // "0.5,2".
                        char[] delimiters = {','};

                        string[] valArray = node.InnerText.Split(delimiters);

                        // Exactly two parts are required. "0.5" splits into one part and "1,2,3"
                        // into three, and both are ignored.
                        if (valArray.GetLength (0) == 2)
                            {
                            // Both coordinates start at -1, which acts as a "not parsed" marker. A
                            // coordinate whose text fails to parse keeps that value.
                            DPoint2d tempDPoint2d = new DPoint2d (-1, -1);

                            double xVal = 0;
                            double yVal = 0;

                            if (Double.TryParse (valArray[0], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out xVal) == paramOk)
                                tempDPoint2d.X = xVal;

                            if (Double.TryParse (valArray[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out yVal) == paramOk)
                                tempDPoint2d.Y = yVal;

                            // Rescale is assigned only when both coordinates have moved off -1.
                            // For "0.5,2" the point becomes (0.5, 2) and is stored. For "abc,2", X
                            // stays -1 and nothing is stored. Text that gives -1 outright, such as
                            // "-1,2", is rejected the same way.
                            if (tempDPoint2d.X != -1 && tempDPoint2d.Y != -1)
                                Rescale = tempDPoint2d;
                            }
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.RescaleX, true) == 0)
                        {
                        // The initial -1 plays no part in the result, because TryParse writes 0 to
                        // its out argument on failure and RescaleX is assigned only on success.
                        double rescaleX = -1;

                        if (Double.TryParse (node.InnerText, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out rescaleX) == paramOk)
                            RescaleX = rescaleX;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.RescaleY, true) == 0)
                        {
                        double rescaleY = -1;

                        if (Double.TryParse (node.InnerText, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out rescaleY) == paramOk)
                            RescaleY = rescaleY;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.Scale, true) == 0)
                        {
                        // Scale is written as master units and paper units separated by a colon,
                        // for example "1:100".
                        char[] delimiters = {':'};

                        string[] valArray = node.InnerText.Split(delimiters);

                        // Exactly two parts are needed, so "100" or "1:2:3" is ignored.
                        if (valArray.GetLength (0) == 2)
                            {
                            // Both sides start at 0, so a side that fails to parse also fails the
                            // positive check below.
                            PrintScale tempPrintScale = new PrintScale (0, 0);

                            double masterUnits = 0;
                            double paperUnits = 0;

                            if (Double.TryParse (valArray[0], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out masterUnits) == paramOk)
                                tempPrintScale.MasterUnits = masterUnits;

                            if (Double.TryParse (valArray[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out paperUnits) == paramOk)
                                tempPrintScale.PaperUnits = paperUnits;

                            // The scale is stored only when both sides are strictly positive.
                            // "1:100" gives MasterUnits 1 and PaperUnits 100 and is stored.
                            // "0:100", "-1:100" and "x:100" all leave Scale as it was.
                            if (tempPrintScale.MasterUnits > 0.0 && tempPrintScale.PaperUnits > 0.0) 
                                Scale = tempPrintScale;
                            }
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.SizeX, true) == 0)
                        {
                        // Sizes are parsed like the other doubles. Zero or negative values are not
                        // filtered here, unlike Scale.
                        double sizeX = 0;

                        if (Double.TryParse (node.InnerText, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out sizeX) == paramOk)
                            SizeX = sizeX;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.SizeY, true) == 0)
                        {
                        double sizeY = 0;

                        if (Double.TryParse (node.InnerText, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out sizeY) == paramOk)
                            SizeY = sizeY;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.Maximize, true) == 0)
                        {
                        // The Maximize tag only records that it was present, like AutoCenter
                        // below. Its text is never read.
                        IsMaximizeDefined = true;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.MirrorAboutX, true) == 0)
                        {
                        // Mirror flags use the 0/1 convention, and each axis is read from its own
                        // tag.
                        bool mirrorAboutX = Int32.Parse(node.InnerText) == 1;

                        MirrorAboutX = mirrorAboutX;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.MirrorAboutY, true) == 0)
                        {
                        bool mirrorAboutY = Int32.Parse(node.InnerText) == 1;

                        MirrorAboutY = mirrorAboutY;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.OriginX, true) == 0)
                        {
                        double originX = 0;

                        // The origin coordinates are read independently. A document can set
                        // OriginX without OriginY, and the missing one keeps its previous value.
                        if (Double.TryParse (node.InnerText, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out originX) == paramOk)
                            OriginX = originX;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.OriginY, true) == 0)
                        {
                        double originY = 0;

                        if (Double.TryParse (node.InnerText, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out originY) == paramOk)
                            OriginY = originY;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.AutoCenter, true) == 0)
                        {
                        // Presence alone marks auto-centering as defined. An AutoCenter element
                        // with any content, even "0", still sets the mark.
                        IsAutoCenterDefined = true;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.ApplyColorModeToRaster, true) == 0)
                        {
                        bool enabled = Int32.Parse(node.InnerText) == 1;

                        ApplyColorModeToRaster = enabled;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.BorderComment, true) == 0)
                        {
                        // The border comment is stored as raw inner text, so any markup inside the
                        // element is reduced to its text content.
                        BorderComment = node.InnerText;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.PrintTo3D, true) == 0)
                        {
                        // This flag and the long run of print option flags below all use the same
                        // 0/1 integer rule and share the same exception behavior on bad text.
                        bool enabled = Int32.Parse(node.InnerText) == 1;
                        PrintTo3D = enabled;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.PrintBorder, true) == 0)
                        {
                        bool enabled = Int32.Parse(node.InnerText) == 1;

                        PrintBorder = enabled;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.PrintBrokenAssociationSymbology, true) == 0)
                        {
                        bool enabled = Int32.Parse(node.InnerText) == 1;

                        PrintBrokenAssociationSymbology = enabled;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.PrintConstructions, true) == 0)
                        {
                        bool enabled = Int32.Parse(node.InnerText) == 1;

                        PrintConstructions = enabled;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.PrintCustomLineStyles, true) == 0)
                        {
                        bool enabled = Int32.Parse(node.InnerText) == 1;

                        PrintCustomLineStyles = enabled;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.PrintDimensions, true) == 0)
                        {
                        bool enabled = Int32.Parse(node.InnerText) == 1;

                        PrintDimensions = enabled;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.PrintDisplaySet, true) == 0)
                        {
                        bool enabled = Int32.Parse(node.InnerText) == 1;

                        PrintDisplaySet = enabled;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.PrintEnterDataFields, true) == 0)
                        {
                        bool enabled = Int32.Parse(node.InnerText) == 1;

                        PrintEnterDataFields = enabled;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.PrintFastCells, true) == 0)
                        {
                        bool enabled = Int32.Parse(node.InnerText) == 1;

                        PrintFastCells = enabled;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.PrintFastCurves, true) == 0)
                        {
                        bool enabled = Int32.Parse(node.InnerText) == 1;

                        PrintFastCurves = enabled;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.PrintFenceBoundary, true) == 0)
                        {
                        bool enabled = Int32.Parse(node.InnerText) == 1;

                        PrintFenceBoundary = enabled;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.PrintFill, true) == 0)
                        {
                        bool enabled = Int32.Parse(node.InnerText) == 1;

                        PrintFill = enabled;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.PrintClipBack, true) == 0)
                        {
                        bool enabled = Int32.Parse(node.InnerText) == 1;

                        PrintClipBack = enabled;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.PrintClipFront, true) == 0)
                        {
                        bool enabled = Int32.Parse(node.InnerText) == 1;

                        PrintClipFront = enabled;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.PrintClipVolume, true) == 0)
                        {
                        bool enabled = Int32.Parse(node.InnerText) == 1;

                        PrintClipVolume = enabled;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.PrintLevelSymbology, true) == 0)
                        {
                        // Level symbology, like the other options, is set only when its tag
                        // appears, so a style that omits it inherits whatever value the object
                        // already held.
                        bool enabled = Int32.Parse(node.InnerText) == 1;

                        PrintLevelSymbology = enabled;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.PrintLineWeights, true) == 0)
                        {
                        bool enabled = Int32.Parse(node.InnerText) == 1;

                        PrintLineWeights = enabled;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.PrintPatterns, true) == 0)
                        {
                        bool enabled = Int32.Parse(node.InnerText) == 1;

                        PrintPatterns = enabled;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.PrintPoints, true) == 0)
                        {
                        bool enabled = Int32.Parse(node.InnerText) == 1;

                        PrintPoints = enabled;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.PrintRaster, true) == 0)
                        {
                        bool enabled = Int32.Parse(node.InnerText) == 1;

                        PrintRaster = enabled;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.PrintRasterAsGrayscale, true) == 0)
                        {
                        bool enabled = Int32.Parse(node.InnerText) == 1;

                        PrintRasterAsGrayscale = enabled;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.PrintBinaryRasterAsIs, true) == 0)
                        {
                        bool enabled = Int32.Parse(node.InnerText) == 1;

                        PrintBinaryRasterAsIs = enabled;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.PrintText, true) == 0)
                        {
                        bool enabled = Int32.Parse(node.InnerText) == 1;

                        PrintText = enabled;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.PrintTextNodes, true) == 0)
                        {
                        bool enabled = Int32.Parse(node.InnerText) == 1;

                        PrintTextNodes = enabled;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.PrintTags, true) == 0)
                        {
                        bool enabled = Int32.Parse(node.InnerText) == 1;

                        PrintTags = enabled;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.PrintTransparency, true) == 0)
                        {
                        bool enabled = Int32.Parse(node.InnerText) == 1;

                        PrintTransparency = enabled;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.UseViewBackgroundColorForRender, true) == 0)
                        {
                        bool enabled = Int32.Parse(node.InnerText) == 1;

                        UseViewBackgroundColorForRender = enabled;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.Rasterized, true) == 0)
                        {
                        // Rasterized is a separate flag from the raster DPI and quality values
                        // below. Reading those values does not switch rasterizing on.
                        bool enabled = Int32.Parse(node.InnerText) == 1;

                        Rasterized = enabled;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.RasterDPI, true) == 0)
                        {
                        double rasterVal = 0;

                        // Raster DPI, quality, contrast and brightness are all parsed as
                        // invariant-culture doubles with no range check, so a zero or negative
                        // value is passed straight to its property.
                        if (Double.TryParse (node.InnerText, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out rasterVal) == paramOk)
                            RasterDPI = rasterVal;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.RasterQuality, true) == 0)
                        {
                        double rasterVal = 0;

                        if (Double.TryParse (node.InnerText, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out rasterVal) == paramOk)
                            RasterQuality = rasterVal;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.RasterContrast, true) == 0)
                        {
                        double rasterVal = 0;

                        if (Double.TryParse (node.InnerText, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out rasterVal) == paramOk)
                            RasterContrast = rasterVal;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.RasterBrightness, true) == 0)
                        {
                        double rasterVal = 0;

                        if (Double.TryParse (node.InnerText, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out rasterVal) == paramOk)
                            RasterBrightness = rasterVal;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.NoPenTable, true) == 0)
                        {
                        // The pen table flag and the pen table path come from separate tags and
                        // are set independently. Reading one neither clears nor checks the other.
                        bool wasPenTableRemoved = Int32.Parse(node.InnerText) == 1;

                        NoPenTable = wasPenTableRemoved;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.PenTable, true) == 0)
                        {
                        PenTableFilePath = node.InnerText;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.NoDesignScript, true) == 0)
                        {
                        // The design script flag and path follow the same independent pairing as
                        // the pen table.
                        bool wasDesignScriptRemoved = Int32.Parse(node.InnerText) == 1;

                        NoDesignScript = wasDesignScriptRemoved;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.DesignScript, true) == 0)
                        {
                        DesignScriptFilePath = node.InnerText;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.ColorMode, true) == 0)
                        {
                        // Only Bitmask, Color and WhiteOnBlack are recognized as color modes.
                        // Other text is ignored.
                        if (String.Compare (node.InnerText, ColorMode.Bitmask.ToString(), true) == 0)
                            ColorMode = ColorMode.Bitmask;
                        else if (String.Compare (node.InnerText, ColorMode.Color.ToString(), true) == 0)
                            ColorMode = ColorMode.Color;
                        else if (String.Compare (node.InnerText, ColorMode.WhiteOnBlack.ToString(), true) == 0)
                            ColorMode = ColorMode.WhiteOnBlack;
                        }
                    else if (String.Compare(node.Name, CadPrintStyleSectionXmlTag.CustomProperties, true) == 0)
                        {
                        // Custom properties are delegated to a helper along with the whole node.
                        GetCustomPropertiesFromXmlNode(node);
                        }
                    else
                        {
                        // Any child that no branch above matches is kept as its OuterXml string.
                        // Unknown settings therefore survive the read and also count toward the
                        // result below.
                        UnprocessedItems.Add (node.OuterXml);
                        }
                    }
                }

            // Returns false only when IsEmpty reports nothing set and no unknown tags were kept. A
            // Cad section that holds nothing but unrecognized tags still returns true. Both inputs
            // include state the object had before this call.
            if (IsEmpty && UnprocessedItems.Count == 0)
                return false;
            else
                return true;
            }
        }
    }
