/*
 * Edits a single vertical-alignment PIV object in a property grid by binding grid rows, by
 * property name, to wrapper properties declared on the grid itself. CreateProperties builds one
 * general category plus one category per curve type, and SetPiv swaps the edited object and shows
 * only the category that matches its type. Each edit runs OnPropertyChanging, which snapshots the
 * object, and then OnPropertyChanged, which builds an undo action, raises PushUndoEvent, pushes
 * the action to UndoManager and raises PivChanged. Unset numeric values are stored on the PIV as
 * positive infinity and appear in the grid as empty (null) cells.
 */
using System;
using System.Collections.Generic;
using VisualHint.SmartPropertyGrid;
using TortaTix.Roads.VerticalAlignment;
using TortaTix;

namespace Bentley.topoGRAPH.Dialogs.Roads
{
    class PGPiv : Bentley.topoGRAPH.PropertyGrids.CPMetaPropertyGrid
    {
        #region Events

        #region PropertyChanged

        /// <summary>
        /// Signature of PivChanged, which is raised after every recorded edit with the grid's
        /// current PivType value and the edited object, which may be null.
        /// </summary>
        public delegate void PropertyChangedEvent(PivType pivType, CPPiv pih);
        public event PropertyChangedEvent PivChanged;

        #endregion PropertyChanged

        #region PushUndoEvent

        /// <summary>
        /// Raised for every undo action built in OnPropertyChanged, and also for actions relayed
        /// from the base grid's own event through pgPiv_OnPushUndo.
        /// </summary>
        public event PushUndoEventHandler PushUndoEvent;

        #endregion PushUndoEvent
        #endregion
        #region Private Attributes

        /// <summary>
        /// Kept outside the categories dictionary, so SetPiv never hides it.
        /// </summary>
        private PropertyEnumerator generalCategory;
        /// <summary>
        /// Null when nothing is being edited; every wrapper property then reads null or a None
        /// value and ignores writes.
        /// </summary>
        private CPPiv currentPiv;
        /// <summary>
        /// Taken from the PIV in SetPiv; Station formats and parses with its stakeout interval, so
        /// Station relies on it being non-null whenever currentPiv is non-null.
        /// </summary>
        private CPVAlignment vAlignment;
        /// <summary>
        /// Copy of the PIV taken just before an edit, attached as PreviousObject to the undo action
        /// of that edit.
        /// </summary>
        private CPPiv previousTrackedObject;

        #endregion Private Attributes


        #region Public Attributes

        /// <summary>
        /// Set by SetPiv from the titles dictionary, or from fixed strings for Point and for no
        /// object.
        /// </summary>
        public string Title { get; set; }

        #region Piv

        public CPPiv CurrentPiv { get { return currentPiv; } }
        /// <summary>
        /// Bound to the Type list row; setting it only stores the value here and reports it through
        /// PivChanged, without changing the type of currentPiv.
        /// </summary>
        public PivType PivType { get; set; }

        #region General Category

        /// <summary>
        /// Pass-through to the edited object; returns null and drops writes when there is none.
        /// </summary>
        public string PivName { get { return (currentPiv != null) ? currentPiv.Name : null; } set { if (currentPiv != null) currentPiv.Name = value; } }
        public string Description { get { return (currentPiv != null) ? currentPiv.Description : null; } set { if (currentPiv != null) currentPiv.Description = value; } }
        /// <summary>
        /// Shows the station as formatted stake text using the road staking notation and the
        /// alignment's stakeout interval; the infinity sentinel shows as an empty cell.
        /// </summary>
        public string Station
        {
            get
            {
                if (currentPiv != null && currentPiv.Station != Double.PositiveInfinity)
                    return SysaNix.CPStakeFormatter.ToString(currentPiv.Station, Settings.RoadSettings.StakingNotation, vAlignment.Stakeout.StakeoutInterval);
                else
                    return null;
            }
            set
            {
                if (currentPiv != null)
                {
                    // Both null and the empty string clear the station by storing the infinity
                    // sentinel; any other text is parsed back to a double.
                    if (value != null && value != "")
                    {
                        currentPiv.Station = SysaNix.CPStakeFormatter.Parse(value, Settings.RoadSettings.StakingNotation, vAlignment.Stakeout.StakeoutInterval);
                    }
                    else
                    {
                        currentPiv.Station = Double.PositiveInfinity;
                    }
                }
            }
        }
        /// <summary>
        /// Same sentinel rule as Station, but the value is numeric: a null cell stores positive
        /// infinity, and infinity reads back as null.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(TortaTix.General.CPDimensionConverter))]
        public double? Elevation
        {
            get
            {
                if (currentPiv != null && currentPiv.Elevation != Double.PositiveInfinity)
                    return currentPiv.Elevation;
                else
                    return null;
            }
            set
            {
                if (currentPiv != null)
                {
                    if (value.HasValue)
                    {
                        currentPiv.Elevation = value.Value;
                    }
                    else
                    {
                        currentPiv.Elevation = Double.PositiveInfinity;
                    }
                }
            }
        }

