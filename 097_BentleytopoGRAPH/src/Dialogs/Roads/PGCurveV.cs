/*
 * Shows one vertical-alignment curve in a property grid and lets the user edit it. The grid is
 * bound to itself: each row names one of this class's properties, and that property reads or
 * writes through the current curve. When no curve is set, or the curve is of another kind, a
 * property returns null or an empty string. The constructor builds every category once, and
 * SetCurve then swaps in a curve and shows only the rows and categories that fit its kind. Any
 * edit in the grid raises CurveChanged. On the curve, positive infinity marks an unset value,
 * which the grid shows as null or an empty string.
 */
namespace Bentley.topoGRAPH.Dialogs.Roads
{
    using System;
    using System.Collections.Generic;
    using Bentley.topoGRAPH.PropertyGrids;
    using VisualHint.SmartPropertyGrid;
    using TortaTix;
    using TortaTix.Roads.VerticalAlignment;
    using TortaTix.Roads.HorizontalAlignment;
    using SysaNix;
    using System.ComponentModel;
    using TortaTix.General;
    using TortaTix.Point;
    using CPGraphic.Document.Settings;
    using System.Windows.Forms;

    /// <summary>
    /// The grid holds a general category plus one category each for gradient, circular and parabola
    /// curves.
    /// </summary>
    internal class PGCurveV : CPMetaPropertyGrid
    {
        /// <summary>
        /// Raised from OnPropertyChanged with the grid's CurveType and the current curve, which may
        /// be null.
        /// </summary>
        public event PropertyChangedEvent CurveChanged;

        /// <summary>
        /// Maps each per-kind category to its curve kind so SetCurve can show only the matching
        /// one. EndPoint has no entry, so an end point shows no per-kind category.
        /// </summary>
        private Dictionary<PropertyEnumerator, CurveVType> categories = new Dictionary<PropertyEnumerator, CurveVType>();
        /// <summary>
        /// Holds the display title for each kind that has a category. SetCurve reads this with the
        /// indexer, so any kind other than EndPoint that is missing here would throw there.
        /// </summary>
        private Dictionary<CurveVType, string> titles = new Dictionary<CurveVType, string>();
        /// <summary>
        /// Hidden by SetCurve while no curve is set.
        /// </summary>
        private PropertyEnumerator generalCategory;
        private CPCurveV currentCurve;
        private CPVAlignment vAlignment;
        /// <summary>
        /// The "Gradient in percent" row handle, kept so SetCurve can show it only for gradient
        /// curves or when no curve is set.
        /// </summary>
        private PropertyEnumerator gradientProperty;

        /// <summary>
        /// Set by SetCurve from the curve kind; nothing in this class reads it.
        /// </summary>
        public string Title { get; set; }

        public CPCurveV CurrentCurve { get { return currentCurve; } }

        /// <summary>
        /// Bound to the Type list row. Setting it only changes what CurveChanged reports, not the
        /// curve's own kind.
        /// </summary>
        public CurveVType CurveType { get; set; }


        #region Properties
        public string StartPointName { get { return currentCurve == null ? null : currentCurve.StartPointName; } set { if (currentCurve != null) currentCurve.StartPointName = value; } }

        
        /// <summary>
        /// A circular curve keeps its start as PcvStation, while other kinds use StartStation.
        /// Values are formatted and parsed with the road staking notation and this alignment's
        /// stakeout interval, so vAlignment must be set before any read.
        /// </summary>
        public string StartStake
        {
            get
            {
                if (currentCurve == null)
                    return "";
                if (currentCurve.CurveType == CurveVType.Circular)
                {
                    if (currentCurve.PcvStation == double.PositiveInfinity)
                        return "";
                    return CPStakeFormatter.ToString(currentCurve.PcvStation, Settings.RoadSettings.StakingNotation, vAlignment.Stakeout.StakeoutInterval);
                }
                else
                {
                    if (currentCurve.StartStation == double.PositiveInfinity)
                        return "";
                    return CPStakeFormatter.ToString(currentCurve.StartStation, Settings.RoadSettings.StakingNotation, vAlignment.Stakeout.StakeoutInterval);
                }
            }
            set
            {
                if (currentCurve != null)
                {
                    if (currentCurve.CurveType == CurveVType.Circular)
                    {
                        // A null value clears the station to the infinity marker instead of being
                        // parsed.
                        if (value == null)
                            currentCurve.PcvStation = double.PositiveInfinity;
                        else
                            currentCurve.PcvStation = CPStakeFormatter.Parse(value, Settings.RoadSettings.StakingNotation, vAlignment.Stakeout.StakeoutInterval);
                    }
                    else
                    {
                        if (value == null)
                            currentCurve.StartStation = double.PositiveInfinity;
                        else
                            currentCurve.StartStation = CPStakeFormatter.Parse(value, Settings.RoadSettings.StakingNotation, vAlignment.Stakeout.StakeoutInterval);
                    }
                }
            }
        }
        

