/*
 * Lets the user edit a list of 3D points in a grid and writes the edits back into the caller's
 * list on OK. Load binds the grid to a BindingList of copies of the points, so cancelling leaves
 * the caller's points untouched. Column formats come from the coordinate and elevation precisions
 * in the settings, and NEC notation reorders and renames the X and Y columns. On OK the caller's
 * list object is cleared and refilled in place, so the caller sees the change through the same
 * reference.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using Janus.Windows.GridEX;

using SysaNix;
using CPControls;
using TortaTix.General;
using TortaTix.Point;
using CPGraphic.Document;
using CPGraphic.Document.Settings;

using Bentley.topoGRAPH.Resources.Strings;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using Janus.Windows.EditControls;

namespace Bentley.topoGRAPH.Dialogs
{
	public partial class DlgGeomPoints : DlgParent
	{
		private List<CPPoint3D> pointsCollection;
		private CPSettings settings;

		public DlgGeomPoints( List<CPPoint3D> points, CPSettings settings )
		{
			InitializeComponent();

			this.pointsCollection = points;
            this.settings = settings;
		}

		private void DlgPoints_Load( object sender, EventArgs e )
		{
			InitGridManual();
		}

		private void InitGridManual()
		{
			var source = new BindingList<CPPoint3D>();
			source.RaiseListChangedEvents = true;

			foreach( CPPoint3D point in pointsCollection )
			{
				//Add a copy of the point
				source.Add( new CPPoint3D( point ) );
			}

			this.gridPoints.SetDataBinding( source, null );
			this.gridPoints.RetrieveStructure();
			this.gridPoints.RootTable.Columns["X"].Position = 0;
			this.gridPoints.RootTable.Columns["X"].Visible = true;
			this.gridPoints.RootTable.Columns["X"].EditType = EditType.TextBox;
			this.gridPoints.RootTable.Columns["X"].TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
			// With CoordinatePrecision 3 the format string is "F3", so 12.34567 shows as 12.346.
			this.gridPoints.RootTable.Columns["X"].FormatString = string.Format( "F{0}", settings.CoordinatePrecision );
			this.gridPoints.RootTable.Columns["Y"].Position = 1;
			this.gridPoints.RootTable.Columns["Y"].Visible = true;
			this.gridPoints.RootTable.Columns["Y"].EditType = EditType.TextBox;
			this.gridPoints.RootTable.Columns["Y"].TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            this.gridPoints.RootTable.Columns["Y"].FormatString = string.Format("F{0}", settings.CoordinatePrecision);
			this.gridPoints.RootTable.Columns["Z"].Position = 2;
			this.gridPoints.RootTable.Columns["Z"].Visible = true;
			this.gridPoints.RootTable.Columns["Z"].EditType = EditType.TextBox;
			this.gridPoints.RootTable.Columns["Z"].TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            this.gridPoints.RootTable.Columns["Z"].FormatString = string.Format("F{0}", settings.ElevationPrecision);

			// In NEC notation Y is placed before X and captioned North, and X is captioned East.
			if (settings.AxisNotation == AxisNotation.NEC)
			{
				this.gridPoints.RootTable.Columns["Y"].Position = 1;
				this.gridPoints.RootTable.Columns["Y"].Caption = GlobalStrings.North;
				this.gridPoints.RootTable.Columns["X"].Position = 2;
				this.gridPoints.RootTable.Columns["X"].Caption = GlobalStrings.East;
			}
		}

		private void gridPoints_GetNewRow( object sender, GetNewRowEventArgs e )
		{
			e.NewRow = new CPPoint3D();
		}

		private void gridPoints_FormattingRow( object sender, RowLoadEventArgs e )
		{
			GridEXRow row = e.Row;
			CPPoint3D dataRow = (CPPoint3D)row.DataRow;

			PropertyDescriptorCollection collection = TypeDescriptor.GetProperties( typeof( CPPoint3D ) );

			PropertyDescriptor prop = collection["X"];
			CPDimensionConverter dimC = (CPDimensionConverter)prop.Converter;
			dimC.Precision = 1;
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			// UpdateData commits the cell being edited; if that fails the handler returns without
			// setting DialogResult, so the dialog stays open.
			if (this.gridPoints.UpdateData() == false)
			{
				return;
			}

			// The caller's list is refilled with the grid's copies, including any rows the grid
			// added, instead of copying values back into the original point objects.
			pointsCollection.Clear();
			var collection = (BindingList<CPPoint3D>)gridPoints.DataSource;

			foreach (var point in collection)
			{
				pointsCollection.Add(point);
			}

			DialogResult = DialogResult.OK;
		}
	}
}
