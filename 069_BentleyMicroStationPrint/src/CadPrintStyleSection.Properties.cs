/*
 * Holds the CAD print style section's settings as pairs of a value and a "defined" flag, where the
 * flag records whether the section itself specifies that value. Assigning a value through its
 * property usually marks it defined, and the Is...Defined properties can be set directly to clear
 * or assert that state. Some setters keep extra rules. A defined flag for a list or string stays
 * false while the backing data is missing. Setting NoLevelOverrides or NoReferenceOverrides clears
 * the matching overrides flag, an origin clears auto-center, and turning Maximize on clears the
 * sizing flags. List properties return their backing lists, and callers report content changes
 * with the Set...Modified methods.
 */
using System.Collections.Generic;

namespace Bentley.MicroStation.Print
{
	public partial class CadPrintStyleSection  : ICadPrintStyleSection, IInternalPrintStyleSection
	{
		#region ICadPrintStyleSection Members

		/// <summary>
		/// Assigning any value, including false, marks the setting defined, so an explicit false
		/// stays distinct from an unspecified one.
		/// </summary>
		public virtual bool MirrorAboutY
		{
			get { return m_mirrorAboutY; }
			set { m_mirrorAboutY = value; m_isMirrorAboutYDefined = true; }
		}

        public virtual bool IsFencePointsDefined 
        {
            get { return m_isFencePointsDefined; }
            set
            {
                // The requested value is stored first and corrected afterwards, so asking for true
                // while m_fencePoints is null leaves the flag false, not at its previous value.
                m_isFencePointsDefined = value;

                //don't allow this to be set to true if there are no fence points

                if (value == true && m_fencePoints == null) m_isFencePointsDefined = false; 
            }
        }

        /// <summary>
        /// Has no defined flag of its own; the setter only stores the value.
        /// </summary>
        public virtual bool IgnoreGlobalOriginForFencePoints
        {
            get { return m_ignoreGlobalOriginForFencePoints; }
            set { m_ignoreGlobalOriginForFencePoints = value; }
        }

        /// <summary>
        /// Goes through the IsFencePointsDefined setter, so the null-list check applies: calling
        /// this before a fence list exists leaves the flag false.
        /// </summary>
        public virtual void SetFencePointsModified()
        {
            IsFencePointsDefined = true;
        }

		/// <summary>
		/// Returns the backing field itself, which may be null; with no setter, callers change the
		/// list's contents and then call SetFencePointsModified.
		/// </summary>
		public virtual IList<PointMuSuPu> FencePoints
		{
			get { return m_fencePoints; }
        }

        /// <summary>
        /// Setting this flag directly does not touch IsLevelOverridesDefined; only the
        /// NoLevelOverrides value setter enforces the exclusion.
        /// </summary>
        public virtual bool IsNoLevelOverridesDefined 
        { 
            get { return m_isNoLevelOverridesDefined; } 
            set { m_isNoLevelOverridesDefined = value; }
        }

        public virtual bool NoLevelOverrides 
        { 
            get { return m_noLevelOverrides; } 
            set
            {
                m_noLevelOverrides = value;
                m_isNoLevelOverridesDefined = true;

                // The level-overrides flag is cleared whatever the value is, so even
                // NoLevelOverrides = false leaves level overrides undefined until they are marked
                // again.
                m_isLevelOverridesDefined = false; //mutual exclusion with level overrides
            }
        }

        public virtual bool IsLevelOverridesDefined 
        { 
            get { return m_isLevelOverridesDefined; } 
            set 
            { 
                // The setter does not reset the no-level-overrides flags, so calling
                // NoLevelOverrides = true and then IsLevelOverridesDefined = true with a list
                // present leaves both defined.
                m_isLevelOverridesDefined = value;

                //don't allow this to be set to true if there are no level overrides
                if (value == true && m_levelOverrides == null) m_isLevelOverridesDefined = false;
            }
        }

        /// <summary>
        /// Subject to the same null check as the flag setter: with m_levelOverrides null the call
        /// has no lasting effect.
        /// </summary>
        public virtual void SetLevelOverridesModified()
        {
            IsLevelOverridesDefined = true;
        }

