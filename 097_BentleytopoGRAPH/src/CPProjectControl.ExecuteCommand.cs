/*
 * Backs a project tree control. It collects the names already used beside a tree node's object and
 * re-applies point and sheet styles to the graphic elements of the active model after the drawing
 * scale changes. It also validates georeference inputs, hands out free graph document IDs and maps
 * text commands onto KeyIn handlers. Each tree node carries a TreeViewNodeTag whose
 * DocInfo.MainObject picks both the naming rule and the document that the settings dialog edits.
 * Restyling reads each element's stored style name, looks that style up in the document's style
 * collection and gathers the changes into one change set committed at the end. Each KeyIn handler
 * shown here first records a licensed feature through TGLicensingProxy, then opens a modal dialog
 * or flips a toggle.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;


using SysaNix;
using TortaTix;
using TortaTix.General;
using TortaTix.Roads.Sections;
using TortaTix.Roads.Sections.Volumes;
using TortaTix.Roads.VerticalAlignment;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Surveying;
using TortaTix.Surveying.Configurations;
using TortaTix.Surveying.GeoDatum;

using CPGraphic;
using CPGraphic.Document;
using CPGraphic.GraphObject;
using CPGraphic.Style;

using Bentley.EC.Persistence;
using Bentley.ECObjects.Instance;
using Bentley.topoGRAPH.Controls;
using Bentley.topoGRAPH.Core;
using Bentley.topoGRAPH.Dialogs;
using Bentley.topoGRAPH.Dialogs.Coordinates;
using Bentley.topoGRAPH.Dialogs.Sections;
using Bentley.topoGRAPH.Dialogs.Surveying.Communication;
using Bentley.topoGRAPH.Dialogs.Surveying.Options;
using Bentley.topoGRAPH.Dialogs.Surveying.Registration;
using Bentley.topoGRAPH.EngineViewer;
using Bentley.topoGRAPH.ObjectCreation;

using Telerik.Reporting;
using Telerik.ReportViewer.WinForms;
using DialogResult = System.Windows.Forms.DialogResult;
using MessageBox = System.Windows.Forms.MessageBox;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using Panel = System.Windows.Forms.Panel;
using Point = System.Drawing.Point;
using Bentley;
using Bentley.MicroStation;
using Application = Bentley.Interop.MicroStationDGN.Application;

namespace Bentley.topoGRAPH
{
	public partial class CPProjectControl : UserControl
	{ 
		/// <summary>
		/// Lista di tutti i nomi per il livello di oggetto specificato
		/// </summary>
		/// <param name="tag"></param>
		/// <returns></returns>
		private List<string> GetDocumentNames(TreeViewNodeTag tag)
		{
			List<string> names = new List<string>();
			// The names come from the collection that holds the node's object, so a caller can
			// test a new name against its siblings. With no object yet, or for a whole graph
			// document, the project supplies the existing names of the node's document type. For
			// CPSections only the object's own name is returned, and an object of any other type
			// yields an empty list.
			if (tag.DocInfo.MainObject == null)
			{
				GraphDocType type = tag.GetGraphDocType();
				object o = tag.DocInfo.MainObject;
				names = CurrentProjectDoc.GetExistingNames(type);
			}
			else if (tag.DocInfo.MainObject is CPGraphDoc)
			{
				GraphDocType type = tag.GetGraphDocType();
				object o = tag.DocInfo.MainObject;
				names = CurrentProjectDoc.GetExistingNames(type);
			}
			else if (tag.DocInfo.MainObject is CPStakeout)
			{
				CPStakeout stakeout = tag.DocInfo.MainObject as CPStakeout;
				// Parent is cast directly to CPHAlignment, so a stakeout under a parent of another
				// type throws InvalidCastException; the parent casts in the branches below behave
				// the same way.
				foreach (CPStakeout st in (((CPHAlignment)stakeout.Parent).Stakeouts))
				{
					names.Add(st.Name);
				}
			}
			else if (tag.DocInfo.MainObject is CPSections)
			{
				CPSections volumes = tag.DocInfo.MainObject as CPSections;
				names.Add(volumes.Name);
			}
			else if (tag.DocInfo.MainObject is CPVAlignment)
			{
				CPVAlignment longi = tag.DocInfo.MainObject as CPVAlignment;
				foreach (CPVAlignment va in ((CPStakeout)longi.Parent).VerticalAlignCollection)
				{
					names.Add(va.Name);
				}
			}
			else if (tag.DocInfo.MainObject is CPVolumes)
			{
				CPVolumes volumes = tag.DocInfo.MainObject as CPVolumes;
				foreach (CPVolumes volume in volumes.Sections.Volumes)
				{
					names.Add(volume.Name);
				}
			}
			else if (tag.DocInfo.MainObject is CPSurveyTraverse)
			{
				CPSurveyTraverse traverse = tag.DocInfo.MainObject as CPSurveyTraverse;
				// Traverses, and radial shots below, are listed from the field book document that
				// is the parent of the object's Fieldbook, not from the Fieldbook itself.
				foreach(CPSurveyTraverse srvt in ((CPGraphDocSurveyFieldBook)traverse.Fieldbook.Parent).Traverses)
				{
					names.Add(srvt.Name);
				}
			}
			else if (tag.DocInfo.MainObject is CPSurveyRadialShots)
			{
				CPSurveyRadialShots shots = tag.DocInfo.MainObject as CPSurveyRadialShots;
				foreach (CPSurveyRadialShots srvt in ((CPGraphDocSurveyFieldBook)shots.Fieldbook.Parent).RadialShots)
				{
					names.Add(srvt.Name);
				}
			}
			else if (tag.DocInfo.MainObject is CPDTM)
			{
				CPDTM dtm= tag.DocInfo.MainObject as CPDTM;
				CPGraphDoc doc = (CPGraphDoc)dtm.Parent;
				foreach (CPDTM d in doc.Dtms)
				{
					names.Add(d.Name);
				}
			}
			return names;
		}


		/// <summary>
		/// Edits the drawing settings of the graph document on the selected tree node; the node's
		/// MainObject must be a CPGraphDoc or the cast throws. The scale is captured before the
		/// dialog so that elements are restyled only when the user confirms with OK and the new
		/// scale differs by exact double comparison.
		/// </summary>
		private void commandManagerSettings_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
		{
			TreeViewNodeTag tag = (TreeViewNodeTag)treeViewProject.SelectedNode.Tag;
			CPGraphDoc doc = (CPGraphDoc)tag.DocInfo.MainObject;
			double oldScale = doc.Settings.DrawingSettings.Scale;
			DlgDrawingSettings dlg = new DlgDrawingSettings(doc.Settings, CurrentProjectDoc.Settings, null, true, false, false);
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				if (dlg.DrawingSettings.Scale != oldScale)
					UpdateAllTgElements(doc);
			}
		}

		private void UpdateAllTgElements(CPGraphDoc doc)
		{
			// Declared outside the try so the error message can still report how many entries were
			// read and which index was reached.
			List<ulong> ids=null;
			int i=0;
			try
			{
				ITGModel model = TGApplicationBase.Instance.ModelManager.FindModel(Bentley.MicroStation.InteropServices.Utilities.ComApp.ActiveModelReference.Name);
				model.InitECConnection();

				Utilities.GetInteropModelReference(model.GetModelReference());
				// The list is flat and alternates an element ID with its GraphType value, so each
				// element takes two slots.
				ids = ((ITGElements)model).GetAllTgElements();

				PersistenceService service = PersistenceServiceFactory.GetService();
				ChangeSet set = new ChangeSet();
				// Steps over pairs; the bound Count-2 keeps ids[i+1] in range. With 5 entries i
				// takes 0 and 2, reading pairs (0,1) and (2,3) and skipping the unpaired last
				// entry; with 0 entries the bound is -2, nothing runs and an empty set is
				// committed.
				for (i=0; i <= ids.Count-2; i+=2)
				{
					ulong elementId = ids[i];
					GraphType type = (GraphType)ids[i+1];
					switch(type)
					{
						case GraphType.Point:
							// The construction data is read to learn the element's style name; the
							// style itself is then taken from this document's style collection, so
							// the document's current settings are applied.
							CPTGPoint tgpoint = CPTGPoint.ReadConstructionData(model, elementId);
							CPStylePointStyle pointStyle = ((CPStylePointStyle)(doc.Settings.DrawingSettings.StyleCollection.GetStyle(StyleType.PointStyle,
																tgpoint.StyleName)));
							ECInstance inst = (ECInstance)TGECHelper.GetFirstInstanceOfClassOnElement(model, elementId, "Point");
							// Marking the instance Modified before updating it lets the single
							// commit below write the new style back; element types other than
							// Point and Sheet are passed over.
							set.Add(inst, ChangeSetElementState.Modified);
							TGApplicationBase.Instance.ElementFactory.UpdateStylePoint(inst, pointStyle);
							break;
						case GraphType.Sheet:
							CPTGSheet tgsheet = CPTGSheet.ReadConstructionData(doc, model, elementId);
							CPStyleSheetStyle sheetStyle = ((CPStyleSheetStyle)(doc.Settings.DrawingSettings.StyleCollection.GetStyle(StyleType.SheetStyle,
																			  tgsheet.StyleName)));
							ECInstance instsheet = (ECInstance)TGECHelper.GetFirstInstanceOfClassOnElement(model, elementId, "Sheet");
							set.Add(instsheet, ChangeSetElementState.Modified);
							TGApplicationBase.Instance.ElementFactory.UpdateStyleSheet(instsheet, sheetStyle);
							break;
					}
				}
				// The modifications are committed together once the loop finishes; an exception
				// anywhere before this point skips the commit.
				service.CommitChangeSet(model.ECConnection, set);
			}
			catch (Exception ex)
			{
				// The message carries the total entry count, or 0 when the list was never read,
				// and the loop index reached, to locate the failing element.
				CPUserMessage.ShowError("UpdateAllTgElements: " + ex.Message + " Count=" + (ids == null ? 0 : ids.Count) + " i=" + i, "", null, MessageBoxButtons.OK);
			}
		}

		void UpdateExtendedStyles()
		{
			// Bit 4 is requested only when DoubleBuffered is set. It is passed as both mask and
			// value, so only that bit changes and the other extended styles keep their state;
			// nothing is sent when the property is off.
			int dwExStyles = 0;
			if (DoubleBuffered)
				dwExStyles |= 4;
			if (dwExStyles != 0)
				SendMessage(Handle, TVM_SETEXTENDEDSTYLE, (IntPtr)4, (IntPtr)dwExStyles);
		}
		/// <summary>
		/// Extended styles belong to the native window, so they are applied each time a handle is
		/// created, including when it is recreated.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			UpdateExtendedStyles();
		}

		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			// Background-erase messages are answered with zero and not passed to the base class,
			// so the default erase does not run; every other message goes through normal handling.
			if (m.Msg == WM_ERASEBKGND)
			{
				m.Result = IntPtr.Zero;
			}
			else
			{
				base.WndProc(ref m);
			}
		}


		private string CheckGeoReferenceOrigin(CPAngle CentralMeridian, EWHemisphere ewHemisp, Hemisphere nsHemisp)
		{
			// Each failed check appends its localized message plus CRLF, so several problems show
			// on separate lines; an empty result means the meridian and both hemispheres passed.
			string Locked = "";

			// Gestiamo prima i casi di errore
			if (!CentralMeridian.IsValid())
				Locked += CoordinatesStrings.MeridianIsInvalid + "\r\n";

			// Rejects any enum value outside the two named members, such as a default or an
			// integer cast to the enum.
			if (ewHemisp != EWHemisphere.East && ewHemisp != EWHemisphere.West)
				Locked += CoordinatesStrings.EWHemisphereIsInvalid + "\r\n";

			if (nsHemisp != Hemisphere.Northern && nsHemisp != Hemisphere.Southern)
				Locked += CoordinatesStrings.NSHemisphereIsInvalid + "\r\n";

			return Locked;

		}



		List<int> GetAllGraphDocID()
		{
			//Get all ids.
			List<int> IDs = new List<int>();
			// Content.Items maps to inner dictionaries of document infos; both levels are
			// flattened into one list of file IDs.
			foreach (var kvp in CurrentProjectDoc.Content.Items)
			{
				//Container for some type of graphdoc
				var dict = kvp.Value;
				foreach (var kvp2 in dict)
				{
					//Document Info
					CPDocumentInfo info = kvp2.Value;
					IDs.Add(info.GraphDocFileID);
				}
			}
			// Sorted ascending; duplicate IDs stay in the list.
			IDs.Sort();
			return IDs;
		}
		/// <summary>
		/// Returns the smallest ID of 10 or more that no document in the project uses. With IDs {3,
		/// 10, 11, 13} it tries 10 and 11, finds 12 free and returns it; with no documents it
		/// returns 10. IDs below 10 are never returned.
		/// </summary>
		public int GetNextGraphDocID()
		{
			List<int> IDs = GetAllGraphDocID();
			int id = 10;
			while (IDs.Contains(id))
			{
				id++;
			}
			return id;
		}



		private void DeleteGraphDocID(int id)
		{
			ProjectDataModel.RemoveData(id);
		}

		public void ExecuteCommand(string command)
		{
			// Matching ignores letter case through ToLower, which uses the current culture. A null
			// command throws NullReferenceException, and an unknown command falls through the
			// switch and does nothing.
			switch (command.ToLower())
			{
				case "communication":
					// Handlers with an event signature receive this control as sender and null
					// event arguments.
					KeyIn_Communication(this, null);
					break;
				case "equipment":
					KeyIn_Equipment(this, null);
					break;
				case "datum":
					KeyIn_Datum(this, null);
					break;
				case "codes":
					KeyIn_Codes(this, null);
					break;
				case "crosssectionstemplates":
					KeyIn_CrossSectionsTemplates(this, null);
					break;
				case "userservicenote":
					KeyIn_UserServiceNote(this, null);
					break;
				case "freecreation":
					KeyIn_FreeCreation(this, null);
					break;
				case "joinpoints":
					KeyIn_JoinPoints(this, null);
					break;
				case "applicationsettings":
					KeyIn_ApplicationSettings(this, null);
					break;
				case "appsurveyingsettings":
					KeyIn_AppSurveyingSettings(this, null);
					break;
				case "approadssettings":
					KeyIn_AppRoadsSettings(this, null);
					break;
				case "appdrawingsettings":
					KeyIn_AppDrawingSettings(this, null);
					break;
				case "appgraphicviewsettings":
					KeyIn_AppGraphicViewSettings(this, null);
					break;
				case "appreportsettings":
					KeyIn_AppReportSettings(this, null);
					break;
				case "appsavesettings":
					KeyIn_AppSaveSettings(this, null);
					break;
				case "apploadsettings":
					KeyIn_AppLoadSettings(this, null);
					break;
				case "projectsettings":
					KeyIn_ProjectSettings(this, null);
					break;
				case "projsurveyingsettings":
					KeyIn_ProjSurveyingSettings(this, null);
					break;
				case "projroadssettings":
					KeyIn_ProjRoadsSettings(this, null);
					break;
				case "projdrawingsettings":
					KeyIn_ProjDrawingSettings(this, null);
					break;
				case "projgraphicviewsettings":
					KeyIn_ProjGraphicViewSettings(this, null);
					break;
				case "projreportsettings":
					KeyIn_ProjReportSettings(this, null);
					break;
				case "projsavesettings":
					KeyIn_ProjSaveSettings(this, null);
					break;
				case "projloadsettings":
					KeyIn_ProjLoadSettings(this, null);
					break;
				case "triangulate":
					// These handlers take no sender or arguments.
					KeyIn_Triangulate();
					break;
				case "selectmandatorylines":
					KeyIn_SelectMandatoryLines();
					break;
				case "selectbreaklines":
					KeyIn_SelectBreaklines();
					break;
				case "processmandatorylines":
					KeyIn_ProcessMandatoryLines();
					break;
				case "processbreaklines":
					KeyIn_ProcessBreakLines();
					break;
				case "processboundary":
					KeyIn_ProcessBoundary();
					break;
				case "volume2planes":
					KeyIn_Volume2Planes();
					break;
				case "volumedtmplane":
					KeyIn_VolumeDtmPlane();
					break;
				case "volume2dtms":
					KeyIn_Volume2Dtms();
					break;
				case "dtmmerge":
					KeyIn_DTMMerge();
					break;
				case "pointelevationdtm":
					KeyIn_PointElevationDTM();
					break;
				case "setallstyles":
					KeyIn_AllStyles(this, null);
					break;
				case "symbols":
					KeyIn_Symbols(this, null);
					break;
				case "saveashorizontalalignment":
					KeyIn_SaveAsHorizontalAlignment(this, null);
					break;
				case "renumber":
					KeyIn_Renumber(this, null);
					break;
				case "locperpendicular":
					KeyIn_LocatePerpendicular();
					break;
				case "loctangency":
					KeyIn_LocateTangency();
					break;
				case "locbah":
					KeyIn_LocateBAH();
					break;
				case "locazimuth":
					KeyIn_LocateAzimuth();
					break;
				case "locdxdy":
					KeyIn_LocateDxDy();
					break;
				case "dividedist":
					KeyIn_DivideDist();
					break;
				case "divideparts":
					KeyIn_DivideParts();
					break;
				case "dimension":
					KeyIn_Dimension();
					break;
				case "bind":
					KeyIn_Bind();
					break;
				case "regressionlinear":
					KeyIn_RegressionLinear();
					break;
				case "regressioncircular":
					KeyIn_RegressionCircular();
					break;
				case "createparcel":
					KeyIn_CreateParcel(this, null);
					break;
				case "highlightparcel":
					KeyIn_HighlightParcel(this, null);
					break;
				case "renumberpoints":
					KeyIn_RenumberPoints(this, null);
					break;
				case "editparcel":
					KeyIn_EditParcel(this, null);
					break;
				case "deleteparcel":
					KeyIn_DeleteParcel(this, null);
					break;
				case "insertsheet":
					KeyIn_InsertSheet(this, null);
					break;
				case "azimuthsdistances":
					KeyIn_AzimutsDistances(this, null);
					break;
				case "azdisttable":
					KeyIn_AzDistTable(this, null);
					break;
				case "orientation":
					KeyIn_Orientation(this, null);
					break;
				case "createmetesandbounds":
					KeyIn_MetesAndBounds(this, null);
					break;
				case "createdatasheet":
					KeyIn_DataSheet(this, null);
					break;
				case "createmonograph":
					KeyIn_Monograph(this, null);
					break;
				case "createcartographicsheet":
					KeyIn_CartographicSheet(this, null);
					break;
				case "createodssheet":
					KeyIn_OdsSheet(this, null);
					break;
				case "createlotplan":
					KeyIn_CreateLotPlan(this, null);
					break;
				case "editlotplan":
					KeyIn_EditLotPlan(this, null);
					break;
				case "deletelotplan":
					KeyIn_DeleteLotPlan(this, null);
					break;
				case "createlot":
					KeyIn_CreateLot(this, null);
					break;
				case "editlot":
					KeyIn_EditLot(this, null);
					break;
				case "deletelot":
					KeyIn_DeleteLot(this, null);
					break;
				case "createlotsmetesandbounds":
					KeyIn_CreateLotsMetesAndBound(this, null);
					break;
				case "createlotssheet":
					KeyIn_CreateLotsSheet(this, null);
					break;
				case "lotsexclusion":
					KeyIn_LotsExclusion(this, null);
					break;
				case "dividebyazimuth":
					KeyIn_DivideLotByAzimuth(this, null);
					break;
				case "dividebypoint":
					KeyIn_DivideLotBypoint(this, null);
					break;
				case "dividebypointazimuth":
					KeyIn_DivideLotBypointAzimuth(this, null);
					break;
				case "dividebyparallel":
					KeyIn_DivideLotByParallel(this, null);
					break;
				case "dividebyparalleldistance":
					KeyIn_DivideLotByParallelDistance(this, null);
					break;
				case "dividebydistancesazimuth":
					KeyIn_DivideLotByDistancesAzimuth(this, null);
					break;
				case "dividebydistancesparallel":
					KeyIn_DivideLotByDistancesParallel(this, null);
					break;
				case "dividebydistancesperpendicular":
					KeyIn_DivideLotByDistancesPerpendicular(this, null);
					break;
				case "dividebyareasazimuth":
					KeyIn_DivideLotByAreasAzimuth(this, null);
					break;
				case "dividebyareasparallel":
					KeyIn_DivideLotByAreasParallel(this, null);
					break;
				case "dividebyareasperpendicular":
					KeyIn_DivideLotByAreasPerpendicular(this, null);
					break;
				case "point":
					KeyIn_TgPoint(this, null);
					break;
				case "table":
					KeyIn_TgTable(this, null);
					break;
				case "sheet":
					KeyIn_TgSheet(this, null);
					break;
				case "graphicscale":
					KeyIn_TgGraphicScale(this, null);
					break;
				case "ramp":
					KeyIn_TgRamp(this, null);
					break;
				case "createtgpointsfile":
					KeyIn_CreateTGPointsFile(this, null);
					break;
				case "curvefitttingspcircsp":
					// Sent text must match these case labels exactly, apart from letter case, to
					// reach the curve handlers.
					KeyIn_CurveFitttingSpCircSp(this, null);
					break;
				case "curvefitttingspsp":
					KeyIn_CurveFitttingSpSp(this, null);
					break;
				case "curvefitttingspcirccircsp":
					KeyIn_CurveFitttingSpCircCircSp(this, null);
					break;
				case "curvefitttingspcircspcircsp":
					KeyIn_CurveFitttingSpCircSpCircSp(this, null);
					break;
				case "curvefitttingsp":
					KeyIn_CurveFitttingSp(this, null);
					break;
				case "curvefitttingspstart":
					KeyIn_CurveFitttingSpStart(this, null);
					break;
				case "curvefitttingspend":
					KeyIn_CurveFitttingSpEnd(this, null);
					break;
				case "curvefitttingcircspcirc":
					KeyIn_CurveFitttingCircSpCirc(this, null);
					break;
				case "curvefitttingcirccirc":
					KeyIn_CurveFitttingCircCirc(this, null);
					break;
				case "curvecontinuityreverse":
					KeyIn_CurveContinuityReverse(this, null);
					break;
				case "curvecontinuitycontinuity":
					KeyIn_CurveContinuityContinuity(this, null);
					break;

			}
		}

		private void KeyIn_Communication(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
		{
			// The feature is recorded before any work, so it is marked even when the wizard is
			// later cancelled.
			TGLicensingProxy.MarkFeature(TGFeatureIds.TG_COMMUNICATION);
			// Se ancora non c'è una cartella si crea a mano
			CPGraphDocSurveyFieldBook commDoc = (CPGraphDocSurveyFieldBook)CreateGraphDoc("", "", GraphDocType.SurveyingFieldBook, true);
			// The existing names are read after both CreateGraphDoc calls, so the lists reflect
			// the project as it stands after that step.
			List<string> SxNames = CurrentProjectDoc.GetExistingNames(GraphDocType.SurveyingFieldBook);
			CPGraphDocTopographic topoDoc = (CPGraphDocTopographic)CreateGraphDoc("", "", GraphDocType.Topographic, true);
			List<string> TopoLayoutNames = CurrentProjectDoc.GetExistingNames(GraphDocType.Topographic);
			// Handed to the wizard as an empty list.
			List<string> MandatoryLinesLayoutsNames = new List<string>();
			GetExistingDocsEventArgs eArgs = new GetExistingDocsEventArgs(TreeViewTagType.TopographicTitle, null);
			// docview_GetExistingDoc fills eArgs with the open topographic documents and their
			// document infos; each open document is cast to CPGraphDocTopographic, so any other
			// type in the list throws.
			docview_GetExistingDoc(this, eArgs);
			List<CPGraphDocTopographic> topoDocs = new();
			foreach (CPObject o in eArgs.ExistingOpenDocs)
				topoDocs.Add((CPGraphDocTopographic)o);
			DlgCommunicationWizard dlg = new(CurrentProjectDoc, SxNames, TopoLayoutNames, MandatoryLinesLayoutsNames, topoDocs, eArgs.ExistingDocInfos);
			// The wizard is modal and its result is not checked.
			dlg.ShowDialog();
		}
		private void KeyIn_Equipment(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
		{
			TGLicensingProxy.MarkFeature(TGFeatureIds.TG_EQUIPMENT);
			// The dialog works on the equipment file whose path is held in application
			// configuration.
			DlgEquipment dlg = new DlgEquipment(AppCfg.Instance.EquipmentFilePath);
			dlg.ShowDialog();
		}
		private void KeyIn_Datum(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
		{
			TGLicensingProxy.MarkFeature(TGFeatureIds.TG_DATUM);
			// The dialog works on the datum file whose path is held in application configuration.
			DlgDatum dlg = new DlgDatum(AppCfg.Instance.DatumFilePath);
			dlg.ShowDialog();
		}
		private void KeyIn_Codes(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
		{
			TGLicensingProxy.MarkFeature(TGFeatureIds.TG_CODES);
			DlgDescriptionCodes dlg = new DlgDescriptionCodes(AppCfg.Instance.AppSettings.SurveyingSettings);
			dlg.ShowDialog();
			// Disposed as soon as the modal dialog closes, since a form shown with ShowDialog is
			// not disposed on close.
			dlg.Dispose();
		}
		private void KeyIn_CrossSectionsTemplates(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
		{
			TGLicensingProxy.MarkFeature(TGFeatureIds.TG_CROSSSECTIONSTEMPLATES);
			// The template library name comes from project settings, while the section settings
			// passed alongside come from application settings.
			DlgTemplate dlg = new DlgTemplate(CurrentProjectDoc.Settings.RoadSettings.SectionSettings.TemplateLibraryName, AppCfg.Instance.AppSettings.RoadSettings.SectionSettings);
			dlg.ShowDialog();
			dlg.Dispose();
		}
		private void KeyIn_UserServiceNote(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
		{
			TGLicensingProxy.MarkFeature(TGFeatureIds.TG_USERSERVICENOTE);
			DlgUserDefinedServNote dlg = new DlgUserDefinedServNote(AppCfg.Instance.UserServiceNotesPath);
			dlg.ShowDialog();
			dlg.Dispose();
		}
		private void KeyIn_FreeCreation(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
		{
			TGLicensingProxy.MarkFeature(TGFeatureIds.TG_FREECREATION);
			// The toggle returns the new state, which becomes the stored configuration value,
			// keeping it in step with the menu item.
			AppCfg.Instance.FreeCreation = TGApplicationBase.GetInstanceAs<TGApplicationBase>().MenuItemToggleManager.ToggleFreeElement();
		}
		private void KeyIn_JoinPoints(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
		{
			TGLicensingProxy.MarkFeature(TGFeatureIds.TG_JOINPOINTS);
			// Same pattern as free creation: the returned toggle state is stored as the
			// join-points setting.
			AppCfg.Instance.JoinPoints = TGApplicationBase.GetInstanceAs<TGApplicationBase>().MenuItemToggleManager.ToggleJoinPoints();
		}
	}
}
