/*
 * Gathers the road-section data that staking reports draw on. It picks the first project profile
 * of the sections in Reference and, when one exists, loads the stakeout, vertical alignment,
 * staking notation, interval and stake list into protected fields. CreateReportData returns null
 * in every case, so these fields are its only output. They must be filled before
 * GetTerrainProfileInfo or any other reader of them runs.
 */
using System;
using System.Collections.Generic;
using TortaTix.Roads.Sections;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Roads.VerticalAlignment;
using TortaTix;
using TortaTix.Surveying;
using CPGraphic.Document.Settings;
using CPGraphic.Document;
using SysaNix;
using Telerik.Reporting.Drawing;

namespace Bentley.topoGRAPH.Reporting.Reports
{
    public class CPReportCreatorSN : CPReportCreator
    {
        protected CPSections sections;
        protected CPStakeout stakeout;
        protected CPStakeCollection stakes;
        protected CPSectionProfileInfo currentProfileInfo;
        protected CPSettings settings;
        protected CPVAlignment vAlignmet;
        protected StakingNotation notation;
        protected double interval;
        protected CPReportDetails reportDetail;
        CPGraphDocRoad roadDoc;

        #region CreateReportData
        public override List<CPReportSource> CreateReportData()
        {
            roadDoc = graphDoc as CPGraphDocRoad;
            settings = roadDoc.Settings;

            sections = (CPSections)Reference;

            // Only the first info of type Project is taken. If there is none, the stakeout-related
            // fields below keep whatever values they already had.
            foreach (CPSectionProfileInfo info in sections.InfoCollection.Infos)
            {
                if (info.Type == ProfileType.Project)
                {
                    currentProfileInfo = info;
                    break;
                }
            }

            if (currentProfileInfo != null)
            {
                stakeout = sections.Stakeout;
                vAlignmet = sections.VAlignment;
                notation = settings.RoadSettings.StakingNotation;
                interval = stakeout.StakeoutInterval;

                // GetStakes is given a collection holding one default-constructed stake type.
                CPStakeTypeCollection col = new CPStakeTypeCollection();
                col.Add(new CPStakeType());

                stakes = stakeout.GetStakes(col);
            }

            return null;
        }
        #endregion


        #region GetInfo
        /// <summary>
        /// Returns the first NaturalTerrain profile info of the sections, or null when there is
        /// none. The sections field must already have been set by CreateReportData.
        /// </summary>
        public CPSectionProfileInfo GetTerrainProfileInfo()
        {
            CPSectionProfileInfo profilInfo = null;
            foreach (CPSectionProfileInfo info in sections.InfoCollection.Infos)
            {
                if (info.Type == ProfileType.NaturalTerrain)
                {
                    profilInfo = info;
                    break;
                }
            }

            return profilInfo;
        }
        #endregion

        #region AlignCaptionToCenter
        /// <summary>
        /// Centers every caption and right-aligns every cell of the given details. The parameter
        /// hides the reportDetail field of the same name.
        /// </summary>
        protected void AlignCaptionToCenter(CPReportDetails reportDetail)
        {
            foreach (CPReportColumn column in reportDetail.ReportColumns)
            {
                column.CaptionStyle.TextAlign = HorizontalAlign.Center;
                column.CellStyle.TextAlign = HorizontalAlign.Right;
            }
        }
        #endregion
    }
}
