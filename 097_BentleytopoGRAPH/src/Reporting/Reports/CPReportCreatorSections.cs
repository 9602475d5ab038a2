/*
 * Builds the data for a cross-section report: for each stake of the sections' stakeout, one table
 * holds the formatted stake name, the azimuth and the current profile type, and a second table
 * lists that stake's profile points. CreateReportData first stores the road settings, stakeout and
 * stake list in fields and reads the profile chosen in the section editing view. The two table
 * builders read those fields, so they work only after CreateReportData has set them. The profile
 * type caption is computed once into a field and copied into every stake table. Point tables take
 * each point's side from the sign of its distance and show the distance as an absolute value.
 */
using System.Collections.Generic;
using SysaNix;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Roads.Sections;
using CPGraphic.Document;
using CPGraphic.Document.Settings;
using Bentley.topoGRAPH.Dialogs.Sections;
using TortaTix;

namespace Bentley.topoGRAPH.Reporting.Reports
{
    public class CPReportCreatorSections : CPReportCreator
    {
        #region Atributos

        /// <summary>
        /// Seções
        /// </summary>
        private CPSections sections;

        /// <summary>
        /// Estaqueamento
        /// </summary>
        private CPStakeout stakeout;

        /// <summary>
        /// Estacas
        /// </summary>
        private CPStakeCollection stakes;

        /// <summary>
        /// Informações do perfil atual
        /// </summary>
        private CPSectionProfileInfo currentProfileInfo;

        /// <summary>
        /// Perfil atual
        /// </summary>
        private CPSectionProfile currentProfile;

        /// <summary>
        /// Configurações
        /// </summary>
        private CPSettings settings;
        #endregion

        #region Reports

        /// <summary>
        /// Gera os dados para popular o relatório
        /// </summary>
        /// <returns>Lista com um relatório da estaca e um dos pontos do perfil para cada estaca</returns>
        public override List<CPReportSource> CreateReportData()
        {
            //parametros basicos
            CPGraphDocRoad docRoad = this.graphDoc as CPGraphDocRoad;
            // The settings supply the staking notation and the angular, linear and elevation
            // precisions used by both table builders, so they must be stored before the loop
            // below.
            this.settings = docRoad.Settings;
            // Reference is cast directly, so any reference that is not a CPSections throws
            // InvalidCastException here.
            this.sections = (CPSections)this.Reference;
            
            this.stakeout = this.sections.Stakeout;
            this.stakes = this.stakeout.GetStakes(new CPStakeTypeCollection() { new CPStakeType() });
            if (this.Delegatefilter != null)
            {
                // The filter may replace the collection, but its result must still be a
                // CPStakeCollection or the cast throws.
                this.stakes = (CPStakeCollection)this.Delegatefilter(this.stakes);
            }

            //obtem as informações do perfil atual
            EditSectionsControl editSec = Bentley.topoGRAPH.AppCfg.Instance.CurrentGraphView.DocView.Control as EditSectionsControl;

            // The profile comes from the control of the current view, so the report follows the
            // profile selected there; its Guid selects each stake's own profile in the loop.
            this.currentProfileInfo = editSec.CurrentProfileInfoGet;

            // Computed once because it is the same for every stake; CreateFromStake reads the
            // field, so this must run before the loop.
            strProfileType = this.GetProfileTypeName(this.currentProfileInfo);

            List<CPReportSource> result = new List<CPReportSource>();

            // Entries alternate per stake: with 3 stakes the list holds 6 entries, in the order
            // stake 1, points 1, stake 2, points 2, stake 3, points 3.
            foreach (CPStake stake in this.stakes)
            {
                result.Add(this.CreateFromStake(stake));
                // The field is overwritten on each pass, so after the loop it holds the last
                // stake's profile.
                this.currentProfile = stake.GetProfile(this.currentProfileInfo.Guid);

                // If the point builder catches OutOfMemoryException it returns null, and that null
                // is added to the list as it is.
                result.Add(this.CreateFromSectionPoints(this.currentProfile.Points));
            }

            return result;
        }

        /// <summary>
        /// Starts empty and is filled by CreateReportData before any stake table is built.
        /// </summary>
        private string strProfileType = "";

        /// <summary>
        /// Maps the five listed ProfileType values to their captions; any other value throws, which
        /// ends the whole report before any table is added.
        /// </summary>
        private string GetProfileTypeName(CPSectionProfileInfo secInfo)
        {
            switch (secInfo.Type)
            {
                case ProfileType.NaturalTerrain:
                    return CPReportCreatorStrings.NaturalTerrain;
                case ProfileType.Measurement:
                    return CPReportCreatorStrings.Measurement;
                case ProfileType.GeologicalLevel:
                    return CPReportCreatorStrings.GeologicalLevel;
                case ProfileType.Project:
                    return CPReportCreatorStrings.Project;
                case ProfileType.Generic:
                    return CPReportCreatorStrings.Generic;
                default:
                    throw new System.Exception("Profile type not defined");
            }
        }

