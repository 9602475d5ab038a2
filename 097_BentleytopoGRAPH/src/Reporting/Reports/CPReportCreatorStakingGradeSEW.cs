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
	public class CPReportCreatorStakingGradeSEW : CPReportCreator
	{
		private const string gradeRightCol = "Grade_Right";

		private const string gradeLeftCol = "Grade_Left";

		private TortaTix.Roads.VerticalAlignment.CPVAlignment vAlignmet;

		private SysaNix.StakingNotation notation;

		private double interval;

		private TortaTix.Roads.HorizontalAlignment.CPStakeCollection stakes;

		private string lastNHP;

		private CPReportDetails detail;

		public override List<CPReportSource> CreateReportData()
		{
			this.vAlignmet = (CPVAlignment)this.Reference;
			this.notation = this.GraphDoc.Settings.RoadSettings.StakingNotation;
			this.interval = this.vAlignmet.Stakeout.StakeoutInterval;
			this.detail = new CPReportDetails();
			string text;
			string text2;
			DataTable dataTable = new DataTable();
			Style descriptStyle = CPReportColumn.GetDefaultCellStyle();
			Style gradeStyle = CPReportColumn.GetDefaultCellStyle();
			gradeStyle.TextAlign = HorizontalAlign.Right;
			SizeU descriptSize = new CPReportColumn().Cell.Size;
			SizeU gradeSize = new CPReportColumn().Cell.Size;
			descriptSize.Width = Unit.Mm(14.0);
			gradeSize.Width = Unit.Mm(22.0);
			this.detail.RenderMode = RenderMode.Matrix;
			// Column captions and the carriageway side used to fetch stakes both depend on whether
			// the horizontal alignment is dual.
			if (this.vAlignmet.Stakeout.HAlignment.DualCarriageway)
			{
				text = string.Format("{0} - {1}", CPReportCreatorStrings.NVP, CPReportCreatorStrings.Left);
				text2 = string.Format("{0} - {1}", CPReportCreatorStrings.NVP, CPReportCreatorStrings.Right);
				string text3 = string.Format("{0} - {1}", CPReportCreatorStrings.Grade, CPReportCreatorStrings.Left);
				this.stakes = this.vAlignmet.Stakeout.GetStakesVerticalAlignment(vAlignmet.Guid, CarriagewaySide.Right);
			}
			else
			{
				text = CPReportCreatorStrings.NVP;
				string text3 = CPReportCreatorStrings.Grade;
				text2 = string.Empty;
				this.stakes = this.vAlignmet.Stakeout.GetStakesVerticalAlignment(vAlignmet.Guid, CarriagewaySide.Left);
			}
			if (this.Delegatefilter != null)
			{
				// The filter may replace the stake collection. Its result must be a
				// CPStakeCollection or the cast throws.
				this.stakes = (CPStakeCollection)this.Delegatefilter(this.stakes);
			}
			// Column order here is the order in the table and the report, and the header grouping
			// depends on the grade and edge columns staying next to each other.
			this.detail.ReportColumns.Add(new CPReportColumn("Stake", PGCurveHStrings.Stake, descriptStyle, gradeSize));
			this.detail.ReportColumns.Add(new CPReportColumn("NHP", CPReportCreatorStrings.NHP, descriptStyle, descriptSize));
			this.detail.ReportColumns.Add(new CPReportColumn("NVP_Left", text, descriptStyle));
			if (this.vAlignmet.Stakeout.HAlignment.DualCarriageway)
			{
				this.detail.ReportColumns.Add(new CPReportColumn("NVP_Right", text2, descriptStyle));
			}
			this.detail.ReportColumns.Add(new CPReportColumn("X", "X", gradeStyle, gradeSize));
			this.detail.ReportColumns.Add(new CPReportColumn("Y", "Y", gradeStyle, gradeSize));
			this.detail.ReportColumns.Add(new CPReportColumn("Z", "Z", gradeStyle, gradeSize));
			this.detail.ReportColumns.Add(new CPReportColumn("Azimuth", CPReportCreatorStrings.Azimuth, gradeStyle, gradeSize));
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
			// Headers are built only after all columns exist, because the special boxes look up
			// sibling columns by name to size their titles.
			this.SetupHeader(this.detail.ReportColumns);
			// Data table columns use the same keys that AddRowStake writes into.
			foreach (CPReportColumn cpreportColumn in this.detail.ReportColumns)
			{
				dataTable.Columns.Add(cpreportColumn.PropertyValue);
			}
			// With no stakes, no report source is returned at all.
			if (this.stakes == null)
			{
				return null;
			}
			for (int i = 0; i < this.stakes.Count; i++)
			{
				this.AddRowStake(i, dataTable, this.stakes[i]);
			}
			this.detail.SetDataSource(dataTable);
			return new List<CPReportSource>
			{
				this.detail
			};
		}

		private void AddRowStake(int i, DataTable dt, CPStake cpStake)
		{
			DataRow dataRow = dt.NewRow();
			// A NaN station gives an empty stake label instead of a formatted station.
			dataRow["Stake"] = (!double.IsNaN(cpStake.Progressive.Value) ? CPStakeFormatter.ToString(cpStake.Progressive.Value, this.notation, this.interval) : string.Empty);
			// A horizontal point name is printed only on the first stake of each run with the same
			// name. The field keeps its value between rows, so a repeated name stays blank until
			// the name changes.
			if (this.lastNHP != cpStake.CurveH.StartPointName)
			{
				dataRow["NHP"] = cpStake.CurveH.StartPointName;
				this.lastNHP = cpStake.CurveH.StartPointName;
			}
			else
			{
				dataRow["NHP"] = string.Empty;
			}
			// Vertical point names appear only on the first and last rows. With a single stake,
			// only the first pivots are written, since this branch is taken first.
			if (i == 0)
			{
				CPPiv cppiv = this.vAlignmet.LeftOrSinglePivs.FirstOrDefault<CPPiv>();
				CPPiv cppiv2 = this.vAlignmet.RightPivs.FirstOrDefault<CPPiv>();
				dataRow["NVP_Left"] = ((cppiv != null) ? cppiv.Name : string.Empty);
				// "NVP_Right" is a table column only on dual carriageways, so writing it otherwise
				// would fail.
				if (this.vAlignmet.Stakeout.HAlignment.DualCarriageway)
				{
					dataRow["NVP_Right"] = ((cppiv2 != null) ? cppiv2.Name : string.Empty);
				}
			}
			else if (i == this.stakes.Count - 1)
			{
				CPPiv cppiv = this.vAlignmet.LeftOrSinglePivs.LastOrDefault<CPPiv>();
				CPPiv cppiv2 = this.vAlignmet.RightPivs.LastOrDefault<CPPiv>();
				dataRow["NVP_Left"] = ((cppiv != null) ? cppiv.Name : string.Empty);
				if (this.vAlignmet.Stakeout.HAlignment.DualCarriageway)
				{
					dataRow["NVP_Right"] = ((cppiv2 != null) ? cppiv2.Name : string.Empty);
				}
			}
			// A missing or infinite coordinate leaves the cell empty rather than printing a
			// number.
			dataRow["X"] = ((cpStake.X == null || double.IsInfinity(cpStake.X.Value)) ? string.Empty : cpStake.X.Value.ToString(base.GetLinearFormat()));
			dataRow["Y"] = ((cpStake.Y == null || double.IsInfinity(cpStake.Y.Value)) ? string.Empty : cpStake.Y.Value.ToString(base.GetLinearFormat()));
			dataRow["Z"] = ((cpStake.Z == null || double.IsInfinity(cpStake.Z.Value)) ? string.Empty : cpStake.Z.Value.ToString(base.GetLinearFormat()));
			dataRow["Azimuth"] = cpStake.Azimuth.ToString();
			double? grade = cpStake.GetGrade(((CPObject)this.vAlignmet).Guid, CarriagewaySide.Left);
			double? grade2 = cpStake.GetGrade(((CPObject)this.vAlignmet).Guid, CarriagewaySide.Right);
			double? num = null;
			double? num2 = null;
			double? num3 = null;
			double? num4 = null;
			double? num5 = null;
			double? num6 = null;
			double? num7 = null;
			double? num8 = null;
			CPSuperElevation superelevation = cpStake.GetSuperelevation(((CPObject)this.vAlignmet).Guid);
			CPWidening widening = cpStake.GetWidening(((CPObject)this.vAlignmet).Guid);
			// The left (or only) carriageway is always read when superelevation exists. The right
			// values stay null unless RightCW is present, and null values print as empty cells.
			if (superelevation != null)
			{
				num = superelevation.LeftCW.Left;
				num2 = superelevation.LeftCW.Right;
				if (superelevation.RightCW != null)
				{
					num5 = superelevation.RightCW.Left;
					num6 = superelevation.RightCW.Right;
				}
			}
			if (widening != null)
			{
				num3 = widening.LeftCW.Left;
				num4 = widening.LeftCW.Right;
				if (widening.RightCW != null)
				{
					num7 = widening.RightCW.Left;
					num8 = widening.RightCW.Right;
				}
			}
			dataRow["Grade_Left"] = ((grade != null) ? grade.Value.ToString(base.GetLinearFormat()) : string.Empty);
			dataRow["Road_Left_Elev_Left"] = ((num != null) ? num.Value.ToString(base.GetLinearFormat()) : string.Empty);
			dataRow["Road_Left_Elev_Right"] = ((num2 != null) ? num2.Value.ToString(base.GetLinearFormat()) : string.Empty);
			dataRow["Road_Left_Wide_Left"] = ((num3 != null) ? num3.Value.ToString(base.GetLinearFormat()) : string.Empty);
			dataRow["Road_Left_Wide_Right"] = ((num4 != null) ? num4.Value.ToString(base.GetLinearFormat()) : string.Empty);
			// These columns exist only on dual carriageways. Right carriageway data is still
			// gathered above but only written here.
			if (this.vAlignmet.Stakeout.HAlignment.DualCarriageway)
			{
				dataRow["Grade_Right"] = ((grade2 != null) ? grade2.Value.ToString(base.GetLinearFormat()) : string.Empty);
				dataRow["Road_Right_Elev_Left"] = ((num5 != null) ? num5.Value.ToString(base.GetLinearFormat()) : string.Empty);
				dataRow["Road_Right_Elev_Right"] = ((num6 != null) ? num6.Value.ToString(base.GetLinearFormat()) : string.Empty);
				dataRow["Road_Right_Wide_Left"] = ((num7 != null) ? num7.Value.ToString(base.GetLinearFormat()) : string.Empty);
				dataRow["Road_Right_Wide_Right"] = ((num8 != null) ? num8.Value.ToString(base.GetLinearFormat()) : string.Empty);
			}
			dt.Rows.Add(dataRow);
		}

		private void SetupHeader(CPReportColumnCollection cols)
		{
			foreach (CPReportColumn cpreportColumn in cols)
			{
				// Both "Grade_Left" and "Grade_Right" match here. Any new column whose name
				// contains "Grade" would get the grade header too.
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

		private void AddEspecialBoxexRoadsLeft(CPReportColumn c)
		{
			HtmlTextBox htmlTextBox = new HtmlTextBox();
			HtmlTextBox htmlTextBox2 = new HtmlTextBox();
			CPReportColumn.CopyPropertyStyle(c.Caption.Style, htmlTextBox.Style);
			CPReportColumn.CopyPropertyStyle(c.Caption.Style, htmlTextBox2.Style);
			base.SetBorderTop(htmlTextBox);
			base.SetBorderTop(c.Caption);
			base.SetBorderMiddle(htmlTextBox2);
			SizeU size = c.Caption.Size;
			// The group title is as wide as this caption plus the "Road_Left_Elev_Right" caption,
			// so one title spans the left/right pair: 14 mm + 14 mm = 28 mm. This lookup needs
			// every column added before SetupHeader runs.
			SizeU size2 = new SizeU(size.Width + this.detail.ReportColumns["Road_Left_Elev_Right"].Caption.Size.Width, c.Caption.Height);
			// "Elev" sits after the "Road_X_" prefix, so the index is above zero for elevation
			// columns; widening columns get the widening title instead.
			htmlTextBox.Value = ((c.PropertyValue.IndexOf("Elev") > 0) ? CPReportCreatorStrings.SuperElevation : CPReportCreatorStrings.SuperWidening);
			htmlTextBox.Size = size2;
			htmlTextBox2.Size = c.Caption.Size;
			// The hidden box keeps this column's header as tall as the others.
			htmlTextBox2.Visible = false;
			c.AditionalBoxesAbove.Add(htmlTextBox2);
			c.AditionalBoxesAbove.Add(htmlTextBox);
			c.Caption.Style.Padding.Bottom = Unit.Mm(0.0);
			c.Caption.Size = new SizeU(c.Caption.Size.Width, c.Caption.Size.Height);
		}

		private void AddEspecialBoxexRoadsRight(CPReportColumn c)
		{
			HtmlTextBox htmlTextBox = new HtmlTextBox();
			HtmlTextBox htmlTextBox2 = new HtmlTextBox();
			CPReportColumn.CopyPropertyStyle(c.Caption.Style, htmlTextBox.Style);
			CPReportColumn.CopyPropertyStyle(c.Caption.Style, htmlTextBox2.Style);
			htmlTextBox.Size = c.Caption.Size;
			htmlTextBox2.Size = c.Caption.Size;
			// Both boxes stay hidden. They only keep these header rows level with the titled
			// columns on their left.
			htmlTextBox.Visible = false;
			htmlTextBox2.Visible = false;
			base.SetBorderTop(c.Caption);
			base.SetBorderMiddle(htmlTextBox);
			base.SetBorderBottom(htmlTextBox2);
			c.AditionalBoxesAbove.Add(htmlTextBox);
			c.AditionalBoxesAbove.Add(htmlTextBox2);
			c.Caption.Style.Padding.Bottom = Unit.Mm(0.0);
			c.Caption.Size = new SizeU(c.Caption.Size.Width, c.Caption.Size.Height);
		}

		private void AddEspecialBoxexGrade(CPReportColumn c)
		{
			HtmlTextBox htmlTextBox = new HtmlTextBox();
			HtmlTextBox htmlTextBox2 = new HtmlTextBox();
			CPReportColumn.CopyPropertyStyle(c.Caption.Style, htmlTextBox.Style);
			CPReportColumn.CopyPropertyStyle(c.Caption.Style, htmlTextBox2.Style);
			SizeU size;
			if (c.PropertyValue == "Grade_Right")
			{
				SizeU size2 = c.Cell.Size;
				// The title covers the grade cell plus the four carriageway columns after it: 22
				// mm + 4 × 14 mm = 78 mm. This only runs when "Grade_Right" exists, which happens
				// only on dual carriageways.
				size = new SizeU(size2.Width + this.detail.ReportColumns["Road_Right_Elev_Left"].Caption.Size.Width * 4.0, c.Caption.Size.Height);
				htmlTextBox.Value = CPReportCreatorStrings.RightRoad;
			}
			else
			{
				SizeU size3 = c.Cell.Size;
				// Same span for the left or only carriageway: 22 mm + 4 × 14 mm = 78 mm.
				size = new SizeU(size3.Width + this.detail.ReportColumns["Road_Left_Elev_Left"].Caption.Width * 4.0, c.Caption.Size.Height);
				// With one carriageway the title reads as plain road rather than left road.
				htmlTextBox.Value = (this.vAlignmet.Stakeout.HAlignment.DualCarriageway ? CPReportCreatorStrings.LeftRoad : CPReportCreatorStrings.Road);
			}
			htmlTextBox.Size = size;
			htmlTextBox2.Size = c.Caption.Size;
			base.SetBorderTop(c.Caption);
			base.SetBorderBottom(htmlTextBox2);
			c.AditionalBoxesAbove.Add(htmlTextBox);
			c.AditionalBoxesBelow.Add(htmlTextBox2);
		}

		/// <summary>
		/// Ordinary columns get an empty box above and below, so their captions line up with the
		/// three-row grouped headers.
		/// </summary>
		private void AddDefaultBoxes(CPReportColumn col)
		{
			HtmlTextBox htmlTextBox = new HtmlTextBox();
			HtmlTextBox htmlTextBox2 = new HtmlTextBox();
			htmlTextBox.Size = col.Caption.Size;
			htmlTextBox2.Size = col.Caption.Size;
			CPReportColumn.CopyPropertyStyle(col.Caption.Style, htmlTextBox.Style);
			CPReportColumn.CopyPropertyStyle(col.Caption.Style, htmlTextBox2.Style);
			base.SetBorderTop(htmlTextBox);
			base.SetBorderMiddle(col.Caption);
			base.SetBorderBottom(htmlTextBox2);
			col.AditionalBoxesAbove.Add(htmlTextBox);
			col.AditionalBoxesBelow.Add(htmlTextBox2);
		}
	}
}