		/// <summary>
		/// Backing list returned directly and possibly null; edit it and then call
		/// SetLevelOverridesModified.
		/// </summary>
		public virtual IList<LevelOverrideInfo> LevelOverrides
		{
			get { return m_levelOverrides; }
        }

        public virtual bool IsNoReferenceOverridesDefined 
        { 
            get { return m_isNoReferenceOverridesDefined; } 
            set { m_isNoReferenceOverridesDefined = value; }
        }

        public virtual bool NoReferenceOverrides 
        { 
            get { return m_noReferenceOverrides; } 
            set
            {
                m_noReferenceOverrides = value;
                m_isNoReferenceOverridesDefined = true;

                // Cleared even when the value is false, the same way NoLevelOverrides clears the
                // level-overrides flag.
                m_isReferenceOverridesDefined = false; //mutual exclusion with reference overrides
            }
        }

        public virtual bool IsReferenceOverridesDefined 
        { 
            get { return m_isReferenceOverridesDefined; } 
            set 
            { 
                // Only a null m_referenceOverrides blocks true; an empty but existing list is
                // accepted.
                m_isReferenceOverridesDefined = value;

                //don't allow this to be set to true if there are no reference overrides
                if (value == true && m_referenceOverrides == null) m_isReferenceOverridesDefined = false;
            }
        }

        /// <summary>
        /// Marks reference overrides defined via the checked setter, so it fails silently while the
        /// list is null.
        /// </summary>
        public virtual void SetReferenceOverridesModified()
        {
            IsReferenceOverridesDefined = true;
        }

        /// <summary>
        /// Backing list returned directly, possibly null; report edits with
        /// SetReferenceOverridesModified.
        /// </summary>
        public virtual IList<ReferenceOverrideInfo> ReferenceOverrides
		{
			get { return m_referenceOverrides; }
        }

		public virtual bool IsFullSheetDefined
		{
			get { return m_isFullSheetDefined; }
			set { m_isFullSheetDefined = value; }
		}
		/// <summary>
		/// Assigning either true or false marks full sheet defined.
		/// </summary>
		public virtual bool FullSheet
		{
			get { return m_fullSheet; }
			set 
			{ 
				m_fullSheet = value;
				m_isFullSheetDefined = true;
			}
		}

		public virtual bool IsMaximizeDefined
		{
			get { return m_isMaximizeDefined; }
			set { m_isMaximizeDefined = value; }
		}
		/// <summary>
		/// Write-only, and the flag takes the assigned value itself: Maximize = false leaves
		/// maximize undefined, unlike the other value setters, which always set their flag to true.
		/// </summary>
		public virtual bool Maximize
		{
			set 
			{
				m_maximize = value;
				m_isMaximizeDefined = value;

				// Only the defined flags for size X, size Y, percent of max size and scale are
				// cleared; their stored values stay, and assigning false leaves them alone.
				if (value == true)
				{
					//these become obsolete if maximize is turned on
					m_isSizeXDefined = false;
					m_isSizeYDefined = false;
					m_isPercentMaxSizeDefined = false;
					m_isScaleDefined = false;
				}
			}
		}

		public virtual bool IsModelNamesDefined
		{
			get { return m_isModelNamesDefined; }
			set 
			{ 
				// Stricter than the fence and override flags: the list must be non-null and hold
				// at least one name, so an existing empty list still forces the flag back to
				// false.
				m_isModelNamesDefined = value;

				//don't allow this to be set to true if there are no model names defined
				if (value == true)
				{
					List<string> modelNames = m_modelNames;
					if (modelNames == null || modelNames.Count == 0)
						m_isModelNamesDefined = false;
				}
			}
		}
		/// <summary>
		/// Exposes the backing List&lt;string&gt; as IList; after adding names, call
		/// SetModelNamesModified so the non-empty check can mark them defined.
		/// </summary>
		public virtual IList<string> ModelNames
		{
			get { return m_modelNames; }
		}
		public virtual void SetModelNamesModified()
		{
			IsModelNamesDefined = true;
		}

