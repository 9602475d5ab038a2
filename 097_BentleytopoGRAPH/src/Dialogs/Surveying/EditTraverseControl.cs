/*
 * Shows a survey traverse in a read-only grid, with one row per traverse point and, between each
 * pair of neighbouring points, a leg row holding the plan azimuth and distance between them.
 * OnLoad first builds the columns on an empty binding list and then fills that list from the
 * traverse. After the wizard edits the traverse, the same list is cleared and refilled and
 * TraverseReloaded is raised. Selecting rows raises PointsSelected with the graphic points behind
 * the selected point rows. Column layout is stored in the project document under a key made from
 * the traverse Guid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using CPControls;
using Janus.Windows.GridEX;

using Bentley.topoGRAPH.Reporting;

using TortaTix.Surveying;
using TortaTix.Point;
using CPGraphic;
using CPGraphic.Document;
using CPGraphic.GraphObject;
using Bentley.topoGRAPH.EngineViewer;
using Telerik.Reporting.Drawing;

namespace Bentley.topoGRAPH.Dialogs.Surveying
{
	public partial class EditTraverseControl : Bentley.topoGRAPH.Dialogs.DlgBasic.EditControlParent
	{
		/// <summary>
		/// Raised from traverseGrid_SelectionChanged with null when no row is selected, otherwise
		/// with a list that may be empty.
		/// </summary>
		public event PointsSelectedEventHandler PointsSelected;

		private CPGraphDocSurveyFieldBook fieldbookDoc;
		private CPSurveyTraverse traverse;
		private CPDocView docView;
		/// <summary>
		/// Set by a column move or resize and cleared once the layout has been saved, so a Leave
		/// without changes writes nothing.
		/// </summary>
		private bool traverseGridChanged;
		private CPGraphic.Document.Settings.CPSettings Settings
		{ get { return fieldbookDoc.Settings; } }
		public CPGridEX Grid
		{ get { return traverseGrid; } }

		public delegate void TraverseReloadedEventHandler(CPGraphDocSurveyFieldBook fieldbookDoc, CPSurveyTraverse traverse);
		public event TraverseReloadedEventHandler TraverseReloaded;

		/// <summary>
		/// Leaves the document, traverse and view unset; only the public constructor supplies what
		/// OnLoad and the command handlers use.
		/// </summary>
		protected EditTraverseControl()
		{
			InitializeComponent();
		}

		public EditTraverseControl(CPGraphDocSurveyFieldBook fieldbook,CPSurveyTraverse traverse,CPDocView dView)
		{
			InitializeComponent();
			this.fieldbookDoc = fieldbook;
			this.traverse = traverse;
			docView = dView;
        }

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// The order matters: FillTraverseGrid casts the grid's DataSource to the list that
			// CreateTraverseGrid binds.
			CreateTraverseGrid();
			FillTraverseGrid();
		}

		private void CreateTraverseGrid()
		{
			// Binding an empty list and calling RetrieveStructure lets the grid take its fields
			// from TagGridTraverse, which the Set*Column calls below then configure by field name.
			BindingList<TagGridTraverse> bls = new BindingList<TagGridTraverse>();
			traverseGrid.SetDataBinding(bls, null);
			traverseGrid.RetrieveStructure();

			int index = 0;
            CPReportColumn tempColumn = new CPReportColumn();
            Unit fontSize = tempColumn.CellStyle.Font.Size;
            double scale = 0.52;
            // Takes the text before the first 'p' of the font size; for example, if the size
            // prints as 10pt, this gives 10 × 0.52 = 5.2.
            double size = Convert.ToDouble(fontSize.ToString().Split('p')[0]) * scale;

            Telerik.Reporting.Drawing.Unit pixelSize = new Telerik.Reporting.Drawing.Unit(0, UnitType.Pixel) + new Telerik.Reporting.Drawing.Unit(size, UnitType.Point);
            // The summed unit is parsed the same way and rounded away from zero, so a parsed 6.5
            // becomes 7, giving text columns 91 wide and coordinate columns 140 wide.
            int Width = Convert.ToInt32(Math.Round(Convert.ToDouble(pixelSize.ToString().Split('p')[0]), MidpointRounding.AwayFromZero));
            int columnWidth = 13 * Width;

            traverseGrid.SetTextColumn("PointName", Bentley.topoGRAPH.Dialogs.Surveying.EditTraverseControlStrings.String1, index++, columnWidth, true, false, EditType.NoEdit);
			traverseGrid.SetTextColumn("Pointdescription", Bentley.topoGRAPH.Dialogs.Surveying.EditTraverseControlStrings.String2, index++, columnWidth, true, false, EditType.NoEdit);
			// Both branches bind the same X and Y fields; only the headers and column order
			// change, with north (Y) placed before east (X).
			if (this.Settings.AxisNotation == SysaNix.AxisNotation.XYZ)
			{
				traverseGrid.SetDimensionColumn("X", "X", index++, 20 * Width, this.Settings.CoordinatePrecision, true, false, EditType.NoEdit);
                traverseGrid.SetDimensionColumn("Y", "Y", index++, 20 * Width, this.Settings.CoordinatePrecision, true, false, EditType.NoEdit);
            }
			else
			{
				traverseGrid.SetDimensionColumn("Y", "N", index++, 20 * Width, this.Settings.CoordinatePrecision, true, false, EditType.NoEdit);
				traverseGrid.SetDimensionColumn("X", "E", index++, 20 * Width, this.Settings.CoordinatePrecision, true, false, EditType.NoEdit);
			}

			traverseGrid.SetDimensionColumn("Z", Bentley.topoGRAPH.Dialogs.Surveying.EditTraverseControlStrings.String3, index++, columnWidth, this.Settings.ElevationPrecision, true, false, EditType.NoEdit);

			traverseGrid.SetTextColumn("PlanAzimuth", Bentley.topoGRAPH.Dialogs.Surveying.EditTraverseControlStrings.String4, index++, columnWidth, true, false, EditType.NoEdit);
			// Azimuth is bound as formatted text, so it is right-aligned explicitly.
			traverseGrid.RootTable.Columns["PlanAzimuth"].TextAlignment = TextAlignment.Far;
			traverseGrid.SetDimensionColumn("PlanDistance", Bentley.topoGRAPH.Dialogs.Surveying.EditTraverseControlStrings.String5, index++, columnWidth, this.Settings.LinearPrecision, true, false, EditType.NoEdit);

			// The saved layout is applied last so it overrides the default widths and order set
			// above; it uses the same key as SaveFieldBookGridExColumnsProperties.
			traverseGrid.SetGridColumnsProperties(fieldbookDoc.CurrentProjectDoc.LoadGridExColumnsProperties(traverse.Guid.ToString() + "_traverseGrid"));
		}
		private void FillTraverseGrid()
		{
			BindingList<TagGridTraverse> bls = (BindingList<TagGridTraverse>)traverseGrid.DataSource;
			traverseGrid.SuspendBinding();
            // For n points this adds 2n−1 rows; for 3 points the rows are P0, leg 0–1, P1, leg
            // 1–2, P2. An empty traverse adds no rows.
            for (int iPoint = 0; iPoint < traverse.Points.Count(); iPoint++)
			{
				CPSurveyTraversePoint point = traverse.Points[iPoint];
				//Points
				TagGridTraverse bl = new TagGridTraverse();
				bls.Add(bl);
				bl.PointName = point.Name;
				bl.Pointdescription = point.Description;
				bl.Y = point.Y;
				bl.X = point.X;
				bl.Z = point.Z;
                bl.TraversePoint = point;
                // The last point has no following leg.
                if (iPoint < traverse.Points.Count() - 1)
				{
					CPSurveyTraversePoint pointnext = traverse.Points[iPoint + 1];
					//Azimuts
					TagGridTraverse legRow = new TagGridTraverse();
					bls.Add(legRow);
					// If either end point is invalid, the leg row stays blank.
					if (point.Point.IsValid() && pointnext.Point.IsValid())
					{
						TortaTix.General.CPAzimuth PlanAzimuth = new TortaTix.General.CPAzimuth(point.Point, pointnext.Point);
						double PlanDistance =point.Point.GetDistance(pointnext.Point);
						legRow.PlanAzimuth=PlanAzimuth.ToString(Settings.AngularPrecision, Settings.AngularUnits);
						// An infinite distance is shown as an empty cell.
						legRow.PlanDistance=(PlanDistance == double.PositiveInfinity)?null: PlanDistance;
					}
					else
					{
						legRow.PlanAzimuth = null;
						legRow.PlanDistance = null;
					}
				}
			}
			traverseGrid.ResumeBinding();
		}

		private void traverseGrid_SelectionChanged(object sender, EventArgs e)
		{
			if (PointsSelected == null)
				return;
			if (traverseGrid.SelectedItems.Count == 0)
			{
				PointsSelected(null);
				return;
			}
			List<CPGraphPoint> points = new List<CPGraphPoint>();
			foreach (GridEXSelectedItem item in traverseGrid.SelectedItems)
			{
				GridEXRow row = item.GetRow();
				TagGridTraverse tag = (TagGridTraverse)row.DataRow;
				// Leg rows carry no TraversePoint and are skipped, so a selection of only leg rows
				// raises an empty list rather than null.
				if (tag != null && !(tag.TraversePoint == null))
					points.Add((CPGraphPoint)tag.TraversePoint.Reference);
			}
			PointsSelected(points);
		}

		private void ReloadTraverse()
		{
			BindingList<TagGridTraverse> bls = (BindingList<TagGridTraverse>)traverseGrid.DataSource;
			// The same list is cleared and not replaced, so the grid stays bound to it and
			// FillTraverseGrid appends fresh rows.
			bls.Clear();
			FillTraverseGrid();
			if (TraverseReloaded != null)
				TraverseReloaded(fieldbookDoc, traverse);
		}
		public void SelectPoint(CPSurveyTraversePoint point)
		{
			this.traverseGrid.ClearCellSelection();
			foreach (GridEXRow row in traverseGrid.GetRows())
			{
				// Leg rows have no PointName and never match a named point; the first match wins
				// when names repeat.
				if (point.Name == ((TagGridTraverse)row.DataRow).PointName)
				{
					this.traverseGrid.Row = row.Position;
					break;
				}
			}
		}
		public void SelectLine(CPPoint3D start, CPPoint3D end)
		{
		}

		private void CommandExportCSV_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
		{
			string fileName = null;
			traverseGrid.ExportToCSV(ref fileName);
		}

		private void commandEditTraverse_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
		{
			DlgTraverseWizard dlg = new DlgTraverseWizard(fieldbookDoc, traverse);
			dlg.ShowDialog();
			// The grid is refilled and the plan view redrawn only when the wizard left the
			// fieldbook marked as changed.
			if (fieldbookDoc.Changed)
			{
				this.ReloadTraverse();
				docView.GraphViewPlan.RefreshScreen(true);
			}
		}

		private void commandReportTraverse_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
		{
			DlgReportingPreview dlg = new DlgReportingPreview(fieldbookDoc,traverse,CPReportType.Traverses,docView);
			dlg.ShowDialog();
		}

		private void commandsettings_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
		{
			DlgSurveyingOptions dlg = new DlgSurveyingOptions(fieldbookDoc.Settings, fieldbookDoc.CurrentProjectDoc.Settings, docView.GraphViewPlan,true,true,true,false);
			dlg.InitialPage = DocInfoType.Fieldbook;

			dlg.ShowDialog();
			dlg.Dispose();
		}

		// Gérer l'enregistrement des propriétés des colonnes des grilles et l'application de ces propriétés au chargement d'un fieldbook
		private void SaveFieldBookGridExColumnsProperties()
		{
            if (this.traverseGridChanged == true)
            {
                // The layout is saved and then loaded back into the grid, so the grid shows what
                // was stored; clearing the flag makes the next Leave skip the save.
                fieldbookDoc.CurrentProjectDoc.SaveGridExColumnsProperties(traverse.Guid.ToString() + "_traverseGrid", traverseGrid.GetGridColumnsProperties());

                this.traverseGrid.SetGridColumnsProperties(fieldbookDoc.CurrentProjectDoc.LoadGridExColumnsProperties(traverse.Guid.ToString() + "_traverseGrid"));

                this.traverseGridChanged = false;
            }
        }

		private void traverseGrid_ColumnMoved(object sender, ColumnActionEventArgs e)
		{
			this.traverseGridChanged = true;
			// A moved column is saved at once, while a resize only sets the flag and is saved when
			// the grid loses focus.
			SaveFieldBookGridExColumnsProperties();
		}

		private void traverseGrid_SizingColumn(object sender, SizingColumnEventArgs e)
		{
			this.traverseGridChanged = true;
		}

		private void traverseGrid_Leave(object sender, EventArgs e)
		{
			SaveFieldBookGridExColumnsProperties();
		}

	}
}