        #endregion General Category

        #region Circular

        /// <summary>
        /// Meaningful only for Circular PIVs; the PivType check guards the cast to CPPivCircular,
        /// and other types read None and ignore writes.
        /// </summary>
        public CircularPivParameterType Circular_ParameterType
        {
            get
            {
                if (currentPiv != null && currentPiv.PivType == PivType.Circular)
                    return ((CPPivCircular)currentPiv).ParameterType;
                return CircularPivParameterType.CircularPivParameterType_None;
            }
            set
            {
                if (currentPiv != null && currentPiv.PivType == PivType.Circular)
                {

                    ((CPPivCircular)currentPiv).ParameterType = value;
                }
            }
        }

        /// <summary>
        /// Null when the object is not Circular or its value is unset (positive infinity); writing
        /// null stores the sentinel.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(TortaTix.General.CPDimensionConverter))]
        public double? Circular_ParameterValue
        {
            get
            {
                if (currentPiv != null && currentPiv.PivType == PivType.Circular && ((CPPivCircular)currentPiv).Value != Double.PositiveInfinity)
                    return ((CPPivCircular)currentPiv).Value;
                else
                    return null;
            }
            set
            {
                if (currentPiv != null && currentPiv.PivType == PivType.Circular)
                {
                    if (value.HasValue)
                    {
                        ((CPPivCircular)currentPiv).Value = value.Value;
                    }
                    else
                    {
                        ((CPPivCircular)currentPiv).Value = Double.PositiveInfinity;
                    }
                }
            }
        }

        #endregion Circular

        #region Parabola

        /// <summary>
        /// Same pattern as Circular_ParameterType, guarded by PivType.Parabola and the
        /// CPPivParabola cast.
        /// </summary>
        public ParabolaParamType Parabola_ParameterType
        {
            get
            {
                if (currentPiv != null && currentPiv.PivType == PivType.Parabola)
                    return ((CPPivParabola)currentPiv).ParameterType;
                return ParabolaParamType.ParabolaParamType_None;
            }
            set
            {
                if (currentPiv != null && currentPiv.PivType == PivType.Parabola)
                {

                    ((CPPivParabola)currentPiv).ParameterType = value;
                }
            }
        }

        /// <summary>
        /// Null for non-Parabola objects or an unset value; writing null stores positive infinity.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(TortaTix.General.CPDimensionConverter))]
        public double? Parabola_ParameterValue
        {
            get
            {
                if (currentPiv != null && currentPiv.PivType == PivType.Parabola && ((CPPivParabola)currentPiv).Value != Double.PositiveInfinity)
                    return ((CPPivParabola)currentPiv).Value;
                else
                    return null;
            }
            set
            {
                if (currentPiv != null && currentPiv.PivType == PivType.Parabola)
                {
                    if (value.HasValue)
                    {
                        ((CPPivParabola)currentPiv).Value = value.Value;
                    }
                    else
                    {
                        ((CPPivParabola)currentPiv).Value = Double.PositiveInfinity;
                    }
                }
            }
        }

        #endregion Parabola