		public virtual bool IsOrientationDefined
		{
			get { return m_isOrientationDefined; }
			set { m_isOrientationDefined = value; }
		}
		public virtual Orientation Orientation
		{
			get { return m_orientation; }
			// Assigning any orientation marks it defined.
			set { m_orientation = value; m_isOrientationDefined = true; }
		}

		public virtual bool IsOriginXDefined
		{
			get { return m_isOriginXDefined; }
			set { m_isOriginXDefined = value; }
		}
		public virtual double OriginX
		{
			get { return m_originX; }
			set 
			{ 
				m_originX = value; 
				m_isOriginXDefined = true;

				//mutual exclusion with auto center.
				m_isAutoCenterDefined = false;
			}
		}

		public virtual bool IsOriginYDefined
		{
			get { return m_isOriginYDefined; }
			set { m_isOriginYDefined = value; }
		}
		public virtual double OriginY
		{
			get { return m_originY; }
			set 
			{ 
				m_originY = value; 
				// Setting only OriginY is enough to drop auto-center, even if OriginX was never
				// assigned.
				m_isOriginYDefined = true;

				//mutual exclusion with auto center.
				m_isAutoCenterDefined = false;
			}
		}

		public virtual bool IsPrintTo3DDefined
		{
			get { return m_isPrintTo3DDefined; }
			set { m_isPrintTo3DDefined = value; }
		}
		public virtual bool PrintTo3D
		{
			get { return m_printTo3D; }
			set { m_printTo3D = value; m_isPrintTo3DDefined = true; }
		}

		public virtual bool IsPaperSourceDefined
		{
			get { return m_isPaperSourceDefined; }
			set 
			{ 
				// Both null and zero-length names are rejected when true is requested; false is
				// stored as given.
				m_isPaperSourceDefined = value;

				//don't allow this to be set to true if there is no paper source name
				if (value == true)
				{
					string paperSourceName = m_paperSource;
					if (paperSourceName == null || paperSourceName.Length == 0)
						m_isPaperSourceDefined = false;
				}
			}
		}
		public virtual string PaperSource
		{
			get { return m_paperSource; }
			// Routed through IsPaperSourceDefined, so PaperSource = null leaves the source
			// undefined, whereas PenTableFilePath and DesignScriptFilePath mark their flags
			// defined for any string, null included.
			set { m_paperSource = value; IsPaperSourceDefined = true; }
		}

		public virtual bool IsNoPenTableDefined
		{
			get { return m_isNoPenTableDefined; }
			set { m_isNoPenTableDefined = value; }
		}
		public virtual bool NoPenTable
		{
			get { return m_noPenTable; }
			// Unlike NoLevelOverrides, this setter does not clear the pen table path flag, so
			// NoPenTable and PenTableFilePath can both be defined at once.
			set { m_noPenTable = value; m_isNoPenTableDefined = true; }
		}

		public virtual bool IsPenTableFilePathDefined
		{
			get { return m_isPenTableFilePathDefined; }
			set { m_isPenTableFilePathDefined = value; }
		}
		public virtual string PenTableFilePath
		{
			get { return m_penTableFilePath; }
			set { m_penTableFilePath = value; m_isPenTableFilePathDefined = true; }
		}

		public virtual bool IsNoDesignScriptDefined
		{
			get { return m_isNoDesignScriptDefined; }
			set { m_isNoDesignScriptDefined = value; }
		}
		public virtual bool NoDesignScript
		{
			get { return m_noDesignScript; }
			// Independent of DesignScriptFilePath: neither setter clears the other's flag.
			set { m_noDesignScript = value; m_isNoDesignScriptDefined = true; }
		}

		public virtual bool IsDesignScriptFilePathDefined
		{
			get { return m_isDesignScriptFilePathDefined; }
			set { m_isDesignScriptFilePathDefined = value; }
		}
		public virtual string DesignScriptFilePath
		{
			get { return m_designScriptFilePath; }
			set { m_designScriptFilePath = value; m_isDesignScriptFilePathDefined = true; }
		}

