/*
 * Holds the CAD-targeted print settings of a print style. Each setting is stored as a pair: a
 * "defined" flag and a value, and the value counts only while its flag is set. The constructor
 * allocates the collection fields, seeds a 1:1 scale and a 100 percent maximum size, and then
 * calls Clear. Clear runs ClearData to drop every flag, null the string values and empty the
 * lists, and it also empties the unprocessed-items list. IsEmpty reports true only while no flag
 * is set. Merge casts another section to the CAD interface and hands it to a helper per setting,
 * in field declaration order, ending with the unprocessed items.
 */
using System;
using System.Collections.Generic;                               // needed for List<>


namespace Bentley.MicroStation.Print
    {
    using Units = Bentley.Print.Units;
    /*__PUBLISH_SECTION_START__*/

    /// <summary>
    /// Container of data loaded/saved when working with key-ins that target the CAD system.
    /// </summary>
    /// <remarks>
    /// The PrintStyle owns an instance of a CAD section (accessible via the GetPrintStyleSection() method) which
    /// saves/loads data from/to a file or string source that represents print settings prepared for the CAD system.
    ///
    /// You use the CadPrintStyleSection class to access and manipulate such CAD print settings.
    /// There are three steps to manipulating settings:
    /// - create a PrintStyle instance by loading a file or string. Note: the loaded settings file may not contain the CAD section.
    /// - create an instance of the CadPrintStyleSection class and pass the instance of the PrintStyle class used to load your print settings into
    /// the Settings property of the section. Via the section you can query and control the CadPrintStyleSection data -- for example, using
    /// a section's SetColorMode method you'd be setting the color mode that will be applied to settings loaded from a file or string.
    /// - use the MergeCadStyleSection method of the PrintStyle class to update the settings in the loaded file with the CAD settings.
    /// </remarks>
    public partial class CadPrintStyleSection : ICadPrintStyleSection, IInternalPrintStyleSection
        {
        /// <summary>
        /// The owning style, assigned by the constructor and handed back unchanged by the Settings
        /// property.
        /// </summary>
        private IPrintStyle                      m_owner;
        /// <summary>
        /// In the m_isXDefined/m_x pairs that follow, the flag alone decides whether the setting is
        /// present. ClearData resets every flag, but it leaves bool, enum, double and struct values
        /// as they were. A value read without checking its flag can therefore be left over from an
        /// earlier load.
        /// </summary>
        private bool                             m_isAutoAreaDefined;
        /// <summary>
        /// Null whenever the auto area is not defined, because both the constructor and ClearData
        /// set it to null.
        /// </summary>
        private SettingsAutoArea                 m_autoArea;
        private bool                             m_isApplyColorModeToRasterDefined;
        private bool                             m_applyColorModeToRaster;
        private bool                             m_isAutoCenterDefined;
        private bool                             m_autoCenter;
        private bool                             m_isAutoFenceAlignModeDefined;
        private AutoAlignMode                    m_autoFenceAlignMode;
        private bool                             m_isBorderCommentDefined;
        /// <summary>
        /// String values like this one are set to null by ClearData when their flag is reset, so an
        /// undefined string setting reads as null rather than empty.
        /// </summary>
        private string                           m_borderComment;
        private bool                             m_isColorModeDefined;
        private ColorMode                        m_colorMode;
        private bool                             m_isCustomPropertiesDefined;
        /// <summary>
        /// The list fields are created once in the constructor and ClearData only empties them, so
        /// they must already be non-null before ClearData first runs.
        /// </summary>
        private List<SettingsCustomProperty>     m_customProperties;
        private bool                             m_isDesignAreaModeDefined;
        private DesignAreaMode                   m_designAreaMode;
        private bool                             m_isMirrorAboutXDefined;
        private bool                             m_mirrorAboutX;
        private bool                             m_isMirrorAboutYDefined;
        private bool                             m_mirrorAboutY;
        /// <summary>
        /// This has no defined flag of its own. ClearData resets it to false together with the
        /// fence points, and IsEmpty does not look at it, so setting it alone leaves the section
        /// empty.
        /// </summary>
        private bool                             m_ignoreGlobalOriginForFencePoints;
        private bool                             m_isFencePointsDefined;
        private List<PointMuSuPu>                m_fencePoints;
        /// <summary>
        /// The "no level overrides" switch and the level override list have separate flags, so both
        /// can be defined at once; IsEmpty, ClearData and Merge handle them independently. The
        /// reference override, pen table, design script and workspace pairs below follow the same
        /// pattern.
        /// </summary>
        private bool                             m_isNoLevelOverridesDefined;
        private bool                             m_noLevelOverrides;
        private bool                             m_isLevelOverridesDefined;
        private List<LevelOverrideInfo>          m_levelOverrides;
        private bool                             m_isNoReferenceOverridesDefined;
        private bool                             m_noReferenceOverrides;
        private bool                             m_isReferenceOverridesDefined;
        private List<ReferenceOverrideInfo>      m_referenceOverrides;
        private bool                             m_isFullSheetDefined;
        private bool                             m_fullSheet;
        private bool                             m_isMaximizeDefined;
        private bool                             m_maximize;
        private bool                             m_isModelNamesDefined;
        private List<string>                     m_modelNames;
        private bool                             m_isOrientationDefined;
        private Orientation                      m_orientation;
        private bool                             m_isOriginXDefined;
        private double                           m_originX;
        private bool                             m_isOriginYDefined;
        private double                           m_originY;
        private bool                             m_isPrintTo3DDefined;
        private bool                             m_printTo3D;
        private bool                             m_isPaperSourceDefined;
        private string                           m_paperSource;
        private bool                             m_isNoPenTableDefined;
        private bool                             m_noPenTable;
        private bool                             m_isPenTableFilePathDefined;
        private string                           m_penTableFilePath;
        private bool                             m_isNoDesignScriptDefined;
        private bool                             m_noDesignScript;
        private bool                             m_isDesignScriptFilePathDefined;
        private string                           m_designScriptFilePath;
        private bool                             m_isPrintBorderDefined;
        private bool                             m_printBorder;
        private bool                             m_isPrintBrokenAssociationSymbologyDefined;
        private bool                             m_printBrokenAssociationSymbology;
        private bool                             m_isPrintConstructionsDefined;
        private bool                             m_printConstructions;
        private bool                             m_isPrintCustomLineStylesDefined;
        private bool                             m_printCustomLineStyles;
        private bool                             m_isPrintDimensionsDefined;
        private bool                             m_printDimensions;
        private bool                             m_isPrintDisplaySetDefined;
        private bool                             m_printDisplaySet;
        private bool                             m_isPrintEnterDataFieldsDefined;
        private bool                             m_printEnterDataFields;
        private bool                             m_isPrintFastCellsDefined;
        private bool                             m_printFastCells;
        private bool                             m_isPrintFastCurvesDefined;
        private bool                             m_printFastCurves;
        private bool                             m_isPrintFenceBoundaryDefined;
        private bool                             m_printFenceBoundary;
        private bool                             m_isPrintFillDefined;
        private bool                             m_printFill;
        private bool                             m_isPrintClipBackDefined;
        private bool                             m_printClipBack;
        private bool                             m_isPrintClipFrontDefined;
        private bool                             m_printClipFront;
        private bool                             m_isPrintClipVolumeDefined;
        private bool                             m_printClipVolume;
        private bool                             m_isPrintLevelSymbologyDefined;
        private bool                             m_printLevelSymbology;
        private bool                             m_isPrintLineWeightsDefined;
        private bool                             m_printLineWeights;
        private bool                             m_isPrintPatternsDefined;
        private bool                             m_printPatterns;
        private bool                             m_isPrintPointsDefined;
        private bool                             m_printPoints;
        private bool                             m_isPrintRasterDefined;
        private bool                             m_printRaster;
        private bool                             m_isPrintRasterAsGrayscaleDefined;
        private bool                             m_printRasterAsGrayscale;
        private bool                             m_isPrintBinaryRasterAsIsDefined;
        private bool                             m_printBinaryRasterAsIs;
        private bool                             m_isPrintTextDefined;
        private bool                             m_printText;
        private bool                             m_isPrintTextNodesDefined;
        private bool                             m_printTextNodes;
        private bool                             m_isPrintTagsDefined;
        private bool                             m_printTags;
        private bool                             m_isPrintTransparencyDefined;
        private bool                             m_printTransparency;
        private bool                             m_isPrinterFormDefined;
        private string                           m_printerForm;
        private bool                             m_isRasterDPIDefined;
        private double                           m_rasterDPI;
        private bool                             m_isRasterQualityDefined;
        private double                           m_rasterQuality;
        private bool                             m_isRasterContrastDefined;
        private double                           m_rasterContrast;
        private bool                             m_isRasterBrightnessDefined;
        private double                           m_rasterBrightness;
        private bool                             m_isRasterizedDefined;
        private bool                             m_rasterized;
        private bool                             m_isRescaleDefined;
        /// <summary>
        /// The rescale point and the separate X and Y rescale values each carry their own flag, so
        /// any combination of the three can be defined.
        /// </summary>
        private Bentley.Geometry.DPoint2d        m_rescale;
        private bool                             m_isRescaleXDefined;
        private double                           m_rescaleX;
        private bool                             m_isRescaleYDefined;
        private double                           m_rescaleY;
        private bool                             m_isRotationDefined;
        private double                           m_rotation;
        private bool                             m_isScaleDefined;
        /// <summary>
        /// Starts as a 1:1 scale from the constructor. ClearData only resets the flag, so after a
        /// clear the last scale value remains behind a false flag.
        /// </summary>
        private PrintScale                       m_scale;
        private bool                             m_isSizeXDefined;
        private double                           m_sizeX;
        private bool                             m_isSizeYDefined;
        private double                           m_sizeY;
        private bool                             m_isPercentMaxSizeDefined;
        /// <summary>
        /// Seeded to 100 by the constructor and, like the scale, kept by ClearData, which only
        /// resets its flag.
        /// </summary>
        private double                           m_percentMaxSize;
        private bool                             m_isSourceFilePathDefined;
        private string                           m_sourceFilePath;
        private bool                             m_isUnitsDefined;
        /// <summary>
        /// Units is the Bentley.Print.Units alias declared at the top of the namespace.
        /// </summary>
        private Units                            m_units;
        private bool                             m_isUseViewBackgroundColorForRenderDefined;
        private bool                             m_useViewBackgroundColorForRender;
        private bool                             m_isUpdateNameDefined;
        private bool                             m_updateName;
        private bool                             m_isUpdateFromSourceDefined;
        private bool                             m_updateFromSource;
        private bool                             m_isViewNumberDefined;
        /// <summary>
        /// Reads as -1 after any ClearData, including the one the constructor triggers, until a
        /// view number is defined.
        /// </summary>
        private int                              m_viewNumber;
        private bool                             m_isViewNameDefined;
        private string                           m_viewName;
        private bool                             m_isViewGroupNameDefined;
        private string                           m_viewGroupName;
        private bool                             m_isNoUserWorkspaceDefined;
        private bool                             m_noUserWorkspace;
        private bool                             m_isUserWorkspaceDefined;
        private string                           m_userWorkspace;
        private bool                             m_isNoProjectWorkspaceDefined;
        private bool                             m_noProjectWorkspace;
        private bool                             m_isProjectWorkspaceDefined;
        private string                           m_projectWorkspace;
        private bool                             m_isPrintDefsCreationFromModelModeDefined;
        private PrintDefsCreationFromModelMode   m_printDefsCreationFromModelMode;
        /// <summary>
        /// Has no defined flag. IsEmpty ignores it, so a section holding only unprocessed items
        /// still reports empty. Clear empties it but ClearData does not, and Merge combines it
        /// last.
        /// </summary>
        private List<string>                     m_unprocessedItems;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="owner">The style whose CAD section instance is being created.</param>
        public CadPrintStyleSection (IPrintStyle owner)
            {
            // The owner is stored before anything else and is kept across Clear and ClearData.
            m_owner = owner;
            // The lists must be allocated before the Clear call below, because ClearData calls
            // Clear on them. Moving Clear above these lines would raise a NullReferenceException.
            m_modelNames               = new List<string> ();
            m_fencePoints              = new List<PointMuSuPu> ();
            m_levelOverrides           = new List<LevelOverrideInfo> ();
            m_referenceOverrides       = new List<ReferenceOverrideInfo> ();
            m_customProperties         = new List<SettingsCustomProperty> ();
            m_autoArea                 = null;
            // These seeds survive the Clear call, since ClearData resets only their flags. A new
            // section therefore holds a 1:1 scale and 100 percent, both marked undefined.
            m_scale                    = new PrintScale (1, 1);
            m_percentMaxSize           = 100;
            // Allocated before Clear as well, because Clear empties this list directly.
            m_unprocessedItems         = new List<string> ();

            // After this call every flag is false, the strings and auto area are null, the lists
            // are empty and the view number is -1, so IsEmpty returns true.
            this.Clear ();
            }

        /// <summary>
        /// Returns whether any CAD print settings have been defined.
        /// </summary>
        /// <returns>True if no CAD settings values are defined; false if any are defined.</returns>
        public virtual bool IsEmpty
            {
            // Returns true only if every defined flag is false. For example, if
            // m_isColorModeDefined alone were true, the chain would fail at that term and the
            // getter would return false. Unprocessed items and the fence-point origin switch are
            // not part of the test. A setting added to the class needs its flag added here, or a
            // section holding only that setting would report empty.
            get
                {
                if (!m_isAutoAreaDefined &&
                    !m_isApplyColorModeToRasterDefined &&
                    !m_isAutoCenterDefined &&
                    !m_isAutoFenceAlignModeDefined &&
                    !m_isBorderCommentDefined &&
                    !m_isColorModeDefined &&
                    !m_isCustomPropertiesDefined &&
                    !m_isDesignAreaModeDefined &&
                    !m_isMirrorAboutXDefined &&
                    !m_isMirrorAboutYDefined &&
                    !m_isFencePointsDefined &&
                    !m_isNoLevelOverridesDefined &&
                    !m_isLevelOverridesDefined &&
                    !m_isNoReferenceOverridesDefined &&
                    !m_isReferenceOverridesDefined &&
                    !m_isFullSheetDefined &&
                    !m_isMaximizeDefined &&
                    !m_isModelNamesDefined &&
                    !m_isOrientationDefined &&
                    !m_isOriginXDefined &&
                    !m_isOriginYDefined &&
                    !m_isPrintTo3DDefined &&
                    !m_isPaperSourceDefined &&
                    !m_isNoPenTableDefined &&
                    !m_isPenTableFilePathDefined &&
                    !m_isNoDesignScriptDefined &&
                    !m_isDesignScriptFilePathDefined &&
                    !m_isPrintBorderDefined &&
                    !m_isPrintBrokenAssociationSymbologyDefined &&
                    !m_isPrintConstructionsDefined &&
                    !m_isPrintCustomLineStylesDefined &&
                    !m_isPrintDimensionsDefined &&
                    !m_isPrintDisplaySetDefined &&
                    !m_isPrintEnterDataFieldsDefined &&
                    !m_isPrintFastCellsDefined &&
                    !m_isPrintFastCurvesDefined &&
                    !m_isPrintFenceBoundaryDefined &&
                    !m_isPrintFillDefined &&
                    !m_isPrintClipBackDefined &&
                    !m_isPrintClipFrontDefined &&
                    !m_isPrintClipVolumeDefined &&
                    !m_isPrintLevelSymbologyDefined &&
                    !m_isPrintLineWeightsDefined &&
                    !m_isPrintPatternsDefined &&
                    !m_isPrintPointsDefined &&
                    !m_isPrintRasterDefined &&
                    !m_isPrintRasterAsGrayscaleDefined &&
                    !m_isPrintBinaryRasterAsIsDefined &&
                    !m_isPrintTextDefined &&
                    !m_isPrintTextNodesDefined &&
                    !m_isPrintTagsDefined &&
                    !m_isPrintTransparencyDefined &&
                    !m_isPrinterFormDefined &&
                    !m_isRasterDPIDefined &&
                    !m_isRasterQualityDefined &&
                    !m_isRasterContrastDefined &&
                    !m_isRasterBrightnessDefined &&
                    !m_isRasterizedDefined &&
                    !m_isRescaleDefined &&
                    !m_isRescaleXDefined &&
                    !m_isRescaleYDefined &&
                    !m_isRotationDefined &&
                    !m_isScaleDefined &&
                    !m_isSizeXDefined &&
                    !m_isSizeYDefined &&
                    !m_isPercentMaxSizeDefined &&
                    !m_isSourceFilePathDefined &&
                    !m_isUnitsDefined &&
                    !m_isUseViewBackgroundColorForRenderDefined &&
                    !m_isUpdateNameDefined &&
                    !m_isUpdateFromSourceDefined &&
                    !m_isViewNumberDefined &&
                    !m_isViewNameDefined &&
                    !m_isViewGroupNameDefined &&
                    !m_isNoUserWorkspaceDefined &&
                    !m_isUserWorkspaceDefined &&
                    !m_isNoProjectWorkspaceDefined &&
                    !m_isProjectWorkspaceDefined &&
                    !m_isPrintDefsCreationFromModelModeDefined)
                    {
                    return true;
                    }

                return false;
                }
            }

        /// <summary>
        /// Returns the section type. 
        /// </summary>
        /// <returns>The type of section.</returns>
        public virtual PrintStyleSectionType Type { get { return PrintStyleSectionType.CAD; } }

        /// <summary>
        /// Returns the name of the section.
        /// </summary>
        /// <returns>The name of the section.</returns>
        public virtual string Name { get { return s_name; } }

        /// <summary>
        /// Returns the settings section's owning PrintStyle class instance.
        /// </summary>
        /// <returns>The settings section's owning PrintStyle class instance.</returns>
        public virtual IPrintStyle Settings { get { return m_owner; } }

        /// <summary>
        /// Merges a CAD settings section with the settings section.
        /// </summary>
        /// <remarks>Note that this method is used by the merging of the CAD settings file specified via macro or key-in
        /// into the print settings file loaded prior to printing.</remarks>
        /// <param name="inputSettingsSection">The settings section to merge with the settings section on which the method is called.</param>
        /// <returns>True if the merge succeeded; false otherwise.</returns>
        public virtual bool Merge (IPrintStyleSection inputSettingsSection)
            {
            // A null input is rejected before any state changes, and false is the only failure
            // result this method produces.
            if (inputSettingsSection == null)
                {
                return false;
                }

            // This is an explicit cast, so a section that does not implement ICadPrintStyleSection
            // throws InvalidCastException here instead of returning false.
            ICadPrintStyleSection    cadStyleSection = (ICadPrintStyleSection)inputSettingsSection;

            // The input is passed to a helper per setting in the same order as the field
            // declarations, with this instance as the target. Keep that order when adding a
            // setting so Merge, IsEmpty and ClearData stay aligned.
            this.MergeAutoArea (cadStyleSection);
            this.MergeApplyColorModeToRaster (cadStyleSection);
            this.MergeAutoCenter (cadStyleSection);
            this.MergeAutoFenceAlignMode (cadStyleSection);
            this.MergeBorderComment (cadStyleSection);
            this.MergeColorMode (cadStyleSection);
            this.MergeCustomProperties (cadStyleSection);
            this.MergeDesignAreaMode (cadStyleSection);
            MergeMirrorAboutX (cadStyleSection);
            MergeMirrorAboutY (cadStyleSection);
            this.MergeFencePoints (cadStyleSection);
            // Each "No" switch is merged just before its companion list or path (level and
            // reference overrides here, and the pen table, design script and workspace pairs
            // below). The helpers for both members of a pair are always called.
            this.MergeNoLevelOverrides (cadStyleSection);
            this.MergeLevelOverrides (cadStyleSection);
            this.MergeNoReferenceOverrides (cadStyleSection);
            this.MergeReferenceOverrides (cadStyleSection);
            this.MergeFullSheet (cadStyleSection);
            this.MergeMaximize (cadStyleSection);
            this.MergeModelNames (cadStyleSection);
            this.MergeOrientation (cadStyleSection);
            this.MergeOriginX (cadStyleSection);
            this.MergeOriginY (cadStyleSection);
            this.MergePrintTo3D (cadStyleSection);
            this.MergePaperSource (cadStyleSection);
            this.MergeNoPenTable (cadStyleSection);
            this.MergePenTableFilePath (cadStyleSection);
            this.MergeNoDesignScript (cadStyleSection);
            this.MergeDesignScriptFilePath (cadStyleSection);
            this.MergePrintBorder (cadStyleSection);
            this.MergePrintBrokenAssociationSymbology (cadStyleSection);
            this.MergePrintConstructions (cadStyleSection);
            this.MergePrintCustomLineStyles (cadStyleSection);
            this.MergePrintDimensions (cadStyleSection);
            this.MergePrintDisplaySet (cadStyleSection);
            this.MergePrintEnterDataFields (cadStyleSection);
            this.MergePrintFastCells (cadStyleSection);
            this.MergePrintFastCurves (cadStyleSection);
            this.MergePrintFenceBoundary (cadStyleSection);
            this.MergePrintFill (cadStyleSection);
            this.MergePrintClipBack (cadStyleSection);
            this.MergePrintClipFront (cadStyleSection);
            this.MergePrintClipVolume (cadStyleSection);
            this.MergePrintLevelSymbology (cadStyleSection);
            this.MergePrintLineWeights (cadStyleSection);
            this.MergePrintPatterns (cadStyleSection);
            this.MergePrintPoints (cadStyleSection);
            this.MergePrintRaster (cadStyleSection);
            this.MergePrintRasterAsGrayscale (cadStyleSection);
            this.MergePrintBinaryRasterAsIs (cadStyleSection);
            this.MergePrintText (cadStyleSection);
            this.MergePrintTextNodes (cadStyleSection);
            this.MergePrintTags (cadStyleSection);
            this.MergePrintTransparency (cadStyleSection);
            this.MergePrinterForm (cadStyleSection);
            this.MergeRasterDPI (cadStyleSection);
            this.MergeRasterQuality (cadStyleSection);
            this.MergeRasterContrast (cadStyleSection);
            this.MergeRasterBrightness (cadStyleSection);
            this.MergeRasterized (cadStyleSection);
            this.MergeRescale (cadStyleSection);
            this.MergeRescaleX (cadStyleSection);
            this.MergeRescaleY (cadStyleSection);
            this.MergeRotation (cadStyleSection);
            this.MergeScale (cadStyleSection);
            this.MergeSizeX (cadStyleSection);
            this.MergeSizeY (cadStyleSection);
            this.MergePercentMaxSize (cadStyleSection);
            this.MergeSourceFilePath (cadStyleSection);
            this.MergeUnits (cadStyleSection);
            this.MergeUseViewBackgroundColorForRender (cadStyleSection);
            this.MergeUpdateName (cadStyleSection);
            this.MergeUpdateFromSource (cadStyleSection);
            this.MergeViewNumber (cadStyleSection);
            this.MergeViewName (cadStyleSection);
            this.MergeViewGroupName (cadStyleSection);
            MergeNoUserWorkspace (cadStyleSection);
            MergeUserWorkspace (cadStyleSection);
            MergeNoProjectWorkspace (cadStyleSection);
            MergeProjectWorkspace (cadStyleSection);
            this.MergePrintDefsCreationFromModelMode (cadStyleSection);
            // Unprocessed items are merged after every named setting, matching their place as the
            // last field.
            this.MergeUnprocessedItems (cadStyleSection);

            // Returns true whenever the input was non-null and the cast succeeded. The helpers'
            // outcomes do not change the result.
            return true;
            }

        /// <summary>
        /// Clears all settings in the settings section.
        /// </summary>
        /// <returns>True if method worked correctly; false otherwise.</returns>
        public virtual bool Clear ()
            {
            // ClearData resets the settings themselves, and the next line then removes the
            // unprocessed items, which ClearData leaves alone.
            this.ClearData ();

            m_unprocessedItems.Clear ();

            // Always true; nothing in this method reports failure.
            return true;
            }

        /// <summary>
        /// Clears all data in the settings section.
        /// </summary>
        /// <remarks>Note that this method is used internally when loading style from string to ensure no values are
        /// left over from a previous style that may not have had the same settings defined.</remarks>
        /// <returns>True if method worked correctly; false otherwise.</returns>
        public virtual bool ClearData ()
            {
            // Each setting is handled the same way: its flag goes to false, and for
            // reference-typed values the value is also nulled or its list emptied. Value-typed
            // settings keep their last value behind the false flag.
            m_isAutoAreaDefined = false;
            m_autoArea = null;
            m_isApplyColorModeToRasterDefined = false;
            m_isAutoCenterDefined = false;
            m_isAutoFenceAlignModeDefined = false;
            m_isBorderCommentDefined = false;
            m_borderComment = null;
            m_isColorModeDefined = false;
            m_isCustomPropertiesDefined = false;
            // Emptied in place rather than replaced, so the list instance created by the
            // constructor stays in use.
            m_customProperties.Clear ();
            m_isDesignAreaModeDefined = false;
            m_isMirrorAboutXDefined = false;
            m_isMirrorAboutYDefined = false;
            m_isFencePointsDefined = false;
            // The fence-point origin switch is reset together with the fence point flag and list,
            // although it has no flag of its own.
            m_ignoreGlobalOriginForFencePoints = false;
            m_fencePoints.Clear ();
            m_isNoLevelOverridesDefined = false;
            m_isLevelOverridesDefined = false;
            m_levelOverrides.Clear ();
            m_isNoReferenceOverridesDefined = false;
            m_isReferenceOverridesDefined = false;
            m_referenceOverrides.Clear ();
            m_isFullSheetDefined = false;
            m_isMaximizeDefined = false;
            m_isModelNamesDefined = false;
            m_modelNames.Clear ();
            m_isOrientationDefined = false;
            m_isOriginXDefined = false;
            m_isOriginYDefined = false;
            m_isPrintTo3DDefined = false;
            m_isPaperSourceDefined = false;
            m_paperSource = null;
            m_isNoPenTableDefined = false;
            m_isPenTableFilePathDefined = false;
            m_penTableFilePath = null;
            m_isNoDesignScriptDefined = false;
            m_isDesignScriptFilePathDefined = false;
            m_designScriptFilePath = null;
            m_isPrintBorderDefined = false;
            m_isPrintBrokenAssociationSymbologyDefined = false;
            m_isPrintConstructionsDefined = false;
            m_isPrintCustomLineStylesDefined = false;
            m_isPrintDimensionsDefined = false;
            m_isPrintDisplaySetDefined = false;
            m_isPrintEnterDataFieldsDefined = false;
            m_isPrintFastCellsDefined = false;
            m_isPrintFastCurvesDefined = false;
            m_isPrintFenceBoundaryDefined = false;
            m_isPrintFillDefined = false;
            m_isPrintClipBackDefined = false;
            m_isPrintClipFrontDefined = false;
            m_isPrintClipVolumeDefined = false;
            m_isPrintLevelSymbologyDefined = false;
            m_isPrintLineWeightsDefined = false;
            m_isPrintPatternsDefined = false;
            m_isPrintPointsDefined = false;
            m_isPrintRasterDefined = false;
            m_isPrintRasterAsGrayscaleDefined = false;
            m_isPrintBinaryRasterAsIsDefined = false;
            m_isPrintTextDefined = false;
            m_isPrintTextNodesDefined = false;
            m_isPrintTagsDefined = false;
            m_isPrintTransparencyDefined = false;
            m_isPrinterFormDefined = false;
            m_isRasterDPIDefined = false;
            m_isRasterQualityDefined = false;
            m_isRasterContrastDefined = false;
            m_isRasterBrightnessDefined = false;
            m_isRasterizedDefined = false;
            m_isRescaleDefined = false;
            m_isRescaleXDefined = false;
            m_isRescaleYDefined = false;
            m_isRotationDefined = false;
            m_isScaleDefined = false;
            m_isSizeXDefined = false;
            m_isSizeYDefined = false;
            m_isPercentMaxSizeDefined = false;
            m_isSourceFilePathDefined = false;
            m_sourceFilePath = null;
            m_isUnitsDefined = false;
            m_isUseViewBackgroundColorForRenderDefined = false;
            m_isUpdateNameDefined = false;
            m_isUpdateFromSourceDefined = false;
            m_isViewNumberDefined = false;
            // The view number is the one value-typed setting given an explicit reset value here,
            // -1, alongside its cleared flag.
            m_viewNumber = -1;
            m_isViewNameDefined = false;
            m_viewName = null;
            m_isViewGroupNameDefined = false;
            m_viewGroupName = null;
            m_isNoUserWorkspaceDefined = false;
            m_isUserWorkspaceDefined = false;
            m_userWorkspace = null;
            m_isNoProjectWorkspaceDefined = false;
            m_isProjectWorkspaceDefined = false;
            m_projectWorkspace = null;
            // Only the flag is reset; the mode value stays as it was.
            m_isPrintDefsCreationFromModelModeDefined = false;

            // Always true; the unprocessed-items list is left as it was for the caller to keep or
            // clear.
            return true;
            } // end ClearData()
        } // end CadPrintStyleSection
}
