/*
 * Routes topoGRAPH key-ins to handlers. Each public method takes the raw argument text typed after
 * its key-in and does one of three things: it forwards a fixed command key to
 * ProjectControl.ExecuteCommand, it sends a key-in to MicroStation's input queue, or it does the
 * work itself. Most geometry handlers share one path. They build the COGO model from the active
 * model reference and leave early if it is read-only. They wrap creation in
 * SetElementStylesOverrides and ClearElementStylesOverrides, turn the text into point names
 * (parsePointNames, then checkNames) or numbers (parseCoordinates), and post a status-bar warning
 * when ElementFactory reports zero or less. CreateDrawingPoint is the shared route for adding
 * named points, and a few handlers first gate on the project license through
 * CheckForValidProjectLicense.
 */
#region Usings
#region System
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
#endregion System

using Bentley.topoGRAPH;
using Bentley.topoGRAPH.Support;
using Bentley.topoGRAPH.Core;
using Bentley.topoGRAPH.Commands;
using Bentley.topoGRAPH.COGO;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using Bentley.topoGRAPH.ObjectCreation;

using Bentley.Interop.MicroStationDGN;

using Bentley.Internal.MicroStation;
using Internal = Bentley.Internal;
using ModelReference = Bentley.Internal.MicroStation.ModelReference;
#endregion

#region Namespace Imports
using Bentley.Civil.DTM.ImportExport;
using Bentley.DTM.Element;
using Bentley.MicroStation.InteropServices;
using Utilities = Bentley.MicroStation.InteropServices.Utilities;
using Bentley.Civil.MicroStation.Utils;
#endregion

namespace Bentley.topoGRAPH
{
    /// <summary>
    /// Holds no fields of its own. Every handler reads the application singleton through
    /// TGApplicationBase at call time, so handlers do not depend on being called in any order, only
    /// on the application instance existing.
    /// </summary>
    public static class Keyins
    {
        // Methods

        public static void Window(string unparsed)
        {
            // Matching ignores case because the argument is lowered first. A null argument throws
            // here, and any value not listed below is ignored without a message.
            switch (unparsed.ToLower())
            {
                case "docview":
                // For "docview" and "show" the original text, not the lowered copy, is passed to
                // ShowControl, so the control name keeps whatever casing the user typed.
                case "show":
                    {
                        TGApplicationBase.GetInstanceAs<TGApplication>().WindowManager.ShowControl(unparsed);
                        break;
                    }
                case "newproject":
                    {
                        // "newproject" does not pass the argument through; it always opens the
                        // control named "Project".
                        TGApplicationBase.GetInstanceAs<TGApplication>().WindowManager.ShowControl("Project");
                        break;
                    }
                case "delete_tg_model":
                    // Walks the models of the active design file and deletes the first one whose
                    // name equals AppCfg.ProjectDataModelName. The comparison is exact and
                    // case-sensitive; if no model matches, nothing happens.
                    foreach (Bentley.Interop.MicroStationDGN.ModelReference model in Bentley.MicroStation.InteropServices.Utilities.ComApp.ActiveDesignFile.Models)
                    {
                        if (model.Name == AppCfg.ProjectDataModelName)
                        {
                            Bentley.MicroStation.InteropServices.Utilities.ComApp.ActiveDesignFile.Models.Delete(model);
                            // Leaves the loop straight after the deletion, so the Models
                            // collection is not enumerated further once it has changed.
                            break;
                        }
                    }
                    break;
            }
        }

        public static void Debug(string unparsed)
        {
            // Uses the same lowered switch as Window; unknown values fall to the empty default and
            // do nothing.
            switch (unparsed.ToLower())
            {

                case "testflood":
                    // "testflood" treats the current project model as ITGElements; the cast throws
                    // if that model does not implement the interface.
                    var model = TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.CurrentModel;
                    var teElements = (ITGElements)model;
                    var origin = new TortaTix.Point.CPPoint3D(0.0,0.0,0.0);
                    // Flood-fills from the origin (0,0,0) with 0.5 as the second argument and
                    // reports only how many elements were found. Nothing is shown when the call
                    // returns null.
                    var items = teElements.GetFloodFillElements(origin, 0.5);
                    if (items != null)
                    {

                        var count = items.Count;
                        System.Windows.Forms.MessageBox.Show(count.ToString());

                    }
                    break;
                case "license":

                    // "license" opens the license dialog modally. ShowDialog blocks until the
                    // dialog closes, and its result is not used.
                    var licenseDlg = new DlgTgLicense();
                    licenseDlg.ShowDialog();
                    break;
                default:

                    break;
            }
        }

        public static void Communication(string unparsed)
        {
            // Pattern shared by the plain forwarders below: the command name is logged to the
            // docking window's debug output, then the fixed key is handed to
            // ProjectControl.ExecuteCommand. The key-in argument is ignored, and these handlers do
            // not test ProjectControl for null before using it.
            DebugMessage("Communication");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("Communication");
        }

        public static void Equipment(string unparsed)
        {
            DebugMessage("Equipment");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("Equipment");
        }

        public static void Datum(string unparsed)
        {
            DebugMessage("Datum");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("Datum");
        }

        public static void Codes(string unparsed)
        {
            DebugMessage("Codes");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("Codes");
        }

        public static void CrossSectionsTemplates(string unparsed)
        {
            DebugMessage("CrossSectionsTemplates");
            // Returns quietly, with no message, when the license is not a project license. The
            // same guard comes first in UserServiceNote, SaveAsHorizontalAlignment,
            // AppRoadsSettings and ProjRoadsSettings.
            if (!CheckForValidProjectLicense()) { return; }
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("CrossSectionsTemplates");
        }

        public static void UserServiceNote(string unparsed)
        {
            DebugMessage("UserServiceNote");
            if (!CheckForValidProjectLicense()) { return; }
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("UserServiceNote");
        }

        public static void FreeCreation(string unparsed)
        {
            DebugMessage("FreeCreation");
            // FreeCreation and JoinPoints test ProjectControl for null and return without action
            // when it is missing.
            if (TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl == null) { return; }
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("FreeCreation");
        }

        public static void JoinPoints(string unparsed)
        {
            DebugMessage("JoinPoints");
            if (TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl == null) { return; }
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("JoinPoints");
        }

        public static void BatchSheetCreation(string unparsed)
        {
            // Builds and executes the batch sheet command directly rather than through
            // ProjectControl. The target is the model whose name matches the active MicroStation
            // model, and it is passed on as FindModel returns it. No debug message is logged.
            var model = TGApplicationBase.Instance.ModelManager.FindModel(Utilities.ComApp.ActiveModelReference.Name);
            var command = new BatchCreateSheetModelCommand(model);
            command.Execute();
        }

        public static void Triangulate(string unparsed)
        {
            DebugMessage("Triangulate");
            // Triangulation and the Process and Select handlers below differ only in the key
            // string they send.
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("Triangulate");
        }

        public static void ProcessMandatoryLines(string unparsed)
        {
            DebugMessage("ProcessMandatoryLines");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("ProcessMandatoryLines");
        }

        public static void ProcessBreakLines(string unparsed)
        {
            DebugMessage("ProcessBreakLines");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("ProcessBreakLines");
        }

        public static void ProcessBoundary(string unparsed)
        {
            DebugMessage("ProcessBoundary");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("ProcessBoundary");
        }

        public static void SelectMandatoryLines(string unparsed)
        {
            DebugMessage("SelectMandatoryLines");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("SelectMandatoryLines");
        }

        public static void SelectBreakLines(string unparsed)
        {
            DebugMessage("SelectBreakLines");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("SelectBreakLines");
        }

        public static void Volume2Planes(string unparsed)
        {
            // The three volume handlers differ only in the key passed; none of them reads
            // arguments from the key-in.
            DebugMessage("Volume2Planes");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("Volume2Planes");
        }

        public static void VolumeDtmPlane(string unparsed)
        {
            DebugMessage("VolumeDtmPlane");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("VolumeDtmPlane");
        }

        public static void Volume2Dtms(string unparsed)
        {
            DebugMessage("Volume2Dtms");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("Volume2Dtms");
        }

        public static void DTMCreateFromFile(string unparsed)
        {
            // Arguments are comma-separated tokens, for example
            // "MODEL=Survey,FILE=a.xyz,FILE=b.xyz,QUIET". An empty or null argument skips all
            // parsing, and the import starts with the controller's own defaults.
            var importController = new DtmImportController();
            string modelName = null;
            if (!string.IsNullOrEmpty(unparsed))
            {

                // Tokens are not trimmed, so each prefix must start its token exactly and in upper
                // case. " FILE=x" with a leading space, or "quiet" in lower case, is not
                // recognised.
                var tokens = unparsed.Split(new char[] { ',' });
                // Only the first token starting with MODEL= is used; any later MODEL= tokens are
                // ignored.
                modelName = tokens.FirstOrDefault(s => s.StartsWith("MODEL="));
                if (!string.IsNullOrEmpty(modelName))
                {
                    // Replace strips every occurrence of "MODEL=" from the token, so
                    // "MODEL=Survey" becomes "Survey".
                    modelName = modelName.Replace("MODEL=", string.Empty);

                    ITGModel model = TGApplicationBase.Instance.ModelManager.FindModel(modelName);
                    // An unknown model name leaves the controller's own target model in place.
                    // modelName stays set, though, so the registration step after the import still
                    // runs.
                    if (model != null)
                    {
                        importController.Model = model;
                    }

                }
                // Each FILE= token contributes one path, kept in argument order; with the example
                // above, files is ["a.xyz", "b.xyz"].
                var files = tokens.Where(s => s.StartsWith("FILE=")).Select(s => s.Replace("FILE=", string.Empty)).ToArray();

                if (files.Length > 0)
                {
                    importController.AddFilePaths(files);
                }

                // QUIET must be a whole token of its own. Its presence only asks the controller to
                // stay quiet if it can.
                importController.QuietIfPossible = tokens.Any(s => s.Equals("QUIET"));
            }

            // The registration step right after this reads importController.DtmElements, so it
            // sees whatever the import left there by the time this call returns.
            importController.BeginImport();
            // Imported DTMs are added to the current graph document, by name and element ID, only
            // when a MODEL= token was given.
            if (!string.IsNullOrEmpty(modelName) && importController.DtmElements != null)
            {
                foreach (DTMElement dtmElement in importController.DtmElements)
                {
                    AppCfg.Instance.CurrentProjectDoc.CurrentGraphDoc.AddDTM(dtmElement.Name, dtmElement.ID);
                }
            }

        }

        public static void DTMEdit(string unparsed)
        {
            // Passes the argument unchanged after the "TERRAINMODEL EDIT " prefix, so "abc" is
            // sent as "TERRAINMODEL EDIT abc". An empty argument leaves only the prefix with its
            // trailing space.
            Bentley.MicroStation.InteropServices.Utilities.ComApp.CadInputQueue.SendKeyin("TERRAINMODEL EDIT " + unparsed);
        }

        public static void ImportFromPointCloud(string unparsed)
        {
            // Uses a fixed file name in the user's temporary folder, so every run reuses the same
            // path.
            const string pointCloudDtmName = "PointCloudDTM.xyz";

            var pointCloudDtmPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), pointCloudDtmName);
            // Deletes any file left from an earlier run, so the existence and size checks below
            // only see output written by this call.
            if (File.Exists(pointCloudDtmPath))
            {
                File.Delete(pointCloudDtmPath);
            }

