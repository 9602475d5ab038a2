/*
 * Converts a legacy vertical alignment, reached through native pointers, into the newer vertical
 * alignment model. Pivs and vertical curves are read from legacy arrays, dispatched on their Tipo
 * code to a type-specific conversion, completed by a shared fill step and appended to a target
 * collection. Superelevation and widening tables are copied onto the current horizontal alignment,
 * and their stake strings are parsed with the notation and interval fields. The instance fields
 * act as shared state: every new object is tied to currentValignment, and the superelevation step
 * needs legacyValignment and currentHalignment to be set first.
 */
using SysaNix;
using TortaTix;
using TortaTix.BasicObjects;
using TortaTix.Roads.VerticalAlignment;
using TortaTix.Roads.Super;
using TortaTix.Roads.HorizontalAlignment;

namespace Bentley.topoGRAPH.Tg98Converter
{
    public partial class ConvertVAlignment : LegacyConverter<CoordinateInfo>
    {
        /// <summary>
        /// Owner passed to every piv and curve created here; the constructor gives it an alignment
        /// with a null first argument and empty names, so it is not null after construction.
        /// </summary>
        public CPVAlignment currentValignment;
        public unsafe CTgGradeDoc* legacyValignment;
        public CPHAlignment currentHalignment;
        private unsafe CTgEstaqDoc* legacyHalignment;
        /// <summary>
        /// Stake notation and interval that CPStakeFormatter.Parse uses to turn legacy stake text
        /// into a numeric stake value; set them before converting superelevations, otherwise their
        /// default values are used.
        /// </summary>
        private StakingNotation notation;
        private double interval;

        public ConvertVAlignment()
        {
            string nullstr = "";
            this.currentValignment = new CPVAlignment(null, nullstr, nullstr);
        }

        //Begin conversion methods
        public unsafe void ConvertPivs(CTgVerticeVerticalArray* legacyPivs, CPPivCollection newPivs)
        {
            CPPiv currentPiv = null;
            if (newPivs == null)
                newPivs = new CPPivCollection(this.currentValignment);

            if (legacyPivs != null)
            {
                if (legacyPivs->Count != 0)
                {
                    // Items are fetched by index through GetItemPtr, converted with ConvertPiv and
                    // appended in legacy order; a null or empty array adds nothing.
                    for (int i = 0; i < legacyPivs->Count; i++)
                    {
                        CTgVerticeVertical* legacyPiv = legacyPivs->GetItemPtr(i);
                        if (legacyPiv != null)
                            currentPiv = this.ConvertPiv(legacyPiv);
                        if (currentPiv != null)
                            newPivs.Add(currentPiv);
                    }
                }
            }
        }

        public unsafe void ConvertCurvesV(CTgCurvaVerticalArray* legacyCurves, CPCurveVCollection newCurves)
        {
            CPCurveV curveV = null;
            if (newCurves == null)
                newCurves = new CPCurveVCollection(this.currentValignment);

            if (legacyCurves != null)
            {
                if (legacyCurves->Count != 0)
                {
                    // Same walk as ConvertPivs, but each item is converted with ConvertCurveV; a
                    // null or empty array adds nothing to newCurves.
                    for (int i = 0; i < legacyCurves->Count; i++)
                    {
                        CTgCurvaVertical* legacyCurve = legacyCurves->GetItemPtr(i);
                        if (legacyCurve != null)
                            curveV = this.ConvertCurveV(legacyCurve);
                        if (curveV != null)
                            newCurves.Add(curveV);
                    }
                }
            }
        }

        public unsafe void ConvertSuperElevationWidening()
        {
            string sName = string.Empty;
            // Reads Stakeouts[0], so the horizontal alignment needs at least one stakeout before
            // this runs.
            CPStakeCollection stakeBegin = currentHalignment.Stakeouts[0].GetStakes();

            // ArredondaGreide is called on the legacy document before any of its superelevation
            // arrays are read.
            this.legacyValignment->ArredondaGreide();
            CTgSuperElevLargArray* superElevLdRight, superElevRdRight, superElevLdLeft, superElevRdLeft;

            // As the calls below pair them, the Grande arrays feed the left carriageway and the
            // Pequena arrays the right; Ld arrays become superelevations and Rd arrays become
            // widenings.
            superElevLdLeft = this.legacyValignment->EstaqueSupLdGrande;
            superElevRdLeft = this.legacyValignment->EstaqueSupRdGrande;
            superElevLdRight = this.legacyValignment->EstaqueSupLdPequena;
            superElevRdRight = this.legacyValignment->EstaqueSupRdPequena;

            // All four target collections are replaced with new empty ones, so calling this again
            // rebuilds them instead of appending to them.
            currentHalignment.SuperElevWidening.LeftCWData.Superelevations = new CPSuperCollection();
            currentHalignment.SuperElevWidening.RightCWData.Superelevations = new CPSuperCollection();
            currentHalignment.SuperElevWidening.LeftCWData.Widenings = new CPSuperCollection();
            currentHalignment.SuperElevWidening.RightCWData.Widenings = new CPSuperCollection();

            this.ConvertSuperWideningElements(this.currentHalignment.SuperElevWidening.LeftCWData.Superelevations, superElevLdLeft);
            this.ConvertSuperWideningElements(this.currentHalignment.SuperElevWidening.RightCWData.Superelevations, superElevLdRight);

            this.ConvertSuperWideningElements(this.currentHalignment.SuperElevWidening.LeftCWData.Widenings, superElevRdLeft);
            this.ConvertSuperWideningElements(this.currentHalignment.SuperElevWidening.RightCWData.Widenings, superElevRdRight);
        }

