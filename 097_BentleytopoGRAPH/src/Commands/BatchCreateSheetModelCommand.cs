/*
 * Lets the user pick sheet frames from a topoGRAPH model and turns each picked sheet into a sheet
 * model through the print-preparation batch key-in. The constructor collects every sheet element
 * of the model. Execute starts a locate session and hooks the tool-settings control, whose
 * selection mode decides which sheets are processed: all of them, those with listed numbers, or
 * those clicked in the view. While the session runs, Dynamics draws each sheet's number at its
 * centre. LocateReset ends the session: for each chosen sheet it matches the sheet size to a
 * template name, copies and edits that template's batch XML, and sends the key-in that runs it.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.IO;
using System.Xml;

using Bentley.Interop.MicroStationDGN;
using Bentley.MicroStation.InteropServices;
using Bentley.topoGRAPH.Core;
using Bentley.topoGRAPH.Forms;
using Bentley.topoGRAPH.ObjectCreation;
using Bentley.topoGRAPH.Resources.Strings;
using Bentley.topoGRAPH.Support;

using SysaNix;
using TortaTix;

namespace Bentley.topoGRAPH.Commands {
    public class BatchCreateSheetModelCommand : ILocateCommandEvents {
        /// <summary>
        /// Used by GetDrawingScale when no model is set; drawing scale multiplies the unscaled
        /// sheet sizes and the label text size.
        /// </summary>
        private const int DEFAULT_DRAWING_SCALE = 1000;
        /// <summary>
        /// Allowed difference, in metres, when comparing sheet sizes with the table below; 0.00001
        /// m is one hundredth of a millimetre.
        /// </summary>
        private const double TOLERANCE = 0.00001;
        /// <summary>
        /// Unscaled viewport sizes in metres, one width and height pair per template name returned
        /// by GetTemplateModelNameFromViewportSize. Some pairs share a value, so both values of a
        /// pair must match.
        /// </summary>
        private const double A0_VIEWPORT_WIDTH_IN_METERS = 1.1;
        private const double A0_VIEWPORT_HEIGHT_IN_METERS = 0.7;
        private const double A1_VIEWPORT_WIDTH_IN_METERS = 0.7;
        private const double A1_VIEWPORT_HEIGHT_IN_METERS = 0.5;
        private const double A2_VIEWPORT_WIDTH_IN_METERS = 0.5;
        private const double A2_VIEWPORT_HEIGHT_IN_METERS = 0.4;
        private const double A3_VIEWPORT_WIDTH_IN_METERS = 0.4;
        private const double A3_VIEWPORT_HEIGHT_IN_METERS = 0.25;
        private const double A4_VIEWPORT_WIDTH_IN_METERS = 0.25;
        private const double A4_VIEWPORT_HEIGHT_IN_METERS = 0.2;
        private const double ABNTA0SEAL_VIEWPORT_WIDTH_IN_METERS = 0.969;
        private const double ABNTA0SEAL_VIEWPORT_HEIGHT_IN_METERS = 0.821;
        private const double ABNTA1SEAL_VIEWPORT_WIDTH_IN_METERS = 0.621;
        private const double ABNTA1SEAL_VIEWPORT_HEIGHT_IN_METERS = 0.574;
        private const double ABNTA2SEAL_VIEWPORT_WIDTH_IN_METERS = 0.374;
        private const double ABNTA2SEAL_VIEWPORT_HEIGHT_IN_METERS = 0.4;
        private const double ABNTA3SEAL_VIEWPORT_WIDTH_IN_METERS = 0.2;
        private const double ABNTA3SEAL_VIEWPORT_HEIGHT_IN_METERS = 0.277;
        private const double ABNTA4SEAL_VIEWPORT_WIDTH_IN_METERS = 0.175;
        private const double ABNTA4SEAL_VIEWPORT_HEIGHT_IN_METERS = 0.207;
        private const double ABNTA0_VIEWPORT_WIDTH_IN_METERS = 1.144;
        private const double ABNTA0_VIEWPORT_HEIGHT_IN_METERS = 0.821;
        private const double ABNTA1_VIEWPORT_WIDTH_IN_METERS = 0.796;
        private const double ABNTA1_VIEWPORT_HEIGHT_IN_METERS = 0.574;
        private const double ABNTA2_VIEWPORT_WIDTH_IN_METERS = 0.549;
        private const double ABNTA2_VIEWPORT_HEIGHT_IN_METERS = 0.4;
        private const double ABNTA3_VIEWPORT_WIDTH_IN_METERS = 0.375;
        private const double ABNTA3_VIEWPORT_HEIGHT_IN_METERS = 0.277;
        private const double ABNTA4_VIEWPORT_WIDTH_IN_METERS = 0.175;
        private const double ABNTA4_VIEWPORT_HEIGHT_IN_METERS = 0.277;

        /// <summary>
        /// Sheet elements in the order returned by the model; an element's index here is the sheet
        /// number used by every selection mode, shown to the user as index + 1.
        /// </summary>
        private List<Element> _allSheetElements;
        /// <summary>
        /// Indices of sheets clicked while in CurrentSelection mode; cleared on every mode change.
        /// </summary>
        private HashSet<int> _acceptedSheetNumberSet = new HashSet<int>();

        /// <summary>
        /// The control is created with an empty number set; the sheet count is handed to it later
        /// in Execute.
        /// </summary>
        private ToolSettingsAdapter<BatchCreateSheetModelUserControl> _toolSettingsAdapter =
            new ToolSettingsAdapter<BatchCreateSheetModelUserControl>(
                new BatchCreateSheetModelUserControl(new HashSet<int>()),
                GlobalStrings.BatchCreateSheetModelsToolSettingsTitle
            );

        /// <summary>
        /// Sheets are read once here, so sheets added to the model after construction are not seen
        /// by this command.
        /// </summary>
        public BatchCreateSheetModelCommand(ITGModel model) {
            Model = model;
            Mode = BatchCreateSheetModelUserControl.SheetSelectionMode.All;
            AllSheetElements = FindAllSheetElements(model);
        }

        /// <summary>
        /// With no sheets the command returns before the locate session starts and before any
        /// events are hooked.
        /// </summary>
        public void Execute() {
            if (AllSheetElements == null || AllSheetElements.Count == 0) {
                return;
            }

            // Event handlers are hooked and the control attached before the current mode is read
            // back and applied, so the initial selection matches what the control shows.
            ComApp.CommandState.StartLocate(this);
            ToolSettingsAdapter.InnerControl.CurrentSheetSelectionModeChanged += ToolSettings_CurrentSheetSelectionModeChanged;
            ToolSettingsAdapter.InnerControl.CurrentSheetNumbersChanged += ToolSettings_CurrentSheetNumbersChanged;
            ToolSettingsAdapter.InnerControl.SheetCount = AllSheetElements.Count;
            ToolSettingsAdapter.Attach();
            Mode = ToolSettingsAdapter.InnerControl.CurrentSheetSelectionMode;
            ToolSettings_CurrentSheetSelectionModeChanged(ToolSettingsAdapter.InnerControl.CurrentSheetSelectionMode);
        }

        public void Accept(Element Element, ref Point3d Point, View View) {
        }

        public void Cleanup() {
        }

        /// <summary>
        /// Draws a label for every sheet, whatever the mode. Each label is the 1-based sheet number
        /// centred on the middle of the element's range and turned by the cell's rotation. Text
        /// width and height are 0.00005 times the drawing scale, so at a scale of 1000 the text is
        /// 0.05 units high.
        /// </summary>
        public void Dynamics(ref Point3d Point, View View, MsdDrawingMode DrawMode) {
            double drawingScale = CPMath.Fix(GetDrawingScale(), 3);
            for (int i = 0; i < AllSheetElements.Count; i++) {
                // The cast assumes every sheet element is a cell; another element type would throw
                // here.
                CellElement element = (CellElement)AllSheetElements[i];
                Point3d position = new Point3d();
                position.X = element.Range.Low.X + 0.5 * (element.Range.High.X - element.Range.Low.X);
                position.Y = element.Range.Low.Y + 0.5 * (element.Range.High.Y - element.Range.Low.Y);
                position.Z = element.Range.Low.Z + 0.5 * (element.Range.High.Z - element.Range.Low.Z);
                Matrix3d rotation = element.Rotation;
                TextElement numberTextElement = ComApp.CreateTextElement1(null,
                                                                          (i + 1).ToString(CultureInfo.InvariantCulture),
                                                                          ref position,
                                                                          ref rotation);

                numberTextElement.TextStyle.Justification = MsdTextJustification.msdTextJustificationCenterCenter;
                numberTextElement.LineWeight = 2;
                numberTextElement.TextStyle.Width = 0.00005 * drawingScale;
                numberTextElement.TextStyle.Height = 0.00005 * drawingScale;
                numberTextElement.TextStyle.Color = 3;
                numberTextElement.Redraw(DrawMode);
            }
        }

        public void LocateFailed() {
        }

        /// <summary>
        /// Accepts an element only in CurrentSelection mode and only if it is one of the known
        /// sheets; its index is recorded for processing. Restarting the locate keeps the user
        /// picking further sheets until reset.
        /// </summary>
        public void LocateFilter(Element Element, ref Point3d Point, ref bool Accepted) {
            int index = (Mode == BatchCreateSheetModelUserControl.SheetSelectionMode.CurrentSelection) ? FindSheetIndex(Element) : -1;
            if (index < 0) {
                Accepted = false;
                return;
            }

            // The set ignores duplicates, so clicking the same sheet twice processes it once.
            AcceptedSheetNumberSet.Add(index);
            Accepted = true;
            ComApp.CommandState.StartLocate(this);
        }

        /// <summary>
        /// Reset ends the batch. Models are created first, while Mode and the accepted set still
        /// hold the user's choice, then the tool settings, dynamics and selection are cleared and
        /// the default command takes over.
        /// </summary>
        public void LocateReset() {
            CreateSheetModelsFromSheets();
            ToolSettingsAdapter.Detach();
            ComApp.CommandState.StopDynamics();
            ModelReference.UnselectAllElements();
            ComApp.CommandState.StartDefaultCommand();
        }

        /// <summary>
        /// In CurrentSelection mode the sheets picked so far are re-selected, so a restarted locate
        /// shows the current picks.
        /// </summary>
        public void Start() {
            ComApp.CommandState.StartDynamics();
            if (Mode == BatchCreateSheetModelUserControl.SheetSelectionMode.CurrentSelection) {
                ModelReference modelReference = ModelReference;
                if (modelReference == null) {
                    return;
                }

                modelReference.UnselectAllElements();
                foreach (int index in AcceptedSheetNumberSet) {
                    // Guards against indices that do not fit the current list.
                    if (index >= 0 && index < AllSheetElements.Count) {
                        modelReference.SelectElement(AllSheetElements[index], true);
                    }
                }
            }
        }

        private Bentley.Interop.MicroStationDGN.Application ComApp {
            get {
                return Bentley.MicroStation.InteropServices.Utilities.ComApp;
            }
        }

        private HashSet<int> AcceptedSheetNumberSet {
            get {
                return _acceptedSheetNumberSet;
            }
        }

        private ToolSettingsAdapter<BatchCreateSheetModelUserControl> ToolSettingsAdapter {
            get {
                return _toolSettingsAdapter;
            }
        }

        private List<Element> AllSheetElements {
            set {
                _allSheetElements = value;
            }
            get {
                return _allSheetElements;
            }
        }

        private CPGraphic.Document.CPProjectDoc ProjectDoc {
            get {
                return AppCfg.Instance.CurrentProjectDoc;
            }
        }

        private ITGModel Model {
            get;
            set;
        }

        private BatchCreateSheetModelUserControl.SheetSelectionMode Mode {
            get;
            set;
        }

        /// <summary>
        /// Null when no model is set; callers return early on null.
        /// </summary>
        private ModelReference ModelReference {
            get {
                if (Model == null) {
                    return null;
                }

                return Bentley.topoGRAPH.Core.Utilities.GetInteropModelReference(Model.GetModelReference());
            }
        }

        private double GetDrawingScale() {
            return (Model == null) ? DEFAULT_DRAWING_SCALE : Model.AnnotationScale;
        }

        /// <summary>
        /// Runs once per chosen sheet number, skipping numbers outside the sheet list. For each
        /// sheet it reads the stored sheet data, makes the model active, looks up a template by
        /// size, then computes the sheet centre in model coordinates and its view rotation before
        /// building the model. Sheets whose size matches no template are skipped without notice.
        /// </summary>
        private void CreateSheetModelsFromSheets() {
            double drawingScale = CPMath.Fix(GetDrawingScale(), 3);
            IEnumerable<int> sheetNumbersToProcess = GetSheetNumbersToProcess();
            foreach (int sheetNumber in sheetNumbersToProcess) {
                if (sheetNumber < 0 || sheetNumber >= AllSheetElements.Count) {
                    continue;
                }
                Element sheetBorder = AllSheetElements[sheetNumber];
                CPTGSheet tgSheet = TGXAttribute.ReadConstructionDataIntoObject<CPTGSheet>(Model, (ulong)sheetBorder.ID);
                TGApplicationBase.Instance.ModelManager.SetActive(Model);
                // The sheet's height is passed as the first argument and is compared with the
                // *_WIDTH_* constants; the width is compared with the *_HEIGHT_* constants.
                string templateModelName = GetTemplateModelNameFromViewportSize(tgSheet.Height, tgSheet.Width);
                if (!string.IsNullOrEmpty(templateModelName)) {
                    double scaledWidth = tgSheet.Width * drawingScale;
                    double scaledHeight = tgSheet.Height * drawingScale;
                    // The centre starts at the sheet origin, moves by half the scaled height along
                    // X and half the scaled width along Y, then is turned about the origin by the
                    // rotation. For example a 0.4 by 0.25 sheet at scale 1000 moves by 125 in X
                    // and 200 in Y before rotating.
                    TortaTix.Point.CPPoint3D p1 = tgSheet.GeomSheet.PtOrigin;
                    TortaTix.Point.CPPoint3D center = new TortaTix.Point.CPPoint3D(p1);
                    center.Move(new TortaTix.Point.CPPoint3D(0.5 * scaledHeight, 0.5 * scaledWidth, 0));
                    // Maps the stored sheet rotation to the viewport rotation: 90 degrees gives 0,
                    // 0 gives 90, 120 gives -30.
                    double rotationInDegrees = -(tgSheet.SheetRotation.DecimalDegree - 90);
                    // Snaps rounding noise to exactly zero, so the XML gets 0 rather than a tiny
                    // value such as 1E-14.
                    if (Math.Abs(rotationInDegrees) < 0.000001) {
                        rotationInDegrees = 0;
                    }
                    center = center.Rotate(rotationInDegrees * Math.PI / 180, p1, AxisId.zAxis);
                    CreateSheetModel(templateModelName, center, rotationInDegrees, drawingScale);
                }
            }
        }

        /// <summary>
        /// Returns the template model name whose unscaled size matches both values within
        /// TOLERANCE, checking ISO sizes first, then sealed ABNT, then plain ABNT; the first match
        /// wins. Returns null when nothing matches.
        /// </summary>
        private string GetTemplateModelNameFromViewportSize(double unscaledWidthInMeters, double unscaledHeightInMeters) {
            if (EqualsWithinTolerance(unscaledWidthInMeters, A0_VIEWPORT_WIDTH_IN_METERS) && EqualsWithinTolerance(unscaledHeightInMeters, A0_VIEWPORT_HEIGHT_IN_METERS)) {
                return "ISO A0 Landscape";
            }
            if (EqualsWithinTolerance(unscaledWidthInMeters, A1_VIEWPORT_WIDTH_IN_METERS) && EqualsWithinTolerance(unscaledHeightInMeters, A1_VIEWPORT_HEIGHT_IN_METERS)) {
                return "ISO A1 Landscape";
            }
            if (EqualsWithinTolerance(unscaledWidthInMeters, A2_VIEWPORT_WIDTH_IN_METERS) && EqualsWithinTolerance(unscaledHeightInMeters, A2_VIEWPORT_HEIGHT_IN_METERS)) {
                return "ISO A2 Landscape";
            }
            if (EqualsWithinTolerance(unscaledWidthInMeters, A3_VIEWPORT_WIDTH_IN_METERS) && EqualsWithinTolerance(unscaledHeightInMeters, A3_VIEWPORT_HEIGHT_IN_METERS)) {
                return "ISO A3 Landscape";
            }
            if (EqualsWithinTolerance(unscaledWidthInMeters, A4_VIEWPORT_WIDTH_IN_METERS) && EqualsWithinTolerance(unscaledHeightInMeters, A4_VIEWPORT_HEIGHT_IN_METERS)) {
                return "ISO A4 Landscape";
            }
            if (EqualsWithinTolerance(unscaledWidthInMeters, ABNTA0SEAL_VIEWPORT_WIDTH_IN_METERS) && EqualsWithinTolerance(unscaledHeightInMeters, ABNTA0SEAL_VIEWPORT_HEIGHT_IN_METERS)) {
                return "ABNT A0 Seal";
            }
            if (EqualsWithinTolerance(unscaledWidthInMeters, ABNTA1SEAL_VIEWPORT_WIDTH_IN_METERS) && EqualsWithinTolerance(unscaledHeightInMeters, ABNTA1SEAL_VIEWPORT_HEIGHT_IN_METERS)) {
                return "ABNT A1 Seal";
            }
            if (EqualsWithinTolerance(unscaledWidthInMeters, ABNTA2SEAL_VIEWPORT_WIDTH_IN_METERS) && EqualsWithinTolerance(unscaledHeightInMeters, ABNTA2SEAL_VIEWPORT_HEIGHT_IN_METERS)) {
                return "ABNT A2 Seal";
            }
            if (EqualsWithinTolerance(unscaledWidthInMeters, ABNTA3SEAL_VIEWPORT_WIDTH_IN_METERS) && EqualsWithinTolerance(unscaledHeightInMeters, ABNTA3SEAL_VIEWPORT_HEIGHT_IN_METERS)) {
                return "ABNT A3 Seal";
            }
            if (EqualsWithinTolerance(unscaledWidthInMeters, ABNTA4SEAL_VIEWPORT_WIDTH_IN_METERS) && EqualsWithinTolerance(unscaledHeightInMeters, ABNTA4SEAL_VIEWPORT_HEIGHT_IN_METERS)) {
                return "ABNT A4 Seal";
            }
            if (EqualsWithinTolerance(unscaledWidthInMeters, ABNTA0_VIEWPORT_WIDTH_IN_METERS) && EqualsWithinTolerance(unscaledHeightInMeters, ABNTA0_VIEWPORT_HEIGHT_IN_METERS)) {
                return "ABNT A0";
            }
            if (EqualsWithinTolerance(unscaledWidthInMeters, ABNTA1_VIEWPORT_WIDTH_IN_METERS) && EqualsWithinTolerance(unscaledHeightInMeters, ABNTA1_VIEWPORT_HEIGHT_IN_METERS)) {
                return "ABNT A1";
            }
            if (EqualsWithinTolerance(unscaledWidthInMeters, ABNTA2_VIEWPORT_WIDTH_IN_METERS) && EqualsWithinTolerance(unscaledHeightInMeters, ABNTA2_VIEWPORT_HEIGHT_IN_METERS)) {
                return "ABNT A2";
            }
            if (EqualsWithinTolerance(unscaledWidthInMeters, ABNTA3_VIEWPORT_WIDTH_IN_METERS) && EqualsWithinTolerance(unscaledHeightInMeters, ABNTA3_VIEWPORT_HEIGHT_IN_METERS)) {
                return "ABNT A3";
            }
            if (EqualsWithinTolerance(unscaledWidthInMeters, ABNTA4_VIEWPORT_WIDTH_IN_METERS) && EqualsWithinTolerance(unscaledHeightInMeters, ABNTA4_VIEWPORT_HEIGHT_IN_METERS)) {
                return "ABNT A4";
            }
            return null;
        }

        /// <summary>
        /// Works on a temporary copy of the template's batch XML. The copy is deleted in finally on
        /// every path, including early returns; if no copy was made, the delete fails and that
        /// exception is swallowed along with any other delete error.
        /// </summary>
        private void CreateSheetModel(string templateModelName, TortaTix.Point.CPPoint3D centerPoint, double rotationInDegrees, double drawingScale) {
            string xmlCopyPath = CreateXmlFileFromTemplate(templateModelName);
            try {
                if (string.IsNullOrEmpty(xmlCopyPath)) {
                    return;
                }

                if (!UpdateXmlDocument(xmlCopyPath, templateModelName, centerPoint, rotationInDegrees, drawingScale)) {
                    return;
                }

                // The key-in names the edited temporary file, so the batch reads this sheet's seed
                // model, scale, rotation and origin.
                string keyIn = string.Format("printpreparation workflow runbatch {0}", xmlCopyPath);
                ComApp.CadInputQueue.SendKeyin(keyIn);
            }
            finally {
                try {
                    File.Delete(xmlCopyPath);
                }
                catch (Exception) {
                }
            }
        }

        /// <summary>
        /// Returns a temporary copy of MS_GEOPRINTPREP_DIR\BatchXML\&lt;template name&gt;.xml, with
        /// spaces in the name replaced by underscores, for example ISO_A3_Landscape.xml. Returns
        /// null if the variable is undefined or the file does not exist, so the shipped template is
        /// never edited.
        /// </summary>
        private string CreateXmlFileFromTemplate(string templateModelName) {
            if (!ComApp.ActiveWorkspace.IsConfigurationVariableDefined("MS_GEOPRINTPREP_DIR")) {
                return null;
            }

            string xmlFileName = string.Format("{0}.xml", templateModelName.Replace(' ', '_'));
            string geoprintprepDir = ComApp.ActiveWorkspace.ConfigurationVariableValue("MS_GEOPRINTPREP_DIR", true);
            string xmlFilePath = Path.Combine(Path.Combine(geoprintprepDir, "BatchXML"), xmlFileName);
            if (!File.Exists(xmlFilePath)) {
                return null;
            }
            // GetTempFileName creates an empty file, so the copy must overwrite it.
            string xmlCopyFilePath = Path.GetTempFileName();
            File.Copy(xmlFilePath, xmlCopyFilePath, true);
            return xmlCopyFilePath;
        }

        /// <summary>
        /// Edits the copied batch XML in place and returns true only when every required part is
        /// present. The seed model is set to the template model inside TGSheetTemplates.dgnlib, and
        /// the Primary Viewport area gets the mode, scale, rotation and centre origin. Numbers are
        /// written with the invariant culture so decimals always use a point.
        /// </summary>
        private bool UpdateXmlDocument(string xmlFilePath, string templateModelName, TortaTix.Point.CPPoint3D centerPoint, double rotationInDegrees, double drawingScale) {
            if (!ComApp.ActiveWorkspace.IsConfigurationVariableDefined("MS_GEOPRINTPREP_DIR")) {
                return false;
            }

            string geoprintprepDir = ComApp.ActiveWorkspace.ConfigurationVariableValue("MS_GEOPRINTPREP_DIR", true);
            string templateFilePath = Path.Combine(Path.Combine(geoprintprepDir, "templates"), "TGSheetTemplates.dgnlib");
            if (!File.Exists(templateFilePath)) {
                return false;
            }

            // The seed model is written as the library path, a backslash, then the model name.
            string seedModelPath = string.Format(@"{0}\{1}", templateFilePath, templateModelName);
            XmlDocument xdoc = new XmlDocument();
            // With no resolver, external DTDs or entities named in the file are not fetched while
            // loading.
            xdoc.XmlResolver = null;
            xdoc.Load(xmlFilePath);

            XmlNode filesNode = xdoc.SelectSingleNode("framecfg/files");
            if (filesNode == null) {
                return false;
            }

            // Creates the seedmodel element when the template lacks one, so the seed model is
            // always set.
            XmlElement seedModelElement = filesNode.SelectSingleNode("seedmodel") as XmlElement;
            if (seedModelElement == null) {
                seedModelElement = xdoc.CreateElement("seedmodel");
                filesNode.AppendChild(seedModelElement);
            }
            seedModelElement.InnerText = seedModelPath;

            // Without a Primary Viewport area the edit stops here and returns false; the seed
            // model change already made in memory is not saved.
            XmlElement primaryViewportElement = xdoc.SelectSingleNode("framecfg/areas/area[@name = 'Primary Viewport']") as XmlElement;
            if (primaryViewportElement == null) {
                return false;
            }

            primaryViewportElement.SetAttribute("mode", "8");
            primaryViewportElement.SetAttribute("scale", drawingScale.ToString(CultureInfo.InvariantCulture));
            primaryViewportElement.SetAttribute("rotation", rotationInDegrees.ToString(CultureInfo.InvariantCulture));
            // A new origin element is appended on each call; the file is a fresh copy each time,
            // so one call adds one origin.
            XmlElement originElement = xdoc.CreateElement("origin");
            originElement.SetAttribute("x", centerPoint.X.ToString(CultureInfo.InvariantCulture));
            originElement.SetAttribute("y", centerPoint.Y.ToString(CultureInfo.InvariantCulture));
            primaryViewportElement.AppendChild(originElement);
            xdoc.Save(xmlFilePath);

            return true;
        }

        private bool EqualsWithinTolerance(double val1, double val2) {
            return Math.Abs(val1 - val2) <= TOLERANCE;
        }

        /// <summary>
        /// Looks up each sheet ID in the model reference and keeps the results in ID-list order,
        /// which fixes the sheet numbering. IDs are cast from ulong to long for the lookup.
        /// </summary>
        private List<Element> FindAllSheetElements(ITGModel model) {
            List<ulong> sheetIDList = ((ITGElements)model).GetAllSheets();
            ModelReference mdlRef = Bentley.topoGRAPH.Core.Utilities.GetInteropModelReference(model.GetModelReference());
            List<Element> allSheetElements = new List<Element>(sheetIDList.Count);
            foreach (ulong elemID in sheetIDList) {
                long id = (long)elemID;
                allSheetElements.Add(mdlRef.GetElementByID(ref id));
            }
            return allSheetElements;
        }

        /// <summary>
        /// Linear search by element ID; returns -1 for elements that are not sheets.
        /// </summary>
        private int FindSheetIndex(Element element) {
            for (int i = 0; i < AllSheetElements.Count; i++) {
                if (AllSheetElements[i].ID == element.ID) {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Applies a new mode to the selection. All selects every sheet, BySheetNumber selects the
        /// control's valid numbers, and CurrentSelection selects nothing and waits for clicks. The
        /// accepted set is cleared so picks from an earlier session do not carry over; with no
        /// model reference only Mode changes.
        /// </summary>
        private void ToolSettings_CurrentSheetSelectionModeChanged(BatchCreateSheetModelUserControl.SheetSelectionMode mode) {
            Mode = mode;
            ModelReference modelReference = ModelReference;
            if (modelReference == null) {
                return;
            }

            AcceptedSheetNumberSet.Clear();
            modelReference.UnselectAllElements();
            switch (mode) {
                case BatchCreateSheetModelUserControl.SheetSelectionMode.All:
                    foreach (Element element in AllSheetElements) {
                        modelReference.SelectElement(element, true);
                    }
                    break;

                case BatchCreateSheetModelUserControl.SheetSelectionMode.BySheetNumber:
                    foreach (int index in ToolSettingsAdapter.InnerControl.CurrentSheetNumbers) {
                        if (index >= 0 && index < AllSheetElements.Count) {
                            modelReference.SelectElement(AllSheetElements[index], true);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// The argument is ignored; numbers are read again from the control. Changes are applied
        /// only in BySheetNumber mode.
        /// </summary>
        private void ToolSettings_CurrentSheetNumbersChanged(IEnumerable<int> arg) {
            if (Mode != BatchCreateSheetModelUserControl.SheetSelectionMode.BySheetNumber) {
                return;
            }

            ModelReference modelReference = ModelReference;
            if (modelReference == null) {
                return;
            }

            modelReference.UnselectAllElements();
            foreach (int index in ToolSettingsAdapter.InnerControl.CurrentSheetNumbers) {
                if (index >= 0 && index < AllSheetElements.Count) {
                    modelReference.SelectElement(AllSheetElements[index], true);
                }
            }
        }

        /// <summary>
        /// Chooses the sheet indices to build: every index in All mode, the control's numbers in
        /// BySheetNumber mode, the clicked set in CurrentSelection mode, and none for any other
        /// mode.
        /// </summary>
        private IEnumerable<int> GetSheetNumbersToProcess() {
            switch (Mode) {
                case BatchCreateSheetModelUserControl.SheetSelectionMode.All:
                    List<int> allSheetNumbers = new List<int>(AllSheetElements.Count);
                    for (int i = 0; i < AllSheetElements.Count; i++) {
                        allSheetNumbers.Add(i);
                    }
                    return allSheetNumbers;

                case BatchCreateSheetModelUserControl.SheetSelectionMode.BySheetNumber:
                    // The control's numbers are passed as they are. CreateSheetModelsFromSheets
                    // skips any that are out of range for AllSheetElements.
                    return ToolSettingsAdapter.InnerControl.CurrentSheetNumbers;

                case BatchCreateSheetModelUserControl.SheetSelectionMode.CurrentSelection:
                    return AcceptedSheetNumberSet;

                default:
                    return new List<int>(0);
            }
        }
    }
}
