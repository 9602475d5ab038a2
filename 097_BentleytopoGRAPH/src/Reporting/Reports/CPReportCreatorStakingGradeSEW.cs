/*
 * Builds a matrix-mode staking report for a vertical alignment, with one table row per stake
 * holding its station, point names, coordinates, azimuth, grade and superelevation and widening
 * values. CreateReportData reads the alignment and settings into fields, picks and optionally
 * filters the stakes, and declares the columns. SetupHeader then gives each column extra header
 * boxes that stack into a multi-level header, and AddRowStake fills one DataRow per stake.
 * Right-carriageway columns are created and filled only for a dual carriageway. The lastNHP field
 * carries over from row to row, so a horizontal point name is printed only when it changes.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Bentley.topoGRAPH;
using Bentley.topoGRAPH.Dialogs.Roads;
using Bentley.topoGRAPH.Reporting;
using SysaNix;
using TortaTix;
using TortaTix.General;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Roads.VerticalAlignment;
using TortaTix.Roads.Super;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace Bentley.topoGRAPH.Reporting.Reports
{
	/// <summary>
	/// Report creator whose header groups grade, superelevation and widening columns under shared
	/// titles for each carriageway.
	/// </summary>
	public class CPReportCreatorStakingGradeSEW : CPReportCreator
	{
		private const string gradeRightCol = "Grade_Right";

		private const string gradeLeftCol = "Grade_Left";

		/// <summary>
		/// Vertical alignment taken from Reference; every method reads it, so CreateReportData must
		/// set it before any row or header is built.
		/// </summary>
		private TortaTix.Roads.VerticalAlignment.CPVAlignment vAlignmet;

		private SysaNix.StakingNotation notation;

		private double interval;

		private TortaTix.Roads.HorizontalAlignment.CPStakeCollection stakes;

		/// <summary>
		/// Start point name written in the previous row; it starts as null, so the first stake with
		/// a named curve prints its name.
		/// </summary>
		private string lastNHP;

		private CPReportDetails detail;

		public override List<CPReportSource> CreateReportData()
		{
			// The cast throws if Reference is not a CPVAlignment.
			this.vAlignmet = (CPVAlignment)this.Reference;
			this.notation = this.GraphDoc.Settings.RoadSettings.StakingNotation;
			// Passed with the notation to CPStakeFormatter so each station is formatted against
			// the stakeout interval.
			this.interval = this.vAlignmet.Stakeout.StakeoutInterval;
			this.detail = new CPReportDetails();
			string nvpLeftCaption;
			string nvpRightCaption;
			DataTable dataTable = new DataTable();
			Style descriptStyle = CPReportColumn.GetDefaultCellStyle();
			Style gradeStyle = CPReportColumn.GetDefaultCellStyle();
			gradeStyle.TextAlign = HorizontalAlign.Right;
			SizeU descriptSize = new CPReportColumn().Cell.Size;
			SizeU gradeSize = new CPReportColumn().Cell.Size;
			descriptSize.Width = Unit.Mm(14.0);
			gradeSize.Width = Unit.Mm(22.0);
			// Matrix mode lays the caption and its extra header boxes out as a grid above the data
			// cells.
			this.detail.RenderMode = RenderMode.Matrix;
			// A dual carriageway splits the vertical point column into left and right captions and
			// takes stakes for the right side; a single carriageway takes the left side.
			if (this.vAlignmet.Stakeout.HAlignment.DualCarriageway)
			{
				nvpLeftCaption = string.Format("{0} - {1}", CPReportCreatorStrings.NVP, CPReportCreatorStrings.Left);
				nvpRightCaption = string.Format("{0} - {1}", CPReportCreatorStrings.NVP, CPReportCreatorStrings.Right);
				string gradeCaption = string.Format("{0} - {1}", CPReportCreatorStrings.Grade, CPReportCreatorStrings.Left);
				this.stakes = this.vAlignmet.Stakeout.GetStakesVerticalAlignment(vAlignmet.Guid, CarriagewaySide.Right);
			}
			else
			{
				nvpLeftCaption = CPReportCreatorStrings.NVP;
				string gradeCaption = CPReportCreatorStrings.Grade;
				nvpRightCaption = string.Empty;
				this.stakes = this.vAlignmet.Stakeout.GetStakesVerticalAlignment(vAlignmet.Guid, CarriagewaySide.Left);
			}
			// The optional filter replaces the whole collection, and its result must be a
			// CPStakeCollection or the cast throws.
			if (this.Delegatefilter != null)
			{
				this.stakes = (CPStakeCollection)this.Delegatefilter(this.stakes);
			}
			// Column order here fixes the order of DataTable columns and header cells, and
			// SetupHeader later looks some of these columns up by key.
			this.detail.ReportColumns.Add(new CPReportColumn("Stake", PGCurveHStrings.Stake, descriptStyle, gradeSize));
			this.detail.ReportColumns.Add(new CPReportColumn("NHP", CPReportCreatorStrings.NHP, descriptStyle, descriptSize));
			this.detail.ReportColumns.Add(new CPReportColumn("NVP_Left", nvpLeftCaption, descriptStyle));
			if (this.vAlignmet.Stakeout.HAlignment.DualCarriageway)
			{
				this.detail.ReportColumns.Add(new CPReportColumn("NVP_Right", nvpRightCaption, descriptStyle));
			}
			this.detail.ReportColumns.Add(new CPReportColumn("X", "X", gradeStyle, gradeSize));
			this.detail.ReportColumns.Add(new CPReportColumn("Y", "Y", gradeStyle, gradeSize));
			this.detail.ReportColumns.Add(new CPReportColumn("Z", "Z", gradeStyle, gradeSize));
			this.detail.ReportColumns.Add(new CPReportColumn("Azimuth", CPReportCreatorStrings.Azimuth, gradeStyle, gradeSize));
			// This column is routed to AddEspecialBoxexGrade, whose title spans it and the four
			// road columns that follow.
			this.detail.ReportColumns.Add(new CPReportColumn("Grade_Left", CPReportCreatorStrings.Grade, gradeStyle, gradeSize));
			this.detail.ReportColumns.Add(new CPReportColumn("Road_Left_Elev_Left", CPReportCreatorStrings.abrLeft, gradeStyle, descriptSize));
			this.detail.ReportColumns.Add(new CPReportColumn("Road_Left_Elev_Right", CPReportCreatorStrings.abrRight, gradeStyle, descriptSize));
			this.detail.ReportColumns.Add(new CPReportColumn("Road_Left_Wide_Left", CPReportCreatorStrings.abrLeft, gradeStyle, descriptSize));
			this.detail.ReportColumns.Add(new CPReportColumn("Road_Left_Wide_Right", CPReportCreatorStrings.abrRight, gradeStyle, descriptSize));
			if (this.vAlignmet.Stakeout.HAlignment.DualCarriageway)
			{
				this.detail.ReportColumns.Add(new CPReportColumn("Grade_Right", CPReportCreatorStrings.Grade, gradeStyle, gradeSize));
				this.detail.ReportColumns.Add(new CPReportColumn("Road_Right_Elev_Left", CPReportCreatorStrings.abrLeft, gradeStyle, descriptSize));
				this.detail.ReportColumns.Add(new CPReportColumn("Road_Right_Elev_Right", CPReportCreatorStrings.abrRight, gradeStyle, descriptSize));
				this.detail.ReportColumns.Add(new CPReportColumn("Road_Right_Wide_Left", CPReportCreatorStrings.abrLeft, gradeStyle, descriptSize));
				this.detail.ReportColumns.Add(new CPReportColumn("Road_Right_Wide_Right", CPReportCreatorStrings.abrRight, gradeStyle, descriptSize));
			}
			// Must run after all columns are added, because the header builders read other
			// columns' caption widths by key, such as "Road_Left_Elev_Right".
			this.SetupHeader(this.detail.ReportColumns);
			foreach (CPReportColumn cpreportColumn in this.detail.ReportColumns)
			{
				// DataTable column names equal each PropertyValue, which is why AddRowStake can
				// address cells by these literal keys.
				dataTable.Columns.Add(cpreportColumn.PropertyValue);
			}
			// A null collection yields null only after the columns and header are built; an empty
			// collection still returns a report with no rows.
			if (this.stakes == null)
			{
				return null;
			}
			for (int i = 0; i < this.stakes.Count; i++)
			{
				// The index is passed so the first and last rows can receive vertical point names.
				this.AddRowStake(i, dataTable, this.stakes[i]);
			}
			this.detail.SetDataSource(dataTable);
			return new List<CPReportSource>
			{
				this.detail
			};
		}

		/// <summary>
		/// Writes one stake as a row of formatted strings; cells with no value become empty
		/// strings.
		/// </summary>
		private void AddRowStake(int i, DataTable dt, CPStake cpStake)
		{
			DataRow dataRow = dt.NewRow();
			// A NaN station is left blank instead of being formatted.
			dataRow["Stake"] = (!double.IsNaN(cpStake.Progressive.Value) ? CPStakeFormatter.ToString(cpStake.Progressive.Value, this.notation, this.interval) : string.Empty);
			// Blanks repeated names: stakes on curves starting at A, A, B give the rows "A", "",
			// "B".
			if (this.lastNHP != cpStake.CurveH.StartPointName)
			{
				dataRow["NHP"] = cpStake.CurveH.StartPointName;
				this.lastNHP = cpStake.CurveH.StartPointName;
			}
			else
			{
				dataRow["NHP"] = string.Empty;
			}
			// Only the first and last rows get vertical point names, namely the first and last
			// pivots of each side; middle rows leave these cells unset. With a single stake only
			// the first-row branch runs.
			if (i == 0)
			{
				CPPiv leftPiv = this.vAlignmet.LeftOrSinglePivs.FirstOrDefault<CPPiv>();
				CPPiv rightPiv = this.vAlignmet.RightPivs.FirstOrDefault<CPPiv>();
				dataRow["NVP_Left"] = ((leftPiv != null) ? leftPiv.Name : string.Empty);
				if (this.vAlignmet.Stakeout.HAlignment.DualCarriageway)
				{
					dataRow["NVP_Right"] = ((rightPiv != null) ? rightPiv.Name : string.Empty);
				}
			}
			else if (i == this.stakes.Count - 1)
			{
				CPPiv leftPiv = this.vAlignmet.LeftOrSinglePivs.LastOrDefault<CPPiv>();
				CPPiv rightPiv = this.vAlignmet.RightPivs.LastOrDefault<CPPiv>();
				dataRow["NVP_Left"] = ((leftPiv != null) ? leftPiv.Name : string.Empty);
				if (this.vAlignmet.Stakeout.HAlignment.DualCarriageway)
				{
					dataRow["NVP_Right"] = ((rightPiv != null) ? rightPiv.Name : string.Empty);
				}
			}
			// A null or infinite coordinate gives an empty cell; other values use the linear
			// number format.
			dataRow["X"] = ((cpStake.X == null || double.IsInfinity(cpStake.X.Value)) ? string.Empty : cpStake.X.Value.ToString(base.GetLinearFormat()));
			dataRow["Y"] = ((cpStake.Y == null || double.IsInfinity(cpStake.Y.Value)) ? string.Empty : cpStake.Y.Value.ToString(base.GetLinearFormat()));
			dataRow["Z"] = ((cpStake.Z == null || double.IsInfinity(cpStake.Z.Value)) ? string.Empty : cpStake.Z.Value.ToString(base.GetLinearFormat()));
			// Azimuth uses its own ToString, not the linear format.
			dataRow["Azimuth"] = cpStake.Azimuth.ToString();
			// Both grades are read even for a single carriageway, but the right one is written
			// only when the road is dual.
			double? gradeLeft = cpStake.GetGrade(this.vAlignmet.Guid, CarriagewaySide.Left);
			double? gradeRight = cpStake.GetGrade(this.vAlignmet.Guid, CarriagewaySide.Right);
			double? leftElevLeft = null;
			double? leftElevRight = null;
			double? leftWideLeft = null;
			double? leftWideRight = null;
			double? rightElevLeft = null;
			double? rightElevRight = null;
			double? rightWideLeft = null;
			double? rightWideRight = null;
			CPSuperElevation superelevation = cpStake.GetSuperelevation(this.vAlignmet.Guid);
			CPWidening widening = cpStake.GetWidening(this.vAlignmet.Guid);
			// The left carriageway values are read whenever superelevation exists, while RightCW
			// may be null and is then skipped, leaving the right values null.
			if (superelevation != null)
			{
				leftElevLeft = superelevation.LeftCW.Left;
				leftElevRight = superelevation.LeftCW.Right;
				if (superelevation.RightCW != null)
				{
					rightElevLeft = superelevation.RightCW.Left;
					rightElevRight = superelevation.RightCW.Right;
				}
			}
			// Widening follows the same pattern as superelevation: LeftCW is read whenever
			// widening exists, and RightCW only when present.
			if (widening != null)
			{
				leftWideLeft = widening.LeftCW.Left;
				leftWideRight = widening.LeftCW.Right;
				if (widening.RightCW != null)
				{
					rightWideLeft = widening.RightCW.Left;
					rightWideRight = widening.RightCW.Right;
				}
			}
			// Any null value here becomes an empty string, so missing superelevation or widening
			// shows as blank cells.
			dataRow["Grade_Left"] = ((gradeLeft != null) ? gradeLeft.Value.ToString(base.GetLinearFormat()) : string.Empty);
			dataRow["Road_Left_Elev_Left"] = ((leftElevLeft != null) ? leftElevLeft.Value.ToString(base.GetLinearFormat()) : string.Empty);
			dataRow["Road_Left_Elev_Right"] = ((leftElevRight != null) ? leftElevRight.Value.ToString(base.GetLinearFormat()) : string.Empty);
			dataRow["Road_Left_Wide_Left"] = ((leftWideLeft != null) ? leftWideLeft.Value.ToString(base.GetLinearFormat()) : string.Empty);
			dataRow["Road_Left_Wide_Right"] = ((leftWideRight != null) ? leftWideRight.Value.ToString(base.GetLinearFormat()) : string.Empty);
			// These keys exist only in the dual-carriageway column set, so writing them outside
			// this check would fail.
			if (this.vAlignmet.Stakeout.HAlignment.DualCarriageway)
			{
				dataRow["Grade_Right"] = ((gradeRight != null) ? gradeRight.Value.ToString(base.GetLinearFormat()) : string.Empty);
				dataRow["Road_Right_Elev_Left"] = ((rightElevLeft != null) ? rightElevLeft.Value.ToString(base.GetLinearFormat()) : string.Empty);
				dataRow["Road_Right_Elev_Right"] = ((rightElevRight != null) ? rightElevRight.Value.ToString(base.GetLinearFormat()) : string.Empty);
				dataRow["Road_Right_Wide_Left"] = ((rightWideLeft != null) ? rightWideLeft.Value.ToString(base.GetLinearFormat()) : string.Empty);
				dataRow["Road_Right_Wide_Right"] = ((rightWideRight != null) ? rightWideRight.Value.ToString(base.GetLinearFormat()) : string.Empty);
			}
			dt.Rows.Add(dataRow);
		}

		/// <summary>
		/// Picks a header layout for each column by its PropertyValue; the grade test runs first
		/// and matches both grade columns by substring.
		/// </summary>
		private void SetupHeader(CPReportColumnCollection cols)
		{
			foreach (CPReportColumn cpreportColumn in cols)
			{
				if (cpreportColumn.PropertyValue.IndexOf("Grade") > -1)
				{
					this.AddEspecialBoxexGrade(cpreportColumn);
				}
				else if (cpreportColumn.PropertyValue == "Road_Left_Elev_Left" || cpreportColumn.PropertyValue == "Road_Right_Elev_Left" || cpreportColumn.PropertyValue == "Road_Left_Wide_Left" || cpreportColumn.PropertyValue == "Road_Right_Wide_Left")
				{
					this.AddEspecialBoxexRoadsLeft(cpreportColumn);
				}
				else if (cpreportColumn.PropertyValue == "Road_Left_Elev_Right" || cpreportColumn.PropertyValue == "Road_Right_Elev_Right" || cpreportColumn.PropertyValue == "Road_Left_Wide_Right" || cpreportColumn.PropertyValue == "Road_Right_Wide_Right")
				{
					this.AddEspecialBoxexRoadsRight(cpreportColumn);
				}
				else
				{
					this.AddDefaultBoxes(cpreportColumn);
				}
			}
		}

		/// <summary>
		/// Adds a hidden spacer and a title box above a left-hand road column; the title covers
		/// this column and its right neighbour.
		/// </summary>
		private void AddEspecialBoxexRoadsLeft(CPReportColumn c)
		{
			HtmlTextBox titleBox = new HtmlTextBox();
			HtmlTextBox spacerBox = new HtmlTextBox();
			CPReportColumn.CopyPropertyStyle(c.Caption.Style, titleBox.Style);
			CPReportColumn.CopyPropertyStyle(c.Caption.Style, spacerBox.Style);
			base.SetBorderTop(titleBox);
			base.SetBorderTop(c.Caption);
			base.SetBorderMiddle(spacerBox);
			SizeU captionSize = c.Caption.Size;
			// Title width is this caption's width plus the width of the "Road_Left_Elev_Right"
			// caption, so two 14 mm captions give a 28 mm title.
			SizeU titleSize = new SizeU(captionSize.Width + this.detail.ReportColumns["Road_Left_Elev_Right"].Caption.Size.Width, c.Caption.Height);
			// "Elev" never starts these names, so a test above zero is enough; elevation columns
			// get the superelevation title and the rest get the widening title.
			titleBox.Value = ((c.PropertyValue.IndexOf("Elev") > 0) ? CPReportCreatorStrings.SuperElevation : CPReportCreatorStrings.SuperWidening);
			titleBox.Size = titleSize;
			spacerBox.Size = c.Caption.Size;
			// The spacer is invisible but keeps its height, so this column's stack stays as tall
			// as the grade column's.
			spacerBox.Visible = false;
			c.AditionalBoxesAbove.Add(spacerBox);
			c.AditionalBoxesAbove.Add(titleBox);
			c.Caption.Style.Padding.Bottom = Unit.Mm(0.0);
			c.Caption.Size = new SizeU(c.Caption.Size.Width, c.Caption.Size.Height);
		}

		/// <summary>
		/// Right-hand road columns carry no title, because the left neighbour's title spans them;
		/// two invisible bordered boxes keep the stack height aligned.
		/// </summary>
		private void AddEspecialBoxexRoadsRight(CPReportColumn c)
		{
			HtmlTextBox middleBox = new HtmlTextBox();
			HtmlTextBox bottomBox = new HtmlTextBox();
			CPReportColumn.CopyPropertyStyle(c.Caption.Style, middleBox.Style);
			CPReportColumn.CopyPropertyStyle(c.Caption.Style, bottomBox.Style);
			middleBox.Size = c.Caption.Size;
			bottomBox.Size = c.Caption.Size;
			middleBox.Visible = false;
			bottomBox.Visible = false;
			base.SetBorderTop(c.Caption);
			base.SetBorderMiddle(middleBox);
			base.SetBorderBottom(bottomBox);
			c.AditionalBoxesAbove.Add(middleBox);
			c.AditionalBoxesAbove.Add(bottomBox);
			c.Caption.Style.Padding.Bottom = Unit.Mm(0.0);
			c.Caption.Size = new SizeU(c.Caption.Size.Width, c.Caption.Size.Height);
		}

		/// <summary>
		/// Puts a road title above a grade column and a bordered box below it.
		/// </summary>
		private void AddEspecialBoxexGrade(CPReportColumn c)
		{
			HtmlTextBox titleBox = new HtmlTextBox();
			HtmlTextBox boxBelow = new HtmlTextBox();
			CPReportColumn.CopyPropertyStyle(c.Caption.Style, titleBox.Style);
			CPReportColumn.CopyPropertyStyle(c.Caption.Style, boxBelow.Style);
			SizeU titleSize;
			if (c.PropertyValue == "Grade_Right")
			{
				SizeU gradeCellSize = c.Cell.Size;
				// The title spans the grade cell plus four road captions; for example, 22 mm plus
				// 4 × 14 mm gives 126 mm when the road captions are 14 mm wide.
				titleSize = new SizeU(gradeCellSize.Width + this.detail.ReportColumns["Road_Right_Elev_Left"].Caption.Size.Width * 4.0, c.Caption.Size.Height);
				titleBox.Value = CPReportCreatorStrings.RightRoad;
			}
			else
			{
				SizeU gradeCellSize = c.Cell.Size;
				titleSize = new SizeU(gradeCellSize.Width + this.detail.ReportColumns["Road_Left_Elev_Left"].Caption.Width * 4.0, c.Caption.Size.Height);
				// The left grade title names the left road only when a right road exists as well.
				titleBox.Value = (this.vAlignmet.Stakeout.HAlignment.DualCarriageway ? CPReportCreatorStrings.LeftRoad : CPReportCreatorStrings.Road);
			}
			titleBox.Size = titleSize;
			boxBelow.Size = c.Caption.Size;
			base.SetBorderTop(c.Caption);
			base.SetBorderBottom(boxBelow);
			c.AditionalBoxesAbove.Add(titleBox);
			c.AditionalBoxesBelow.Add(boxBelow);
		}

		/// <summary>
		/// Frames an ordinary column as three stacked cells, with the caption as the middle one, so
		/// it matches the height of the grouped columns.
		/// </summary>
		private void AddDefaultBoxes(CPReportColumn col)
		{
			HtmlTextBox boxAbove = new HtmlTextBox();
			HtmlTextBox boxBelow = new HtmlTextBox();
			boxAbove.Size = col.Caption.Size;
			boxBelow.Size = col.Caption.Size;
			CPReportColumn.CopyPropertyStyle(col.Caption.Style, boxAbove.Style);
			CPReportColumn.CopyPropertyStyle(col.Caption.Style, boxBelow.Style);
			base.SetBorderTop(boxAbove);
			base.SetBorderMiddle(col.Caption);
			base.SetBorderBottom(boxBelow);
			col.AditionalBoxesAbove.Add(boxAbove);
			col.AditionalBoxesBelow.Add(boxBelow);
		}
	}
}
