/*
 * Drives the first step of the communication wizard, where the user picks a manufacturer, then a
 * model, then an operation from three chained list boxes. Those list indices become the
 * selectedManufacturer, selectedModel and selectedOperation fields that the rest of the partial
 * class reads. Choosing a manufacturer resets the report options and calls FillModel to repopulate
 * the model list; choosing a model calls FillOperation for that manufacturer and model index;
 * choosing an operation maps both indices through nested switches. The manufacturer and model
 * handlers disable buttonNext, and a non-negative operation index or a checked report radio button
 * enables it again. The mapping depends on the item order that FillModel and FillOperation put
 * into the lists, so the lists and the switches must be changed together.
 */
using Bentley.MicroStation;



using System;
using System.Windows.Forms;
using System.Collections.Generic;

using Bentley.topoGRAPH.Support;

using Bentley.Interop.MicroStationDGN;

using Bentley.topoGRAPH.Dialogs.DlgBasic;
namespace Bentley.topoGRAPH.Dialogs.Surveying.Communication
{
    public partial class DlgCommunicationWizard : DlgParent
	{
		/*-------------------------------------------*/
		/*Metodos para los controles del formulario  */
		/*-------------------------------------------*/
		// ListBox que muestra las operaciones disponibles
        private void listBoxOperation_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Resolves the manufacturer again from the displayed text of the selected manufacturer
            // item, so that text must be a key of DictManufacturer and a manufacturer must still
            // be selected when this handler runs. The result is stored in selectedManufacturer on
            // every call, even when no operation is selected.
            selectedManufacturer = DictManufacturer[(String)listBoxManufacturer.SelectedItem];
            // Both values are positions in the lists filled by FillModel and FillOperation, not
            // identifiers, so they only carry meaning together with the list contents. -1 means
            // nothing is selected in that list.
            int optModel = listBoxModel.SelectedIndex, optOperation = listBoxOperation.SelectedIndex;
            // With no operation selected the handler leaves selectedModel, selectedOperation and
            // buttonNext as they were, so the disabling done by the model or manufacturer handler
            // stays in effect.
            if (optOperation != -1)
            {
                // Control.Invoke runs the delegate synchronously on the thread that owns
                // buttonNext. The button is enabled as soon as any operation index exists, before
                // the switch below decides whether that index maps to a model and operation.
                buttonNext.Invoke(new EventHandler(delegate
                {
                    buttonNext.Enabled = true;
                }));
                // Each manufacturer branch turns the pair (model index, operation index) into a
                // DataColectorModel and a CommOperation. Combinations that no case matches leave
                // the earlier value of either field in place. For example, Topcon model 0 with
                // operation index 3 sets selectedModel to GTS210 but keeps whatever
                // selectedOperation held before.
                switch (selectedManufacturer)
                {
                    // For Topcon the model index follows the nine entries FillModel adds, from
                    // "GTS210 Series" at 0 to "OS Series" at 8.
                    case Manufacturer.TOPCON:
                        // Models 0 to 5 each fix the model first and then map operation rows 0, 1
                        // and 2 to RECEIVE, TRANSMIT and FORMAT by name rather than by cast.
                        switch (optModel)
                        {
                            case 0:
                                selectedModel = DataColectorModel.GTS210;
                                switch (optOperation)
                                {
                                    case 0: selectedOperation = CommOperation.RECEIVE; break;
                                    case 1: selectedOperation = CommOperation.TRANSMIT; break;
                                    case 2: selectedOperation = CommOperation.FORMAT; break;
                                }
                                break;
                            case 1:
                                selectedModel = DataColectorModel.GTS220;
                                switch (optOperation)
                                {
                                    case 0: selectedOperation = CommOperation.RECEIVE; break;
                                    case 1: selectedOperation = CommOperation.TRANSMIT; break;
                                    case 2: selectedOperation = CommOperation.FORMAT; break;
                                }
                                break;
                            case 2:
                                selectedModel = DataColectorModel.GTS310;
                                switch (optOperation)
                                {
                                    case 0: selectedOperation = CommOperation.RECEIVE; break;
                                    case 1: selectedOperation = CommOperation.TRANSMIT; break;
                                    case 2: selectedOperation = CommOperation.FORMAT; break;
                                }
                                break;
                            case 3:
                                selectedModel = DataColectorModel.GTS600;
                                switch (optOperation)
                                {
                                    case 0: selectedOperation = CommOperation.RECEIVE; break;
                                    case 1: selectedOperation = CommOperation.TRANSMIT; break;
                                    case 2: selectedOperation = CommOperation.FORMAT; break;
                                }
                                break;
                            // GTS700 is the only one of the first six Topcon models with a fourth
                            // row, which maps index 3 to EXPORT.
                            case 4:
                                selectedModel = DataColectorModel.GTS700;
                                switch (optOperation)
                                {
                                    case 0: selectedOperation = CommOperation.RECEIVE; break;
                                    case 1: selectedOperation = CommOperation.TRANSMIT; break;
                                    case 2: selectedOperation = CommOperation.FORMAT; break;
                                    case 3: selectedOperation = CommOperation.EXPORT; break;
                                }
                                break;
                            case 5:
                                selectedModel = DataColectorModel.CTS3000;
                                switch (optOperation)
                                {
                                    case 0: selectedOperation = CommOperation.RECEIVE; break;
                                    case 1: selectedOperation = CommOperation.TRANSMIT; break;
                                    case 2: selectedOperation = CommOperation.FORMAT; break;
                                }
                                break;
                            // For the TopSURV entry the operation row also chooses the model
                            // variant. Rows 0 to 2 all mean FORMAT, for TOPSURVRAW, TOPSURVGTS6
                            // and TOPSURVGTS7 respectively, and row 3 is EXPORT with TOPSURVRAW.
                            case 6:
                                switch (optOperation)
                                {
                                    case 0:
                                        selectedModel = DataColectorModel.TOPSURVRAW;
                                        selectedOperation = CommOperation.FORMAT;
                                        break;
                                    case 1:
                                        selectedModel = DataColectorModel.TOPSURVGTS6;
                                        selectedOperation = CommOperation.FORMAT;
                                        break;
                                    case 2:
                                        selectedModel = DataColectorModel.TOPSURVGTS7;
                                        selectedOperation = CommOperation.FORMAT;
                                        break;
                                    case 3:
                                        selectedModel = DataColectorModel.TOPSURVRAW;
                                        selectedOperation = CommOperation.EXPORT;
                                        break;
                                }
                                break;
                            // ES Series works like TopSURV. Rows 0 and 1 pick the plain and the
                            // Sokkia variant for FORMAT, and row 2 exports with the plain variant.
                            case 7:
                                switch (optOperation)
                                {
                                    case 0:
                                        selectedModel = DataColectorModel.TOPCON_ES_SERIES;
                                        selectedOperation = CommOperation.FORMAT;
                                        break;
                                    case 1:
                                        selectedModel = DataColectorModel.TOPCON_ES_SERIES_SOKKIA;
                                        selectedOperation = CommOperation.FORMAT;
                                        break;
                                    case 2:
                                        selectedModel = DataColectorModel.TOPCON_ES_SERIES;
                                        selectedOperation = CommOperation.EXPORT;
                                        break;
                                }
                                break;
                            // OS Series follows the same pattern with the TopSURV and Sokkia
                            // variants. Row 2 exports using the TopSURV variant.
                            case 8:
                                switch (optOperation)
                                {
                                    case 0:
                                        selectedModel = DataColectorModel.TOPCON_OS_SERIES_TOPSURV;
                                        selectedOperation = CommOperation.FORMAT;
                                        break;
                                    case 1:
                                        selectedModel = DataColectorModel.TOPCON_OS_SERIES_SOKKIA;
                                        selectedOperation = CommOperation.FORMAT;
                                        break;
                                    case 2:
                                        selectedModel = DataColectorModel.TOPCON_OS_SERIES_TOPSURV;
                                        selectedOperation = CommOperation.EXPORT;
                                        break;
                                }
                                break;
                        }
                        break;
                    // Leica has a single model entry ("AllModels" from the string table), so the
                    // model index is not consulted.
                    case Manufacturer.LEICA:
                        selectedModel = DataColectorModel.LEICA;
                        // The operation row is cast directly to CommOperation. That gives the
                        // intended operation only while the row order of the operation list
                        // matches the numeric order of the enum members.
                        selectedOperation = (CommOperation)optOperation;
                        break;
                    // Every Nikon model uses the same direct cast of the operation row, and only
                    // the model index, 0 to 11 in FillModel's order, changes the result. For
                    // example, index 10, the "NPL332/DTM332" entry, gives DTM302.
                    case Manufacturer.NIKON:
                        switch (optModel)
                        {
                            case 0:
                                selectedModel = DataColectorModel.COLET48;
                                selectedOperation = (CommOperation)optOperation;
                                break;
                            case 1:
                                selectedModel = DataColectorModel.DR48;
                                selectedOperation = (CommOperation)optOperation;
                                break;
                            case 2:
                                selectedModel = DataColectorModel.DTM300;
                                selectedOperation = (CommOperation)optOperation;
                                break;
                            case 3:
                                selectedModel = DataColectorModel.DTM310;
                                selectedOperation = (CommOperation)optOperation;
                                break;
                            case 4:
                                selectedModel = DataColectorModel.DTM330;
                                selectedOperation = (CommOperation)optOperation;
                                break;
                            case 5:
                                selectedModel = DataColectorModel.DTM400;
                                selectedOperation = (CommOperation)optOperation;
                                break;
                            case 6:
                                selectedModel = DataColectorModel.DTM500;
                                selectedOperation = (CommOperation)optOperation;
                                break;
                            case 7:
                                selectedModel = DataColectorModel.DTM510;
                                selectedOperation = (CommOperation)optOperation;
                                break;
                            case 8:
                                selectedModel = DataColectorModel.DTM700;
                                selectedOperation = (CommOperation)optOperation;
                                break;
                            case 9:
                                selectedModel = DataColectorModel.DTM800;
                                selectedOperation = (CommOperation)optOperation;
                                break;
                            case 10:
                                selectedModel = DataColectorModel.DTM302;
                                selectedOperation = (CommOperation)optOperation;
                                break;
                            case 11:
                                selectedModel = DataColectorModel.DTM362;
                                selectedOperation = (CommOperation)optOperation;
                                break;
                        }
                        break;
                    // Sokkia model index 0 is the "SET" entry and uses the fixed mapping of rows 0
                    // to 2 to RECEIVE, TRANSMIT and FORMAT.
                    case Manufacturer.SOKKIA:
                        switch (optModel)
                        {
                            case 0:
                                selectedModel = DataColectorModel.SOKKIA;
                                switch (optOperation)
                                {
                                    case 0: selectedOperation = CommOperation.RECEIVE; break;
                                    case 1: selectedOperation = CommOperation.TRANSMIT; break;
                                    case 2: selectedOperation = CommOperation.FORMAT; break;
                                }
                                break;
                            // For "SET-K" the model depends on the operation. Transmitting at row
                            // 1 uses SOKKIA_SETK, while receiving and formatting at rows 0 and 2
                            // use the plain SOKKIA model.
                            case 1:
                                switch(optOperation)
                                {
                                    case 0:
                                        selectedModel = DataColectorModel.SOKKIA;
                                        selectedOperation = CommOperation.RECEIVE;
                                        break;
                                    case 1:
                                        selectedModel = DataColectorModel.SOKKIA_SETK;
                                        selectedOperation = CommOperation.TRANSMIT;
                                        break;
                                    case 2:
                                        selectedModel = DataColectorModel.SOKKIA;
                                        selectedOperation = CommOperation.FORMAT;
                                        break;
                                }
                                break;
                        }
                        break;
                    // Geodimeter models share the cast for rows 0 to 2 and map the higher rows by
                    // name, so the same row can mean different operations per model. Row 3 is
                    // TRANSMIT_CODE for System 600 but TRANSMIT_UDS for System 500 and
                    // Constructor, and REMOVE sits at row 5 and row 4 respectively.
                    case Manufacturer.GEODIMETER:
                        switch (optModel)
                        {
                            case 0:
                                selectedModel = DataColectorModel.S600;
                                switch (optOperation)
                                {
                                    // Stacked case labels share one body, so rows 0, 1 and 2 all
                                    // reach the cast, which keeps the enum-order dependency noted
                                    // for Leica.
                                    case 0: case 1: case 2: selectedOperation = (CommOperation)optOperation; break;
                                    case 3: selectedOperation = CommOperation.TRANSMIT_CODE; break;
                                    case 4: selectedOperation = CommOperation.TRANSMIT_UDS; break;
                                    case 5: selectedOperation = CommOperation.REMOVE; break;
                                }
                                break;
                            case 1:
                                selectedModel = DataColectorModel.S500;
                                switch (optOperation)
                                {
                                    case 0: case 1: case 2: selectedOperation = (CommOperation)optOperation; break;
                                    case 3: selectedOperation = CommOperation.TRANSMIT_UDS; break;
                                    case 4: selectedOperation = CommOperation.REMOVE; break;
                                }
                                break;
                            case 2:
                                selectedModel = DataColectorModel.C100;
                                switch (optOperation)
                                {
                                    case 0: case 1: case 2: selectedOperation = (CommOperation)optOperation; break;
                                    case 3: selectedOperation = CommOperation.TRANSMIT_UDS; break;
                                    case 4: selectedOperation = CommOperation.REMOVE; break;
                                }
                                break;
                        }
                        break;
                    // Trimble "3305" and "Survey Controller" cast the operation row. Model index 2
                    // sets EXPORT_TDC with the SURVCONTROL model whatever the operation row is.
                    case Manufacturer.TRIMBLE:
                        switch (optModel)
                        {
                            case 0:
                                selectedModel = DataColectorModel.T3305DR;
                                selectedOperation = (CommOperation)optOperation;
                                break;
                            case 1:
                                selectedModel = DataColectorModel.SURVCONTROL;
                                selectedOperation = (CommOperation)optOperation;
                                break;
                            case 2:
                                selectedModel = DataColectorModel.SURVCONTROL;
                                selectedOperation = CommOperation.EXPORT_TDC;
                                break;
                        }
                        break;
                    // TRIMBLE_3305 is a separate Manufacturer value that maps straight to the
                    // T3305DR model without reading the model index, unlike the TRIMBLE branch
                    // above.
                    case Manufacturer.TRIMBLE_3305:
                        selectedModel = DataColectorModel.T3305DR;
                        selectedOperation = (CommOperation)optOperation;
                        break;
                    // Pentax "R-400 Series", "R-300 Series", "R-100 Series" and "PCS-300" cast the
                    // operation row.
                    case Manufacturer.PENTAX:
                        switch (optModel)
                        {
                            case 0:
                                selectedModel = DataColectorModel.R400;
                                selectedOperation = (CommOperation)optOperation;
                                break;
                            case 1:
                                selectedModel = DataColectorModel.R300;
                                selectedOperation = (CommOperation)optOperation;
                                break;
                            case 2:
                                selectedModel = DataColectorModel.R100;
                                selectedOperation = (CommOperation)optOperation;
                                break;
                            case 3:
                                selectedModel = DataColectorModel.PCS300;
                                selectedOperation = (CommOperation)optOperation;
                                break;
                            // "PEN" at index 4 is always FORMAT, whatever operation row is chosen.
                            case 4:
                                selectedModel = DataColectorModel.PEN;
                                selectedOperation = CommOperation.FORMAT;
                                break;
                        }
                        break;
                    // Psion "LZ-64" is the only model entry, so only the cast operation row
                    // matters.
                    case Manufacturer.PSIONLZ_64:
                        selectedModel = DataColectorModel.PSION;
                        selectedOperation = (CommOperation)optOperation;
                        break;
                    // "3TA5" maps row 1 to FORMAT rather than TRANSMIT, so this branch cannot use
                    // the direct cast.
                    case Manufacturer.YOM3:
                        switch (optModel)
                        {
                            case 0:
                                selectedModel = DataColectorModel._3TA5;
                                switch (optOperation)
                                {
                                    case 0:
                                        selectedOperation = CommOperation.RECEIVE;
                                        break;
                                    case 1:
                                        selectedOperation = CommOperation.FORMAT;
                                        break;
                                }
                                break;
                        }
                        break;
                    // Geodetic model indices follow FillModel's order NTS-325, NTS-300R, NTS-355R,
                    // GD-5, GT2, GW2, G2. Case 6 is written before case 3, which a switch allows
                    // because cases are matched by value, not by position.
                    case Manufacturer.GEODETIC:
                        switch (optModel)
                        {
                            case 0:
                                selectedModel = DataColectorModel.NTS325;
                                selectedOperation = (CommOperation)optOperation;
                                break;
                            case 1:
                                selectedModel = DataColectorModel.NTS300R;
                                selectedOperation = (CommOperation)optOperation;
                                break;
                            case 2:
                                selectedModel = DataColectorModel.NTS355R;
                                selectedOperation = (CommOperation)optOperation;
                                break;
                            case 6:
                                selectedModel = DataColectorModel.GEODETIC_G2;
                                selectedOperation = (CommOperation)optOperation;
                                break;
                            // GD-5 always uses the GD5 model. Rows 0 and 1 are cast, rows 2 and 3
                            // both set FORMAT, and row 4 sets EXPORT.
                            case 3:
                                switch (optOperation)
                                {
                                    case 0: case 1:
                                        selectedModel = DataColectorModel.GD5;
                                        selectedOperation = (CommOperation)optOperation;
                                        break;
                                    case 2:
                                        selectedModel = DataColectorModel.GD5;
                                        selectedOperation = CommOperation.FORMAT;
                                        break;
                                    case 3:
                                        selectedModel = DataColectorModel.GD5;
                                        selectedOperation = CommOperation.FORMAT;
                                        break;
                                    case 4:
                                        selectedModel = DataColectorModel.GD5;
                                        selectedOperation = CommOperation.EXPORT;
                                        break;
                                }
                                break;
                            // GT2 and GW2 offer only two rows: FORMAT at 0 and EXPORT at 1.
                            case 4:
                                selectedModel = DataColectorModel.GEODETIC_GT2;
                                switch (optOperation)
                                {
                                    case 0: selectedOperation = CommOperation.FORMAT; break;
                                    case 1: selectedOperation = CommOperation.EXPORT; break;
                                }
                                break;
                            case 5:
                                selectedModel = DataColectorModel.GEODETIC_GW2;
                                switch (optOperation)
                                {
                                    case 0: selectedOperation = CommOperation.FORMAT; break;
                                    case 1: selectedOperation = CommOperation.EXPORT; break;
                                }
                                break;
                        }
                        break;
                    // FOIF "500/630", "650" and "670/680" cast the operation row, while the "6800
                    // series" maps only rows 0 and 1 to FORMAT and EXPORT.
                    case Manufacturer.FOIF_RTS_OTS:
                        switch (optModel)
                        {
                            case 0:
                                selectedModel = DataColectorModel.FOIF;
                                selectedOperation = (CommOperation)optOperation;
                                break;
                            case 1:
                                selectedModel = DataColectorModel.FOIF650;
                                selectedOperation = (CommOperation)optOperation;
                                break;
                            case 2:
                                selectedModel = DataColectorModel.FOIF670680;
                                selectedOperation = (CommOperation)optOperation;
                                break;
                            case 3:
                                selectedModel = DataColectorModel.FOIF6805;
                                switch (optOperation)
                                {
                                    case 0: selectedOperation = CommOperation.FORMAT; break;
                                    case 1: selectedOperation = CommOperation.EXPORT; break;
                                }
                                break;
                        }
                        break;
                    // Kolida's three models all cast the operation row and differ only in the
                    // model they set.
                    case Manufacturer.KOLIDA:
                        switch (optModel)
                        {
                            case 0:
                                selectedModel = DataColectorModel.KOLIDA445;
                                selectedOperation = (CommOperation)optOperation;
                                break;
                            case 1:
                                selectedModel = DataColectorModel.KOLIDA405R;
                                selectedOperation = (CommOperation)optOperation;
                                break;
                            case 2:
                                selectedModel = DataColectorModel.KOLIDA442R;
                                selectedOperation = (CommOperation)optOperation;
                                break;
                        }
                        break;
                    // Berger and South each have one model entry and cast the operation row.
                    case Manufacturer.BERGER:
                        selectedModel = DataColectorModel.CST205;
                        selectedOperation = (CommOperation)optOperation;
                        break;
                    case Manufacturer.SOUTH_NTS_352R:
                        selectedModel = DataColectorModel.SOUTH_NTS352R;
                        selectedOperation = (CommOperation)optOperation;
                        break;
                    // Mato and Sanding each have one model entry and ignore the operation row, so
                    // any selected row yields FORMAT.
                    case Manufacturer.MATO_MTS_802R:
                        selectedModel = DataColectorModel.MTS802R;
                        selectedOperation = CommOperation.FORMAT;
                        break;
                    case Manufacturer.SANDING_STS_755_R:
                        selectedModel = DataColectorModel.SANDING_755R;
                        selectedOperation = CommOperation.FORMAT;
                        break;
                    // "RTS-825R" casts the operation row, while "RTS-865R" maps rows 0 and 1 to
                    // FORMAT and EXPORT.
                    case Manufacturer.RUIDE:
                        switch (optModel)
                        {
                            case 0:
                                selectedModel = DataColectorModel.RUIDE_RTS_825R;
                                selectedOperation = (CommOperation)optOperation;
                                break;
                            case 1:
                                selectedModel = DataColectorModel.RUIDE_RTS_865R;
                                switch (optOperation)
                                {
                                    case 0: selectedOperation = CommOperation.FORMAT; break;
                                    case 1: selectedOperation = CommOperation.EXPORT; break;
                                }
                                break;
                        }
                        break;
                    // "ZT-20 Series" maps rows 0 and 1 to FORMAT and EXPORT, while "Zoom 20/30"
                    // has the four rows RECEIVE, TRANSMIT, FORMAT and EXPORT. The same row 1
                    // therefore means EXPORT on one model and TRANSMIT on the other.
                    case Manufacturer.GEOMAX:
                        switch (optModel)
                        {
                            case 0:
                                selectedModel = DataColectorModel.GEOMAX_ZT20;
                                switch (optOperation)
                                {
                                    case 0: selectedOperation = CommOperation.FORMAT; break;
                                    case 1: selectedOperation = CommOperation.EXPORT; break;
                                }
                                break;
                            case 1:
                                selectedModel = DataColectorModel.GEOMAX_ZOOM2030;
                                switch (optOperation)
                                {
                                    case 0:
                                        selectedOperation = CommOperation.RECEIVE;
                                        break;
                                    case 1:
                                        selectedOperation = CommOperation.TRANSMIT;
                                        break;
                                    case 2:
                                        selectedOperation = CommOperation.FORMAT;
                                        break;
                                    case 3:
                                        selectedOperation = CommOperation.EXPORT;
                                        break;
                                }
                                break;
                        }
                        break;
                    // Alcance has one model entry and casts the operation row.
                    case Manufacturer.ALCANCE:
                        selectedModel = DataColectorModel.ALCANCE_ATS602R;
                        selectedOperation = (CommOperation)optOperation;
                        break;
                }
            }
        }
        // ListBox que muestra los modelos de receptores disponibles
        private void listBoxModel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Showing the operation controls here reveals them after FillModel has hidden them.
            labelOperation.Visible = true;
            listBoxOperation.Visible = true;
            // FillOperation refills the operation list for the current manufacturer and the model
            // index as it stands, including -1 when the model selection is cleared.
            FillOperation(DictManufacturer[(String)listBoxManufacturer.SelectedItem], listBoxModel.SelectedIndex);
            // Next is disabled until an operation row is selected for the new model. selectedModel
            // and selectedOperation keep their previous values until the operation handler runs
            // with a valid row.
            buttonNext.Invoke(new EventHandler(delegate
            {
                buttonNext.Enabled = false;
            }));
        }
        // ListBox que muestra los fabricantes de receptores disponibles
        private void listBoxManufacturer_SelectedIndexChanged(object sender, EventArgs e)
        {
            // These lines make all lists and labels visible, but FillModel, called at the end,
            // hides the operation label and list again. After a manufacturer change only the model
            // list stays visible until a model is picked.
            labelModel.Visible = labelOperation.Visible = true;
            listBoxModel.Visible = listBoxOperation.Visible = true;
            Manufacturer man = DictManufacturer[(String)listBoxManufacturer.SelectedItem];
            // Geodimeter is the only manufacturer for which the translate-codes check box and the
            // format group are shown. The two report radio buttons also get different captions
            // from CommunicationStringTable for it.
            if (man != Manufacturer.GEODIMETER)
            {
                checkTranslateCodes.Visible = false;
                groupFormatData.Visible = false;
                radioFieldBook.Text = CommunicationStringTable.String9;
                radioCoordinates.Text = CommunicationStringTable.String10;
            }
            else
            {   
                checkTranslateCodes.Visible = true;
                groupFormatData.Visible = true;
                radioFieldBook.Text = CommunicationStringTable.String11;
                radioCoordinates.Text = CommunicationStringTable.String12;
                // Geodimeter also gets defaults here: code translation on and field-book format
                // selected. For other manufacturers these controls are hidden and keep whatever
                // state they had.
                checkTranslateCodes.Checked = true;
                radioFormatFieldBook.Checked = true;
            }
            // Save-data-file and format-data are re-checked on every manufacturer change, so an
            // earlier unchecking by the user is discarded.
            checkSaveDataFile.Checked = true;
            checkFormatData.Checked = true;
            // FillModel must run after the visibility settings above, because its own Visible =
            // false lines are what finally hide the operation controls.
            FillModel(man);
            // A new manufacturer voids any earlier model and operation choice, so Next stays off
            // until the operation list gets a selection again.
            buttonNext.Invoke(new EventHandler(delegate
            {
                buttonNext.Enabled = false;
            }));
        }
        // Cambio del boton de seleccion del tipo de Reporte (Libreta o Coordenadas)
        private void radioCoordinates_CheckedChanged(object sender, EventArgs e)
        {
            // Next is enabled while either report type is checked. The check does not look at the
            // operation selection, so toggling a report radio button can enable Next on its own.
            buttonNext.Invoke(new EventHandler(delegate
            {
                buttonNext.Enabled = radioFieldBook.Checked || radioCoordinates.Checked;
            }));
        }
        // Cambio del boton de seleccion del tipo de Reporte (Libreta o Coordenadas)
        private void radioFieldBook_CheckedChanged(object sender, EventArgs e)
        {
            // Uses the same condition as radioCoordinates_CheckedChanged, so whichever of the two
            // radio buttons raises the event, the button state comes out the same.
            buttonNext.Invoke(new EventHandler(delegate
            {
                buttonNext.Enabled = radioFieldBook.Checked || radioCoordinates.Checked;
            }));
        }
        // Rellena la lista de modelos del fabricante seleccionado
        private void FillModel(Manufacturer idx)
        {
            // Removes the previous manufacturer's models so that the indices added below start
            // again at 0.
            this.listBoxModel.Items.Clear();
            this.listBoxModel.Enabled = true;
            this.listBoxModel.Enabled = true;
            this.listBoxModel.Visible = true;
            // Restores the operation list and label to the positions held in
            // listBoxOperationLocation and labelOperationLocation, then hides both until a model
            // is selected.
            this.listBoxOperation.Location = listBoxOperationLocation;
            this.labelOperation.Location = labelOperationLocation;
            this.labelOperation.Visible = false;
            this.listBoxOperation.Visible = false;
            // The order of the items added below sets the model indices that
            // listBoxOperation_SelectedIndexChanged switches on. For example, for Topcon "TopSURV"
            // is item 6 and maps to case 6 there, so inserting or reordering an entry shifts every
            // later index. Single-model manufacturers get one entry at index 0, and a manufacturer
            // that matches no branch is left with an empty model list.
            if (idx == Manufacturer.PSIONLZ_64)
                this.listBoxModel.Items.Add("LZ-64");
            else
                if (idx == Manufacturer.LEICA)
                    this.listBoxModel.Items.Add(CommunicationStringTable.AllModels);
                else
                    if (idx == Manufacturer.BERGER)
                        this.listBoxModel.Items.Add("CST-205");
                    else
                        if (idx == Manufacturer.SOUTH_NTS_352R)
                            this.listBoxModel.Items.Add("NTS-352R");
                        else
                            if (idx == Manufacturer.MATO_MTS_802R)
                                this.listBoxModel.Items.Add("MTS-802R");
                            else
                                if (idx == Manufacturer.SANDING_STS_755_R)
                                    this.listBoxModel.Items.Add("STS-755/R");
                                else
                                    if (idx == Manufacturer.TOPCON)
                                        this.listBoxModel.Items.AddRange(new object[] { 
															"GTS210 Series"
															, "GTS220/230W/100N Series"
															, "GTS310 Series"
															, "GTS600 series"
															, "GTS700 Series"
															, "CTS-3000"
															, "TopSURV", "ES Series", "OS Series"});
                                    else
                                        if (idx == Manufacturer.NIKON)
                                            this.listBoxModel.Items.AddRange(new object[] { 
															"COLET48" 							   
															, "DR48" 
															, "DTM300"
															, "DTM310"
															, "DTM330"
															, "DTM400"
															, "DTM500"
															, "DTM510"
															, "DTM700"
															, "DTM800"
															, "NPL332/DTM332"
															, "DTM362"});
                                        else
                                            if (idx == Manufacturer.SOKKIA)
                                                this.listBoxModel.Items.AddRange(new object[] { 
															"SET"
															, "SET-K"});
                                            else
                                                if (idx == Manufacturer.GEODIMETER)
                                                    this.listBoxModel.Items.AddRange(new object[] { 
															"System 600"
															, "System 500"
															, "Constructor"});
                                                else
                                                    if (idx == Manufacturer.TRIMBLE)
                                                        this.listBoxModel.Items.AddRange(new object[] { 
															"3305"
															,"Survey Controller"});
                                                    else
                                                        if (idx == Manufacturer.PENTAX)
                                                            this.listBoxModel.Items.AddRange(new object[] {
															"R-400 Series"
															, "R-300 Series"
															, "R-100 Series"
															, "PCS-300"
															, "PEN"});
                                                        else
                                                            if (idx == Manufacturer.YOM3)
                                                                this.listBoxModel.Items.AddRange(new object[] { 
															"3TA5"});
                                                            else
                                                                if (idx == Manufacturer.GEODETIC)
                                                                    this.listBoxModel.Items.AddRange(new object[] { 
															"NTS-325", "NTS-300R", "NTS-355R", "GD-5", "GT2", "GW2", "G2"});
                                                                else
                                                                    if (idx == Manufacturer.FOIF_RTS_OTS)
                                                                        this.listBoxModel.Items.AddRange(new object[] { 
															"RTS-OTS 500/630 Series"
															, "RTS-OTS 650 Series"
															, "RTS-OTS 670/680 Series"
															, "RTS-OTS 6800 series"});
                                                                    else
                                                                        if (idx == Manufacturer.KOLIDA)
                                                                            this.listBoxModel.Items.AddRange(new object[] { 
															"KTS-445"
															, "KTS-405R"
															, "KTS-442R"});
                                                                        else
                                                                            if (idx == Manufacturer.RUIDE)
                                                                                this.listBoxModel.Items.AddRange(new object[] { 
															"RTS-825R"
															, "RTS-865R"});
                                                                            else
                                                                                if (idx == Manufacturer.GEOMAX)
                                                                                    this.listBoxModel.Items.AddRange(new object[] { 
															"ZT-20 Series"
															, "Zoom 20/30"});
                                                                                else
                                                                                    if (idx == Manufacturer.ALCANCE)
                                                                                        this.listBoxModel.Items.AddRange(new object[] { 
															"ATS-602R"});
        }
	}
}
