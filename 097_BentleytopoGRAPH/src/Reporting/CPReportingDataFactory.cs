/*
 * Turns a report type into report data: CreateInstance picks a new creator object for the type,
 * and CreateDetail fills that creator with the document, reference object, controls and filter,
 * then returns what its CreateReportData builds. The single-control overload only wraps its
 * control in a list and forwards to the list overload, so both overloads share one path. A null
 * result means no creator was produced, either because the type has no case or because the
 * user-defined creator reported CancelSelection.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Bentley.topoGRAPH.Reporting.Reports;
using SysaNix;
using CPGraphic.Document;
using Bentley.topoGRAPH.Reporting.Filters;

namespace Bentley.topoGRAPH.Reporting
{
    public class CPReportingDataFactory
    {
        /// <summary>
        /// A null context is not turned into an empty list; it becomes a list holding one null
        /// entry.
        /// </summary>
        public List<CPReportSource> CreateDetail(CPReportType reportType, CPGraphDoc doc, CPObject reference, Control context, DelegateFilter delegateFilter)
        {
            List<Control> lstContext = new List<Control>() { context };
            return CreateDetail(reportType, doc, reference, lstContext, delegateFilter);
        }

        /// <summary>
        /// Only doc is checked, and a null doc raises ArgumentException rather than
        /// ArgumentNullException; reference, context and delegateFilter are handed to the creator
        /// as they are, null included.
        /// </summary>
        public List<CPReportSource> CreateDetail(CPReportType reportType, CPGraphDoc doc, CPObject reference, List<Control> context, DelegateFilter delegateFilter)
        {
            if(doc == null)
            {
                throw new ArgumentException("CPGraphDoc parameter could not be null");
            }

            CPReportCreator creator = CreateInstance(reportType);
            // A null creator comes back as a null list, not an empty one, so callers must check
            // for null.
            if(creator == null)
            {
                return null;
            }

            // All five settings are assigned before CreateReportData runs, so the creator holds
            // this call's values when it builds the data; each call gets a fresh creator, so
            // nothing carries over between calls.
            creator.ReportType = reportType;
            creator.Delegatefilter = delegateFilter;
            creator.GraphDoc = doc;
            creator.Reference = reference;
            creator.Context = context;
            return creator.CreateReportData();
        }

        /// <summary>
        /// Each call returns a new instance. Several types share one class, so the requested type
        /// reaches the creator only through ReportType, which CreateDetail sets after this returns.
        /// </summary>
        public CPReportCreator CreateInstance(CPReportType reportType)
        {
            switch(reportType)
            {
                case CPReportType.FieldBook:
                    return new CPReportCreatorFieldBook();
                case CPReportType.ContextFieldBook:
                    return new CPReportCreatorFieldBookContext();
                case CPReportType.Traverses:
                    return new CPReportCreatorTraverses();
                case CPReportType.RadialShots:
                    return new CPReportCreatorRadialShots();
                case CPReportType.ContextRadialShots:
                    return new CPReportCreatorRadialShotsContext();
                case CPReportType.Coordinates:
                    return new CPReportCreatorCoordinates();
                case CPReportType.HorizontalAlignment:
                    return new CPReportCreatorHorizontalAlignment();
                case CPReportType.PIH:
                    return new CPReportCreatorPhi();
                case CPReportType.PIHCurves:
                    return new CPReportCreatorPhiCurves();
                case CPReportType.Curves:
                    return new CPReportCreatorCurves();
                case CPReportType.Staking:
                    return new CPReportCreatorStaking();
                case CPReportType.Grade:
                    return new CPReportCreatorGrade();
                case CPReportType.StakeGrade:
                    return new CPReportCreatorStakingGrade();
                case CPReportType.StakeGradeSE:
                    return new CPReportCreatorStakingGradeSE();
                case CPReportType.StakeGradeW:
                    return new CPReportCreatorStakingGradeW();
                case CPReportType.StakeGradeSEW:
                    return new CPReportCreatorStakingGradeSEW();
                case CPReportType.VerticalAlignment:
                    return new CPReportCreatorVerticalAlignment();
                case CPReportType.PIV:
                    return new CPReportCreatorPiv();
                case CPReportType.PIVCurves:
                    return new CPReportCreatorPivCurves();
                case CPReportType.VerticalCurves:
                    return new CPReportCreatorVerticalCurves();
                case CPReportType.Section:
                    return new CPReportCreatorSections();
                case CPReportType.FinishedPlatformSN:
                    return new CPReportCreatorFinishedPlatformSN();
                // Single, left and right offsets all map to CPReportCreatorOffsetsSN; the
                // earthwork cases below follow the same pattern with CPReportCreatorEarthworkSN.
                case CPReportType.SingleCWOffsetsSN:
                    return new CPReportCreatorOffsetsSN();
                case CPReportType.LeftCWOffSetsSN:
                    return new CPReportCreatorOffsetsSN();
                case CPReportType.RightCWOffSetsSN:
                    return new CPReportCreatorOffsetsSN();
                case CPReportType.SingleCWEarthworkSN:
                    return new CPReportCreatorEarthworkSN();
                case CPReportType.LeftCWEarthworkSN:
                    return new CPReportCreatorEarthworkSN();
                case CPReportType.RightCWEarthworkSN:
                    return new CPReportCreatorEarthworkSN();
                case CPReportType.UserDefinedSN:
                    // CancelSelection is read right after construction, and when it is true the
                    // new creator is dropped and null is returned, which CreateDetail passes on as
                    // its own null result.
                    CPReportCreatorUserDefinedSN creator = new CPReportCreatorUserDefinedSN();
                    return creator.CancelSelection ? null : creator;
                case CPReportType.Volume:
                    return new CPReportCreatorVolume();
                // AzimuthDistance has no statements of its own and falls through, so it and Area
                // both get CPReportCreatorAzimuthDistance.
                case CPReportType.AzimuthDistance:
                case CPReportType.Area:
                    return new CPReportCreatorAzimuthDistance();
            }
            // Any type without a case, including values added to CPReportType later, ends here as
            // null rather than an exception.
            return null;
        }
    }
}