        /// <summary>
        /// Cria Section Stake
        /// </summary>
        /// <param name="stake">stake</param>
        /// <returns>section stake</returns>
        protected CPReportDetails CreateFromStake(CPStake stake)
        {
            // The table for one stake has three columns, and each PropertyValue must match a
            // DataTable column name set below.
            CPReportDetails report = new CPReportDetails();
            report.ReportColumns.Add(new CPReportColumn() { PropertyValue = "Stake", CaptionValue = CPReportCreatorStrings.Name });
            report.ReportColumns.Add(new CPReportColumn() { PropertyValue = "Azimuth", CaptionValue = CPReportCreatorStrings.Azimuth });
            report.ReportColumns.Add(new CPReportColumn() { PropertyValue = "ProfileType", CaptionValue = CPReportCreatorStrings.ProfileType });

            List<CPStake> selectedStakes = new List<CPStake>()
                                               {
                                                   stake
                                               };
            // A one-element list makes ToDataTable produce exactly one row with only the Stake and
            // Azimuth properties; the raw values are then replaced by formatted strings.
            System.Data.DataTable stakesTable = selectedStakes.ToDataTable(new List<string>()
                                                                               {
                                                                                  "Stake",
                                                                                  "Azimuth"
                                                                               });
            stakesTable.Columns.Add("ProfileType");
            // This loop runs once, and it formats the stake parameter directly rather than reading
            // values from the row.
            for (int i = 0; i < stakesTable.Rows.Count; i++)
            {
                System.Data.DataRow row = stakesTable.Rows[i];
                // The progressive distance is written as a stake name using the staking notation
                // from the settings and the stakeout interval.
                row["Stake"] = CPStakeFormatter.ToString((double)(stake.Progressive.Value), this.settings.RoadSettings.StakingNotation, this.stakeout.StakeoutInterval);
                row["Azimuth"] = stake.Azimuth.ToString(this.settings.AngularPrecision, this.settings.AngularUnits);
                row["ProfileType"] = this.strProfileType;
            }

            report.SetDataSource(stakesTable);

            report.FormatDataSource();
            return report;
        }

        /// <summary>
        /// Builds one table per point list; row i is filled from points[i], which relies on
        /// ToDataTable keeping the list order.
        /// </summary>
        protected CPReportDetails CreateFromSectionPoints(System.ComponentModel.BindingList<CPSectionProfilePoint> points)
        {
            CPReportDetails report = new CPReportDetails();
            report.ReportColumns.Add(new CPReportColumn() { PropertyValue = "Name", CaptionValue = CPReportCreatorStrings.Name });
            report.ReportColumns.Add(new CPReportColumn() { PropertyValue = "Description", CaptionValue = CPReportCreatorStrings.Description });
            report.ReportColumns.Add(new CPReportColumn() { PropertyValue = "Side", CaptionValue = CPReportCreatorStrings.Side });
            var distColumn = new CPReportColumn() { PropertyValue = "Distance", CaptionValue = CPReportCreatorStrings.Distance };
            distColumn.CellStyle.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            report.ReportColumns.Add(distColumn);
            var elevColumn = new CPReportColumn() { PropertyValue = "Elevation", CaptionValue = CPReportCreatorStrings.Elevation };
            elevColumn.CellStyle.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            report.ReportColumns.Add(elevColumn);

            System.Data.DataTable reportPoints = null;

            try
            {
                reportPoints = points.ToDataTable(new List<string>() { "Name", "Description", "Distance", "Elevation" });
                reportPoints.Columns.Add("Side");
                // With LinearPrecision 3 the format is "{0:0.000}", so a distance of -4.25 is
                // shown as "4.250".
                string strDistFormat = "{0:0." + new string('0', this.settings.LinearPrecision) + "}";
                string strElevFormat = "{0:0." + new string('0', this.settings.ElevationPrecision) + "}";

                for (int i = 0; i < reportPoints.Rows.Count; i++)
                {
                    System.Data.DataRow row = reportPoints.Rows[i];

                    // The side is taken from the signed distance before the absolute value below
                    // drops the sign.
                    row["Side"] = this.GetSide((double)points[i].Distance);
                    row["Description"] = this.ReplaceIllegalCharacters(points[i].Description);

                    // Only the magnitude is shown, because the side column already carries the
                    // sign: -4.25 gives Left and "4.250".
                    row["Distance"] = string.Format(strDistFormat, System.Math.Abs((double)points[i].Distance));
                    row["Elevation"] = string.Format(strElevFormat, points[i].Elevation);
                }

                report.SetDataSource(reportPoints);
                return report;
            }
            catch (System.OutOfMemoryException)
            {
                // On OutOfMemoryException the user sees an error message and the method returns
                // null instead of a table.
                CPUserMessage.Show(CPReportCreatorStrings.InsufficientMemory, MessageType.Error);
                return null;
            }
        }

        /// <summary>
        /// A negative distance gives Left, a positive one Right, and exactly zero gives Aligned.
        /// </summary>
        private string GetSide(double dist)
        {
            if (dist < 0)
            {
                return CPReportCreatorStrings.Left;
            }
            else if (dist > 0)
            {
                return CPReportCreatorStrings.Right;
            }
            else
            {
                return CPReportCreatorStrings.Aligned;
            }
        }


        /// <summary>
        /// Every "&amp;" in a point description is replaced by a space before the text reaches the
        /// report.
        /// The point keeps its own text.
        /// </summary>
        private string ReplaceIllegalCharacters(string description)
        {
            return description.Replace("&", " ");
        }

        #endregion
    }
}