		/// <summary>
		/// From here on each print option follows the plain pattern: the value setter marks it
		/// defined, and the flag setter stores exactly what it is given with no check.
		/// </summary>
		public virtual bool IsPrintBorderDefined
		{
			get { return m_isPrintBorderDefined; }
			set { m_isPrintBorderDefined = value; }
		}
		public virtual bool PrintBorder
		{
			get { return m_printBorder; }
			set { m_printBorder = value; m_isPrintBorderDefined = true; }
		}

		public virtual bool IsPrintBrokenAssociationSymbologyDefined
		{
			get { return m_isPrintBrokenAssociationSymbologyDefined; }
			set { m_isPrintBrokenAssociationSymbologyDefined = value; }
		}
		public virtual bool PrintBrokenAssociationSymbology
		{
			get { return m_printBrokenAssociationSymbology; }
			set { m_printBrokenAssociationSymbology = value; m_isPrintBrokenAssociationSymbologyDefined = true; }
		}

		public virtual bool IsPrintConstructionsDefined
		{
			get { return m_isPrintConstructionsDefined; }
			set { m_isPrintConstructionsDefined = value; }
		}
		public virtual bool PrintConstructions
		{
			get { return m_printConstructions; }
			set { m_printConstructions = value; m_isPrintConstructionsDefined = true; }
		}

		public virtual bool IsPrintCustomLineStylesDefined
		{
			get { return m_isPrintCustomLineStylesDefined; }
			set { m_isPrintCustomLineStylesDefined = value; }
		}
		public virtual bool PrintCustomLineStyles
		{
			get { return m_printCustomLineStyles; }
			set { m_printCustomLineStyles = value; m_isPrintCustomLineStylesDefined = true; }
		}

		public virtual bool IsPrintDimensionsDefined
		{
			get { return m_isPrintDimensionsDefined; }
			set { m_isPrintDimensionsDefined = value; }
		}
		public virtual bool PrintDimensions
		{
			get { return m_printDimensions; }
			set { m_printDimensions = value; m_isPrintDimensionsDefined = true; }
		}

		public virtual bool IsPrintDisplaySetDefined
		{
			get { return m_isPrintDisplaySetDefined; }
			set { m_isPrintDisplaySetDefined = value; }
		}
		public virtual bool PrintDisplaySet
		{
			get { return m_printDisplaySet; }
			set { m_printDisplaySet = value; m_isPrintDisplaySetDefined = true; }
		}

		public virtual bool IsPrintEnterDataFieldsDefined
		{
			get { return m_isPrintEnterDataFieldsDefined; }
			set { m_isPrintEnterDataFieldsDefined = value; }
		}
		public virtual bool PrintEnterDataFields
		{
			get { return m_printEnterDataFields; }
			set { m_printEnterDataFields = value; m_isPrintEnterDataFieldsDefined = true; }
		}

		public virtual bool IsPrintFastCellsDefined
		{
			get { return m_isPrintFastCellsDefined; }
			set { m_isPrintFastCellsDefined = value; }
		}
		public virtual bool PrintFastCells
		{
			get { return m_printFastCells; }
			set { m_printFastCells = value; m_isPrintFastCellsDefined = true; }
		}

		public virtual bool IsPrintFastCurvesDefined
		{
			get { return m_isPrintFastCurvesDefined; }
			set { m_isPrintFastCurvesDefined = value; }
		}
		public virtual bool PrintFastCurves
		{
			get { return m_printFastCurves; }
			set { m_printFastCurves = value; m_isPrintFastCurvesDefined = true; }
		}

		public virtual bool IsPrintFenceBoundaryDefined
		{
			get { return m_isPrintFenceBoundaryDefined; }
			set { m_isPrintFenceBoundaryDefined = value; }
		}
		public virtual bool PrintFenceBoundary
		{
			get { return m_printFenceBoundary; }
			set { m_printFenceBoundary = value; m_isPrintFenceBoundaryDefined = true; }
		}