        /// <summary>
        /// Uses the same split as StartStake: PcvElevation for circular curves and StartElevation
        /// otherwise, with null and infinity mapping to each other.
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double? StartElevation
        {
            get
            {
                if (currentCurve == null) return null;
                if (currentCurve.CurveType == CurveVType.Circular)
                {
                    if (currentCurve.PcvElevation == double.PositiveInfinity) return null;
                    return currentCurve.PcvElevation;
                }
                else
                {
                    if (currentCurve.StartElevation == double.PositiveInfinity) return null;
                    return currentCurve.StartElevation;
                }
            }
            set
            {
                if (currentCurve != null)
                {
                    if (currentCurve.CurveType == CurveVType.Circular)
                    {
                        if (value == null)
                            currentCurve.PcvElevation = double.PositiveInfinity;
                        else
                            currentCurve.PcvElevation = value.Value;
                    }
                    else
                    {
                        if (value == null)
                            currentCurve.StartElevation = double.PositiveInfinity;
                        else
                            currentCurve.StartElevation = value.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Read-only horizontal length; null for an end point, which has no length.
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double? Length
        {
            get
            {
                if (currentCurve != null && currentCurve.CurveType != CurveVType.EndPoint)
                    return currentCurve.HorizontalLength;
                else
                    return null;
            }
        }

        /// <summary>
        /// The curve stores the gradient as a fraction, and the grid shows it as a percentage. For
        /// example, a stored 0.025 reads as 2.5. An unset infinity is returned unscaled as
        /// infinity, not null.
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double? Gradient
        {
            get
            {
                if (currentCurve != null)
                    if (currentCurve.IncomingGradient != double.PositiveInfinity)
                        return currentCurve.IncomingGradient * 100;
                    else
                        return currentCurve.IncomingGradient;
                else
                    return null;
            }
            set
            {
                if (currentCurve != null)
                {
                    // The value is stored first and then tested, so a null value becomes infinity
                    // and skips the division. Entering 2.5 stores 0.025.
                    currentCurve.IncomingGradient = value ?? double.PositiveInfinity;
                    if (currentCurve.IncomingGradient != double.PositiveInfinity)
                        currentCurve.IncomingGradient = currentCurve.IncomingGradient / 100;
                }
            }
        }

        /// <summary>
        /// Only gradient curves have a line; this returns its 2D length.
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double? Gradient_Length
        {
            get
            {
                if (currentCurve != null && currentCurve.CurveType == CurveVType.Gradient)
                    return ((CPCurveVGradient)currentCurve).Line.Length2D;
                else
                    return null;
            }
        }

        #region Circular

        /// <summary>
        /// Writes are ignored unless the curve is circular. Clearing the value stores infinity as
        /// the radius.
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double? Circular_Radius
        {
            get
            {
                if (currentCurve != null && currentCurve.CurveType == CurveVType.Circular)
                    return ((CPCurveVCircular)currentCurve).Radius;
                else
                    return null;
            }
            set
            {
                if (currentCurve != null && currentCurve.CurveType == CurveVType.Circular)
                    if (value.HasValue)
                        ((CPCurveVCircular)currentCurve).Radius = value.Value;
                    else
                        ((CPCurveVCircular)currentCurve).Radius = double.PositiveInfinity; ;
            }
        }

        [TypeConverter(typeof(CPDimensionConverter))]
        public double? Circular_ExternalDistance
        {
            get
            {
                if (currentCurve != null && currentCurve.CurveType == CurveVType.Circular)
                    return ((CPCurveVCircular)currentCurve).Arc.ExternalDistance;
                else
                    return null;
            }
        }

        [TypeConverter(typeof(CPDimensionConverter))]
        public double? Circular_Length
        {
            get
            {
                if (currentCurve != null && currentCurve.CurveType == CurveVType.Circular)
                    return ((CPCurveVCircular)currentCurve).Arc.Length;
                else
                    return null;
            }
        }

        /// <summary>
        /// CPAngle is not nullable, so other kinds and the no-curve case get a default angle
        /// instead of null.
        /// </summary>
        public CPAngle Circular_CentralAngle
        {
            get
            {
                if (currentCurve != null && currentCurve.CurveType == CurveVType.Circular)
                    return ((CPCurveVCircular)currentCurve).Arc.CentralAngle;
                else
                    return new CPAngle();
            }
        }

        /// <summary>
        /// The arc lies in the profile plane, so the X of its center is a station and the Y is an
        /// elevation.
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double? Circular_CenterStation
        {
            get
            {
                if (currentCurve != null && currentCurve.CurveType == CurveVType.Circular)
                    return ((CPCurveVCircular)currentCurve).Arc.Center.X;
                else
                    return null;
            }
        }

        [TypeConverter(typeof(CPDimensionConverter))]
        public double? Circular_CenterElevation
        {
            get
            {
                if (currentCurve != null && currentCurve.CurveType == CurveVType.Circular)
                    return ((CPCurveVCircular)currentCurve).Arc.Center.Y;
                else
                    return null;
            }
        }

        #endregion Circular

        #region Parabola

        /// <summary>
        /// Follows the same pattern as Circular_Radius, applied to parabola curves.
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double? Parabola_Radius
        {
            get
            {
                if (currentCurve != null && currentCurve.CurveType == CurveVType.Parabola)
                    return ((CPCurveVParabola)currentCurve).Radius;
                else
                    return null;
            }
            set
            {
                if (currentCurve != null && currentCurve.CurveType == CurveVType.Parabola)
                    if (value.HasValue)
                        ((CPCurveVParabola)currentCurve).Radius = value.Value;
                    else
                        ((CPCurveVParabola)currentCurve).Radius = double.PositiveInfinity;
            }
        }

        [TypeConverter(typeof(CPDimensionConverter))]
        public double? Parabola_ExternalDistance
        {
            get
            {
                if (currentCurve != null && currentCurve.CurveType == CurveVType.Parabola)
                    return ((CPCurveVParabola)currentCurve).ExternalDistance;
                else
                    return null;
            }
        }

        /// <summary>
        /// Read-only K value of the parabola; null for other kinds.
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double? Parabola_K
        {
            get
            {
                if (currentCurve != null && currentCurve.CurveType == CurveVType.Parabola)
                    return ((CPCurveVParabola)currentCurve).K;
                else
                    return null;
            }
        }

        #endregion Parabola

        #endregion Properties

        /// <summary>
        /// DefaultObject = this makes the grid rows read and write this object's properties.
        /// Initialize must build the rows before SetCurve(null) can hide them, which leaves only an
        /// empty grid until a curve is set.
        /// </summary>
        public PGCurveV(CPSettings settings, CPVAlignment vAlignment)
            : base(settings, null)
        {
            DefaultObject = this;

            this.vAlignment = vAlignment;

            CurveType = CurveVType.Gradient;

            Initialize();

            SetCurve(null);

            ExpandAllProperties(true);
        }

        /// <summary>
        /// The dictionaries are cleared first because Add throws on a duplicate key if the
        /// categories are built again. The gradient, circular and parabola categories are each
        /// registered in both dictionaries so SetCurve can switch them.
        /// </summary>
        private void Initialize()
        {
            categories.Clear();
            titles.Clear();

            // General
                        
            generalCategory = CreateCategory(PGCurveVStrings.General, PGCurveVStrings.GeneralProperties);

            AddListProperty(generalCategory, this, PGCurveVStrings.Type, "CurveType", "CurveType", CPEnumHelper<CurveVType>.DictionaryToObjects(CPCurveV.GetCurveVNames()), false);
            AddStringProperty(generalCategory, this, PGCurveVStrings.Name, "StartPointName", "StartPointName", false);
            AddStringProperty(generalCategory, this, PGCurveVStrings.Stake, "StartStake", "StartStake", false);
            AddDimensionProperty(generalCategory, this, PGCurveVStrings.Elevation, "StartElevation", "StartElevation", 5, false);

            // The returned row handle is kept so SetCurve can hide this single row, not a whole
            // category.
            gradientProperty = AddDimensionProperty(generalCategory, this, PGCurveVStrings.GradientPercent, "Gradient", "Gradient in percent ", -1, false);
            AddDimensionProperty(generalCategory, this, PGCurveVStrings.HorizontalLength, "Length", "Length", -1, false);
            
            // Gradient

            var cat = CreateCategory(PGCurveVStrings.Gradient, PGCurveVStrings.GradientProperties);
            categories.Add(cat, CurveVType.Gradient);
            titles.Add(CurveVType.Gradient, PGCurveVStrings.Gradient);

            AddDimensionProperty(cat, this, PGCurveVStrings.Length, "Gradient_Length", "Gradient_Length", -1, false);
            
            // Circular

            cat = CreateCategory(PGCurveVStrings.Circular, PGCurveVStrings.CircularProperties);
            categories.Add(cat, CurveVType.Circular);
            titles.Add(CurveVType.Circular, PGCurveVStrings.Circular);

            AddDimensionProperty(cat, this, PGCurveVStrings.Radius, "Circular_Radius", "Circular_Radius", -1, false);
            AddDimensionProperty(cat, this, PGCurveVStrings.ExternalDistance, "Circular_ExternalDistance", "Circular_ExternalDistance", -1, false);
            AddDimensionProperty(cat, this, PGCurveVStrings.Length, "Circular_Length", "Circular_Length", -1, false);
            AddAngleProperty(cat, this, PGCurveVStrings.CentralAngle, "Circular_CentralAngle", "Circular_CentralAngle", false);
            AddDimensionProperty(cat, this, PGCurveVStrings.CenterStation, "Circular_CenterStation", "Circular_CenterStation", -1, false);
            AddDimensionProperty(cat, this, PGCurveVStrings.CenterElevation, "Circular_CenterElevation", "Circular_CenterElevation", 5, false);

            // Parabola

            cat = CreateCategory(PGCurveVStrings.Parabola, PGCurveVStrings.ParabolaProperties);
            categories.Add(cat, CurveVType.Parabola);
            titles.Add(CurveVType.Parabola, PGCurveVStrings.Parabola);

            AddDimensionProperty(cat, this, PGCurveVStrings.Radius, "Parabola_Radius", "Parabola_Radius", -1, false);
            AddDimensionProperty(cat, this, PGCurveVStrings.ExternalDistance, "Parabola_ExternalDistance", "Parabola_ExternalDistance", -1, false);
            AddDimensionProperty(cat, this, PGCurveVStrings.parabolaK, "Parabola_K", "Parabola_K", -1, false);

            // Work around the combobox drop down bug
            Application.AddMessageFilter(new ComboBoxWorkAroundFilter(this.Controls[0]));

            // Disable input on the grid
            this.Enabled = false;
        }

        /// <summary>
        /// The grid's event arguments are ignored, so an edit to any row reports the whole curve.
        /// </summary>
        protected override void OnPropertyChanged(VisualHint.SmartPropertyGrid.PropertyChangedEventArgs e)
        {
            if (CurveChanged != null)
                CurveChanged(CurveType, currentCurve);
        }

        /// <summary>
        /// The title is chosen from the new curve's kind: EndPoint gets its own string, and null
        /// gets a generic vertical-curve title. All showing and hiding happens between BeginUpdate
        /// and EndUpdate. For a circular curve, the general category shows, the gradient row hides,
        /// and only the Circular category stays visible.
        /// </summary>
        public void SetCurve(CPCurveV newCurve)
        {
            if (newCurve != null)
            {
                CurveType = newCurve.CurveType;
                if(newCurve.CurveType == CurveVType.EndPoint)
                    Title = PGCurveVStrings.EndPoint;
                else
                    Title = titles[newCurve.CurveType];
            }
            else
            {
                CurveType = CurveVType.Gradient;
                Title = PGCurveVStrings.VerticalCurve;
            }

            BeginUpdate();

            ShowCategory(generalCategory, newCurve != null);           

            // Assigned before the loop below, which reads currentCurve to choose what to show.
            this.currentCurve = newCurve;
            
            bool b = true;
            if (currentCurve != null)
                b = currentCurve.CurveType == CurveVType.Gradient;
            // With no curve, b stays true, but the row still cannot be seen because the general
            // category around it is hidden.
            ShowCategory(gradientProperty, b);

            foreach (var item in categories)
            {
                // The null check comes first, so newCurve.CurveType is read only when a curve is
                // set. With no curve, every per-kind category is hidden.
                b = currentCurve != null && item.Value == newCurve.CurveType;
                ShowCategory(item.Key, b);
            }

            EndUpdate();
        }

        /// <summary>
        /// Carries the grid's CurveType and the edited curve to CurveChanged handlers.
        /// </summary>
        public delegate void PropertyChangedEvent(CurveVType curveType, CPCurveV curve);
    }
}
