/*
 * Shows one horizontal alignment curve at a time in a property grid, with a general category plus
 * one category for each curve kind (tangent, circular, spiral, middle spiral). The constructor
 * calls Initialize, which builds every category and row once and binds each row by name to a
 * property of this same object. Most of those properties read from, and some write through to, the
 * curve held in currentCurve. Callers load a curve with SetCurve, which copies its start and
 * center coordinates into the grid's own point objects, picks a title, and shows only the
 * categories matching the curve type. Edits come back through OnPropertyChanged, which pushes an
 * edited Position into the curve's start point and raises CurveChanged; PositiveInfinity serves as
 * the "no value" marker and is shown as an empty row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using VisualHint.SmartPropertyGrid;
using PropertyChangedEventArgs = VisualHint.SmartPropertyGrid.PropertyChangedEventArgs;

using Bentley.MicroStation;

using Bentley.Interop.MicroStationDGN;
using MicroStationDGN = Bentley.Interop.MicroStationDGN;

using SysaNix;
using TortaTix;
using TortaTix.General;
using TortaTix.Point;
using TortaTix.Roads;
using TortaTix.Roads.HorizontalAlignment;

using Bentley.topoGRAPH.PropertyGrids;
using CPGraphic.Document.Settings;

namespace Bentley.topoGRAPH.Dialogs.Roads
{
   internal class PGCurveH : CPMetaPropertyGrid
   {
      /// <summary>
      /// Handlers receive the grid's CurveType and currentCurve as they stand after the edit; both
      /// are set by SetCurve.
      /// </summary>
      public delegate void PropertyChangedEvent(CurveHType curveType, CPCurveH curve);
      public event PropertyChangedEvent CurveChanged;

      /// <summary>
      /// Category holding type, name, progressive, position and azimuth rows; SetCurve hides it
      /// whenever no curve is loaded.
      /// </summary>
      private PropertyEnumerator generalCategory;
      /// <summary>
      /// Maps each type-specific category to the curve type that makes it visible. The spiral
      /// category is registered only under IncomingSpiral and is reused for outgoing spirals by
      /// SetCurve.
      /// </summary>
      private Dictionary<PropertyEnumerator, CurveHType> categories = new Dictionary<PropertyEnumerator, CurveHType>();
      /// <summary>
      /// Title lookup SetCurve uses for curve types other than EndPoint, IncomingSpiral and
      /// OutgoingSpiral; it is read with the indexer, so such a type must be one of the keys added
      /// in Initialize.
      /// </summary>
      private Dictionary<CurveHType, string> titles = new Dictionary<CurveHType, string>();

      /// <summary>
      /// Null until SetCurve receives a curve; every curve-backed property checks for null and
      /// returns an empty value or a default instead.
      /// </summary>
      private CPCurveH currentCurve;
      /// <summary>
      /// Alignment owning the loaded curve, cleared to null when SetCurve receives null.
      /// </summary>
      private CPHAlignment hAlignment;

      #region Constructor
      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="settings">CPSettings instance</param>
      public PGCurveH(CPSettings settings) : base(settings, null)
      {
         // The grid's default object is itself, matching the rows built in Initialize, which all
         // pass this as their target.
         this.DefaultObject = this;

         // Starts as EndPoint, the same type SetCurve falls back to when given null.
         this.CurveType = CurveHType.EndPoint;

         // The point objects must exist before Initialize binds rows to them; SetCurve later
         // changes their X and Y in place rather than replacing them, so the bound instances stay
         // the same.
         this.Position = new CPPoint2D();
         this.CircularCenter = new CPPoint2D();
         this.SpiralCenter = new CPPoint2D();

         this.Initialize();

         this.ExpandAllProperties(true);
      }
      #endregion Constructor

      #region Properties

      public string Title { get; set; }
      public CPCurveH CurrentCurve { get { return this.currentCurve; } }

      public CurveHType CurveType { get; set; }

      /// <summary>
      /// Returns null and ignores writes while no curve is loaded.
      /// </summary>
      public string StartPointName
      {
         get { return this.currentCurve == null ? null : this.currentCurve.StartPointName; }
         set { if (this.currentCurve != null) this.currentCurve.StartPointName = value; }
      }
      [TypeConverter(typeof(CPDimensionConverter))]
      public double? Progressive
      {
         // A start progressive of PositiveInfinity is shown as an empty value, and clearing the
         // row stores PositiveInfinity back, so a cleared value reads back as null.
         get { return this.currentCurve == null || this.currentCurve.StartProgressive == double.PositiveInfinity ? null : this.currentCurve.StartProgressive; }
         set
         {
            if (this.currentCurve != null) {
               if (value == null) this.currentCurve.StartProgressive = double.PositiveInfinity;
               else this.currentCurve.StartProgressive = (double)value;
            }
         }
      }

      /// <summary>
      /// Holds a copy of the curve start point; edits reach the curve only through
      /// OnPropertyChanged, which builds a new CPPoint3D from it.
      /// </summary>
      public CPPoint2D Position { get; set; }
      public CPAzimuth Azimuth
      {
         // Wraps the incoming azimuth in a new CPAzimuth when it is valid; otherwise returns a
         // default-constructed azimuth.
         get { return this.currentCurve != null && this.currentCurve.IncomingAzimuth.IsValid() ? new CPAzimuth(this.currentCurve.IncomingAzimuth) : new CPAzimuth(); }
      }

      [TypeConverter(typeof(CPDimensionConverter))]
      public double? TangentLength
      {
         // Read-only; it has a value only for tangent curves and is null for every other type.
         get { return this.currentCurve != null && this.currentCurve.CurveType == CurveHType.Tangent ? ((CPCurveHTangent)currentCurve).Length : null; }
      }

      [TypeConverter(typeof(CPDimensionConverter))]
      public double? CircularRadius
      {
         // Same infinity-to-null mapping as Progressive, limited to circular curves: a null write
         // stores PositiveInfinity, and writes to other curve types are ignored.
         get { return this.currentCurve != null && this.currentCurve.CurveType == CurveHType.Circular && ((CPCurveHCircular)this.currentCurve).Radius != double.PositiveInfinity ? ((CPCurveHCircular)currentCurve).Radius : null; }
         set { if (this.currentCurve != null && this.currentCurve.CurveType == CurveHType.Circular) { if (value != null) ((CPCurveHCircular)this.currentCurve).Radius = (double)value; else ((CPCurveHCircular)this.currentCurve).Radius = double.PositiveInfinity; } }
      }
      [TypeConverter(typeof(CPDimensionConverter))]
      public double? CircularLength
      {
         get { return this.currentCurve != null && this.currentCurve.CurveType == CurveHType.Circular && ((CPCurveHCircular)this.currentCurve).Length != double.PositiveInfinity ? ((CPCurveHCircular)currentCurve).Length : null; }
      }
      [TypeConverter(typeof(CPDimensionConverter))]
      public double? CircularExtDistance
      {
         // The external distance, tangent and chord values below come from the curve's Arc, are
         // read-only, and are shown empty when the arc value is infinite.
         get { return this.currentCurve != null && this.currentCurve.CurveType == CurveHType.Circular && ((CPCurveHCircular)this.currentCurve).Arc.ExternalDistance != double.PositiveInfinity ? ((CPCurveHCircular)currentCurve).Arc.ExternalDistance : null; }
      }
      [TypeConverter(typeof(CPDimensionConverter))]
      public double? CircularTangent
      {
         get { return this.currentCurve != null && this.currentCurve.CurveType == CurveHType.Circular && ((CPCurveHCircular)this.currentCurve).Arc.Tangent != double.PositiveInfinity ? ((CPCurveHCircular)currentCurve).Arc.Tangent : null; }
      }
      [TypeConverter(typeof(CPDimensionConverter))]
      public double? CircularChord
      {
         get { return this.currentCurve != null && this.currentCurve.CurveType == CurveHType.Circular && ((CPCurveHCircular)this.currentCurve).Arc.Chord != double.PositiveInfinity ? ((CPCurveHCircular)currentCurve).Arc.Chord : null; }
      }

      public CPAngle CircularDeflexionPerMeter
      {
         get
         {
            // The guard tests the curve's Length, while the division uses Arc.Length.
            if (this.currentCurve != null && this.currentCurve.CurveType == CurveHType.Circular && ((CPCurveHCircular)this.currentCurve).Length != double.PositiveInfinity) {
               CPCurveHCircular curve = (CPCurveHCircular)this.currentCurve;
               // Half the central angle in radians divided by the arc length: a 0.2 rad central
               // angle over 100 m gives 0.2 / 2 / 100 = 0.001 rad per metre.
               CPAngle angle = new CPAngle(curve.Arc.CentralAngle.Radian / 2.0 / curve.Arc.Length);
               return angle;
            } else return new CPAngle();
         }
      }
      /// <summary>
      /// Returns the curve's central angle only when it is valid; otherwise returns a default
      /// angle.
      /// </summary>
      public CPAngle CircularCentralAngle { get { return this.currentCurve != null && this.currentCurve.CurveType == CurveHType.Circular && ((CPCurveHCircular)this.currentCurve).CentralAngle.IsValid() ? ((CPCurveHCircular)this.currentCurve).CentralAngle : new CPAngle(); } }
      public CPPoint2D CircularCenter { get; set; }
      public CPAngle CircularDegreePerMeter
      {
         get
         {
            if (this.currentCurve != null && this.currentCurve.CurveType == CurveHType.Circular && ((CPCurveHCircular)this.currentCurve).Length != double.PositiveInfinity) {
               CPCurveHCircular curve = (CPCurveHCircular)this.currentCurve;
               // The full central angle divided by arc length, so twice CircularDeflexionPerMeter;
               // the same 0.2 rad over 100 m gives 0.002 rad per metre.
               CPAngle angle = new CPAngle(curve.Arc.CentralAngle.Radian / curve.Arc.Length);
               return angle;
            } else return new CPAngle();
         }
      }
      public CurveHSense CircularSense
      {
         // Defaults to Right when the curve is not circular; the setter ignores writes in that
         // case.
         get { return this.currentCurve != null && this.currentCurve.CurveType == CurveHType.Circular ? ((CPCurveHCircular)this.currentCurve).CurveSense : CurveHSense.Right; }
         set { if (this.currentCurve != null && this.currentCurve.CurveType == CurveHType.Circular) ((CPCurveHCircular)this.currentCurve).CurveSense = value; }
      }

      [TypeConverter(typeof(CPDimensionConverter))]
      public double? SpiralParameter
      {
         get
         {
            // Applies to both incoming and outgoing spirals; middle spirals use the separate
            // MiddleSpiral properties even though they share the CPCurveHSpiral fields.
            if (this.currentCurve != null && (this.currentCurve.CurveType == CurveHType.IncomingSpiral || this.currentCurve.CurveType == CurveHType.OutgoingSpiral)) {
               if (((CPCurveHSpiral)this.currentCurve).A != double.PositiveInfinity) return ((CPCurveHSpiral)this.currentCurve).A;
            }
            return null;
         }
         set
         {
            // Clearing the row stores PositiveInfinity as the spiral parameter A, which the getter
            // then reports as null.
            if (this.currentCurve != null && (this.currentCurve.CurveType == CurveHType.IncomingSpiral || this.currentCurve.CurveType == CurveHType.OutgoingSpiral)) {
               if (value != null) ((CPCurveHSpiral)this.currentCurve).A = (double)value;
               else ((CPCurveHSpiral)this.currentCurve).A = double.PositiveInfinity;
            }
         }
      }
      [TypeConverter(typeof(CPDimensionConverter))]
      public double? SpiralRadius
      {
         get
         {
            if (this.currentCurve != null && (this.currentCurve.CurveType == CurveHType.IncomingSpiral || this.currentCurve.CurveType == CurveHType.OutgoingSpiral)) {
               if (((CPCurveHSpiral)this.currentCurve).R != double.PositiveInfinity) return ((CPCurveHSpiral)this.currentCurve).R;
            }
            return null;
         }
         set
         {
            // Same null-to-infinity rule as SpiralParameter, applied to the radius R.
            if (this.currentCurve != null && (this.currentCurve.CurveType == CurveHType.IncomingSpiral || this.currentCurve.CurveType == CurveHType.OutgoingSpiral)) {
               if (value != null) ((CPCurveHSpiral)this.currentCurve).R = (double)value;
               else ((CPCurveHSpiral)this.currentCurve).R = double.PositiveInfinity;
            }
         }
      }
      [TypeConverter(typeof(CPDimensionConverter))]
      public double? SpiralLength
      {
         get
         {
            if (this.currentCurve != null && (this.currentCurve.CurveType == CurveHType.IncomingSpiral || this.currentCurve.CurveType == CurveHType.OutgoingSpiral)) {
               if (((CPCurveHSpiral)this.currentCurve).Length != double.PositiveInfinity) return ((CPCurveHSpiral)this.currentCurve).Length;
            }
            return null;
         }
      }
      [TypeConverter(typeof(CPDimensionConverter))]
      public double? SpiralShift
      {
         get
         {
            if (this.currentCurve != null && (this.currentCurve.CurveType == CurveHType.IncomingSpiral || this.currentCurve.CurveType == CurveHType.OutgoingSpiral)) {
               // The shift comes from the clothoid's DeltaR and is shown empty when that value is
               // infinite.
               if (((CPCurveHSpiral)this.currentCurve).Clothoid.DeltaR != double.PositiveInfinity) return ((CPCurveHSpiral)this.currentCurve).Clothoid.DeltaR;
            }
            return null;
         }
      }
      /// <summary>
      /// Only SetCurve changes this, by writing the clothoid center's X and Y into the same
      /// instance.
      /// </summary>
      public CPPoint2D SpiralCenter { get; private set; }
      [TypeConverter(typeof(CPDimensionConverter))]
      public double? SpiralXM
      {
         get
         {
            if (this.currentCurve != null && (this.currentCurve.CurveType == CurveHType.IncomingSpiral || this.currentCurve.CurveType == CurveHType.OutgoingSpiral)) {
               // The XM, YM, TK, TL and K values are gated on the spiral Length being finite, not
               // on their own value, so an infinite length hides all of them together.
               if (((CPCurveHSpiral)this.currentCurve).Length != double.PositiveInfinity) return ((CPCurveHSpiral)this.currentCurve).Clothoid.X0;
            }
            return null;
         }
      }
      [TypeConverter(typeof(CPDimensionConverter))]
      public double? SpiralYM
      {
         get
         {
            if (this.currentCurve != null && (this.currentCurve.CurveType == CurveHType.IncomingSpiral || this.currentCurve.CurveType == CurveHType.OutgoingSpiral)) {
               if (((CPCurveHSpiral)this.currentCurve).Length != double.PositiveInfinity) return ((CPCurveHSpiral)this.currentCurve).Clothoid.Y0;
            }
            return null;
         }
      }
      [TypeConverter(typeof(CPDimensionConverter))]
      public double? SpiralTK
      {
         get
         {
            if (this.currentCurve != null && (this.currentCurve.CurveType == CurveHType.IncomingSpiral || this.currentCurve.CurveType == CurveHType.OutgoingSpiral)) {
               if (((CPCurveHSpiral)this.currentCurve).Length != double.PositiveInfinity) return ((CPCurveHSpiral)this.currentCurve).Clothoid.ShortTangent;
            }
            return null;
         }
      }
      [TypeConverter(typeof(CPDimensionConverter))]
      public double? SpiralTL
      {
         get
         {
            if (this.currentCurve != null && (this.currentCurve.CurveType == CurveHType.IncomingSpiral || this.currentCurve.CurveType == CurveHType.OutgoingSpiral)) {
               if (((CPCurveHSpiral)this.currentCurve).Length != double.PositiveInfinity) return ((CPCurveHSpiral)this.currentCurve).Clothoid.LongTangent;
            }
            return null;
         }
      }
      [TypeConverter(typeof(CPDimensionConverter))]
      public double? SpiralK
      {
         get
         {
            if (this.currentCurve != null && (this.currentCurve.CurveType == CurveHType.IncomingSpiral || this.currentCurve.CurveType == CurveHType.OutgoingSpiral)) {
               if (((CPCurveHSpiral)this.currentCurve).Length != double.PositiveInfinity) return ((CPCurveHSpiral)this.currentCurve).Clothoid.K;
            }
            return null;
         }
      }

      [TypeConverter(typeof(CPDimensionConverter))]
      public double? SpiralRC
      {
         get { return null; }
      }

      /// <summary>
      /// The spiral central angle and the deflection (IC) and back (JC) angles are returned without
      /// a validity check, unlike CircularCentralAngle; non-spiral curves get a default angle.
      /// </summary>
      public CPAngle SpiralCentralAngle { get { return this.currentCurve != null && (this.currentCurve.CurveType == CurveHType.IncomingSpiral || this.currentCurve.CurveType == CurveHType.OutgoingSpiral) ? ((CPCurveHSpiral)this.currentCurve).CentralAngle : new CPAngle(); } }
      public CPAngle SpiralIC { get { return this.currentCurve != null && (this.currentCurve.CurveType == CurveHType.IncomingSpiral || this.currentCurve.CurveType == CurveHType.OutgoingSpiral) ? ((CPCurveHSpiral)this.currentCurve).Clothoid.DeflectionAngle : new CPAngle(); } }
      public CPAngle SpiralJC { get { return this.currentCurve != null && (this.currentCurve.CurveType == CurveHType.IncomingSpiral || this.currentCurve.CurveType == CurveHType.OutgoingSpiral) ? ((CPCurveHSpiral)this.currentCurve).Clothoid.BackAngle : new CPAngle(); } }
      public CurveHSense SpiralSense
      {
         // Defaults to Right for non-spiral curves; writes are ignored unless the curve is an
         // incoming or outgoing spiral.
         get { return this.currentCurve != null && (this.currentCurve.CurveType == CurveHType.IncomingSpiral || this.currentCurve.CurveType == CurveHType.OutgoingSpiral) ? ((CPCurveHSpiral)this.currentCurve).CurveSense : CurveHSense.Right; }
         set { if (this.currentCurve != null && (this.currentCurve.CurveType == CurveHType.IncomingSpiral || this.currentCurve.CurveType == CurveHType.OutgoingSpiral)) ((CPCurveHSpiral)this.currentCurve).CurveSense = value; }
      }

      /// <summary>
      /// Middle spiral rows apply only to MiddleSpiral curves, which are cast to CPCurveHSpiral;
      /// PositiveInfinity again maps to null in both directions.
      /// </summary>
      [TypeConverter(typeof(CPDimensionConverter))]
      public double? MiddleSpiralLength { get { return this.currentCurve != null && this.currentCurve.CurveType == CurveHType.MiddleSpiral && ((CPCurveHSpiral)this.currentCurve).Length != double.PositiveInfinity ? ((CPCurveHSpiral)currentCurve).Length : null; } }
      [TypeConverter(typeof(CPDimensionConverter))]
      public double? MiddleSpiralParameter
      {
         get { return this.currentCurve != null && this.currentCurve.CurveType == CurveHType.MiddleSpiral && ((CPCurveHSpiral)this.currentCurve).A != double.PositiveInfinity ? ((CPCurveHSpiral)currentCurve).A : null; }
         set { if (this.currentCurve != null && this.currentCurve.CurveType == CurveHType.MiddleSpiral) { if (value != null) ((CPCurveHSpiral)this.currentCurve).A = (double)value; else ((CPCurveHSpiral)this.currentCurve).A = double.PositiveInfinity; } }
      }
      [TypeConverter(typeof(CPDimensionConverter))]
      public double? MiddleSpiralRadius
      {
         get { return this.currentCurve != null && this.currentCurve.CurveType == CurveHType.MiddleSpiral && ((CPCurveHSpiral)this.currentCurve).R != double.PositiveInfinity ? ((CPCurveHSpiral)currentCurve).R : null; }
         set { if (this.currentCurve != null && this.currentCurve.CurveType == CurveHType.MiddleSpiral) { if (value != null) ((CPCurveHSpiral)this.currentCurve).R = (double)value; else ((CPCurveHSpiral)this.currentCurve).R = double.PositiveInfinity; } }
      }

      #endregion Properties

      #region EventHandlers

      /// <summary>
      /// Event raised when a property is changed
      /// </summary>
      protected override void OnPropertyChanged(PropertyChangedEventArgs e)
      {
         // Catches an edit to the Position row itself or to one of its child rows, such as X or Y.
         // No null check is made because the Position row sits in the general category, which
         // SetCurve hides while no curve is loaded.
         if (e.PropertyEnum.Property.Name == "Position" ||
             e.PropertyEnum.Parent != null && e.PropertyEnum.Parent.Property.Name == "Position")
            this.currentCurve.StartPoint = new CPPoint3D(this.Position);
         // Raised after every property change, including changes to fields written straight into
         // the curve by the setters above, so listeners always see the curve in its edited state.
         if (CurveChanged != null) this.CurveChanged(this.CurveType, this.currentCurve);
      }

      #endregion EventHandlers

      /// <summary>
      /// Loads a curve into the grid, or clears it when newCurve is null. The grid's own fields are
      /// filled first, then category visibility is changed inside a BeginUpdate/EndUpdate block.
      /// </summary>
      public void SetCurve(CPCurveH newCurve)
      {
         CPCurveHCircular circular;
         CPCurveHSpiral spiral;

         if (newCurve != null) {
            this.hAlignment = newCurve.HAlignment;
            this.CurveType = newCurve.CurveType;
            // EndPoint and both spiral directions get dedicated titles; other types use the titles
            // map, so the "Spiral" entry stored for IncomingSpiral is never read here.
            if (newCurve.CurveType == CurveHType.EndPoint) this.Title = PGCurveHStrings.EndPoint;
            else if (newCurve.CurveType == CurveHType.IncomingSpiral) this.Title = PGCurveHStrings.IncomingSpiral;
            else if (newCurve.CurveType == CurveHType.OutgoingSpiral) this.Title = PGCurveHStrings.OutgoingSpiral;
            else this.Title = this.titles[newCurve.CurveType];
            // Only X and Y are copied, into the existing Position instance that the grid row is
            // bound to.
            this.Position.X = newCurve.StartPoint.X;
            this.Position.Y = newCurve.StartPoint.Y;
            // Only the center matching the curve kind is refreshed; the other center keeps its
            // previous coordinates, but its category is hidden.
            if (newCurve.CurveType == CurveHType.Circular) {
               circular = (CPCurveHCircular)newCurve;
               this.CircularCenter.X = circular.Arc.Center.X;
               this.CircularCenter.Y = circular.Arc.Center.Y;
            } else if (newCurve is CPCurveHSpiral) {
               spiral = (CPCurveHSpiral)newCurve;
               this.SpiralCenter.X = spiral.Clothoid.Center.X;
               this.SpiralCenter.Y = spiral.Clothoid.Center.Y;
            }
         } else {
            // With no curve, all point coordinates are set to PositiveInfinity, the same empty
            // marker the curve properties use.
            this.hAlignment = null;
            this.CurveType = CurveHType.EndPoint;
            this.Title = PGCurveHStrings.HorizontalCurve;
            this.Position.X = double.PositiveInfinity;
            this.Position.Y = double.PositiveInfinity;
            this.CircularCenter.X = double.PositiveInfinity;
            this.CircularCenter.Y = double.PositiveInfinity;
            this.SpiralCenter.X = double.PositiveInfinity;
            this.SpiralCenter.Y = double.PositiveInfinity;
         }

         // Batches the visibility and label changes below so the grid refreshes once, at
         // EndUpdate.
         this.BeginUpdate();

         this.ShowCategory(this.generalCategory, newCurve != null);

         // Assigned after the title and coordinates are set but before the loop, because the loop
         // reads currentCurve to decide visibility.
         this.currentCurve = newCurve;

         // Shows only the categories whose type matches the curve. The spiral category, keyed as
         // IncomingSpiral, is also shown for outgoing spirals and relabelled: an OutgoingSpiral
         // curve shows it under the OutgoingSpiral name and comment, and an IncomingSpiral curve
         // restores the incoming labels.
         foreach (KeyValuePair<PropertyEnumerator, CurveHType> pair in this.categories) {
            bool visible = false;
            if (this.currentCurve != null) {
               if (pair.Value == newCurve.CurveType || (pair.Value == CurveHType.IncomingSpiral && newCurve.CurveType == CurveHType.OutgoingSpiral)) {
                  visible = true;
                  if (newCurve.CurveType == CurveHType.OutgoingSpiral) {
                     pair.Key.Property.DisplayName = PGCurveHStrings.OutgoingSpiral;
                     pair.Key.Property.Comment = PGCurveHStrings.OutgoingSpiralProperties;
                  } else if (newCurve.CurveType == CurveHType.IncomingSpiral) {
                     pair.Key.Property.DisplayName = PGCurveHStrings.IncomingSpiral;
                     pair.Key.Property.Comment = PGCurveHStrings.IncomingSpiralProperties;
                  }
               }
            }
            // Every category is passed through ShowCategory, so categories from a previous curve
            // are hidden again when they no longer match.
            this.ShowCategory(pair.Key, visible);
         }

         this.EndUpdate();
      }

      #region Component Designer generated code

      /// <summary> 
      /// Required method for Designer support - do not modify 
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
         this.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
         this.ResumeLayout(false);
      }

      #endregion Component Designer generated code

      /// <summary>
      /// Builds every category and row once. The property name strings passed to the Add methods
      /// must match this class's property names exactly, since rows are bound by name to this
      /// object.
      /// </summary>
      private void Initialize()
      {
         // Clear
         categories.Clear();
         // Both maps are cleared first so that a repeated call does not fail with duplicate keys
         // on Add.
         titles.Clear();

         #region Create general category

         generalCategory = this.CreateCategory(PGCurveHStrings.General, PGCurveHStrings.GeneralProperties);
         // The curve type list is filled from CPCurveH.GetCurveHNames, converted into list items
         // by CPEnumHelper.
         this.AddListProperty(generalCategory, this, PGCurveHStrings.Type, "CurveType", PGCurveHStrings.CurveType, CPEnumHelper<CurveHType>.DictionaryToObjects(CPCurveH.GetCurveHNames()));
         this.AddStringProperty(generalCategory, this, PGCurveHStrings.Name, "StartPointName", PGCurveHStrings.StartPointName);
         this.AddStringProperty(generalCategory, this, PGCurveHStrings.Progressive, "Progressive", PGCurveHStrings.Progressive, true);
         this.AddPoint2DProperty(generalCategory, this, PGCurveHStrings.Position, "Position", PGCurveHStrings.Position);
         this.AddAzimuthProperty(generalCategory, this, PGCurveHStrings.Azimuth, "Azimuth", PGCurveHStrings.Azimuth);
         #endregion Create general category

         #region Create tangent category

         // Each type-specific category is registered in categories for visibility and, where
         // SetCurve needs it, in titles.
         PropertyEnumerator category = this.CreateCategory(PGCurveHStrings.Tangent, PGCurveHStrings.TangentProperties);
         categories.Add(category, CurveHType.Tangent);
         titles.Add(CurveHType.Tangent, PGCurveHStrings.Tangent);
         this.AddDimensionProperty(category, this, PGCurveHStrings.Length, "TangentLength", PGCurveHStrings.TangentLength);


         #endregion Create tangent category

         #region Create circular category

         category = this.CreateCategory(PGCurveHStrings.Circular, PGCurveHStrings.CircularProperties);
         categories.Add(category, CurveHType.Circular);
         titles.Add(CurveHType.Circular, PGCurveHStrings.Circular);
         // Sense rows for circular and spiral curves both draw their choices from
         // CPCurveH.GetCurveHSenseNames.
         this.AddListProperty(category, this, PGCurveHStrings.Sense, "CircularSense", PGCurveHStrings.CircularSense, CPEnumHelper<CurveHSense>.DictionaryToObjects(CPCurveH.GetCurveHSenseNames()));
         this.AddDimensionProperty(category, this, PGCurveHStrings.Radius, "CircularRadius", PGCurveHStrings.CircularRadius);
         this.AddDimensionProperty(category, this, PGCurveHStrings.Length, "CircularLength", PGCurveHStrings.CircularLength);
         this.AddDimensionProperty(category, this, PGCurveHStrings.ExternalDistance, "CircularExtDistance", PGCurveHStrings.CircularExternalDistance);
         this.AddDimensionProperty(category, this, PGCurveHStrings.Tangent, "CircularTangent", PGCurveHStrings.CircularTangent);
         this.AddDimensionProperty(category, this, PGCurveHStrings.Chord, "CircularChord", PGCurveHStrings.CircularChord);
         this.AddAngleProperty(category, this, PGCurveHStrings.DeflexPerMeter, "CircularDeflexionPerMeter", PGCurveHStrings.CircularDeflexPerMeter);
         this.AddAngleProperty(category, this, PGCurveHStrings.CentralAngle, "CircularCentralAngle", PGCurveHStrings.CircularCentralAngle);
         this.AddPoint2DProperty(category, this, PGCurveHStrings.Center, "CircularCenter", PGCurveHStrings.CircularCenter);
         this.AddAngleProperty(category, this, PGCurveHStrings.CurveDegree, "CircularDegreePerMeter", PGCurveHStrings.CircularCurveDegree);
         #endregion Create circular category

         #region Create spiral category

         category = this.CreateCategory(PGCurveHStrings.Spiral, PGCurveHStrings.SpiralProperties);
         // Registered under IncomingSpiral only; SetCurve's matching rule extends this category to
         // outgoing spirals.
         categories.Add(category, CurveHType.IncomingSpiral);
         titles.Add(CurveHType.IncomingSpiral, PGCurveHStrings.Spiral);
         this.AddListProperty(category, this, PGCurveHStrings.Sense, "SpiralSense", PGCurveHStrings.SpiralSense, CPEnumHelper<CurveHSense>.DictionaryToObjects(CPCurveH.GetCurveHSenseNames()));
         this.AddDimensionProperty(category, this, PGCurveHStrings.ParameterA, "SpiralParameter", PGCurveHStrings.SpiralParameter);
         this.AddDimensionProperty(category, this, PGCurveHStrings.Radius, "SpiralRadius", PGCurveHStrings.SpiralRadius);
         this.AddDimensionProperty(category, this, PGCurveHStrings.Length, "SpiralLength", PGCurveHStrings.SpiralLength);
         this.AddDimensionProperty(category, this, PGCurveHStrings.Backing, "SpiralShift", PGCurveHStrings.SpiralBacking);
         this.AddPoint2DProperty(category, this, PGCurveHStrings.Center, "SpiralCenter", PGCurveHStrings.SpiralCenter);
         this.AddDimensionProperty(category, this, PGCurveHStrings.XM, "SpiralXM", PGCurveHStrings.SpiralXM);
         this.AddDimensionProperty(category, this, PGCurveHStrings.YM, "SpiralYM", PGCurveHStrings.SpiralYM);
         this.AddDimensionProperty(category, this, PGCurveHStrings.TK, "SpiralTK", PGCurveHStrings.SpiralTK);
         this.AddDimensionProperty(category, this, PGCurveHStrings.TL, "SpiralTL", PGCurveHStrings.SpiralTL); 
         this.AddDimensionProperty(category, this, PGCurveHStrings.K, "SpiralK", PGCurveHStrings.SpiralK);
         this.AddDimensionProperty(category, this, PGCurveHStrings.RC, "SpiralRC", PGCurveHStrings.SpiralRC);
         this.AddAngleProperty(category, this, PGCurveHStrings.IC, "SpiralIC", PGCurveHStrings.SpiralIC);
         this.AddAngleProperty(category, this, PGCurveHStrings.JC, "SpiralJC", PGCurveHStrings.SpiralJC);
         #endregion Create spiral category

         #region Create middle spiral category

         // The middle spiral gets its own category with just parameter, radius and length rows,
         // bound to the MiddleSpiral properties.
         category = this.CreateCategory(PGCurveHStrings.MiddleSpiral, PGCurveHStrings.MiddleSpiralProperties);
         categories.Add(category, CurveHType.MiddleSpiral);
         titles.Add(CurveHType.MiddleSpiral, PGCurveHStrings.MiddleSpiral);
         this.AddDimensionProperty(category, this, PGCurveHStrings.ParameterA, "MiddleSpiralParameter", PGCurveHStrings.MiddleSpiralParameter);
         this.AddDimensionProperty(category, this, PGCurveHStrings.Radius, "MiddleSpiralRadius", PGCurveHStrings.MiddleSpiralRadius);
         this.AddDimensionProperty(category, this, PGCurveHStrings.Length, "MiddleSpiralLength", PGCurveHStrings.MiddleSpiralLength);
         #endregion Create middle spiral category

         // Add combobox filter
         System.Windows.Forms.Application.AddMessageFilter(new ComboBoxWorkAroundFilter(this.Controls[0]));

         // The grid is left disabled once built; SetCurve does not change Enabled.
         this.Enabled = false;
      }

   }
}