		public virtual bool IsPrintFillDefined
		{
			get { return m_isPrintFillDefined; }
			set { m_isPrintFillDefined = value; }
		}
		public virtual bool PrintFill
		{
			get { return m_printFill; }
			set { m_printFill = value; m_isPrintFillDefined = true; }
		}

		public virtual bool IsPrintClipBackDefined
		{
			get { return m_isPrintClipBackDefined; }
			set { m_isPrintClipBackDefined = value; }
		}
		public virtual bool PrintClipBack
		{
			get { return m_printClipBack; }
			// The back, front and volume clip settings are independent; setting one does not
			// change the others' flags.
			set { m_printClipBack = value; m_isPrintClipBackDefined = true; }
		}

		public virtual bool IsPrintClipFrontDefined
		{
			get { return m_isPrintClipFrontDefined; }
			set { m_isPrintClipFrontDefined = value; }
		}
		public virtual bool PrintClipFront
		{
			get { return m_printClipFront; }
			set { m_printClipFront = value; m_isPrintClipFrontDefined = true; }
		}

		public virtual bool IsPrintClipVolumeDefined
		{
			get { return m_isPrintClipVolumeDefined; }
			set { m_isPrintClipVolumeDefined = value; }
		}
		public virtual bool PrintClipVolume
		{
			get { return m_printClipVolume; }
			set { m_printClipVolume = value; m_isPrintClipVolumeDefined = true; }
		}

		public virtual bool IsPrintLevelSymbologyDefined
		{
			get { return m_isPrintLevelSymbologyDefined; }
			set { m_isPrintLevelSymbologyDefined = value; }
		}
		public virtual bool PrintLevelSymbology
		{
			get { return m_printLevelSymbology; }
			set { m_printLevelSymbology = value; m_isPrintLevelSymbologyDefined = true; }
		}

		public virtual bool IsPrintLineWeightsDefined
		{
			get { return m_isPrintLineWeightsDefined; }
			set { m_isPrintLineWeightsDefined = value; }
		}
		public virtual bool PrintLineWeights
		{
			get { return m_printLineWeights; }
			set { m_printLineWeights = value; m_isPrintLineWeightsDefined = true; }
		}

		public virtual bool IsPrintPatternsDefined
		{
			get { return m_isPrintPatternsDefined; }
			set { m_isPrintPatternsDefined = value; }
		}
		public virtual bool PrintPatterns
		{
			get { return m_printPatterns; }
			set { m_printPatterns = value; m_isPrintPatternsDefined = true; }
		}

		public virtual bool IsPrintPointsDefined
		{
			get { return m_isPrintPointsDefined; }
			set { m_isPrintPointsDefined = value; }
		}
		public virtual bool PrintPoints
		{
			get { return m_printPoints; }
			set { m_printPoints = value; m_isPrintPointsDefined = true; }
		}

		public virtual bool IsPrintRasterDefined
		{
			get { return m_isPrintRasterDefined; }
			set { m_isPrintRasterDefined = value; }
		}
		public virtual bool PrintRaster
		{
			get { return m_printRaster; }
			// Raster and raster-as-grayscale carry separate flags; defining one leaves the other's
			// state unchanged.
			set { m_printRaster = value; m_isPrintRasterDefined = true; }
		}

		public virtual bool IsPrintRasterAsGrayscaleDefined
		{
			get { return m_isPrintRasterAsGrayscaleDefined; }
			set { m_isPrintRasterAsGrayscaleDefined = value; }
		}
		public virtual bool PrintRasterAsGrayscale
		{
			get { return m_printRasterAsGrayscale; }
			set { m_printRasterAsGrayscale = value; m_isPrintRasterAsGrayscaleDefined = true; }
		}

		public virtual bool IsPrintBinaryRasterAsIsDefined
		{
			get { return m_isPrintBinaryRasterAsIsDefined; }
			// Stores the flag as given, with no check against any backing value.
			set { m_isPrintBinaryRasterAsIsDefined = value; }
		}
        #endregion
    }
}
