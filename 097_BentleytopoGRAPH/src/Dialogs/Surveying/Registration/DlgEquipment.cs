/*
 * Edits a list of survey equipment read from a file. The grid shows one row per CPEquipment in the
 * collection, and selecting a row builds a new PGEquipment property grid for that item inside the
 * group box. CurrentEquipmentOK must pass before the user moves to another row, adds an item or
 * closes the form; a failed check cancels that action. The collection is loaded in Load, bound to
 * the grid in CreateGrid, and written back to the same path when the form closes. Reserved items
 * are tinted green and cannot be deleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using Janus.Windows.GridEX;
using SysaNix;
using TortaTix.Surveying;

namespace Bentley.topoGRAPH.Dialogs.Surveying.Registration
{
    public partial class DlgEquipment : DlgParent
    {
		/// <summary>
		/// Editor for the current row. It is replaced on each selection change, so at most one is
		/// live, and the old one must be detached and disposed before the next is made.
		/// </summary>
		PGEquipment pgEquipment;
        /// <summary>
        /// Path used both to load the collection and to save it back.
        /// </summary>
        string filePath;
        /// <summary>
        /// Null until Load runs. After that it is the grid's data source and is edited in place by
        /// the grid, the property grid and the buttons.
        /// </summary>
        CPEquipmentCollection equipmentCollection;

        /// <summary>
        /// Only stores the file name. Nothing is read until Load, so the collection is still null
        /// after construction.
        /// </summary>
        public DlgEquipment( string filename )
            : base()
        {
            InitializeComponent();
            pgEquipment = null;
            equipmentCollection = null;
            filePath = filename;
        }

        private void DlgEquipment_Load( object sender, EventArgs e )
        {
            // This must come before CreateGrid, because the grid binds to this collection.
            equipmentCollection = CPEquipmentCollection.Load( filePath );
            CreateGrid();
        }

        private void DlgEquipment_FormClosing( object sender, FormClosingEventArgs e )
        {
            // An invalid current item cancels closing, so the form stays open for correction. The
            // check shows its own message.
            if ( !CurrentEquipmentOK() )
            {
                e.Cancel = true;
                return;
            }			
            // SaveEquipment shows its own error if writing fails. Its return value is not checked
            // here, so closing goes ahead either way.
            SaveEquipment();
        }

        public void CreateGrid()
        {
            gridEquipment.SetDataBinding( equipmentCollection, null );
            // RetrieveStructure builds columns from the bound item type. The calls below then
            // relabel, order and hide those columns by property name.
            gridEquipment.RetrieveStructure();

            // Running display index. Each call takes the next slot: Name 0, SerialNumber 1,
            // EquipmentType 2, Description 3.
            int column = 0;

            gridEquipment.SetTextColumn( "Name", DlgEquipmentSrings.String2, column++, 200,
                true, false, EditType.NoEdit );

            gridEquipment.SetTextColumn( "SerialNumber", DlgEquipmentSrings.String3, column++, 82, true, false,
                EditType.NoEdit );

            // The type column is a drop-down list built from the enum-to-name map that CPEquipment
            // returns.
            Dictionary<EquipmentType, string> equipmentType = CPEquipment.GetEquipmentTypeName();
            gridEquipment.SetDropDownListColumn( "EquipmentType", DlgEquipmentSrings.String4, column++, 150,
                SysaNix.CPEnumHelper<EquipmentType>.DictionaryToObjects( equipmentType ), true, false);

            gridEquipment.SetTextColumn( "Description", DlgEquipmentSrings.Description, column++, 200, true, false,
                EditType.NoEdit );

            // RetrieveStructure also creates columns for these properties; hiding them leaves only
            // the four set up above visible.
            gridEquipment.HideColumn( "ReadingUnit" );
            gridEquipment.HideColumn( "VerticalAngleOrigin" );
            gridEquipment.HideColumn( "TelescopeHeight" );
            gridEquipment.HideColumn( "HorizontalAngleSD" );
            gridEquipment.HideColumn( "VerticalAngleSD" );
            gridEquipment.HideColumn( "DistanceSDMm" );
            gridEquipment.HideColumn( "DistanceSDPpm" );
        }

        private void gridEquipment_CurrentCellChanging( object sender, CurrentCellChangingEventArgs e )
        {
            // Validation runs only when the target cell is on a different row than the current
            // one. Moving between cells of the same row, or having no current row, skips it.
            // Cancelling keeps the cursor on the invalid row.
            if ( gridEquipment.CurrentRow != null && gridEquipment.Row != e.Row.Position )
            {
                if ( !CurrentEquipmentOK() )
                {
                    e.Cancel = true;
                }
            }
        }

        private void gridEquipment_SelectionChanged( object sender, EventArgs e )
        {
            buttonDelete.Enabled = gridEquipment.CurrentRow != null;

            if ( gridEquipment.CurrentRow != null )
            {
                if ( pgEquipment != null )
                {
                    // The old editor is removed from the group box and unhooked before disposal,
                    // so its PropertyChanged no longer reaches this form.
                    groupBoxPG.Controls.Remove( pgEquipment );
                    pgEquipment.PropertyChanged -= new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyChangedEventHandler( pgEquipment_PropertyChanged );
                    pgEquipment.Dispose();
                }
                pgEquipment = new PGEquipment( AppCfg.Instance.AppSettings, (CPEquipment)gridEquipment.CurrentRow.DataRow, equipmentCollection );
                pgEquipment.PropertyChanged += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyChangedEventHandler( pgEquipment_PropertyChanged );
                pgEquipment.Location = new System.Drawing.Point( 0, 0 );
                pgEquipment.Size = new System.Drawing.Size( 1000, 1000 );
                // Fill docking makes the editor fill the group box, overriding the fixed location
                // and size set above.
                pgEquipment.Dock = DockStyle.Fill;
                groupBoxPG.Controls.Add( pgEquipment );

                CPEquipment cpEquipment = (CPEquipment)gridEquipment.CurrentRow.DataRow;
                if ( cpEquipment != null )
                {
                    // The button is enabled at the top when a row is current and turned off here only for reserved
                    // equipment, which must never be deleted.
                    buttonDelete.Enabled = !cpEquipment.Reserved;
                }
            }
        }

        private void gridEquipment_FormattingRow( object sender, RowLoadEventArgs e )
        {
            CPEquipment cpEquipment = (CPEquipment)e.Row.DataRow;
            // Only reserved items get a row style; all other rows keep the grid's alternating
            // colours.
            if ( cpEquipment != null && cpEquipment.Reserved )
            {
                e.Row.RowStyle = new GridEXFormatStyle();
                e.Row.RowStyle.BackColor = System.Drawing.Color.LightGreen;
            }
        }

        private void gridEquipment_GetNewRow( object sender, GetNewRowEventArgs e )
        {
            // Supplies the object for the grid's bottom new-row, so rows entered there are
            // CPEquipment instances.
            e.NewRow = new CPEquipment();
        }

        private void pgEquipment_PropertyChanged( object sender, VisualHint.SmartPropertyGrid.PropertyChangedEventArgs e )
        {
            // Reformats the current row so the grid shows the value just changed in the property
            // grid, including the reserved tint.
            gridEquipment.CurrentRow.Format();
        }

        private bool SaveEquipment()
        {
            // Writes the whole collection to the constructor's path. If the collection reports
            // failure, an error is shown and false is returned.
            if ( !equipmentCollection.Save( filePath ) )
            {
                CPUserMessage.ShowError( DlgEquipmentSrings.Error_saving_equipment_file, "" );
                return false;
            }
            return true;
        }

        private void buttonNew_Click( object sender, EventArgs e )
        {
            // The item being left must pass validation before a new one is added, the same rule
            // used for row changes and closing.
            if ( !CurrentEquipmentOK() )
            {
                return;
            }
            CPEquipment eqp = new CPEquipment();
            equipmentCollection.Add( eqp );
            // Refetch reloads rows so the added item appears. Its row is then found by Guid,
            // because its position is not known, and made current.
            gridEquipment.Refetch();

            IEnumerable<GridEXRow> query = from row in gridEquipment.GetRows()
                                           where ((CPEquipment)row.DataRow).Guid == eqp.Guid
                                           select row;
            foreach ( GridEXRow row in query )
            {
                gridEquipment.Row = row.Position;
                break;
            }
        }

        private void buttonDelete_Click( object sender, EventArgs e )
        {
            CPEquipment cpEquipment = (CPEquipment)gridEquipment.CurrentRow.DataRow;
            // Reserved items are refused with an error before any confirmation is asked.
            if (cpEquipment.Reserved)
            {
                CPUserMessage.ShowError(SurveyStringTable.NotDeleteDefaultEquip, "");
                return;
            }

            // The question ends with the serial number and a question mark; any answer other than
            // Yes cancels.
            if (CPUserMessage.ShowQuestion(DlgEquipmentSrings.String1 + cpEquipment.SerialNumber + "?", "") != DialogResult.Yes)
            {
                return;
            }

            try
            {
                // The position is read before removal. After Refetch the cursor moves one row up,
                // or stays at 0. Example: deleting row 3 selects row 2, and deleting row 0 selects
                // the new row 0.
                int position = gridEquipment.CurrentRow.Position;
                equipmentCollection.Remove(cpEquipment);

                gridEquipment.Refetch();
                if (position > 0)
                {
                    position--;
                }
                gridEquipment.Row = position;
            }
            catch (Exception ex)
            {
                // Any exception from removal or repositioning is shown in a message box instead of
                // propagating.
                MessageBox.Show(ex.Message, "DlgEquipment - btDelete_Click()");
            }
        }

        public bool CurrentEquipmentOK()
        {
            // An empty grid, or a row with no item, counts as valid, so it never blocks navigation
            // or closing.
            if ( gridEquipment.CurrentRow == null || gridEquipment.CurrentRow.DataRow == null )
                return true;

            CPEquipment cpEquipment = (CPEquipment)gridEquipment.CurrentRow.DataRow;

            // Every failed rule is appended as its own line and shown once. Example: a bad name
            // plus a missing telescope height on a Theodolite gives a two-line error and false.
            string problems = "";

            if ( !equipmentCollection.IsNameValid( cpEquipment, cpEquipment.Name ) )
                problems += SurveyStringTable.EquipmentNameInvalid + "\n";
            
            if ( !equipmentCollection.IsSerialNumberValid( cpEquipment, cpEquipment.SerialNumber ) )
                problems += SurveyStringTable.EquipmentSerialNumberInvalid + "\n";
            
            // Telescope height is required only for Theodolite equipment; other types skip this
            // rule.
            if ( cpEquipment.EquipmentType == EquipmentType.Theodolite ) 
            {
                if ( !cpEquipment.TelescopeHeight.HasValue )
                    problems += SurveyStringTable.TelescopeHeightInvalid + "\n";
            }
            if ( problems.Length > 0 ) 
            {
                CPUserMessage.ShowError( problems.ToString(), "" );
                return false;
            }

            return true;
        }
    }
}
