/*
 * Builds superelevation and widening control points for a horizontal alignment's sequence of PIs
 * (CPPhi), inside a dialog that also holds the design-speed choice. Load fills the speed tables,
 * records the stake's start and end progressive, and copies platform slope, width and camber into
 * each carriageway's data. InitialSection, IntermediateSections and FinalSection each take two PIs
 * and size the runouts through ElevationWideningParameters and NecessaryTangent. Each then places
 * up to ten ElevWideAux points in stationing order and hands them to CollectValues, which turns
 * them into a CPSuperCollection. Two instance flags mean the stake-start point can be prepended
 * only by the first CollectValues call of each kind.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BD = Bentley.Interop.MicroStationDGN;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using SysaNix;
using TortaTix;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Roads.Super;
using TortaTix.Roads.VerticalAlignment;
using CPGraphic.Document;
using CPGraphic.Document.Settings;
using TortaTix.Roads.Sections.Template;

namespace Bentley.topoGRAPH.Dialogs.Roads.Superelevation_and_widening
{
    public partial class EditSuper : DlgParent
    {
        public bool bParametersEdited;
        public bool bGridEdited;
        /// <summary>
        /// Pairs the curve type that ends one PI (or a tangent) with the one that starts the next.
        /// NecessaryTangent switches on it to decide how much straight length the runouts on both
        /// sides need. For None, that method returns positive infinity.
        /// </summary>
        enum JunctionType { None, TangentCircular, TangentSpiral, CircularCircular, CircularSpiral, SpiralCircular, SpiralSpiral, CircularTangent, SpiralTangent };
        /// <summary>
        /// Passed to CollectValues to say which section method built the slot array: Initial,
        /// Middle or Final.
        /// </summary>
        enum Tract { Initial, Middle, Final };

        #region Properties

        /// <summary>
        /// Fallback end progressive. FinalSection uses it in place of phiB's initial progressive
        /// when the alignment reports positive infinity for that value.
        /// </summary>
        protected double finalProgressive;
        /// <summary>
        /// Runout distance handed to CircularDevelopmentDistance for circular curves. Each section
        /// method copies it into a local before sizing the runouts, so it sets the transition
        /// length of every circular curve those methods handle.
        /// </summary>
        protected double TransitionRunOutDistance;
        protected string designSpeedKey;

        /// <summary>
        /// Needed at run time. Load, DualCarriageway and the section methods dereference it without
        /// a null check; only SuperElevWidening and Settings guard against a null value.
        /// </summary>
        public CPHAlignment HAlignment { get; set; }
        public CPVAlignment VAlignment { get; set; }

        /// <summary>
        /// Reaches the road document through the vertical alignment's stake. The stake's parent is
        /// cast to CPHAlignment, and that alignment's parent to CPGraphDocRoad. A null VAlignment
        /// gives a NullReferenceException, and a parent of another type gives an
        /// InvalidCastException.
        /// </summary>
        protected CPGraphDocRoad DocRoad
        {
            get { return (CPGraphDocRoad)((CPHAlignment)this.VAlignment.Stakeout.Parent).Parent; }
        }

        /// <summary>
        /// Null when no alignment is set. PHIInfos and DesignSpeed go through this property, so
        /// they inherit that null.
        /// </summary>
        public CPSuperElevWidening SuperElevWidening
        {
            get
            {
                if (this.HAlignment == null) return null;
                return HAlignment.SuperElevWidening;
            }
        }

        protected CPSettings Settings
        {
            get
            {
                if (this.HAlignment == null) return null;
                return ((CPGraphDocRoad)HAlignment.Parent).Settings;
            }
        }

        /// <summary>
        /// Per-PI superelevation inputs: rate, tangent runout share and PI type. Null when the
        /// alignment or its superelevation data is missing. CheckInfo and the section methods call
        /// it without a check, so both must be present.
        /// </summary>
        public CPInfoPHISuperCollection PHIInfos
        {
            get
            {
                if (this.SuperElevWidening == null) return null;
                return this.SuperElevWidening.PHIInfos;
            }
        }

        public bool DualCarriageway
        {
            get { return this.HAlignment.DualCarriageway; }
        }

        /// <summary>
        /// Optional platforms. When one is null, Load leaves that carriageway's slope, width and
        /// camber as they already are in SuperElevWidening.
        /// </summary>
        protected CPPlatform LeftPlatform { get; set; }
        protected CPPlatform RightPlatform { get; set; }

        /// <summary>
        /// Nullable pass-through. DefineCurveWidening reads SuperElevWidening.DesignSpeed.Value, so
        /// a null speed makes widening throw InvalidOperationException.
        /// </summary>
        protected double? DesignSpeed
        {
            get { return SuperElevWidening.DesignSpeed; }
            set { SuperElevWidening.DesignSpeed = value; }
        }

        /// <summary>
        /// Maps each display label to a design speed. BuildDictionaries fills it,
        /// PopulateDesignSpeedCombobox shows it, and SetDesignSpeed searches its values to find a
        /// label.
        /// </summary>
        protected Dictionary<string, double> DNER_DesignSpeed = new Dictionary<string, double>();
        /// <summary>
        /// Uses the same labels as DNER_DesignSpeed as keys, so a speed label also finds its runout
        /// value.
        /// </summary>
        protected Dictionary<string, double> DNER_RunoutDistance = new Dictionary<string, double>();

        /// <summary>
        /// Positive infinity means not yet known. Load sets stakeInitialProgressive, and
        /// CollectValues compares the first point it emits against it.
        /// </summary>
        protected double stakeInitialProgressive = double.PositiveInfinity;
        protected double stakeFinalProgressive = double.PositiveInfinity;

        protected double verticalInitialProgressive = double.PositiveInfinity;
        protected double verticalFinalProgressive = double.PositiveInfinity;

        /// <summary>
        /// Cleared by the first CollectValues call of the matching kind, whether or not that call
        /// prepended a stake-start point. Later calls on the same instance never prepend one.
        /// </summary>
        protected bool firstSuperelevationData = true;
        protected bool firstWideningData = true;

        #endregion

        /// <summary>
        /// Parameterless form for the designer. HAlignment stays null here, so it must be assigned
        /// before the form loads outside design mode.
        /// </summary>
        public EditSuper()
        {
            this.InitializeComponent();
            this.LeftPlatform = null;
            this.RightPlatform = null;
        }

        /// <summary>
        /// The platforms may be null; the alignment is required by Load.
        /// </summary>
        public EditSuper(CPHAlignment hAlignment, CPPlatform leftPlatform, CPPlatform rightPlatform)
        {
            this.InitializeComponent();
            this.HAlignment = hAlignment;
            this.LeftPlatform = leftPlatform;
            this.RightPlatform = rightPlatform;
        }

        /// <summary>
        /// Runs when the form loads, and the order of steps matters. BuildDictionaries uses
        /// Dictionary.Add, which throws on duplicate keys if the method runs a second time on the
        /// same instance. The stake range must also be set before any CollectValues call.
        /// </summary>
        private void EditSuper_Load(object sender, EventArgs e)
        {
            // Keeps the designer from running data code when no alignment exists.
            if (this.DesignMode) return;
            this.BuildDictionaries();
            // The stake runs from the alignment's initial progressive to the end of its last
            // curve. For example, a last curve starting at 1250.0 with length 80.0 gives an end of
            // 1330.0. An empty Curves list makes the index -1 throw.
            this.stakeInitialProgressive = this.HAlignment.InitialProgressive;
            CPCurveH last = this.HAlignment.Curves[this.HAlignment.Curves.Count - 1];
            this.stakeFinalProgressive = last.StartProgressive + last.Length;
            // WidthCut becomes the traveled width. When these carriageway data objects are passed
            // to the section methods, the copied slope and camber choose their normal slopes and
            // their crowned or one-way branches.
            if (this.LeftPlatform != null)
            {
                this.SuperElevWidening.LeftCWData.TransversalSlope = this.LeftPlatform.Slope;
                this.SuperElevWidening.LeftCWData.TraveledWidth = this.LeftPlatform.WidthCut;
                this.SuperElevWidening.LeftCWData.Camber = this.LeftPlatform.PlatformCamber;
            }
            if (this.RightPlatform != null)
            {
                this.SuperElevWidening.RightCWData.TransversalSlope = this.RightPlatform.Slope;
                this.SuperElevWidening.RightCWData.TraveledWidth = this.RightPlatform.WidthCut;
                this.SuperElevWidening.RightCWData.Camber = this.RightPlatform.PlatformCamber;
            }
        }

        /// <summary>
        /// Matches by exact double equality against the dictionary values and assigns a newly built
        /// combo item with the matching label. With no match, or before BuildDictionaries has run,
        /// the selection is left unchanged. For example, 80 selects label "80", while 85 selects
        /// nothing.
        /// </summary>
        public void SetDesignSpeed(double value)
        {
            foreach (KeyValuePair<string, double> kb in this.DNER_DesignSpeed)
            {
                if (kb.Value == value)
                {
                    this.comboDesignSpeed.SelectedItem = new Janus.Windows.EditControls.UIComboBoxItem(kb.Key, kb.Value);
                    break;
                }
            }
        }

        /// <summary>
        /// When nothing is selected, shows an error and returns positive infinity, so callers must
        /// test for infinity. Otherwise it unboxes the item's value, which
        /// PopulateDesignSpeedCombobox stored as a double.
        /// </summary>
        public double GetDesignSpeed()
        {
            Janus.Windows.EditControls.UIComboBoxItem item = this.comboDesignSpeed.SelectedItem;
            if (item == null) { CPUserMessage.ShowError(EditSuperelevationControlStrings.DesignSpeedNotInformed); ; return double.PositiveInfinity; }
            return (double)item.Value;
        }

        /// <summary>
        /// Runs three checks in order and stops at the first failure with a single message: no PIs,
        /// then fewer than two PIs, then no PI info that holds a curve. For example, a single PI
        /// passes the first check and fails the second.
        /// </summary>
        public bool CheckInfo()
        {
            if (this.HAlignment.Phis == null || this.HAlignment.Phis.Count == 0)
            {
                CPUserMessage.ShowError(EditSuperelevationControlStrings.NoCurveFound); ; return false;
            }

            if (this.HAlignment.Phis.Count < 2)
            {
                CPUserMessage.ShowError(EditSuperelevationControlStrings.PHINumberNotValid); ; return false;
            }

            // Passes once PHIInfos reports at least one curve among its PIs.
            if (!this.PHIInfos.HasCurve())
            {
                CPUserMessage.ShowError(EditSuperelevationControlStrings.NoCurveFound); ; return false;
            }

            return true;
        }

        /// <summary>
        /// Walks the PIs in collection order, skipping the first PI. A PI passes when it has a
        /// superelevation rate and either needs no tangent runout or has one set. The first failing
        /// PI shows one message, chosen by the widening argument, and ends the walk.
        /// </summary>
        public bool CheckSuperelevationInfo(bool widening = true)
        {
            bool ok = true;
            foreach (CPInfoPHISuper info in this.PHIInfos)
            {
                if (info.PhiType != PihType.FirstPhi)
                {
                    if (info.SuperElevation.HasValue)
                    {
                        if (!info.TangentRunOutNeeded) continue;
                        if (info.TangentRunOut.HasValue) continue;
                    }
                    string msg = "";
                    // The widening variant of the message is formatted with a newline character as
                    // its argument.
                    if (widening) msg = String.Format(EditSuperelevationControlStrings.SuperelevationNotInformed, '\n');
                    else msg = EditSuperelevationControlStrings.SuperelevationNotInformed1;
                    CPUserMessage.ShowError(msg);
                    ok = false;
                    break;
                }
            }
            return ok;
        }

        public bool CheckDesignSpeed()
        {
            return true;
        }

        /// <summary>
        /// Adds one item per dictionary entry, with the label as text and the speed as a boxed
        /// double. Calling it before BuildDictionaries gives no items; calling it twice gives
        /// duplicates.
        /// </summary>
        protected void PopulateDesignSpeedCombobox()
        {
            foreach (KeyValuePair<string, double> kb in this.DNER_DesignSpeed)
            {
                this.comboDesignSpeed.Items.Add(new Janus.Windows.EditControls.UIComboBoxItem(kb.Key, kb.Value));
            }
        }

        /// <summary>
        /// Builds nine labels, each mapped to a speed and a runout. For example, label "60" gives
        /// speed 60 and runout 30.
        /// </summary>
        protected void BuildDictionaries()
        {
            this.DNER_DesignSpeed.Add("30", 30);
            this.DNER_DesignSpeed.Add("40", 40);
            this.DNER_DesignSpeed.Add("50", 50);
            this.DNER_DesignSpeed.Add("60", 60);
            this.DNER_DesignSpeed.Add("70", 70);
            this.DNER_DesignSpeed.Add("80", 80);
            this.DNER_DesignSpeed.Add("90", 90);
            this.DNER_DesignSpeed.Add("100", 100);
            this.DNER_DesignSpeed.Add("120", 120);

            this.DNER_RunoutDistance.Add("30", 20);
            this.DNER_RunoutDistance.Add("40", 20);
            this.DNER_RunoutDistance.Add("50", 30);
            this.DNER_RunoutDistance.Add("60", 30);
            this.DNER_RunoutDistance.Add("70", 40);
            this.DNER_RunoutDistance.Add("80", 40);
            this.DNER_RunoutDistance.Add("90", 50);
            this.DNER_RunoutDistance.Add("100", 60);
            this.DNER_RunoutDistance.Add("120", 70);
        }

        /// <summary>
        /// Builds the points on the stretch that ends on phiB's first curve: the tangent runout
        /// before that curve and the climb to full superelevation, or full widening, on it. phiA's
        /// last curve may be null, in which case its parameters are zeroed. Both PIs need entries
        /// in PHIInfos and phiB needs a first curve; otherwise the dereferences below throw.
        /// </summary>
        public CPSuperCollection InitialSection(CPPhi phiA, CPPhi phiB, bool bSuperElevation, CPSuperElevWideningData data)
        {
            CPInfoPHISuper infoA = this.PHIInfos.FindByGuid(phiA.Guid);
            CPInfoPHISuper infoB = this.PHIInfos.FindByGuid(phiB.Guid);

            // A missing rate falls back to the normal cross slope, scaled by 100 like the other
            // slopes this method builds.
            double vA = (infoA.SuperElevation != null) ? (double)infoA.SuperElevation : data.TransversalSlope * 100;
            double vB = (infoB.SuperElevation != null) ? (double)infoB.SuperElevation : data.TransversalSlope * 100;

            // The tangent runout is the percentage of the transition length placed on the tangent.
            // A missing value means 0, which puts the whole transition on the curve.
            double runoutA = (infoA.TangentRunOut != null) ? (double)infoA.TangentRunOut : 0;
            double runoutB = (infoB.TangentRunOut != null) ? (double)infoB.TangentRunOut : 0;

            double runoutTransition = this.TransitionRunOutDistance;

            // phiB's total length, used below to check that its circular sector fits.
            double totalLengthB = infoB.GetTotalLength();
            // Values with the CT suffix below describe phiA's last curve; values with the ST
            // suffix describe phiB's first curve.
            CPCurveH lastCurve = HAlignment.Curves.GetLastCurve(phiA);
            CPCurveH firstCurve = HAlignment.Curves.GetFirstCurve(phiB);
            double wideningLeft1 = 0, wideningRight1 = 0, wideningLeft2 = 0, wideningRight2 = 0;
            double transversalSlope = Math.Abs(data.TransversalSlope * 100);
            String msg = "";
            // Holds FirstCurveIsTransition(phiB), that is, whether phiB's first curve is a spiral.
            // It selects the WithTransition or WithoutTransition rule when that curve is widened.
            bool lastCurveIsTransition = this.FirstCurveIsTransition(phiB);

            // Widening amounts are computed only in widening mode. phiA's last curve is widened
            // with the transition flag set to false.
            if (!bSuperElevation)
            {
                if (lastCurve != null)
                    this.DefineCurveWidening(lastCurve, ref wideningLeft1, ref wideningRight1, false, data);
                this.DefineCurveWidening(firstCurve, ref wideningLeft2, ref wideningRight2, lastCurveIsTransition, data);
            }

            double circularRunoutCT = 0, transitionLengthCT = 0, tangentSectorCT = 0, circularSectorCT = 0, spiralLengthCT = 0, spiralRunoutCT = 0;
            double circularRunoutST = 0, transitionLengthST = 0, tangentSectorST = 0, circularSectorST = 0, spiralLengthST = 0, spiralRunoutST = 0;

            // Fills the runout lengths of each curve; the formulas are in
            // ElevationWideningParameters. For circular curves the lengths depend on
            // TransitionRunOutDistance.
            this.ElevationWideningParameters(lastCurve, runoutA, vA, data.TransversalSlope * 100
                                             , ref circularRunoutCT, ref transitionLengthCT, ref tangentSectorCT, ref circularSectorCT, ref spiralLengthCT, ref spiralRunoutCT, ref runoutTransition);
            this.ElevationWideningParameters(firstCurve, runoutB, vB, data.TransversalSlope * 100
                                             , ref circularRunoutST, ref transitionLengthST, ref tangentSectorST, ref circularSectorST, ref spiralLengthST, ref spiralRunoutST, ref runoutTransition);

            // For compound or mid curves, both runouts share phiB's curve length. If twice the
            // circular sector exceeds that length, a message is shown and the sector is cut to
            // half the length. For example, totalLengthB 30 and circularSectorST 20: since 30 <
            // 40, the sector becomes 15.
            if (infoB.PhiType == PihType.ChangeCurveCurve || infoB.PhiType == PihType.MidCurveCurve)
            {
                if (totalLengthB < circularSectorST + circularSectorST)
                {
                    msg = string.Format(EditSuperelevationControlStrings.CircularLengthNotSufficient, infoB.Name, '\n');
                    CPUserMessage.ShowError(msg); ;
                    circularSectorST = totalLengthB / 2;
                }
            }

            else if (infoB.PhiType == PihType.ChangeCurveTang)
            {
                spiralRunoutST = 0;
                msg = string.Format(EditSuperelevationControlStrings.SpecialCasePointTangOutgoingSpiral, phiA.Name, phiB.Name, '\n');
                CPUserMessage.ShowError(msg); ;
            }

            // Ten slots that CollectValues walks in index order. It measures each gap against the
            // previous kept point, so the slots are filled in stationing order. A slot whose
            // distance is positive infinity is skipped.
            ElevWideAux[] leftSet = new ElevWideAux[10];

            JunctionType junctionCase = JunctionType.None;
            double finalTangent = 0;

            // Here the required tangent depends only on phiB's first curve: the tangent share of
            // its transition for a circular curve, or its spiral runout for a spiral. Other curve
            // types leave it at 0.
            if (firstCurve.CurveType == CurveHType.Circular)
            {
                junctionCase = JunctionType.TangentCircular;
                finalTangent = this.NecessaryTangent(junctionCase, runoutA, runoutB, transitionLengthCT, transitionLengthST);
            }
            else if (firstCurve.CurveType == CurveHType.IncomingSpiral || firstCurve.CurveType == CurveHType.OutgoingSpiral)
            {
                junctionCase = JunctionType.TangentSpiral;
                finalTangent = this.NecessaryTangent(junctionCase, runoutA, runoutB, spiralRunoutCT, spiralRunoutST);
            }

            // Normal tangent slopes. Crowned camber keeps the signed slope on both sides; one-way
            // camber puts the magnitude on one side and its negative on the other. For example, a
            // one-way TransversalSlope of -0.02 gives left 2 and right -2.
            double leftTransversalSlope1 = double.PositiveInfinity,
                   rightTransversalSlope1 = double.PositiveInfinity;

            if (data.Camber == PlatformCamber.Crowned)
            {
                leftTransversalSlope1 = data.TransversalSlope * 100;
                rightTransversalSlope1 = data.TransversalSlope * 100;
            }
            else if (data.TransversalSlope < 0)
            {
                leftTransversalSlope1 = transversalSlope;
                rightTransversalSlope1 = transversalSlope * -1;
            }
            else
            {
                leftTransversalSlope1 = transversalSlope * -1;
                rightTransversalSlope1 = transversalSlope;
            }

            // Stored so that CollectValues can prepend the stake-start point with these slopes.
            data.LeftTransversalSlope = leftTransversalSlope1;
            data.RightTransversalSlope = rightTransversalSlope1;

            double leftTransversalSlope2 = 0,
                   rightTransversalSlope2 = 0,
                   runoutFirstsOut = 0,
                   runoutFirstsIn = 0;

            // Target slopes at phiB. A first PI gets its normal slopes. Otherwise the target is
            // ±vB, positive on the side named by the curve sense: a left curve gives left +vB and
            // right -vB.
            if (phiB.PihType == PihType.FirstPhi)
            {
                leftTransversalSlope2 = runoutFirstsOut = leftTransversalSlope1;
                rightTransversalSlope2 = runoutFirstsIn = rightTransversalSlope1;
            }
            else if (phiB.CurveSense == CurveHSense.Left)
            {
                leftTransversalSlope2 = vB;
                rightTransversalSlope2 = vB * -1;
                // With crowned camber the runout gets an extra point where one side is flat (0)
                // and the other keeps the negative normal magnitude. These two values carry that
                // point.
                if (data.Camber == PlatformCamber.Crowned)
                {
                    leftTransversalSlope1 = rightTransversalSlope1 = (data.TransversalSlope * 100);
                    runoutFirstsOut = 0;
                    runoutFirstsIn = transversalSlope * -1;
                }
            }
            else if (phiB.CurveSense == CurveHSense.Right)
            {
                leftTransversalSlope2 = vB * -1;
                rightTransversalSlope2 = vB;
                if (data.Camber == PlatformCamber.Crowned)
                {
                    leftTransversalSlope1 = rightTransversalSlope1 = (data.TransversalSlope * 100);
                    runoutFirstsOut = transversalSlope * -1;
                    runoutFirstsIn = 0;
                }
            }

            // Normal-slope magnitude on each side, signed like that side's target. It is used for
            // the point inserted after a zero crossing.
            double runoutTransitionLeftSlope = (leftTransversalSlope2 > 0.0) ? transversalSlope : transversalSlope * -1;
            double runoutTransitionRightSlope = (rightTransversalSlope2 > 0.0) ? transversalSlope : transversalSlope * -1;

            ElevWideAux finalPCoupleData = new ElevWideAux();
            ElevWideAux leftPCoupleData1 = new ElevWideAux();
            ElevWideAux additionalPCoupleData1 = new ElevWideAux();
            ElevWideAux additionalPCoupleData2 = new ElevWideAux();
            ElevWideAux leftPCoupleData2 = new ElevWideAux();
            ElevWideAux rightPCoupleData2 = new ElevWideAux();

            // Slots 0 to 3 hold one shared instance that this method never writes. Slots 4 to 9
            // hold the points computed below.
            leftSet[0] = leftSet[1] = leftSet[2] = leftSet[3] = new ElevWideAux();
            leftSet[4] = leftPCoupleData1;
            leftSet[5] = additionalPCoupleData1;
            leftSet[6] = additionalPCoupleData2;
            leftSet[7] = leftPCoupleData2;
            leftSet[8] = rightPCoupleData2;
            leftSet[9] = finalPCoupleData;

            // End of phiA's curves and start of phiB's curves; together they bound the tangent
            // between the two PIs.
            double finalProgressiveA = HAlignment.Curves.GetFinalProgressive(phiA);
            double initialProgressiveB = HAlignment.Curves.GetInitialProgressive(phiB);

            // Full superelevation is reached circularSectorST into a circular curve, at the end of
            // an incoming spiral, or at the very start of an outgoing spiral. For example, a start
            // of 500 with a circular sector of 20 gives 520.
            if (firstCurve.CurveType == CurveHType.Circular)
                finalPCoupleData.distance = initialProgressiveB + circularSectorST;
            else if (firstCurve.CurveType == CurveHType.IncomingSpiral)
                finalPCoupleData.distance = initialProgressiveB + spiralLengthST;
            else if (firstCurve.CurveType == CurveHType.OutgoingSpiral)
                finalPCoupleData.distance = initialProgressiveB;

            if (bSuperElevation)
            {
                finalPCoupleData.elevationLeft = leftTransversalSlope2;
                finalPCoupleData.elevationRight = rightTransversalSlope2;
            }
            else
            {
                finalPCoupleData.wideningLeft = wideningLeft2;
                finalPCoupleData.wideningRight = wideningRight2;
            }

            // Length of tangent actually available between the two PIs.
            double inBetweenTangentPHIs = this.SuperElevWidening.GetInBetweenPHISTangent(phiA, phiB);

            // With enough tangent, the runout is placed at its own computed lengths. Otherwise the
            // else branch pins the tangent-slope point at phiA's end.
            if (inBetweenTangentPHIs >= finalTangent)
            {
                if (data.Camber == PlatformCamber.Crowned)
                {
                    // Crowned camber with an incoming spiral: the runout starts spiralRunoutST
                    // before the PI's start and reaches the flat-side point at that start. An
                    // outgoing spiral has no runout point here.
                    if (firstCurve.CurveType == CurveHType.IncomingSpiral)
                    {
                        additionalPCoupleData1.distance = initialProgressiveB - spiralRunoutST;

                        if (bSuperElevation)
                        {
                            leftPCoupleData2.distance = initialProgressiveB;
                            leftPCoupleData2.elevationLeft = runoutFirstsOut;
                            leftPCoupleData2.elevationRight = runoutFirstsIn;
                        }
                    }
                    else if (firstCurve.CurveType == CurveHType.OutgoingSpiral)
                        additionalPCoupleData1.distance = double.PositiveInfinity;
                    else
                    {
                        // Crowned camber with a circular curve: the runout starts tangentSectorST
                        // before the curve, and the flat-side point follows circularRunoutST
                        // later.
                        additionalPCoupleData1.distance = initialProgressiveB - tangentSectorST;

                        if (bSuperElevation)
                        {
                            additionalPCoupleData2.distance = initialProgressiveB - tangentSectorST + circularRunoutST;
                            additionalPCoupleData2.elevationLeft = runoutFirstsOut;
                            additionalPCoupleData2.elevationRight = runoutFirstsIn;
                        }
                    }

                    if (bSuperElevation)
                    {
                        // An infinite distance marks the slot as absent, and its values are set to
                        // infinity to match.
                        if (additionalPCoupleData1.distance == double.PositiveInfinity)
                        {
                            additionalPCoupleData1.elevationLeft = double.PositiveInfinity;
                            additionalPCoupleData1.elevationRight = double.PositiveInfinity;
                        }
                        else
                        {
                            additionalPCoupleData1.elevationLeft = leftTransversalSlope1;
                            additionalPCoupleData1.elevationRight = rightTransversalSlope1;
                        }
                    }
                    else
                    {
                        if (additionalPCoupleData1.distance == double.PositiveInfinity)
                        {
                            additionalPCoupleData1.wideningLeft = double.PositiveInfinity;
                            additionalPCoupleData1.wideningRight = double.PositiveInfinity;
                        }
                        else
                        {
                            additionalPCoupleData1.wideningLeft = 0;
                            additionalPCoupleData1.wideningRight = 0;
                        }
                    }
                }

                else
                {
                    // One-way camber uses the same start positions but has no flat-side point.
                    if (firstCurve.CurveType == CurveHType.IncomingSpiral)
                        additionalPCoupleData1.distance = initialProgressiveB - spiralRunoutST;
                    else if (firstCurve.CurveType == CurveHType.OutgoingSpiral)
                        additionalPCoupleData1.distance = double.PositiveInfinity;
                    else
                        additionalPCoupleData1.distance = initialProgressiveB - tangentSectorST;

                    if (bSuperElevation)
                    {
                        if (additionalPCoupleData1.distance == double.PositiveInfinity)
                        {
                            additionalPCoupleData1.elevationLeft = double.PositiveInfinity;
                            additionalPCoupleData1.elevationRight = double.PositiveInfinity;
                        }
                        else
                        {
                            additionalPCoupleData1.elevationLeft = leftTransversalSlope1;
                            additionalPCoupleData1.elevationRight = rightTransversalSlope1;
                        }
                    }
                    else
                    {
                        if (additionalPCoupleData1.distance == double.PositiveInfinity)
                        {
                            additionalPCoupleData1.wideningLeft = double.PositiveInfinity;
                            additionalPCoupleData1.wideningRight = double.PositiveInfinity;
                        }
                        else
                        {
                            additionalPCoupleData1.wideningLeft = 0;
                            additionalPCoupleData1.wideningRight = 0;
                        }
                    }

                    // When the left slope changes sign between the runout start and full
                    // superelevation, two points are inserted on the straight line between them: a
                    // zero point and a normal-magnitude point. A value of zero counts as not
                    // positive.
                    if (bSuperElevation && additionalPCoupleData1.distance != double.PositiveInfinity && finalPCoupleData.distance != double.PositiveInfinity)
                    {
                        int sn1 = (additionalPCoupleData1.elevationLeft > 0) ? 1 : 0;
                        int sn2 = (finalPCoupleData.elevationLeft > 0) ? 1 : 0;

                        if (sn1 != sn2)
                        {
                            // Rate of change of the left slope per unit of progressive. For
                            // example, a start at 470 with left -2 and full superelevation at 520
                            // with left 8 give a rate of 10/50 = 0.2.
                            double slopeDiff = Math.Abs((finalPCoupleData.elevationLeft - additionalPCoupleData1.elevationLeft) / (finalPCoupleData.distance - additionalPCoupleData1.distance));
                            // Distance to the zero crossing. In the example, 2/0.2 = 10, so
                            // leftPCoupleData2 lands at 480 with both sides at 0.
                            double newDist = Math.Abs(additionalPCoupleData1.elevationLeft) / slopeDiff;

                            leftPCoupleData2.distance = additionalPCoupleData1.distance + newDist;

                            leftPCoupleData2.elevationLeft = 0;
                            leftPCoupleData2.elevationRight = 0;

                            // One more normal-magnitude step. In the example, 2/0.2 = 10 further
                            // places rightPCoupleData2 at 490 with left +2 and right -2, signed
                            // like the target.
                            newDist = transversalSlope / slopeDiff;

                            // The point is added only when the normal magnitude lies strictly
                            // between 0 and the target's magnitude, so that the ramp actually
                            // passes through it.
                            if (transversalSlope > Math.Abs(leftPCoupleData2.elevationLeft) && transversalSlope < Math.Abs(finalPCoupleData.elevationLeft))
                            {
                                rightPCoupleData2.distance = leftPCoupleData2.distance + newDist;
                                rightPCoupleData2.elevationLeft = runoutTransitionLeftSlope;
                                rightPCoupleData2.elevationRight = runoutTransitionRightSlope;
                            }
                        }
                    }
                }

                // Only the spiral cases position this point: an incoming spiral puts it at phiA's
                // end with normal values, and an outgoing spiral marks it absent.
                if (firstCurve.CurveType == CurveHType.IncomingSpiral)
                    leftPCoupleData1.distance = finalProgressiveA;
                else if (firstCurve.CurveType == CurveHType.OutgoingSpiral)
                    leftPCoupleData1.distance = double.PositiveInfinity;

                if (bSuperElevation)
                {
                    if (leftPCoupleData1.distance == double.PositiveInfinity)
                    {
                        leftPCoupleData1.elevationLeft = double.PositiveInfinity;
                        leftPCoupleData1.elevationRight = double.PositiveInfinity;
                    }
                    else
                    {
                        leftPCoupleData1.elevationLeft = leftTransversalSlope1;
                        leftPCoupleData1.elevationRight = rightTransversalSlope1;
                    }
                }
                else
                {
                    if (leftPCoupleData1.distance == double.PositiveInfinity)
                    {
                        leftPCoupleData1.wideningLeft = double.PositiveInfinity;
                        leftPCoupleData1.wideningRight = double.PositiveInfinity;
                    }
                    else
                    {
                        leftPCoupleData1.wideningLeft = 0;
                        leftPCoupleData1.wideningRight = 0;
                    }
                }
            }

            else
            {
                // Short tangent: the tangent-slope point is pinned at phiA's end and oriented by
                // the sense of phiB's first curve. The left side is positive for a Left-sense
                // curve; otherwise the right side is positive.
                leftPCoupleData1.distance = finalProgressiveA;

                if (bSuperElevation)
                {
                    if (firstCurve.CurveSense == CurveHSense.Left)
                    {
                        leftPCoupleData1.elevationLeft = transversalSlope;
                        leftPCoupleData1.elevationRight = transversalSlope * -1;
                    }
                    else
                    {
                        leftPCoupleData1.elevationLeft = transversalSlope * -1;
                        leftPCoupleData1.elevationRight = transversalSlope;
                    }
                }
                else
                {
                    leftPCoupleData1.wideningLeft = 0;
                    leftPCoupleData1.wideningRight = 0;
                }

                // One-way camber: if the normal magnitude lies strictly between the magnitudes at
                // the two ends, a point with that magnitude is placed on the line between them.
                // Its position is the final point's distance minus the remaining magnitude divided
                // by the rate.
                if (data.Camber != PlatformCamber.Crowned)
                {
                    if ((transversalSlope < Math.Abs(leftPCoupleData1.elevationLeft) && transversalSlope > Math.Abs(finalPCoupleData.elevationLeft))
                             || (transversalSlope > Math.Abs(leftPCoupleData1.elevationLeft) && transversalSlope < Math.Abs(finalPCoupleData.elevationLeft)))
                    {
                        double slopeDiff2 = Math.Abs(finalPCoupleData.elevationLeft - leftPCoupleData1.elevationLeft) / (finalPCoupleData.distance - leftPCoupleData1.distance);
                        double newDist2 = Math.Abs((Math.Abs(finalPCoupleData.elevationLeft) - transversalSlope) / slopeDiff2);

                        additionalPCoupleData1.distance = finalPCoupleData.distance - newDist2;
                        additionalPCoupleData1.elevationLeft = runoutTransitionLeftSlope;
                        additionalPCoupleData1.elevationRight = runoutTransitionRightSlope;
                    }
                }
            }

            // Slopes are passed to CollectValues scaled by 100, the same scale as the points.
            return this.CollectValues(leftSet, data.TransversalSlope * 100, data.Camber, bSuperElevation, Tract.Initial, data);
        }

        /// <summary>
        /// Builds the points between two curve PIs: phiA's full superelevation runs back to the
        /// normal slope on the tangent, then climbs to phiB's full superelevation. With too little
        /// tangent, the two runouts meet at a balance point instead. Both PIs need PHIInfos
        /// entries, and curves must exist on both sides of the tangent.
        /// </summary>
        public CPSuperCollection IntermediateSections(CPPhi phiA, CPPhi phiB, bool bSuperElevation,
                                                      CPSuperElevWideningData data)
        {
            // Reverse curves, with different senses, meet at a flat balance point; curves with the
            // same sense meet at a one-way normal slope.
            bool sameDirection = phiA.CurveSense == phiB.CurveSense;

            CPInfoPHISuper infoA = this.PHIInfos.FindByGuid(phiA.Guid);
            CPInfoPHISuper infoB = this.PHIInfos.FindByGuid(phiB.Guid);

            double vA = (infoA.SuperElevation != null) ? (double)infoA.SuperElevation : data.TransversalSlope * 100;
            double vB = (infoB.SuperElevation != null) ? (double)infoB.SuperElevation : data.TransversalSlope * 100;

            double runoutA = (infoA.TangentRunOut != null) ? (double)infoA.TangentRunOut : 0;
            double runoutB = (infoB.TangentRunOut != null) ? (double)infoB.TangentRunOut : 0;

            double runoutTransition = this.TransitionRunOutDistance;

            double totalLengthA = infoA.GetTotalLength();
            double totalLengthB = infoB.GetTotalLength();

            // phiA's last curve is found through phiA's own alignment; phiB's first curve is found
            // through HAlignment.
            CPCurveH lastCurve = phiA.HAlignment.Curves.GetLastCurve(phiA);
            CPCurveH firstCurve = HAlignment.Curves.GetFirstCurve(phiB);
            double transversalSlope = Math.Abs(data.TransversalSlope * 100);
            String msg = "";

            // An infinite rate is replaced by the normal slope magnitude.
            if (vA == double.PositiveInfinity) vA = transversalSlope;
            if (vB == double.PositiveInfinity) vB = transversalSlope;

            // Each flag chooses the widening split rule for its own curve.
            bool lastCurveIsTransition = this.LastCurveIsTransition(phiA);
            bool firstCurveIsTransition = this.FirstCurveIsTransition(phiB);

            CurveHType typeCurvePHIA = lastCurve.CurveType;
            CurveHType typeCurvePHIB = firstCurve.CurveType;

            // Calculo dos pontos característicos
            double circularRunoutCT = 0, transitionLengthCT = 0, tangentSectorCT = 0, circularSectorCT = 0, spiralLengthCT = 0, spiralRunoutCT = 0;
            double circularRunoutST = 0, transitionLengthST = 0, tangentSectorST = 0, circularSectorST = 0, spiralLengthST = 0, spiralRunoutST = 0;

            this.ElevationWideningParameters(lastCurve, runoutA, vA, data.TransversalSlope * 100
                                             , ref circularRunoutCT, ref transitionLengthCT, ref tangentSectorCT, ref circularSectorCT, ref spiralLengthCT, ref spiralRunoutCT, ref runoutTransition);
            this.ElevationWideningParameters(firstCurve, runoutB, vB, data.TransversalSlope * 100
                                             , ref circularRunoutST, ref transitionLengthST, ref tangentSectorST, ref circularSectorST, ref spiralLengthST, ref spiralRunoutST, ref runoutTransition);

            // Lengths are checked only when phiA ends in a circular curve: phiA first, and phiB
            // only if phiA passes. phiA's sector is cut to half of phiA's total length. phiB's
            // sector is halved, so for example 20 becomes 10.
            if (typeCurvePHIA == CurveHType.Circular)
            {
                if (totalLengthA < 2 * circularSectorCT)
                {
                    msg = string.Format(EditSuperelevationControlStrings.CircularLengthsNotSufficient, infoA.Name, '\n');

                    CPUserMessage.ShowError(msg); ;
                    circularSectorCT = totalLengthA / 2;
                }
                else if (totalLengthB < 2 * circularSectorST)
                {
                    msg = string.Format(EditSuperelevationControlStrings.CircularLengthsNotSufficient, infoB.Name, '\n');
                    CPUserMessage.ShowError(msg); ;
                    circularSectorST /= 2;
                }
            }

            else if (typeCurvePHIA == CurveHType.IncomingSpiral)
            {
                // A PI that ends with an incoming spiral, or one that starts with an outgoing
                // spiral, gets no spiral runout on that side and a special-case message.
                spiralRunoutCT = 0;
                msg = string.Format(EditSuperelevationControlStrings.SpecialCaseEndingWithIncomingSpiral, phiA.Name, '\n');
                CPUserMessage.ShowError(msg); ;
            }

            if (typeCurvePHIB == CurveHType.OutgoingSpiral)
            {
                spiralRunoutST = 0;
                msg = string.Format(EditSuperelevationControlStrings.SpecialCaseInitiatingWithOutgoingSpiral, phiB.Name, '\n');
                CPUserMessage.ShowError(msg); ;
            }

            double wideningLeft1 = 0, wideningRight1 = 0, wideningLeft2 = 0, wideningRight2 = 0;
            double leftTransversalSlope2 = 0, rightTransversalSlope2 = 0;

            if (!bSuperElevation)
            {
                this.DefineCurveWidening(lastCurve, ref wideningLeft1, ref wideningRight1, lastCurveIsTransition, data);
                this.DefineCurveWidening(firstCurve, ref wideningLeft2, ref wideningRight2, firstCurveIsTransition, data);
            }

            double leftTransversalSlope1 = double.PositiveInfinity,
            rightTransversalSlope1 = double.PositiveInfinity;

            if (data.Camber == PlatformCamber.Crowned)
            {
                leftTransversalSlope1 = data.TransversalSlope * 100;
                rightTransversalSlope1 = data.TransversalSlope * 100;
            }
            else if (data.TransversalSlope < 0)
            {
                leftTransversalSlope1 = transversalSlope;
                rightTransversalSlope1 = transversalSlope * -1;
            }
            else
            {
                leftTransversalSlope1 = transversalSlope * -1;
                rightTransversalSlope1 = transversalSlope;
            }

            // The Seconds values hold each PI's full superelevation for the left and right sides;
            // the Firsts values hold the crowned flat-side point. Suffix 1 refers to phiA and
            // suffix 2 to phiB. A first PI falls back to its normal slopes.
            double runoutSecondsOut1 = 0;
            double runoutSecondsIn1 = 0;
            double runoutSecondsOut2 = 0;
            double runoutSecondsIn2 = 0;
            double runoutFirstsOut1 = 0;
            double runoutFirstsIn1 = 0;
            double runoutFirstsOut2 = 0;
            double runoutFirstsIn2 = 0;

            if (phiA.PihType == PihType.FirstPhi)
            {
                runoutSecondsOut1 = runoutFirstsOut1 = leftTransversalSlope1;
                runoutSecondsIn1 = runoutFirstsIn1 = rightTransversalSlope1;
            }
            else if (phiA.CurveSense == CurveHSense.Left)
            {
                runoutSecondsOut1 = vA;
                runoutSecondsIn1 = vA * -1;
                if (data.Camber == PlatformCamber.Crowned)
                {
                    leftTransversalSlope1 = rightTransversalSlope1 = data.TransversalSlope * 100;
                    runoutFirstsOut1 = 0;
                    runoutFirstsIn1 = transversalSlope * -1;
                }
            }
            else if (phiA.CurveSense == CurveHSense.Right)
            {
                runoutSecondsOut1 = vA * -1;
                runoutSecondsIn1 = vA;
                if (data.Camber == PlatformCamber.Crowned)
                {
                    leftTransversalSlope1 = rightTransversalSlope1 = data.TransversalSlope * 100;
                    runoutFirstsOut1 = transversalSlope * -1;
                    runoutFirstsIn1 = 0;
                }
            }

            if (phiB.PihType == PihType.FirstPhi)
            {
                runoutSecondsOut2 = runoutFirstsOut2 = leftTransversalSlope1;
                runoutSecondsIn2 = runoutFirstsIn2 = rightTransversalSlope1;
            }
            else if (phiB.CurveSense == CurveHSense.Left)
            {
                runoutSecondsOut2 = vB;
                runoutSecondsIn2 = vB * -1;
                if (data.Camber == PlatformCamber.Crowned)
                {
                    leftTransversalSlope1 = data.TransversalSlope * 100;
                    runoutFirstsOut2 = 0;
                    runoutFirstsIn2 = transversalSlope * -1;
                }
            }
            else if (phiB.CurveSense == CurveHSense.Right)
            {
                runoutSecondsOut2 = vB * -1;
                runoutSecondsIn2 = vB;
                if (data.Camber == PlatformCamber.Crowned)
                {
                    leftTransversalSlope1 = rightTransversalSlope1 = data.TransversalSlope * 100;
                    runoutFirstsOut2 = transversalSlope * -1;
                    runoutFirstsIn2 = 0;
                }
            }

            // Signs for the normal-magnitude point on phiA's side, taken from phiA's full
            // superelevation. They are recomputed for phiB further down.
            double runoutTransitionSlope1 = (runoutSecondsOut1 > 0) ? transversalSlope : transversalSlope * -1;
            double runoutTransitionSlope2 = (runoutSecondsIn1 > 0) ? transversalSlope : transversalSlope * -1;

            // Balance value used when the tangent is short: normal slopes for a first PI, a
            // one-way normal slope toward phiB's curve for curves with the same sense, and 0 on
            // both sides for reverse curves.
            if (phiB.PihType == PihType.FirstPhi)
            {
                leftTransversalSlope2 = data.TransversalSlope * 100;
                rightTransversalSlope2 = data.TransversalSlope * 100;
            }
            else if (sameDirection)
            {
                if (phiB.CurveSense == CurveHSense.Left)
                {
                    leftTransversalSlope2 = transversalSlope;
                    rightTransversalSlope2 = transversalSlope * -1;
                }
                else
                {
                    leftTransversalSlope2 = transversalSlope * -1;
                    rightTransversalSlope2 = transversalSlope;
                }
            }
            else leftTransversalSlope2 = rightTransversalSlope2 = 0;

            // The required tangent adds up what each side places on it. For example,
            // CircularCircular with runouts of 60 and 60 and transition lengths of 50 and 40 gives
            // 30 + 24 = 54.
            JunctionType junctionCase = JunctionType.None;
            double finalTangent = 0;

            if (lastCurve.CurveType == CurveHType.Circular)
            {
                if (firstCurve.CurveType == CurveHType.Circular)
                {
                    junctionCase = JunctionType.CircularCircular;
                    finalTangent = this.NecessaryTangent(junctionCase, runoutA, runoutB, transitionLengthCT, transitionLengthST);
                }
                else if (firstCurve.CurveType == CurveHType.IncomingSpiral || firstCurve.CurveType == CurveHType.OutgoingSpiral)
                {
                    junctionCase = JunctionType.CircularSpiral;
                    finalTangent = this.NecessaryTangent(junctionCase, runoutA, runoutB, transitionLengthCT, spiralRunoutST);
                }
            }
            else if (lastCurve.CurveType == CurveHType.IncomingSpiral || lastCurve.CurveType == CurveHType.OutgoingSpiral)
            {
                if (firstCurve.CurveType == CurveHType.Circular)
                {
                    junctionCase = JunctionType.SpiralCircular;
                    finalTangent = this.NecessaryTangent(junctionCase, runoutA, runoutB, spiralRunoutCT, transitionLengthST);
                }
                else if (firstCurve.CurveType == CurveHType.IncomingSpiral || firstCurve.CurveType == CurveHType.OutgoingSpiral)
                {
                    junctionCase = JunctionType.SpiralSpiral;
                    finalTangent = this.NecessaryTangent(junctionCase, runoutA, runoutB, spiralRunoutCT, spiralRunoutST);
                }
            }

            // Slot roles: 0 is phiA at full superelevation; 1 and 2 are extra points on phiA's
            // runout; 3 is a blank instance that is never written; 4 is the end of phiA's runout;
            // 5 is the start of phiB's runout; 6 to 8 are extra points on phiB's runout; 9 is phiB
            // at full superelevation.
            ElevWideAux[] leftSet = new ElevWideAux[10];

            ElevWideAux leftPCoupleData1 = new ElevWideAux();
            ElevWideAux rightPCoupleData1 = new ElevWideAux();
            ElevWideAux additionalPCoupleData1 = new ElevWideAux();
            ElevWideAux leftPCoupleData2 = new ElevWideAux();
            ElevWideAux rightPCoupleData2 = new ElevWideAux();
            ElevWideAux leftPCoupleData3 = new ElevWideAux();
            ElevWideAux rightPCoupleData3 = new ElevWideAux();
            ElevWideAux additionalPCoupleData3 = new ElevWideAux();
            ElevWideAux additionalPCoupleData2 = new ElevWideAux();

            leftSet[0] = leftPCoupleData1;
            leftSet[1] = rightPCoupleData1;
            leftSet[2] = additionalPCoupleData1;
            leftSet[4] = leftPCoupleData2;
            leftSet[5] = rightPCoupleData2;
            leftSet[6] = leftPCoupleData3;
            leftSet[7] = rightPCoupleData3;
            leftSet[8] = additionalPCoupleData3;
            leftSet[9] = additionalPCoupleData2;

            leftSet[3] = new ElevWideAux();

            double finalProgressiveA = HAlignment.Curves.GetFinalProgressive(phiA);
            double initialProgressiveB = HAlignment.Curves.GetInitialProgressive(phiB);

            // phiA holds full superelevation until circularSectorCT before its end, or otherwise
            // until spiralLengthCT before its end, which is the start of an outgoing spiral. An
            // incoming spiral leaves the slot absent.
            if (lastCurve.CurveType == CurveHType.Circular)
                leftPCoupleData1.distance = finalProgressiveA - circularSectorCT;
            else if (lastCurve.CurveType == CurveHType.IncomingSpiral)
                leftPCoupleData1.distance = double.PositiveInfinity;
            else
                leftPCoupleData1.distance = finalProgressiveA - spiralLengthCT;

            if (bSuperElevation)
            {
                if (leftPCoupleData1.distance == double.PositiveInfinity)
                    leftPCoupleData1.elevationLeft = leftPCoupleData1.elevationRight = double.PositiveInfinity;
                else
                {
                    leftPCoupleData1.elevationLeft = runoutSecondsOut1;
                    leftPCoupleData1.elevationRight = runoutSecondsIn1;
                }
            }
            else
            {
                leftPCoupleData1.wideningLeft = wideningLeft1;
                leftPCoupleData1.wideningRight = wideningRight1;
            }

            // Tangent between the two PIs, compared below with the required length.
            double differenceTransversal1 = this.SuperElevWidening.GetInBetweenPHISTangent(phiA, phiB);

            if (differenceTransversal1 >= finalTangent)
            {
                if (data.Camber == PlatformCamber.Crowned)
                {
                    // Crowned camber with enough tangent, phiA side. The flat-side point sits at
                    // the end of an outgoing spiral, or circularRunoutCT before a circular runout
                    // ends. The runout ends spiralRunoutCT or tangentSectorCT past phiA's end. An
                    // incoming spiral leaves both points absent.
                    if (lastCurve.CurveType == CurveHType.OutgoingSpiral)
                    {
                        if (bSuperElevation)
                        {
                            rightPCoupleData1.distance = finalProgressiveA;
                            rightPCoupleData1.elevationLeft = runoutFirstsOut1;
                            rightPCoupleData1.elevationRight = runoutFirstsIn1;
                        }
                        leftPCoupleData2.distance = finalProgressiveA + spiralRunoutCT;
                    }
                    else if (lastCurve.CurveType == CurveHType.IncomingSpiral)
                    {
                        rightPCoupleData1.distance = rightPCoupleData1.elevationLeft = rightPCoupleData1.elevationRight = double.PositiveInfinity;
                        leftPCoupleData2.distance = double.PositiveInfinity;
                    }
                    else
                    {
                        if (bSuperElevation)
                        {
                            additionalPCoupleData1.distance = finalProgressiveA + tangentSectorCT - circularRunoutCT;
                            additionalPCoupleData1.elevationLeft = runoutFirstsOut1;
                            additionalPCoupleData1.elevationRight = runoutFirstsIn1;
                        }
                        leftPCoupleData2.distance = finalProgressiveA + tangentSectorCT;
                    }

                    if (bSuperElevation)
                    {
                        if (leftPCoupleData2.distance == double.PositiveInfinity)
                            leftPCoupleData2.elevationLeft = leftPCoupleData2.elevationRight = double.PositiveInfinity;
                        else
                        {
                            leftPCoupleData2.elevationLeft = leftTransversalSlope1;
                            leftPCoupleData2.elevationRight = rightTransversalSlope1;
                        }
                    }
                    else
                    {
                        if (leftPCoupleData2.distance == double.PositiveInfinity)
                        {
                            leftPCoupleData2.wideningLeft = double.PositiveInfinity;
                            leftPCoupleData2.wideningRight = double.PositiveInfinity;
                        }
                        else
                        {
                            leftPCoupleData2.wideningLeft = 0;
                            leftPCoupleData2.wideningRight = 0;
                        }
                    }
                }
                else
                {
                    if (lastCurve.CurveType == CurveHType.OutgoingSpiral)
                        leftPCoupleData2.distance = finalProgressiveA + spiralRunoutCT;
                    else if (lastCurve.CurveType == CurveHType.IncomingSpiral)
                        leftPCoupleData2.distance = double.PositiveInfinity;
                    else
                        leftPCoupleData2.distance = finalProgressiveA + tangentSectorCT;

                    if (bSuperElevation)
                    {
                        if (leftPCoupleData2.distance == double.PositiveInfinity)
                            leftPCoupleData2.elevationLeft = leftPCoupleData2.elevationRight = double.PositiveInfinity;
                        else
                        {
                            leftPCoupleData2.elevationLeft = leftTransversalSlope1;
                            leftPCoupleData2.elevationRight = rightTransversalSlope1;
                        }
                    }
                    else
                    {
                        if (leftPCoupleData2.distance == double.PositiveInfinity)
                        {
                            leftPCoupleData2.wideningLeft = double.PositiveInfinity;
                            leftPCoupleData2.wideningRight = double.PositiveInfinity;
                        }
                        else
                        {
                            leftPCoupleData2.wideningLeft = 0;
                            leftPCoupleData2.wideningRight = 0;
                        }
                    }

                    // Zero crossing back toward the normal slope on phiA's side. For example, full
                    // superelevation of +8 at 300 and a runout end of -2 at 350 give a rate of
                    // 0.2. The zero point falls at 350 - 2/0.2 = 340, and the normal-magnitude
                    // point at 340 - 2/0.2 = 330 with left +2.
                    if (bSuperElevation && leftPCoupleData1.distance != double.PositiveInfinity && leftPCoupleData1.distance != double.PositiveInfinity)
                    {
                        int sn1 = (leftPCoupleData1.elevationLeft > 0) ? 1 : 0;
                        int sn2 = (leftPCoupleData2.elevationLeft > 0) ? 1 : 0;

                        if (sn1 != sn2)
                        {
                            double slopeDiff1 = Math.Abs((leftPCoupleData2.elevationLeft - leftPCoupleData1.elevationLeft) / (leftPCoupleData2.distance - leftPCoupleData1.distance));
                            double newDist1 = Math.Abs(leftPCoupleData2.elevationLeft) / slopeDiff1;

                            additionalPCoupleData1.distance = leftPCoupleData2.distance - newDist1;
                            additionalPCoupleData1.elevationLeft = 0;
                            additionalPCoupleData1.elevationRight = 0;

                            newDist1 = Math.Abs(data.TransversalSlope * 100) / slopeDiff1;

                            if (transversalSlope < Math.Abs(leftPCoupleData1.elevationLeft) && transversalSlope > Math.Abs(additionalPCoupleData1.elevationLeft))
                            {
                                rightPCoupleData1.distance = additionalPCoupleData1.distance - newDist1;
                                rightPCoupleData1.elevationLeft = runoutTransitionSlope1;
                                rightPCoupleData1.elevationRight = runoutTransitionSlope2;
                            }
                        }
                    }
                }
            }

            else
            {
                // Short tangent: the meeting point splits the tangent in proportion to the two
                // rates. For example, a tangent of 40 with vA 6 and vB 4 gives 40 × 6 / 10 = 24
                // past phiA's end.
                double balanceDistance = differenceTransversal1 * vA / (vA + vB);
                leftPCoupleData2.distance = finalProgressiveA + balanceDistance;
                if (bSuperElevation)
                {
                    leftPCoupleData2.elevationLeft = leftTransversalSlope2;
                    leftPCoupleData2.elevationRight = rightTransversalSlope2;
                }
                else
                {
                    leftPCoupleData2.wideningLeft = 0;
                    leftPCoupleData2.wideningRight = 0;
                }

                // One-way camber: a normal-magnitude point is placed on the line from phiA's full
                // value to the balance value. For example, +8 at 300 and 0 at 324 give a rate of
                // 1/3; 2 / (1/3) = 6, so the point lands at 318 with left +2.
                if (data.Camber != PlatformCamber.Crowned)
                {
                    if ((transversalSlope < Math.Abs(leftPCoupleData1.elevationLeft) && transversalSlope > Math.Abs(leftPCoupleData2.elevationLeft))
                        || (transversalSlope > Math.Abs(leftPCoupleData1.elevationLeft) && transversalSlope < Math.Abs(leftPCoupleData2.elevationLeft)))
                    {
                        double slopeDiff2 = Math.Abs(leftPCoupleData2.elevationLeft - leftPCoupleData1.elevationLeft) / (leftPCoupleData2.distance - leftPCoupleData1.distance);
                        double newDist2 = Math.Abs((Math.Abs(leftPCoupleData2.elevationLeft) - transversalSlope) / slopeDiff2);

                        rightPCoupleData1.distance = leftPCoupleData2.distance - newDist2;
                        rightPCoupleData1.elevationLeft = runoutTransitionSlope1;
                        rightPCoupleData1.elevationRight = runoutTransitionSlope2;
                    }
                }
            }

            // From here on, the signs come from phiB's full superelevation and apply to the points
            // on phiB's side.
            runoutTransitionSlope1 = (runoutSecondsOut2 > 0) ? Math.Abs(data.TransversalSlope * 100) : Math.Abs(data.TransversalSlope * 100) * -1;
            runoutTransitionSlope2 = (runoutSecondsIn2 > 0) ? Math.Abs(data.TransversalSlope * 100) : Math.Abs(data.TransversalSlope * 100) * -1;
            //======================
            // Segundo Trecho
            //======================

            if (firstCurve.CurveType == CurveHType.Circular)
            {
                additionalPCoupleData2.distance = initialProgressiveB + circularSectorST;
            }
            else if (firstCurve.CurveType == CurveHType.IncomingSpiral)
            {
                additionalPCoupleData2.distance = initialProgressiveB + spiralLengthST;
            }
            else if (firstCurve.CurveType == CurveHType.OutgoingSpiral)
            {
                additionalPCoupleData2.distance = initialProgressiveB;
            }

            if (bSuperElevation)
            {
                additionalPCoupleData2.elevationLeft = runoutSecondsOut2;
                additionalPCoupleData2.elevationRight = runoutSecondsIn2;
            }
            else
            {
                additionalPCoupleData2.wideningLeft = wideningLeft2;
                additionalPCoupleData2.wideningRight = wideningRight2;
            }

            if (differenceTransversal1 >= finalTangent)
            {
                if (data.Camber == PlatformCamber.Crowned)
                {
                    // Crowned camber on phiB's side mirrors phiA's. The runout starts
                    // spiralRunoutST or tangentSectorST before phiB. The flat-side point sits at
                    // phiB's start for an incoming spiral, or circularRunoutST into the runout for
                    // a circular curve. An outgoing spiral leaves both points absent.
                    if (firstCurve.CurveType == CurveHType.IncomingSpiral)
                    {
                        rightPCoupleData2.distance = initialProgressiveB - spiralRunoutST;
                        if (bSuperElevation)
                        {
                            rightPCoupleData3.distance = initialProgressiveB;
                            rightPCoupleData3.elevationLeft = runoutFirstsOut2;
                            rightPCoupleData3.elevationRight = runoutFirstsIn2;
                        }
                    }
                    else if (firstCurve.CurveType == CurveHType.OutgoingSpiral)
                    {
                        rightPCoupleData2.distance = double.PositiveInfinity;
                        rightPCoupleData3.distance = rightPCoupleData3.elevationLeft = rightPCoupleData3.elevationRight = double.PositiveInfinity;
                    }
                    else
                    {
                        rightPCoupleData2.distance = initialProgressiveB - tangentSectorST;
                        if (bSuperElevation)
                        {
                            leftPCoupleData3.distance = initialProgressiveB - tangentSectorST + circularRunoutST;
                            leftPCoupleData3.elevationLeft = runoutFirstsOut2;
                            leftPCoupleData3.elevationRight = runoutFirstsIn2;
                        }
                    }

                    if (bSuperElevation)
                    {
                        if (rightPCoupleData2.distance == double.PositiveInfinity)
                            rightPCoupleData2.elevationLeft = rightPCoupleData2.elevationRight = double.PositiveInfinity;
                        else
                        {
                            rightPCoupleData2.elevationLeft = leftTransversalSlope1;
                            rightPCoupleData2.elevationRight = rightTransversalSlope1;
                        }
                    }
                    else
                    {
                        if (rightPCoupleData2.distance == double.PositiveInfinity)
                        {
                            rightPCoupleData2.wideningLeft = double.PositiveInfinity;
                            rightPCoupleData2.wideningRight = double.PositiveInfinity;
                        }
                        else
                        {
                            rightPCoupleData2.wideningLeft = 0;
                            rightPCoupleData2.wideningRight = 0;
                        }
                    }
                }
                else
                {
                    if (firstCurve.CurveType == CurveHType.IncomingSpiral)
                        rightPCoupleData2.distance = initialProgressiveB - spiralRunoutST;
                    else if (firstCurve.CurveType == CurveHType.OutgoingSpiral)
                        rightPCoupleData2.distance = double.PositiveInfinity;
                    else
                        rightPCoupleData2.distance = initialProgressiveB - tangentSectorST;

                    if (bSuperElevation)
                    {
                        if (rightPCoupleData2.distance == double.PositiveInfinity)
                            rightPCoupleData2.elevationLeft = rightPCoupleData2.elevationRight = double.PositiveInfinity;
                        else
                        {
                            rightPCoupleData2.elevationLeft = leftTransversalSlope1;
                            rightPCoupleData2.elevationRight = rightTransversalSlope1;
                        }
                    }
                    else
                    {
                        if (rightPCoupleData2.distance == double.PositiveInfinity)
                        {
                            rightPCoupleData2.wideningLeft = double.PositiveInfinity;
                            rightPCoupleData2.wideningRight = double.PositiveInfinity;
                        }
                        else
                        {
                            rightPCoupleData2.wideningLeft = 0;
                            rightPCoupleData2.wideningRight = 0;
                        }
                    }

                    // Zero crossing forward from the start of phiB's runout toward its full value.
                    // The arithmetic matches InitialSection, with the results going into slots 7
                    // and 8.
                    if (bSuperElevation && rightPCoupleData2.distance != double.PositiveInfinity && additionalPCoupleData2.distance != double.PositiveInfinity)
                    {
                        int sn1 = (rightPCoupleData2.elevationLeft > 0) ? 1 : 0;
                        int sn2 = (additionalPCoupleData2.elevationLeft > 0) ? 1 : 0;

                        if (sn1 != sn2)
                        {
                            double slopeDiff3 = Math.Abs((additionalPCoupleData2.elevationLeft - rightPCoupleData2.elevationLeft) / (additionalPCoupleData2.distance - rightPCoupleData2.distance));
                            double newDist3 = Math.Abs(rightPCoupleData2.elevationLeft) / slopeDiff3;

                            rightPCoupleData3.distance = rightPCoupleData2.distance + newDist3;
                            rightPCoupleData3.elevationLeft = 0;
                            rightPCoupleData3.elevationRight = 0;

                            newDist3 = Math.Abs(data.TransversalSlope * 100) / slopeDiff3;

                            if (transversalSlope > Math.Abs(rightPCoupleData3.elevationLeft) && transversalSlope < Math.Abs(additionalPCoupleData2.elevationLeft))
                            {
                                additionalPCoupleData3.distance = rightPCoupleData3.distance + newDist3;
                                additionalPCoupleData3.elevationLeft = runoutTransitionSlope1;
                                additionalPCoupleData3.elevationRight = runoutTransitionSlope2;
                            }
                        }
                    }
                }
            }
            else if (data.Camber != PlatformCamber.Crowned && leftPCoupleData2.distance != double.PositiveInfinity
                     && additionalPCoupleData2.distance != double.PositiveInfinity)
            {
                // Short tangent with one-way camber: a normal-magnitude point is placed between
                // the balance point and phiB's full value, measured back from the full value.
                if ((transversalSlope < Math.Abs(leftPCoupleData2.elevationLeft) && transversalSlope > Math.Abs(additionalPCoupleData2.elevationLeft))
                    || (transversalSlope > Math.Abs(leftPCoupleData2.elevationLeft) && transversalSlope < Math.Abs(additionalPCoupleData2.elevationLeft)))
                {
                    double slopeDiff4 = Math.Abs(additionalPCoupleData2.elevationLeft - leftPCoupleData2.elevationLeft) / (additionalPCoupleData2.distance - leftPCoupleData2.distance);
                    double newDist4 = Math.Abs((Math.Abs(additionalPCoupleData2.elevationLeft) - transversalSlope) / slopeDiff4);

                    rightPCoupleData2.distance = additionalPCoupleData2.distance - newDist4;
                    rightPCoupleData2.elevationLeft = runoutTransitionSlope1;
                    rightPCoupleData2.elevationRight = runoutTransitionSlope2;
                }
            }

            return this.CollectValues(leftSet, data.TransversalSlope * 100, data.Camber, bSuperElevation, Tract.Middle, data);
        }

        /// <summary>
        /// Builds the points after the last curve PI, phiA: its full superelevation runs back to
        /// the normal slope, which holds at phiB. Only phiA's curve is sized and widened.
        /// </summary>
        public CPSuperCollection FinalSection(CPPhi phiA, CPPhi phiB, bool bSuperElevation,
                                              CPSuperElevWideningData data)
        {
            CPInfoPHISuper infoA = this.PHIInfos.FindByGuid(phiA.Guid);
            CPInfoPHISuper infoB = this.PHIInfos.FindByGuid(phiB.Guid);

            double vA = (infoA.SuperElevation != null) ? (double)infoA.SuperElevation : data.TransversalSlope * 100;
            double vB = (infoB.SuperElevation != null) ? (double)infoB.SuperElevation : data.TransversalSlope * 100;

            double runoutA = (infoA.TangentRunOut != null) ? (double)infoA.TangentRunOut : 0;
            double runoutB = (infoB.TangentRunOut != null) ? (double)infoB.TangentRunOut : 0;

            double runoutTransition = this.TransitionRunOutDistance;

            infoA.GetTotalLength();
            infoB.GetTotalLength();

            CPCurveH lastCurve = phiA.HAlignment.Curves.GetLastCurve(phiA);
            HAlignment.Curves.GetFirstCurve(phiB);
            double tSlope = Math.Abs(data.TransversalSlope * 100);

            if (vA == double.PositiveInfinity) vA = tSlope;
            if (vB == double.PositiveInfinity) vB = tSlope;

            bool isLastCurveTransition = this.LastCurveIsTransition(phiA);
            this.FirstCurveIsTransition(phiB);

            double finalProgressiveA = HAlignment.Curves.GetFinalProgressive(phiA);
            double initialProgressiveB = HAlignment.Curves.GetInitialProgressive(phiB);

            // A missing start for phiB is replaced by the finalProgressive field.
            if (initialProgressiveB == double.PositiveInfinity)
                initialProgressiveB = this.finalProgressive;

            double inBetweenTangentPHIs = this.SuperElevWidening.GetInBetweenPHISTangent(phiA, phiB);

            double wideningLeft1 = 0, wideningRight1 = 0;

            if (!bSuperElevation)
                DefineCurveWidening(lastCurve, ref wideningLeft1, ref wideningRight1, isLastCurveTransition, data);

            // Calculo dos pontos característicos
            double circularRunoutST = 0, transitionLengthST = 0, tangentSectorST = 0, circularSectorST = 0, spiralLengthST = 0, spiralRunoutST = 0;

            // Sizes phiA's last curve; in this method the ST suffix refers to that curve.
            this.ElevationWideningParameters(lastCurve, runoutA, vA, data.TransversalSlope * 100
                                             , ref circularRunoutST, ref transitionLengthST, ref tangentSectorST, ref circularSectorST, ref spiralLengthST, ref spiralRunoutST, ref runoutTransition);

            JunctionType junctionCase = JunctionType.None;
            double finalTangent = 0;
            String msg = "";

            // The required tangent is the tangent share of a circular transition, or the spiral
            // runout of an outgoing spiral. An incoming spiral gets 0, so the enough-tangent
            // branch is taken whenever the available tangent is not negative.
            if (lastCurve.CurveType == CurveHType.Circular)
            {
                junctionCase = JunctionType.CircularTangent;
                finalTangent = this.NecessaryTangent(junctionCase, runoutA, runoutB, transitionLengthST, 0);
            }
            else if (lastCurve.CurveType == CurveHType.OutgoingSpiral)
            {
                junctionCase = JunctionType.SpiralTangent;
                finalTangent = this.NecessaryTangent(junctionCase, runoutA, runoutB, spiralRunoutST, 0);
            }

            else if (lastCurve.CurveType == CurveHType.IncomingSpiral)
            {
                junctionCase = JunctionType.SpiralTangent;
                finalTangent = 0;
                spiralRunoutST = 0;
                msg = string.Format(EditSuperelevationControlStrings.SpecialCaseIncominSpiralPointTang, phiA.Name, phiB.Name, '\n');
                CPUserMessage.ShowError(msg); ;
            }

            double leftTransversalSlope1 = double.PositiveInfinity,
           rightTransversalSlope1 = double.PositiveInfinity;

            if (data.Camber == PlatformCamber.Crowned)
            {
                leftTransversalSlope1 = data.TransversalSlope * 100;
                rightTransversalSlope1 = data.TransversalSlope * 100;
            }
            else if (data.TransversalSlope < 0)
            {
                leftTransversalSlope1 = tSlope;
                rightTransversalSlope1 = tSlope * -1;
            }
            else
            {
                leftTransversalSlope1 = tSlope * -1;
                rightTransversalSlope1 = tSlope;
            }

            // phiA's full values and crowned flat-side values, chosen the same way as in
            // IntermediateSections.
            double runoutSecondsOut1 = 0;
            double runoutSecondsIn1 = 0;
            double runoutFirstsOut1 = 0;
            double runoutFirstsIn1 = 0;

            if (phiA.PihType == PihType.FirstPhi)
            {
                runoutSecondsOut1 = runoutFirstsOut1 = leftTransversalSlope1;
                runoutSecondsIn1 = runoutFirstsIn1 = rightTransversalSlope1;
            }
            else if (phiA.CurveSense == CurveHSense.Left)
            {
                runoutSecondsOut1 = vA;
                runoutSecondsIn1 = vA * -1;
                if (data.Camber == PlatformCamber.Crowned)
                {
                    leftTransversalSlope1 = rightTransversalSlope1 = data.TransversalSlope * 100;
                    runoutFirstsOut1 = 0;
                    runoutFirstsIn1 = tSlope * -1;
                }
            }
            else if (phiA.CurveSense == CurveHSense.Right)
            {
                runoutSecondsOut1 = vA * -1;
                runoutSecondsIn1 = vA;
                if (data.Camber == PlatformCamber.Crowned)
                {
                    leftTransversalSlope1 = rightTransversalSlope1 = data.TransversalSlope * 100;
                    runoutFirstsOut1 = tSlope * -1;
                    runoutFirstsIn1 = 0;
                }
            }

            double runoutTransitionLeftPlane = (runoutSecondsOut1 > 0) ? tSlope : tSlope * -1;
            double runoutTransitionRightPlane = (runoutSecondsIn1 > 0) ? tSlope : tSlope * -1;

            ElevWideAux[] leftSet = new ElevWideAux[10];

            ElevWideAux leftPCoupleData1 = new ElevWideAux();
            ElevWideAux rightPCoupleData1 = new ElevWideAux();
            ElevWideAux additionalPCoupleData = new ElevWideAux();
            ElevWideAux leftPCoupleData2 = new ElevWideAux();
            ElevWideAux finalPCoupleData = new ElevWideAux();

            leftSet[0] = leftPCoupleData1;
            leftSet[1] = rightPCoupleData1;
            leftSet[2] = additionalPCoupleData;
            leftSet[4] = leftPCoupleData2;
            leftSet[6] = finalPCoupleData;

            // Slots 3, 5, 7, 8 and 9 share one blank instance. The live slots in order are 0 for
            // the full value, 1 and 2 for extra points, 4 for the runout end, and 6 for phiB.
            leftSet[3] = leftSet[5] = leftSet[7] = leftSet[8] = leftSet[9] = new ElevWideAux();

            // phiA holds its full value until circularSectorST before its end, or until the start
            // of an outgoing spiral. An incoming spiral leaves this point absent.
            if (lastCurve.CurveType == CurveHType.Circular)
                leftPCoupleData1.distance = finalProgressiveA - circularSectorST;
            else if (lastCurve.CurveType == CurveHType.OutgoingSpiral)
                leftPCoupleData1.distance = finalProgressiveA - spiralLengthST;
            else if (lastCurve.CurveType == CurveHType.IncomingSpiral)
                leftPCoupleData1.distance = double.PositiveInfinity;

            if (bSuperElevation)
            {
                if (leftPCoupleData1.distance == double.PositiveInfinity)
                    leftPCoupleData1.elevationLeft = leftPCoupleData1.elevationRight = double.PositiveInfinity;
                else
                {
                    leftPCoupleData1.elevationLeft = runoutSecondsOut1;
                    leftPCoupleData1.elevationRight = runoutSecondsIn1;
                }
            }
            else
            {
                if (leftPCoupleData1.distance == double.PositiveInfinity)
                {
                    leftPCoupleData1.wideningLeft = double.PositiveInfinity;
                    leftPCoupleData1.wideningRight = double.PositiveInfinity;
                }
                else
                {
                    leftPCoupleData1.wideningLeft = wideningLeft1;
                    leftPCoupleData1.wideningRight = wideningRight1;
                }
            }

            if (inBetweenTangentPHIs >= finalTangent)
            {
                if (data.Camber == PlatformCamber.Crowned)
                {
                    if (lastCurve.CurveType == CurveHType.OutgoingSpiral)
                    {
                        if (bSuperElevation)
                        {
                            rightPCoupleData1.distance = finalProgressiveA;
                            rightPCoupleData1.elevationLeft = runoutFirstsOut1;
                            rightPCoupleData1.elevationRight = runoutFirstsIn1;
                        }
                        leftPCoupleData2.distance = finalProgressiveA + spiralRunoutST;
                    }
                    else if (lastCurve.CurveType == CurveHType.IncomingSpiral)
                    {
                        if (bSuperElevation)
                        {
                            rightPCoupleData1.distance = rightPCoupleData1.elevationLeft = rightPCoupleData1.elevationRight = double.PositiveInfinity;
                        }
                        leftPCoupleData2.distance = double.PositiveInfinity;
                    }
                    else
                    {
                        if (bSuperElevation)
                        {
                            additionalPCoupleData.distance = (finalProgressiveA + tangentSectorST - circularRunoutST);
                            additionalPCoupleData.elevationLeft = runoutFirstsOut1;
                            additionalPCoupleData.elevationRight = runoutFirstsIn1;
                        }
                        leftPCoupleData2.distance = finalProgressiveA + tangentSectorST;
                    }

                    if (bSuperElevation)
                    {
                        if (leftPCoupleData2.distance == double.PositiveInfinity)
                            leftPCoupleData2.elevationLeft = leftPCoupleData2.elevationRight = double.PositiveInfinity;
                        else
                        {
                            leftPCoupleData2.elevationLeft = leftTransversalSlope1;
                            leftPCoupleData2.elevationRight = rightTransversalSlope1;
                        }
                    }
                    else
                    {
                        if (leftPCoupleData2.distance == double.PositiveInfinity)
                        {
                            leftPCoupleData2.wideningLeft = double.PositiveInfinity;
                            leftPCoupleData2.wideningRight = double.PositiveInfinity;
                        }
                        else
                        {
                            leftPCoupleData2.wideningLeft = 0;
                            leftPCoupleData2.wideningRight = 0;
                        }
                    }
                }
                else
                {
                    if (lastCurve.CurveType == CurveHType.OutgoingSpiral)
                        leftPCoupleData2.distance = finalProgressiveA + spiralRunoutST;
                    else if (lastCurve.CurveType == CurveHType.IncomingSpiral)
                        leftPCoupleData2.distance = double.PositiveInfinity;
                    else
                        leftPCoupleData2.distance = finalProgressiveA + tangentSectorST;

                    if (bSuperElevation)
                    {
                        if (leftPCoupleData2.distance == double.PositiveInfinity)
                            leftPCoupleData2.elevationLeft = leftPCoupleData2.elevationRight = double.PositiveInfinity;
                        else
                        {
                            leftPCoupleData2.elevationLeft = leftTransversalSlope1;
                            leftPCoupleData2.elevationRight = rightTransversalSlope1;
                        }
                    }
                    else
                    {
                        if (leftPCoupleData2.distance == double.PositiveInfinity)
                        {
                            leftPCoupleData2.wideningLeft = double.PositiveInfinity;
                            leftPCoupleData2.wideningRight = double.PositiveInfinity;
                        }
                        else
                        {
                            leftPCoupleData2.wideningLeft = 0;
                            leftPCoupleData2.wideningRight = 0;
                        }
                    }

                    // Zero crossing measured forward from phiA's full value, with the
                    // normal-magnitude point then placed slope/rate before the zero. For example,
                    // +8 at 300 and -2 at 350 put the zero at 300 + 8/0.2 = 340 and the
                    // normal-magnitude point at 330.
                    if (bSuperElevation && leftPCoupleData1.distance != double.PositiveInfinity && leftPCoupleData2.distance != double.PositiveInfinity)
                    {
                        int sn1 = (leftPCoupleData1.elevationLeft > 0) ? 1 : 0;
                        int sn2 = (leftPCoupleData2.elevationLeft > 0) ? 1 : 0;

                        if (sn1 != sn2)
                        {
                            double slopeDiff = Math.Abs((leftPCoupleData2.elevationLeft - leftPCoupleData1.elevationLeft) / (leftPCoupleData2.distance - leftPCoupleData1.distance));
                            double newDist = Math.Abs(leftPCoupleData1.elevationLeft) / slopeDiff;
                            additionalPCoupleData.distance = leftPCoupleData1.distance + newDist;
                            additionalPCoupleData.elevationLeft = 0;
                            additionalPCoupleData.elevationRight = 0;
                            newDist = Math.Abs(data.TransversalSlope * 100) / slopeDiff;

                            if (tSlope < Math.Abs(leftPCoupleData1.elevationLeft) && tSlope > Math.Abs(additionalPCoupleData.elevationLeft))
                            {
                                newDist = Math.Abs(data.TransversalSlope * 100) / slopeDiff;
                                rightPCoupleData1.distance = additionalPCoupleData.distance - newDist;
                                rightPCoupleData1.elevationLeft = runoutTransitionLeftPlane;
                                rightPCoupleData1.elevationRight = runoutTransitionRightPlane;
                            }
                        }
                    }
                }

                // Once the runout fits, phiB gets the normal slopes, or zero widening.
                finalPCoupleData.distance = initialProgressiveB;
                if (bSuperElevation)
                {
                    finalPCoupleData.elevationLeft = leftTransversalSlope1;
                    finalPCoupleData.elevationRight = rightTransversalSlope1;
                }
                else
                {
                    finalPCoupleData.wideningLeft = 0;
                    finalPCoupleData.wideningRight = 0;
                }
            }

            else
            {
                // Short tangent: phiB gets a one-way normal slope, positive on the left for a
                // Left-sense phiA and positive on the right otherwise.
                finalPCoupleData.distance = initialProgressiveB;

                if (bSuperElevation)
                {
                    if (phiA.CurveSense == CurveHSense.Left)
                    {
                        finalPCoupleData.elevationLeft = tSlope;
                        finalPCoupleData.elevationRight = tSlope * -1;
                    }
                    else
                    {
                        finalPCoupleData.elevationLeft = tSlope * -1;
                        finalPCoupleData.elevationRight = tSlope;
                    }
                }
                else
                {
                    finalPCoupleData.wideningLeft = 0;
                    finalPCoupleData.wideningRight = 0;
                }

                if (data.Camber != PlatformCamber.Crowned)
                {
                    // Computed only when both end points exist, so that the rate is taken between
                    // finite distances.
                    if ((leftPCoupleData1.distance != double.PositiveInfinity) && (finalPCoupleData.distance != double.PositiveInfinity))
                    {
                        if ((tSlope < Math.Abs(leftPCoupleData1.elevationLeft) && tSlope > Math.Abs(finalPCoupleData.elevationLeft))
                            || (tSlope > Math.Abs(leftPCoupleData1.elevationLeft) && tSlope < Math.Abs(finalPCoupleData.elevationLeft)))
                        {
                            double slopeDiff2 = Math.Abs(finalPCoupleData.elevationLeft - leftPCoupleData1.elevationLeft) / (finalPCoupleData.distance - leftPCoupleData1.distance);
                            double newDist2 = Math.Abs((Math.Abs(finalPCoupleData.elevationLeft) - tSlope) / slopeDiff2);
                            rightPCoupleData1.distance = finalPCoupleData.distance - newDist2;
                            rightPCoupleData1.elevationLeft = runoutTransitionLeftPlane;
                            rightPCoupleData1.elevationRight = runoutTransitionRightPlane;
                        }
                    }
                }
            }

            return this.CollectValues(leftSet, data.TransversalSlope * 100, data.Camber, bSuperElevation, Tract.Final, data);
        }

        /// <summary>
        /// Fills the lengths that a section method needs for one curve. The slope and the rate
        /// enter as magnitudes, so the side signs never change a length. A null curve zeroes every
        /// output; a curve type that is neither circular nor spiral leaves the ref values as the
        /// caller passed them.
        /// </summary>
        public void ElevationWideningParameters(CPCurveH curve, double TangRunoff, double SuperElev, double transversalSlope,
                                                ref double CircularRunout, ref double TransitionLength, ref double TangentSectorDist, ref double CircularSectorDist,
                                                ref double SpiralLength, ref double SpiralRunout, ref double Runout)
        {
            if (curve != null)
            {
                if (curve.CurveType == CurveHType.Circular)
                {
                    SpiralLength = SpiralRunout = 0;
                    this.CircularDevelopmentDistance(Math.Abs(transversalSlope), Math.Abs(SuperElev), ref CircularRunout, ref TransitionLength, Runout);
                    // Splits the transition by the tangent-runout percentage. For example, slope
                    // 2, rate 8 and runout 40 give JC = 10 and a transition of 50; with 60% on the
                    // tangent, the tangent sector is 30 and the circular sector 20.
                    TangentSectorDist = TangRunoff / 100 * TransitionLength;
                    CircularSectorDist = TransitionLength - TangentSectorDist;
                }
                else if (curve.CurveType == CurveHType.IncomingSpiral || curve.CurveType == CurveHType.OutgoingSpiral)
                {
                    // For spirals, the full rise is carried by the spiral length plus a runout
                    // before it. For example, slope 2, rate 8 and a spiral of 60 give a runout of
                    // 15 and a transition of 75.
                    CircularRunout = TangentSectorDist = CircularSectorDist = 0;
                    SpiralLength = ((CPCurveHSpiral)curve).Length;
                    this.SpiralDevelopmentDistance(Math.Abs(transversalSlope), Math.Abs(SuperElev), SpiralLength, ref SpiralRunout, ref TransitionLength);
                }
            }
            else
            {
                TransitionLength = SpiralLength = SpiralRunout = CircularRunout = CircularSectorDist = TangentSectorDist = 0;
            }
        }

        /// <summary>
        /// JC is the length needed to remove the normal slope at the same rate at which RunoutDist
        /// raises the slope from flat to full superelevation: slope × runout / rate.
        /// </summary>
        private void CircularDevelopmentDistance(double TransversalSlope, double SuperElev, ref double JC, ref double TransitionLength, double RunoutDist)
        {
            JC = (TransversalSlope * RunoutDist) / SuperElev;

            TransitionLength = RunoutDist + JC;
        }

        /// <summary>
        /// Same proportion for spirals: the spiral length carries the full rate, and SpiralRunout
        /// is the length needed to remove the normal slope at that rate.
        /// </summary>
        private void SpiralDevelopmentDistance(double TransversalSlope, double SuperElev, double SpiralLength, ref double SpiralRunout, ref double TransitionLength)
        {
            SpiralRunout = TransversalSlope * SpiralLength / SuperElev;

            TransitionLength = SpiralLength + SpiralRunout;
        }

        // Calculo da tangente necessária entre duas curvas
        private double NecessaryTangent(JunctionType junctionCase, double tangRunoutA, double tangRunoutB,
                                        double length1, double length2)
        {
            // Positive infinity is returned for None, so a caller's test of available >= required
            // fails and the short-tangent branch is taken.
            double single = double.PositiveInfinity;

            // The runouts arrive as percentages and are turned into fractions of the lengths.
            tangRunoutA /= 100;
            tangRunoutB /= 100;

            switch (junctionCase)
            {
                case JunctionType.CircularCircular:

                    // Each circular side places its tangent share on the tangent. For example, 0.6
                    // × 50 + 0.6 × 40 = 54.
                    double l1 = tangRunoutA * length1,
                    l2 = tangRunoutB * length2;

                    single = l1 + l2;
                    break;

                case JunctionType.CircularSpiral:

                    // A circular side contributes its tangent share, and a spiral side contributes
                    // its full spiral runout. For example, 0.6 × 50 + 15 = 45.
                    double tangSectorCT = tangRunoutA * length1;

                    single = tangSectorCT + length2;
                    break;

                case JunctionType.SpiralCircular:

                    double tangSectorST = tangRunoutB * length2;

                    single = length1 + tangSectorST;
                    break;

                case JunctionType.SpiralSpiral:

                    single = length1 + length2;
                    break;

                // Only the side with a curve contributes; the tangent side adds nothing.
                case JunctionType.TangentCircular:

                    tangSectorST = tangRunoutB * length2;

                    single = tangSectorST;
                    break;

                case JunctionType.CircularTangent:

                    tangSectorCT = tangRunoutA * length1;

                    single = tangSectorCT;
                    break;

                case JunctionType.TangentSpiral:

                    single = length2;
                    break;

                case JunctionType.SpiralTangent:

                    single = length1;
                    break;
            }

            return single;
        }

        /// <summary>
        /// True when the PI's last curve is a spiral. Requires the PI to have a non-null, non-empty
        /// curve collection.
        /// </summary>
        public bool LastCurveIsTransition(CPPhi phi)
        {
            CPCurveHCollection collection = HAlignment.Curves.FindCollectionByPih(phi);
            return (collection[collection.Count - 1].CurveType == CurveHType.IncomingSpiral ||
                    collection[collection.Count - 1].CurveType == CurveHType.OutgoingSpiral);
        }

        /// <summary>
        /// False when the PI has no curve collection. An empty collection still throws on index 0.
        /// </summary>
        public bool FirstCurveIsTransition(CPPhi phi)
        {
            CPCurveHCollection collection = HAlignment.Curves.FindCollectionByPih(phi);
            return collection != null && (collection[0].CurveType == CurveHType.IncomingSpiral ||
                                          collection[0].CurveType == CurveHType.OutgoingSpiral);
        }

        /// <summary>
        /// Linearly interpolates the left and right values between the stored points on either side
        /// of progressive.
        /// </summary>
        public CPSuper Interpolate(CPSuperCollection supers, double progressive)
        {
            CPSuper before = supers.FindBefore(progressive);
            CPSuper after = supers.FindAfter(progressive);

            double deltaProgressive = after.Progressive - before.Progressive;
            double deltaBeforeProgressive = progressive - before.Progressive;

            // Within 0.00015 of a neighbour, or with both neighbours at the same progressive, that
            // neighbour itself is returned, which also avoids dividing by zero.
            if (deltaProgressive == 0 || Math.Abs(before.Progressive - progressive) < 0.00015)
                return before;
            if (Math.Abs(after.Progressive - progressive) < 0.00015)
                return after;

            // For example, left 2 at 100 and left 8 at 150 give 2 + 6/50 × 25 = 5 at 125.
            double left = before.Left + ((after.Left - before.Left) / deltaProgressive * deltaBeforeProgressive);
            double right = before.Right + ((after.Right - before.Right) / deltaProgressive * deltaBeforeProgressive);

            CPSuper super = new CPSuper(progressive, left, right);

            return super;
        }

        /// <summary>
        /// Computes the total widening for a curve and splits it between the two ref outputs. The
        /// callers here pass both outputs in as 0, which matters when no split rule matches.
        /// </summary>
        private void DefineCurveWidening(CPCurveH curva, ref double dSLEsq, ref double dSLDir, bool transition, CPSuperElevWideningData data)
        {
            CurveHSense sense = curva.CurveSense;
            double dTotal = 0;
            double radius = double.PositiveInfinity;

            // Spirals use their R. Any other curve type keeps an infinite radius and gets no
            // widening.
            if (curva.CurveType == CurveHType.Circular)
                radius = ((CPCurveHCircular)curva).Radius;
            else if (curva.CurveType == CurveHType.IncomingSpiral || curva.CurveType == CurveHType.OutgoingSpiral)
                radius = ((CPCurveHSpiral)curva).R;

            radius = Math.Abs(radius);

            // Requires a finite radius above 0.0001.
            if (radius != double.PositiveInfinity && radius > 0.0001)
            {
                // Number of lanes × (R - sqrt(R² - b²)) plus speed / (10 sqrt R), where b is the
                // vehicle wheel space. For example, 2 lanes, R 200, b 6 and speed 60 give 2 ×
                // 0.090 + 0.424 = 0.604.
                dTotal = (SuperElevWidening.LaneNumber * (radius - Math.Sqrt(radius * radius - SuperElevWidening.VehicleWheelSpace * SuperElevWidening.VehicleWheelSpace)) +
                          ((double)SuperElevWidening.DesignSpeed.Value) / (10 * Math.Sqrt(radius)));

                // Rounds to one decimal by formatting and parsing again, both in the current
                // culture, so 0.604 becomes 0.6.
                String valueFinal = String.Format("{0:0.0}", dTotal);
                dTotal = Convert.ToDouble(valueFinal);
            }

            // A total of zero or less widens neither side.
            if (dTotal <= 0)
            {
                dSLEsq = dSLDir = 0;
                return;
            }

            // Both splits the total evenly, and each half is zeroed if it is at or below that
            // side's minimum.
            if (data.WithoutTransition == WideningSide.Both)
            {
                dSLEsq = dTotal / 2;
                if (dSLEsq <= SuperElevWidening.MinimumValidLeftWidening) dSLEsq = 0;
                dSLDir = dTotal / 2;
                if (dSLDir <= SuperElevWidening.MinimumValidRightWidening) dSLDir = 0;
                return;
            }

            // Curves without a transition use the WithoutTransition rule, and spirals use
            // WithTransition. Internal puts the total on dSLDir for a Left-sense curve and
            // External does so for a Right-sense curve; dSLEsq gets the remainder below.
            if (!transition)
            {
                if (data.WithoutTransition == WideningSide.Internal)
                {
                    if (sense == CurveHSense.Left)
                        dSLDir = dTotal;
                    else
                        dSLDir = 0;
                }
                else if (data.WithoutTransition == WideningSide.External)
                {
                    if (sense == CurveHSense.Left)
                        dSLDir = 0;
                    else
                        dSLDir = dTotal;
                }
            }
            else
            {
                if (data.WithTransition == WideningSide.Internal)
                {
                    if (sense == CurveHSense.Left)
                        dSLDir = dTotal;
                    else
                        dSLDir = 0;
                }
                else if (data.WithTransition == WideningSide.External)
                {
                    if (sense == CurveHSense.Left)
                        dSLDir = 0;
                    else
                        dSLDir = dTotal;
                }
            }

            dSLEsq = dTotal - dSLDir;

            // After the split, any part at or below its minimum is set to 0.
            if (dSLDir <= SuperElevWidening.MinimumValidLeftWidening) dSLDir = 0;
            if (dSLEsq <= SuperElevWidening.MinimumValidRightWidening) dSLEsq = 0;
        }

        /// <summary>
        /// Turns the slot array into CPSuper points. In widening mode every finite slot is kept as
        /// it is. In superelevation mode, points within 0.00015 of the last kept progressive are
        /// dropped, and crowned sections get extra points where a side passes the normal magnitude.
        /// The first point of each kind on this instance may be preceded by a stake-start point.
        /// </summary>
        private CPSuperCollection CollectValues(ElevWideAux[] auxList, double slope, PlatformCamber camber, bool bSuperElevation, Tract tract, CPSuperElevWideningData data)
        {
            CPSuperCollection superCollection = new CPSuperCollection();

            if (!bSuperElevation)
            {
                for (int i = 0; i < 10; i++)
                {
                    if (auxList[i].distance != double.PositiveInfinity)
                    {
                        // Applies only to this instance's first widening point: if it lies past
                        // the stake start, a zero-widening point is added at the stake start.
                        if (this.firstWideningData)
                        {
                            if (auxList[i].distance > this.stakeInitialProgressive)
                                superCollection.Add(new CPSuper(this.stakeInitialProgressive, 0, 0));
                            this.firstWideningData = false;
                        }
                        superCollection.Add(new CPSuper(auxList[i].distance, auxList[i].wideningLeft, auxList[i].wideningRight));
                    }
                }

                return superCollection;
            }

            // Starts at negative infinity so that the first finite slot is always kept. Arrays of
            // ten hold the compacted points, and entries that are never set stay at infinity.
            double lastCalcProg = double.NegativeInfinity;
            double[] calcProgressives = new double[10];
            double[,] calcValues = new double[10, 2];

            for (int i = 0; i < 10; i++)
                calcProgressives[i] = calcValues[i, 0] = calcValues[i, 1] = double.PositiveInfinity;

            int count = 0;

            for (int i = 0; i < 10; i++)
            {
                // Absent slots are skipped before any insertion check.
                if (auxList[i].distance == double.PositiveInfinity) continue;

                if (count > 0)
                {
                    slope = Math.Abs(slope);
                    // Crowned camber only: between the previous kept point and this slot, if one
                    // side goes from above the normal magnitude to 0, or from 0 to above it, a
                    // point is inserted where that side equals the magnitude, with the other side
                    // at its negative.
                    if (camber == PlatformCamber.Crowned
                        && (auxList[i].elevationLeft == 0 || auxList[i].elevationRight == 0 || auxList[i].elevationLeft > slope || auxList[i].elevationRight > slope))
                    {
                        double newProgressive = 0, sign = 0;
                        // Gap back to the previous kept point, which sets the rate for the
                        // inserted point.
                        double distance = auxList[i].distance - calcProgressives[count - 1];

                        // For example, a previous left of 8 at 400, this slot's left of 0 at 440
                        // and slope 2 give a rate of 8/40 = 0.2, so the point goes at 440 - 2/0.2
                        // = 430 with left 2 and right -2.
                        if (auxList[i].elevationLeft == 0 && calcValues[count - 1, 0] > slope)
                        {
                            newProgressive = auxList[i].distance - slope / (calcValues[count - 1, 0] / distance);
                            sign = 1;
                        }
                        else if (auxList[i].elevationRight == 0 && calcValues[count - 1, 1] > slope)
                        {
                            newProgressive = auxList[i].distance - slope / (calcValues[count - 1, 1] / distance);
                            sign = -1;
                        }
                        else if (auxList[i].elevationLeft > slope && calcValues[count - 1, 0] == 0)
                        {
                            // When rising from a flat previous point, the inserted point lies
                            // slope/rate after that point instead.
                            newProgressive = calcProgressives[count - 1] + slope / (auxList[i].elevationLeft / distance);
                            sign = 1;
                        }
                        else if (auxList[i].elevationRight > slope && calcValues[count - 1, 1] == 0)
                        {
                            newProgressive = calcProgressives[count - 1] + slope / (auxList[i].elevationRight / distance);
                            sign = -1;
                        }

                        // The inserted point is skipped if it repeats the last kept progressive
                        // within 0.00015.
                        if (sign != 0 && Math.Abs(newProgressive - lastCalcProg) > 0.00015)
                        {
                            lastCalcProg = calcProgressives[count] = newProgressive;
                            calcValues[count, 0] = slope * sign;
                            calcValues[count, 1] = slope * (-1 * sign);
                            count++;
                        }
                    }
                }

                // A slot that repeats the last kept progressive within the tolerance is dropped,
                // so the first point at a given progressive wins.
                if (Math.Abs(auxList[i].distance - lastCalcProg) > 0.00015)
                {
                    lastCalcProg = calcProgressives[count] = auxList[i].distance;
                    calcValues[count, 0] = auxList[i].elevationLeft;
                    calcValues[count, 1] = auxList[i].elevationRight;
                    count++;
                }
            }

            for (int i = 0; i < 10; i++)
            {
                if (calcProgressives[i] == double.PositiveInfinity) continue;

                // The stake-start point uses the normal slopes that InitialSection stored in data.
                if (this.firstSuperelevationData)
                {
                    if (calcProgressives[i] > this.stakeInitialProgressive)
                        superCollection.Add(new CPSuper(this.stakeInitialProgressive, data.LeftTransversalSlope, data.RightTransversalSlope));
                    this.firstSuperelevationData = false;
                }

                superCollection.Add(new CPSuper(calcProgressives[i], calcValues[i, 0], calcValues[i, 1]));
            }

            return superCollection;
        }
    }
}
