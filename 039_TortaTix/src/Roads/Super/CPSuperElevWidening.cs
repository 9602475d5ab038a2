/*
 * Computes superelevation and widening values along a horizontal alignment and writes them onto
 * the stakes of a vertical alignment's stakeout. GetPhiInfo first turns the alignment's PHIs and
 * their curve collections into PHIInfos entries holding radii and curve lengths. The two public
 * distribution methods split the template sequence into runs of one template. For each run they
 * walk the stakes, interpolate the chosen carriageway's table (linear or parabolic for
 * superelevation, linear for widening) and store the result under the vertical alignment's Guid.
 * After each superelevation value is stored, the platform's superelevated heights and point E
 * displacement are derived from it, and all settings and both tables are written and read back in
 * one fixed binary order.
 */
using System;
using System.IO;

using TortaTix.Point;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Roads.VerticalAlignment;
using TortaTix.Roads.Sections.Template;

using OpenTK;

namespace TortaTix.Roads.Super
{
    /// <summary>
    /// Holds the design settings and the left and right carriageway tables that the calculation
    /// methods read; the carriageway side shown by the vertical alignment decides which table a
    /// call uses.
    /// </summary>
    public class CPSuperElevWidening : SysaNix.CPNameable
    {
        /// <summary>
        /// Starts with an empty PHI list, two lanes, no design speed, empty tables for both
        /// carriageways, a wheel space of positive infinity and zero minimum widenings.
        /// </summary>
        public CPSuperElevWidening(TortaTix.Roads.HorizontalAlignment.CPHAlignment hAlign)
            : base(SysaNix.ObjectType.Geometric,"","",1)
        {
            this.HAlignment = hAlign;
            this.PHIInfos = new CPInfoPHISuperCollection();
            this.LaneNumber = 2;
            this.DesignSpeed = new Double?();
            this.LeftCWData = new CPSuperElevWideningData();
            this.RightCWData = new CPSuperElevWideningData();
            this.VehicleWheelSpace = Double.PositiveInfinity;
            this.MinimumValidLeftWidening = 0;
            this.MinimumValidRightWidening = 0;
        }
        /// <summary>
        /// HAlignment and PHIInfos are assigned directly from oSeW, unlike the two carriageway
        /// tables, which are passed through the CPSuperElevWideningData copy constructor.
        /// </summary>
        public CPSuperElevWidening(TortaTix.Roads.Super.CPSuperElevWidening oSeW)
            : base(SysaNix.ObjectType.Geometric, "", "",1)
        {
            this.HAlignment = oSeW.HAlignment;
            this.PHIInfos = oSeW.PHIInfos;
            this.DesignSpeed = oSeW.DesignSpeed;
            this.LaneNumber = oSeW.LaneNumber;
            this.LeftCWData = new CPSuperElevWideningData(oSeW.LeftCWData);
            this.RightCWData = new CPSuperElevWideningData(oSeW.RightCWData);
            this.VehicleWheelSpace = oSeW.VehicleWheelSpace;
            this.MinimumValidLeftWidening = oSeW.MinimumValidLeftWidening;
            this.MinimumValidRightWidening = oSeW.MinimumValidRightWidening;
        }

        /// <summary>
        /// Source of PHIs, curves and the dual-carriageway flag; it must be set before GetPhiInfo,
        /// GetFinalProgressive, GetInBetweenPHISTangent or SerializeOut run.
        /// </summary>
        public CPHAlignment HAlignment { get; set; }
        /// <summary>
        /// Once GetPhiInfo has filled it, it holds one entry per PHI of HAlignment in the same
        /// order; any non-empty list is taken as already built.
        /// </summary>
        public CPInfoPHISuperCollection PHIInfos { get; set; }
        /// <summary>
        /// Null means no design speed; SerializeOut stores null as positive infinity and
        /// SerializeIn maps that value back to null.
        /// </summary>
        public Double? DesignSpeed { get; set; }
        public Int32 LaneNumber { get; set; }
        /// <summary>
        /// Defaults to positive infinity and is persisted as a plain double.
        /// </summary>
        public Double VehicleWheelSpace { get; set; }
        public Double MinimumValidLeftWidening { get; set; }
        public Double MinimumValidRightWidening { get; set; }
        /// <summary>
        /// Table for the left carriageway; the distribution, height and point E methods pick
        /// LeftCWData or RightCWData from the view carriageway side.
        /// </summary>
        public CPSuperElevWideningData LeftCWData { get; set; }
        /// <summary>
        /// Written to the stream only when HAlignment is a dual carriageway; otherwise SerializeIn
        /// leaves a freshly constructed empty instance here.
        /// </summary>
        public CPSuperElevWideningData RightCWData { get; set; }