        /// <summary>
        /// Converts a legacy Piv to a CPPiv
        /// </summary>
        public unsafe CPPiv ConvertPiv(CTgVerticeVertical* legacyPiv)
        {
            CPPiv newPiv = null;
            // Tipo selects the piv shape. Stakeout and point become point pivs, end-point and
            // circular become circular pivs, the four single-parameter parabola types share one
            // conversion, and left/right parabolas become compound ones.
            switch (legacyPiv->Tipo)
            {
                case (short)PlacementType.Stakeout:
                case (short)PlacementType.Point:
                    newPiv = this.ConvertPivPoint(legacyPiv);
                    break;
                case (short)PlacementType.EndPoint:
                case (short)PlacementType.Circular:
                    newPiv = this.ConvertPivCircular(legacyPiv);
                    break;
                case (short)PlacementType.ParabolaByKValue:
                case (short)PlacementType.ParabolaByLength:
                case (short)PlacementType.ParabolaByRadius:
                case (short)PlacementType.ParabolaBy2LLT:
                    newPiv = this.ConvertPivParabola(legacyPiv);
                    break;
                case (short)PlacementType.ParabolaByLeftRight:
                    newPiv = this.ConvertPivCompParabola( legacyPiv );
                    break;
            }

            // A Tipo that matches no case leaves newPiv null; that null is still passed to
            // FillPivMainValues and returned to the caller.
            this.FillPivMainValues(newPiv, legacyPiv);
            return newPiv;
        }

        /// <summary>
        /// Converts a legacy piv(of type parabolic) to a new CPPiv of type parabolic
        /// </summary>
        public unsafe CPPivParabola ConvertPivParabola(CTgVerticeVertical* legacyCurve)
        {
            CPPivParabola newPiv = new CPPivParabola(PivType.Parabola, this.currentValignment);

            // The legacy type decides which stored field becomes Value. For example, a
            // ParabolaByLength piv gets ParameterType HorizontalLength and takes Value from
            // Length, while ParabolaBy2LLT and any unlisted type use the K value.
            switch (legacyCurve->Tipo)
            {
                case (short)(PlacementType.ParabolaByKValue):
                    newPiv.ParameterType = ParabolaParamType.KValue;
                    newPiv.Value = Common.GetValue(legacyCurve->K);
                    break;
                case ((short)PlacementType.ParabolaByLength):
                    newPiv.ParameterType = ParabolaParamType.HorizontalLength;
                    newPiv.Value = Common.GetValue(legacyCurve->Length);
                    break;
                case ((short)PlacementType.ParabolaByRadius):
                    newPiv.ParameterType = ParabolaParamType.Radius;
                    newPiv.Value = Common.GetValue(legacyCurve->RadVert);
                    break;
                case ((short)PlacementType.ParabolaBy2LLT):
                    newPiv.ParameterType = ParabolaParamType.KValue;
                    newPiv.Value = Common.GetValue(legacyCurve->K);
                    break;
                default:
                    newPiv.ParameterType = ParabolaParamType.KValue;
                    newPiv.Value = Common.GetValue(legacyCurve->K);
                    break;
            }

            return newPiv;

        }

        public unsafe CPPivCompParabola ConvertPivCompParabola(CTgVerticeVertical* legacyCurve)
        {
            // Only L1 and L2 are copied here; FillPivMainValues runs afterwards in ConvertPiv.
            CPPivCompParabola newPiv = new CPPivCompParabola(this.currentValignment);
            newPiv.L1 = Common.GetValue(legacyCurve->L1);
            newPiv.L2 = Common.GetValue(legacyCurve->L2);

            return newPiv;
        }

        /// <summary>
        /// Converts a legacy piv(of type Circular) to a new CPPiv of type Circular 
        /// </summary>
        public unsafe CPPivCircular ConvertPivCircular(CTgVerticeVertical* legacyPiv)
        {
            // RadVert and K go to the constructor; ParameterType and Value are then overwritten,
            // depending on whether Tipo is EndPoint.
            CPPivCircular newPiv = new CPPivCircular(Common.GetValue(legacyPiv->RadVert), Common.GetValue(legacyPiv->K), this.currentValignment);

            if (legacyPiv->Tipo == (short)PlacementType.EndPoint)
            {
                newPiv.ParameterType = CircularPivParameterType.Radius;
                newPiv.Value = Common.GetValue(legacyPiv->Length);
            }
            else
            {
                newPiv.ParameterType = CircularPivParameterType.Length;
                newPiv.Value = Common.GetValue(legacyPiv->RadVert);
            }

            return newPiv;
        }