        #region Compound Parabola
        /// <summary>
        /// First of the two compound-parabola lengths, active only for CompoundParabola objects;
        /// infinity means unset and reads as null.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(TortaTix.General.CPDimensionConverter))]
        public double? CompParabola_L1
        {
            get
            {
                if (currentPiv != null && currentPiv.PivType == PivType.CompoundParabola && ((CPPivCompParabola)currentPiv).L1 != Double.PositiveInfinity)
                    return ((CPPivCompParabola)currentPiv).L1;
                else
                    return null;
            }
            set
            {
                if (currentPiv != null && currentPiv.PivType == PivType.CompoundParabola)
                {
                    if (value.HasValue)
                    {
                        ((CPPivCompParabola)currentPiv).L1 = value.Value;
                    }
                    else
                    {
                        ((CPPivCompParabola)currentPiv).L1 = Double.PositiveInfinity;
                    }
                }
            }
        }
        /// <summary>
        /// Second length, with the same guard and sentinel as CompParabola_L1.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(TortaTix.General.CPDimensionConverter))]
        public double? CompParabola_L2
        {
            get
            {
                if (currentPiv != null && currentPiv.PivType == PivType.CompoundParabola && ((CPPivCompParabola)currentPiv).L2 != Double.PositiveInfinity)
                    return ((CPPivCompParabola)currentPiv).L2;
                else
                    return null;
            }
            set
            {
                if (currentPiv != null && currentPiv.PivType == PivType.CompoundParabola)
                {
                    if (value.HasValue)
                    {
                        ((CPPivCompParabola)currentPiv).L2 = value.Value;
                    }
                    else
                    {
                        ((CPPivCompParabola)currentPiv).L2 = Double.PositiveInfinity;
                    }
                }
            }
        }
        #endregion

        #region MandatoryPoint
        /// <summary>
        /// A ParabolaOverPoint object is cast to CPPivParabola, and this station lives in the same
        /// Value field that Parabola_ParameterValue uses for plain parabolas.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(TortaTix.General.CPDimensionConverter))]
        public double? Mandatory_Station
        {
            get
            {
                if (currentPiv != null && currentPiv.PivType == PivType.ParabolaOverPoint && ((CPPivParabola)currentPiv).Value != Double.PositiveInfinity)
                    return ((CPPivParabola)currentPiv).Value;
                else
                    return null;
            }
            set
            {
                if (currentPiv != null && currentPiv.PivType == PivType.ParabolaOverPoint)
                {
                    if (value.HasValue)
                    {
                        ((CPPivParabola)currentPiv).Value = value.Value;
                    }
                    else
                    {
                        ((CPPivParabola)currentPiv).Value = Double.PositiveInfinity;
                    }
                }
            }
        }

        /// <summary>
        /// Stored in MandatoryElevation of CPPivParabola, only for ParabolaOverPoint objects;
        /// infinity reads as null.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(TortaTix.General.CPDimensionConverter))]
        public double? Mandatory_Elevation
        {
            get
            {
                if (currentPiv != null && currentPiv.PivType == PivType.ParabolaOverPoint && ((CPPivParabola)currentPiv).MandatoryElevation != Double.PositiveInfinity)
                    return ((CPPivParabola)currentPiv).MandatoryElevation;
                else
                    return null;
            }
            set
            {
                if (currentPiv != null && currentPiv.PivType == PivType.ParabolaOverPoint)
                {
                    if (value.HasValue)
                    {
                        ((CPPivParabola)currentPiv).MandatoryElevation = value.Value;
                    }
                    else
                    {
                        ((CPPivParabola)currentPiv).MandatoryElevation = Double.PositiveInfinity;
                    }
                }
            }
        }
        #endregion
        #endregion Piv



        #endregion Public Attributes

        /// <summary>
        /// Maps each type-specific category to the PivType it serves; SetPiv shows only the
        /// matching one. Point has no entry, so a Point PIV shows only the general category.
        /// </summary>
        Dictionary<PropertyEnumerator, PivType> categories = new Dictionary<PropertyEnumerator, PivType>();
        /// <summary>
        /// Holds the grid title for each type that has a category; Point is absent, which is why
        /// SetPiv handles it separately. A type found in neither place would make the dictionary
        /// lookup in SetPiv throw.
        /// </summary>
        Dictionary<PivType, string> titles = new Dictionary<PivType, string>();

