using System;
using Bentley.Geometry;
using EC = Bentley.ECObjects.Instance;

namespace Bentley.MicroStation.Print
{
    /// <summary>
    /// Represents a section of a CAD output definition.  Layout parameters in 
    /// a section override parameters in the corresponding section of a global definition.
    /// </summary> 
    /// <see cref="ICadPrintInterface.CreateCadPrintStyle"/>
    /// <see cref="ILayoutPrintStyleSection"/>
    /// <see cref="ICadPrintInterface"/>
    /// <see cref="ILayoutPrintInterface.CreateLayoutPrintStyle"/>
    /// <see cref="ILayoutPrintStyle.MergeLayoutSection"/>
    /// <see cref="ILayoutPrintStyle.MergeCadSection"/>
    /// <see cref="ILayoutPrintStyle.ParseIntoLayoutSections"/>
    /// <see cref="ILayoutPrintStyle.ParseIntoCadSections"/>
    public partial class CadPrintStyleSection : ICadPrintStyleSection, IInternalPrintStyleSection
    {
        #region ICadPrintStyleSection Members

        /// <summary>
        /// Merge level overrides from oldSection into this object.
        /// </summary>
        /// <param name="inSection">Source for level overrides</param>
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsLevelOverridesDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsLevelOverridesDefined"/>
        public void MergeLevelOverrides(ICadPrintStyleSection inSection)
        {
            // A null source, or one that does not define level overrides, leaves this section
            // exactly as it was.
            if(inSection == null || !inSection.IsLevelOverridesDefined)
                return;

            // The list is replaced when this section has no level overrides of its own, or when
            // the owner's type is at most the source's type. Equal types count as a win for the
            // source. So when two sections of the same type are merged, the later merge overwrites
            // the earlier one.
            if(IsLevelOverridesDefined == false || m_owner.Type <= inSection.Settings.Type)
            {
                // The merge replaces the list rather than combining the two. Entries that were
                // only in this section are discarded. Without the Clear, both sections' rules
                // would pile up in one list.
                this.LevelOverrides.Clear();
                foreach(LevelOverrideInfo overrideInfo in inSection.LevelOverrides)
                {
                    // Each entry is rebuilt as a new LevelOverrideInfo holding the same three
                    // values. Later edits to this section's entries then cannot change the
                    // source's entries. Only LevelNameRegex, FileNameRegex and IsOn are carried
                    // over, so any other member of the entry starts at its default.
                    LevelOverrideInfo theOne = new LevelOverrideInfo()
                    {
                        LevelNameRegex = overrideInfo.LevelNameRegex,
                        FileNameRegex = overrideInfo.FileNameRegex,
                        IsOn = overrideInfo.IsOn
                    };

                    this.LevelOverrides.Add(theOne);
                }
                // The modified flag is set once, after the rebuild finishes. It is set even when
                // the source's list is empty, in which case this section ends up holding no level
                // overrides but still counts as modified.
                SetLevelOverridesModified();
            }
        }

        /// <summary>
        /// Merge no reference overrides from oldSection into this object.
        /// </summary>
        /// <param name="inSection">Source for no reference overrides</param>
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsNoReferenceOverridesDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsNoReferenceOverridesDefined"/>
        public void MergeNoReferenceOverrides(ICadPrintStyleSection inSection)
        {
            // A null source, or one without the setting defined, changes nothing here.
            if(inSection == null || !inSection.IsNoReferenceOverridesDefined)
                return;

            // The value is taken when this section lacks it, or when the owner's type is at most
            // the source's type. Unlike the level and reference lists, the value is assigned
            // straight across rather than rebuilt entry by entry.
            if(IsNoReferenceOverridesDefined == false)
                this.NoReferenceOverrides = inSection.NoReferenceOverrides;
            else if(m_owner.Type <= inSection.Settings.Type)
                this.NoReferenceOverrides = inSection.NoReferenceOverrides;
        }

        /// <summary>
        /// Merge reference overrides from oldSection into this object.
        /// </summary>
        /// <param name="inSection">Source for reference overrides</param>
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsReferenceOverridesDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsReferenceOverridesDefined"/>
        public void MergeReferenceOverrides(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsReferenceOverridesDefined)
                return;

            // The replacement rule matches the one for level overrides: the list is taken when
            // this section has none of its own, or when the owner's type is at most the source's
            // type, with ties going to the source.
            if(IsReferenceOverridesDefined == false || m_owner.Type <= inSection.Settings.Type)
            {
                // The source's list replaces this one completely instead of being combined with
                // it.
                this.ReferenceOverrides.Clear();
                foreach(ReferenceOverrideInfo overrideInfo in inSection.ReferenceOverrides)
                {
                    // New entries are built so this section does not share entry objects with the
                    // source. Only FileNameRegex and IsOn are carried over.
                    ReferenceOverrideInfo theOne = new ReferenceOverrideInfo()
                    {
                        FileNameRegex = overrideInfo.FileNameRegex,
                        IsOn = overrideInfo.IsOn
                    };
                    this.ReferenceOverrides.Add(theOne);
                }
                // This is set after the copy even if the source defined an empty list.
                SetReferenceOverridesModified();
            }
        }


