/*
 * A modal editor for one CPLotPlan: the constructor fills every choice list from outside sources,
 * and the Load handler then copies the lot plan's fields into the controls. Those sources are the
 * active MicroStation design file, the datum file, the configuration folder and the drawing
 * document's sheet styles. On OK, DialogToLotPlanData copies the controls back, checking the
 * central meridian and the sheet style along the way. The lists must be filled before
 * LotPlanDataToDialog runs, because SetComboBoxString and SetComboDatum only select items that
 * already exist. Writes go straight into the LotPlan object passed in, with no copy kept to
 * restore.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using Janus.Windows.EditControls;
using Bentley.topoGRAPH.Dialogs.Surveying;
using Bentley.Interop.MicroStationDGN;
using Bentley.topoGRAPH.Support;
using Bentley.topoGRAPH.Core;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using Bentley.MicroStation.InteropServices;
using SysaNix;
using TortaTix.Surveying.Configurations;
using TortaTix.Surveying.GeoDatum;
using TortaTix;
using TortaTix.General;

namespace Bentley.topoGRAPH.Dialogs.LandLot
{
    public partial class DlgLotPlan : DlgParent
    {
        /// <summary>
        /// Drawing document given by the caller; it supplies the sheet style list and the default
        /// sheet style name used when the lot plan has none.
        /// </summary>
        private CPGraphic.Document.CPGraphDoc currentDrawingDoc;
        /// <summary>
        /// Edited in place: DialogToLotPlanData assigns to this object field by field. A validation
        /// failure part way through leaves the fields written before it already changed.
        /// </summary>
        public CPGraphic.Document.CPLotPlan LotPlan { get; set; }

        public DlgLotPlan(CPGraphic.Document.CPGraphDoc drawingDoc, CPGraphic.Document.CPLotPlan lotPlan)
        {
            // Creates the controls and wires the Load, OK, folder and checkNumber handlers; every
            // other step below needs the controls to exist.
            InitializeComponent();
            currentDrawingDoc = drawingDoc;
            this.LotPlan = lotPlan;
            // editScale starts empty. LotPlanDataToDialog clears it again and refills it only when
            // the stored scale is a real value.
            editScale.Text = "";
            // All list filling happens here, before Load, so that LotPlanDataToDialog can select
            // stored names among the items.
            PopulateBrazilStatesComboBox(comboState);
            PopulateComboTextStyles();
            PopulateComboElementTemplates();
            PopulateComboDatum();
            PopulateComboHemisphere();
            PopulateEWComboHemisphere();
            PopulateComboMetesAndBounds();
            PopulateComboSheetStyleNames();
            // Placeholder only; LotPlanDataToDialog overwrites it with the lot plan's
            // MetesAndBoundsPath.
            editFolder.Text = @"C:\";
        }

        private void DlgLotPlan_Load(object sender, EventArgs e)
        {
            // Runs after the constructor has filled the lists, so the stored template, style and
            // datum names can be matched.
            LotPlanDataToDialog();
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            // btOk carries DialogResult.OK. Resetting the result to None when validation fails
            // keeps the dialog open, so the user can correct the focused field.
            if (!DialogToLotPlanData())
            {
                DialogResult = DialogResult.None;
            }
        }

        private void LotPlanDataToDialog()
        {
            editLotPlanlName.Text = this.LotPlan.Name;
            editLotPlanContractor.Text = this.LotPlan.Owner.Name;
            editLocation.Text = this.LotPlan.Location.StreetName;
            editMunicipality.Text = this.LotPlan.Location.Municipality;
            comboState.Text = this.LotPlan.Location.State;
            editProperty.Text = this.LotPlan.PropertyName;
            editTract.Text = this.LotPlan.Tract;
            editFolder.Text = this.LotPlan.MetesAndBoundsPath;
            SetDatum(this.LotPlan.LotPlanSettings.DatumName);
            // CentralMeridian is stored in whole degrees, and 0 means unset, so the edit box keeps
            // its default. Otherwise degrees are converted to radians for CPAngle, e.g. 45 becomes
            // 45 × π/180 ≈ 0.7854.
            if (this.LotPlan.LotPlanSettings.CentralMeridian != 0)
            {
                editCentralMeridian.SetValue(new CPAngle(this.LotPlan.LotPlanSettings.CentralMeridian * (Math.PI / 180.0)));
            }
            // The enum's numeric value is used as the list position, so the items added by
            // PopulateComboHemisphere must be in the same order as the enum values.
            comboNSHemisphere.SelectedIndex = (Int32)this.LotPlan.LotPlanSettings.NSHemisphere;
            comboEWHemisphere.SelectedIndex = (Int32)this.LotPlan.LotPlanSettings.EWHemisphere;
            // If the stored unit is neither value, both radios stay unchecked. DialogToLotPlanData
            // then saves Hectare, since it tests only radioSquareMeter.
            radioSquareMeter.Checked = this.LotPlan.LotPlanSettings.AreaUnit == CPGraphic.Document.Settings.CPLotPlanSettings.AreaUnits.SquareMeter;
            radioHectare.Checked = this.LotPlan.LotPlanSettings.AreaUnit == CPGraphic.Document.Settings.CPLotPlanSettings.AreaUnits.Hectare;
            radioAzimuth.Checked = this.LotPlan.LotPlanSettings.OrietationType == CPGraphic.Document.Settings.CPLotPlanSettings.OrientationTypes.Azimuth;
            radioBearing.Checked = this.LotPlan.LotPlanSettings.OrietationType == CPGraphic.Document.Settings.CPLotPlanSettings.OrientationTypes.Bearing;
            SetComboBoxString(comboMetesBounds, this.LotPlan.LotPlanSettings.MetesBoundsTemplateFile);
            // All four boxes are cleared first so that the None case, which has no branch below,
            // shows nothing checked. The mapping mirrors the one in DialogToLotPlanData.
            checkAreaLots.Checked = false;
            checkPerimeterLots.Checked = false;
            checkAreaSheets.Checked = false;
            checkPerimeterSheets.Checked = false;
            if (this.LotPlan.LotPlanSettings.AreaPerimeterInTheLots == CPGraphic.Document.Settings.CPLotPlanSettings.AreaAndPerimeterTypes.OnlyArea)
            {
                checkAreaLots.Checked = true;
            }
            else if (this.LotPlan.LotPlanSettings.AreaPerimeterInTheLots == CPGraphic.Document.Settings.CPLotPlanSettings.AreaAndPerimeterTypes.OnlyPerimeter)
            {
                checkPerimeterLots.Checked = true;
            }
            else if (this.LotPlan.LotPlanSettings.AreaPerimeterInTheLots == CPGraphic.Document.Settings.CPLotPlanSettings.AreaAndPerimeterTypes.AreaAndPerimeter)
            {
                checkAreaLots.Checked = true;
                checkPerimeterLots.Checked = true;
            }

            if (this.LotPlan.LotPlanSettings.AreaPerimeterInTheSheets == CPGraphic.Document.Settings.CPLotPlanSettings.AreaAndPerimeterTypes.OnlyArea)
            {
                checkAreaSheets.Checked = true;
            }
            else if (this.LotPlan.LotPlanSettings.AreaPerimeterInTheSheets == CPGraphic.Document.Settings.CPLotPlanSettings.AreaAndPerimeterTypes.OnlyPerimeter)
            {
                checkPerimeterSheets.Checked = true;
            }
            else if (this.LotPlan.LotPlanSettings.AreaPerimeterInTheSheets == CPGraphic.Document.Settings.CPLotPlanSettings.AreaAndPerimeterTypes.AreaAndPerimeter)
            {
                checkAreaSheets.Checked = true;
                checkPerimeterSheets.Checked = true;
            }
            // checkNumber_CheckedChanged links checkCircle to checkNumber: when checkNumber
            // becomes unchecked, checkCircle is cleared and disabled.
            checkCircle.Checked = this.LotPlan.LotPlanSettings.ShowCircleNumber;
            checkNumber.Checked = this.LotPlan.LotPlanSettings.ShowLotNumber;
            checkMeridienConvergence.Checked = this.LotPlan.LotPlanSettings.ShowMerConvInSheet;
            checkAdjustScale.Checked = this.LotPlan.LotPlanSettings.AdjustScale;
            editScale.Text = "";
            // The stored minimum length goes straight into the numeric box; on save an empty box
            // is read back as 0.
            editMinLength.Value = this.LotPlan.LotPlanSettings.MinIndicativeLength;
            // PositiveInfinity and 0 both mean that no scale is set, and the box stays empty.
            // Saving writes PositiveInfinity for an empty or zero box, so both states round-trip
            // to an empty box.
            if (this.LotPlan.LotPlanSettings.ScaleToAdjust != Double.PositiveInfinity && this.LotPlan.LotPlanSettings.ScaleToAdjust != 0)
            {
                this.editScale.Value = this.LotPlan.LotPlanSettings.ScaleToAdjust;
            }
            checkDeduction.Checked = this.LotPlan.LotPlanSettings.ShowDeduction;
            checkLegalReserve.Checked = this.LotPlan.LotPlanSettings.ShowLegalReserve;
            legalReservePercentage.Value = this.LotPlan.LotPlanSettings.LegalReservePercentage;
            checkPermanentPreservation.Checked = this.LotPlan.LotPlanSettings.ShowPermanentPreservation;
            checkNetArea.Checked = this.LotPlan.LotPlanSettings.ShowNetArea;
            // A NumericUpDown throws ArgumentOutOfRangeException when Value is outside its
            // Minimum..Maximum range. The stored precisions must therefore fit the ranges set
            // through the resource file.
            nUpDownCoordinatePrecision.Value = this.LotPlan.LotPlanSettings.LotPlanCoordPrecision;
            nUpDownGeodeticPrecision.Value = this.LotPlan.LotPlanSettings.LotPlanGeodeticCoordPrecision;
            nUpDownAnglePrecision.Value = this.LotPlan.LotPlanSettings.LotPlanAziAnglePrecision;
            nUpDownMeridConvPrecision.Value = this.LotPlan.LotPlanSettings.LotPlanMerConvPrecision;
            nUpDownAreaM2Precision.Value = this.LotPlan.LotPlanSettings.LotPlanAreaM2Precision;
            nUpDownAreaHaPrecision.Value = this.LotPlan.LotPlanSettings.LotPlanAreaHaPrecision;
            nUpDownPerimeterPrecision.Value = this.LotPlan.LotPlanSettings.LotPlanLinearPrecision;
            checkShowRadius.Checked = this.LotPlan.LotPlanSettings.ShowRadiusInCurve;
            CheckShowLength.Checked = this.LotPlan.LotPlanSettings.ShowLengthInCurve;
            checkShowSmartLineAziDist.Checked = this.LotPlan.LotPlanSettings.ShowAziDistInSmartLines;
            CheckShowTable.Checked = this.LotPlan.LotPlanSettings.ShowAziDistTable;
            checkShowAreaUnit.Checked = this.LotPlan.LotPlanSettings.ShowAreaUnit;
            checkShowPerimeterUnit.Checked = this.LotPlan.LotPlanSettings.ShowPerimeterUnit;

            // Each stored name is matched exactly against the item text; a name that is not in the
            // list leaves that combo without a selection.
            SetComboBoxString(comboLotNameStyle, this.LotPlan.LotPlanSettings.LotNameTextStyleName);
            SetComboBoxString(comboNeighborNameStyle, this.LotPlan.LotPlanSettings.NeighborNameTextStyleName);
            SetComboBoxString(comboAreaPerimeterStyle, this.LotPlan.LotPlanSettings.AreaPerimeterTextStyleName);
            SetComboBoxString(comboAzimuthDistanceStyle, this.LotPlan.LotPlanSettings.AzimuthDistanceTextStyleName);
            SetComboBoxString(comboLineTemplate, this.LotPlan.LotPlanSettings.LineElementTemplateName);
            SetComboBoxString(comboCircleTemplate, this.LotPlan.LotPlanSettings.CircleElementTemplateName);
            // An empty sheet style name is replaced with the drawing document's default. The
            // replacement is written into the lot plan itself, so it stays even if the dialog is
            // cancelled.
            if (this.LotPlan.LotPlanSettings.SheetStyleName.Length == 0)
            {
                this.LotPlan.LotPlanSettings.SheetStyleName = currentDrawingDoc.Settings.LotPlanSettings.SheetStyleName;
            }
            SetComboBoxString(comboSheetStyleNames, this.LotPlan.LotPlanSettings.SheetStyleName);
        }

        /// <summary>
        /// Returns true once every field is written. It returns false on the first failed check,
        /// with that control focused and earlier fields already updated.
        /// </summary>
        private Boolean DialogToLotPlanData()
        {
            this.LotPlan.Name = editLotPlanlName.Text;
            this.LotPlan.Owner.Name = editLotPlanContractor.Text;
            this.LotPlan.Location.StreetName = editLocation.Text;
            this.LotPlan.Location.Municipality = editMunicipality.Text;
            // Stores the selected item's Value as the state, or "" when nothing is selected.
            this.LotPlan.Location.State = GetComboBoxValue(comboState);
            this.LotPlan.PropertyName = editProperty.Text;
            this.LotPlan.Tract = editTract.Text;
            this.LotPlan.MetesAndBoundsPath = editFolder.Text;
            this.LotPlan.LotPlanSettings.DatumName = comboDatum.Text;
            // The meridian is saved only when the angle box holds a valid value; otherwise the
            // previous CentralMeridian stays. Math.Abs drops the sign, and the Int32 cast
            // truncates: −45.9° becomes 45.9 and then 45. East or west is kept separately in
            // EWHemisphere.
            if (editCentralMeridian.Value.IsValid())
            {
                this.LotPlan.LotPlanSettings.CentralMeridian = (Int32)CPAngle.RadianToDegree(Math.Abs(editCentralMeridian.Value.Radian));
                // The check runs after the value is assigned, so a rejected meridian is already
                // stored in the settings when the dialog stays open.
                if (!CPGeoReferenceFrame.ValidateCentralMeridian(this.LotPlan.LotPlanSettings.CentralMeridian))
                {
                    CPUserMessage.Show(LandLotStrings.InvalidCentralMeridian, MessageType.Warning);
                    editCentralMeridian.Focus();
                    return false;
                }
            }
            // Both hemisphere combos need a selection here. The item Value is the tag value added
            // by the Populate methods, cast back to the settings enums.
            this.LotPlan.LotPlanSettings.NSHemisphere = (Hemisphere)comboNSHemisphere.SelectedItem.Value;
            this.LotPlan.LotPlanSettings.EWHemisphere = (EWHemisphere)comboEWHemisphere.SelectedItem.Value;
            // A sheet style is required; an empty combo text stops the save before the unit,
            // orientation and display settings are written.
            if (comboSheetStyleNames.Text.Length == 0)
            {
                CPUserMessage.Show(LandLotStrings.SheetStyleNotDefined, MessageType.Warning);
                comboSheetStyleNames.Focus();
                return false;
            }

            this.LotPlan.LotPlanSettings.AreaUnit = radioSquareMeter.Checked ? CPGraphic.Document.Settings.CPLotPlanSettings.AreaUnits.SquareMeter : CPGraphic.Document.Settings.CPLotPlanSettings.AreaUnits.Hectare;
            this.LotPlan.LotPlanSettings.OrietationType = radioAzimuth.Checked ? CPGraphic.Document.Settings.CPLotPlanSettings.OrientationTypes.Azimuth : CPGraphic.Document.Settings.CPLotPlanSettings.OrientationTypes.Bearing;

            // With no selection, the previous template file name is kept rather than cleared.
            if (comboMetesBounds.SelectedItem != null)
            {
                this.LotPlan.LotPlanSettings.MetesBoundsTemplateFile = comboMetesBounds.SelectedItem.Text;
            }

            // Two check boxes map onto one enum. Neither gives None, both give AreaAndPerimeter,
            // and only one gives OnlyArea or OnlyPerimeter.
            if (!checkAreaLots.Checked && !checkPerimeterLots.Checked)
            {
                this.LotPlan.LotPlanSettings.AreaPerimeterInTheLots = CPGraphic.Document.Settings.CPLotPlanSettings.AreaAndPerimeterTypes.None;
            }
            else if (checkAreaLots.Checked && checkPerimeterLots.Checked)
            {
                this.LotPlan.LotPlanSettings.AreaPerimeterInTheLots = CPGraphic.Document.Settings.CPLotPlanSettings.AreaAndPerimeterTypes.AreaAndPerimeter;
            }
            else if (checkAreaLots.Checked)
            {
                this.LotPlan.LotPlanSettings.AreaPerimeterInTheLots = CPGraphic.Document.Settings.CPLotPlanSettings.AreaAndPerimeterTypes.OnlyArea;
            }
            else
            {
                this.LotPlan.LotPlanSettings.AreaPerimeterInTheLots = CPGraphic.Document.Settings.CPLotPlanSettings.AreaAndPerimeterTypes.OnlyPerimeter;
            }

            // Same mapping as for the lots, applied to the sheet check boxes.
            if (!checkAreaSheets.Checked && !checkPerimeterSheets.Checked)
            {
                this.LotPlan.LotPlanSettings.AreaPerimeterInTheSheets = CPGraphic.Document.Settings.CPLotPlanSettings.AreaAndPerimeterTypes.None;
            }
            else if (checkAreaSheets.Checked && checkPerimeterSheets.Checked)
            {
                this.LotPlan.LotPlanSettings.AreaPerimeterInTheSheets = CPGraphic.Document.Settings.CPLotPlanSettings.AreaAndPerimeterTypes.AreaAndPerimeter;
            }
            else if (checkAreaSheets.Checked)
            {
                this.LotPlan.LotPlanSettings.AreaPerimeterInTheSheets = CPGraphic.Document.Settings.CPLotPlanSettings.AreaAndPerimeterTypes.OnlyArea;
            }
            else
            {
                this.LotPlan.LotPlanSettings.AreaPerimeterInTheSheets = CPGraphic.Document.Settings.CPLotPlanSettings.AreaAndPerimeterTypes.OnlyPerimeter;
            }

            this.LotPlan.LotPlanSettings.ShowCircleNumber = checkCircle.Checked;
            this.LotPlan.LotPlanSettings.ShowLotNumber = checkNumber.Checked;
            this.LotPlan.LotPlanSettings.ShowMerConvInSheet = checkMeridienConvergence.Checked;
            this.LotPlan.LotPlanSettings.AdjustScale = checkAdjustScale.Checked;
            Double value = Convert.ToDouble(this.editScale.Value);
            this.LotPlan.LotPlanSettings.ScaleToAdjust = editScale.Text == "" || value == 0 ? Double.PositiveInfinity : value;
            // An empty text box stores 0 rather than whatever Value holds.
            this.LotPlan.LotPlanSettings.MinIndicativeLength = (editMinLength.Text == "") ? 0 : Convert.ToDouble(this.editMinLength.Value);
            this.LotPlan.LotPlanSettings.ShowDeduction = checkDeduction.Checked;
            this.LotPlan.LotPlanSettings.ShowLegalReserve = checkLegalReserve.Checked;
            // The designer initialises this box to decimal zero, so a percentage is always
            // available to convert.
            this.LotPlan.LotPlanSettings.LegalReservePercentage = Convert.ToDouble(this.legalReservePercentage.Value);
            this.LotPlan.LotPlanSettings.ShowPermanentPreservation = checkPermanentPreservation.Checked;
            this.LotPlan.LotPlanSettings.ShowNetArea = checkNetArea.Checked;

            // NumericUpDown values are decimal. The Int32 cast truncates any fraction, e.g. 3.7
            // would store 3.
            this.LotPlan.LotPlanSettings.LotPlanCoordPrecision = (Int32)nUpDownCoordinatePrecision.Value;
            this.LotPlan.LotPlanSettings.LotPlanGeodeticCoordPrecision = (Int32)nUpDownGeodeticPrecision.Value;
            this.LotPlan.LotPlanSettings.LotPlanAziAnglePrecision = (Int32)nUpDownAnglePrecision.Value;
            this.LotPlan.LotPlanSettings.LotPlanMerConvPrecision = (Int32)nUpDownMeridConvPrecision.Value;
            this.LotPlan.LotPlanSettings.LotPlanAreaM2Precision = (Int32)nUpDownAreaM2Precision.Value;
            this.LotPlan.LotPlanSettings.LotPlanAreaHaPrecision = (Int32)nUpDownAreaHaPrecision.Value;
            this.LotPlan.LotPlanSettings.LotPlanLinearPrecision = (Int32)nUpDownPerimeterPrecision.Value;

            this.LotPlan.LotPlanSettings.ShowRadiusInCurve = checkShowRadius.Checked;
            this.LotPlan.LotPlanSettings.ShowLengthInCurve = CheckShowLength.Checked;
            this.LotPlan.LotPlanSettings.ShowAziDistInSmartLines = this.checkShowSmartLineAziDist.Checked;
            this.LotPlan.LotPlanSettings.ShowAziDistTable = this.CheckShowTable.Checked;
            this.LotPlan.LotPlanSettings.ShowAreaUnit = checkShowAreaUnit.Checked;
            this.LotPlan.LotPlanSettings.ShowPerimeterUnit = checkShowPerimeterUnit.Checked;

            // Style and template names are saved as the combo text, so a combo with no items saves
            // an empty string.
            this.LotPlan.LotPlanSettings.LotNameTextStyleName = comboLotNameStyle.Text;
            this.LotPlan.LotPlanSettings.NeighborNameTextStyleName = comboNeighborNameStyle.Text;
            this.LotPlan.LotPlanSettings.AreaPerimeterTextStyleName = comboAreaPerimeterStyle.Text;
            this.LotPlan.LotPlanSettings.AzimuthDistanceTextStyleName = comboAzimuthDistanceStyle.Text;
            this.LotPlan.LotPlanSettings.LineElementTemplateName = comboLineTemplate.Text;
            this.LotPlan.LotPlanSettings.CircleElementTemplateName = comboCircleTemplate.Text;
            this.LotPlan.LotPlanSettings.SheetStyleName = comboSheetStyleNames.Text;
            return true;
        }

        /// <summary>
        /// Each item's value is the state key, which DialogToLotPlan reads back as the state's name.
        /// </summary>
        private void PopulateBrazilStatesComboBox(UIComboBox comboBox)
        {
            // Each item's text is the dictionary key and its value is the key's zero-based
            // position in the enumeration.
            int i = 0;
            foreach (KeyValuePair<string, string> st in CPGraphic.GraphObject.LandLot.CPGraphParcel.statesOfBrazil)
            {
                comboBox.Items.Add(new UIComboBoxItem((object)st.Key, i));
                i++;
            }
        }

        private void PopulateComboTextStyles()
        {
            // The text styles come from the active design file; with no design file open, all four
            // style combos stay empty.
            Bentley.Interop.MicroStationDGN.Application stApp = Bentley.MicroStation.InteropServices.Utilities.ComApp;

            if (stApp.HasActiveDesignFile)
            {
                TextStyle[] textStyles = TextStyleHelper.GetTextStyles(stApp.ActiveDesignFile);
                if (textStyles != null && textStyles.Length > 0)
                {
                    for (Int32 i = 0; i < textStyles.Length; i++)
                    {
                        // The same style list feeds four combos, with a separate item object
                        // created for each combo.
                        UIComboBoxItem stValueLot = new UIComboBoxItem(textStyles[i].Name, textStyles[i].Name);
                        this.comboLotNameStyle.Items.Add(stValueLot);

                        UIComboBoxItem stValueNeighbor = new UIComboBoxItem(textStyles[i].Name, textStyles[i].Name);
                        this.comboNeighborNameStyle.Items.Add(stValueNeighbor);

                        UIComboBoxItem stValueAreaPerimeter = new UIComboBoxItem(textStyles[i].Name, textStyles[i].Name);
                        this.comboAreaPerimeterStyle.Items.Add(stValueAreaPerimeter);

                        UIComboBoxItem stValueAziDist = new UIComboBoxItem(textStyles[i].Name, textStyles[i].Name);
                        this.comboAzimuthDistanceStyle.Items.Add(stValueAziDist);
                    }
                }
            }
        }

        private void PopulateComboElementTemplates()
        {
            Bentley.Interop.MicroStationDGN.Application stApp = Bentley.MicroStation.InteropServices.Utilities.ComApp;
            // Templates are listed only when a design file is open; otherwise the line and circle
            // combos stay empty.
            if (stApp.HasActiveDesignFile)
            {
                List<String> elementTemplates = null;

                elementTemplates = new List<string>(TGTemplateHelper.GetTGElementTemplates());

                if (elementTemplates != null && elementTemplates.Count > 0)
                {
                    for (Int32 i = 0; i < elementTemplates.Count; i++)
                    {
                        // Each template name gets a "topoGRAPH\" prefix, e.g. "Lot" becomes
                        // "topoGRAPH\Lot". Stored LineElementTemplateName and
                        // CircleElementTemplateName values must include the prefix to be matched
                        // on load.
                        String item = "topoGRAPH\\" + elementTemplates[i];
                        UIComboBoxItem stValueLot = new UIComboBoxItem(item, item);
                        this.comboLineTemplate.Items.Add(stValueLot);

                        UIComboBoxItem stValueNeighbor = new UIComboBoxItem(item, item);
                        this.comboCircleTemplate.Items.Add(stValueNeighbor);
                    }
                }
            }
        }

        private void PopulateComboDatum()
        {
            // Item text is the datum name and item value is the datum object. SetComboDatum
            // depends on that value being a CPDatum.
            List<DatumTag> datumList = DatumTag.GetDatumList(AppCfg.Instance.DatumFilePath);
            foreach (DatumTag d in datumList)
            {
                comboDatum.Items.Add(new UIComboBoxItem(d.DatumName, d.Datum));
            }
        }

        private void PopulateComboHemisphere()
        {
            // Item values are the tags' Val, which DialogToLotPlanData casts to Hemisphere.
            List<NSHemisphereTag> hemisphereList = NSHemisphereTag.GetNSHemisphereList();
            foreach (NSHemisphereTag h in hemisphereList)
            {
                comboNSHemisphere.Items.Add(new UIComboBoxItem(h.HemisphereName, h.Val));
            }
        }

        private void PopulateEWComboHemisphere()
        {
            // Item values are the tags' Val, which DialogToLotPlanData casts to EWHemisphere.
            List<EWHemisphereTag> hemisphereList = EWHemisphereTag.GetEWHemisphereList();
            foreach (EWHemisphereTag h in hemisphereList)
            {
                comboEWHemisphere.Items.Add(new UIComboBoxItem(h.HemisphereName, h.Val));
            }
        }

        /// <summary>
        /// Returns the selected item's Value as a string, or "" when no item is selected.
        /// </summary>
        public String GetComboBoxValue(UIComboBox combo)
        {
            if (combo.SelectedItem != null)
            {
                return (String)combo.SelectedItem.Value;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Returns the selected item's display text, or "" when no item is selected.
        /// </summary>
        public String GetComboBoxText(UIComboBox combo)
        {
            if (combo.SelectedItem != null)
            {
                return combo.SelectedItem.Text;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Selects the first list item whose datum has the same Name; with no match, the current
        /// selection stays.
        /// </summary>
        private void SetComboDatum(CPDatum datum)
        {
            foreach (UIComboBoxItem item in this.comboDatum.Items)
            {
                if (((CPDatum)item.Value).Name == datum.Name)
                {
                    this.comboDatum.SelectedItem = item;
                    break;
                }
            }
        }

        /// <summary>
        /// Reloads the datum file and looks up the stored name in it. If the name is not in the
        /// file, the datum combo is left untouched.
        /// </summary>
        private void SetDatum(String datumName)
        {
            CPDatumCollection datumCollection = CPDatumCollection.Load(AppCfg.Instance.DatumFilePath);
            for (Int32 i = 0; i < datumCollection.Count; i++)
            {
                if (datumCollection[i].Name == datumName)
                {
                    SetComboDatum(datumCollection[i]);
                    return;
                }
            }
        }

        private void PopulateComboMetesAndBounds()
        {
            // Lists the .rtf files in the configuration folder. Items carry text only, and
            // DialogToLotPlanData saves that text.
            List<String> l = TGUtilities.GetFileNames(AppCfg.Instance.ConfigPath, "*.rtf");
            foreach (String s in l)
            {
                comboMetesBounds.Items.Add(new UIComboBoxItem(s));
            }
        }

        private void PopulateComboSheetStyleNames()
        {
            // Sheet styles are read from the drawing document given to the constructor, which is
            // why currentDrawingDoc is set before this call.
            List<CPGraphic.Style.CPStyleSheetStyle> sheetStyles = TGUtilities.ReadSheetStyles(currentDrawingDoc);
            foreach (CPGraphic.Style.CPStyleSheetStyle s in sheetStyles)
            {
                comboSheetStyleNames.Items.Add(new UIComboBoxItem(s.Name, s.Name));
            }
        }

        /// <summary>
        /// Selects the first item whose Text exactly equals the given string; with no match, the
        /// current selection is left unchanged.
        /// </summary>
        private void SetComboBoxString(UIComboBox comboBox, String text)
        {
            foreach (UIComboBoxItem item in comboBox.Items)
            {
                if (item.Text == text)
                {
                    comboBox.SelectedItem = item;
                    break;
                }
            }
        }

        private void checkNumber_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking the lot number also clears and disables checkCircle, so the circle option
            // can only be on while numbers are shown.
            if (this.checkNumber.Checked == false)
            {
                this.checkCircle.Checked = false;
                this.checkCircle.Enabled = false;
            }
            else
            {
                this.checkCircle.Enabled = true;
            }
        }

        private void chooseButton_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderDlg = new FolderBrowserDialog();
            // The browser opens at the lot plan's current path.
            folderDlg.SelectedPath = this.LotPlan.MetesAndBoundsPath;
            folderDlg.Description = LandLotStrings.ChooseMetesAndBoundsFolder;
            folderDlg.ShowNewFolderButton = true;
            if (folderDlg.ShowDialog() == DialogResult.OK)
            {
                // The chosen path goes into the lot plan at once, so it stays even if the dialog
                // is later cancelled. editFolder shows the same value, and OK writes it again.
                this.LotPlan.MetesAndBoundsPath = folderDlg.SelectedPath;
                this.editFolder.Text = this.LotPlan.MetesAndBoundsPath;
            }
        }

    }
}