        /// <summary>
        /// DefaultObject = this makes the grid bind its rows to this instance's wrapper properties;
        /// categories must exist before ExpandAllProperties can expand them.
        /// </summary>
        public PGPiv(CPGraphic.Document.Settings.CPSettings settings)
            : base(settings, null)
        {
            DefaultObject = this;
            PivType = PivType.Point;

            CreateProperties();
            ExpandAllProperties(true);

            // Relays undo actions raised by the base grid to this class's subscribers.
            base.PushUndoEvent += new PushUndoEventHandler(pgPiv_OnPushUndo);

        }

        /// <summary>
        /// Builds every category and row once; the dictionaries are cleared first so the Add calls
        /// would not throw duplicate-key errors on a repeated run.
        /// </summary>
        private void CreateProperties()
        {
            categories.Clear();
            titles.Clear();

            #region General Category

            generalCategory = CreateCategory(PGCurveVStrings.General, PGCurveVStrings.GeneralProperties);

            // The choices come from CPPiv.GetPivNames, converted to list objects keyed by PivType.
            AddListProperty(generalCategory, this, PGCurveVStrings.Type,
                "PivType",
                "PivType",
                SysaNix.CPEnumHelper<PivType>.DictionaryToObjects(CPPiv.GetPivNames()),
                false);
            AddStringProperty(generalCategory, this, PGCurveVStrings.Name,
                "PivName",
                "PivName",
                false);
            AddStringProperty(generalCategory, this, PGCurveVStrings.Station,
                "Station",
                "Station",
                false);
            // Uses the document elevation precision; the type-specific dimension rows below pass
            // fixed precision arguments instead.
            AddDimensionProperty(generalCategory, this, PGCurveVStrings.Elevation,
                "Elevation",
                "Elevation",
                Settings.ElevationPrecision,
                false);

            #endregion General Category

            #region Circular

            PropertyEnumerator circular = CreateCategory(PGCurveVStrings.Circular, PGCurveVStrings.CircularProperties);
            categories.Add(circular, PivType.Circular);
            titles.Add(PivType.Circular, PGCurveVStrings.Circular);

            AddListProperty(circular, this, PGCurveVStrings.ParameterType,
                "Circular_ParameterType",
                "Circular_ParameterType",
                SysaNix.CPEnumHelper<CircularPivParameterType>.DictionaryToObjects(CPGeomEnum.FillCircularPivParameterTypeList()),
                false);
            AddDimensionProperty(circular, this, PGCurveVStrings.ParameterValue,
                "Circular_ParameterValue",
                "Circular_ParameterValue",
                -1,
                false);

            #endregion Circular

            #region Parabola

            PropertyEnumerator parabola = CreateCategory(PGCurveVStrings.Parabola, PGCurveVStrings.ParabolaProperties);
            categories.Add(parabola, PivType.Parabola);
            titles.Add(PivType.Parabola, PGCurveVStrings.Parabola);

            AddListProperty(parabola, this, PGCurveVStrings.ParameterType,
                "Parabola_ParameterType",
                "Parabola_ParameterType",
                SysaNix.CPEnumHelper<ParabolaParamType>.DictionaryToObjects(CPGeomEnum.FillParabolaParameterTypeList()),
                false);
            AddDimensionProperty(parabola, this, PGCurveVStrings.ParameterValue,
                "Parabola_ParameterValue",
                "Parabola_ParameterValue",
                -1,
                false);

            #endregion Parabola

            #region Compound Parabola
            PropertyEnumerator compoundParabola = CreateCategory(PGCurveVStrings.CompoundParabola, PGCurveVStrings.CompoundParabolaProperties);
            categories.Add(compoundParabola, PivType.CompoundParabola);
            titles.Add(PivType.CompoundParabola, PGCurveVStrings.CompoundParabola);

            AddDimensionProperty(compoundParabola, this, PGCurveVStrings.L1,
                "CompParabola_L1",
                "CompParabola_L1",
                -1,
                false);
            AddDimensionProperty(compoundParabola, this, PGCurveVStrings.L2,
                "CompParabola_L2",
                "CompParabola_L2",
                -1,
                false);
            #endregion

            #region Parabola Mandatory
            PropertyEnumerator parabolaMandatory = CreateCategory(PGCurveVStrings.ParabolaMandatoryPoint, PGCurveVStrings.ParabolaMandatoryPointProperties);
            categories.Add(parabolaMandatory, PivType.ParabolaOverPoint);
            titles.Add(PivType.ParabolaOverPoint, PGCurveVStrings.ParabolaMandatoryPoint);

            AddDimensionProperty(parabolaMandatory, this, PGCurveVStrings.Station,
                "Mandatory_Station",
                "Mandatory_Station",
                -1,
                false);
            AddDimensionProperty(parabolaMandatory, this, PGCurveVStrings.Elevation,
                "Mandatory_Elevation",
                "Mandatory_Elevation",
                5,
                false);
            #endregion

            // Each run registers another application-wide message filter around the grid's first
            // child control, so this method is called only from the constructor.
            System.Windows.Forms.Application.AddMessageFilter(new ComboBoxWorkAroundFilter(Controls[0]));
        }

