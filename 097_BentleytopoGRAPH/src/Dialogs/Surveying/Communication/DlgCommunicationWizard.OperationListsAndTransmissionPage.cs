/*
 * Fills the operation list for the chosen instrument, keeps the manufacturer and collector-model
 * name lookups, and handles the transmission and export pages of the communication wizard. Most
 * control events here do nothing themselves and pass on to handlers defined elsewhere in the
 * class. Point files flow in two steps: FillListViewPointFile records one tag per existing
 * topographic document, and GetPointDocument later matches the selected item against those tags to
 * get the document. It uses an already opened document if there is one, or else loads one from the
 * project model and flags it in documentOpenedInTrans. Status text from other threads reaches
 * labels through Control.Invoke, and the Leica checks briefly point the shared LeicaJobBuffer at
 * the buffer they are testing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Bentley.Interop.MicroStationDGN;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using SysaNix;
using CPGraphic.Document;
using Janus.Windows.UI.Tab;

namespace Bentley.topoGRAPH.Dialogs.Surveying.Communication
{
    public partial class DlgCommunicationWizard: DlgParent
	{

	    /// <summary>
	    /// Rebuilds listBoxOperation from the manufacturer and a model index. The labels come from
	    /// CommunicationStringTable, and some get a suffix to tell format variants apart. For
	    /// example, TOPCON with model 4 gives four items ending in Export, while TOPCON with model
	    /// 7 gives "(Raw)" and "(SDR)" Format items plus Export "(Gts6)". If a model index has no
	    /// case, the list is left empty.
	    /// </summary>
	    private void FillOperation(DlgCommunicationWizard.Manufacturer manufacturer, int model)
		{
			// Clearing comes first, so a manufacturer or model with no case leaves an empty list
			// rather than the items from the previous selection.
			listBoxOperation.Items.Clear();
			switch (manufacturer) {
				case DlgCommunicationWizard.Manufacturer.TOPCON:
				    // Topcon models 0 to 3 and 5 share the basic three operations. Models 6, 7 and
				    // 8 list only Format variants and Export, with no Receive or Transmit.
				    switch (model) {
				        case 0:
				        case 1:
				        case 2:
				        case 3:
				        case 5:
				            listBoxOperation.Items.AddRange(new object[3] {
                                CommunicationStringTable.Receive,
                                CommunicationStringTable.Transmit,
                                CommunicationStringTable.Format });
				            break;

				        case 4:
				            listBoxOperation.Items.AddRange(new object[4] {
                                CommunicationStringTable.Receive,
                                CommunicationStringTable.Transmit,
                                CommunicationStringTable.Format,
                                CommunicationStringTable.Export});
				            break;

				        case 6:
				            // For this model the same Format label appears three times, told apart
				            // only by the text in brackets after it.
				            listBoxOperation.Items.AddRange(new object[4]
                            {
                                CommunicationStringTable.Format + "(Raw)",
                                CommunicationStringTable.Format + "(Gts-6 Ver.7.1)",
                                CommunicationStringTable.Format + "(Gts-7 Ver.7.51)",
                                CommunicationStringTable.Export
                            });
			                break;

				        case 7:
				            listBoxOperation.Items.AddRange(new object[3]
				                {
				                    CommunicationStringTable.Format + "(Raw)",
				                    CommunicationStringTable.Format + "(SDR)",
				                    CommunicationStringTable.Export + "(Gts6)"
				                });
				            break;

				        case 8:
				            listBoxOperation.Items.AddRange(new object[3]
				            {
				                CommunicationStringTable.Format + "(Gts-7 Ver.7.51)",
				                CommunicationStringTable.Format + "(SDR)",
				                CommunicationStringTable.Export + "(Gts6)"
				            });
				            break;
				    }
				    break;

                // Leica ignores the model index and always offers five items, the last being the
                // Leica GPS format.
                case DlgCommunicationWizard.Manufacturer.LEICA:
                    listBoxOperation.Items.AddRange(new object[5]
                {
                    CommunicationStringTable.Receive,
                    CommunicationStringTable.Transmit,
                    CommunicationStringTable.Format,
                    CommunicationStringTable.Export,
                    CommunicationStringTable.LeicaGPSFormat
                });
			        break;

				case DlgCommunicationWizard.Manufacturer.NIKON:
				    // All Nikon models from 0 to 11 offer the same three operations. Any higher
				    // index leaves the list empty.
				    switch (model) {
				        case 0:
				        case 1:
				        case 2:
				        case 3:
				        case 4:
				        case 5:
				        case 6:
				        case 7:
				        case 8:
				        case 9:
				        case 10:
				        case 11:
				            listBoxOperation.Items.AddRange(new object[3]
                            {
                                CommunicationStringTable.Receive,
                                CommunicationStringTable.Transmit,
                                CommunicationStringTable.Format
                            });
				            break;
				    }
				    break;

				case DlgCommunicationWizard.Manufacturer.SOKKIA:
				    switch (model) {
				        case 0:
				        case 1:
				            listBoxOperation.Items.AddRange(new object[3]
                            {
                                CommunicationStringTable.Receive,
                                CommunicationStringTable.Transmit,
                                CommunicationStringTable.Format
                            });
				            break;
				    }
				    break;

				case DlgCommunicationWizard.Manufacturer.GEODIMETER:
				    // Both Geodimeter branches add the same three items. An index above 2 leaves
				    // the list empty.
				    switch (model) {
				        case 0:
				            listBoxOperation.Items.AddRange(new object[3]
                            {
                                CommunicationStringTable.Receive,
                                CommunicationStringTable.Transmit,
                                CommunicationStringTable.Format
                            });
				            break;

				        case 1:
				        case 2:
				            listBoxOperation.Items.AddRange(new object[3]
                            {
                                CommunicationStringTable.Receive,
                                CommunicationStringTable.Transmit,
                                CommunicationStringTable.Format
                            });
				            break;
				    }
				    break;

				case DlgCommunicationWizard.Manufacturer.TRIMBLE:
				    // Trimble model 1 has no Format item. Model 2 has a single Export item with "
				    // TDF" appended, including the leading space.
				    switch (model) {
				        case 0:
				            listBoxOperation.Items.AddRange(new object[3]
                            {
                                CommunicationStringTable.Receive,
                                CommunicationStringTable.Transmit,
                                CommunicationStringTable.Format
                            });
				            break;

				        case 1:
				            listBoxOperation.Items.AddRange(new object[2]
                            {
                                CommunicationStringTable.Receive,
                                CommunicationStringTable.Transmit
                            });
				            break;

				        case 2:
				            listBoxOperation.Items.AddRange(new object[1]
                            {
                                CommunicationStringTable.Export+" TDF"
                            });
				            break;
				    }
				    break;

				case DlgCommunicationWizard.Manufacturer.PENTAX:
				    // Pentax model 0 is the only Pentax entry that adds Export. Model 4 offers
				    // Format alone.
				    switch (model) {
				        case 0:
				            listBoxOperation.Items.AddRange(new object[4]
                            {
                                CommunicationStringTable.Receive,
                                CommunicationStringTable.Transmit,
                                CommunicationStringTable.Format,
                                CommunicationStringTable.Export
                            });
				            break;

				        case 1:
				        case 2:
				        case 3:
				            listBoxOperation.Items.AddRange(new object[3]
                            {
                                CommunicationStringTable.Receive,
                                CommunicationStringTable.Transmit,
                                CommunicationStringTable.Format
                            });
				            break;

				        case 4:
				            listBoxOperation.Items.AddRange(new object[1]
                            {
                                CommunicationStringTable.Format
                            });
				            break;
				    }
				    break;

				case DlgCommunicationWizard.Manufacturer.PSIONLZ_64:
				    listBoxOperation.Items.AddRange(new object[3]
                {
                    CommunicationStringTable.Receive,
                    CommunicationStringTable.Transmit,
                    CommunicationStringTable.Format
                });
			        break;
                case DlgCommunicationWizard.Manufacturer.YOM3:
				    // When the YOM3 model is not 0, this returns before anything is added. The
				    // list was already cleared, so it ends up empty, which is what a break with no
				    // items would give.
				    if (model != 0) {
				        return;
				    }
				    listBoxOperation.Items.AddRange(new object[2]
				    {
				        CommunicationStringTable.Receive,
				        CommunicationStringTable.Format
				    });
			        break;
                case DlgCommunicationWizard.Manufacturer.GEODETIC:
				    switch (model) {
				        case 0:
				        case 1:
				        case 2:
				        case 6:
				            listBoxOperation.Items.AddRange(new object[3]
                            {
                                CommunicationStringTable.Receive,
                                CommunicationStringTable.Transmit,
                                CommunicationStringTable.Format
                            });
				            break;

				        case 3:
				            // Geodetic model 3 gives five items, each marked with a bracketed
				            // suffix, so two different Format entries appear together.
				            listBoxOperation.Items.AddRange(new object[5]
                            {
                                CommunicationStringTable.Receive + "(NTS-300)",
                                CommunicationStringTable.Transmit + "(NTS-300)",
                                CommunicationStringTable.Format + "(NTS-300)",
                                CommunicationStringTable.Format + "(DAT/TXT)",
                                CommunicationStringTable.Export + "(TXT)"
                            });
				            break;

				        case 4:
				        case 5:
				            listBoxOperation.Items.AddRange(new object[2]
                            {
                                CommunicationStringTable.Format,
                                CommunicationStringTable.Export + "(TXT)"
                            });
				            break;
				    }
				    break;

                case DlgCommunicationWizard.Manufacturer.FOIF_RTS_OTS:
				    switch (model) {
				        case 0:
				        case 1:
				        case 2:
				            listBoxOperation.Items.AddRange(new object[3]
                            {
                                CommunicationStringTable.Receive,
                                CommunicationStringTable.Transmit,
                                CommunicationStringTable.Format
                            });
				            break;

				        case 3:
				            listBoxOperation.Items.AddRange(new object[2]
                            {
                                CommunicationStringTable.Format,
                                CommunicationStringTable.Export
                            });
				            break;
				    }
				    break;

				case DlgCommunicationWizard.Manufacturer.KOLIDA:
				    switch (model) {
				        case 0:
				        case 1:
				        case 2:
				            listBoxOperation.Items.AddRange(new object[3]
                            {
                                CommunicationStringTable.Receive,
                                CommunicationStringTable.Transmit,
                                CommunicationStringTable.Format
                            });
				            break;
				    }
				    break;

				case DlgCommunicationWizard.Manufacturer.BERGER:
				    listBoxOperation.Items.AddRange(new object[3]
                {
                    CommunicationStringTable.Receive,
                    CommunicationStringTable.Transmit,
                    CommunicationStringTable.Format
                });
			        break;
				case DlgCommunicationWizard.Manufacturer.SOUTH_NTS_352R:
					listBoxOperation.Items.AddRange(new object[3]
				{
					CommunicationStringTable.Receive,
					CommunicationStringTable.Transmit,
					CommunicationStringTable.Format
				});
					break;
				case DlgCommunicationWizard.Manufacturer.MATO_MTS_802R:
					listBoxOperation.Items.AddRange(new object[1]
				{
					CommunicationStringTable.Format
				});
					break;
				case DlgCommunicationWizard.Manufacturer.SANDING_STS_755_R:
					listBoxOperation.Items.AddRange(new object[3]
				{
					CommunicationStringTable.Receive,
					CommunicationStringTable.Transmit,
					CommunicationStringTable.Format
				});
					break;
				case DlgCommunicationWizard.Manufacturer.RUIDE:
					// Ruide and GeoMax give opposite lists for their two indexes: one model gets
					// all four operations and the other only Format and Export.
					switch (model)
					{
						case 0:
							listBoxOperation.Items.AddRange(new object[4] {
						CommunicationStringTable.Receive,
						CommunicationStringTable.Transmit,
						CommunicationStringTable.Format,
						CommunicationStringTable.Export
					});
							break;
						case 1:
							listBoxOperation.Items.AddRange(new object[2]
						{
							CommunicationStringTable.Format,
							CommunicationStringTable.Export
						});
							break;
					}
					break;
				case DlgCommunicationWizard.Manufacturer.GEOMAX:
					switch (model)
					{
						case 0:
							listBoxOperation.Items.AddRange(new object[2]
						{
							CommunicationStringTable.Format,
							CommunicationStringTable.Export
						});
							break;
						case 1:
							listBoxOperation.Items.AddRange(new object[4]
						{
							CommunicationStringTable.Receive,
							CommunicationStringTable.Transmit,
							CommunicationStringTable.Format,
							CommunicationStringTable.Export
						});
							break;
					}
					break;
				case DlgCommunicationWizard.Manufacturer.ALCANCE:
					listBoxOperation.Items.AddRange(new object[3]
				{
					CommunicationStringTable.Receive,
					CommunicationStringTable.Transmit,
					CommunicationStringTable.Format
				});
					break;
				// TRIMBLE_3305 has no operations, so the list stays empty.
				case DlgCommunicationWizard.Manufacturer.TRIMBLE_3305:
					break;
			}
		}

		/// <summary>
		/// Control.Invoke runs the update on the thread that owns the label's handle and blocks the
		/// caller until it is done, so a worker thread can call this. Invoke needs the label's
		/// handle to exist already.
		/// </summary>
		private void WriteReceiveMessage(Label label, string msg)

		{
			label.Invoke(new EventHandler((sender, args) => {
				label.Text = msg;
			}));
		}

		/// <summary>
		/// Same body as WriteReceiveMessage; it is kept as a separate entry point for the
		/// transmission side.
		/// </summary>
		private void WriteTransmissionMessage(Label label, string msg)

		{
			label.Invoke(new EventHandler((sender, args) => {
				label.Text = msg;
			}));
		}

		/// <summary>
		/// Builds a new dictionary on each call, so calling it again replaces the old map instead
		/// of throwing on duplicate keys from Add. Keys use the default case-sensitive comparer:
		/// "GeoMax" matches but "Geomax" does not. TRIMBLE_3305 has no key here, and several enum
		/// names, such as MATO_MTS_802R, are reached through a short key.
		/// </summary>
		private void BuildManufacturerDictionary()
		{
			DictManufacturer = new Dictionary<string, DlgCommunicationWizard.Manufacturer>();
			DictManufacturer.Add("Alcance", DlgCommunicationWizard.Manufacturer.ALCANCE);
			DictManufacturer.Add("Berger", DlgCommunicationWizard.Manufacturer.BERGER);
			DictManufacturer.Add("Foif", DlgCommunicationWizard.Manufacturer.FOIF_RTS_OTS);
			DictManufacturer.Add("Geodetic", DlgCommunicationWizard.Manufacturer.GEODETIC);
			DictManufacturer.Add("Geodimeter", DlgCommunicationWizard.Manufacturer.GEODIMETER);
			DictManufacturer.Add("GeoMax", DlgCommunicationWizard.Manufacturer.GEOMAX);
			DictManufacturer.Add("Kolida", DlgCommunicationWizard.Manufacturer.KOLIDA);
			DictManufacturer.Add("Leica", DlgCommunicationWizard.Manufacturer.LEICA);
			DictManufacturer.Add("Mato", DlgCommunicationWizard.Manufacturer.MATO_MTS_802R);
			DictManufacturer.Add("Nikon", DlgCommunicationWizard.Manufacturer.NIKON);
			DictManufacturer.Add("Pentax", DlgCommunicationWizard.Manufacturer.PENTAX);
			DictManufacturer.Add("Psion", DlgCommunicationWizard.Manufacturer.PSIONLZ_64);
			DictManufacturer.Add("Ruide", DlgCommunicationWizard.Manufacturer.RUIDE);
			DictManufacturer.Add("Sanding", DlgCommunicationWizard.Manufacturer.SANDING_STS_755_R);
			DictManufacturer.Add("Sokkia", DlgCommunicationWizard.Manufacturer.SOKKIA);
			DictManufacturer.Add("South", DlgCommunicationWizard.Manufacturer.SOUTH_NTS_352R);
			DictManufacturer.Add("Topcon", DlgCommunicationWizard.Manufacturer.TOPCON);
			DictManufacturer.Add("Trimble", DlgCommunicationWizard.Manufacturer.TRIMBLE);
			DictManufacturer.Add("Yom3", DlgCommunicationWizard.Manufacturer.YOM3);
		}

		/// <summary>
		/// Appends 73 display names to colectorsNames without clearing it first, so a second call
		/// doubles the list. The array size must equal the number of initializers or the code will
		/// not compile. "FOIF 500/630/650" appears twice, so searching by name finds the earlier
		/// position.
		/// </summary>
		private void FillModelNames()
		{
			colectorsNames.AddRange(new string[73]
			{
				"PSION LZ64",
				"Topcon GTS-210",
				"Topcon GTS-220/230W/100N",
				"Topcon GTS-700",
				"Topcon GTS-310",
				"Leica",
				"Geodimeter",
				"Colet 48",
				"Nikon DR-48",
				"Nikon DTM-300",
				"Nikon DTM-310",
				"Nikon DTM-330",
				"Nikon DTM-400",
				"Nikon DTM-500",
				"Nikon DTM-510",
				"Nikon DTM-700",
				"Nikon DTM-800",
				"Sokkia",
				"Geodimeter System-600",
				"Geodimeter System-500",
				"Geodimeter C100",
				"Topcon",
				"Nikon",
				"Topcon GTS-600",
				"Trimble",
				"SURVCONTROL",
				"Trimble T3305DR",
				"TGLINK",
				"YOM3",
				"YOM3 3TA5",
				"Geodetic NTS-325",
				"FC 100",
				"FC 100A",
				"Pentax R300",
				"Pentax R100",
				"Pentax PCS300",
				"FOIF 500/630/650",
				"Pentax PEN",
				"GPT1000i",
				"GPT1000iA",
				"Nikon DTM-302",
				"Topcon CTS-3000",
				"FOIF 670/680",
				"KOLIDA 445",
				"Geodetic NTS-300R",
				"CST-205",
				"Sokkia SETK",
				"KOLIDA KTS-405R",
				"Geodetic NTS-355R",
				"FOIF6805",
				"Nikon DTM-362",
				"TOPSURVRAW",
				"TOPSURVGTS6",
				"Geodetic GD5",
				"SOUTH NTS-352R",
				"Mato MTS802R",
				"Pentax R400",
				"TOPSURVGTS7",
				"FOIF 500/630/650",
				"KOLIDA KTS-442R",
				"SANDING STS-755/STS-755R",
				"RUIDE RTS-825R",
				"RUIDE RTS-865R",
				"GEOMAX ZT20",
				"GEOMAX ZOOM 20/30",
				"Geodetic GT2",
				"Geodetic GW2",
				"Geodetic G2",
				"Topcon ES Series",
				"Topcon OS Series( TOPSURV )",
				"Topcon ES Series ( Sokkia )",
				"Topcon OS Series (Sokkia )",
				"Alcance ATS-602R"
			});
		}

		/// <summary>
		/// True only for the eight DataColectorModel values listed; every other selectedModel gives
		/// false.
		/// </summary>
		private bool NikonDllModel()
		{
			return selectedModel == DlgCommunicationWizard.DataColectorModel.COLET48 || selectedModel == DlgCommunicationWizard.DataColectorModel.DR48 || selectedModel == DlgCommunicationWizard.DataColectorModel.DTM300 || selectedModel == DlgCommunicationWizard.DataColectorModel.DTM310 || selectedModel == DlgCommunicationWizard.DataColectorModel.DTM400 || selectedModel == DlgCommunicationWizard.DataColectorModel.DTM500 || selectedModel == DlgCommunicationWizard.DataColectorModel.DTM700 || selectedModel == DlgCommunicationWizard.DataColectorModel.DTM800;
		}

		/// <summary>
		/// Clears both the items and the selection, then adds one item per entry in
		/// ExistingTopographic, each with image index 0. Each item's text is the tag name, which is
		/// how GetPointDocument later finds the tag. tagPointFilesList is not cleared here, so
		/// repeated calls add more tags. Because the lookup stops at the first match, the earliest
		/// tag with a given name wins.
		/// </summary>
		private void FillListViewPointFile(ListView listViewPoint)

		{
			listViewPoint.Items.Clear();
			listViewPoint.SelectedIndices.Clear();
			foreach (CPGraphic.Document.CPDocumentInfo current in ExistingTopographic) {
				TagCoordinateType tagCoordinateType = new TagCoordinateType(current.Name, false, null, CPGraphic.Document.TypeOfCoordinateData.TopographicPointData, current.GraphDocFileID);
				tagPointFilesList.Add(tagCoordinateType);
				listViewPoint.Items.Add(tagCoordinateType.name, 0);
			}
		}

		/// <summary>
		/// Returns false when nothing is selected or the stored data cannot be read. Otherwise it
		/// sets coordinateDoc and returns true. The selected item's text must match a tag added by
		/// FillListViewPointFile, since the later steps read that tag's name and GraphDocID.
		/// </summary>
		private bool GetPointDocument(ListView listViewPoint)

		{
			TagCoordinateType tagCoordinateType = null;
			ListView.SelectedListViewItemCollection selectedItems = listViewPoint.SelectedItems;
			if (selectedItems.Count == 0) {
				bool result = false;
				return result;
			}
			// The outer loop keeps going after a match, so with several items selected the tag of
			// the last selected item is the one used.
			foreach(ListViewItem item in selectedItems){
				foreach (TagCoordinateType current2 in tagPointFilesList) {
					if (item.Text == current2.name) {
						tagCoordinateType = current2;
						break;
					}
				}
			}
			// Reset so that a document from an earlier call is not kept when the name now has no
			// opened match.
			coordinateDoc = null;
			foreach (CPGraphic.Document.CPGraphDocTopographic current3 in OpenedTopographicDocs) {
				if (current3.Name == tagCoordinateType.name) {
					coordinateDoc = current3;
					break;
				}
			}
			// documentOpenedInTrans stays false when the document was already open and becomes
			// true only after it has been loaded from memory below. This lets callers tell a
			// document created here from one that was already open.
			documentOpenedInTrans = false;
			if (coordinateDoc == null) {
				// A new empty topographic document is tied to the current project and its
				// settings, and is then filled from the bytes stored under the tag's GraphDocID.
				coordinateDoc = new CPGraphic.Document.CPGraphDocTopographic(currentProjectDoc, "", "", currentProjectDoc.Settings, null, 0L);
				byte[] dataFromProjectModel = currentProjectDoc.ReadDataFromProjectModel(tagCoordinateType.GraphDocID);
				// A null read means there is no stored data. The user sees an error naming the
				// file, and false is returned while coordinateDoc still holds the empty new
				// document and documentOpenedInTrans is false.
				if (dataFromProjectModel == null) {
					string message = string.Format(SurveyStringTable.String1, tagCoordinateType.name);
					CPUserMessage.Show(message, MessageType.Error);
					bool result = false;
					return result;
				}
				coordinateDoc.LoadFromMemory(dataFromProjectModel);
				documentOpenedInTrans = true;
			}
			return true;
		}

		/// <summary>
		/// Forwards to the shared handler, passing the original sender and args.
		/// </summary>
		private void radioCoordinateTrans_CheckedChanged(object sender, EventArgs e)

		{
			radioCoordinateTransCheckedChanged(sender, e);
		}

		/// <summary>
		/// The parameters dialog works on commParam. The communication manager is given those
		/// parameters only when the dialog closes with OK; any other result leaves the manager as
		/// it was.
		/// </summary>
		private void buttonCommClicked()

		{
			DlgCommParameters dlgCommParameters = new DlgCommParameters(commParam);
			if (dlgCommParameters.ShowDialog() == DialogResult.OK) {
				commManager.SetCommParameters(commParam);
			}
		}

		private void SelectTab(DlgCommunicationWizard.TabPage whatTab)
		{
			// The enum value is used directly as a tab index, so the TabPage values must equal the
			// positions of the pages in uiTabCommunication.
			uiTabCommunication.SelectedTab = uiTabCommunication.TabPages[(int)whatTab];
		}





		/// <summary>
		/// These three Geodimeter handlers discard sender and args and only tell the class that a
		/// job-header value changed.
		/// </summary>
		private void editJobNameTrans_TextChanged(object sender, EventArgs e)
		{
			GeodimeterJobNameChanged();
		}

		private void editOperatorNameTrans_TextChanged(object sender, EventArgs e)
		{
			GeodimeterOperatorNameChanged();
		}

		private void calendarDateTrans_ValueChanged(object sender, EventArgs e)
		{
			GeodimeterDateChanged();
		}

		/// <summary>
		/// The selection and text handlers from here down pass sender and args unchanged to their
		/// shared implementations.
		/// </summary>
		private void listViewPointFiles_SelectedIndexChanged(object sender, EventArgs e)

		{
			PointFilesTransmissionSelectedIndexChanged(sender, e);
		}

		private void listViewJobName_SelectedIndexChanged(object sender, EventArgs e)

		{
			JobNameSelectedIndexChanged(sender, e);
		}

		private void listViewExportPointFiles_SelectedIndexChanged(object sender, EventArgs e)

		{
			PointFilesExportSelectedIndexChanged(sender, e);
		}

		private void editExportFileName_TextChanged(object sender, EventArgs e)

		{
			ExportFileNameTextChanged(sender, e);
		}

		private void buttonExportFileName_Click(object sender, EventArgs e)

		{
			ButtonFileNameClicked(sender, e);
		}

		private void checkFormatData_CheckedChanged(object sender, EventArgs e)

		{
			CheckFormatInReceptionChanged(sender, e);
		}



		/// <summary>
		/// Points LeicaJobBuffer at the given buffer so that LeCampo reads from it, takes field 41,
		/// strips it with TiraZeros, and compares it case-insensitively with the two marker
		/// strings. It returns false when the field cannot be read or matches neither marker.
		/// </summary>
		private bool IsLeicaFieldBookDatFormat(string leicaJobBuffer)

		{
			string fieldValue = "";
			// This holds the argument, not the earlier LeicaJobBuffer. The final assignment
			// therefore leaves LeicaJobBuffer equal to the passed buffer after the call.
			string savedJobBuffer = leicaJobBuffer;
			LeicaJobBuffer = leicaJobBuffer;
			bool result = false;
			if (LeCampo(41, ref fieldValue, false, false)) {
				TiraZeros(ref fieldValue);
				if (string.Equals(fieldValue, CommunicationStringTable.IDS_OCUPAR, StringComparison.OrdinalIgnoreCase) || string.Equals(fieldValue, CommunicationStringTable.IDS_INICIO, StringComparison.OrdinalIgnoreCase)) {
					result = true;
				}
			}
			LeicaJobBuffer = savedJobBuffer;
			return result;
		}

		private bool IsLeicaCoordinateDatFormat(string leicaJobBuffer)

		{
			// True only when "11..", "81.." and "82.." each appear somewhere in the buffer, in any
			// order or position. For example, "11....81....82...." gives true, while a buffer with
			// no "82.." gives false.
			if (leicaJobBuffer.IndexOf("11..") != -1 && leicaJobBuffer.IndexOf("81..") != -1 && leicaJobBuffer.IndexOf("82..") != -1 && leicaJobBuffer.IndexOf("81..") != -1) {
				return true;
			}
			return false;
		}

	}
}
