/*
 * Edits one CPPhi object at a time through a property grid. The object can be of several curve
 * types. For each type the class exposes typed wrapper properties that read and write fields of
 * the object held in currentPih. Initialize builds one grid category per PihType and binds each
 * wrapper to it by its string name. SetPih swaps the current object and makes visible only the
 * general category and the category of the new object's type. OnPropertyChanged turns each edit
 * into an undo record, copies position edits back to the object and raises PihChanged. Initialize,
 * run by the constructor, must fill the categories and titles dictionaries before SetPih indexes
 * them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Bentley.topoGRAPH.Dialogs.General;
using Bentley.topoGRAPH.PropertyGrids;
using TortaTix.Point;
using VisualHint.SmartPropertyGrid;
using TortaTix.Roads.HorizontalAlignment;
using SysaNix;
using TortaTix;
using TortaTix.General;
using CPGraphic.Document.Settings;
using Bentley.topoGRAPH.PropertyGrid.UndoRedo;

namespace Bentley.topoGRAPH.Dialogs.Roads
{
    internal class PGPih : CPMetaPropertyGrid
    {
        #region Private Members
        /// <summary>
        /// Message filter built over Controls[0] at the end of Initialize and registered with the
        /// application, so it sees window messages before they are dispatched.
        /// </summary>
        private CPMetaPropertyGrid.ComboBoxWorkAroundFilter m_cbFilter;
        /// <summary>
        /// Backing store for _PihType, which is the value shown in the Type list. SetPih sets it
        /// from the incoming object. A user edit only stores the new value here; it neither
        /// converts currentPih nor changes which categories are visible.
        /// </summary>
        private PihType m_type;
        /// <summary>
        /// Object that every wrapper property reads and writes. It stays null until SetPih receives
        /// a non-null object. While it is null, double wrappers return PositiveInfinity, angle
        /// wrappers return a new CPAngle, and every setter does nothing.
        /// </summary>
        private CPPhi currentPih;
        /// <summary>
        /// Top-level grid category for each type. Undefined maps to the general category, which
        /// SetPih always shows. IncomingSpiral and OutgoingSpiral map to the same enumerator, so
        /// showing or hiding one also affects the other.
        /// </summary>
        private Dictionary<PihType, PropertyEnumerator> categories = new Dictionary<PihType, PropertyEnumerator>();
        /// <summary>
        /// Caption text that SetPih copies into Title. SetPih indexes it with the incoming object's
        /// PihType, so a type without an entry makes SetPih throw KeyNotFoundException before the
        /// grid is touched.
        /// </summary>
        private Dictionary<PihType, string> titles = new Dictionary<PihType, string>();
        #endregion       

        #region Public Members

        /// <summary>
        /// Type list property returned by AddListProperty in Initialize, kept so that code outside
        /// the class can reach that row.
        /// </summary>
        public PropertyEnumerator pihPropertyEnum;

        /// <summary>
        /// Raised at the end of every OnPropertyChanged call, after the undo record is pushed. It
        /// carries _PihType and the current object, which may be null.
        /// </summary>
        public event PropertyChangedEvent PihChanged;

        /// <summary>
        /// Raised in OnPropertyChanged with the same undo record, just before that record is pushed
        /// onto UndoManager.
        /// </summary>
        public event CPMetaPropertyGrid.PushUndoEventHandler PushUndoEvent;

        /// <summary>
        /// Set by SetPih to the type's entry in titles, or to "PIH" when no object is given. It is
        /// not registered as a grid row in Initialize.
        /// </summary>
        public string Title
        {
            get;
            set;
        }

        /// <summary>
        /// Read-only; the only way to replace the object is SetPih, which also updates category
        /// visibility and Position.
        /// </summary>
        public CPPhi CurrentPih
        {
            get { return currentPih; }
            
        }

        /// <summary>
        /// Initialize binds this property to the Type row under the string "_PihType", so renaming
        /// it means changing that string too.
        /// </summary>
        public PihType _PihType
        {
            get { return m_type; }
            set { m_type = value; }
        }

        /// <summary>
        /// Exposed as the Name row under the string "PihName". With no current object the getter
        /// returns null and the setter drops the value.
        /// </summary>
        public string PihName
        {
            get
            {
                if (currentPih != null)
                    return currentPih.Name;

                return null;
            }
            set
            {
                if (currentPih != null)
                    currentPih.Name = value;
            }
        }

        /// <summary>
        /// Same null handling as PihName: reads and writes pass straight through to the current
        /// object when there is one.
        /// </summary>
        public string Description
        {
            get
            {
                if (currentPih != null)
                    return currentPih.Description;

                return null;
            }
            set
            {
                if (currentPih != null)
                    currentPih.Description = value;
            }
        }

        /// <summary>
        /// Separate 2D copy of the object's position, shown as the Position row. SetPih fills it,
        /// and OnPropertyChanged writes it back to currentPih whenever the row or one of its child
        /// rows changes.
        /// </summary>
        public CPPoint2D Position
        {
            get;
            set;
        }

        /// <summary>
        /// Every double wrapper below follows the same pattern: it tests the PihType tag before
        /// casting, returns PositiveInfinity when there is no object or the tag does not match, and
        /// ignores sets in those cases. For example, with an ECE object loaded this getter returns
        /// PositiveInfinity whatever the object holds.
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double CompCircular_Radius1
        {
            get
            {
                // The cast relies on the tag agreeing with the runtime class; an object tagged
                // CompoundCircular that is not a CPPhiCompoundCircular would throw
                // InvalidCastException here.
                if (currentPih != null && currentPih.PihType == PihType.CompoundCircular && ((CPPhiCompoundCircular)currentPih).Radius != double.PositiveInfinity)
                    return ((CPPhiCompoundCircular)currentPih).Radius;

                // Also reached when the stored radius is itself infinite, so the extra infinity
                // test in the condition does not change what the caller sees.
                return double.PositiveInfinity;
            }
            set
            {
                // The setter checks only the tag, not the value, so an infinite or negative radius
                // is passed on as given.
                if (currentPih != null && currentPih.PihType == PihType.CompoundCircular)
                    ((CPPhiCompoundCircular)currentPih).Radius = value;
            }
        }

        /// <summary>
        /// Tangent of the first arc of a compound circular curve, read with the same tag test and
        /// infinity fallback as the radius above.
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double CompCircular_Tangent1
        {
            get
            {
                if (currentPih != null && currentPih.PihType == PihType.CompoundCircular && ((CPPhiCompoundCircular)currentPih).Tangent != double.PositiveInfinity)
                    return ((CPPhiCompoundCircular)currentPih).Tangent;

                return double.PositiveInfinity;
            }
            set
            {
                if (currentPih != null && currentPih.PihType == PihType.CompoundCircular)
                    ((CPPhiCompoundCircular)currentPih).Tangent = value;
            }
        }

        /// <summary>
        /// Angle wrappers fall back to a freshly constructed CPAngle instead of infinity when there
        /// is no object or the tag differs.
        /// </summary>
        public CPAngle CompCircular_CentralAngle1
        {
            get
            {
                if (currentPih != null && currentPih.PihType == PihType.CompoundCircular)
                    return ((CPPhiCompoundCircular)currentPih).CentralAngle;

                return new CPAngle();
            }
            set
            {
                if (currentPih != null && currentPih.PihType == PihType.CompoundCircular)
                    ((CPPhiCompoundCircular)currentPih).CentralAngle = value;
            }
        }

        /// <summary>
        /// Second-arc radius; it mirrors CompCircular_Radius1 but reads Radius2.
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double CompCircular_Radius2
        {
            get
            {
                if (currentPih != null && currentPih.PihType == PihType.CompoundCircular && ((CPPhiCompoundCircular)currentPih).Radius2 != double.PositiveInfinity)
                    return ((CPPhiCompoundCircular)currentPih).Radius2;

                return double.PositiveInfinity;
            }
            set
            {
                if (currentPih != null && currentPih.PihType == PihType.CompoundCircular)
                    ((CPPhiCompoundCircular)currentPih).Radius2 = value;
            }
        }

        /// <summary>
        /// Second-arc tangent, read from Tangent2 with the same guard.
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double CompCircular_Tangent2
        {
            get
            {
                if (currentPih != null && currentPih.PihType == PihType.CompoundCircular && ((CPPhiCompoundCircular)currentPih).Tangent2 != double.PositiveInfinity)
                    return ((CPPhiCompoundCircular)currentPih).Tangent2;

                return double.PositiveInfinity;
            }
            set
            {
                if (currentPih != null && currentPih.PihType == PihType.CompoundCircular)
                    ((CPPhiCompoundCircular)currentPih).Tangent2 = value;
            }
        }

        /// <summary>
        /// Second-arc central angle, with the same default CPAngle fallback as the first.
        /// </summary>
        public CPAngle CompCircular_CentralAngle2
        {
            get
            {
                if (currentPih != null && currentPih.PihType == PihType.CompoundCircular)
                    return ((CPPhiCompoundCircular)currentPih).CentralAngle2;

                return new CPAngle();
            }
            set
            {
                if (currentPih != null && currentPih.PihType == PihType.CompoundCircular)
                    ((CPPhiCompoundCircular)currentPih).CentralAngle2 = value;
            }
        }

        /// <summary>
        /// ECE, ECEBacking and ECEParameter objects are all cast to CPPhiTransition. Each type gets
        /// its own set of wrapper names, so the same field, such as R, appears in three categories
        /// and only the one matching the current tag returns a finite value.
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double SpiCircSpi_Radius
        {
            get
            {
                if (currentPih != null && currentPih.PihType == PihType.ECE && ((CPPhiTransition)currentPih).R != double.PositiveInfinity)
                    return ((CPPhiTransition)currentPih).R;

                return double.PositiveInfinity;
            }
            set
            {
                if (currentPih != null && currentPih.PihType == PihType.ECE)
                    ((CPPhiTransition)currentPih).R = value;
            }
        }

        /// <summary>
        /// Length of the first spiral, taken from L.
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double SpiCircSpi_Length1
        {
            get
            {
                if (currentPih != null && currentPih.PihType == PihType.ECE && ((CPPhiTransition)currentPih).L != double.PositiveInfinity)
                    return ((CPPhiTransition)currentPih).L;

                return double.PositiveInfinity;
            }
            set
            {
                if (currentPih != null && currentPih.PihType == PihType.ECE)
                    ((CPPhiTransition)currentPih).L = value;
            }
        }

        /// <summary>
        /// Length of the second spiral, taken from L2.
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double SpiCircSpi_Length2
        {
            get
            {
                if (currentPih != null && currentPih.PihType == PihType.ECE && ((CPPhiTransition)currentPih).L2 != double.PositiveInfinity)
                    return ((CPPhiTransition)currentPih).L2;

                return double.PositiveInfinity;
            }
            set
            {
                if (currentPih != null && currentPih.PihType == PihType.ECE)
                    ((CPPhiTransition)currentPih).L2 = value;
            }
        }

        /// <summary>
        /// ECEBacking shares CPPhiTransition with ECE but adds DeltaR for the first spiral, shown
        /// under the Backing label.
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double SpiCircSpiBack_Backing1
        {
            get
            {
                if (currentPih != null && currentPih.PihType == PihType.ECEBacking && ((CPPhiTransition)currentPih).DeltaR != double.PositiveInfinity)
                    return ((CPPhiTransition)currentPih).DeltaR;

                return double.PositiveInfinity;
            }
            set
            {
                if (currentPih != null && currentPih.PihType == PihType.ECEBacking)
                    ((CPPhiTransition)currentPih).DeltaR = value;
            }
        }

        /// <summary>
        /// Reads the same L field as SpiCircSpi_Length1 but only when the tag is ECEBacking.
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double SpiCircSpiBack_Length1
        {
            get
            {
                if (currentPih != null && currentPih.PihType == PihType.ECEBacking && ((CPPhiTransition)currentPih).L != double.PositiveInfinity)
                    return ((CPPhiTransition)currentPih).L;

                return double.PositiveInfinity;
            }
            set
            {
                if (currentPih != null && currentPih.PihType == PihType.ECEBacking)
                    ((CPPhiTransition)currentPih).L = value;
            }
        }

        /// <summary>
        /// Circular radius for the backing variant, reading the same R field used by the ECE
        /// wrappers.
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double SpiCircSpiBack_Radius
        {
            get
            {
                if (currentPih != null && currentPih.PihType == PihType.ECEBacking && ((CPPhiTransition)currentPih).R != double.PositiveInfinity)
                    return ((CPPhiTransition)currentPih).R;

                return double.PositiveInfinity;
            }
            set
            {
                if (currentPih != null && currentPih.PihType == PihType.ECEBacking)
                    ((CPPhiTransition)currentPih).R = value;
            }
        }

        /// <summary>
        /// Backing of the second spiral, taken from DeltaR2.
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double SpiCircSpiBack_Backing2
        {
            get
            {
                if (currentPih != null && currentPih.PihType == PihType.ECEBacking && ((CPPhiTransition)currentPih).DeltaR2 != double.PositiveInfinity)
                    return ((CPPhiTransition)currentPih).DeltaR2;

                return double.PositiveInfinity;
            }
            set
            {
                if (currentPih != null && currentPih.PihType == PihType.ECEBacking)
                    ((CPPhiTransition)currentPih).DeltaR2 = value;
            }
        }

        /// <summary>
        /// Second spiral length for the backing variant, from L2.
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double SpiCircSpiBack_Length2
        {
            get
            {
                if (currentPih != null && currentPih.PihType == PihType.ECEBacking && ((CPPhiTransition)currentPih).L2 != double.PositiveInfinity)
                    return ((CPPhiTransition)currentPih).L2;

                return double.PositiveInfinity;
            }
            set
            {
                if (currentPih != null && currentPih.PihType == PihType.ECEBacking)
                    ((CPPhiTransition)currentPih).L2 = value;
            }
        }

        /// <summary>
        /// ECEParameter describes the spirals by A and A2 instead of lengths; the radius still
        /// comes from R.
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double SpiCircSpiParam_Radius
        {
            get
            {
                if (currentPih != null && currentPih.PihType == PihType.ECEParameter && ((CPPhiTransition)currentPih).R != double.PositiveInfinity)
                    return ((CPPhiTransition)currentPih).R;

                return double.PositiveInfinity;
            }
            set
            {
                if (currentPih != null && currentPih.PihType == PihType.ECEParameter)
                    ((CPPhiTransition)currentPih).R = value;
            }
        }

        /// <summary>
        /// First spiral parameter, read from A.
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double SpiCircSpiParam_Param1
        {
            get
            {
                if (currentPih != null && currentPih.PihType == PihType.ECEParameter && ((CPPhiTransition)currentPih).A != double.PositiveInfinity)
                    return ((CPPhiTransition)currentPih).A;

                return double.PositiveInfinity;
            }
            set
            {
                if (currentPih != null && currentPih.PihType == PihType.ECEParameter)
                    ((CPPhiTransition)currentPih).A = value;
            }
        }

        /// <summary>
        /// Second spiral parameter, read from A2.
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double SpiCircSpiParam_Param2
        {
            get
            {
                if (currentPih != null && currentPih.PihType == PihType.ECEParameter && ((CPPhiTransition)currentPih).A2 != double.PositiveInfinity)
                    return ((CPPhiTransition)currentPih).A2;

                return double.PositiveInfinity;
            }
            set
            {
                if (currentPih != null && currentPih.PihType == PihType.ECEParameter)
                    ((CPPhiTransition)currentPih).A2 = value;
            }
        }

        /// <summary>
        /// ECCE objects are cast to CPPhiRoundedSpiral, the class also used for CompoundRounded.
        /// The SpiCompCurveSpi_ and Oval_ wrappers therefore read overlapping fields (Radius,
        /// Length, CentralAngle and their second versions) and are told apart only by the tag.
        /// </summary>
        public CPAngle SpiCompCurveSpi_CentralAngle1
        {
            get
            {
                if (currentPih != null && currentPih.PihType == PihType.ECCE)
                    return ((CPPhiRoundedSpiral)currentPih).CentralAngle;

                return new CPAngle();
            }
            set
            {
                if (currentPih != null && currentPih.PihType == PihType.ECCE)
                    ((CPPhiRoundedSpiral)currentPih).CentralAngle = value;
            }
        }

        /// <summary>
        /// First spiral length of the spiral–arc–arc–spiral form, from Length.
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double SpiCompCurveSpi_Length1
        {
            get
            {
                if (currentPih != null && currentPih.PihType == PihType.ECCE && ((CPPhiRoundedSpiral)currentPih).Length != double.PositiveInfinity)
                    return ((CPPhiRoundedSpiral)currentPih).Length;

                return double.PositiveInfinity;
            }
            set
            {
                if (currentPih != null && currentPih.PihType == PihType.ECCE)
                    ((CPPhiRoundedSpiral)currentPih).Length = value;
            }
        }

        /// <summary>
        /// Radius of the first arc, from Radius.
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double SpiCompCurveSpi_Radius1
        {
            get
            {
                if (currentPih != null && currentPih.PihType == PihType.ECCE && ((CPPhiRoundedSpiral)currentPih).Radius != double.PositiveInfinity)
                    return ((CPPhiRoundedSpiral)currentPih).Radius;

                return double.PositiveInfinity;
            }
            set
            {
                if (currentPih != null && currentPih.PihType == PihType.ECCE)
                    ((CPPhiRoundedSpiral)currentPih).Radius = value;
            }
        }

        /// <summary>
        /// Tangent of the first arc, from Tangent.
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double SpiCompCurveSpi_Tangent1
        {
            get
            {
                if (currentPih != null && currentPih.PihType == PihType.ECCE && ((CPPhiRoundedSpiral)currentPih).Tangent != double.PositiveInfinity)
                    return ((CPPhiRoundedSpiral)currentPih).Tangent;

                return double.PositiveInfinity;
            }
            set
            {
                if (currentPih != null && currentPih.PihType == PihType.ECCE)
                    ((CPPhiRoundedSpiral)currentPih).Tangent = value;
            }
        }

        /// <summary>
        /// Central angle of the second arc, from CentralAngle2.
        /// </summary>
        public CPAngle SpiCompCurveSpi_CentralAngle2
        {
            get
            {
                if (currentPih != null && currentPih.PihType == PihType.ECCE)
                    return ((CPPhiRoundedSpiral)currentPih).CentralAngle2;

                return new CPAngle();
            }
            set
            {
                if (currentPih != null && currentPih.PihType == PihType.ECCE)
                    ((CPPhiRoundedSpiral)currentPih).CentralAngle2 = value;
            }
        }

        /// <summary>
        /// Second spiral length, from Length2.
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double SpiCompCurveSpi_Length2
        {
            get
            {
                if (currentPih != null && currentPih.PihType == PihType.ECCE && ((CPPhiRoundedSpiral)currentPih).Length2 != double.PositiveInfinity)
                    return ((CPPhiRoundedSpiral)currentPih).Length2;

                return double.PositiveInfinity;
            }
            set
            {
                if (currentPih != null && currentPih.PihType == PihType.ECCE)
                    ((CPPhiRoundedSpiral)currentPih).Length2 = value;
            }
        }

        /// <summary>
        /// Radius of the second arc, from Radius2.
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double SpiCompCurveSpi_Radius2
        {
            get
            {
                if (currentPih != null && currentPih.PihType == PihType.ECCE && ((CPPhiRoundedSpiral)currentPih).Radius2 != double.PositiveInfinity)
                    return ((CPPhiRoundedSpiral)currentPih).Radius2;

                return double.PositiveInfinity;
            }
            set
            {
                if (currentPih != null && currentPih.PihType == PihType.ECCE)
                    ((CPPhiRoundedSpiral)currentPih).Radius2 = value;
            }
        }

        /// <summary>
        /// Tangent of the second arc, from Tangent2.
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double SpiCompCurveSpi_Tangent2
        {
            get
            {
                if (currentPih != null && currentPih.PihType == PihType.ECCE && ((CPPhiRoundedSpiral)currentPih).Tangent2 != double.PositiveInfinity)
                    return ((CPPhiRoundedSpiral)currentPih).Tangent2;

                return double.PositiveInfinity;
            }
            set
            {
                if (currentPih != null && currentPih.PihType == PihType.ECCE)
                    ((CPPhiRoundedSpiral)currentPih).Tangent2 = value;
            }
        }

        /// <summary>
        /// EE objects are cast to CPPhiVertexSpiral; the radius shown is MinimumR, which Initialize
        /// places in the first-spiral group next to the incoming length.
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double SpiralSpiral_Radius
        {
            get
            {
                if (currentPih != null && currentPih.PihType == PihType.EE && ((CPPhiVertexSpiral)currentPih).MinimumR != double.PositiveInfinity)
                    return ((CPPhiVertexSpiral)currentPih).MinimumR;

                return double.PositiveInfinity;
            }
            set
            {
                if (currentPih != null && currentPih.PihType == PihType.EE)
                    ((CPPhiVertexSpiral)currentPih).MinimumR = value;
            }
        }

        /// <summary>
        /// Incoming spiral length, from L.
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double SpiralSpiral_IncomingLength
        {
            get
            {
                if (currentPih != null && currentPih.PihType == PihType.EE && ((CPPhiVertexSpiral)currentPih).L != double.PositiveInfinity)
                    return ((CPPhiVertexSpiral)currentPih).L;

                return double.PositiveInfinity;
            }
            set
            {
                if (currentPih != null && currentPih.PihType == PihType.EE)
                    ((CPPhiVertexSpiral)currentPih).L = value;
            }
        }

        /// <summary>
        /// Outgoing spiral length, from L2; the misspelt name is the string bound in Initialize and
        /// must stay in step with it.
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double SpiralSpiral_OutgoinglLength
        {
            get
            {
                if (currentPih != null && currentPih.PihType == PihType.EE && ((CPPhiVertexSpiral)currentPih).L2 != double.PositiveInfinity)
                    return ((CPPhiVertexSpiral)currentPih).L2;

                return double.PositiveInfinity;
            }
            set
            {
                if (currentPih != null && currentPih.PihType == PihType.EE)
                    ((CPPhiVertexSpiral)currentPih).L2 = value;
            }
        }

        /// <summary>
        /// Oval wrappers apply to CompoundRounded. They read the same CPPhiRoundedSpiral fields as
        /// the ECCE wrappers and add A, A2 and Ai for the spiral parameters.
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double Oval_CircularRadius1
        {
            get
            {
                if (currentPih != null && currentPih.PihType == PihType.CompoundRounded && ((CPPhiRoundedSpiral)currentPih).Radius != double.PositiveInfinity)
                    return ((CPPhiRoundedSpiral)currentPih).Radius;

                return double.PositiveInfinity;
            }
            set
            {
                if (currentPih != null && currentPih.PihType == PihType.CompoundRounded)
                    ((CPPhiRoundedSpiral)currentPih).Radius = value;
            }
        }

        /// <summary>
        /// First spiral length, from Length.
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double Oval_Length1
        {
            get
            {
                if (currentPih != null && currentPih.PihType == PihType.CompoundRounded && ((CPPhiRoundedSpiral)currentPih).Length != double.PositiveInfinity)
                    return ((CPPhiRoundedSpiral)currentPih).Length;

                return double.PositiveInfinity;
            }
            set
            {
                if (currentPih != null && currentPih.PihType == PihType.CompoundRounded)
                    ((CPPhiRoundedSpiral)currentPih).Length = value;
            }
        }

        /// <summary>
        /// First spiral parameter, from A.
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double Oval_Param1
        {
            get
            {
                if (currentPih != null && currentPih.PihType == PihType.CompoundRounded && ((CPPhiRoundedSpiral)currentPih).A != double.PositiveInfinity)
                    return ((CPPhiRoundedSpiral)currentPih).A;

                return double.PositiveInfinity;
            }
            set
            {
                if (currentPih != null && currentPih.PihType == PihType.CompoundRounded)
                    ((CPPhiRoundedSpiral)currentPih).A = value;
            }
        }

        /// <summary>
        /// Central angle of the first arc, from CentralAngle.
        /// </summary>
        public CPAngle Oval_CircularCentralAngle1
        {
            get
            {
                if (currentPih != null && currentPih.PihType == PihType.CompoundRounded)
                    return ((CPPhiRoundedSpiral)currentPih).CentralAngle;

                return new CPAngle();
            }
            set
            {
                if (currentPih != null && currentPih.PihType == PihType.CompoundRounded)
                    ((CPPhiRoundedSpiral)currentPih).CentralAngle = value;
            }
        }

        /// <summary>
        /// Parameter of the spiral between the two arcs, from Ai; Initialize shows it under the
        /// SecondSpiral label.
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double Oval_MiddleSpiralParam
        {
            get
            {
                if (currentPih != null && currentPih.PihType == PihType.CompoundRounded && ((CPPhiRoundedSpiral)currentPih).Ai != double.PositiveInfinity)
                    return ((CPPhiRoundedSpiral)currentPih).Ai;

                return double.PositiveInfinity;
            }
            set
            {
                if (currentPih != null && currentPih.PihType == PihType.CompoundRounded)
                    ((CPPhiRoundedSpiral)currentPih).Ai = value;
            }
        }

        /// <summary>
        /// Radius of the second arc, from Radius2.
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double Oval_CircularRadius2
        {
            get
            {
                if (currentPih != null && currentPih.PihType == PihType.CompoundRounded && ((CPPhiRoundedSpiral)currentPih).Radius2 != double.PositiveInfinity)
                    return ((CPPhiRoundedSpiral)currentPih).Radius2;

                return double.PositiveInfinity;
            }
            set
            {
                if (currentPih != null && currentPih.PihType == PihType.CompoundRounded)
                    ((CPPhiRoundedSpiral)currentPih).Radius2 = value;
            }
        }

        /// <summary>
        /// Last spiral length, from Length2, shown under the ThirdSpiral label.
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double Oval_Length2
        {
            get
            {
                if (currentPih != null && currentPih.PihType == PihType.CompoundRounded && ((CPPhiRoundedSpiral)currentPih).Length2 != double.PositiveInfinity)
                    return ((CPPhiRoundedSpiral)currentPih).Length2;

                return double.PositiveInfinity;
            }
            set
            {
                if (currentPih != null && currentPih.PihType == PihType.CompoundRounded)
                    ((CPPhiRoundedSpiral)currentPih).Length2 = value;
            }
        }

        /// <summary>
        /// Last spiral parameter, from A2.
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double Oval_Param2
        {
            get
            {
                if (currentPih != null && currentPih.PihType == PihType.CompoundRounded && ((CPPhiRoundedSpiral)currentPih).A2 != double.PositiveInfinity)
                    return ((CPPhiRoundedSpiral)currentPih).A2;

                return double.PositiveInfinity;
            }
            set
            {
                if (currentPih != null && currentPih.PihType == PihType.CompoundRounded)
                    ((CPPhiRoundedSpiral)currentPih).A2 = value;
            }
        }

        /// <summary>
        /// Central angle of the second arc, from CentralAngle2.
        /// </summary>
        public CPAngle Oval_CircularCentralAngle2
        {
            get
            {
                if (currentPih != null && currentPih.PihType == PihType.CompoundRounded)
                    return ((CPPhiRoundedSpiral)currentPih).CentralAngle2;

                return new CPAngle();
            }
            set
            {
                if (currentPih != null && currentPih.PihType == PihType.CompoundRounded)
                    ((CPPhiRoundedSpiral)currentPih).CentralAngle2 = value;
            }
        }

        /// <summary>
        /// Spiral wrappers accept either IncomingSpiral or OutgoingSpiral, because both tags share
        /// one category and both are cast to CPPhiSpiral.
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double Spiral_Param
        {
            get
            {
                if (currentPih != null && (currentPih.PihType == PihType.IncomingSpiral || currentPih.PihType == PihType.OutgoingSpiral) && ((CPPhiSpiral)currentPih).A != double.PositiveInfinity)
                    return ((CPPhiSpiral)currentPih).A;

                return double.PositiveInfinity;
            }
            set
            {
                if (currentPih != null && (currentPih.PihType == PihType.IncomingSpiral || currentPih.PihType == PihType.OutgoingSpiral))
                    ((CPPhiSpiral)currentPih).A = value;
            }
        }

        /// <summary>
        /// Spiral radius, from R, under the same two-tag test.
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double Spiral_Radius
        {
            get
            {
                if (currentPih != null && (currentPih.PihType == PihType.IncomingSpiral || currentPih.PihType == PihType.OutgoingSpiral) && ((CPPhiSpiral)currentPih).R != double.PositiveInfinity)
                    return ((CPPhiSpiral)currentPih).R;

                return double.PositiveInfinity;
            }
            set
            {
                if (currentPih != null && (currentPih.PihType == PihType.IncomingSpiral || currentPih.PihType == PihType.OutgoingSpiral))
                    ((CPPhiSpiral)currentPih).R = value;
            }
        }

        /// <summary>
        /// Spiral length, from L, under the same two-tag test.
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double Spiral_Length
        {
            get
            {
                if (currentPih != null && (currentPih.PihType == PihType.IncomingSpiral || currentPih.PihType == PihType.OutgoingSpiral) && ((CPPhiSpiral)currentPih).L != double.PositiveInfinity)
                    return ((CPPhiSpiral)currentPih).L;

                return double.PositiveInfinity;
            }
            set
            {
                if (currentPih != null && (currentPih.PihType == PihType.IncomingSpiral || currentPih.PihType == PihType.OutgoingSpiral))
                    ((CPPhiSpiral)currentPih).L = value;
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// The grid is given this instance as DefaultObject, so the string names passed in
        /// Initialize resolve to the wrapper properties of this class.
        /// </summary>
        public PGPih(CPSettings settings)
            : base(settings, null)
        {
            // Set DefaultObject
            this.DefaultObject = this;
            // Starts as Undefined with an empty Position, created before Initialize so the point
            // row registered there has an object to read.
            _PihType = PihType.Undefined;
            Position = new CPPoint2D();

            // Categories must exist before ExpandAllProperties runs; Initialize leaves every
            // category hidden until SetPih shows some.
            Initialize();
            ExpandAllProperties(true);
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Builds all categories once, binding each row to a wrapper by name and recording the
        /// category and title for each type. It clears both dictionaries first, so a second call
        /// would not hit duplicate-key exceptions from Add, although the grid rows themselves are
        /// added again.
        /// </summary>
        private void Initialize()
        {
            this.categories.Clear();
            this.titles.Clear();

            // The general category holds Type, Name and Position and is stored under Undefined;
            // SetPih shows it for every object, including null.
            PropertyEnumerator generalEnum = this.CreateCategory(PGCurveHStrings.General, PGCurveHStrings.GeneralProperties);
            // The Type list choices come from CPPhi.GetPhiNames, converted into list items by
            // CPEnumHelper.
            this.pihPropertyEnum=this.AddListProperty(generalEnum, this, PGCurveHStrings.Type, "_PihType", "_PihType", CPEnumHelper<PihType>.DictionaryToObjects(CPPhi.GetPhiNames()), false);
            this.AddStringProperty(generalEnum, this, PGCurveHStrings.Name, "PihName", "PihName", false);
            this.AddPoint2DProperty(generalEnum, this, PGCurveHStrings.Position, "Position", "Position", false);
            // Undefined gets the Point title; that title is used only when a non-null object
            // tagged Undefined is passed to SetPih, because a null object gives "PIH".
            titles.Add(PihType.Undefined, PGCurveHStrings.Point);
            categories.Add(PihType.Undefined, generalEnum);

            PropertyEnumerator pointEnum = this.CreateCategory(PGCurveHStrings.Circular, PGCurveHStrings.CircularProperties);
            categories.Add(PihType.Circular, pointEnum);
            titles.Add(PihType.Circular, PGCurveHStrings.Circular);
            this.AddListProperty(pointEnum, this, PGCurveHStrings.ParameterType, "Circular_ParameterType", "Circular_ParameterType", CPEnumHelper<CircularPhiParameterType>.DictionaryToObjects(CPGeomEnum.FillCircularPhiParameterTypeList()), false);
            this.AddDimensionProperty(pointEnum, this, PGCurveHStrings.ParameterValue, "Circular_ParameterValue", "Circular_ParameterValue", -1, false);

            // Compound circular splits into two subcategories, one per arc, each holding radius,
            // tangent and central angle.
            PropertyEnumerator compEnum = this.CreateCategory(PGCurveHStrings.CompoundCircular, PGCurveHStrings.CompoundCircularProperties);
            categories.Add(PihType.CompoundCircular, compEnum);
            titles.Add(PihType.CompoundCircular, PGCurveHStrings.CompoundCircular);

            PropertyEnumerator firstCircularEnum = this.AppendSubCategory(compEnum, ++id, PGCurveHStrings.FirstCircular);
            this.AddDimensionProperty(firstCircularEnum, this, PGCurveHStrings.Radius, "CompCircular_Radius1", "CompCircular_Radius1", -1, false);
            this.AddDimensionProperty(firstCircularEnum, this, PGCurveHStrings.Tangent, "CompCircular_Tangent1", "CompCircular_Tangent1", -1, false);
            this.AddAngleProperty(firstCircularEnum, this, PGCurveHStrings.CentralAngle, "CompCircular_CentralAngle1", "CompCircular_CentralAngle1", false);

            PropertyEnumerator secondCircularEnum = this.AppendSubCategory(compEnum, ++id, PGCurveHStrings.SecondCircular);
            this.AddDimensionProperty(secondCircularEnum, this, PGCurveHStrings.Radius, "CompCircular_Radius2", "CompCircular_Radius2", -1, false);
            this.AddDimensionProperty(secondCircularEnum, this, PGCurveHStrings.Tangent, "CompCircular_Tangent2", "CompCircular_Tangent2", -1, false);
            this.AddAngleProperty(secondCircularEnum, this, PGCurveHStrings.CentralAngle, "CompCircular_CentralAngle2", "CompCircular_CentralAngle2", false);

            // Spiral–circular–spiral is split into first spiral, arc and second spiral groups,
            // each with one row.
            PropertyEnumerator spiEnum = this.CreateCategory(PGCurveHStrings.SpiralCircularSpiral, PGCurveHStrings.SpiralCircularSpiralProperties);
            categories.Add(PihType.ECE, spiEnum);
            titles.Add(PihType.ECE, PGCurveHStrings.SpiralCircularSpiral);

            PropertyEnumerator firstSpiralEnum = this.AppendSubCategory(spiEnum, ++id, PGCurveHStrings.FirstSpiral);
            this.AddDimensionProperty(firstSpiralEnum, this, PGCurveHStrings.Length, "SpiCircSpi_Length1", "SpiCircSpi_Length1", -1, false);

            PropertyEnumerator circEnum = this.AppendSubCategory(spiEnum, ++id, PGCurveHStrings.Circular);
            this.AddDimensionProperty(circEnum, this, PGCurveHStrings.Radius, "SpiCircSpi_Radius", "SpiCircSpi_Radius", -1, false);

            PropertyEnumerator secondSpiralEnum = this.AppendSubCategory(spiEnum, ++id, PGCurveHStrings.SecondSpiral);
            this.AddDimensionProperty(secondSpiralEnum, this, PGCurveHStrings.Length, "SpiCircSpi_Length2", "SpiCircSpi_Length2", -1, false);

            // The backing variant adds a Backing row beside each spiral length.
            PropertyEnumerator spiBackEnum = this.CreateCategory(PGCurveHStrings.SpiralCircularSpiralBacking, PGCurveHStrings.SpiralCircularSpiralBackingProperties);
            categories.Add(PihType.ECEBacking, spiBackEnum);
            titles.Add(PihType.ECEBacking, PGCurveHStrings.SpiralCircularSpiralBacking);

            PropertyEnumerator firstSpiralBackingEnum = this.AppendSubCategory(spiBackEnum, ++id, PGCurveHStrings.FirstSpiral);
            this.AddDimensionProperty(firstSpiralBackingEnum, this, PGCurveHStrings.Backing, "SpiCircSpiBack_Backing1", "SpiCircSpiBack_Backing1", -1, false);
            this.AddDimensionProperty(firstSpiralBackingEnum, this, PGCurveHStrings.Length, "SpiCircSpiBack_Length1", "SpiCircSpiBack_Length1", -1, false);

            PropertyEnumerator circBackEnum = this.AppendSubCategory(spiBackEnum, ++id, PGCurveHStrings.Circular);
            this.AddDimensionProperty(circBackEnum, this, PGCurveHStrings.Radius, "SpiCircSpiBack_Radius", "SpiCircSpiBack_Radius", -1, false);

            PropertyEnumerator secondSpiralBackingEnum = this.AppendSubCategory(spiBackEnum, ++id, PGCurveHStrings.SecondSpiral);
            this.AddDimensionProperty(secondSpiralBackingEnum, this, PGCurveHStrings.Backing, "SpiCircSpiBack_Backing2", "SpiCircSpiBack_Backing2", -1, false);
            this.AddDimensionProperty(secondSpiralBackingEnum, this, PGCurveHStrings.Length, "SpiCircSpiBack_Length2", "SpiCircSpiBack_Length2", -1, false);

            // The parameter variant shows parameter A rows in place of spiral lengths.
            PropertyEnumerator spiParamEnum = this.CreateCategory(PGCurveHStrings.SpiralCircularSpiralParameter, PGCurveHStrings.SpiralCircularSpiralParameterProperties);
            categories.Add(PihType.ECEParameter, spiParamEnum);
            titles.Add(PihType.ECEParameter, PGCurveHStrings.SpiralCircularSpiralParameter);

            PropertyEnumerator firstSpiralParamEnum = this.AppendSubCategory(spiParamEnum, ++id, PGCurveHStrings.FirstSpiral);
            this.AddDimensionProperty(firstSpiralParamEnum, this, PGCurveHStrings.ParameterA, "SpiCircSpiParam_Param1", "SpiCircSpiParam_Param1", -1, false);

            PropertyEnumerator circParamEnum = this.AppendSubCategory(spiParamEnum, ++id, PGCurveHStrings.Circular);
            this.AddDimensionProperty(circParamEnum, this, PGCurveHStrings.Radius, "SpiCircSpiParam_Radius", "SpiCircSpiParam_Radius", -1, false);

            PropertyEnumerator secondSpiralParamEnum = this.AppendSubCategory(spiParamEnum, ++id, PGCurveHStrings.SecondSpiral);
            this.AddDimensionProperty(secondSpiralParamEnum, this, PGCurveHStrings.ParameterA, "SpiCircSpiParam_Param2", "SpiCircSpiParam_Param2", -1, false);

            // Spiral–arc–arc–spiral has four groups: first spiral, two arcs with radius, tangent
            // and angle, and the second spiral.
            PropertyEnumerator spiCompCurveEnum = this.CreateCategory(PGCurveHStrings.SpiralCircularCircularSpiral, PGCurveHStrings.SpiralCircularCircularSpiralProperties);
            categories.Add(PihType.ECCE, spiCompCurveEnum);
            titles.Add(PihType.ECCE, PGCurveHStrings.SpiralCircularCircularSpiral);

            PropertyEnumerator firstSpiralCompCurveEnum = this.AppendSubCategory(spiCompCurveEnum, ++id, PGCurveHStrings.FirstSpiral);
            this.AddDimensionProperty(firstSpiralCompCurveEnum, this, PGCurveHStrings.Length, "SpiCompCurveSpi_Length1", "SpiCompCurveSpi_Length1", -1, false);

            PropertyEnumerator firstCircularCompCurveEnum = this.AppendSubCategory(spiCompCurveEnum, ++id, PGCurveHStrings.FirstCircular);
            this.AddDimensionProperty(firstCircularCompCurveEnum, this, PGCurveHStrings.Radius, "SpiCompCurveSpi_Radius1", "SpiCompCurveSpi_Radius1", -1, false);
            this.AddDimensionProperty(firstCircularCompCurveEnum, this, PGCurveHStrings.Tangent, "SpiCompCurveSpi_Tangent1", "SpiCompCurveSpi_Tangent1", -1, false);
            this.AddAngleProperty(firstCircularCompCurveEnum, this, PGCurveHStrings.CentralAngle, "SpiCompCurveSpi_CentralAngle1", "SpiCompCurveSpi_CentralAngle1", false);

            PropertyEnumerator secondCircularCompCurveEnum = this.AppendSubCategory(spiCompCurveEnum, ++id, PGCurveHStrings.SecondCircular);
            this.AddDimensionProperty(secondCircularCompCurveEnum, this, PGCurveHStrings.Radius, "SpiCompCurveSpi_Radius2", "SpiCompCurveSpi_Radius2", -1, false);
            this.AddDimensionProperty(secondCircularCompCurveEnum, this, PGCurveHStrings.Tangent, "SpiCompCurveSpi_Tangent2", "SpiCompCurveSpi_Tangent2", -1, false);
            this.AddAngleProperty(secondCircularCompCurveEnum, this, PGCurveHStrings.CentralAngle, "SpiCompCurveSpi_CentralAngle2", "SpiCompCurveSpi_CentralAngle2", false);

            PropertyEnumerator secondSpiralCompCurveEnum = this.AppendSubCategory(spiCompCurveEnum, ++id, PGCurveHStrings.SecondSpiral);
            this.AddDimensionProperty(secondSpiralCompCurveEnum, this, PGCurveHStrings.Length, "SpiCompCurveSpi_Length2", "SpiCompCurveSpi_Length2", -1, false);

            // Spiral–spiral has two groups; the first holds both the incoming length and the
            // minimum radius.
            PropertyEnumerator spiralSpiralEnum = this.CreateCategory(PGCurveHStrings.SpiralSpiral, PGCurveHStrings.SpiralSpiralProperties);
            categories.Add(PihType.EE, spiralSpiralEnum);
            titles.Add(PihType.EE, PGCurveHStrings.SpiralSpiral);

            PropertyEnumerator firstSpiralSpiralEnum = this.AppendSubCategory(spiralSpiralEnum, ++id, PGCurveHStrings.FirstSpiral);
            this.AddDimensionProperty(firstSpiralSpiralEnum, this, PGCurveHStrings.Length, "SpiralSpiral_IncomingLength", "SpiralSpiral_IncomingLength", -1, false);
            this.AddDimensionProperty(firstSpiralSpiralEnum, this, PGCurveHStrings.Radius, "SpiralSpiral_Radius", "SpiralSpiral_Radius", -1, false);

            PropertyEnumerator secondSpiralSpiralEnum = this.AppendSubCategory(spiralSpiralEnum, ++id, PGCurveHStrings.SecondSpiral);
            this.AddDimensionProperty(secondSpiralSpiralEnum, this, PGCurveHStrings.Length, "SpiralSpiral_OutgoinglLength", "SpiralSpiral_OutgoinglLength", -1, false);

            // The oval category uses five groups in order: spiral, arc, middle spiral, arc and
            // last spiral.
            PropertyEnumerator ovalEnum = this.CreateCategory(PGCurveHStrings.Oval, PGCurveHStrings.OvalProperties);
            categories.Add(PihType.CompoundRounded, ovalEnum);
            titles.Add(PihType.CompoundRounded, PGCurveHStrings.Oval);

            PropertyEnumerator firstSpiralOvalEnum = this.AppendSubCategory(ovalEnum, ++id, PGCurveHStrings.FirstSpiral);
            this.AddDimensionProperty(firstSpiralOvalEnum, this, PGCurveHStrings.Length, "Oval_Length1", "Oval_Length1", -1, false);
            this.AddDimensionProperty(firstSpiralOvalEnum, this, PGCurveHStrings.ParameterA, "Oval_Param1", "Oval_Param1", -1, false);

            PropertyEnumerator circularOvalEnum = this.AppendSubCategory(ovalEnum, ++id, PGCurveHStrings.FirstCircular);
            this.AddDimensionProperty(circularOvalEnum, this, PGCurveHStrings.Radius, "Oval_CircularRadius1", "Oval_CircularRadius1", -1, false);
            this.AddAngleProperty(circularOvalEnum, this, PGCurveHStrings.CentralAngle, "Oval_CircularCentralAngle1", "Oval_CircularCentralAngle1", false);

            PropertyEnumerator middleSpiralOvalEnum = this.AppendSubCategory(ovalEnum, ++id, PGCurveHStrings.SecondSpiral);
            this.AddDimensionProperty(middleSpiralOvalEnum, this, PGCurveHStrings.ParameterA, "Oval_MiddleSpiralParam", "Oval_MiddleSpiralParam", -1, false);

            PropertyEnumerator secondCircularOvalEnum = this.AppendSubCategory(ovalEnum, ++id, PGCurveHStrings.SecondCircular);
            this.AddDimensionProperty(secondCircularOvalEnum, this, PGCurveHStrings.Radius, "Oval_CircularRadius2", "Oval_CircularRadius2", -1, false);
            this.AddAngleProperty(secondCircularOvalEnum, this, PGCurveHStrings.CentralAngle, "Oval_CircularCentralAngle2", "Oval_CircularCentralAngle2", false);

            PropertyEnumerator secondSpiralOvalEnum = this.AppendSubCategory(ovalEnum, ++id, PGCurveHStrings.ThirdSpiral);
            this.AddDimensionProperty(secondSpiralOvalEnum, this, PGCurveHStrings.Length, "Oval_Length2", "Oval_Length2", -1, false);
            this.AddDimensionProperty(secondSpiralOvalEnum, this, PGCurveHStrings.ParameterA, "Oval_Param2", "Oval_Param2", -1, false);

            // One category serves both spiral directions: both keys point to spiralEnum and each
            // has its own title, while SetPih relabels the shared category for the active
            // direction.
            PropertyEnumerator spiralEnum = this.CreateCategory(PGCurveHStrings.Spiral, PGCurveHStrings.SpiralProperties);
            categories.Add(PihType.IncomingSpiral, spiralEnum);
            categories.Add(PihType.OutgoingSpiral, spiralEnum);
            titles.Add(PihType.IncomingSpiral, PGCurveHStrings.IncomingSpiral);
            titles.Add(PihType.OutgoingSpiral, PGCurveHStrings.OutgoingSpiral);
            this.AddDimensionProperty(spiralEnum, this, PGCurveHStrings.Length, "Spiral_Length", "Spiral_Length", -1, false);
            this.AddDimensionProperty(spiralEnum, this, PGCurveHStrings.ParameterA, "Spiral_Param", "Spiral_Param", -1, false);
            this.AddDimensionProperty(spiralEnum, this, PGCurveHStrings.Radius, "Spiral_Radius", "Spiral_Radius", -1, false);

            // Hides every category so that only SetPih decides what is visible; the shared spiral
            // enumerator is visited twice, which only repeats the same hide.
            foreach (KeyValuePair<PihType, PropertyEnumerator> pair in categories)
            {
                ShowCategory(pair.Value, false);
            }
            // Application.AddMessageFilter puts the filter in the message loop of the calling
            // thread, so it receives messages for all windows of that loop, not just this grid.
            m_cbFilter = new CPMetaPropertyGrid.ComboBoxWorkAroundFilter(Controls[0]);
            System.Windows.Forms.Application.AddMessageFilter(m_cbFilter);
        }

        /// <summary>
        /// Runs after the grid has written a value through a wrapper setter. It syncs Position,
        /// records an undo step, notifies listeners, optionally bolds the row and finally raises
        /// PihChanged.
        /// </summary>
        protected override void OnPropertyChanged(VisualHint.SmartPropertyGrid.PropertyChangedEventArgs e)
        {
            Property p = e.PropertyEnum.Property;

            // The new value is read back from the grid row; the previous value is used only when
            // the grid marks it valid, otherwise the undo record carries null as its old value.
            object newValue = p.Value.GetValue();
            object oldValue = null;
            if (p.Value.PreviousValueValid)
                oldValue = p.Value.PreviousValue;

            // Matches either the Position row itself or one of its child rows, whose parent is
            // named Position. Other rows write straight into currentPih through their setters, but
            // Position lives in its own CPPoint2D and must be copied here.
            if (currentPih != null && (p.Name == "Position" || (e.PropertyEnum.Parent != null && e.PropertyEnum.Parent.Property.Name == "Position")))
            {
                // A new CPPoint3D is built from the 2D point on every edit, rather than the stored
                // point being changed in place.
                currentPih.Position = new CPPoint3D(this.Position);
            }

            // An undo record is created for every change, including those made with no current
            // object.
            CPUndoPropertyGrid undoObject = new CPUndoPropertyGrid(e.PropertyEnum, PropertyGridUndoOpCode.OpCodePropertyModified, oldValue, newValue);

            // Listeners receive the record before it is pushed, so they see it while UndoManager
            // does not yet hold it.
            if (PushUndoEvent != null)
                PushUndoEvent(this, undoObject);

            UndoManager.Push(undoObject);

            // Displays properties in bold if DefaultSettings are present
            if (DefaultSettings != null)
            {
                // Only rows of a grid that has DefaultSettings are passed to SetBold.
                SetBold(e.PropertyEnum);
            }

            // Passes _PihType, the grid's value, which can differ from currentPih.PihType after
            // the user picks another entry in the Type list.
            if (PihChanged != null)
                PihChanged(_PihType, currentPih);
        }

        /// <summary>
        /// Replaces the edited object. Type, title and Position are updated first. Then, between
        /// BeginUpdate and EndUpdate, the old type's category is hidden, currentPih is swapped, the
        /// general and new categories are shown, and a shared spiral category is relabelled.
        /// </summary>
        public void SetPih(CPPhi newPhi)
        {
            
            if (newPhi != null)
            {
                // Both lookups use the incoming type, so any type without an entry in titles
                // throws here before currentPih changes.
                _PihType = newPhi.PihType;
                this.Title = titles[newPhi.PihType];
                // SetPoint copies into the existing Position object instead of replacing it, so
                // the grid row keeps reading the same instance.
                this.Position.SetPoint(newPhi.Position);

            }
            else
            {
                // With no object the grid shows Undefined and an infinite position on both axes,
                // matching the infinity the wrappers return.
                _PihType = PihType.Undefined;
                this.Title = "PIH";
                this.Position.X = double.PositiveInfinity;
                this.Position.Y = double.PositiveInfinity;
            }

            // Visibility changes are batched so the grid is not redrawn after each one.
            this.BeginUpdate();

            // Must run before currentPih is reassigned, because the old type is read from
            // currentPih; Undefined is skipped because the general category is shown again just
            // after.
            if (currentPih != null && currentPih.PihType != PihType.Undefined)
            {
                this.ShowCategory(categories[currentPih.PihType], false);
            }
            currentPih = newPhi;
            // The general category is shown on every call, whatever the new object.
            this.ShowCategory(categories[PihType.Undefined], true);

            if (currentPih != null && currentPih.PihType != PihType.Undefined)
            {
                // For a spiral object this shows spiralEnum whichever direction it has, since both
                // keys hold the same enumerator.
                this.ShowCategory(categories[currentPih.PihType], true);
            }

            // Both branches change the same enumerator, so loading an outgoing spiral after an
            // incoming one relabels that single category rather than switching to a different one.
            if (currentPih != null && currentPih.PihType == PihType.OutgoingSpiral)
            {
                // This needs to be done twice because in Spiral case A property is exclusively used for dynamical construction as such both in and out spiral
                // types are considered as Spiral. As such the category label and comment are added once and then changed again once the object is finished (it is not temporary anymore)
                this.categories[PihType.OutgoingSpiral].Property.DisplayName = PGCurveHStrings.OutgoingSpiral;
                this.categories[PihType.OutgoingSpiral].Property.Comment = PGCurveHStrings.OutgoingSpiralProperties;
            }
            else if (currentPih != null && currentPih.PihType == PihType.IncomingSpiral)
            {
                // This needs to be done twice because in Spiral case A property is exclusively used for dynamical construction as such both in and out spiral
                // types are considered as Spiral. As such the category label and comment are added once and then changed again once the object is finished (it is not temporary anymore)
                this.categories[PihType.IncomingSpiral].Property.DisplayName = PGCurveHStrings.IncomingSpiral;
                this.categories[PihType.IncomingSpiral].Property.Comment = PGCurveHStrings.IncomingSpiralProperties;
            }
            

            // Must pair with the BeginUpdate above; the grid redraws once here with the final set
            // of visible categories and labels.
            this.EndUpdate();
        }

        /// <summary>
        /// Signature of PihChanged: the type held by the grid and the current object, which may be
        /// null.
        /// </summary>
        public delegate void PropertyChangedEvent(PihType pihType, CPPhi pih);
        #endregion
    }
}