        /// <summary>
        /// Merge full sheet from oldStyle into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of full sheet state</param>
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsFullSheetDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsFullSheetDefined"/>
        public void MergeFullSheet(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsFullSheetDefined)
                return;

            // Each scalar merge below follows one rule. The value is copied when this section
            // lacks it, or when the owner's type is at most the source's type. Both branches
            // assign the same value, so the split only separates the two conditions that allow the
            // copy.
            if(IsFullSheetDefined == false)
                FullSheet = inSection.FullSheet;
            else if(m_owner.Type <= inSection.Settings.Type)
                FullSheet = inSection.FullSheet;
        }


        /// <summary>
        /// Merge maximize from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of maximize state</param>
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsMaximizeDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsMaximizeDefined"/>
        public void MergeMaximize(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsMaximizeDefined)
                return;

            if(IsMaximizeDefined == false)
                Maximize = true;
            else if(m_owner.Type <= inSection.Settings.Type)
                Maximize = true;
        }

        /// <summary>
        /// Merge model names from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the list of model names</param>
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsModelNamesDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsModelNamesDefined"/>
        public void MergeModelNames(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsModelNamesDefined)
                return;

            // The same rule applies here: the names are taken when this section has none of its
            // own, or when the owner's type is at most the source's type.
            if(IsModelNamesDefined == false || m_owner.Type <= inSection.Settings.Type)
            {
                // Existing names are dropped, so the result is exactly the source's list. Names
                // are copied in the source's order, and duplicates are kept.
                this.ModelNames.Clear();
                foreach(string name in inSection.ModelNames)
                {
                    this.ModelNames.Add(name);
                }
                // The section is marked modified even when the source supplied no names.
                SetModelNamesModified();
            }
        }

        /// <summary>
        /// Merge orientation from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of orientation</param>
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsOrientationDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsOrientationDefined"/>
        public void MergeOrientation(ICadPrintStyleSection inSection)
        {
            // The orientation setting is only considered when the source actually defines it. A
            // source that leaves it undefined never clears a value this section already holds.
            if(inSection == null || !inSection.IsOrientationDefined)
                return;
            
            if(IsOrientationDefined == false)
                this.Orientation = inSection.Orientation;
            else if(m_owner.Type <= inSection.Settings.Type)
                this.Orientation = inSection.Orientation;    
        }    

        /// <summary>
        /// Merge OriginX from oldStyle into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of OriginX</param>
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsOriginXDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsOriginXDefined"/>
        public void MergeOriginX(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsOriginXDefined)
                return;
            
            // The origin components are merged independently. One section can supply OriginX while
            // another supplies OriginY.
            if(IsOriginXDefined == false)
                this.OriginX = inSection.OriginX;
            else if(m_owner.Type <= inSection.Settings.Type)
                this.OriginX = inSection.OriginX;    
        }    

        /// <summary>
        /// Merge OriginY from oldStyle into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of OriginY</param>
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsOriginYDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsOriginYDefined"/>
        public void MergeOriginY(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsOriginYDefined)
                return;
            
            if(IsOriginYDefined == false)
                this.OriginY = inSection.OriginY;
            else if(m_owner.Type <= inSection.Settings.Type)
                this.OriginY = inSection.OriginY;        
        }    

        /// <summary>
        /// Merge printTo3D from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of printTo3D</param>
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsPrintTo3DDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsPrintTo3DDefined"/>
        public void MergePrintTo3D(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsPrintTo3DDefined)
                return;

            if(IsPrintTo3DDefined == false)
                PrintTo3D = inSection.PrintTo3D;
            else if(m_owner.Type <= inSection.Settings.Type)
                PrintTo3D = inSection.PrintTo3D;
        }

        /// <summary>
        /// Merge paperSource from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of paperSource</param> 
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsPaperSourceDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsPaperSourceDefined"/>
        public void MergePaperSource(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsPaperSourceDefined)
                return;

            if(IsPaperSourceDefined == false)
                PaperSource = inSection.PaperSource;
            else if(m_owner.Type <= inSection.Settings.Type)
                PaperSource = inSection.PaperSource;
            
        }

        /// <summary>
        /// Merge noPenTable from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of noPenTable</param> 
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsNoPenTableDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsNoPenTableDefined"/>
        public void MergeNoPenTable(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsNoPenTableDefined)
                return;

            if(IsNoPenTableDefined == false)
                NoPenTable = inSection.NoPenTable;
            else if(m_owner.Type <= inSection.Settings.Type)
                NoPenTable = inSection.NoPenTable;
        }

        /// <summary>
        /// Merge penTableFilePath from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of penTableFilePath</param> 
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsPenTableFilePathDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsPenTableFilePathDefined"/>
        public void MergePenTableFilePath(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsPenTableFilePathDefined)
                return;

            // The pen table path is merged apart from NoPenTable. Either one may be set without
            // the other.
            if(IsPenTableFilePathDefined == false)
                PenTableFilePath = inSection.PenTableFilePath;
            else if(m_owner.Type <= inSection.Settings.Type)
                PenTableFilePath = inSection.PenTableFilePath;
        }


        /// <summary>
        /// Merge noDesignScript from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of noDesignScript</param> 
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsNoDesignScriptDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsNoDesignScriptDefined"/>
        public void MergeNoDesignScript(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsNoDesignScriptDefined)
                return;

            if(IsNoDesignScriptDefined == false)
                NoDesignScript = inSection.NoDesignScript;
            else if(m_owner.Type <= inSection.Settings.Type)
                NoDesignScript = inSection.NoDesignScript;
        }

        /// <summary>
        /// Merge designScriptFilePath from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of designScriptFilePath</param> 
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsDesignScriptFilePathDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsDesignScriptFilePathDefined"/>
        public void MergeDesignScriptFilePath(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsDesignScriptFilePathDefined)
                return;

            // The design script path is merged apart from NoDesignScript, just as the pen table
            // path is merged apart from NoPenTable.
            if(IsDesignScriptFilePathDefined == false)
                DesignScriptFilePath = inSection.DesignScriptFilePath;
            else if(m_owner.Type <= inSection.Settings.Type)
                DesignScriptFilePath = inSection.DesignScriptFilePath;
        }

        /// <summary>
        /// Merge printBorder from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of printBorder</param> 
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsPrintBorderDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsPrintBorderDefined"/>
        public void MergePrintBorder(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsPrintBorderDefined)
                return;

            if(IsPrintBorderDefined == false)
                PrintBorder = inSection.PrintBorder;
            else if(m_owner.Type <= inSection.Settings.Type)
                PrintBorder = inSection.PrintBorder;
        }

        /// <summary>
        /// Merge printBrokenAssociationSymbology from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of printBrokenAssociationSymbology</param> 
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsPrintBrokenAssociationSymbologyDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsPrintBrokenAssociationSymbologyDefined"/>
        public void MergePrintBrokenAssociationSymbology(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsPrintBrokenAssociationSymbologyDefined)
                return;

            if(IsPrintBrokenAssociationSymbologyDefined == false)
                PrintBrokenAssociationSymbology = inSection.PrintBrokenAssociationSymbology;
            else if(m_owner.Type <= inSection.Settings.Type)
                PrintBrokenAssociationSymbology = inSection.PrintBrokenAssociationSymbology;
        }

        /// <summary>
        /// Merge printConstructions from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of printConstructions</param> 
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsPrintConstructionsDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsPrintConstructionsDefined"/>
        public void MergePrintConstructions(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsPrintConstructionsDefined)
                return;

            if(IsPrintConstructionsDefined == false)
                PrintConstructions = inSection.PrintConstructions;
            else if(m_owner.Type <= inSection.Settings.Type)
                PrintConstructions = inSection.PrintConstructions;
        }

        /// <summary>
        /// Merge printCustomLineStyles from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of printCustomLineStyles</param> 
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsPrintCustomLineStylesDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsPrintCustomLineStylesDefined"/>
        public void MergePrintCustomLineStyles(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsPrintCustomLineStylesDefined)
                return;

            if(IsPrintCustomLineStylesDefined == false)
                PrintCustomLineStyles = inSection.PrintCustomLineStyles;
            else if(m_owner.Type <= inSection.Settings.Type)
                PrintCustomLineStyles = inSection.PrintCustomLineStyles;
        }

        /// <summary>
        /// Merge printDimensions from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of printDimensions</param> 
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsPrintDimensionsDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsPrintDimensionsDefined"/>
        public void MergePrintDimensions(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsPrintDimensionsDefined)
                return;

            if(IsPrintDimensionsDefined == false)
                PrintDimensions = inSection.PrintDimensions;
            else if(m_owner.Type <= inSection.Settings.Type)
                PrintDimensions = inSection.PrintDimensions;
        }

        /// <summary>
        /// Merge printDisplaySet from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of printDisplaySet</param> 
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsPrintDisplaySetDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsPrintDisplaySetDefined"/>
        public void MergePrintDisplaySet(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsPrintDisplaySetDefined)
                return;

            if(IsPrintDisplaySetDefined == false)
                PrintDisplaySet = inSection.PrintDisplaySet;
            else if(m_owner.Type <= inSection.Settings.Type)
                PrintDisplaySet = inSection.PrintDisplaySet;
        }

        /// <summary>
        /// Merge printEnterDataFields from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of printEnterDataFields</param> 
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsPrintEnterDataFieldsDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsPrintEnterDataFieldsDefined"/>
        public void MergePrintEnterDataFields(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsPrintEnterDataFieldsDefined)
                return;

            if(IsPrintEnterDataFieldsDefined == false)
                PrintEnterDataFields = inSection.PrintEnterDataFields;
            else if(m_owner.Type <= inSection.Settings.Type)
                PrintEnterDataFields = inSection.PrintEnterDataFields;
        }

        /// <summary>
        /// Merge printFastCells from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of printFastCells</param> 
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsPrintFastCellsDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsPrintFastCellsDefined"/>
        public void MergePrintFastCells(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsPrintFastCellsDefined)
                return;

            if(IsPrintFastCellsDefined == false)
                PrintFastCells = inSection.PrintFastCells;
            else if(m_owner.Type <= inSection.Settings.Type)
                PrintFastCells = inSection.PrintFastCells;
        }

        /// <summary>
        /// Merge printFastCurves from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of printFastCurves</param> 
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsPrintFastCurvesDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsPrintFastCurvesDefined"/>
        public void MergePrintFastCurves(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsPrintFastCurvesDefined)
                return;

            if(IsPrintFastCurvesDefined == false)
                PrintFastCurves = inSection.PrintFastCurves;
            else if(m_owner.Type <= inSection.Settings.Type)
                PrintFastCurves = inSection.PrintFastCurves;
        }

        /// <summary>
        /// Merge printFenceBoundary from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of printFenceBoundary</param> 
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsPrintFenceBoundaryDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsPrintFenceBoundaryDefined"/>
        public void MergePrintFenceBoundary(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsPrintFenceBoundaryDefined)
                return;

            if(IsPrintFenceBoundaryDefined == false)
                PrintFenceBoundary = inSection.PrintFenceBoundary;
            else if(m_owner.Type <= inSection.Settings.Type)
                PrintFenceBoundary = inSection.PrintFenceBoundary;
        }

        /// <summary>
        /// Merge printFill from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of printFill</param> 
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsPrintFillDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsPrintFillDefined"/>
        public void MergePrintFill(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsPrintFillDefined)
                return;

            if(IsPrintFillDefined == false)
                PrintFill = inSection.PrintFill;
            else if(m_owner.Type <= inSection.Settings.Type)
                PrintFill = inSection.PrintFill;
        }

        /// <summary>
        /// Merge printClipBack from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of printClipBack</param> 
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsPrintClipBackDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsPrintClipBackDefined"/>
        public void MergePrintClipBack(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsPrintClipBackDefined)
                return;

            if(IsPrintClipBackDefined == false)
                PrintClipBack = inSection.PrintClipBack;
            else if(m_owner.Type <= inSection.Settings.Type)
                PrintClipBack = inSection.PrintClipBack;
        }

        /// <summary>
        /// Merge printClipFront from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of printClipFront</param> 
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsPrintClipFrontDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsPrintClipFrontDefined"/>
        public void MergePrintClipFront(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsPrintClipFrontDefined)
                return;

            if(IsPrintClipFrontDefined == false)
                PrintClipFront = inSection.PrintClipFront;
            else if(m_owner.Type <= inSection.Settings.Type)
                PrintClipFront = inSection.PrintClipFront;
        }

        /// <summary>
        /// Merge printClipVolume from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of printClipVolume</param> 
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsPrintClipVolumeDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsPrintClipVolumeDefined"/>
        public void MergePrintClipVolume(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsPrintClipVolumeDefined)
                return;

            if(IsPrintClipVolumeDefined == false)
                PrintClipVolume = inSection.PrintClipVolume;
            else if(m_owner.Type <= inSection.Settings.Type)
                PrintClipVolume = inSection.PrintClipVolume;
        }

        /// <summary>
        /// Merge printLevelSymbology from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of printLevelSymbology</param> 
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsPrintLevelSymbologyDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsPrintLevelSymbologyDefined"/>
        public void MergePrintLevelSymbology(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsPrintLevelSymbologyDefined)
                return;

            if(IsPrintLevelSymbologyDefined == false)
                PrintLevelSymbology = inSection.PrintLevelSymbology;
            else if(m_owner.Type <= inSection.Settings.Type)
                PrintLevelSymbology = inSection.PrintLevelSymbology;
        }

        /// <summary>
        /// Merge printLineWeights from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of printLineWeights</param> 
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsPrintLineWeightsDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsPrintLineWeightsDefined"/>
        public void MergePrintLineWeights(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsPrintLineWeightsDefined)
                return;

            if(IsPrintLineWeightsDefined == false)
                PrintLineWeights = inSection.PrintLineWeights;
            else if(m_owner.Type <= inSection.Settings.Type)
                PrintLineWeights = inSection.PrintLineWeights;
        }

        /// <summary>
        /// Merge printPatterns from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of printPatterns</param> 
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsPrintPatternsDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsPrintPatternsDefined"/>
        public void MergePrintPatterns(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsPrintPatternsDefined)
                return;

            if(IsPrintPatternsDefined == false)
                PrintPatterns = inSection.PrintPatterns;
            else if(m_owner.Type <= inSection.Settings.Type)
                PrintPatterns = inSection.PrintPatterns;
        }

        /// <summary>
        /// Merge printPoints from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of printPoints</param> 
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsPrintPointsDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsPrintPointsDefined"/>
        public void MergePrintPoints(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsPrintPointsDefined)
                return;

            if(IsPrintPointsDefined == false)
                PrintPoints = inSection.PrintPoints;
            else if(m_owner.Type <= inSection.Settings.Type)
                PrintPoints = inSection.PrintPoints;
        }

        /// <summary>
        /// Merge printRaster from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of printRaster</param> 
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsPrintRasterDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsPrintRasterDefined"/>
        public void MergePrintRaster(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsPrintRasterDefined)
                return;

            if(IsPrintRasterDefined == false)
                PrintRaster = inSection.PrintRaster;
            else if(m_owner.Type <= inSection.Settings.Type)
                PrintRaster = inSection.PrintRaster;
        }

        /// <summary>
        /// Merge printRasterAsGrayscale from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of printRasterAsGrayscale</param> 
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsPrintRasterAsGrayscaleDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsPrintRasterAsGrayscaleDefined"/>
        public void MergePrintRasterAsGrayscale(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsPrintRasterAsGrayscaleDefined)
                return;

            if(IsPrintRasterAsGrayscaleDefined == false)
                PrintRasterAsGrayscale = inSection.PrintRasterAsGrayscale;
            else if(m_owner.Type <= inSection.Settings.Type)
                PrintRasterAsGrayscale = inSection.PrintRasterAsGrayscale;
        }

        /// <summary>
        /// Merge printBinaryRasterAsIs from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of printBinaryRasterAsIs</param> 
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsPrintBinaryRasterAsIsDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsPrintBinaryRasterAsIsDefined"/>
        public void MergePrintBinaryRasterAsIs(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsPrintBinaryRasterAsIsDefined)
                return;

            if(IsPrintBinaryRasterAsIsDefined == false)
                PrintBinaryRasterAsIs = inSection.PrintBinaryRasterAsIs;
            else if(m_owner.Type <= inSection.Settings.Type)
                PrintBinaryRasterAsIs = inSection.PrintBinaryRasterAsIs;
        }

        /// <summary>
        /// Merge printText from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of printText</param> 
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsPrintTextDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsPrintTextDefined"/>
        public void MergePrintText(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsPrintTextDefined)
                return;

            if(IsPrintTextDefined == false)
                PrintText = inSection.PrintText;
            else if(m_owner.Type <= inSection.Settings.Type)
                PrintText = inSection.PrintText;
        }

        /// <summary>
        /// Merge printTextNodes from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of printTextNodes</param> 
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsPrintTextNodesDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsPrintTextNodesDefined"/>
        public void MergePrintTextNodes(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsPrintTextNodesDefined)
                return;

            if(IsPrintTextNodesDefined == false)
                PrintTextNodes = inSection.PrintTextNodes;
            else if(m_owner.Type <= inSection.Settings.Type)
                PrintTextNodes = inSection.PrintTextNodes;

        }

        /// <summary>
        /// Merge printTags from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of printTags</param> 
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsPrintTagsDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsPrintTagsDefined"/>
        public void MergePrintTags(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsPrintTagsDefined)
                return;

            if(IsPrintTagsDefined == false)
                PrintTags = inSection.PrintTags;
            else if(m_owner.Type <= inSection.Settings.Type)
                PrintTags = inSection.PrintTags;
        }

        /// <summary>
        /// Merge printTransparency from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of printTransparency</param> 
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsPrintTransparencyDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsPrintTransparencyDefined"/>
        public void MergePrintTransparency(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsPrintTransparencyDefined)
                return;

            if(IsPrintTransparencyDefined == false)
                PrintTransparency = inSection.PrintTransparency;
            else if(m_owner.Type <= inSection.Settings.Type)
                PrintTransparency = inSection.PrintTransparency;
        }

        /// <summary>
        /// Merge printerForm from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of printerForm</param> 
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsPrinterFormDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsPrinterFormDefined"/>
        public void MergePrinterForm(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsPrinterFormDefined)
                return;

            if(IsPrinterFormDefined == false)
                this.PrinterForm = inSection.PrinterForm;
            else if(m_owner.Type <= inSection.Settings.Type)
                this.PrinterForm = inSection.PrinterForm;
        }

        /// <summary>
        /// Merge rasterDPI from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of rasterDPI</param> 
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsRasterDPIDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsRasterDPIDefined"/>
        public void MergeRasterDPI(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsRasterDPIDefined)
                return;

            if(IsRasterDPIDefined == false)
                RasterDPI = inSection.RasterDPI;
            else if(m_owner.Type <= inSection.Settings.Type)
                RasterDPI = inSection.RasterDPI;
        }

        /// <summary>
        /// Merge rasterQuality from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of rasterQuality</param> 
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsRasterQualityDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsRasterQualityDefined"/>
        public void MergeRasterQuality(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsRasterQualityDefined)
                return;

            if(IsRasterQualityDefined == false)
                RasterQuality = inSection.RasterQuality;
            else if(m_owner.Type <= inSection.Settings.Type)
                RasterQuality = inSection.RasterQuality;
        }

        /// <summary>
        /// Merge rasterContrast from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of rasterContrast</param> 
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsRasterContrastDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsRasterContrastDefined"/>
        public void MergeRasterContrast(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsRasterContrastDefined)
                return;

            if(IsRasterContrastDefined == false)
                RasterContrast = inSection.RasterContrast;
            else if(m_owner.Type <= inSection.Settings.Type)
                RasterContrast = inSection.RasterContrast;
        }

        /// <summary>
        /// Merge rasterBrightness from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of rasterBrightness</param> 
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsRasterBrightnessDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsRasterBrightnessDefined"/>
        public void MergeRasterBrightness(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsRasterBrightnessDefined)
                return;

            if(IsRasterBrightnessDefined == false)
                RasterBrightness = inSection.RasterBrightness;
            else if(m_owner.Type <= inSection.Settings.Type)
                RasterBrightness = inSection.RasterBrightness;
        }

        /// <summary>
        /// Merge rasterized from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of rasterized</param> 
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsRasterizedDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsRasterizedDefined"/>
        public void MergeRasterized(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsRasterizedDefined)
                return;

            if(IsRasterizedDefined == false)
                Rasterized = inSection.Rasterized;
            else if(m_owner.Type <= inSection.Settings.Type)
                Rasterized = inSection.Rasterized;
        }

        /// <summary>
        /// Merge rescale from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of rescale</param> 
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsRescaleDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsRescaleDefined"/>
        public void MergeRescale(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsRescaleDefined)
                return;

            if(IsRescaleDefined == false)
                Rescale = inSection.Rescale;
            else if(m_owner.Type <= inSection.Settings.Type)
                Rescale = inSection.Rescale;
        }

        /// <summary>
        /// Merge rescaleX from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of rescaleX</param> 
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsRescaleXDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsRescaleXDefined"/>
        public void MergeRescaleX(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsRescaleXDefined)
                return;

            // RescaleX, RescaleY and Rescale are merged independently. The three results can
            // therefore come from different source sections.
            if(IsRescaleXDefined == false)
                RescaleX = inSection.RescaleX;
            else if(m_owner.Type <= inSection.Settings.Type)
                RescaleX = inSection.RescaleX;
        }

        /// <summary>
        /// Merge rescaleY from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of rescaleY</param> 
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsRescaleYDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsRescaleYDefined"/>
        public void MergeRescaleY(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsRescaleYDefined)
                return;

            if(IsRescaleYDefined == false)
                RescaleY = inSection.RescaleY;
            else if(m_owner.Type <= inSection.Settings.Type)
                RescaleY = inSection.RescaleY;
        }

        /// <summary>
        /// Merge rotation from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of rotation</param> 
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsRotationDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsRotationDefined"/>
        public void MergeRotation(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsRotationDefined)
                return;

            if(IsRotationDefined == false)
                Rotation = inSection.Rotation;
            else if(m_owner.Type <= inSection.Settings.Type)
                Rotation = inSection.Rotation;
        }

        /// <summary>
        /// Merge scale from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of scale</param> 
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsScaleDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsScaleDefined"/>
        public void MergeScale(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsScaleDefined)
                return;

            if(IsScaleDefined == false)
                Scale = inSection.Scale;
            else if(m_owner.Type <= inSection.Settings.Type)
                Scale = inSection.Scale;
        }

        /// <summary>
        /// Merge sizeX from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of sizeX</param> 
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsSizeXDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsSizeXDefined"/>
        public void MergeSizeX(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsSizeXDefined)
                return;

            // SizeX, SizeY and PercentMaxSize are each merged on their own. The final values can
            // mix sources, depending on which sections define which setting.
            if(IsSizeXDefined == false)
                SizeX = inSection.SizeX;
            else if(m_owner.Type <= inSection.Settings.Type)
                SizeX = inSection.SizeX;
        }

        /// <summary>
        /// Merge sizeY from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of sizeY</param> 
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsSizeYDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsSizeYDefined"/>
        public void MergeSizeY(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsSizeYDefined)
                return;

            if(IsSizeYDefined == false)
                SizeY = inSection.SizeY;
            else if(m_owner.Type <= inSection.Settings.Type)
                SizeY = inSection.SizeY;
        }

        /// <summary>
        /// Merge percentMaxSize from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of percentMaxSize</param> 
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsPercentMaxSizeDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsPercentMaxSizeDefined"/>
        public void MergePercentMaxSize(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsPercentMaxSizeDefined)
                return;

            if(IsPercentMaxSizeDefined == false)
                PercentMaxSize = inSection.PercentMaxSize;
            else if(m_owner.Type <= inSection.Settings.Type)
                PercentMaxSize = inSection.PercentMaxSize;
        }

        /// <summary>
        /// Merge sourceFilePath from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of sourceFilePath</param> 
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsSourceFilePathDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsSourceFilePathDefined"/>
        public void MergeSourceFilePath(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsSourceFilePathDefined)
                return;

            if(IsSourceFilePathDefined == false)
                SourceFilePath = inSection.SourceFilePath;
            else if(m_owner.Type <= inSection.Settings.Type)
                SourceFilePath = inSection.SourceFilePath;
        }

        /// <summary>
        /// Merge units from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of units</param>
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsUnitsDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsUnitsDefined"/>
        public void MergeUnits(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsUnitsDefined)
                return;
            
            if(IsUnitsDefined == false)
                this.Units = inSection.Units;
            else if(m_owner.Type <= inSection.Settings.Type)
                this.Units = inSection.Units;    
        }    

        /// <summary>
        /// Merge BackgroundRenderFromView from oldStyle into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of BackgroundRenderFromView</param>
        /// <remarks>Only merged if it overrides BaseSettings itself or is a Project section.
        /// Merges if IsUseViewBackgroundColorForRenderDefined is true</remarks>
        /// <see cref="ICadPrintStyleSection.IsUseViewBackgroundColorForRenderDefined"/>
        public void MergeUseViewBackgroundColorForRender(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsUseViewBackgroundColorForRenderDefined)
                return;

            if(IsUseViewBackgroundColorForRenderDefined == false)
                UseViewBackgroundColorForRender = inSection.UseViewBackgroundColorForRender;
            else if(m_owner.Type <= inSection.Settings.Type)
                UseViewBackgroundColorForRender = inSection.UseViewBackgroundColorForRender;    
        }    

        /// <summary>
        /// Merges the updateName setting from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of updateName</param>
        /// <see cref="ICadPrintStyleSection.IsUpdateNameDefined"/>
        public void MergeUpdateName(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsUpdateNameDefined)
                return;

            if(IsUpdateNameDefined == false)
                UpdateName = true;
            else if(m_owner.Type <= inSection.Settings.Type)
                UpdateName = true;
        }

        /// <summary>
        /// Merge updateFromSource from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of updateFromSource</param>
        /// <see cref="ICadPrintStyleSection.IsUpdateFromSourceDefined"/>
        public void MergeUpdateFromSource(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsUpdateFromSourceDefined)
                return;

            if(IsUpdateFromSourceDefined == false)
                UpdateFromSource = true;
            else if(m_owner.Type <= inSection.Settings.Type)
                UpdateFromSource = true;
        }

        /// <summary>
        /// Merge viewNumber from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of viewNumber</param>
        /// <see cref="ICadPrintStyleSection.IsViewNumberDefined"/>
        public void MergeViewNumber(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsViewNumberDefined)
                return;

            // ViewNumber, ViewName and ViewGroupName are merged separately, so several of them can
            // end up defined on the same section.
            if(IsViewNumberDefined == false)
                ViewNumber = inSection.ViewNumber;
            else if(m_owner.Type <= inSection.Settings.Type)
                ViewNumber = inSection.ViewNumber;
        }


        /// <summary>
        /// Merges viewName from inSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of viewName</param>
        /// <see cref="ICadPrintStyleSection.IsViewNameDefined"/>
        public void MergeViewName(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsViewNameDefined)
                return;

            if(IsViewNameDefined == false)
                ViewName = inSection.ViewName;
            else if(m_owner.Type <= inSection.Settings.Type)
                ViewName = inSection.ViewName;
        }

        /// <summary>
        /// Merge viewGroupName into this section from oldStyle.
        /// </summary>
        /// <param name="inSection">Source for the value of viewGroupName</param>
        /// <see cref="ICadPrintStyleSection.IsViewGroupNameDefined"/>
        public void MergeViewGroupName(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsViewGroupNameDefined)
                return;

            if(IsViewGroupNameDefined == false)
                ViewGroupName = inSection.ViewGroupName;
            else if(m_owner.Type <= inSection.Settings.Type)
                ViewGroupName = inSection.ViewGroupName;
        }

        /// <summary>
        /// Merge noUserWorkspace from oldSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value noUserWorkspace</param>
        /// <see cref="ICadPrintStyleSection.IsNoUserWorkspaceDefined"/>
        public void MergeNoUserWorkspace(ICadPrintStyleSection inSection)
        {            
            if(inSection == null || !inSection.IsNoUserWorkspaceDefined)
                return;

            // Each workspace flag and its path merge independently of each other. A flag can come
            // from one section while its path comes from another.
            if(IsNoUserWorkspaceDefined == false)
                NoUserWorkspace = inSection.NoUserWorkspace;
            else if(m_owner.Type <= inSection.Settings.Type)
                NoUserWorkspace = inSection.NoUserWorkspace;
        }

        /// <summary>
        /// Merge userWorkspace from oldSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of userWorkspace.</param>
        /// <see cref="ICadPrintStyleSection.IsUserWorkspaceDefined"/>
        public void MergeUserWorkspace(ICadPrintStyleSection inSection)
        {            
            if(inSection == null || !inSection.IsUserWorkspaceDefined)
                return;

            if(IsUserWorkspaceDefined == false)
                UserWorkspace = inSection.UserWorkspace;
            else if(m_owner.Type <= inSection.Settings.Type)
                UserWorkspace = inSection.UserWorkspace;
        }

        /// <summary>
        /// Merge noProjectWorkspace from oldSection into this section.
        /// </summary>
        /// <param name="inSection">Source for noProjectWorkspace</param>
        /// <see cref="ICadPrintStyleSection.IsNoProjectWorkspaceDefined"/>
        public void MergeNoProjectWorkspace(ICadPrintStyleSection inSection)
        {            
            if(inSection == null || !inSection.IsNoProjectWorkspaceDefined)
                return;

            if(IsNoProjectWorkspaceDefined == false)
                NoProjectWorkspace = inSection.NoProjectWorkspace;
            else if(m_owner.Type <= inSection.Settings.Type)
                NoProjectWorkspace = inSection.NoProjectWorkspace;
        }

        /// <summary>
        /// Merge projectWorkspace from oldSection into this section.
        /// </summary>
        /// <param name="inSection">Source for the value projectWorkspace</param>
        /// <see cref="ICadPrintStyleSection.IsProjectWorkspaceDefined"/>
        public void MergeProjectWorkspace(ICadPrintStyleSection inSection)
        {            
            if(inSection == null || !inSection.IsProjectWorkspaceDefined)
                return;

            if(IsProjectWorkspaceDefined == false)
                ProjectWorkspace = inSection.ProjectWorkspace;
            else if(m_owner.Type <= inSection.Settings.Type)
                ProjectWorkspace = inSection.ProjectWorkspace;
        }

        /// <summary>
        /// Merges the printDefsCreationFromModelMode from oldStyle into this section.
        /// </summary>
        /// <param name="inSection">Source for the value of printDefsCreationFromModelMode</param>
        /// <see cref="ICadPrintStyleSection.IsPrintDefsCreationFromModelModeDefined"/>
        public void MergePrintDefsCreationFromModelMode(ICadPrintStyleSection inSection)
        {
            if(inSection == null || !inSection.IsPrintDefsCreationFromModelModeDefined)
                return;
            
            // When the owner's type is greater than the source's type, a value this section
            // already holds is kept.
            if(IsPrintDefsCreationFromModelModeDefined == false)
                this.PrintDefsCreationFromModelMode = inSection.PrintDefsCreationFromModelMode;
            else if(m_owner.Type <= inSection.Settings.Type)
                this.PrintDefsCreationFromModelMode = inSection.PrintDefsCreationFromModelMode;
        }

        /// <summary>
        /// Merges UnprocessedItems from oldStyle into this section.
        /// </summary>
        /// <param name="inSection">Source for the values of UnprocessedItems</param>
        public void MergeUnprocessedItems(ICadPrintStyleSection inSection)
        {
            // Unlike the other merges, this one checks no Defined flag and no owner type. Incoming
            // unrecognised entries are always appended, never replaced or de-duplicated. Merging
            // the same section twice adds each of its entries twice, so callers must merge each
            // source only once.
            if(inSection != null && inSection.UnprocessedItems.Count > 0)
            {
                // Entries keep the source's order and go after any entries this section already
                // holds. If several sections are merged in turn, the result lists them in the
                // order the merges ran.
                foreach(string overrideInfo in inSection.UnprocessedItems)
                {
                    this.UnprocessedItems.Add(overrideInfo);
                }    
            }
        }
        #endregion
    }
}