        /// <summary>
        /// Forwards the base grid's original source and action unchanged, if any handler is
        /// attached.
        /// </summary>
        void pgPiv_OnPushUndo(Bentley.topoGRAPH.PropertyGrids.CPMetaPropertyGrid source, Bentley.topoGRAPH.PropertyGrid.UndoRedo.CPUndoPropertyGrid action)
        {
            if (PushUndoEvent != null)
            {
                PushUndoEvent(source, action);
            }
        }
        /// <summary>
        /// Runs before the wrapper setter changes the object, so the copy holds the state from
        /// before the edit until OnPropertyChanged attaches it.
        /// </summary>
        protected override void OnPropertyChanging(PropertyChangingEventArgs e)
        {
            previousTrackedObject = CPPiv.Copy(currentPiv);
        }

        /// <summary>
        /// Records the edit for undo, then notifies listeners. For example, clearing an Elevation
        /// of 12.5 makes the setter store infinity and the getter return null, so the action holds
        /// previous value 12.5 and current value null.
        /// </summary>
        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            Property property = e.PropertyEnum.Property;

            object currentValue = property.Value.GetValue();
            object previousValue = null;
            // Without a valid previous value the action gets null as its previous value.
            if (property.Value.PreviousValueValid)
            {
                previousValue = property.Value.PreviousValue;
            }
            var action = new Bentley.topoGRAPH.PropertyGrid.UndoRedo.CPUndoPropertyGrid(e.PropertyEnum,
                Bentley.topoGRAPH.PropertyGrid.UndoRedo.PropertyGridUndoOpCode.OpCodePropertyModified,
                    previousValue, currentValue);
            // Lets undo restore the whole object from the snapshot, not just the single changed
            // row.
            action.PreviousObject = previousTrackedObject;

            // External listeners receive the action before it is pushed onto this grid's own
            // UndoManager.
            if (PushUndoEvent != null)
                PushUndoEvent(this, action);
            UndoManager.Push(action);

            // Bold marking is applied only when default settings are available to compare against.
            if (DefaultSettings != null)
                this.SetBold(e.PropertyEnum);


            // Raised last, after the undo recording, with the grid's PivType value rather than the
            // object's own type.
            if (PivChanged != null)
                PivChanged(PivType, currentPiv);
        }

        #region Public methods

        /// <summary>
        /// Switches the edited object. Null resets the type to Point, clears the alignment, sets a
        /// fixed title and hides every type-specific category.
        /// </summary>
        public void SetPiv(CPPiv newPiv)
        {
            if (newPiv != null)
            {
                vAlignment = newPiv.VAlignment;
                PivType = newPiv.PivType;
                if (newPiv.PivType == TortaTix.PivType.Point)
                    Title = PGCurveVStrings.Point;
                else
                    Title = titles[newPiv.PivType];

            }
            else
            {
                vAlignment = null;
                PivType = TortaTix.PivType.Point;
                Title = "PIV";
            }

            // Batches the object swap and the category visibility changes into one grid update.
            BeginUpdate();
            this.currentPiv = newPiv;

            foreach(KeyValuePair<PropertyEnumerator,PivType> el in categories)
            {
                // The null check short-circuits before newPiv is dereferenced. For a Parabola PIV,
                // only the parabola category is shown and the circular, compound and
                // mandatory-point categories are hidden.
                var value = (currentPiv != null && el.Value == newPiv.PivType);
                ShowCategory(el.Key,value);
            }
            EndUpdate();
        }
        #endregion Public methods
    }
}
