/*
 * Serializes the Cad section of a print style into an XmlDocument, and supplies the paired value
 * and "is defined" properties that decide what gets written. WriteToXmlDocument checks one defined
 * flag per setting in a fixed order and appends one child fragment per set flag under a single
 * Section element. Any raw XML strings kept in UnprocessedItems are appended at the end. Most
 * value setters in this part store the value and raise the matching defined flag. Some setters
 * also clear other flags, such as rotation or origin, and some flag setters refuse true while the
 * backing value is null or empty.
 */
using System.Xml;
using System.Collections.Generic;

namespace Bentley.MicroStation.Print
{
    /// <summary>
    /// Class encapsulating the Cad section of a Print Style.
    /// </summary>
    /// <VendorDataPolicyDesription>
    /// Upon reading:
    /// Any data in a section that cannot be interpreted will be left in string form and is available for retrieval.
    /// If the section is present, the defaults are assigned to undefined values.
    /// Upon modifying:
    /// If any value is modified, a property is marked as defined and remains that way even if reset to the original default.
    /// Modified properties are written  in the XML upon serialization.
    /// If the section has at least one natively defined property, it is written upon serialization.
    /// If the section has no natively defined properties, but contains other data, it is written upon serialization.
    /// If the section has no natively defined properties and contains no data, it is removed upon serialization.
    /// </VendorDataPolicyDesription>
    public partial class CadPrintStyleSection : ICadPrintStyleSection, IInternalPrintStyleSection
    {
        #region Overridables