        /// <summary>
        /// Builds PHIInfos from HAlignment.Phis, one entry per PHI, recording name, Guid, type and
        /// curve sense, and from the PHI's curve collection up to two radii and a list of curve
        /// lengths in collection order. It returns true at once when the list already has entries,
        /// so it builds only once; clear PHIInfos to rebuild it. Any exception is shown to the user
        /// and turns into false.
        /// </summary>
        public Boolean GetPhiInfo()
        {
            if (this.PHIInfos.Count > 0)
                return true;

            try
            {
                Int32 count = 0;
                foreach (CPPhi phi in this.HAlignment.Phis)
                {
                    // The entry is added before its fields are set, so every PHI gets an entry at
                    // the same position as in Phis even when no branch below fills radius or
                    // lengths.
                    CPInfoPHISuper phiSuper = new CPInfoPHISuper();
                    this.PHIInfos.Add(phiSuper);

                    phiSuper.SetPihName(phi.Name);
                    phiSuper.Guid = phi.Guid;
                    phiSuper.SetPhiType(phi.PihType);
                    phiSuper.Sense = phi.CurveSense;
                    // Set to true below only for a plain or compound circular PHI and for ECE
                    // groups that start or end on a circular arc.
                    phiSuper.TangentRunOutNeeded = false;

                    if (phi.PihType == PihType.Point)
                    {
                        // Interior point PHIs get an empty radius and a single zero length; the
                        // first point (count 0) and the last one get no radius call and no lengths
                        // at all.
                        if (count > 0 && count < this.HAlignment.Phis.Count - 1)
                        {
                            phiSuper.SetRadius1(new Double ?());
                            phiSuper.CurveLengths.Add(0);
                        }
                    }
                    else
                    {
                        // The collection found for this PHI drives the switch; its elements are
                        // cast by position, so a collection whose element types differ from the
                        // layout expected for the PIH type throws InvalidCastException, which the
                        // generic catch reports.
                        CPCurveHCollection curve = this.HAlignment.Curves.FindCollectionByPih(phi);
                        if (curve != null)
                        {
                            switch (phi.PihType)
                            {
                                // A simple arc gives one radius and one length.
                                case PihType.Circular:
                                    {
                                        CPCurveHCircular circ = (CPCurveHCircular)curve[0];
                                        phiSuper.SetRadius1(circ.Radius);
                                        phiSuper.CurveLengths.Add(circ.Length);
                                        phiSuper.TangentRunOutNeeded = true;
                                    }
                                    break;
                                case PihType.IncomingSpiral:
                                case PihType.OutgoingSpiral:
                                    {
                                        // For a lone spiral, Radius1 is the spiral's end radius
                                        // and its length is the only entry.
                                        CPCurveHSpiral circ = (CPCurveHSpiral)curve[0];
                                        phiSuper.SetRadius1(circ.EndRadius);
                                        phiSuper.CurveLengths.Add(circ.Length);
                                    }
                                    break;
                                case PihType.CompoundCircular:
                                    {
                                        // Two arcs in a row: Radius1 and Radius2 come from the
                                        // first and second arc, and their lengths are added in the
                                        // same order.
                                        CPCurveHCircular circ = (CPCurveHCircular)curve[0];
                                        phiSuper.SetRadius1(circ.Radius);
                                        phiSuper.CurveLengths.Add(circ.Length); ;
                                        circ = (CPCurveHCircular)curve[1];
                                        phiSuper.SetRadius2(circ.Radius);
                                        phiSuper.CurveLengths.Add(circ.Length); ;
                                        phiSuper.TangentRunOutNeeded = true;
                                    }
                                    break;
                                case PihType.CompoundRounded:
                                    {
                                        // A compound rounded group is read only with exactly five
                                        // pieces, spiral, arc, spiral, arc, spiral; any other
                                        // count leaves the entry without radius or lengths.
                                        if (curve.Count != 5)
                                            break;
                                        CPCurveHSpiral spiral = (CPCurveHSpiral)curve[0];
                                        phiSuper.CurveLengths.Add(spiral.Length);
                                        CPCurveHCircular circ = (CPCurveHCircular)curve[1];
                                        phiSuper.SetRadius1(circ.Radius);
                                        phiSuper.CurveLengths.Add(circ.Length);
                                        spiral = (CPCurveHSpiral)curve[2];
                                        // The middle spiral contributes its length minus L1, not
                                        // its full length.
                                        phiSuper.CurveLengths.Add(spiral.Length - spiral.L1);
                                        circ = (CPCurveHCircular)curve[3];
                                        phiSuper.SetRadius2(circ.Radius);
                                        phiSuper.CurveLengths.Add(circ.Length);
                                        spiral = (CPCurveHSpiral)curve[4];
                                        phiSuper.CurveLengths.Add(spiral.Length);
                                    }
                                    break;
                                case PihType.EE:
                                    {
                                        // Spiral to spiral: two lengths, and Radius1 is the first
                                        // spiral's end radius.
                                        CPCurveHSpiral spiral = (CPCurveHSpiral)curve[0];
                                        phiSuper.CurveLengths.Add(spiral.Length);
                                        phiSuper.SetRadius1(spiral.EndRadius);
                                        spiral = (CPCurveHSpiral)curve[1];
                                        phiSuper.CurveLengths.Add(spiral.Length);
                                    }
                                    break;
                                case PihType.ECE:
                                case PihType.ECEBacking:
                                case PihType.ECEParameter:
                                    // ECE variants always aim for three lengths, in-spiral, arc,
                                    // out-spiral. With three pieces all are read, with two the
                                    // missing one becomes a zero length in its slot, and with any
                                    // other count the entry's type is changed to match the first
                                    // piece.
                                    if (curve.Count == 3)
                                    {
                                        CPCurveHSpiral spiral = (CPCurveHSpiral)curve[0];
                                        phiSuper.CurveLengths.Add(spiral.Length);
                                        CPCurveHCircular circ = (CPCurveHCircular)curve[1];
                                        phiSuper.SetRadius1(circ.Radius);
                                        phiSuper.CurveLengths.Add(circ.Length);
                                        spiral = (CPCurveHSpiral)curve[2];
                                        phiSuper.CurveLengths.Add(spiral.Length);
                                    }
                                    else if (curve.Count == 2)
                                    {
                                        // In-spiral followed by an arc gives lengths spiral, arc,
                                        // 0, as the out-spiral is absent.
                                        if (curve[0].CurveType == CurveHType.IncomingSpiral
                                            && curve[1].CurveType == CurveHType.Circular)
                                        {
                                            CPCurveHSpiral spiral = (CPCurveHSpiral)curve[0];
                                            phiSuper.CurveLengths.Add(spiral.Length);
                                            CPCurveHCircular circ = (CPCurveHCircular)curve[1];
                                            phiSuper.SetRadius1(circ.Radius);
                                            phiSuper.CurveLengths.Add(circ.Length);
                                            phiSuper.CurveLengths.Add(0);
                                            phiSuper.TangentRunOutNeeded = true;                                            
                                        }
                                        else if (curve[0].CurveType == CurveHType.Circular)
                                        {
                                            // Arc first means the in-spiral is absent, so its slot
                                            // gets the zero and the lengths read 0, arc, spiral.
                                            phiSuper.CurveLengths.Add(0);
                                            CPCurveHCircular circ = (CPCurveHCircular)curve[0];
                                            phiSuper.SetRadius1(circ.Radius);
                                            phiSuper.CurveLengths.Add(circ.Length);
                                            CPCurveHSpiral spiral = (CPCurveHSpiral)curve[1];
                                            phiSuper.CurveLengths.Add(spiral.Length);
                                            phiSuper.TangentRunOutNeeded = true;                                            
                                        }
                                        else
                                        {
                                            // Two spirals and no arc give lengths spiral, 0,
                                            // spiral, with Radius1 from the first spiral's end
                                            // radius.
                                            CPCurveHSpiral spiral = (CPCurveHSpiral)curve[0];
                                            phiSuper.CurveLengths.Add(spiral.Length);
                                            phiSuper.CurveLengths.Add(0);
                                            phiSuper.SetRadius1(spiral.EndRadius);
                                            spiral = (CPCurveHSpiral)curve[1];
                                            phiSuper.CurveLengths.Add(spiral.Length);
                                        }
                                    }
                                    else
                                    {
                                        // A single piece makes the entry behave like a plain
                                        // spiral or plain circular PHI, so its type is overwritten
                                        // accordingly.
                                        if (curve[0].CurveType == CurveHType.IncomingSpiral
                                            || curve[0].CurveType == CurveHType.OutgoingSpiral)
                                        {
                                            if (curve[0].CurveType == CurveHType.IncomingSpiral)  
                                                phiSuper.SetPhiType(PihType.IncomingSpiral);
                                            else
                                                phiSuper.SetPhiType(PihType.OutgoingSpiral);
                                            CPCurveHSpiral spiral = (CPCurveHSpiral)curve[0];
                                            phiSuper.CurveLengths.Add(spiral.Length);
                                            phiSuper.SetRadius1(spiral.EndRadius);
                                        }
                                        else
                                        {
                                            phiSuper.SetPhiType(PihType.Circular);
                                            CPCurveHCircular circ = (CPCurveHCircular)curve[0];
                                            phiSuper.SetRadius1(circ.Radius);
                                            phiSuper.CurveLengths.Add(circ.Length);
                                            phiSuper.TangentRunOutNeeded = true;
                                        }
                                    }
                                    break;
                                case PihType.ECCE:
                                    // Needs exactly four pieces, spiral, arc, arc, spiral; four
                                    // lengths result and the two arc radii fill Radius1 and
                                    // Radius2.
                                    if (curve.Count != 4)
                                        break;
                                    CPCurveHSpiral spiral1 = (CPCurveHSpiral)curve[0];
                                    phiSuper.CurveLengths.Add(spiral1.Length);
                                    CPCurveHCircular circ1 = (CPCurveHCircular)curve[1];
                                    phiSuper.SetRadius1(circ1.Radius);
                                    phiSuper.CurveLengths.Add(circ1.Length);
                                    circ1 = (CPCurveHCircular)curve[2];
                                    // The second arc writes Radius2.
                                    phiSuper.SetRadius2(circ1.Radius);
                                    phiSuper.CurveLengths.Add(circ1.Length);
                                    spiral1 = (CPCurveHSpiral)curve[3];
                                    phiSuper.CurveLengths.Add(spiral1.Length);
                                    break;
                            }
                        }
                        else
                        {
                            // A non-point PHI with no curve collection gets an empty radius and
                            // one zero length.
                            phiSuper.SetRadius1(new Double ?());
                            phiSuper.CurveLengths.Add(0);
                        }
                    }
                    // count is the PHI's index and is used only by the interior test for point
                    // PHIs.
                    ++count;
                }
            }          
            catch (OutOfMemoryException)
            {
                // Memory exhaustion is reported with a dedicated message that names this method;
                // other exceptions show their own message. Both return false, and entries already
                // added stay in PHIInfos.
                SysaNix.CPUserMessage.ShowError(TortaTixStringTable.InsufficientMemory
                    + " - GetPhiInfo()", TortaTixStringTable.Attention, null,
                    System.Windows.Forms.MessageBoxButtons.OK);
                return false;
            }
            catch (Exception e)
            {
                SysaNix.CPUserMessage.Show(e.Message,SysaNix.MessageType.Error);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Adds the length of every curve in HAlignment.Curves to the given starting progressive;
        /// for example, a start of 1000 with curves of 200, 150.5 and 300 gives 1650.5.
        /// </summary>
        public Double GetFinalProgressive(Double progressive)
        {
            Double result = progressive;
            foreach (CPCurveH curve in this.HAlignment.Curves)
            {
                result += curve.Length;
            }
            return result;
        }
        /// <summary>
        /// Returns the straight-line distance between where PHI1's geometry ends and where PHI2's
        /// begins. A point PHI contributes its own position; otherwise PHI1 uses the end point of
        /// the last element of its curve collection, and PHI2 the start point of the first element.
        /// </summary>
        public Double GetInBetweenPHISTangent(CPPhi PHI1, CPPhi PHI2)
        {
            CPPoint3D posIni = new CPPoint3D();
            if (PHI1.PihType == PihType.Point)
            {
                posIni = PHI1.Position;
            }
            else
            {
                CPCurveHCollection collPHI1 = this.HAlignment.Curves.FindCollectionByPih(PHI1);
                CPCurveH curveTemp = collPHI1[collPHI1.Count - 1];
                // Only circular, spiral and tangent elements set the position; any other curve
                // type leaves posIni as the newly constructed CPPoint3D.
                if (curveTemp.CurveType == CurveHType.Circular)
                {
                    posIni = ((CPCurveHCircular)curveTemp).EndPoint;
                }
                else if (curveTemp.CurveType == CurveHType.IncomingSpiral)
                {
                    posIni = ((CPCurveHSpiral)curveTemp).EndPoint;
                }
                else if (curveTemp.CurveType == CurveHType.OutgoingSpiral)
                {
                    posIni = ((CPCurveHSpiral)curveTemp).EndPoint;
                }
                else if(curveTemp.CurveType == CurveHType.Tangent)
                {
                    posIni = ((CPCurveHTangent)curveTemp).EndPoint;
                }
            }

            CPPoint3D posEnd = new CPPoint3D();
            if (PHI2.PihType == PihType.Point)
            {
                posEnd = PHI2.Position;
            }
            else
            {
                CPCurveHCollection collPHI2 = this.HAlignment.Curves.FindCollectionByPih(PHI2);
                // The first element of PHI2's collection is where its geometry starts, which
                // mirrors the last element used for PHI1.
                CPCurveH curveTemp = collPHI2[0];
                if (curveTemp.CurveType == CurveHType.Circular)
                {
                    posEnd = ((CPCurveHCircular)curveTemp).StartPoint;
                }
                else if (curveTemp.CurveType == CurveHType.IncomingSpiral)
                {
                    posEnd = ((CPCurveHSpiral)curveTemp).StartPoint;
                }
                else if (curveTemp.CurveType == CurveHType.OutgoingSpiral)
                {
                    posEnd = ((CPCurveHSpiral)curveTemp).StartPoint;
                }
                else if(curveTemp.CurveType == CurveHType.Tangent)
                {
                    posEnd = ((CPCurveHTangent)curveTemp).StartPoint;
                }
            }

            return posIni.GetDistance(posEnd);
        }

        /// <summary>
        /// Splits the template sequence into runs of steps sharing a template name, compared
        /// case-insensitively, and calls DistributeSuperElevation once per run. Example: steps A at
        /// 0, A at 100, B at 300 and B at 500 give runs from 0 to 300 and from 300 to 500. The
        /// status of the last run is returned, and the walk stops at the first non-OK status.
        /// </summary>
        public StatusSEWDistribution CalculateSuperElevationDistribution(TortaTix.Roads.VerticalAlignment.CPVAlignment vAlignment)
        {
            TortaTix.Roads.HorizontalAlignment.CPStakeout stakeout = vAlignment.Stakeout;
            // Steps[0] is read before any count check, so the sequence needs at least one step.
            CPTemplateStep firstTemplateStep = vAlignment.TemplateSequence.Steps[0];
            CPTemplate template = firstTemplateStep.Template;
            StatusSEWDistribution result = StatusSEWDistribution.NotDefined;
            SysaNix.CPStatus status = SysaNix.CPStatus.Status_not_Assigned;

            // Only the status of this call is used here; each run fetches its platform arrays
            // again.
            CPPlatform[] platforms = template.GetPlatforms(template, ref status);
            if (status != SysaNix.CPStatus.OK)
                return StatusSEWDistribution.NoPlatforms;

            CPTemplateStep nextTemplateStep = null;
            // Only the carriageway currently shown by the vertical alignment is computed in one
            // call.
            Side cwSide = (vAlignment.ViewCarriagewaySide == CarriagewaySide.Left) ? Side.Left : Side.Right;

            // With a single step, the same step is passed as both the start and the end of the
            // run.
            if (vAlignment.TemplateSequence.Steps.Count == 1)
            {
                nextTemplateStep = vAlignment.TemplateSequence.Steps[0];
                return this.DistributeSuperElevation(vAlignment, stakeout, firstTemplateStep, nextTemplateStep, cwSide);
            }

            for (Int32 i = 1; i < vAlignment.TemplateSequence.Steps.Count; i++)
            {
                nextTemplateStep = vAlignment.TemplateSequence.Steps[i];
                // A run closes when the name differs from the run's first step or when i reaches
                // the last step, so the last step always ends a run and result is set whenever
                // there are two or more steps.
                if (String.Compare(nextTemplateStep.TemplateName, firstTemplateStep.TemplateName, true) != 0
                    || i >= vAlignment.TemplateSequence.Steps.Count - 1)
                {
                    result = this.DistributeSuperElevation(vAlignment, stakeout, firstTemplateStep, nextTemplateStep, cwSide);
                    if (result != StatusSEWDistribution.OK)
                        break;
                    // The closing step becomes the start of the next run, so neighbouring runs
                    // share their boundary step.
                    firstTemplateStep = vAlignment.TemplateSequence.Steps[i];
                }
            }
            return result;
        }
        /// <summary>
        /// Writes the superelevation of one run onto its stakes. Stakes before firstTemplateStep
        /// are skipped; each later stake gets left and right rates from the side's table, stored
        /// under the vertical alignment's Guid, followed by its superelevated heights and point E
        /// displacement. It returns NoPlatforms, NoRightPlatform or NotDefined before touching any
        /// stake.
        /// </summary>
        private StatusSEWDistribution DistributeSuperElevation(TortaTix.Roads.VerticalAlignment.CPVAlignment vAlignment,
            TortaTix.Roads.HorizontalAlignment.CPStakeout stakeout, CPTemplateStep firstTemplateStep, 
            TortaTix.Roads.Sections.Template.CPTemplateStep nextTemplateStep, Side cwSide)
        {
            SysaNix.CPStatus status = SysaNix.CPStatus.Status_not_Assigned;

            CPTemplate template = firstTemplateStep.Template;
            CPTemplate nexttemplate = nextTemplateStep.Template;

            CPPlatform[] platforms = template.GetPlatforms(template, ref status);
            CPPlatform[] nextPlatforms;
            // When the end step has no template, the start template's platforms are fetched again
            // for it.
            if (nexttemplate != null)
            {
                nextPlatforms = nexttemplate.GetPlatforms(nexttemplate, ref status);
            }
            else
            {
                nextPlatforms = template.GetPlatforms(template, ref status);
            }

            if (status != SysaNix.CPStatus.OK)
                return StatusSEWDistribution.NoPlatforms;

            if (cwSide == Side.Right)
            {
                // Platform arrays are indexed by the Side value; the right carriageway needs a
                // right platform at both ends of the run.
                if (platforms[(int)Side.Right] == null || nextPlatforms[(int)Side.Right] == null)
                    return StatusSEWDistribution.NoRightPlatform;
            }

            CPSuperElevWideningData cwSuperElevData = cwSide == Side.Left ? this.LeftCWData :
                this.RightCWData;
            // A missing or empty table shows a warning and returns NotDefined, which also stops
            // the run loop in CalculateSuperElevationDistribution.
            if (cwSuperElevData.Superelevations == null || (cwSuperElevData.Superelevations.Count == 0) )
            {
                SysaNix.CPUserMessage.ShowWarning(CPSuperElevWideningStrings.
                    SuperElevationTableNotCreatedMessage, CPSuperElevWideningStrings.
                    SuperElevationTableNotCreatedMessageTitle, null, System.Windows.Forms.MessageBoxButtons.OK);
                return StatusSEWDistribution.NotDefined;
            }

            // Stakes are visited in stakeout order; the skip and break tests rely on that order
            // rising by progressive.
            TortaTix.Roads.HorizontalAlignment.CPStakeCollection stakes = stakeout.GetStakes();
            for (Int32 i = 0; i < stakes.Count; i++)
            {
                TortaTix.Roads.HorizontalAlignment.CPStake stake = stakes[i];
                if (stake.Progressive < firstTemplateStep.Progressive)
                    continue;

                // For the left side a new record is built for each stake; for the right side the
                // record already stored for this alignment is reused and its RightCW filled, with
                // any missing record or carriageway created first.
                CPSuperElevation superElev = new CPSuperElevation();

                CPCarriageway cw = null;
                if (cwSide == Side.Left)
                {                    
                    cw = superElev.LeftCW;
                }
                else
                {
                    superElev = stake.GetSuperelevation(vAlignment.Guid);
                    if (superElev == null)
                        superElev = new CPSuperElevation();
                    if (superElev.RightCW == null)
                        superElev.RightCW = new CPCarriageway();
                    cw = superElev.RightCW;
                }

                // The record must be stored on the stake before the two calls below, because both
                // read it back through GetSuperelevation.
                this.CalculateSuperElevation(vAlignment, stake, cwSuperElevData, cw, superElev);
                stake.SetSuperelevation(vAlignment.Guid, superElev);

                //calculate platform rodamento superelevado
                this.CalculateSuperelevatedHeight(vAlignment, platforms, stake, cwSide);
                this.CalculateDisplacementOfPointE(vAlignment, platforms, stake, cwSide);

                // The test comes after processing, so the first stake past the end step is written
                // by this run; the next run, which starts at that step, processes it again.
                if (stake.Progressive > nextTemplateStep.Progressive)
                    break;
            }            
            return StatusSEWDistribution.OK;
        }
        /// <summary>
        /// Same run splitting as CalculateSuperElevationDistribution, but each run goes to
        /// DistributeWidening, which fills only widening values on the stakes.
        /// </summary>
        public StatusSEWDistribution CalculateWideningDistribution(TortaTix.Roads.VerticalAlignment.CPVAlignment vAlignment)
        {
            TortaTix.Roads.HorizontalAlignment.CPStakeout stakeout = vAlignment.Stakeout;
            CPTemplateStep firstTemplateStep = vAlignment.TemplateSequence.Steps[0];
            CPTemplate template = firstTemplateStep.Template;
            StatusSEWDistribution result = StatusSEWDistribution.NotDefined;
            SysaNix.CPStatus status = SysaNix.CPStatus.Status_not_Assigned;

            CPPlatform[] platforms = template.GetPlatforms(template, ref status);
            if (status != SysaNix.CPStatus.OK)
                return StatusSEWDistribution.NoPlatforms;

            Side cwSide = (vAlignment.ViewCarriagewaySide == CarriagewaySide.Left) ? Side.Left : Side.Right;
            CPTemplateStep nextTemplateStep = null;

            if (vAlignment.TemplateSequence.Steps.Count == 1)
            {
                nextTemplateStep = vAlignment.TemplateSequence.Steps[0];
                return this.DistributeWidening(vAlignment, stakeout, firstTemplateStep, nextTemplateStep, cwSide);
            }

            for (Int32 i = 1; i < vAlignment.TemplateSequence.Steps.Count; i++)
            {
                nextTemplateStep = vAlignment.TemplateSequence.Steps[i];
                if (String.Compare(nextTemplateStep.TemplateName, firstTemplateStep.TemplateName, true) != 0
                    || i >= vAlignment.TemplateSequence.Steps.Count - 1)
                {
                    result = this.DistributeWidening(vAlignment, stakeout, firstTemplateStep, nextTemplateStep, cwSide);
                    if (result != StatusSEWDistribution.OK)
                        break;
                    firstTemplateStep = vAlignment.TemplateSequence.Steps[i];
                }
            }
            return result;
        }
        /// <summary>
        /// Same stake walk as DistributeSuperElevation. It uses the Widenings table and returns
        /// NotDefined when it is empty.
        /// </summary>
        private StatusSEWDistribution DistributeWidening(TortaTix.Roads.VerticalAlignment.CPVAlignment vAlignment,
            TortaTix.Roads.HorizontalAlignment.CPStakeout stakeout, CPTemplateStep firstTemplateStep, 
            CPTemplateStep nextTemplateStep, Side cwSide)
        {
            SysaNix.CPStatus status = SysaNix.CPStatus.Status_not_Assigned;

            CPTemplate template = firstTemplateStep.Template;
            CPTemplate nexttemplate = nextTemplateStep.Template;

            CPPlatform[] platforms = template.GetPlatforms(template, ref status);
            CPPlatform[] nextPlatforms = (nexttemplate != null) ?
                nexttemplate.GetPlatforms(nexttemplate, ref status) : template.GetPlatforms(template, ref status);

            if (status != SysaNix.CPStatus.OK)
                return StatusSEWDistribution.NoPlatforms;

            if (cwSide == Side.Right)
            {
                if (platforms[(int)Side.Right] == null || nextPlatforms[(int)Side.Right] == null)
                    return StatusSEWDistribution.NoRightPlatform;
            }

            CPSuperElevWideningData cwSuperElevData = cwSide == Side.Left ? this.LeftCWData :
                this.RightCWData;
            if (cwSuperElevData.Widenings == null || cwSuperElevData.Widenings.Count == 0)
                return StatusSEWDistribution.NotDefined;

            TortaTix.Roads.HorizontalAlignment.CPStakeCollection stakes = stakeout.GetStakes();
            for (Int32 i = 0; i < stakes.Count; i++)
            {
                TortaTix.Roads.HorizontalAlignment.CPStake stake = stakes[i];
                if (stake.Progressive < firstTemplateStep.Progressive)
                    continue;

                // As in the superelevation walk, the left side starts from a new record while the
                // right side reuses the stake's stored widening and fills its RightCW.
                CPWidening widening = new CPWidening();

                CPCarriageway cw = null;
                if (cwSide == Side.Left)
                {
                    cw = widening.LeftCW;
                }
                else
                {
                    widening = stake.GetWidening(vAlignment.Guid);
                    if (widening == null)
                        widening = new CPWidening();
                    if (widening.RightCW == null)
                        widening.RightCW = new CPCarriageway();
                    cw = widening.RightCW;
                }

                // Unlike the superelevation walk, no platform heights or point E values are
                // derived from the widening.
                this.CalculateWidening(vAlignment, stake, cwSuperElevData, cw, widening);
                stake.SetWidening(vAlignment.Guid, widening);

                if (stake.Progressive > nextTemplateStep.Progressive)
                    break;
            }
            return StatusSEWDistribution.OK;
        }

        /// <summary>
        /// Chooses linear or parabolic interpolation from the table's Distribution setting and
        /// copies both results into the carriageway. They start as null, so with linear
        /// distribution a stake outside every table interval leaves Left and Right null, which
        /// CalculateSuperelevatedHeight then turns into zero heights.
        /// </summary>
        private void CalculateSuperElevation(TortaTix.Roads.VerticalAlignment.CPVAlignment vAlignment,
            TortaTix.Roads.HorizontalAlignment.CPStake stake, CPSuperElevWideningData cwSuperElevData,
            CPCarriageway carriageWay, CPSuperElevation superElev)
        {
            Double? stakeElevLeft = new Double?();
            Double? stakeElevRight = new Double?();

            if (cwSuperElevData.Distribution == DistributionType.Linear)
            {
                this.LinearSuperElevation(stake, cwSuperElevData, ref stakeElevLeft, ref stakeElevRight);
            }
            else
            {
                this.ParabolicSuperElevation(stake, cwSuperElevData, ref stakeElevLeft, ref stakeElevRight);
            }

            carriageWay.Left = stakeElevLeft;
            carriageWay.Right = stakeElevRight;
        }
        /// <summary>
        /// Blends the rate changes around each table point with a parabola of length
        /// ParabolaLength, so the slope changes smoothly instead of breaking at the point. Uses
        /// three table points in a row. With fewer than three entries it interpolates linearly.
        /// </summary>
        private void ParabolicSuperElevation(TortaTix.Roads.HorizontalAlignment.CPStake stake,
            CPSuperElevWideningData superElevData, ref Double? stakeElevLeft, ref Double? stakeElevRight)
        {            
            // Outputs start at zero, so a stake past the last table entry, where the loop finds no
            // interval, gets zero on both sides.
            stakeElevLeft = 0;
            stakeElevRight = 0;

            Int32 count = superElevData.Superelevations.Count;
            if (count < 3)
            {
                this.LinearSuperElevation(stake, superElevData, ref stakeElevLeft, ref stakeElevRight);
                return;
            }
            CPSuper superAnt = null;
            CPSuper superCur = null;
            CPSuper superProx = null;

            Double initialProg = 0;
            // The loop looks for the first entry at or beyond the stake; entry 1's progressive is
            // kept in initialProg before that test so the first vertex can be recognised later.
            for (Int32 i = 1; i < count; i++)
            {
                superCur = superElevData.Superelevations[i];
                Double progCur = SysaNix.CPMath.Fix(superCur.Progressive, 5);

                if (i == 1)
                    initialProg = progCur;

                if (!(progCur >= stake.Progressive))
                    continue;

                superAnt = superElevData.Superelevations[i - 1];
                Double progAnt = SysaNix.CPMath.Fix(superAnt.Progressive, 5);


                Double Le = progCur - progAnt;
                Double proxTemp;

                // Picks three consecutive entries ant, cur and prox so that the vertex cur is the
                // table point nearest the stake: in the first half of the interval the window
                // slides back one entry, in the second half it reaches forward. Example: entries
                // at 0, 100, 200, 300 and a stake at 130 find i = 2, and since 30 is at most 50
                // the window becomes 0, 100, 200.
                if ((stake.Progressive - progAnt) <= Le / 2)
                {
                    if (i >= 2)
                    {
                        proxTemp = progCur;
                        progCur = progAnt;
                        superProx = superCur;
                        superCur = superAnt;
                        // Sliding back needs i of at least 2 so that entry i - 2 exists; at i = 1
                        // the window reaches forward instead.
                        superAnt = superElevData.Superelevations[i - 2];
                        progAnt = SysaNix.CPMath.Fix(superAnt.Progressive, 5);
                    }
                    else
                    {
                        superProx = superElevData.Superelevations[i + 1];
                        proxTemp = SysaNix.CPMath.Fix(superProx.Progressive, 5);
                    }
                }
                else
                {
                    if (i < count - 1)
                    {
                        superProx = superElevData.Superelevations[i + 1];
                        proxTemp = SysaNix.CPMath.Fix(superProx.Progressive, 5);
                    }
                    else
                    {
                        // At the last interval there is no entry after cur, so the window slides
                        // back; count of at least 3 makes entry i - 2 exist here.
                        proxTemp = progCur;
                        progCur = progAnt;
                        superProx = superCur;
                        superCur = superAnt;
                        superAnt = superElevData.Superelevations[i - 2];
                        progAnt = SysaNix.CPMath.Fix(superAnt.Progressive, 5);
                    }
                }

                Double pElevLeft = 0;
                Double pElevRight = 0;

                Double lBegin = 0;
                Double lEnd = 0;

                Double lsLeft = 0;
                Double rateAnt = 0;
                Double rateCur = 0;
                Double rateProx = 0;
                Double l1 = 0;
                Double l2 = 0;

                Boolean isParabolaEqual = false;
                for (Side side = Side.Left; side <= Side.Right; side++)
                {
                    if (Side.Left == side)
                    {
                        rateAnt = superAnt.Left;
                        rateCur = superCur.Left;
                        rateProx = superProx.Left;
                    }
                    else
                    {
                        rateAnt = superAnt.Right;
                        rateCur = superCur.Right;
                        rateProx = superProx.Right;
                    }

                    // d1 and d2 are the lengths before and after the vertex, and m1 and m2 the
                    // rate slopes on them; for example rates 0, 4, 4 at 0, 100, 200 give m1 = 0.04
                    // and m2 = 0.
                    Double d1 = progCur - progAnt;
                    Double d2 = proxTemp - progCur;

                    Double m1 = (rateCur - rateAnt) / d1;
                    Double m2 = (rateProx - rateCur) / d2;

                    // When the vertex is entry 1, only half a parabola length is required before
                    // it.
                    Double ParabelaInAT = (initialProg == progCur) ? superElevData.ParabolaLength / 2
                        : superElevData.ParabolaLength;

                    // Both sides long enough: a symmetric parabola of ParabolaLength centred on
                    // the vertex, running from lsLeft to lBegin and starting at rate lEnd =
                    // rateCur - m1*L/2. With the rates above and ParabolaLength 40 it runs from 80
                    // to 120 and starts at 3.2.
                    if ((d1 >= ParabelaInAT) && (d2 >= superElevData.ParabolaLength))
                    {
                        isParabolaEqual = true;
                        l1 = l2 = superElevData.ParabolaLength;
                        pElevLeft = m1;
                        pElevRight = m2;
                        lsLeft = progCur - (l1 / 2);
                        lBegin = progCur + (l1 / 2);
                        lEnd = (rateCur - (m1 * (l1 / 2)));
                    }
                    else
                    {
                        // Otherwise each side gets either half the parabola length or half its own
                        // interval, as the tests pick, and the blend spans progCur - l1 to progCur
                        // + l2.
                        isParabolaEqual = false;
                        if ((d1 >= ParabelaInAT) && (d2 < superElevData.ParabolaLength))
                        {
                            l1 = superElevData.ParabolaLength / 2;
                            l2 = d2 / 2;
                        }
                        else if ((d1 < ParabelaInAT) && (d2 >= superElevData.ParabolaLength))
                        {
                            l1 = d1 / 2;
                            l2 = superElevData.ParabolaLength / 2;
                        }
                        else
                        {
                            l1 = d1 / 2;
                            l2 = d2 / 2;
                        }
                        lsLeft = progCur - l1;
                        lBegin = progCur + l2;
                    }

                    // Outside the blending span the rate follows the straight slope of the
                    // interval holding the stake, measured from that interval's start point; equal
                    // slopes with l2 set to 1 make the square term below zero.
                    if ((stake.Progressive <= lsLeft) || (stake.Progressive >= lBegin))
                    {
                        if (stake.Progressive < progCur)
                        {
                            pElevLeft = pElevRight = m1;
                            lsLeft = progAnt;
                            lEnd = rateAnt;
                        }
                        else
                        {
                            pElevLeft = pElevRight = m2;
                            lsLeft = progCur;
                            lEnd = rateCur;
                        }
                        l2 = 1;
                    }
                    else if (isParabolaEqual == false)
                    {
                        // In the unequal case two half-curves meet at the vertex with a common
                        // slope pMean, taken between the points l1/2 before and l2/2 after the
                        // vertex on the two straight lines.
                        Double pBegin = progCur - (l1 / 2);
                        Double pEnd = progCur + (l2 / 2);

                        Double rBegin = rateCur - (m1 * (l1 / 2));
                        Double rEnd = rateCur + (m2 * (l2 / 2));

                        Double pMean = (rEnd - rBegin) / (pEnd - pBegin);

                        // Before the vertex the curve starts at progCur - l1 and bends from slope
                        // m1 to pMean over l1.
                        if ((stake.Progressive > (progCur - l1)) && (stake.Progressive < progCur))
                        {
                            l2 = l1;
                            pElevLeft = m1;
                            pElevRight = pMean;
                            lsLeft = progCur - l1;
                            lEnd = rateCur - (m1 * l1);
                        }
                        else if ((stake.Progressive >= progCur) && (stake.Progressive < (progCur + l2)))
                        {
                            l2 = l2;
                            pElevLeft = pMean;
                            pElevRight = m2;
                            lsLeft = progCur;
                            lEnd = rBegin + (pElevLeft * (l1 / 2));
                        }
                    }
                    // The slope of pElev*p^2 + pElevLeft*p + lEnd goes from pElevLeft at p = 0 to
                    // pElevRight at p = l2. In the example a stake at 100 gives p = 20 and
                    // -0.0005*400 + 0.04*20 + 3.2 = 3.8, and 120 reaches 4.
                    Double pElev = (pElevRight - pElevLeft) / (2 * l2);
                    Double pElevTemp = pElevLeft;
                    Double p = stake.Progressive.Value - lsLeft;
                    Double pAlt = (pElev * p * p) + (pElevTemp * p) + lEnd;

                    if (side == Side.Left)
                        stakeElevLeft = SysaNix.CPMath.Fix(pAlt, 5);
                    else
                        stakeElevRight = SysaNix.CPMath.Fix(pAlt, 5);
                }
                // Only the first interval that reaches the stake is evaluated.
                break;
            }
        }
        /// <summary>
        /// Interpolates straight between the pair of consecutive entries whose progressives bracket
        /// the stake, compared after CPMath.Fix with 3. Example: left -2, right 2 at 100 and left
        /// -6, right 6 at 200 give -4 and 4 at 150. A stake on a table progressive matches the
        /// interval ending there first, and if no interval brackets it the ref values keep what the
        /// caller passed.
        /// </summary>
        private void LinearSuperElevation(TortaTix.Roads.HorizontalAlignment.CPStake stake,
            CPSuperElevWideningData superElevData, ref Double? stakeElevLeft, ref Double? stakeElevRight)
        {
            CPSuper superi1 = superElevData.Superelevations[0];            
            Double iAbsStart = SysaNix.CPMath.Fix(superi1.Progressive, 3);
            for (Int32 i = 1; i < superElevData.Superelevations.Count; i++)
            {
                CPSuper superi = superElevData.Superelevations[i];
                
                Double iAbsEnd = SysaNix.CPMath.Fix(superi.Progressive, 3);            
                Double progAbs = SysaNix.CPMath.Fix(stake.Progressive.Value, 3);

                if (progAbs >= iAbsStart && progAbs <= iAbsEnd)
                {
                    // The offset uses the stake's own progressive against the fixed start, so it
                    // can differ slightly from progAbs.
                    Double progStake = stake.Progressive.Value - iAbsStart;
                    Double lStretch = iAbsEnd - iAbsStart;
                    
                    // Two entries at the same progressive make a zero-length interval; the start
                    // entry's rates are used instead of dividing by zero.
                    if (lStretch == 0)
                    {
                        stakeElevLeft = superi1.Left;
                        stakeElevRight = superi1.Right;
                    }
                    else
                    {
                        stakeElevLeft = superi1.Left + ((superi.Left - superi1.Left) / lStretch) * progStake;
                        stakeElevRight = superi1.Right + ((superi.Right - superi1.Right) / lStretch) * progStake;
                    }
                    
                    if(stakeElevLeft != null)
                        stakeElevLeft = SysaNix.CPMath.Fix(stakeElevLeft.Value, 5);
                    if(stakeElevRight != null)
                        stakeElevRight = SysaNix.CPMath.Fix(stakeElevRight.Value, 5);
                    break;
                }
                // The end of this interval becomes the start of the next one.
                superi1 = superi;
                iAbsStart = iAbsEnd;
            }

        }
        /// <summary>
        /// Same interpolation scheme as LinearSuperElevation, but on the widening table, with
        /// CPMath.Fix at 5 and both values reset to zero first, so a stake outside the table gets
        /// zero widening. For example, 0 and 0 at 50 and 1.0 and 0.5 at 150 give 0.5 left and 0.25
        /// right at 100. Widenings[0] is read directly, and DistributeWidening returns before this
        /// when the table is empty.
        /// </summary>
        private void CalculateWidening(TortaTix.Roads.VerticalAlignment.CPVAlignment vAlignment,
            TortaTix.Roads.HorizontalAlignment.CPStake stake, CPSuperElevWideningData cwSuperElevData,
            CPCarriageway carriageWay, CPWidening widening)
        {            
            carriageWay.Left= carriageWay.Right = 0;

            Int32 count = cwSuperElevData.Widenings.Count;
            CPSuper superi1 = cwSuperElevData.Widenings[0];

            Double[] rateBegin = new Double[2];
            rateBegin[0] = superi1.Left;
            rateBegin[1] = superi1.Right;

            Double progBeginTemp = SysaNix.CPMath.Fix(stake.Progressive.Value, 5);
            Double progStartAbs = SysaNix.CPMath.Fix(superi1.Progressive, 5);

            for (Int32 i = 1; i < count; i++)
            {
                CPSuper superi = cwSuperElevData.Widenings[i];
             
                Double progEndAbs = SysaNix.CPMath.Fix(superi.Progressive, 5);
                Double length = progEndAbs - progStartAbs;

                Double[] rateEnd = new Double[2];
                rateEnd[0] = superi.Left;
                rateEnd[1] = superi.Right;

                Double progBegin = progBeginTemp - progStartAbs;

                if (progBeginTemp >= progStartAbs && progBeginTemp <= progEndAbs)
                {
                    Double pElevLeft = 0;
                    Double pElevRight = 0;
                    // A zero-length interval keeps the start entry's widths instead of dividing by
                    // zero.
                    if (length != 0)
                    {
                        pElevLeft = rateBegin[0] + ((rateEnd[0] - rateBegin[0]) / length) * progBegin;
                        pElevRight = rateBegin[1] + ((rateEnd[1] - rateBegin[1]) / length) * progBegin;
                    }
                    else
                    {
                        pElevLeft = rateBegin[0];
                        pElevRight = rateBegin[1];
                    }
                    carriageWay.Left = SysaNix.CPMath.Fix(pElevLeft,5);
                    carriageWay.Right = SysaNix.CPMath.Fix(pElevRight,5);
                    break;
                }
                // The end rates and progressive carry over as the start of the next interval.
                rateBegin[0] = rateEnd[0];
                rateBegin[1] = rateEnd[1];
              
                progStartAbs = progEndAbs;
            }
        }

        //Cálculo do deslocamento do ponto E
        private void CalculateDisplacementOfPointE(CPVAlignment vAlignment, CPPlatform[] platforms, CPStake stake, Side cwSide)
        {
            CPSuperElevWideningData cwSuperElevData = (cwSide == Side.Left) ? this.LeftCWData : this.RightCWData;
            CPSuperElevation superElev = stake.GetSuperelevation(vAlignment.Guid);

            CPPlatform platform = platforms[(int)cwSide];
            // Table rates are in percent, so the platform slope fraction is scaled by 100 before
            // comparing.
            Double slopeHor = platform.Slope * 100;

            PlatformTurn PATurn = PlatformTurn.Internal;
            // Nothing is written for a crowned platform or a zero slope.
            if ((PATurn == PlatformTurn.NoTurn)
                || (platform.PlatformCamber == PlatformCamber.Crowned)
                        || (slopeHor == 0))
                return;

            CPSuperPlatform platSuper = (cwSide == Side.Left) ? superElev.LeftCWSuperPlatform
                : superElev.RightCWSuperPlatform;

            Int32 count = cwSuperElevData.Superelevations.Count;
            for (Int32 i = 0; i < count - 1; i++ )
            {
                CPSuper superAnt = cwSuperElevData.Superelevations[i];

                Double progAbsAnt = superAnt.Progressive;
                Double?[] rateAnt = new Double?[2] { superAnt.Left, superAnt.Right };
                if((rateAnt[0] == null) || (rateAnt[1] == null) )
                    continue;

                // A start entry qualifies when its two rates match each other in magnitude and
                // match the platform slope.
                if ((Math.Abs((Double)rateAnt[0]) == Math.Abs((Double)rateAnt[1])) 
                        && (Math.Abs((Double)rateAnt[1]) == Math.Abs(slopeHor)))
                {
                    Int32 j = -1;
                    // Scans forward for the next qualifying entry, skipping entries that do not
                    // qualify.
                    for (j = i + 1; j < count; j++)
                    {
                        CPSuper superProx = cwSuperElevData.Superelevations[j];
                        Double progAbs = superProx.Progressive;
                        Double?[] rateProx = new Double?[2] { superProx.Left, 
                            superProx.Right };

                        if ((rateProx[0] == null) || (rateProx[1] == null) )
                            continue;                     

                        if ((Math.Abs((Double)rateProx[0]) == Math.Abs((Double)rateProx[1])) 
                                && (Math.Abs((Double)rateProx[1]) == Math.Abs(slopeHor)))
                        {
                            // Same right rate as the current start means no sign change, so the
                            // start simply moves forward to this entry.
                            if (rateAnt[1] == rateProx[1])
                            {
                                superAnt = superProx;
                                progAbsAnt = progAbs;
                                rateAnt[0] = rateProx[0];
                                rateAnt[1] = rateProx[1];
                            }
                            else
                            {
                                Double Le = progAbs - progAbsAnt;
                                Double progStake = (Double)stake.Progressive - progAbsAnt;

                                // Sign changed and the stake lies in this interval: the fraction
                                // is counted from whichever end has the negative right rate, then
                                // the method ends; a zero-length interval stores 0.
                                if ( (stake.Progressive >= progAbsAnt) && (stake.Progressive <= progAbs) )
                                {
                                    if (Le > 0)
                                    {
                                        Double pointE = SysaNix.CPMath.Fix( progStake/Le, 3);
                                        if (rateAnt[1] > 0)
                                            platSuper.PointEDisplacement = 1 - pointE;
                                        else
                                            platSuper.PointEDisplacement = pointE;
                                    }
                                    else
                                        platSuper.PointEDisplacement = 0;
                                    return;
                                }
                                else
                                {
                                    // Stake not in this interval: the matched entry becomes the
                                    // new start and the scan continues.
                                    superAnt = superProx;
                                    progAbsAnt = progAbs;
                                    rateAnt[0] = rateProx[0];
                                    rateAnt[1] = rateProx[1];
                                }
                            }
                        }
                    }
                    // The inner loop runs to the end of the table unless it returns, so this
                    // assignment ends the outer loop as well.
                    i = j;
                }
            }
        }
        /// <summary>
        /// Converts the stake's stored cross rates for the chosen carriageway from percent to
        /// fractions and derives the platform's superelevated cut and fill heights as a rate times
        /// half of WidthCut or WidthFill. Camber and PlatformTurn decide which side's rate is used;
        /// NoTurn or missing rates give zero heights. It reads the stake's stored record, so it
        /// runs after SetSuperelevation.
        /// </summary>
        private void CalculateSuperelevatedHeight(CPVAlignment vAlignment, CPPlatform[] platforms, CPStake stake,Side cwSide)
        {
            CPSuperElevWideningData cwSuperElevData = (cwSide == Side.Left) ? this.LeftCWData : this.RightCWData;
            CPSuperElevation superElev = stake.GetSuperelevation(vAlignment.Guid);
            CPPlatform platform = platforms[(int)cwSide];

            //verificar as declividades
            if (cwSide == Side.Left && (superElev.LeftCW.Left == null || superElev.LeftCW.Right == null))
            {
                superElev.LeftCWSuperPlatform.SuperelevatedHeightCut = 0;
                superElev.LeftCWSuperPlatform.SuperelevatedHeightFill = 0;
                return;
            }
            else if (cwSide == Side.Right && (superElev.RightCW.Left == null || superElev.RightCW.Right == null))
            {
                superElev.RightCWSuperPlatform.SuperelevatedHeightCut = 0;
                superElev.RightCWSuperPlatform.SuperelevatedHeightFill = 0;
                return;
            }

            Int32 LEFT= 0;
            Int32 RIGTH = 1;

            Double[] declivs = new Double[2];
            CPSuperPlatform platSuper = null;

            if (cwSide == Side.Left)
            {
                // Dividing by 100 turns a percent rate into a slope, so -3 becomes -0.03.
                declivs[LEFT] = superElev.LeftCW.Left.Value / 100;
                declivs[RIGTH] = superElev.LeftCW.Right.Value / 100;
                platSuper = superElev.LeftCWSuperPlatform;
            }
            else
            {
                 declivs[LEFT] = superElev.RightCW.Left.Value / 100;
                 declivs[RIGTH] = superElev.RightCW.Right.Value / 100;
                 if(superElev.RightCWSuperPlatform == null)
                     superElev.RightCWSuperPlatform = new CPSuperPlatform();
                 platSuper = superElev.RightCWSuperPlatform;
            }           

            Double wheelSpace = 0;
            Double heightSpace = 0;
            // WidthCut feeds the cut height and WidthFill the fill height, each through half its
            // width.
            wheelSpace = platform.WidthCut;
            heightSpace = platform.WidthFill;

            PlatformTurn PATurn = platform.PlatformTurn;

            if (PlatformTurn.NoTurn == PATurn)
            {
                platSuper.SuperelevatedHeightCut = 0;
                platSuper.SuperelevatedHeightFill = 0;
                return;
            }

            Int32 turnInternal = 0;
            Int32 turnExternal = 0;
            Int32 side = 0;
            if (platform.PlatformCamber == PlatformCamber.Straight)
            {
                //caso o degrau seja sem Turn - legado percorrendo-se o alinhamento no sentido crescente de progressivas
                if ((PlatformTurn.Left == PATurn) || (PlatformTurn.Right == PATurn))
                {
                    side = (PlatformTurn.Left == PATurn) ? LEFT : RIGTH;
                    platSuper.SuperelevatedHeightCut = declivs[side] * -1 * (wheelSpace / 2);
                    platSuper.SuperelevatedHeightFill = declivs[side] * -1 * (heightSpace / 2);
                    return;
                }

                //degrau com turn - camber normal ou negativo
                if (stake.CurveH.CurveSense == CurveHSense.Right)
                {
                    turnInternal = RIGTH;
                    turnExternal = LEFT;
                }
                else
                {
                    turnInternal = LEFT;
                    turnExternal = RIGTH; ;
                }

                side = (PATurn == PlatformTurn.Internal) ? turnInternal : turnExternal;

                platSuper.SuperelevatedHeightFill = declivs[side] * -1 * (heightSpace / 2);
                platSuper.SuperelevatedHeightCut = declivs[side] * -1 * (wheelSpace / 2);
                return;
            }
            if (platform.PlatformCamber == PlatformCamber.Crowned)
            {
                //caso o degrau seja sem Turn - legado percorrendo-se o alinhamento no sentido crescente de progressivas
                if ((PlatformTurn.Left == PATurn) || (PlatformTurn.Right == PATurn))
                {
                    // A crowned platform with a fixed Left or Right turn is handled just as a
                    // straight one.
                    side = (PlatformTurn.Left == PATurn) ? LEFT : RIGTH;
                    platSuper.SuperelevatedHeightFill = declivs[side] * -1 * (heightSpace / 2);
                    platSuper.SuperelevatedHeightCut = declivs[side] * -1 * (wheelSpace / 2);
                    return;
                }
                else //degrau com turn - camber normal ou negativo
                {
                    Double decliv = declivs[LEFT];

                    // A normal crown, with rates equal and opposite and as steep as the platform
                    // slope, gives heights from the rate magnitude.
                    if (Math.Abs(declivs[LEFT]) == Math.Abs(declivs[RIGTH])
                        && (declivs[LEFT] + declivs[RIGTH] == 0)
                        && (Math.Abs(declivs[LEFT]) == Math.Abs(platform.Slope)))
                    {
                        platSuper.SuperelevatedHeightCut = wheelSpace / 2 * Math.Abs(decliv);
                        platSuper.SuperelevatedHeightFill = heightSpace / 2 * Math.Abs(decliv);
                        return ;
                    }

                    else if (declivs[LEFT] > declivs[RIGTH] )
                    {
                        turnInternal = RIGTH;
                        turnExternal = LEFT;
                    }
                    else
                    {
                        turnInternal = LEFT;
                        turnExternal = RIGTH;
                    }
                    // External uses minus the external rate and keeps its sign, while internal
                    // uses the rate magnitude, so internal heights are never negative.
                    if (PlatformTurn.External == PATurn)
                    {
                        decliv = declivs[turnExternal];
                        platSuper.SuperelevatedHeightCut = wheelSpace / 2 * decliv * -1;
                        platSuper.SuperelevatedHeightFill = heightSpace / 2 * decliv * -1;
                        return;
                    }
                    else
                    {
                        decliv = declivs[turnInternal];
                        platSuper.SuperelevatedHeightCut = wheelSpace / 2 * Math.Abs(decliv);
                        platSuper.SuperelevatedHeightFill = heightSpace / 2 * Math.Abs(decliv);
                        return;
                    }                   
                }
            }
        }
        /// <summary>
        /// Reads fields in the exact order SerializeOut writes them, after the base part, and only
        /// when Version is 1; any other version leaves the current values. PHIInfos is read into
        /// the collection the constructor created. The right table is read only when the stored
        /// flag says it was written.
        /// </summary>
        public override void SerializeIn(BinaryReader binStream)
        {
 	        base.SerializeIn(binStream);
            if (this.Version == 1)
            {              
                this.PHIInfos.SerializeIn(binStream);
                Double designSpeed = binStream.ReadDouble();
                this.DesignSpeed = (designSpeed != Double.PositiveInfinity) ? 
                    new Double ? (designSpeed) : new Double ?();
                this.LaneNumber = binStream.ReadInt32();
                this.VehicleWheelSpace = binStream.ReadDouble();
                this.MinimumValidLeftWidening = binStream.ReadDouble();
                this.MinimumValidRightWidening = binStream.ReadDouble();
                this.LeftCWData = new CPSuperElevWideningData();
                this.LeftCWData.SerializeIn(binStream);
                this.RightCWData = new CPSuperElevWideningData();
                bool dualCarriageway = binStream.ReadBoolean();
                if (dualCarriageway)
                    this.RightCWData.SerializeIn(binStream);
            }
        }
        /// <summary>
        /// Writes the base part, the PHI list, the design speed, lane number, wheel space, both
        /// minimum widenings and the left table, then a flag followed by the right table only for
        /// dual carriageways. Any change to this order needs the same change in SerializeIn.
        /// </summary>
        public override void SerializeOut(BinaryWriter binStream)
        { 	        
            base.SerializeOut(binStream);
            this.PHIInfos.SerializeOut(binStream);
            binStream.Write((this.DesignSpeed != null) ? (Double)this.DesignSpeed :
                Double.PositiveInfinity);
            binStream.Write(this.LaneNumber);
            binStream.Write(this.VehicleWheelSpace);
            binStream.Write(this.MinimumValidLeftWidening);
            binStream.Write(this.MinimumValidRightWidening);
            this.LeftCWData.SerializeOut(binStream);
            if (this.HAlignment.DualCarriageway)
            {
                binStream.Write(true);
                this.RightCWData.SerializeOut(binStream);
            }
            else
            {
                binStream.Write(false);
            }
        }
    }
}