        /// <summary>
        /// Converts a legacy curve ( VPrumo ) to a CPCurveV
        /// </summary>
        public unsafe CPCurveV ConvertCurveV(CTgCurvaVertical* legacyCurve)
        {
            CPCurveV newCurve = null;
            // Tipo is compared against CurveVType values, and the literal case 3 goes to the
            // end-point conversion. An unmatched type yields null, which is still passed to
            // FillCurveVMainValues and returned.
            switch (legacyCurve->Tipo)
            {
                case (int)CurveVType.Gradient:
                    newCurve = this.ConvertCurveVGradient(legacyCurve);
                    break;
                case (int)CurveVType.Parabola:
                    newCurve = this.ConvertCurveVParabola(legacyCurve);
                    break;
                case (int)CurveVType.Circular:
                    newCurve = this.ConvertCurveVCircular(legacyCurve);
                    break;
                case 3:
                    newCurve = this.ConvertCurveVEndPoint(legacyCurve);
                    break;
            }
            this.FillCurveVMainValues(newCurve, legacyCurve);
            return newCurve;

        }

        /// <summary>
        /// Converts a legacy curveV(end point) to a new CPCurveVEndPoint
        /// </summary>
        public unsafe CPCurveVEndPoint ConvertCurveVEndPoint(CTgCurvaVertical* legacyCurve)
        {
            // Uses only the start stake, the start elevation and GrAbs; no final grade is read.
            return new CPCurveVEndPoint(Common.GetValue(legacyCurve->StakAbsI), Common.GetValue(legacyCurve->AltAbsI), Common.GetValue(legacyCurve->GrAbs), this.currentValignment);
        }

        /// <summary>
        /// Converts a legacy curveV(circular) to a new CPCurveVCircular
        /// </summary>
        public unsafe CPCurveVCircular ConvertCurveVCircular(CTgCurvaVertical* legacyCurve)
        {
            // Besides the start stake, the elevation and both grades, the circular form takes
            // TVert, RadVertCurvVert and Exterior from the legacy curve.
            return new CPCurveVCircular(Common.GetValue(legacyCurve->StakAbsI), Common.GetValue(legacyCurve->AltAbsI),
                   Common.GetValue(legacyCurve->GrAbs), Common.GetValue(legacyCurve->GrAbsF), Common.GetValue(legacyCurve->TVert),
                   Common.GetValue(legacyCurve->RadVertCurvVert), Common.GetValue(legacyCurve->Exterior), this.currentValignment);
        }

        /// <summary>
        /// Converts a legacy curveV (parabolavertical) to a new CPCurveVParabola
        /// </summary>
        public unsafe CPCurveVParabola ConvertCurveVParabola(CTgCurvaVertical* legacyCurve)
        {
            // The legacy Length is always wrapped as a HorizontalLength parameter for the new
            // parabola.
            CPParabolaParam TParam = new CPParabolaParam(ParabolaParamType.HorizontalLength, Common.GetValue(legacyCurve->Length));
            return new CPCurveVParabola(Common.GetValue(legacyCurve->StakAbsI), Common.GetValue(legacyCurve->AltAbsI),
                Common.GetValue(legacyCurve->GrAbs), Common.GetValue(legacyCurve->GrAbsF), TParam, this.currentValignment);
        }

        /// <summary>
        /// Converts a legacy curveV(gradienttype) to a new CPCurveVGradient
        /// </summary>
        public unsafe CPCurveVGradient ConvertCurveVGradient(CTgCurvaVertical* legacyCurve)
        {
            // Here GrAbsF comes before GrAbs, the reverse of the order in the parabola and
            // circular conversions, so check the CPCurveVGradient constructor before reordering.
            return new CPCurveVGradient(Common.GetValue(legacyCurve->StakAbsI), Common.GetValue(legacyCurve->AltAbsI),
                Common.GetValue(legacyCurve->GrAbsF), Common.GetValue(legacyCurve->GrAbs), this.currentValignment);
        }
        #region Pivs/CurvasV Tools

        /// <summary>
        /// Expects a non-null legacy array. Each item's Estaq text is parsed to a stake value with
        /// the notation and interval fields, paired with ValorSE and ValorAMS in a new CPSuper, and
        /// appended to destinyCol in legacy order.
        /// </summary>
        private unsafe void ConvertSuperWideningElements(CPSuperCollection destinyCol, CTgSuperElevLargArray* legacyElements)
        {
            string sName = string.Empty;

            for (int i = 0; i < legacyElements->Count; i++)
            {
                CTgSuperElevLarg* legacySuperElev = legacyElements->GetItemPtr(i);
                double stakeValue = CPStakeFormatter.Parse(new string(legacySuperElev->Estaq), this.notation, this.interval);

                CPSuper currentSuper = new CPSuper(stakeValue, Common.GetValue(legacySuperElev->ValorSE), Common.GetValue(legacySuperElev->ValorAMS));
                destinyCol.Add(currentSuper);
            }
        }

        #endregion
    }
}