        /// <summary>
        /// Writes the Cad section to the supplied XmlDocument
        /// </summary>
        /// <param name="xmlDoc">The XmlDocument object to hold the XML for the Cad section.</param>
        /// <returns> TRUE if the section was written in the Xml, FALSE otherwise.</returns>
        public virtual bool WriteToXmlDocument(XmlDocument xmlDoc)
        {
            // A null document produces nothing and reports false rather than throwing, so callers
            // can treat false as "section not written".
            if (null == xmlDoc)
                return false;

            // The section is omitted only when it has no defined native properties and no leftover
            // raw XML. If either is present, the section is emitted even if just one child
            // results.
            if (IsEmpty && UnprocessedItems.Count == 0)
                return false;


            // The section is identified by its Name attribute ("Cad") rather than by its element
            // name, so every section shares the element name Section.
            XmlElement sectionElement = xmlDoc.CreateElement("Section");
            sectionElement.SetAttribute("Name", "Cad");
            // One variable is reused for every child fragment; each fragment is appended as soon
            // as it is built, so reusing the variable loses nothing.
            XmlDocumentFragment offspringElem = null;
            // The section is attached to the existing root element, so the document must already
            // have a root. On a document with no root, DocumentElement is null and this line
            // throws.
            xmlDoc.DocumentElement.AppendChild(sectionElement);

            // Children are appended in the order these checks appear, so the element order in the
            // output follows this sequence and not the order in which properties were set.
            if (IsSourceFilePathDefined)
            {
                offspringElem = CreateTextXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.SourceFilePath, SourceFilePath);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsDesignAreaModeDefined)
            {
                // Enum values are written with ToString(), which emits the member name such as
                // "Fence" rather than its numeric value.
                offspringElem = CreateTextXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.DesignAreaMode, DesignAreaMode.ToString());
                sectionElement.AppendChild(offspringElem);
            }
            if (IsModelNamesDefined)
            {
                // Model names, auto area, fence points, level and reference overrides, and custom
                // properties are collections or structures, so each has its own fragment builder
                // instead of the generic text or bool helpers.
                offspringElem = CreateModelNamesXmlFragment(xmlDoc);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsViewGroupNameDefined)
            {
                offspringElem = CreateTextXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.ViewGroupName, ViewGroupName);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsViewNumberDefined)
            {
                // ViewNumber uses the general format with the invariant culture, so the written
                // text does not depend on the machine's regional settings.
                offspringElem = CreateTextXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.ViewNumber, ViewNumber.ToString("G", System.Globalization.CultureInfo.InvariantCulture));
                sectionElement.AppendChild(offspringElem);
            }
            if (IsViewNameDefined)
            {
                offspringElem = CreateTextXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.ViewName, ViewName);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsPrinterFormDefined)
            {
                offspringElem = CreateTextXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.PrinterForm, PrinterForm);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsOrientationDefined)
            {
                offspringElem = CreateTextXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.Orientation, Orientation.ToString());
                sectionElement.AppendChild(offspringElem);
            }
            if (IsPrintDefsCreationFromModelModeDefined)
            {
                offspringElem = CreateTextXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.PrintDefsCreationFromModelMode, PrintDefsCreationFromModelMode.ToString());
                sectionElement.AppendChild(offspringElem);
            }
            if (IsPaperSourceDefined)
            {
                offspringElem = CreateTextXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.PaperSource, PaperSource);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsFullSheetDefined)
            {
                offspringElem = CreateBoolXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.FullSheet, FullSheet);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsUnitsDefined)
            {
                offspringElem = CreateTextXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.Units, Units.ToString());
                sectionElement.AppendChild(offspringElem);
            }
            if (IsScaleDefined)
            {
                var scale = Scale;
                double paperUnits = scale.PaperUnits;
                double masterUnits = scale.MasterUnits;
                // Scale is written as "master:paper", each part limited to six significant digits
                // with '.' as the decimal separator. For example, MasterUnits 100 and PaperUnits 1
                // give "100:1", and MasterUnits 12.3456789 gives "12.3457".
                string scaleString = string.Format("{0}:{1}", masterUnits.ToString("G6", System.Globalization.CultureInfo.InvariantCulture), paperUnits.ToString("G6", System.Globalization.CultureInfo.InvariantCulture));
                offspringElem = CreateTextXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.Scale, scaleString);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsSizeXDefined)
            {
                double sizeX = SizeX;
                // "G6" keeps six significant digits, so SizeX 215.98765 is written as "215.988".
                // Precision beyond that is lost on a write and re-read round trip.
                offspringElem = CreateTextXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.SizeX, sizeX.ToString("G6", System.Globalization.CultureInfo.InvariantCulture));
                sectionElement.AppendChild(offspringElem);
            }
            if (IsSizeYDefined)
            {
                double sizeY = SizeY;
                offspringElem = CreateTextXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.SizeY, sizeY.ToString("G6", System.Globalization.CultureInfo.InvariantCulture));
                sectionElement.AppendChild(offspringElem);
            }
            if (IsPercentMaxSizeDefined)
            {
                double percent = PercentMaxSize;
                offspringElem = CreateTextXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.PercentMaxSize, percent.ToString("G6", System.Globalization.CultureInfo.InvariantCulture));
                sectionElement.AppendChild(offspringElem);
            }
            if (IsMaximizeDefined)
            {
                offspringElem = CreateBoolXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.Maximize, IsMaximizeDefined);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsRotationDefined)
            {
                double rotation = Rotation;
                offspringElem = CreateTextXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.Rotation, rotation.ToString("G6", System.Globalization.CultureInfo.InvariantCulture));
                sectionElement.AppendChild(offspringElem);
            }
            if (IsAutoFenceAlignModeDefined)
            {
                offspringElem = CreateTextXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.AutoFenceAlignMode, AutoFenceAlignMode.ToString());
                sectionElement.AppendChild(offspringElem);
            }
            if (IsOriginXDefined)
            {
                double originX = OriginX;
                offspringElem = CreateTextXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.OriginX, originX.ToString("G6", System.Globalization.CultureInfo.InvariantCulture));
                sectionElement.AppendChild(offspringElem);
            }
            if (IsOriginYDefined)
            {
                double originY = OriginY;
                offspringElem = CreateTextXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.OriginY, originY.ToString("G6", System.Globalization.CultureInfo.InvariantCulture));
                sectionElement.AppendChild(offspringElem);
            }
            if (IsAutoCenterDefined)
            {
                offspringElem = CreateBoolXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.AutoCenter, IsAutoCenterDefined);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsRescaleDefined)
            {
                var rescale = Rescale;
                double y = rescale.y;
                double x = rescale.x;
                // Rescale is written as "x,y", with x first even though y is read first above. For
                // example, x 0.5 and y 2 give "0.5,2". The invariant culture keeps the comma
                // unambiguous because the decimal separator is always '.'.
                string rescaleString = string.Format("{0},{1}", x.ToString("G6", System.Globalization.CultureInfo.InvariantCulture), y.ToString("G6", System.Globalization.CultureInfo.InvariantCulture));
                offspringElem = CreateTextXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.Rescale, rescaleString);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsRescaleXDefined)
            {
                double rescaleX = RescaleX;
                offspringElem = CreateTextXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.RescaleX, rescaleX.ToString("G6", System.Globalization.CultureInfo.InvariantCulture));
                sectionElement.AppendChild(offspringElem);
            }
            if (IsRescaleYDefined)
            {
                double rescaleY = RescaleY;
                offspringElem = CreateTextXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.RescaleY, rescaleY.ToString("G6", System.Globalization.CultureInfo.InvariantCulture));
                sectionElement.AppendChild(offspringElem);
            }
            if (IsMirrorAboutXDefined)
            {
                offspringElem = CreateBoolXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.MirrorAboutX, MirrorAboutX);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsMirrorAboutYDefined)
            {
                offspringElem = CreateBoolXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.MirrorAboutY, MirrorAboutY);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsAutoAreaDefined)
            {
                // The auto-area fragment is built only when its flag is set; the IsAutoAreaDefined
                // setter keeps that flag false while the area object is null.
                offspringElem = CreateAutoAreaXmlFragment(xmlDoc);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsFencePointsDefined)
            {
                // Fence points go through a dedicated builder, since they are a list of
                // coordinates rather than a single value.
                offspringElem = CreateFencePointsXmlFragment(xmlDoc);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsNoLevelOverridesDefined)
            {
                offspringElem = CreateBoolXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.NoLevelOverrides, NoLevelOverrides);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsLevelOverridesDefined)
            {
                // The level overrides list and the NoLevelOverrides flag are separate elements. If
                // both defined flags are set, both are written, with the "No" element first.
                offspringElem = CreateLevelOverridesXmlFragment(xmlDoc);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsNoReferenceOverridesDefined)
            {
                offspringElem = CreateBoolXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.NoReferenceOverrides, NoReferenceOverrides);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsReferenceOverridesDefined)
            {
                offspringElem = CreateReferenceOverridesXmlFragment(xmlDoc);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsNoPenTableDefined)
            {
                // The pen table, design script and workspace settings each pair a boolean "No..."
                // element with a path element. Each of the two is written independently, according
                // to its own defined flag.
                offspringElem = CreateBoolXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.NoPenTable, NoPenTable);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsPenTableFilePathDefined)
            {
                offspringElem = CreateTextXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.PenTable, PenTableFilePath);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsNoDesignScriptDefined)
            {
                offspringElem = CreateBoolXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.NoDesignScript, NoDesignScript);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsDesignScriptFilePathDefined)
            {
                offspringElem = CreateTextXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.DesignScript, DesignScriptFilePath);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsNoProjectWorkspaceDefined)
            {
                offspringElem = CreateBoolXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.NoProjectWorkspace, NoProjectWorkspace);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsProjectWorkspaceDefined)
            {
                offspringElem = CreateTextXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.ProjectWorkspace, ProjectWorkspace);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsNoUserWorkspaceDefined)
            {
                offspringElem = CreateBoolXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.NoUserWorkspace, NoUserWorkspace);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsUserWorkspaceDefined)
            {
                offspringElem = CreateTextXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.UserWorkspace, UserWorkspace);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsColorModeDefined)
            {
                offspringElem = CreateTextXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.ColorMode, ColorMode.ToString());
                sectionElement.AppendChild(offspringElem);
            }
            if (IsRasterizedDefined)
            {
                offspringElem = CreateBoolXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.Rasterized, Rasterized);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsRasterDPIDefined)
            {
                double rasterDPI = RasterDPI;
                // The raster settings use the plain "G" format rather than "G6", so they are not
                // limited to six significant digits the way the size, origin, rotation and rescale
                // values are.
                offspringElem = CreateTextXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.RasterDPI, rasterDPI.ToString("G", System.Globalization.CultureInfo.InvariantCulture));
                sectionElement.AppendChild(offspringElem);
            }
            if (IsRasterQualityDefined)
            { 
                double rasterQuality = RasterQuality;
                offspringElem = CreateTextXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.RasterQuality, rasterQuality.ToString("G", System.Globalization.CultureInfo.InvariantCulture));
                sectionElement.AppendChild(offspringElem);
            }
            if (IsRasterContrastDefined)
            {
                double rasterContrast = RasterContrast;
                offspringElem = CreateTextXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.RasterContrast, rasterContrast.ToString("G", System.Globalization.CultureInfo.InvariantCulture));
                sectionElement.AppendChild(offspringElem);
            }
            if (IsRasterBrightnessDefined)
            {
                double rasterBrightness = RasterBrightness;
                offspringElem = CreateTextXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.RasterBrightness, rasterBrightness.ToString("G", System.Globalization.CultureInfo.InvariantCulture));
                sectionElement.AppendChild(offspringElem);
            }
            if (IsUpdateNameDefined)
            {
                offspringElem = CreateBoolXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.UpdateName, IsUpdateNameDefined);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsUpdateFromSourceDefined)
            {
                offspringElem = CreateBoolXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.UpdateFromSource, IsUpdateFromSourceDefined);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsBorderCommentDefined)
            {
                offspringElem = CreateTextXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.BorderComment, BorderComment);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsApplyColorModeToRasterDefined)
            {
                offspringElem = CreateBoolXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.ApplyColorModeToRaster, ApplyColorModeToRaster);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsPrintBinaryRasterAsIsDefined)
            {
                offspringElem = CreateBoolXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.PrintBinaryRasterAsIs, PrintBinaryRasterAsIs);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsPrintBorderDefined)
            {
                offspringElem = CreateBoolXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.PrintBorder, PrintBorder);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsPrintBrokenAssociationSymbologyDefined)
            {
                offspringElem = CreateBoolXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.PrintBrokenAssociationSymbology, PrintBrokenAssociationSymbology);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsPrintClipBackDefined)
            {
                offspringElem = CreateBoolXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.PrintClipBack, PrintClipBack);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsPrintClipFrontDefined)
            {
                offspringElem = CreateBoolXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.PrintClipFront, PrintClipFront);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsPrintClipVolumeDefined)
            {
                offspringElem = CreateBoolXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.PrintClipVolume, PrintClipVolume);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsPrintConstructionsDefined)
            {
                offspringElem = CreateBoolXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.PrintConstructions, PrintConstructions);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsPrintCustomLineStylesDefined)
            {
                offspringElem = CreateBoolXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.PrintCustomLineStyles, PrintCustomLineStyles);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsPrintDimensionsDefined)
            {
                offspringElem = CreateBoolXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.PrintDimensions, PrintDimensions);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsPrintDisplaySetDefined)
            {
                offspringElem = CreateBoolXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.PrintDisplaySet, PrintDisplaySet);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsPrintEnterDataFieldsDefined)
            {
                offspringElem = CreateBoolXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.PrintEnterDataFields, PrintEnterDataFields);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsPrintFenceBoundaryDefined)
            {
                offspringElem = CreateBoolXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.PrintFenceBoundary, PrintFenceBoundary);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsPrintFastCellsDefined)
            {
                offspringElem = CreateBoolXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.PrintFastCells, PrintFastCells);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsPrintFastCurvesDefined)
            {
                offspringElem = CreateBoolXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.PrintFastCurves, PrintFastCurves);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsPrintFillDefined)
            {
                offspringElem = CreateBoolXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.PrintFill, PrintFill);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsPrintLevelSymbologyDefined)
            {
                offspringElem = CreateBoolXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.PrintLevelSymbology, PrintLevelSymbology);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsPrintLineWeightsDefined)
            {
                offspringElem = CreateBoolXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.PrintLineWeights, PrintLineWeights);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsPrintPatternsDefined)
            {
                offspringElem = CreateBoolXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.PrintPatterns, PrintPatterns);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsPrintPointsDefined)
            {
                offspringElem = CreateBoolXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.PrintPoints, PrintPoints);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsPrintRasterDefined)
            {
                offspringElem = CreateBoolXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.PrintRaster, PrintRaster);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsPrintRasterAsGrayscaleDefined)
            {
                offspringElem = CreateBoolXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.PrintRasterAsGrayscale, PrintRasterAsGrayscale);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsPrintTagsDefined)
            {
                offspringElem = CreateBoolXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.PrintTags, PrintTags);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsPrintTextDefined)
            {
                offspringElem = CreateBoolXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.PrintText, PrintText);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsPrintTextNodesDefined)
            {
                offspringElem = CreateBoolXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.PrintTextNodes, PrintTextNodes);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsPrintTo3DDefined)
            {
                offspringElem = CreateBoolXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.PrintTo3D, PrintTo3D);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsPrintTransparencyDefined)
            {
                offspringElem = CreateBoolXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.PrintTransparency, PrintTransparency);
                sectionElement.AppendChild(offspringElem);
            }
            if (IsUseViewBackgroundColorForRenderDefined)
            {
                offspringElem = CreateBoolXmlFragment(xmlDoc, CadPrintStyleSectionXmlTag.UseViewBackgroundColorForRender, UseViewBackgroundColorForRender);
                sectionElement.AppendChild(offspringElem);
            }

            if (IsCustomPropertiesDefined)
            {
                // Custom properties are written only when their flag is set. That flag cannot be
                // raised while the collection is null or empty, so an empty collection never
                // produces an element.
                offspringElem = CreateCustomPropertiesXmlFragment(xmlDoc);
                sectionElement.AppendChild(offspringElem);
            }

            // Raw items are added after every known element, so on output they always follow the
            // natively handled settings regardless of where they appeared when read.
            if (UnprocessedItems.Count > 0)
            {
                foreach (string xmlItem in UnprocessedItems)
                {
                    XmlDocumentFragment fragment = xmlDoc.CreateDocumentFragment();
                    // Assigning InnerXml parses the stored string in the context of this document.
                    // A string that is not well-formed XML makes this throw an XmlException,
                    // leaving the section partly filled.
                    fragment.InnerXml = xmlItem;
                    sectionElement.AppendChild(fragment);
                }
            }

            // Reaching this point means the Section element has already been attached to the
            // document, even if no child fragment was added.
            return true;
        }
        #endregion // Overridables

        #region ICadPrintStyleSection Members

        /// <summary>Returns or specifies whether the CADIO Settings - Find Auto Area box is checked.</summary>
        /// <remarks>Only applicable when PrintDefsCreationFromModelModeProperty = FileByModelFull or FileByModelStored and DesignAreaModeProperty = AutoArea (DefinedModelMode).</remarks>
        public virtual bool IsAutoAreaDefined
        {
            get { return m_isAutoAreaDefined; }
            // Asking for true while no auto area object exists is turned back into false, so the
            // writer never has to build a fragment from a null area.
            set
            {
                bool defined = true;
                m_isAutoAreaDefined = value;
                // Only a request for true is checked; setting false always sticks. For example, if
                // the flag is set to true while m_autoArea is null, the flag ends up false.
                if (value == defined && m_autoArea == null)
                {
                    m_isAutoAreaDefined = false;
                }
            }
        }
        /// <summary>Returns or sets the four rectangular coordinates for the auto area.</summary>
        public virtual SettingsAutoArea AutoArea
        {
            get { return m_autoArea; }
            set
            {
                // The field is assigned before the flag is updated, so the IsAutoAreaDefined
                // setter below sees the new area when it runs its null check.
                m_autoArea = value;
                // Assigning null clears the defined flag, and any non-null area raises it. The
                // area is written only while an object is present.
                if (value == null)
                {
                    IsAutoAreaDefined = false;
                }
                else
                {
                    IsAutoAreaDefined = true;
                }
            }
        }

        /// <summary>Returns or specifies whether the apply-color-mode-to-raster property was specified by the developer (TRUE) or will it take on the default check state (FALSE).</summary>
        public virtual bool IsApplyColorModeToRasterDefined
        {
            get { return m_isApplyColorModeToRasterDefined; }
            // Setting this flag to false hides a stored value from serialization without changing
            // the value itself; the other plain flag setters in this part behave the same way.
            set { m_isApplyColorModeToRasterDefined = value; }
        }
        /// <summary>Returns or specifies whether Apply Color Mode To Raster is checked (TRUE) or not checked (FALSE).</summary>
        /// <remarks>Does not appear in Cad interface, but is available through dgnplot's dialog interface.</remarks>
        public virtual bool ApplyColorModeToRaster
        {
            get { return m_applyColorModeToRaster; }
            set
            {
                m_applyColorModeToRaster = value;
                // Any assignment marks the setting as defined, even one that repeats the default,
                // so it will be written from then on.
                m_isApplyColorModeToRasterDefined = true;
            }
        }
        /// <summary>Returns or specifies whether the auto align mode property was specified by the developer (TRUE) or will it take on the default check state (FALSE).</summary>
        public virtual bool IsAutoFenceAlignModeDefined
        {
            get { return m_isAutoFenceAlignModeDefined; }
            set { m_isAutoFenceAlignModeDefined = value; }
        }
        /// <summary>Returns or specifies the Auto Align mode property of the Section/Page Base tab (fence alignment).</summary>
        /// <remarks>Only applicable when DesignAreaModeProperty = Fence.
        /// And when DesignAreaModeProperty = AutoFence or Fence, AutoAlignMode = Rotate and Rescale, or Rotate is illegal.</remarks>
        public virtual AutoAlignMode AutoFenceAlignMode
        {
            get { return m_autoFenceAlignMode; }
            set
            {
                m_autoFenceAlignMode = value;
                // Choosing an align mode also marks it as defined, so it is serialized.
                m_isAutoFenceAlignModeDefined = true;
                // Setting an align mode clears the rotation defined flag, so a rotation value set
                // earlier is no longer written alongside the align mode. Setting Rotation again
                // afterwards would be needed to have it written.
                m_isRotationDefined = false;
            }
        }

        /// <summary>Returns or specifies whether the border comment was specified by the developer (TRUE) or will it take on the default check state (FALSE).</summary>
        public virtual bool IsBorderCommentDefined
        {
            get { return m_isBorderCommentDefined; }
            set
            {
                bool defined = true;
                // As with the auto area flag, true is accepted only while a comment string is
                // stored; false is always accepted.
                m_isBorderCommentDefined = value;
                if (value == defined)
                {
                    if (m_borderComment == null)
                    {
                        m_isBorderCommentDefined = false;
                    }
                }
            }
        }
        /// <summary>Returns or sets the optional border comment.</summary>
        public virtual string BorderComment
        {
            get { return m_borderComment; }
            set
            {
                // A null assignment is ignored completely: the previous comment and its defined
                // flag stay as they were. An empty string, however, is stored and marks the
                // comment as defined.
                if (value != null)
                {
                    m_borderComment = value;
                    m_isBorderCommentDefined = true;
                }
            }
        }

        /// <summary>Returns or specifies whether the color-mode property was specified by the developer (TRUE) or will it take on the default check state (FALSE).</summary>
        public virtual bool IsColorModeDefined
        {
            get { return m_isColorModeDefined; }
            set { m_isColorModeDefined = value; }
        }
        /// <summary>Returns or specifies the color-mode property of the General page, Output section.</summary>
        public virtual ColorMode ColorMode
        {
            get { return m_colorMode; }
            set
            {
                m_colorMode = value;
                // The color mode is written by its enum name, and only once this setter or the
                // flag setter has marked it defined.
                m_isColorModeDefined = true;
            }
        }

        /// <summary>Returns or specifies whether the CustomProperties collection should be written.</summary>
        /// <remarks>When setting this property to True, it will be False if the CustomProperties collection is empty.
        /// To force the CustomProperties collection to be written in XML, invoke the SetCustomPropertiesModified method.</remarks>
        public virtual bool IsCustomPropertiesDefined
        {
            get { return m_isCustomPropertiesDefined; }
            set
            {
                bool defined = true;
                // The flag is stored first and then withdrawn when the request is true but the
                // collection is null or has no items. For example, requesting true with zero
                // custom properties leaves the flag false.
                m_isCustomPropertiesDefined = value;
                if (value == defined)
                {
                    if (m_customProperties == null || m_customProperties.Count == 0)
                    {
                        m_isCustomPropertiesDefined = false;
                    }
                }
            }
        }
        /// <summary>Returns the collection of user defined properties.</summary>
        public virtual IList<SettingsCustomProperty> CustomProperties
        {
            // Only a getter is exposed, so callers change the list in place. Edits to the list do
            // not raise the defined flag by themselves.
            get { return m_customProperties; }
        }
        /// <summary>Force the CustomProperties collection to be written in XML.</summary>
        public virtual void SetCustomPropertiesModified()
        {
            // This goes through the checking setter, so the request has no effect while the
            // collection is null or empty.
            IsCustomPropertiesDefined = true;
        }
        /// <summary>Returns or specifies whether the design area mode property was specified by the developer (TRUE) or will it take on the default check state (FALSE).</summary>
        public virtual bool IsDesignAreaModeDefined
        {
            get { return m_isDesignAreaModeDefined; }
            set { m_isDesignAreaModeDefined = value; }
        }
        /// <summary>Returns or specifies the design area mode.</summary>
        /// <remarks>Only applicable when PrintDefsCreationFromModelModeProperty = FileByModelFull or FileByModelStored</remarks>
        public virtual DesignAreaMode DesignAreaMode
        {
            get { return m_designAreaMode; }
            set
            {
                m_designAreaMode = value;
                // Any assignment marks the mode as defined, so it will be written as its enum
                // name.
                m_isDesignAreaModeDefined = true;
            }
        }

        /// <summary>Returns or specifies whether the CADIO Settings - Auto Align Mode - Auto Center box is checked.</summary>
        /// <remarks>Only applicable when AutoFenceAlignModeProperty != AutoAlignMode.None
        /// And when DesignAreaModeProperty = AutoFence or Fence, AutoCenter = False and AutoAlignModeProperty = None is illegal.</remarks>
        public virtual bool IsAutoCenterDefined
        {
            get { return m_isAutoCenterDefined; }
            set { m_isAutoCenterDefined = value; }
        }
        /// <summary>Specifies if Auto Center is checked.</summary>
        /// <remarks>Only applicable when AutoFenceAlignModeProperty != AutoAlignMode.None
        /// And when DesignAreaModeProperty = AutoFence or Fence, AutoCenter = False and AutoAlignModeProperty = None is illegal.</remarks>
        public virtual bool AutoCenter
        {
            get { return m_autoCenter; }
            set
            {
                m_autoCenter = value;
                // The defined flag follows the value, so assigning false withdraws auto center
                // from serialization, while true marks it defined.
                m_isAutoCenterDefined = value;
                // Turning auto center on clears both origin defined flags, so explicit OriginX and
                // OriginY values are no longer written. Turning it off leaves the origin flags as
                // they were.
                if (value)
                {
                    m_isOriginXDefined = false;
                    m_isOriginYDefined = false;
                }
            }
        }

        /// <summary>Returns or specifies whether the mirror-about-x property was specified by the developer (TRUE) or will it take on the default check state (FALSE).</summary>
        public virtual bool IsMirrorAboutXDefined
        {
            get { return m_isMirrorAboutXDefined; }
            set { m_isMirrorAboutXDefined = value; }
        }
        /// <summary>Returns or specifies whether the mirror-about-x property of the Section/Page Base page, Mirror section is checked.</summary>
        public virtual bool MirrorAboutX
        {
            get { return m_mirrorAboutX; }
            set
            {
                m_mirrorAboutX = value;
                // Any assignment, true or false, marks the mirror setting as defined, so an
                // explicit false is still written.
                m_isMirrorAboutXDefined = true;
            }
        }
        /// <summary>Returns or specifies whether the mirror-about-y property was specified by the developer (TRUE) or will it take on the default check state (FALSE).</summary>
        public virtual bool IsMirrorAboutYDefined
        {
            get { return m_isMirrorAboutYDefined; }
            set { m_isMirrorAboutYDefined = value; }
        }
        #endregion // ICadPrintStyleSection Members
    }
}