            // The returned integer must be greater than zero and the file must exist before an
            // import is attempted.
            var fileName = Bentley.Civil.MicroStation.Utils.PointCloud.GetPointCloudXYZ(pointCloudDtmPath);

            if (fileName > 0 && File.Exists(pointCloudDtmPath))
            {
                var fileInfo = new FileInfo(pointCloudDtmPath);

                // Did we write anything??
                if (fileInfo.Length > 0)
                {
                    // An empty file is not imported. Otherwise the DTM is built through a key-in
                    // in the "FILE=path,QUIET" form that DTMCreateFromFile parses. There is no
                    // MODEL= token, so no graph registration follows on that path.
                    Utilities.ComApp.CadInputQueue.SendKeyin(string.Format("TG DTM CREATEFROMFILE FILE={0},QUIET", pointCloudDtmPath));
                }
            }
        }




        public static void DTMMerge(string unparsed)
        {
            DebugMessage("DTMMerge");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("DTMMerge");
        }

        public static void PointElevationByDTM(string unparsed)
        {
            DebugMessage("PointElevationDTM");
            // The logged name and the key are both "PointElevationDTM", not the method name;
            // ProjectControl receives exactly this string.
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("PointElevationDTM");
        }

        public static void CreateParcel(string unparsed)
        {
            DebugMessage("CreateParcel");
            // The parcel handlers for create, highlight, edit and delete each send their own key
            // and read nothing from the argument.
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("CreateParcel");
        }

        public static void HighlightParcel(string unparsed)
        {
            DebugMessage("HighlightParcel");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("HighlightParcel");
        }

        public static void RenumberPoints(string unparsed)
        {
            DebugMessage("RenumberPoints");
            // Sends "RenumberPoints", a different key from the "Renumber" sent by the Renumber
            // handler further down.
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("RenumberPoints");
        }

        public static void EditParcel(string unparsed)
        {
            DebugMessage("EditParcel");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("EditParcel");
        }

        public static void DeleteParcel(string unparsed)
        {
            DebugMessage("DeleteParcel");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("DeleteParcel");
        }

        public static void InsertSheet(string unparsed)
        {
            DebugMessage("InsertSheet");
            // The sheet and report forwarders from here to CreateOdsSheet follow the same pattern
            // and have no license guard.
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("InsertSheet");
        }

        public static void AzimuthsDistances(string unparsed)
        {
            DebugMessage("AzimuthsDistances");
            // AzimuthsDistances and AzDistTable are separate keys; the key-in argument reaches
            // neither command.
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("AzimuthsDistances");
        }

        public static void AzDistTable(string unparsed)
        {
            DebugMessage("AzDistTable");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("AzDistTable");
        }

        public static void Orientation(string unparsed)
        {
            DebugMessage("Orientation");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("Orientation");
        }

        public static void CreateMetesAndBounds(string unparsed)
        {
            DebugMessage("CreateMetesAndBounds");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("CreateMetesAndBounds");
        }

        public static void CreateDataSheet(string unparsed)
        {
            DebugMessage("CreateDataSheet");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("CreateDataSheet");
        }

        public static void CreateMonograph(string unparsed)
        {
            DebugMessage("CreateMonograph");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("CreateMonograph");
        }

        public static void CreateCartographicSheet(string unparsed)
        {
            DebugMessage("CreateCartographicSheet");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("CreateCartographicSheet");
        }

        public static void CreateOdsSheet(string unparsed)
        {
            DebugMessage("CreateOdsSheet");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("CreateOdsSheet");
        }
		
        #region LotPlan
        public static void CreateLotPlan(string unparsed)
        {
            DebugMessage("CreateLotPlan");
            // Lot plan and lot handlers in this region follow the forwarder pattern with no
            // license check.
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("CreateLotPlan");
        }

        public static void EditLotPlan(string unparsed)
        {
            DebugMessage("EditLotPlan");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("EditLotPlan");
        }

        public static void DeleteLotPlan(string unparsed)
        {
            DebugMessage("DeleteLotPlan");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("DeleteLotPlan");
        }

        public static void CreateLot(string unparsed)
        {
            DebugMessage("CreateLot");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("CreateLot");
        }

        public static void EditLot(string unparsed)
        {
            DebugMessage("EditLot");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("EditLot");
        }

        public static void DeleteLot(string unparsed)
        {
            DebugMessage("DeleteLot");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("DeleteLot");
        }

        public static void CreateLotsMetesAndBounds(string unparsed)
        {
            DebugMessage("CreateLotsMetesAndBounds");
            // The lot reports use keys of their own rather than reusing "CreateMetesAndBounds" or
            // a sheet key.
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("CreateLotsMetesAndBounds");
        }

        public static void CreateLotsSheet(string unparsed)
        {
            DebugMessage("CreateLotsSheet");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("CreateLotsSheet");
        }

        public static void LotsExclusion(string unparsed)
        {
            DebugMessage("LotsExclusion");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("LotsExclusion");
        }
        #endregion

        public static void DivideByAzimuth(string unparsed)
        {
            DebugMessage("DivideByAzimuth");
            // Each Divide handler picks its division method only through the key string; no
            // distances, areas or azimuths are read from the key-in.
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("DivideByAzimuth");
        }

        public static void DivideByPoint(string unparsed)
        {
            DebugMessage("DivideByPoint");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("DivideByPoint");
        }

        public static void DivideByPointAzimuth(string unparsed)
        {
            DebugMessage("DivideByPointAzimuth");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("DivideByPointAzimuth");
        }

        public static void DivideByParallel(string unparsed)
        {
            DebugMessage("DivideByParallel");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("DivideByParallel");
        }

        public static void DivideByParallelDistance(string unparsed)
        {
            DebugMessage("DivideByParallelDistance");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("DivideByParallelDistance");
        }

        public static void DivideByDistancesAzimuth(string unparsed)
        {
            DebugMessage("DivideByDistancesAzimuth");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("DivideByDistancesAzimuth");
        }

        public static void DivideByDistancesParallel(string unparsed)
        {
            DebugMessage("DivideByDistancesParallel");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("DivideByDistancesParallel");
        }

        public static void DivideByDistancesPerpendicular(string unparsed)
        {
            DebugMessage("DivideByDistancesPerpendicular");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("DivideByDistancesPerpendicular");
        }

        public static void DivideByAreasAzimuth(string unparsed)
        {
            DebugMessage("DivideByAreasAzimuth");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("DivideByAreasAzimuth");
        }

        public static void DivideByAreasParallel(string unparsed)
        {
            DebugMessage("DivideByAreasParallel");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("DivideByAreasParallel");
        }

        public static void DivideByAreasPerpendicular(string unparsed)
        {
            DebugMessage("DivideByAreasPerpendicular");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("DivideByAreasPerpendicular");
        }

        public static void CreateTGPointsFile(string unparsed)
        {
            DebugMessage("CreateTGPointsFile");
            // Forwards only the command key; any file name given on the key-in is ignored.
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("CreateTGPointsFile");
        }

        public static void CurveFitttingSpCircSp(string unparsed)
        {
            DebugMessage("CurveFitttingSpCircSp");
            // The curve fitting variants differ only in the key string, which must be sent exactly
            // as written here.
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("CurveFitttingSpCircSp");
        }

        public static void CurveFitttingSpSp(string unparsed)
        {
            DebugMessage("CurveFitttingSpSp");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("CurveFitttingSpSp");
        }

        public static void CurveFitttingSpCircCircSp(string unparsed)
        {
            DebugMessage("CurveFitttingSpCircCircSp");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("CurveFitttingSpCircCircSp");
        }

        public static void CurveFitttingSpCircSpCircSp(string unparsed)
        {
            DebugMessage("CurveFitttingSpCircSpCircSp");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("CurveFitttingSpCircSpCircSp");
        }

        public static void CurveFitttingSp(string unparsed)
        {
            DebugMessage("CurveFitttingSp");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("CurveFitttingSp");
        }

        public static void CurveFitttingSpStart(string unparsed)
        {
            DebugMessage("CurveFitttingSpStart");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("CurveFitttingSpStart");
        }

        public static void CurveFitttingSpEnd(string unparsed)
        {
            DebugMessage("CurveFitttingSpEnd");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("CurveFitttingSpEnd");
        }

        public static void CurveFitttingCircSpCirc(string unparsed)
        {
            DebugMessage("CurveFitttingCircSpCirc");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("CurveFitttingCircSpCirc");
        }

        public static void CurveFitttingCircCirc(string unparsed)
        {
            DebugMessage("CurveFitttingCircCirc");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("CurveFitttingCircCirc");
        }

        public static void CurveContinuityReverse(string unparsed)
        {
            DebugMessage("CurveContinuityReverse");
            // The two continuity handlers follow the same forwarder pattern as the curve fitting
            // ones.
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("CurveContinuityReverse");
        }

        public static void CurveContinuityContinuity(string unparsed)
        {
            DebugMessage("CurveContinuityContinuity");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("CurveContinuityContinuity");
        }

        public static void Point(string unparsed)
        {
            DebugMessage("Point");
            // When the argument contains "lock" (a case-sensitive substring test), the whole
            // argument is first queued to MicroStation as its own key-in, and then the Point
            // command runs. Otherwise the argument is ignored.
            if (unparsed.Contains("lock")) Utilities.ComApp.CadInputQueue.SendKeyin(unparsed);
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("Point");
        }

        public static void Table(string unparsed)
        {
            DebugMessage("Table");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("Table");
        }

        public static void Sheet(string unparsed)
        {
            DebugMessage("Sheet");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("Sheet");
        }

        public static void GraphicScale(string unparsed)
        {
            DebugMessage("GraphicScale");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("GraphicScale");
        }

        public static void Ramp(string unparsed)
        {
            DebugMessage("Ramp");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("Ramp");
        }
        
        public static void LocPerpendicular(string unparsed)
        {
            DebugMessage("LocPerpendicular");
            // The Loc forwarders open interactive commands through ProjectControl. The typed
            // variants that take names and numbers are LocBahCommand and LoacPazCommand below.
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("LocPerpendicular");
        }

        public static void LocTangency(string unparsed)
        {
            DebugMessage("LocTangency");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("LocTangency");
        }

        public static void LocBAH(string unparsed)
        {
            DebugMessage("LocBAH");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("LocBAH");
        }

        public static void LocAzimuth(string unparsed)
        {
            DebugMessage("LocAzimuth");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("LocAzimuth");
        }

        public static void LocDxDy(string unparsed)
        {
            DebugMessage("LocDxDy");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("LocDxDy");
        }

        public static void DivideDist(string unparsed)
        {
            DebugMessage("DivideDist");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("DivideDist");
        }

        public static void DivideParts(string unparsed)
        {
            DebugMessage("DivideParts");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("DivideParts");
        }

        public static void DimensionDistAzimuth(string unparsed)
        {
            DebugMessage("Dimension");
            // DimensionDistAzimuth logs and sends "Dimension". DimensionDist logs "Dimension" but
            // sends "DimensionDist".
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("Dimension");
        }

        public static void DimensionDist(string unparsed)
        {
            DebugMessage("Dimension");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("DimensionDist");
        }


        public static void Bind(string unparsed)
        {
            DebugMessage("Bind");
            // Bind, the regressions and SetAllStyles are plain forwarders with no argument use.
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("Bind");
        }

        public static void RegressionLinear(string unparsed)
        {
            DebugMessage("RegressionLinear");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("RegressionLinear");
        }

        public static void RegressionCircular(string unparsed)
        {
            DebugMessage("RegressionCircular");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("RegressionCircular");
        }

        public static void SetAllStyles(string unparsed)
        {
            DebugMessage("SetAllStyles");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("SetAllStyles");
        }

        public static void Symbols(string unparsed)
        {
            DebugMessage("Symbols");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("Symbols");
        }

        public static void SaveAsHorizontalAlignment(string unparsed)
        {
            DebugMessage("SaveAsHorizontalAlignment");
            if (!CheckForValidProjectLicense()) { return; }
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("SaveAsHorizontalAlignment");
        }

        public static void Renumber(string unparsed)
        {
            DebugMessage("Renumber");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("Renumber");
        }

        public static void ApplicationSettings(string unparsed)
        {
            DebugMessage("ApplicationSettings");
            // Each application-level settings page has its own key; the Proj group below mirrors
            // them for project settings.
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("ApplicationSettings");
        }

        public static void AppSurveyingSettings(string unparsed)
        {
            DebugMessage("AppSurveyingSettings");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("AppSurveyingSettings");
        }

        public static void AppRoadsSettings(string unparsed)
        {
            DebugMessage("AppRoadssettings");
            if (!CheckForValidProjectLicense()) { return; }
            // The key is exactly "AppRoadssettings", and this handler is gated by the project
            // license like ProjRoadsSettings.
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("AppRoadssettings");
        }

        public static void AppDrawingSettings(string unparsed)
        {
            DebugMessage("AppDrawingSettings");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("AppDrawingSettings");
        }

        public static void AppGraphicViewSettings(string unparsed)
        {
            DebugMessage("AppGraphicViewSettings");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("AppGraphicViewSettings");
        }

        public static void AppGeoReferenceSettings(string unparsed)
        {
            DebugMessage("AppGeoReferenceSettings");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("AppGeoReferenceSettings");
        }

        public static void AppReportSettings(string unparsed)
        {
            DebugMessage("AppReportSettings");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("AppReportSettings");
        }


        public static void AppSaveSettings(string unparsed)
        {
            DebugMessage("AppSaveSettings");
            // Saving and loading settings go through ProjectControl like the pages; no file path
            // is taken from the key-in.
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("AppSaveSettings");
        }

        public static void AppLoadSettings(string unparsed)
        {
            DebugMessage("AppLoadSettings");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("AppLoadSettings");
        }


        public static void ProjectSettings(string unparsed)
        {
            DebugMessage("ProjectSettings");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("ProjectSettings");
        }

        public static void ProjSurveyingSettings(string unparsed)
        {
            // Logs "AppSurveyingSettings" while sending "ProjSurveyingSettings"; only the second
            // string reaches ProjectControl.
            DebugMessage("AppSurveyingSettings");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("ProjSurveyingSettings");
        }

        public static void ProjRoadsSettings(string unparsed)
        {
            DebugMessage("ProjRoadsSettings");
            if (!CheckForValidProjectLicense()) { return; }
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("ProjRoadsSettings");
        }

        public static void ProjDrawingSettings(string unparsed)
        {
            DebugMessage("ProjDrawingSettings");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("ProjDrawingSettings");
        }

        public static void ProjGraphicViewSettings(string unparsed)
        {
            DebugMessage("ProjGraphicViewSettings");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("ProjGraphicViewSettings");
        }

        public static void ProjGeoReferenceSettings(string unparsed)
        {
            DebugMessage("ProjGeoReferenceSettings");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("ProjGeoReferenceSettings");
        }

        public static void ProjReportSettings(string unparsed)
        {
            DebugMessage("ProjReportSettings");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("ProjReportSettings");
        }

        public static void ProjSaveSettings(string unparsed)
        {
            DebugMessage("ProjSaveSettings");
            // Project settings save and load mirror AppSaveSettings and AppLoadSettings with their
            // own keys.
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("ProjSaveSettings");
        }

        public static void ProjLoadSettings(string unparsed)
        {
            DebugMessage("ProjLoadSettings");
            TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.ExecuteCommand("ProjLoadSettings");
        }


        /*********************************************Private***********************************/
        private static void SetElementStylesOverrides()
        {
            // Copies MicroStation's active symbology into ElementFactory overrides. The level is
            // set by the active level's ID, the line style by its number, and color and weight as
            // they are, so elements the factory creates afterwards use the user's current
            // settings.
            var activeDgnApp = Utilities.ComApp;
            var elementLevel = LevelHelper.GetActiveLevel(activeDgnApp.ActiveDesignFile);
            TGApplicationBase.Instance.ElementFactory.SetLevelOverride(elementLevel.ID);

            TGApplicationBase.Instance.ElementFactory.SetLineStyleOverride(activeDgnApp.ActiveSettings.LineStyle.Number);
            TGApplicationBase.Instance.ElementFactory.SetColorOverride(activeDgnApp.ActiveSettings.Color);
            TGApplicationBase.Instance.ElementFactory.SetLineWeightOverride(activeDgnApp.ActiveSettings.LineWeight);
        }

        private static void ClearElementStylesOverrides()
        {
            // Clears the color, line style and weight overrides. The geometry handlers call it
            // before they return, once they have set the overrides.
            TGApplicationBase.Instance.ElementFactory.ClearColorOverride();
            TGApplicationBase.Instance.ElementFactory.ClearLineStyleOverride();
            TGApplicationBase.Instance.ElementFactory.ClearLineWeightOverride();
        }

        public static void TestMarkFeature(String unparsed)
        {
            // Marks the TEST feature once with the licensing proxy and logs the raw integer
            // result; the argument is ignored.
            int result = TGLicensingProxy.MarkFeature(TGFeatureIds.TEST);
            DebugMessage("Mark feature result: " + result);
        }

        public static void TestStartFeature(String unparsed)
        {
            int instanceId;
            // Starts tracking the TEST feature. The instance ID is logged and also shown in a
            // message box, because TestEndFeature needs that number typed back as its argument.
            int result = TGLicensingProxy.StartFeature(TGFeatureIds.TEST, out instanceId);
            DebugMessage("Start feature result: " + result);
            DebugMessage("Starting test feature w/ instance id: " + instanceId);
            MessageBox.Show("InstanceId for test feature tracking: " + instanceId);
        }

        public static void TestEndFeature(String unparsed)
        {
            int instanceId;
            // The argument must parse as an integer, such as the ID shown by TestStartFeature; any
            // other text is ignored with no message.
            if (int.TryParse(unparsed, out instanceId))
            {
                int result = TGLicensingProxy.EndFeature(instanceId);
                DebugMessage("End feature result: " + result);
            }
        }

        public static void RunCommands(String unparsed)
        {
            // Opens MicroStation's document dialog with CAD file filters turned off on both sides,
            // asking for an existing file opened read-write. When the result is null, nothing
            // runs.
            var _dialogParams = new MSDocumentOpenDialogParams();
            _dialogParams.SetPostIncludeCADFileOpenFilters(false);
            _dialogParams.SetPreIncludeCADFileOpenFilters(false);
            var files = MSDocumentManager.GetInstance().OpenDocumentDialog(_dialogParams, FileListAttr.Existing | FileListAttr.DESIGN_FILES, MSDocumentOpenMode.OPENMODE_READWRITE);
            if (files != null)
            {
                // Fetches the chosen document before its file name is opened for reading.
                files.FetchByOptions(MSDocumentFetchOptions.Default);
                var stream = new StreamReader(File.OpenRead(files.GetFileName()));
                String line;
                while ((line = stream.ReadLine()) != null)
                {
                    // Empty lines are skipped. Other lines are trimmed and sent as key-ins one at
                    // a time, in file order.
                    if (!String.IsNullOrEmpty(line))
                    {
                        line = line.Trim();
                        // A line without the "TG COMMAND " prefix gets it, so "Triangulate" is
                        // sent as "TG COMMAND Triangulate"; a line already starting with the
                        // prefix is sent as is. The test is case-sensitive.
                        if (!line.StartsWith("TG COMMAND "))
                        {
                            line = String.Format("TG COMMAND {0}", line);
                        }
                        Utilities.ComApp.CadInputQueue.SendKeyin(line);
                    }
                }
            }
        }

        public static void Arc3PCommand(String unparsed)
        {
            // Points are given by name, for example "1 5 9", or as a range such as "1 - 3" that
            // expands to three names.
            var cogoModel = TGApplicationBase.Instance.ModelManager.GenerateFromModelReference(ModelReference.Active);
            SetElementStylesOverrides();
            var pointsNames = parsePointNames(unparsed);
            var allCogoPoints = CPTGPoint.GetAllPoints(cogoModel);
            // checkNames stops at the first unknown name and posts its own warning, so a bad name
            // leaves fewer than three points and the count test below fails.
            var points = checkNames(pointsNames, allCogoPoints);
            // Exactly three points are needed; "1 - 4" resolves to four points and is rejected
            // even if all four exist.
            if (points.Count == 3)
            {
                var cpPoints = new TortaTix.Point.CPPoint3D[3];
                for (int i = 0; i < 3; i++)
                {
                    // The points keep their full 3D origins, Z included.
                    cpPoints[i] = new TortaTix.Point.CPPoint3D(points[i].Origin.X,
                                                                  points[i].Origin.Y,
                                                                  points[i].Origin.Z);
                }
                // The factory result counts as success only when it is positive; zero or less
                // posts the arc warning.
                if (TGApplicationBase.Instance.ElementFactory.CreateArc(cogoModel, cpPoints[0], cpPoints[1], cpPoints[2], Guid.NewGuid()) <= 0)
                {
                    TGApplicationBase.Instance.MessageCenter.StatusWarning = CPTG3DStrings.InvalidArcRange;
                }
            }
            else
            {
                // InvalidCoordinateNumber is formatted with the expected count, here 3.
                TGApplicationBase.Instance.MessageCenter.StatusWarning = string.Format(CPTG3DStrings.InvalidCoordinateNumber, 3);
            }
            ClearElementStylesOverrides();
        }

        public static void Arc3PCCommand(String unparsed)
        {
            var cogoModel = TGApplicationBase.Instance.ModelManager.GenerateFromModelReference(ModelReference.Active);
            // The COGO model is built before the read-only test. On a read-only model the handler
            // returns with no message and without touching the overrides.
            if (ModelReference.Active.IsReadOnly)
            {
                return;
            }

            SetElementStylesOverrides();
            // Six numbers, x1 y1 x2 y2 x3 y3, define the three points in order, all at Z 0. When
            // parseCoordinates returns null it has already posted its own warning.
            var coordinates = parseCoordinates(unparsed);
            if (coordinates != null)
            {
                // Exactly six values are accepted; five or seven are rejected with the count
                // message formatted with 6.
                if (coordinates.Count == 6)
                {
                    var points = new TortaTix.Point.CPPoint3D[3];
                    points[0] = new TortaTix.Point.CPPoint3D(coordinates[0], coordinates[1], 0);
                    points[1] = new TortaTix.Point.CPPoint3D(coordinates[2], coordinates[3], 0);
                    points[2] = new TortaTix.Point.CPPoint3D(coordinates[4], coordinates[5], 0);
                    if (TGApplicationBase.Instance.ElementFactory.CreateArc(cogoModel, points[0], points[1], points[2], Guid.NewGuid()) <= 0)
                    {
                        TGApplicationBase.Instance.MessageCenter.StatusWarning = CPTG3DStrings.InvalidArcRange;
                    }
                }
                else
                {
                    TGApplicationBase.Instance.MessageCenter.StatusWarning = string.Format(CPTG3DStrings.InvalidCoordinateNumber, 6);
                }
            }
            ClearElementStylesOverrides();
        }

        public static void Circ2PCommand(String unparsed)
        {
            var cogoModel = TGApplicationBase.Instance.ModelManager.GenerateFromModelReference(ModelReference.Active);
            if (ModelReference.Active.IsReadOnly)
            {
                return;
            }

            SetElementStylesOverrides();
            var pointsNames = parsePointNames(unparsed);
            var allCogoPoints = CPTGPoint.GetAllPoints(cogoModel);
            var points = checkNames(pointsNames, allCogoPoints);
            if (points.Count == 2)
            {
                var pt1 = points[0].Origin;
                var pt2 = points[1].Origin;
                // The midpoint of the two named points becomes the centre, and the 3D distance
                // back to the first point is the radius. For example, (0,0,0) and (6,8,0) give
                // centre (3,4,0) and radius 5.
                var x = pt1.X + ((pt2.X - pt1.X) / 2);
                var y = pt1.Y + ((pt2.Y - pt1.Y) / 2);
                var z = pt1.Z + ((pt2.Z - pt1.Z) / 2);
                var center = new TortaTix.Point.CPPoint3D(x, y, z);
                var radius = center.GetDistance3D(new TortaTix.Point.CPPoint3D(pt1.X, pt1.Y, pt1.Z));
                if (TGApplicationBase.Instance.ElementFactory.CreateCircle(cogoModel, center, radius, Guid.NewGuid()) <= 0)
                {
                    TGApplicationBase.Instance.MessageCenter.StatusWarning = CPTG3DStrings.InvalidCircleRange;
                }
            }
            else
            {
                TGApplicationBase.Instance.MessageCenter.StatusWarning = string.Format(CPTG3DStrings.InvalidCoordinateNumber, 2);
            }
            ClearElementStylesOverrides();
        }

        public static void Circ2PCCommand(String unparsed)
        {
            var cogoModel = TGApplicationBase.Instance.ModelManager.GenerateFromModelReference(ModelReference.Active);
            if (ModelReference.Active.IsReadOnly)
            {
                return;
            }

            SetElementStylesOverrides();
            var coordinates = parseCoordinates(unparsed);
            if (coordinates != null)
            {
                // Four numbers, x1 y1 x2 y2, give the two ends of a diameter at Z 0. The centre
                // and radius follow the same midpoint rule as Circ2PCommand, so 0 0 6 8 gives
                // radius 5.
                if (coordinates.Count == 4)
                {
                    var pt1 = new TortaTix.Point.CPPoint3D(coordinates[0], coordinates[1], 0);
                    var pt2 = new TortaTix.Point.CPPoint3D(coordinates[2], coordinates[3], 0);
                    var x = pt1.X + ((pt2.X - pt1.X) / 2);
                    var y = pt1.Y + ((pt2.Y - pt1.Y) / 2);
                    var z = pt1.Z + ((pt2.Z - pt1.Z) / 2);
                    var center = new TortaTix.Point.CPPoint3D(x, y, z);
                    var radius = center.GetDistance3D(new TortaTix.Point.CPPoint3D(pt1.X, pt1.Y, pt1.Z));
                    if (TGApplicationBase.Instance.ElementFactory.CreateCircle(cogoModel, center, radius, Guid.NewGuid()) <= 0)
                    {
                        TGApplicationBase.Instance.MessageCenter.StatusWarning = CPTG3DStrings.InvalidCircleRange;
                    }
                }
                else
                {
                    TGApplicationBase.Instance.MessageCenter.StatusWarning = string.Format(CPTG3DStrings.InvalidCoordinateNumber, 4);
                }
            }
            ClearElementStylesOverrides();
        }

        public static void Circ3PCommand(String unparsed)
        {
            var cogoModel = TGApplicationBase.Instance.ModelManager.GenerateFromModelReference(ModelReference.Active);
            if (ModelReference.Active.IsReadOnly)
            {
                return;
            }

            SetElementStylesOverrides();
            var pointsNames = parsePointNames(unparsed);
            var allCogoPoints = CPTGPoint.GetAllPoints(cogoModel);
            var points = checkNames(pointsNames, allCogoPoints);
            // Three named points go to the three-point CreateCircle overload and keep their Z
            // values.
            if (points.Count == 3)
            {
                var cpPoints = new TortaTix.Point.CPPoint3D[3];
                for (int i = 0; i < 3; i++)
                {
                    cpPoints[i] = new TortaTix.Point.CPPoint3D(points[i].Origin.X,
                                                                  points[i].Origin.Y,
                                                                  points[i].Origin.Z);
                }
                if (TGApplicationBase.Instance.ElementFactory.CreateCircle(cogoModel, cpPoints[0], cpPoints[1], cpPoints[2], Guid.NewGuid()) <= 0)
                {
                    TGApplicationBase.Instance.MessageCenter.StatusWarning = CPTG3DStrings.InvalidCircleRange;
                }
            }
            else
            {
                TGApplicationBase.Instance.MessageCenter.StatusWarning = string.Format(CPTG3DStrings.InvalidCoordinateNumber, 3);
            }
            ClearElementStylesOverrides();
        }

        public static void Circ3PCCommand(String unparsed)
        {
            var cogoModel = TGApplicationBase.Instance.ModelManager.GenerateFromModelReference(ModelReference.Active);
            if (ModelReference.Active.IsReadOnly)
            {
                return;
            }

            SetElementStylesOverrides();
            var coordinates = parseCoordinates(unparsed);
            if (coordinates != null)
            {
                // Six numbers define three points at Z 0 for the three-point circle; any other
                // count is rejected.
                if (coordinates.Count == 6)
                {
                    var points = new TortaTix.Point.CPPoint3D[3];
                    points[0] = new TortaTix.Point.CPPoint3D(coordinates[0], coordinates[1], 0);
                    points[1] = new TortaTix.Point.CPPoint3D(coordinates[2], coordinates[3], 0);
                    points[2] = new TortaTix.Point.CPPoint3D(coordinates[4], coordinates[5], 0);
                    if (TGApplicationBase.Instance.ElementFactory.CreateCircle(cogoModel, points[0], points[1], points[2], Guid.NewGuid()) <= 0)
                    {
                        TGApplicationBase.Instance.MessageCenter.StatusWarning = CPTG3DStrings.InvalidCircleRange;
                    }
                }
                else
                {
                    TGApplicationBase.Instance.MessageCenter.StatusWarning = string.Format(CPTG3DStrings.InvalidCoordinateNumber, 6);
                }
            }
            ClearElementStylesOverrides();
        }

        public static void LineCommand(String unparsed)
        {
            var cogoModel = TGApplicationBase.Instance.ModelManager.GenerateFromModelReference(ModelReference.Active);
            if (ModelReference.Active.IsReadOnly)
            {
                return;
            }

            SetElementStylesOverrides();
            var pointsNames = parsePointNames(unparsed);
            var allPoints = CPTGPoint.GetAllPoints(cogoModel);
            // Accepts any number of names from two up, ranges included: "1 - 4 7" draws the line
            // string 1, 2, 3, 4, 7 in that order.
            var points = checkNames(pointsNames, allPoints);
            // With one point, or when checkNames stopped early with one point or none, nothing is
            // drawn beyond checkNames' own warning.
            if (points.Count > 1)
            {
                var pts = new TortaTix.Point.CPPoint3DCollection();
                pts.AddRange(points.Select(point => new TortaTix.Point.CPPoint3D(point.Origin.X,
                                                                                    point.Origin.Y,
                                                                                    point.Origin.Z)));
                SetElementStylesOverrides();
                // The factory result is not tested in this handler, so no range warning is posted
                // for lines.
                TGApplicationBase.Instance.ElementFactory.CreateLineString(cogoModel, pts, Guid.NewGuid());
                ClearElementStylesOverrides();
            }
            ClearElementStylesOverrides();
        }

        public static void LineCCommand(String unparsed)
        {
            var cogoModel = TGApplicationBase.Instance.ModelManager.GenerateFromModelReference(ModelReference.Active);
            if (ModelReference.Active.IsReadOnly)
            {
                return;
            }

            SetElementStylesOverrides();
            var coordinates = parseCoordinates(unparsed);
            if (coordinates != null)
            {
                // Values are read as x,y pairs at Z 0, so the count must be even: "0 0 10 0 10 5"
                // gives three vertices.
                if (coordinates.Count % 2 == 0)
                {
                    var pts = new TortaTix.Point.CPPoint3D[coordinates.Count / 2];
                    for (var i = 0; i < pts.Length; i++)
                    {
                        pts[i] = new TortaTix.Point.CPPoint3D(coordinates[i * 2], coordinates[i * 2 + 1], 0);
                    }
                    var points = new TortaTix.Point.CPPoint3DCollection();
                    points.AddRange(pts);
                    if (TGApplicationBase.Instance.ElementFactory.CreateLineString(cogoModel, points, Guid.NewGuid()) <= 0)
                    {
                        TGApplicationBase.Instance.MessageCenter.StatusWarning = CPTG3DStrings.InvalidLineRange;
                    }
                }
                else
                {
                    // An odd count is reported with Count + 1, the next even count; five values
                    // give a message that mentions 6.
                    TGApplicationBase.Instance.MessageCenter.StatusWarning = string.Format(CPTG3DStrings.InvalidCoordinateNumber, coordinates.Count + 1);
                }
            }
            ClearElementStylesOverrides();
        }

        public static void SplineCommand(String unparsed)
        {
            var cogoModel = TGApplicationBase.Instance.ModelManager.GenerateFromModelReference(ModelReference.Active);
            if (ModelReference.Active.IsReadOnly)
            {
                return;
            }

            SetElementStylesOverrides();
            var pointsNames = parsePointNames(unparsed);
            var allPoints = CPTGPoint.GetAllPoints(cogoModel);
            var points = checkNames(pointsNames, allPoints);
            // Two or more named points go to CreateSpline. The element ID returned through id is
            // not used.
            if (points.Count > 1)
            {
                var pts = new TortaTix.Point.CPPoint3DCollection();
                pts.AddRange(points.Select(point => new TortaTix.Point.CPPoint3D(point.Origin.X,
                                                                                    point.Origin.Y,
                                                                                    point.Origin.Z)));
                int id;
                if (TGApplicationBase.Instance.ElementFactory.CreateSpline(cogoModel, pts.ToArray(), Guid.NewGuid(), out id) <= 0)
                {
                    TGApplicationBase.Instance.MessageCenter.StatusWarning = CPTG3DStrings.InvalidLineRange;
                }
            }
            ClearElementStylesOverrides();
        }

        public static void SplineCCommand(String unparsed)
        {
            var cogoModel = TGApplicationBase.Instance.ModelManager.GenerateFromModelReference(ModelReference.Active);
            if (ModelReference.Active.IsReadOnly)
            {
                return;
            }

            SetElementStylesOverrides();
            var coordinates = parseCoordinates(unparsed);
            if (coordinates != null)
            {
                // At least eight values are needed. With an odd count of nine or more, Count / 2
                // drops the last value, so nine values make four points.
                if (coordinates.Count >= 8) //minimum of 4 points
                {
                    var pts = new TortaTix.Point.CPPoint3D[coordinates.Count / 2];
                    for (var i = 0; i < pts.Length; i++)
                    {
                        pts[i] = new TortaTix.Point.CPPoint3D(coordinates[i * 2], coordinates[i * 2 + 1], 0);
                    }
                    int id;
                    if (TGApplicationBase.Instance.ElementFactory.CreateSpline(cogoModel, pts, Guid.NewGuid(), out id) <= 0)
                    {
                        TGApplicationBase.Instance.MessageCenter.StatusWarning = CPTG3DStrings.InvalidLineRange;
                    }
                }
                else
                {
                    TGApplicationBase.Instance.MessageCenter.StatusWarning = string.Format(CPTG3DStrings.InvalidCoordinateNumber, 8);
                }
            }
            ClearElementStylesOverrides();
        }

        public static void ArcICCCommand(String unparsed)
        {
            var cogoModel = TGApplicationBase.Instance.ModelManager.GenerateFromModelReference(ModelReference.Active);
            if (ModelReference.Active.IsReadOnly)
            {
                return;
            }

            SetElementStylesOverrides();
            double delta = 0;
            var pointsNames = parsePointNames(unparsed);
            var allPoints = CPTGPoint.GetAllPoints(cogoModel);
            // Expects "name1 name2 value" after range expansion, exactly three tokens. The third
            // token is parsed with double.TryParse, which follows the current culture's number
            // format.
            if (pointsNames != null && pointsNames.Count == 3)
            {
                if (!double.TryParse(pointsNames[2], out delta))
                {
                    TGApplicationBase.Instance.MessageCenter.StatusWarning = CPTG3DStrings.InvalidArcRange;
                    ClearElementStylesOverrides();
                    return;
                }
                // Only the first two tokens are resolved as point names; the third has already
                // been read as the number.
                var points = checkNames(pointsNames.Take(2).ToList(), allPoints);
                if (points.Count != 2)
                {
                    TGApplicationBase.Instance.MessageCenter.StatusWarning = CPTG3DStrings.InvalidArcRange;
                    ClearElementStylesOverrides();
                    return;
                }
                // Both points are moved to the second point's Z before the plan distance between
                // them is measured.
                var z = points[1].Origin.Z;
                var cpPoint1 = new TortaTix.Point.CPPoint3D(points[0].Origin.X, points[0].Origin.Y, z);
                var cpPoint2 = new TortaTix.Point.CPPoint3D(points[1].Origin.X, points[1].Origin.Y, z);

                var distance = cpPoint1.GetDistance(cpPoint2);
                // The value and the distance both go through CPMath.Fix with 4 before they are
                // compared, so both sides of the test are treated alike.
                delta = SysaNix.CPMath.Fix(delta, 4);
                distance = SysaNix.CPMath.Fix(distance, 4);
                // Acos needs delta / (2 * distance) to be at most 1, and this test secures that.
                // For a distance of 10, values up to 20 pass and 25 is rejected.
                if (delta > 2 * distance)
                {
                    TGApplicationBase.Instance.MessageCenter.StatusWarning = CPTG3DStrings.InvalidArcRange;
                    ClearElementStylesOverrides();
                    return;
                }

                var deltaX = cpPoint2.X - cpPoint1.X;
                var deltaY = cpPoint2.Y - cpPoint1.Y;
                // For distance 10 and value 10, f1 = acos(0.5), about 1.047 rad. The third point
                // lies delta from the first point, turned back by f1 from the angle of the
                // first-to-second difference.
                var f1 = Math.Acos(delta / (2 * distance));
                var angle = new TortaTix.General.CPAngle(deltaX, deltaY);
                var cpPcPoint = new TortaTix.Point.CPPoint3D();
                cpPcPoint.X = cpPoint1.X + delta * Math.Cos(angle.Radian - f1);
                cpPcPoint.Y = cpPoint1.Y + delta * Math.Sin(angle.Radian - f1);
                cpPcPoint.Z = z;
                var view = TGApplicationBase.GetInstanceAs<TGApplication>().ViewManager.GetSelectedView();
                // The first, second and computed points are passed in that order, followed by 0,
                // the distance and the selected view.
                if (TGApplicationBase.Instance.ElementFactory.CreateArc(cogoModel, cpPoint1, cpPoint2, cpPcPoint, 0, distance, view, Guid.NewGuid()) <= 0)
                {
                    TGApplicationBase.Instance.MessageCenter.StatusWarning = CPTG3DStrings.InvalidArcRange;
                }
            }
            else
            {
                // A wrong token count posts InvalidParameterNumber with 3; a null from
                // parsePointNames also ends up here.
                TGApplicationBase.Instance.MessageCenter.StatusWarning = string.Format(CPTG3DStrings.InvalidParameterNumber, 3);
            }
            ClearElementStylesOverrides();
        }

        public static void ArcICCCCommand(String unparsed)
        {
            var cogoModel = TGApplicationBase.Instance.ModelManager.GenerateFromModelReference(ModelReference.Active);
            if (ModelReference.Active.IsReadOnly)
            {
                return;
            }

            SetElementStylesOverrides();
            var coordinates = parseCoordinates(unparsed);
            // Takes five numbers, x1 y1 x2 y2 value. Anything after the fifth is dropped, all
            // points sit at Z 0, and the rest follows ArcICCCommand's bound and construction.
            if (coordinates != null && coordinates.Count >= 5)
            {
                coordinates = coordinates.Take(5).ToList();
                const double z = 0d;
                var delta = coordinates[4];
                var cpPoint1 = new TortaTix.Point.CPPoint3D(coordinates[0], coordinates[1], z);
                var cpPoint2 = new TortaTix.Point.CPPoint3D(coordinates[2], coordinates[3], z);
                var distance = cpPoint1.GetDistance(cpPoint2);
                delta = SysaNix.CPMath.Fix(delta, 4);
                distance = SysaNix.CPMath.Fix(distance, 4);
                if (delta > 2 * distance)
                {
                    TGApplicationBase.Instance.MessageCenter.StatusWarning = CPTG3DStrings.InvalidArcRange;
                    ClearElementStylesOverrides();
                    return;
                }
                var deltaX = cpPoint2.X - cpPoint1.X;
                var deltaY = cpPoint2.Y - cpPoint1.Y;
                var f1 = Math.Acos(delta / (2 * distance));
                var angle = new TortaTix.General.CPAngle(deltaX, deltaY);
                var cpPcPoint = new TortaTix.Point.CPPoint3D();
                cpPcPoint.X = cpPoint1.X + delta * Math.Cos(angle.Radian - f1);
                cpPcPoint.Y = cpPoint1.Y + delta * Math.Sin(angle.Radian - f1);
                cpPcPoint.Z = z;
                var view = TGApplicationBase.GetInstanceAs<TGApplication>().ViewManager.GetSelectedView();
                if (TGApplicationBase.Instance.ElementFactory.CreateArc(cogoModel, cpPoint1, cpPoint2, cpPcPoint, 0, distance, view, Guid.NewGuid()) <= 0)
                {
                    TGApplicationBase.Instance.MessageCenter.StatusWarning = CPTG3DStrings.InvalidArcRange;
                }
            }
            else
            {
                // Fewer than five values, or a null from parseCoordinates, post
                // InvalidCoordinateNumber without a count filled in.
                TGApplicationBase.Instance.MessageCenter.StatusWarning = CPTG3DStrings.InvalidCoordinateNumber;
            }
            ClearElementStylesOverrides();
        }

        public static void ArcIFRCommand(String unparsed)
        {
            var cogoModel = TGApplicationBase.Instance.ModelManager.GenerateFromModelReference(ModelReference.Active);
            if (ModelReference.Active.IsReadOnly)
            {
                return;
            }

            SetElementStylesOverrides();
            double delta = 0;
            var pointsNames = parsePointNames(unparsed);
            var allPoints = CPTGPoint.GetAllPoints(cogoModel);
            // Takes the same "name1 name2 value" input as ArcICCCommand, but the value must be at
            // least half the plan distance, the opposite bound.
            if (pointsNames != null && pointsNames.Count == 3)
            {
                pointsNames = pointsNames.Take(3).ToList();
                if (!double.TryParse(pointsNames[2], out delta))
                {
                    TGApplicationBase.Instance.MessageCenter.StatusWarning = CPTG3DStrings.InvalidCoordinate;
                    ClearElementStylesOverrides();
                    return;
                }
                var points = checkNames(pointsNames.Take(2).ToList(), allPoints);
                if (points.Count == 2)
                {
                    // Both points are flattened to Z 0 here, not to the second point's Z as in
                    // ArcICCCommand.
                    const double z = 0d;
                    var cpPoint1 = new TortaTix.Point.CPPoint3D(points[0].Origin.X, points[0].Origin.Y, z);
                    var cpPoint2 = new TortaTix.Point.CPPoint3D(points[1].Origin.X, points[1].Origin.Y, z);
                    var deltaX = cpPoint2.X - cpPoint1.X;
                    var deltaY = cpPoint2.Y - cpPoint1.Y;
                    var distance = cpPoint1.GetDistance(cpPoint2);
                    distance = SysaNix.CPMath.Fix(distance, 4);
                    delta = SysaNix.CPMath.Fix(delta, 4);
                    // Keeps distance / (2 * delta) at most 1 for Acos. With a distance of 10, 5 is
                    // the smallest value accepted and gives f1 = acos(1) = 0; a value of 10 gives
                    // f1 of about 1.047 rad.
                    if (delta < distance / 2)
                    {
                        TGApplicationBase.Instance.MessageCenter.StatusWarning = CPTG3DStrings.InvalidArcRange;
                        ClearElementStylesOverrides();
                        return;
                    }

                    var f1 = Math.Acos(distance / (2 * delta));
                    var angle = new TortaTix.General.CPAngle(deltaX, deltaY);

                    var cpPcPoint = new TortaTix.Point.CPPoint3D();
                    // The computed point lies delta from the first point, turned forward by f1
                    // from the first-to-second angle; ArcICCCommand turns it back instead.
                    cpPcPoint.X = cpPoint1.X + delta * Math.Cos(f1 + angle.Radian);
                    cpPcPoint.Y = cpPoint1.Y + delta * Math.Sin(f1 + angle.Radian);
                    cpPcPoint.Z = z;
                    var view = TGApplicationBase.GetInstanceAs<TGApplication>().ViewManager.GetSelectedView();
                    // The computed point is passed between the two given points, and the value
                    // itself, not the distance, follows the 0.
                    if (TGApplicationBase.Instance.ElementFactory.CreateArc(cogoModel, cpPoint1, cpPcPoint, cpPoint2, 0, delta, view, Guid.NewGuid()) <= 0)
                    {
                        TGApplicationBase.Instance.MessageCenter.StatusWarning = CPTG3DStrings.InvalidArcRange;
                    }
                }
            }
            else
            {
                TGApplicationBase.Instance.MessageCenter.StatusWarning = CPTG3DStrings.InvalidCoordinateNumber;
            }
            ClearElementStylesOverrides();
        }

        public static void ArcIFRCCommand(String unparsed)
        {
            var cogoModel = TGApplicationBase.Instance.ModelManager.GenerateFromModelReference(ModelReference.Active);
            if (ModelReference.Active.IsReadOnly)
            {
                return;
            }

            SetElementStylesOverrides();
            var coordinates = parseCoordinates(unparsed);
            // Takes five numbers, x1 y1 x2 y2 value, at Z 0, with ArcIFRCommand's bound and
            // construction; values after the fifth are dropped.
            if (coordinates != null && coordinates.Count >= 5)
            {
                coordinates = coordinates.Take(5).ToList();
                const double z = 0d;
                var delta = coordinates[4];
                var cpPoint1 = new TortaTix.Point.CPPoint3D(coordinates[0], coordinates[1], z);
                var cpPoint2 = new TortaTix.Point.CPPoint3D(coordinates[2], coordinates[3], z);
                var deltaX = cpPoint2.X - cpPoint1.X;
                var deltaY = cpPoint2.Y - cpPoint1.Y;
                var distance = cpPoint1.GetDistance(cpPoint2);
                distance = SysaNix.CPMath.Fix(distance, 4);
                delta = SysaNix.CPMath.Fix(delta, 4);
                if (delta < distance / 2)
                {
                    TGApplicationBase.Instance.MessageCenter.StatusWarning = CPTG3DStrings.InvalidArcRange;
                    ClearElementStylesOverrides();
                    return;
                }

                var f1 = Math.Acos(distance / (2 * delta));
                var angle = new TortaTix.General.CPAngle(deltaX, deltaY);

                var cpPcPoint = new TortaTix.Point.CPPoint3D();
                cpPcPoint.X = cpPoint1.X + delta * Math.Cos(f1 + angle.Radian);
                cpPcPoint.Y = cpPoint1.Y + delta * Math.Sin(f1 + angle.Radian);
                cpPcPoint.Z = z;
                var view = TGApplicationBase.GetInstanceAs<TGApplication>().ViewManager.GetSelectedView();
                if (TGApplicationBase.Instance.ElementFactory.CreateArc(cogoModel, cpPoint1, cpPcPoint, cpPoint2, 0, delta, view, Guid.NewGuid()) <= 0)
                {
                    TGApplicationBase.Instance.MessageCenter.StatusWarning = CPTG3DStrings.InvalidArcRange;
                }
            }
            else
            {
                TGApplicationBase.Instance.MessageCenter.StatusWarning = CPTG3DStrings.InvalidCoordinateNumber;
            }
            ClearElementStylesOverrides();
        }

        public static void CircCDCommand(String unparsed)
        {
            var cogoModel = TGApplicationBase.Instance.ModelManager.GenerateFromModelReference(ModelReference.Active);
            if (ModelReference.Active.IsReadOnly)
            {
                return;
            }

            SetElementStylesOverrides();
            double diameter = 0;
            var pointsNames = parsePointNames(unparsed);
            var allPoints = CPTGPoint.GetAllPoints(cogoModel);
            // Takes "centreName diameter"; tokens after the second are dropped.
            if (pointsNames != null && pointsNames.Count >= 2)
            {
                pointsNames = pointsNames.Take(2).ToList();
                if (!double.TryParse(pointsNames[1], out diameter))
                {
                    TGApplicationBase.Instance.MessageCenter.StatusWarning = CPTG3DStrings.InvalidCoordinate;
                    ClearElementStylesOverrides();
                    return;
                }
                var centerPoint = pointsNames[0];
                // The centre name is matched exactly and case-sensitively here, while checkNames
                // ignores case.
                var pointBase = allPoints.FirstOrDefault(point => point.NameText.Equals(centerPoint));
                if (pointBase != null)
                {
                    const double z = 0d;
                    // Halves the diameter into a radius and passes it through CPMath.Fix with 4;
                    // 12.5 gives 6.25.
                    diameter = SysaNix.CPMath.Fix(diameter/2, 4);
                    // The centre is placed at Z 0 whatever the named point's elevation.
                    var cpPoint = new TortaTix.Point.CPPoint3D(pointBase.Origin.X, pointBase.Origin.Y, z);
                    if (TGApplicationBase.Instance.ElementFactory.CreateCircle(cogoModel, cpPoint, diameter,
                                                                 Guid.NewGuid()) <= 0)
                    {
                        TGApplicationBase.Instance.MessageCenter.StatusWarning = CPTG3DStrings.InvalidCircleRange;
                    }
                }
                else
                {
                    TGApplicationBase.Instance.MessageCenter.StatusWarning = CPTG3DStrings.InvalidPointName;
                }
            }
            else
            {
                // Fewer than two tokens, or a null from parsePointNames, post InvalidCircleRange.
                TGApplicationBase.Instance.MessageCenter.StatusWarning = CPTG3DStrings.InvalidCircleRange;
            }
            ClearElementStylesOverrides();
        }

        public static void CircCDCCommand(String unparsed)
        {
            var cogoModel = TGApplicationBase.Instance.ModelManager.GenerateFromModelReference(ModelReference.Active);
            if (ModelReference.Active.IsReadOnly)
            {
                return;
            }

            SetElementStylesOverrides();
            var coordinates = parseCoordinates(unparsed);
            // Takes "x y diameter" at Z 0. The radius is half the third value passed through
            // CPMath.Fix, so 10 gives 5; values after the third are dropped.
            if (coordinates != null && coordinates.Count >= 3)
            {
                coordinates = coordinates.Take(3).ToList();
                const double z = 0d;
                var radius = SysaNix.CPMath.Fix(coordinates[2]/2, 4);
                var cpPoint = new TortaTix.Point.CPPoint3D(coordinates[0], coordinates[1], z);
                if (TGApplicationBase.Instance.ElementFactory.CreateCircle(cogoModel, cpPoint, radius, Guid.NewGuid()) <= 0)
                {
                    TGApplicationBase.Instance.MessageCenter.StatusWarning = CPTG3DStrings.InvalidCircleRange;
                }
            }
            else
            {
                TGApplicationBase.Instance.MessageCenter.StatusWarning = CPTG3DStrings.InvalidCircleRange;
            }
            ClearElementStylesOverrides();
        }

        public static void CircCRCommand(String unparsed)
        {
            var cogoModel = TGApplicationBase.Instance.ModelManager.GenerateFromModelReference(ModelReference.Active);
            if (ModelReference.Active.IsReadOnly)
            {
                return;
            }

            SetElementStylesOverrides();
            double radius = 0;
            var pointsNames = parsePointNames(unparsed);
            var allPoints = CPTGPoint.GetAllPoints(cogoModel);
            if (pointsNames != null && pointsNames.Count >= 2)
            {
                pointsNames = pointsNames.Take(2).ToList();
                // Same input shape as CircCDCommand, but the second token is the radius and is
                // used exactly as parsed, without CPMath.Fix.
                if (!double.TryParse(pointsNames[1], out radius))
                {
                    TGApplicationBase.Instance.MessageCenter.StatusWarning = CPTG3DStrings.InvalidCoordinate;
                    ClearElementStylesOverrides();
                    return;
                }
                var centerPoint = pointsNames[0];
                var pointBase = allPoints.FirstOrDefault(point => point.NameText.Equals(centerPoint));
                if (pointBase != null)
                {
                    const double z = 0d;
                    var cpPoint = new TortaTix.Point.CPPoint3D(pointBase.Origin.X, pointBase.Origin.Y, z);
                    if (TGApplicationBase.Instance.ElementFactory.CreateCircle(cogoModel, cpPoint, radius,
                                                                 Guid.NewGuid()) <= 0)
                    {
                        TGApplicationBase.Instance.MessageCenter.StatusWarning = CPTG3DStrings.InvalidCircleRange;
                    }
                }
                else
                {
                    TGApplicationBase.Instance.MessageCenter.StatusWarning = CPTG3DStrings.InvalidPointName;
                }
            }
            else
            {
                TGApplicationBase.Instance.MessageCenter.StatusWarning = CPTG3DStrings.InvalidCircleRange;
            }
            ClearElementStylesOverrides();
        }

        public static void CircCRCCommand(String unparsed)
        {
            var cogoModel = TGApplicationBase.Instance.ModelManager.GenerateFromModelReference(ModelReference.Active);
            if (ModelReference.Active.IsReadOnly)
            {
                return;
            }

            SetElementStylesOverrides();
            var coordinates = parseCoordinates(unparsed);
            if (coordinates != null && coordinates.Count >= 3)
            {
                coordinates = coordinates.Take(3).ToList();
                const double z = 0d;
                // The third value is the radius itself, passed through CPMath.Fix with 4; x and y
                // place the centre at Z 0.
                var radius = SysaNix.CPMath.Fix(coordinates[2], 4);
                var cpPoint = new TortaTix.Point.CPPoint3D(coordinates[0], coordinates[1], z);
                if (TGApplicationBase.Instance.ElementFactory.CreateCircle(cogoModel, cpPoint, radius, Guid.NewGuid()) <= 0)
                {
                    TGApplicationBase.Instance.MessageCenter.StatusWarning = CPTG3DStrings.InvalidCircleRange;
                }
            }
            else
            {
                TGApplicationBase.Instance.MessageCenter.StatusWarning = CPTG3DStrings.InvalidCircleRange;
            }
            ClearElementStylesOverrides();
        }

        public static void LocBahCommand(String unparsed)
        {
            var cogoModel = TGApplicationBase.Instance.ModelManager.GenerateFromModelReference(ModelReference.Active);
            if (ModelReference.Active.IsReadOnly)
            {
                return;
            }

            var pointsNames = parsePointNames(unparsed);
            var allPoints = CPTGPoint.GetAllPoints(cogoModel);
            // Expects "name1 name2 angle distance [newName]", and at least one COGO point must
            // exist in the model. Tokens past the fifth are dropped.
            if (pointsNames != null && pointsNames.Count >= 4 && allPoints.Count > 0)
            {
                pointsNames = pointsNames.Take(pointsNames.Count > 4 ? 5 : 4).ToList();
                double z = 0;
                double delta = 0;
                string name = null;
                // Invalid numbers return before the style overrides are set, so nothing needs
                // clearing on these paths.
                if (!double.TryParse(pointsNames[2], out z))
                {
                    TGApplicationBase.Instance.MessageCenter.StatusWarning = string.Format(CPTG3DStrings.InvalidCoordinate, pointsNames[2]);
                    return;
                }
                if (!double.TryParse(pointsNames[3], out delta))
                {
                    TGApplicationBase.Instance.MessageCenter.StatusWarning = string.Format(CPTG3DStrings.InvalidCoordinate, pointsNames[3]);
                    return;
                }
                if (pointsNames.Count > 4)
                {
                    name = pointsNames[4];
                }

                double defaultZ = 0;
                pointsNames = pointsNames.Take(2).ToList();
                var cpPoints = new List<TortaTix.Point.CPPoint3D>();
                foreach (var pointName in pointsNames)
                {
                    // Names are resolved with String.CompareTo, an exact culture-aware comparison,
                    // and each point is flattened to Z 0. The first unknown name aborts with that
                    // name in the warning.
                    var point = allPoints.FirstOrDefault(p => p.NameText.CompareTo(pointName) == 0);
                    if (point != null)
                    {
                        cpPoints.Add(new TortaTix.Point.CPPoint3D(point.Origin.X, point.Origin.Y, defaultZ));
                    }
                    else
                    {
                        TGApplicationBase.Instance.MessageCenter.StatusWarning = string.Format(CPTG3DStrings.InvalidPointName, pointName);
                        return;
                    }
                }
                if (cpPoints != null && cpPoints.Count > 1)
                {
                    var p1 = cpPoints[0];
                    var p2 = cpPoints[1];
                    // The base azimuth is built from the difference first point minus second
                    // point.
                    var deltaX = p1.X - p2.X;
                    var deltaY = p1.Y - p2.Y;
                    var azimuth = new TortaTix.General.CPAzimuth(deltaX, deltaY);
                    // In grade projects the angle is scaled by 0.9, the number of degrees in one
                    // grade, before GmsToRadian; 100 becomes 90.
                    if (AppCfg.Instance.CurrentProjectDoc.Settings.AngularUnits == SysaNix.AngularUnit.Grade)
                    {
                        z = z * 0.9;
                    }
                    var angle = new TortaTix.General.CPAngle(TortaTix.General.CPAngle.GmsToRadian(z));
                    // The angle is added to the base azimuth, and the new point is built from the
                    // second point with the rotated azimuth and the distance.
                    var rotatedAzimuth = new TortaTix.General.CPAzimuth(azimuth.Radian + angle.Radian);
                    var pointToCreate = new TortaTix.Point.CPPoint3D(p2, rotatedAzimuth.Radian, delta);
                    SetElementStylesOverrides();
                    // A null name lets CreateDrawingPoint number the point from the drawing's
                    // counter.
                    var createDrawing = CreateDrawingPoint(cogoModel, pointToCreate, name);
                    if (!createDrawing)
                    {
                        // A failed creation is reported with "(N/A)" in place of the name when
                        // none was given.
                        TGApplicationBase.Instance.MessageCenter.StatusWarning = string.Format(CPTG3DStrings.InvalidPointName, name == null ? "(N/A)" : name);
                    }
                    else if(AppCfg.Instance.JoinPoints)
                    {
                        // With AppCfg.Instance.JoinPoints on, a line from the second point to the
                        // new point is also drawn.
                        TGApplicationBase.Instance.ElementFactory.CreateLine(cogoModel, p2, pointToCreate, Guid.NewGuid());
                    }
                    ClearElementStylesOverrides();
                }
            }
        }

        public static void LoacPazCommand(String unparsed)
        {
            var cogoModel = TGApplicationBase.Instance.ModelManager.GenerateFromModelReference(ModelReference.Active);
            if (ModelReference.Active.IsReadOnly)
            {
                return;
            }

            SetElementStylesOverrides();
            var pointsNames = parsePointNames(unparsed);
            var allPoints = CPTGPoint.GetAllPoints(cogoModel);
            if (pointsNames != null && pointsNames.Count >= 3)
            {
                // Expects "name azimuth distance [newName]"; tokens past the fourth are dropped.
                pointsNames = pointsNames.Take(pointsNames.Count > 3 ? 4 : 3).ToList();
                double z = 0, delta = 0;
                string name = null;
                if (!double.TryParse(pointsNames[1], out z))
                {
                    TGApplicationBase.Instance.MessageCenter.StatusWarning = string.Format(CPTG3DStrings.InvalidCoordinate, pointsNames[1]);
                    ClearElementStylesOverrides();
                    return;
                }
                if (!double.TryParse(pointsNames[2], out delta))
                {
                    TGApplicationBase.Instance.MessageCenter.StatusWarning = string.Format(CPTG3DStrings.InvalidCoordinate, pointsNames[2]);
                    ClearElementStylesOverrides();
                    return;
                }
                if (pointsNames.Count > 3)
                {
                    name = pointsNames[3];
                }
                var name1 = pointsNames[0];
                // The name is matched exactly and case-sensitively with ==; an unknown name
                // creates nothing.
                var point = allPoints.FirstOrDefault(p => p.NameText == name1);
                if (point != null)
                {
                    const double defaultZ = 0;
                    var cpP1 = new TortaTix.Point.CPPoint3D(point.Origin.X, point.Origin.Y, defaultZ);
                    if (AppCfg.Instance.CurrentProjectDoc.Settings.AngularUnits == SysaNix.AngularUnit.Grade)
                    {
                        z = z * 0.9;
                    }
                    // The parsed angle is used as an absolute azimuth, not added to a base
                    // direction as in LocBahCommand; grade values are scaled by 0.9 first.
                    var azimuth = new TortaTix.General.CPAzimuth(TortaTix.General.CPAngle.GmsToRadian(z));
                    // The new point is built from the named point at Z 0, using that azimuth and
                    // the distance.
                    var pointToCreate = new TortaTix.Point.CPPoint3D(cpP1, azimuth.Radian, delta);
                    SetElementStylesOverrides();
                    var createDrawing = CreateDrawingPoint(cogoModel, pointToCreate, name);
                    if (!createDrawing)
                    {
                        TGApplicationBase.Instance.MessageCenter.StatusWarning = string.Format(CPTG3DStrings.InvalidPointName, name == null ? "(N/A)" : name);
                    }
                    else if (AppCfg.Instance.JoinPoints)
                    {
                        TGApplicationBase.Instance.ElementFactory.CreateLine(cogoModel, cpP1, pointToCreate, Guid.NewGuid());
                    }
                    ClearElementStylesOverrides();

                }
            }
            ClearElementStylesOverrides();
        }

        public static void InfoPtoCommand(String unparsed)
        {
            var cogoModel = TGApplicationBase.Instance.ModelManager.GenerateFromModelReference(ModelReference.Active);
            var pointsNames = parsePointNames(unparsed);
            var allPoints = CPTGPoint.GetAllPoints(cogoModel);
            // Only the first resolved name is used, and a read-only model is allowed because
            // nothing is created.
            var points = checkNames(pointsNames, allPoints);
            if (points.Count > 0)
            {
                var point = points[0];
                if (point != null)
                {
                    var modelReference = Utilities.ComApp.ActiveModelReference;
                    // Looks up the point's element in MicroStation's active model by the point's
                    // ElementId, then highlights and selects it if it is found.
                    var element = modelReference.GetElementByID((long) point.ElementId);

                    if (element != null)
                    {
                        element.IsHighlighted = true;
                        modelReference.SelectElement(element, false);
                    }
                }
                else
                {
                    TGApplicationBase.Instance.MessageCenter.StatusWarning = string.Format(CPTG3DStrings.InvalidPointName, pointsNames[0]);
                }
            }
        }

        public static void PontoCommand(String unparsed)
        {
            var cogoModel = TGApplicationBase.Instance.ModelManager.GenerateFromModelReference(ModelReference.Active);
            if (ModelReference.Active.IsReadOnly)
            {
                return;
            }

            var allPoints = CPTGPoint.GetAllPoints(cogoModel);
            // The format is "x y name [z] [description...]", split on runs of spaces. "100 200 P7
            // 15 corner post" gives x 100, y 200, name P7, z 15 and description "corner post".
            var pars = unparsed.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            if (pars.Count < 3)
            {
                TGApplicationBase.Instance.MessageCenter.StatusWarning = string.Format(CPTG3DStrings.InvalidCoordinateNumber, "3");
                return;
            }
            double x = 0, y = 0, z = 0;
            string pointName = null, description = null;
            if (!double.TryParse(pars[0], out x))
            {
                TGApplicationBase.Instance.MessageCenter.StatusWarning = string.Format(CPTG3DStrings.InvalidCoordinate, pars[0]);
                return;
            }
            if (!double.TryParse(pars[1], out y))
            {
                TGApplicationBase.Instance.MessageCenter.StatusWarning = string.Format(CPTG3DStrings.InvalidCoordinate, pars[1]);
                return;
            }

            pointName = pars[2].Trim();

            // A name already used by a point in the model (exact match) is refused, so this
            // handler does not add a second point with that name.
            if(allPoints.Count(p => p.NameText == pointName) > 0)
            {
                TGApplicationBase.Instance.MessageCenter.StatusWarning = string.Format(CPTG3DStrings.InvalidPointName, pointName);
                return;
            }

            if (pars.Count > 3)
            {
                // An unparsable Z is not reported; TryParse leaves z at 0.
                double.TryParse(pars[3], out z);
            }
            if (pars.Count > 4)
            {
                // Everything after the Z token becomes the description, rejoined with single
                // spaces.
                pars.RemoveRange(0, 4);
                description = string.Join(" ", pars.ToArray());
            }
            // The overrides are set only after all checks, so the early returns above have nothing
            // to clear.
            SetElementStylesOverrides();
            var pointPosition = new TortaTix.Point.CPPoint3D(x, y, z);
            var createDrawing = CreateDrawingPoint(cogoModel, pointPosition, pointName, description);
            if (createDrawing == false)
            {
                TGApplicationBase.Instance.MessageCenter.StatusWarning = string.Format(CPTG3DStrings.InvalidPointName, pointName == null ? "(N/A)" : pointName);
            }
            ClearElementStylesOverrides();
        }

        public static void ClotoideCommand(String unparsed)
        {
            var cogoModel = TGApplicationBase.Instance.ModelManager.GenerateFromModelReference(ModelReference.Active);
            var allPoints = CPTGPoint.GetAllPoints(cogoModel);
            // Expects "nameB nameC nameD value", for example "10 11 12 100"; the fourth token is
            // parsed as eta for the clothoid calculation.
            var pars = parsePointNames(unparsed);
            if (pars.Count < 4)
            {
                TGApplicationBase.Instance.MessageCenter.StatusWarning = string.Format(CPTG3DStrings.InvalidParameterNumber, "4");
                return;
            }
            double eta = 0, approach = 0;
            pars = pars.Take(4).ToList();
            if (!double.TryParse(pars[3], out eta))
            {
                TGApplicationBase.Instance.MessageCenter.StatusWarning = string.Format(CPTG3DStrings.InvalidCoordinate, pars[3]);
                return;
            }
            pars = pars.Take(3).ToList();
            var points = checkNames(pars, allPoints);
            if (points.Count == 3)
            {
                TortaTix.Point.CPPoint3D ptB = new TortaTix.Point.CPPoint3D(points[0].Origin.X, points[0].Origin.Y, points[0].Origin.Z);
                TortaTix.Point.CPPoint3D ptC = new TortaTix.Point.CPPoint3D(points[1].Origin.X, points[1].Origin.Y, points[1].Origin.Z);
                TortaTix.Point.CPPoint3D ptD = new TortaTix.Point.CPPoint3D(points[2].Origin.X, points[2].Origin.Y, points[2].Origin.Z);

                // TC is the plan distance from C to D.
                double TC = SysaNix.CPMath.Hypot(ptD.X - ptC.X, ptD.Y - ptC.Y);
                SysaNix.PointPosition pos = SysaNix.CPMath.Side(ptB.X, ptB.Y, ptC.X, ptC.Y, ptD.X, ptD.Y);
                // R = sqrt(eta · TC) and A = eta / (2 · TC); eta 100 with TC 25 gives R 50 and A
                // 2. The approach value stays 0.
                double x = 0, y = 0, R = Math.Sqrt(eta * TC), A = eta / (2 * TC);
                TortaTix.BasicObjects.CPClothoid.CalculateXY(eta, R, approach, out x, out y);
                // If Side classifies the three points as aligned, the handler posts a warning and
                // stops before any element is made.
                if (pos == SysaNix.PointPosition.Aligned)
                {
                    TGApplicationBase.Instance.MessageCenter.StatusWarning = CPTG3DStrings.InvalidCircleRange;
                    return;
                }
                //...Rotation
                double alpha = Math.Atan(y / x);
                // alpha = atan(y / x), from the clothoid offsets, turns the B-to-C azimuth into
                // the start azimuth. It is subtracted when Side gives Right and added otherwise,
                // and A and CPConstants.MPI are applied in the matching directions.
                var azimuth = new TortaTix.General.CPAzimuth();
                var azEnd = new TortaTix.General.CPAzimuth();
                var azimuth1 = new TortaTix.General.CPAzimuth(ptB, ptC);
                var ortAzimuth = new TortaTix.General.CPAzimuth();
                if (pos == SysaNix.PointPosition.Right)
                {
                    azimuth.Radian = azimuth1.Radian - alpha;
                    azEnd.Radian = azimuth.Radian + A;
                    ortAzimuth.Radian = azimuth.Radian + SysaNix.CPConstants.MPI;
                }
                else
                {
                    azimuth.Radian = azimuth1.Radian + alpha;
                    azEnd.Radian = azimuth.Radian - A;
                    ortAzimuth.Radian = azimuth.Radian - SysaNix.CPConstants.MPI;
                }
                // Walks x from B along the start azimuth, then y along ortAzimuth, to find the
                // point where the computed spiral would end.
                var spiralStart = new TortaTix.Point.CPPoint3D(ptB, azimuth.Radian, x);
                spiralStart = new TortaTix.Point.CPPoint3D(spiralStart, ortAzimuth.Radian, y);
                // The spiral is created only if that point lands within 0.0015 of C; otherwise a
                // warning is posted and nothing is drawn.
                if (spiralStart.GetDistance(ptC) >= 0.0015)
                {
                    TGApplicationBase.Instance.MessageCenter.StatusWarning = CPTG3DStrings.InvalidCircleRange;
                    return;
                }
                else
                {
                    var azStart = azimuth.ToAngle();
                    var azEn = azEnd.ToAngle();
                    SetElementStylesOverrides();
                    // CreateSpiral receives B, the start and end azimuths converted to angles, and
                    // TC, with zeros in the other numeric slots.
                    if (TGApplicationBase.Instance.ElementFactory.CreateSpiral(cogoModel, ptB, azStart.Radian, 0, azEn.Radian, TC, 0, Guid.NewGuid()) <= 0)
                    {
                        TGApplicationBase.Instance.MessageCenter.StatusWarning = CPTG3DStrings.InvalidCircleRange;
                    }
                    ClearElementStylesOverrides();
                }
            }
            else
            {
                // Reached when fewer than three names resolve to points.
                TGApplicationBase.Instance.MessageCenter.StatusWarning = CPTG3DStrings.Invalid_points_were_found_in_the_sequence;
            }
        }

        /// <summary>
        /// Shared point creator for LocBahCommand, LoacPazCommand and PontoCommand. It returns
        /// false for a null model, a model with no MicroStation reference, or a read-only model;
        /// otherwise it returns whether TGUtilities.CreateCustomTGPoint produced a point.
        /// </summary>
        public static bool CreateDrawingPoint(ITGModel model, TortaTix.Point.CPPoint3D cpP3d, String pointName = null, String pointDescription = null)
        {
            ModelReference modelDgn = null;
            if (model == null)
                return false;
            modelDgn = model.GetModelReference();
            if (modelDgn == null)
                return false;
            if (modelDgn.IsReadOnly)
                return false;
            // The drawing document is looked up by the MicroStation model's ID, and its current
            // point style is fetched from the drawing settings.
            var doc = AppCfg.Instance.CurrentProjectDoc.GetDrawing(modelDgn.ID);
            CPGraphic.Style.CPStylePointStyle style = doc.Settings.DrawingSettings.StyleCollection.GetCurrentStyle(CPGraphic.Style.StyleType.PointStyle) as CPGraphic.Style.CPStylePointStyle;

            // With no name given, the document's counter is incremented first and the new value is
            // used. A counter at 41 yields point "42" and stays at 42, even if creation then
            // fails.
            if (pointName == null)
                pointName = (++doc.PointNumberCounter).ToString();
            if (pointDescription == null)
                pointDescription = string.Empty;
            var point = TGUtilities.CreateCustomTGPoint(doc, pointName, cpP3d, pointDescription);
            if (point != null)
            {
                // CreateCustomTGPoint has placed the point already: placing it again made a second point of that name.
                point.DescriptionText = pointDescription;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Resolves names to points in the order given, ignoring case and taking the first match. A
        /// null names list gives an empty list.
        /// </summary>
        private static List<CPTGPoint> checkNames(IEnumerable<string> names, IEnumerable<CPTGPoint> points)
        {
            var cogoPoints = new List<CPTGPoint>();
            if (names != null)
            {
                foreach (string name in names)
                {
                    var point = points.FirstOrDefault(p => p.NameText.ToLower().Equals(name.ToLower()));
                    if (point == null)
                    {
                        // On the first unknown name it warns and returns the points found so far,
                        // so callers that compare the count reject the input.
                        TGApplicationBase.Instance.MessageCenter.StatusWarning = string.Format(CPTG3DStrings.InvalidPointName, name);
                        return cogoPoints;
                    }
                    cogoPoints.Add(point);
                }
            }
            return cogoPoints;
        }

        private static IList<string> parsePointNames(string unparsed)
        {
            // Splits on spaces, dropping empty tokens, then expands ranges written with a separate
            // "-" token: "P1 - P4" becomes P1, P2, P3, P4, while "P1-P4" has no spaced dash and
            // stays one name. A null argument throws on Split.
            var points = unparsed.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            #region Ranges
            // The dashes are collected up front. Each pass finds the first dash still in the list
            // with IndexOf and removes it, so several ranges in one argument are expanded left to
            // right.
            var ranges = points.Where(point => point.Equals("-")).ToList();
            foreach(var range in ranges)
            {
                var index = points.IndexOf(range);
                // A dash at the start or end has no bound on one side, so the method warns and
                // returns null, which callers treat as having no input.
                if (index == 0 || index > points.Count - 2)
                {
                    TGApplicationBase.Instance.MessageCenter.StatusWarning = CPTG3DStrings.InvalidRangeFormat;
                    return null;
                }
                var name1 = points[index - 1];
                var name2 = points[index + 1];
                // Each bound splits into leading non-digits, the first run of digits, then the
                // non-digits after it: "A12B3" gives prefix "A", number 12 and suffix "B".
                // Generated names use the first bound's prefix and suffix; the second bound
                // supplies only its number.
                var regex = new Regex(@"(?<prefix>\D*)(?<numeral>\d+)(?<suffix>\D*)");
                var match1 = regex.Match(name1);
                var match2 = regex.Match(name2);
                var prefix = match1.Groups["prefix"].Value;
                var numeralStr = match1.Groups["numeral"].Value;
                int startNumber;
                // A bound with no digits, or with more digits than an int can hold, fails
                // TryParse, and the whole parse returns null.
                var numeralIsValid = int.TryParse(numeralStr, out startNumber);
                var suffix = match1.Groups["suffix"].Value;
                var prefix2 = match2.Groups["prefix"].Value;
                var numeralStr2 = match2.Groups["numeral"].Value;
                int endNumber;
                var numeralIsValid2 = int.TryParse(numeralStr2, out endNumber);
                var suffix2 = match2.Groups["suffix"].Value;
                if (!numeralIsValid)
                {
                    TGApplicationBase.Instance.MessageCenter.StatusWarning = CPTG3DStrings.InvalidRangeBounds;
                }
                if (!numeralIsValid2)
                {
                    TGApplicationBase.Instance.MessageCenter.StatusWarning = CPTG3DStrings.InvalidRangeBounds;
                }

                if (!numeralIsValid || !numeralIsValid2)
                {
                    return null;
                }
                 
                // The dash is removed and the names in between are inserted at its position, so
                // both bounds stay in place around them.
                points.RemoveAt(index);
                if (startNumber < endNumber)
                {
                    // An ascending range "P1 - P4" inserts P2 then P3. A descending range "10 - 7"
                    // inserts 9 then 8, keeping the typed direction.
                    for (int i = startNumber + 1; i < endNumber; i++)
                    {
                        var sb =  new StringBuilder();
                        sb.Append(prefix);
                        sb.Append(i);
                        sb.Append(suffix);
                        points.Insert(index, sb.ToString());
                        index++;
                    }
                }
                else if (startNumber > endNumber)
                {
                    for (int i = startNumber - 1; i > endNumber; i--)
                    {
                        var sb = new StringBuilder();
                        sb.Append(prefix);
                        sb.Append(i);
                        sb.Append(suffix);
                        points.Insert(index, sb.ToString());
                        index++;
                    }
                }
                else
                {
                    // With equal bounds such as "5 - 5", once the dash is gone this removes the
                    // second bound too, leaving a single 5.
                    points.RemoveAt(index);
                }
            }
            #endregion

            return points;
        }

        private static IList<double> parseCoordinates(string unparsed)
        {
            // Trims the ends and splits on single spaces without dropping empty tokens. "1 2 3"
            // parses to [1, 2, 3], but a doubled space or an empty argument yields an empty token
            // that fails to parse.
            unparsed = unparsed.Trim();
            var tokens = unparsed.Split(new[] {' '});
            var points = new List<double>();
            foreach (string t in tokens)
            {
                double d;
                // Parsing follows the current culture's number format. The first bad token is
                // named in the warning, and null is returned, discarding the values already read.
                var cast = double.TryParse(t, out d);
                if (cast == false)
                {
                    TGApplicationBase.Instance.MessageCenter.StatusWarning = string.Format(CPTG3DStrings.InvalidCoordinate, t);
                    return null;
                }
                points.Add(d);
            }
            return points;
        }

        private static void DebugMessage(String msg)
        {
            // Requires the window manager to be a DockingWindowManager; with any other type the
            // as-cast yields null and the call throws.
            var windowManager = TGApplicationBase.GetInstanceAs<TGApplication>().WindowManager as DockingWindowManager;
            windowManager.DebugMessage(msg);
        }

        private static bool CheckForValidProjectLicense()
        {
            // True only for a project license; the guarded handlers return silently when it is
            // false.
            return TGLicensingProxy.IsProjectLicense;
        }
    }
}
