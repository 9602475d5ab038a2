/*
 * Edits a land parcel (a CPTGParcel wrapper and its CPParcel) in a tabbed dialog covering site,
 * owner, certifier, technician, georeference, boundaries and output precision. The constructor
 * fills every combo first and then selects values from the parcel. Load binds the boundary grid
 * and copies stored parcel data and settings into the controls. On OK, the DialogTo/Collect
 * methods write the controls back into TheParcel and Settings, validate, and can create a project
 * folder tree on disk. Any change to the datum, hemisphere or central meridian re-projects the
 * traverse into local topographic coordinates, refreshes local area and perimeter, and rebuilds
 * the boundary rows. User-typed boundary attributes are carried across each rebuild by index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Janus.Windows.EditControls;
using Janus.Windows.GridEX;
using Bentley.Interop.MicroStationDGN;
using System.Globalization;
using SysaNix;
using TortaTix.GeoReferencing;
using TortaTix.Surveying;
using TortaTix.General;
using CPControls;
using CPGraphic.GraphObject.LandLot;
using CPGraphic.Document.Settings;
using TortaTix.Surveying.GeoDatum;
using TortaTix.Surveying.Configurations;
using Bentley.topoGRAPH.Core;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using Bentley.topoGRAPH.GeoReferencing;
using Bentley.topoGRAPH.Support;
using System.IO;
using CPGraphic.Document;
using CPGraphic.Style;
using Bentley.topoGRAPH.Dialogs.Surveying;

using Application = System.Windows.Forms.Application;
using StartPointLocationType = TortaTix.GeoReferencing.StartPointLocationType;
using TortaTix;

namespace Bentley.topoGRAPH.Dialogs.LandLot
{
    public partial class DlgGraphParcel : DlgParent
    {
        #region Fields

        /// <summary>
        /// Data source for gridBoundaries, bound once in Load. Grid edits land in this collection
        /// and are copied back into TheParcel.Boundaries before any rebuild (sense change,
        /// start-point change, OK). FillBoundariesGrid clears and refills this same object rather
        /// than replacing it, so the grid binding stays valid.
        /// </summary>
        private CPBoundaryCollection bounds;

        // Nome da pasta para cada indice de criacao em CreateFolders
        private static string[] folderMessage = new string[]
        {
            "",
            LandLotStrings.Memoriais,
            LandLotStrings.Plantas,
            LandLotStrings.Planilha_de_Resultados_e_Solucoes,
            LandLotStrings.Relatorios_de_Calculo,
            LandLotStrings.Calculo_de_Area,
            LandLotStrings.Calculo_de_Poligonal,
            LandLotStrings.Relatorios_de_processamento,
            LandLotStrings.Transporte_e_ajustamento,
            LandLotStrings.Levantamento_de_perimetro,
            LandLotStrings.Arquivos_GPS,
            LandLotStrings.Formato_Rinex,
            LandLotStrings.Transporte_de_Coordenadas,
            LandLotStrings.Arquivos_do_SGB,
            LandLotStrings.Base_1,
            LandLotStrings.Base_2,
            LandLotStrings.Arquivos_do_Vertice_de_Apoio,
            LandLotStrings.Levantamento_de_perimetro,
            LandLotStrings.Dia_x1_mm_aa,
            LandLotStrings.Base,
            LandLotStrings.Rover,
            LandLotStrings.Equipamento_1,
            LandLotStrings.Equipamento_2,
            LandLotStrings.Dia_x2_mm_aa,
            LandLotStrings.Base,
            LandLotStrings.Rover,
            LandLotStrings.Equipamento_1,
            LandLotStrings.Equipamento_2,
            LandLotStrings.Formato_Nativo,
            LandLotStrings.Transporte_de_Coordenadas,
            LandLotStrings.Dia_x1_mm_aa,
            LandLotStrings.Arquivos_de_Base,
            LandLotStrings.Base_1,
            LandLotStrings.Base_2,
            LandLotStrings.Arquivos_de_Rover,
            LandLotStrings.Levantamento_de_perimetro,
            LandLotStrings.Dia_x1_mm_aa,
            LandLotStrings.Base,
            LandLotStrings.Rover,
            LandLotStrings.Equipamento_1,
            LandLotStrings.Equipamento_2,
            LandLotStrings.Dia_x2_mm_aa,
            LandLotStrings.Base,
            LandLotStrings.Rover,
            LandLotStrings.Equipamento_1,
            LandLotStrings.Equipamento_2,
            LandLotStrings.Arquivos_Estacao_Total
        };

        #endregion

        #region Properties

        /// <summary>
        /// Drawing document whose style collection supplies the table-style combo; it must be set
        /// before PopulateComboStyleNames runs in the constructor.
        /// </summary>
        public CPGraphDoc CurrentDrawingDoc { get; set; }

        /// <summary>
        /// Georeference output settings shared with the received parcel wrapper; SettingsToDialog
        /// reads them and CollectSettings overwrites them in place on OK.
        /// </summary>
        public CPGeoReferenceSettings Settings { get; set; }

        public CPParcel TheParcel { get; set; }

        /// <summary>
        /// Wrapper that owns the projection math (ConvertToTopographical, TopographicArea,
        /// GetBoundaryInfo); its Parcel is the object TheParcel was taken from in the constructor.
        /// </summary>
        public CPTGParcel ReceivedTGParcel { get; set; }

        /// <summary>
        /// True for a new parcel: the constructor then skips restoring the frame and boundary
        /// attributes, and Load skips copying stored parcel data into the controls.
        /// </summary>
        public bool CreatingParcel { get; set; }

        /// <summary>
        /// Set to true only by a successful OK; Load resets it to false after filling the controls.
        /// </summary>
        public bool Changed { get; set; }

        /// <summary>
        /// Copied from checkCreateLayers only when OK passes validation.
        /// </summary>
        public bool CreateLevels { get; set; }

        public bool CreateFolderStruct
        {
            // Read live from the checkbox, so it reflects the current tick even after the dialog
            // closes.
            get { return checkCreateFolders.Checked; }
        }

        public string StrAreaM2
        {
            get
            {
                double valor = TheParcel.Area;
                // GetDimensionString uses a fixed '.' separator and three decimals, e.g. an area
                // of 12345.6789 gives "12345.679 m2.".
                return GetDimensionString(valor, 3) + " m2.";
            }
        }

        public string StrAreaAH
        {
            get
            {
                double valor = TheParcel.Area;
                // Area is divided by 10000 to convert square metres to hectares, e.g. 12345.6789
                // m2 becomes "1.235 Ha.".
                return GetDimensionString(valor/10000, 3) + " Ha.";
            }
        }

        public string StrPerimeter
        {
            get
            {                
                double valor = TheParcel.Perimeter;
                // Same three-decimal, dot-separated format as the area strings, e.g. 432.1 gives
                // "432.100 m.".
                return GetDimensionString(valor, 3) + " m.";
            }
        }
        
        #endregion

        #region DlgParcel Methods

        /// <summary>
        /// Construction order matters: controls exist only after InitializeComponent, every combo
        /// is filled before values are selected by item lookup, and the boundary grid is filled
        /// before the point combos. The start-point rotation inside FillBoundariesGrid therefore
        /// sees an empty comboStartPoint and leaves the traverse as stored.
        /// </summary>
        public DlgGraphParcel(CPTGParcel receivedTGParcel, CPGraphDoc drawingDoc, bool creatingParcel)
        {
            InitializeComponent();

            CurrentDrawingDoc = drawingDoc;

            Settings = receivedTGParcel.GeoRefSettings;

            CreatingParcel = creatingParcel;

            TheParcel = receivedTGParcel.Parcel;

            // Snapshot of the existing boundaries, taken before any handler or rebuild can replace
            // TheParcel.Boundaries; their user-entered attributes are restored from it further
            // down.
            CPBoundaryCollection bdrs = null;
            if (!creatingParcel)
            {
                // Se devem substituir as bordas da parcela anterior as atuais
                // pois so pode ser alteradas via tool setting
                bdrs = new CPBoundaryCollection(TheParcel.Boundaries);
            }

            ReceivedTGParcel = receivedTGParcel;

            bounds = new CPBoundaryCollection();

            // All lookup combos are filled here, before any SelectedValue or SetComboBoxString
            // call, because those only select existing items.
            PopulateComboNatureOfService();

            PopulateComboSituation();
            PopulateComboNatureOfArea();
            PopulateComboSide();
            PopulateComboEntity();
            PopulateComboMunicipality();
            
            PopulateBrazilStatesComboBox(comboState);
            PopulateBrazilStatesComboBox(comboOwnerState);            
            
            PopulateComboDatum();
            PopulateEWComboHemisphere();
            PopulateComboHemisphere();
            PopulateComboSense();
            PopulatecomboLocalType();
            PopulatecomboMetesBoundsType();
            PopulateComboTextStyleNames();
            PopulateComboElementTemplateNames();
            PopulateComboStyleNames();
            PopulateComboMetesAndBoundsTemplate();

            // Default hemisphere selections by position. Both hemisphere combos have
            // SelectedIndexChanged handlers that re-project the parcel and rebuild its boundaries.
            comboNSHemisphere.SelectedIndex = 1;
            comboEWHemisphere.SelectedIndex = 0;
            // Default azimuth precision; SettingsToDialog replaces it only when the stored type is
            // Seconds, Minutes or Degree.
            radioTypeSeconds.Checked = true;
            
            CPDatumCollection datumCollection = CPDatumCollection.Load(AppCfg.Instance.DatumFilePath);

            // Define Datum
            for (int i = 0; i < datumCollection.Count; i++)
            {
                // Se datum é SIRGAS 2000
                if (datumCollection[i].Guid.ToString() == "11fb2eda-6a9a-49e8-9970-c22c56a3ed1d")
                {
                    // Para aparecer a descrição no combo
                    TheParcel.GeoRefFrame = new CPGeoReferenceFrame();
                    // A new frame holds the default datum found by Guid. comboDatum is selected by
                    // the same index, which assumes DatumTag.GetDatumList lists datums in the same
                    // order as CPDatumCollection.
                    TheParcel.GeoRefFrame.Datum = datumCollection[i];

                    comboDatum.SelectedIndex = i;
                    break;
                }
            }

            if (!CreatingParcel)
            {
                // Only the magnitude of the stored meridian is passed; the hemispheres are passed
                // as separate arguments.
                double meridiaCentral = Math.Abs(TheParcel.CentralMeridian);

                // For an existing parcel, this frame rebuilt from the stored datum name replaces
                // the default one created in the loop above.
                TheParcel.GeoRefFrame = new CPGeoReferenceFrame(datumCollection, TheParcel.DatumName,
                                                                meridiaCentral, TheParcel.NSHemisphere,
                                                                TheParcel.EWHemisphere);

                // Attributes are restored by position from the snapshot, so bdrs needs at least as
                // many entries as TheParcel.Boundaries has now.
                for (int i = 0; i < TheParcel.Boundaries.Count; i++)
                {
                    CPBoundary bnd = bdrs[i];

                    TheParcel.Boundaries[i].BoundType = bnd.BoundType;
                    TheParcel.Boundaries[i].CodeSNCR = bnd.CodeSNCR;
                    TheParcel.Boundaries[i].Owner = bnd.Owner;
                    TheParcel.Boundaries[i].Registry = bnd.Registry;
                    TheParcel.Boundaries[i].CodeCNS = bnd.CodeCNS;
                    TheParcel.Boundaries[i].DescritiveText = bnd.DescritiveText;

                }
            }
            // Copies the parcel's boundaries into the bound collection and replaces the distance
            // placeholders with localized text.
            FillBoundariesGrid();

            // Both point combos list the traverse without its closing point and without
            // radial-survey points.
            PopulatePointsCombo(comboReferencePoint);
            PopulatePointsCombo(comboStartPoint);

            comboSense.SelectedValue = TheParcel.Sense;
            comboLocalType.SelectedValue = TheParcel.StartPointPosition;

            // The first traverse point is selected as the start. Its value-changed handler
            // reorders the traverse and boundaries, which here is a no-op because the point is
            // already first.
            SetComboPoints(comboStartPoint, TheParcel.TraversePoints[0]);

            // The stored graphic start point is kept equal to the current first traverse point.
            TheParcel.GraphStartPoint = TheParcel.TraversePoints[0];

            // Ponto de amarração, dever ser na parcela criada o primeiro ponto da poligonal
            // caso não seja setado outro.
            if (!TheParcel.GraphGeoReferencedPoint.Point.IsValid())
            {
                // The replacement is the traverse's first point, which the combo lists, so
                // SetComboPoints below finds a match.
                TheParcel.GraphGeoReferencedPoint = TheParcel.TraversePoints[0];             
            }

            // Define Ponto de amarração
            SetComboPoints(comboReferencePoint, TheParcel.GraphGeoReferencedPoint);

            editArea.Value = TheParcel.Area;
            // The label shows the hectare form of the same area; "m2" is the unit of the value in
            // editArea next to it.
            labelAreaAH.Text = "m2     " + StrAreaAH;

            editPerimeter.Value = TheParcel.Perimeter;
            
            // false means the georeference controls are not read back first, so the first
            // projection uses the datum, meridian and hemispheres already stored on TheParcel.
            SetTopographicalAreaPerimeter(false);
        }

        /// <summary>
        /// Re-projects the traverse into local topographic coordinates. With hasChange it first
        /// reads the datum, meridian and hemisphere controls into TheParcel, then copies those four
        /// values onto ReceivedTGParcel.Parcel before converting. Returns false when the conversion
        /// produced no topographic points.
        /// </summary>
        public bool ConverteUTMtoTopographics(bool hasChange = true)
        {
            if (hasChange)
            {
                CollectGeoreferenceFrameData();
            }

            ReceivedTGParcel.Parcel.DatumName = TheParcel.DatumName;
            ReceivedTGParcel.Parcel.CentralMeridian = TheParcel.CentralMeridian;
            ReceivedTGParcel.Parcel.EWHemisphere = TheParcel.EWHemisphere;
            ReceivedTGParcel.Parcel.NSHemisphere = TheParcel.NSHemisphere;

            CPTopographicPointCollection geoPts = new CPTopographicPointCollection();
            // ConvertToTopographical returns the topographic points and fills geoPts through the
            // ref argument; a copy of geoPts is stored as the geodetic points.
            ReceivedTGParcel.Parcel.TraverseTopogPoints = ReceivedTGParcel.ConvertToTopographical(ref geoPts);
            ReceivedTGParcel.Parcel.TraverseGeodeticPoints = new CPTopographicPointCollection(geoPts);
            if (ReceivedTGParcel.Parcel.TraverseTopogPoints.Count <= 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// PositiveInfinity marks "not computed". The area and perimeter controls and the hectare
        /// label keep their previous contents unless the calculation yields a value. The conversion
        /// runs again inside CalculateLocalAreaAndPerimeter on the parameters just stored.
        /// </summary>
        public void SetTopographicalAreaPerimeter(bool hasChange = true)
        {
            double localArea = Double.PositiveInfinity;
            double localPerimeter = Double.PositiveInfinity;
            ConverteUTMtoTopographics(hasChange);
            CalculateLocalAreaAndPerimeter(ReceivedTGParcel, ref localArea, ref localPerimeter);

            if (localArea != Double.PositiveInfinity)
            {
                editLocalArea.Value = localArea;
                // Same hectare conversion as StrAreaAH, e.g. 50000 m2 gives "5.000 Ha.".
                string strAH = GetDimensionString(localArea / 10000, 3) + " Ha.";
                labelAreaTopogAH.Text = "m2     " + strAH;
            }
            
            if (localPerimeter != Double.PositiveInfinity)
            {
                editLocalPerimeter.Value = localPerimeter;                
            }
        }

        /// <summary>
        /// Converts the traverse and writes both point collections onto tgParcel. Area and
        /// perimeter are read from the wrapper only when more than three topographic points come
        /// back; otherwise the caller's values stay unchanged.
        /// </summary>
        private void CalculateLocalAreaAndPerimeter(CPTGParcel tgParcel, ref double area, ref double perimeter)
        {
            CPTopographicPointCollection geoPts = new CPTopographicPointCollection();
            tgParcel.Parcel.TraverseTopogPoints = tgParcel.ConvertToTopographical(ref geoPts);
            tgParcel.Parcel.TraverseGeodeticPoints = new CPTopographicPointCollection(geoPts);
            if (tgParcel.Parcel.TraverseTopogPoints.Count > 3)
            {
                area = tgParcel.TopographicArea;
                perimeter = tgParcel.TopographicPerimeter;
            }
        }

        /// <summary>
        /// Recomputes the boundary list from the wrapper's current projection. It keeps each row's
        /// type, owner, codes, registry and descriptive text by index from the current boundaries,
        /// so the new list must be at least as long as the old one. An empty result leaves the
        /// current boundaries in place. Either way the grid is refilled.
        /// </summary>
        public void UpdateBoundaryGrid()
        {
            CPBoundaryCollection newBounds = ReceivedTGParcel.GetBoundaryInfo();
            if (newBounds.Count > 0)
            {
                for (int i = 0; i < TheParcel.Boundaries.Count; i++)
                {
                    CPBoundary cp = TheParcel.Boundaries[i];

                    newBounds[i].BoundType = cp.BoundType;
                    newBounds[i].CodeSNCR = cp.CodeSNCR;
                    newBounds[i].Owner = cp.Owner;
                    newBounds[i].Registry = cp.Registry;
                    newBounds[i].CodeCNS = cp.CodeCNS;
                    newBounds[i].DescritiveText = cp.DescritiveText;

                }
                TheParcel.Boundaries = newBounds;
            }

            FillBoundariesGrid();
        }

        private void DlgGraphParcel_Load(object sender, EventArgs e)
        {
            // Binding uses the collection filled in the constructor; RetrieveStructure builds
            // default columns that the calls below then label, order, size and set to read-only or
            // editable.
            gridBoundaries.SetDataBinding(bounds, null);
            gridBoundaries.RetrieveStructure();

            gridBoundaries.SetTextColumn("StartPoint", LandLotStrings.StartPoint, 0, 70, true, false, EditType.NoEdit);
            gridBoundaries.SetTextColumn("EndPoint", LandLotStrings.EndPoint, 1, 70, true, false, EditType.NoEdit);
            Dictionary<BoundaryType, string> boundaryTypeNames = CPBoundary.GetBoundaryTypeNames();
            // Boundary type is chosen from a drop-down of the enum's display names; StartPoint,
            // EndPoint, AuxText and DistanceText are NoEdit, and the remaining columns are
            // free-text.
            gridBoundaries.SetDropDownListColumn("BoundType", LandLotStrings.BoundType, 2, 70, CPEnumHelper<BoundaryType>.DictionaryToObjects(boundaryTypeNames), true, false);
            gridBoundaries.SetTextColumn("AuxText", LandLotStrings.AuxText, 3, 100, true, true, EditType.NoEdit);
            gridBoundaries.SetTextColumn("DistanceText", LandLotStrings.DistanceText, 4, 100, true, true, EditType.NoEdit);
            gridBoundaries.SetTextColumn("Owner", LandLotStrings.Owner, 5, 150, true, false, EditType.TextBox);
            gridBoundaries.SetTextColumn("CodeSNCR", LandLotStrings.Code, 6, 60, true, false, EditType.TextBox);
            gridBoundaries.SetTextColumn("CodeCNS", LandLotStrings.CodeCNS, 7, 60, true, false, EditType.TextBox);
            gridBoundaries.SetTextColumn("Registry", LandLotStrings.Registry, 8, 60, true, false, EditType.TextBox);
            gridBoundaries.SetTextColumn("DescritiveText", LandLotStrings.Descriptive, 9, 100, true, false, EditType.TextBox);

            if (!CreatingParcel)
            {
                // Stored parcel data is copied into the controls only when editing an existing
                // parcel; a new parcel keeps the constructor's defaults.
                GraphParcelDataToDialog();
            }

            SettingsToDialog();

            // Filling the controls can raise change handlers; Changed is reset so only a confirmed
            // OK marks the dialog as changed.
            Changed = false;
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            // Controls are written into TheParcel and Settings before validation, so a rejected OK
            // still leaves the collected values on those objects.
            DialogToGraphParcelData();

            if (!ValidateGraphParcelData(false))
            {
                // btOk is declared with DialogResult.OK; resetting it to None keeps the form open
                // so the user can correct the field named in the message.
                DialogResult = DialogResult.None;
                return;
            }

            CreateLevels = checkCreateLayers.Checked;
            
            if (checkCreateFolders.Checked)
            {                
                // Folder creation runs only after validation, so the parcel name that may have
                // produced the default path is non-blank.
                CreateFolders();
            }

            Changed = true;
        }

        #region Dialog Transfer

        private void GraphParcelDataToDialog()
        {
            // Each tab is filled from its part of TheParcel; the georeference frame is filled
            // before the boundaries so the grid reflects the restored projection.
            SiteDataToDialog();
            OwnerDataToDialog();
            CertifierDataToDialog();
            TechnicianDataToDialog();
            GeoreferenceFrameDataToDialog();            
            BoundariesToDialog();

            comboSense.SelectedValue = TheParcel.Sense;
            comboLocalType.SelectedValue = TheParcel.StartPointPosition;
            // Selects the stored graphic start point instead of the first traverse point chosen in
            // the constructor.
            SetComboPoints(comboStartPoint, TheParcel.GraphStartPoint);

            editFolder.Text = TheParcel.FolderRoot;
        }

        private void SiteDataToDialog()
        {
            comboNatureOfService.SelectedValue = TheParcel.ServiceNature;

            editParcelName.Text = TheParcel.Name;

            comboSituation.SelectedValue = TheParcel.AreaSituation;
            
            comboAreaType.SelectedValue = TheParcel.AreaNature;

            editRegOfficeCode.Text = TheParcel.RegOfficeCode;

            comboMunicipality.SelectedValue = TheParcel.SiteLocation.Municipality;

            editLotName.Text = TheParcel.LotName;

            // -1 is the sentinel for "no lot number" and shows as an empty box; CollectSiteData
            // writes -1 back when the box is empty.
            if (TheParcel.LotNumber != -1)
            {
                editLotNumber.Value = TheParcel.LotNumber;
            }
            else
            {
                editLotNumber.Text = "";
            }

            comboSide.SelectedValue = TheParcel.SideInfo;
            
            editDistrict.Text = TheParcel.SiteLocation.District;

            editCircumscription.Text = TheParcel.SiteLocation.Circumscription;

            editLocation.Text = TheParcel.SiteLocation.StreetName;

            // The state is set through Text, while CollectSiteData reads it back from the selected
            // item's value, which PopulateBrazilStatesComboBox sets to the state name.
            comboState.Text = TheParcel.SiteLocation.State;

            editSNCRCode.Text = TheParcel.SNCRCode;

            editRegistryNumber.Text = TheParcel.RegisteringNumber;
        }

        private void OwnerDataToDialog()
        {
            editOwnerName.Text = TheParcel.Owner.Name;

            comboEntity.SelectedValue = TheParcel.Owner.EntityType;

            editOwnerCPF.Text = TheParcel.Owner.Cpf;

            editOwnerCNPJ.Text = TheParcel.Owner.Cnpj;

            editOwnerAddress.Text = TheParcel.Owner.Address.StreetName;

            editOwnerCity.Text = TheParcel.Owner.Address.Municipality;

            comboOwnerState.Text = TheParcel.Owner.Address.State;
        }

        public void CertifierDataToDialog()
        {
            editCertifierName.Text = TheParcel.Certifier.Name;

            editCertifierCode.Text = TheParcel.Certifier.Code;
        }

        private void TechnicianDataToDialog()
        {
            editTechnicianName.Text = TheParcel.Certifier.Techinician.Name;

            editTechnicianProfession.Text = TheParcel.Certifier.Techinician.Profession;

            editTechnicianCREA.Text = TheParcel.Certifier.Techinician.CREA;

            editTechnicianART.Text = TheParcel.Certifier.Techinician.ART;
        }

        public void GeoreferenceFrameDataToDialog()
        {
            SetComboDatum(TheParcel.GeoRefFrame.Datum);
            editCentralMeridian.SetValue(TheParcel.GeoRefFrame.CentralMeridian);
            // The enum's numeric value is used as the item index, which relies on
            // GetNSHemisphereList and GetEWHemisphereList listing items in enum order.
            comboNSHemisphere.SelectedIndex = (int)(TheParcel.GeoRefFrame.NSHemisphere);
            comboEWHemisphere.SelectedIndex = (int)(TheParcel.GeoRefFrame.EWHemisphere);

            // Define Ponto de amarração
            SetComboPoints(comboReferencePoint, TheParcel.GraphGeoReferencedPoint);
            
        }

        /// <summary>
        /// Matches each grid row to a parcel boundary by start and end point names and copies its
        /// attributes onto the row. Rows with no match keep their own values. Refetch and Refresh
        /// make the grid re-read and repaint the changed objects.
        /// </summary>
        private void BoundariesToDialog()
        {
            foreach (CPBoundary bnd in bounds)
            {
                // Seleciona divisa carregada do arquivo
                CPBoundary cp = TheParcel.Boundaries.FindByStartEnd(bnd.StartPoint, bnd.EndPoint);
                if (cp != null)
                {
                    // Caso carregou da plant mantem o tipo
                    // para plantas antigas
                    // Nesse caso o sistema não salvava nada em UserData
                    // Como default é do tipo outro mesmo
                    if (bnd.BoundType == 0)
                    {
                        bnd.BoundType = cp.BoundType;
                    }
                    
                    bnd.Owner = cp.Owner;
                    bnd.CodeSNCR = cp.CodeSNCR;
                    bnd.CodeCNS = cp.CodeCNS;
                    bnd.Registry = cp.Registry;
                    bnd.DescritiveText = cp.DescritiveText;
                }
            }

            gridBoundaries.Refetch();
            gridBoundaries.Refresh();
        }

        /// <summary>
        /// Copies the stored precision values, angle unit, descriptive model, templates and style
        /// names into the Precision tab. Names are matched against item text, so a name missing
        /// from the current design file leaves that combo unselected. A precision outside a
        /// NumericUpDown's Minimum/Maximum, which come from resources, throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void SettingsToDialog()
        {
            nUpDownCoordinatePrecision.Value = Settings.GeoRefUTMCoordPrecision;
            nUpDownGeodeticPrecision.Value = Settings.GeoRefGeodeticCoordPrecision;
            nUpDownAnglePrecision.Value = Settings.GeoRefAngleAziPrecision;
            nUpDownMeridConvPrecision.Value = Settings.GeoRefMeridianConvergencePrecision;
            nUpDownScaleFactor.Value = Settings.GeoRefScaleFactorPrecision;
            nUpDownAreaM2Precision.Value = Settings.GeoRefAreaM2Precision;
            nUpDownAreaHaPrecision.Value = Settings.GeoRefAreaHaPrecision;
            nUpDownLinearPrecision.Value = Settings.GeoRefLinearPrecision;
            nUpDownElevationPrecision.Value = Settings.GeoRefElevationPrecision;

            // Only the degree radio is set; CollectSettings treats any other state as grads.
            radioDegree.Checked = (Settings.AngUnit == AngularUnit.Degree);
            
            comboMetesBoundsType.SelectedValue = Settings.DescriptiveModel;
            SetComboBoxString(comboMetesBoundsTemplate, Settings.DescryptiveFile);

            SetComboBoxString(comboNeighborTextStyle, Settings.NeighborTextStyleName);
            SetComboBoxString(comboCartographicInfoTextStyle, Settings.CartographicInfoTextStyleName);
            SetComboBoxString(comboInfoFrameTextStyle, Settings.InfoFrameTextStyleName);
            SetComboBoxString(ComboAzimithDistanceTextStyle, Settings.AzimuthDistanceTextStyleName);
            SetComboBoxString(comboOrientationTextStyle, Settings.OrientationTextStyleName);

            SetComboBoxString(comboCartographicInfoElementTemplate, Settings.CartographicInfoElementTemplateName);
            SetComboBoxString(comboOrientationElementTemplate, Settings.OrientationElementTemplateName);
            SetComboBoxString(comboTableStyle, Settings.TableScaleStyleName);

            if (Settings.GeoRefAziPrecisionType == AziPrecisionType.Seconds)
            {
                radioTypeSeconds.Checked = true;
            }
            else
                if (Settings.GeoRefAziPrecisionType == AziPrecisionType.Minutes)
                {
                    radioTypeMinutes.Checked = true;
                }
                else
                    if (Settings.GeoRefAziPrecisionType == AziPrecisionType.Degree)
                    {
                        radioTypeDegrees.Checked = true;
                    }
        }
        #endregion

        #region Collects

        /// <summary>
        /// Order matters: CollectGeoreferenceFrameData must run before CollectGraphParcelData,
        /// which rebuilds the frame from the DatumName, CentralMeridian and hemispheres it stores.
        /// </summary>
        private void DialogToGraphParcelData()
        {
            CollectSiteData();
            CollectOwnerData();
            CollectCertifierData();
            CollectTechnicianData();
            CollectGeoreferenceFrameData();
            CollectBoundariesData();

            CollectGraphParcelData();
            CollectSettings();
        }

        private void CollectSiteData()
        {
            // Natureza do serviço
            if (comboNatureOfService.SelectedValue != null)
            {
                // SelectedValue is null when nothing is selected, and unboxing null to an enum
                // throws, so each enum combo is checked first and an empty combo leaves the
                // parcel's previous value.
                TheParcel.ServiceNature = (NatureOfService)comboNatureOfService.SelectedValue;
            }            

            TheParcel.Name = editParcelName.Text;

            if (comboSituation.SelectedValue != null)
            {
                TheParcel.AreaSituation = (SituationOfArea)comboSituation.SelectedValue;
            }           
            
            if (comboAreaType.SelectedValue != null)
            {
                TheParcel.AreaNature = (NatureOfArea)comboAreaType.SelectedValue;
            }            

            TheParcel.RegOfficeCode = editRegOfficeCode.Text;

            if (comboMunicipality.SelectedValue!=null)
            {
                TheParcel.SiteLocation.Municipality = (string)comboMunicipality.SelectedValue;
            }
            

            TheParcel.LotName = editLotName.Text;

            // The numeric box holds whole numbers (zero decimals, format "0"), e.g. "12" gives 12,
            // and empty text gives the -1 "none" sentinel.
            TheParcel.LotNumber = editLotNumber.Text.Length > 0 ? System.Convert.ToInt32(editLotNumber.Text) : -1;

            // Lado julgado e valor
            if (comboSide.SelectedValue!=null)
            {
                TheParcel.SideInfo = (WhatSide)comboSide.SelectedValue;
            }

            TheParcel.SiteLocation.District = editDistrict.Text;

            TheParcel.SiteLocation.Circumscription = editCircumscription.Text;

            TheParcel.SiteLocation.StreetName = editLocation.Text;

            // GetComboBoxValue returns "" when no state is selected.
            TheParcel.SiteLocation.State = GetComboBoxValue(comboState);

            TheParcel.SNCRCode = editSNCRCode.Text;

            TheParcel.RegisteringNumber = editRegistryNumber.Text;
        }

        private void CollectOwnerData()
        {
            TheParcel.Owner.Name = editOwnerName.Text;

            if (comboEntity.SelectedValue!=null)
            {
                TheParcel.Owner.EntityType = (TypeOfEntity)comboEntity.SelectedValue;
            }

            TheParcel.Owner.Cpf = editOwnerCPF.Text;

            TheParcel.Owner.Cnpj = editOwnerCNPJ.Text;

            TheParcel.Owner.Address.StreetName = editOwnerAddress.Text;

            TheParcel.Owner.Address.Municipality = editOwnerCity.Text;

            TheParcel.Owner.Address.State = GetComboBoxValue(comboOwnerState);
        }

        private void CollectCertifierData()
        {
            TheParcel.Certifier.Name = editCertifierName.Text;

            TheParcel.Certifier.Code = editCertifierCode.Text;
        }

        private void CollectTechnicianData()
        {
            TheParcel.Certifier.Techinician.Name = editTechnicianName.Text;

            TheParcel.Certifier.Techinician.Profession = editTechnicianProfession.Text;

            TheParcel.Certifier.Techinician.CREA = editTechnicianCREA.Text;

            TheParcel.Certifier.Techinician.ART = editTechnicianART.Text;
        }

        private void CollectGeoreferenceFrameData()
        {
            // The datum is stored by its display text, and CollectGraphParcelData looks it up by
            // that text against the datum names in the file.
            TheParcel.DatumName = GetComboBoxText(comboDatum);

            if (editCentralMeridian.Value.IsValid())
            {
                // The angle is made positive, converted to degrees and truncated to a whole
                // degree, e.g. -45.7° becomes 45. An invalid entry leaves the previous meridian.
                TheParcel.CentralMeridian = (int)CPAngle.RadianToDegree(Math.Abs(editCentralMeridian.Value.Radian));
            }
            
            if (comboNSHemisphere.SelectedItem!=null)
            {
                TheParcel.NSHemisphere = (Hemisphere)comboNSHemisphere.SelectedItem.Value;
            }
            
            if (comboEWHemisphere.SelectedItem!=null)
            {
                TheParcel.EWHemisphere = (EWHemisphere)comboEWHemisphere.SelectedItem.Value;
            }
        }

        private void CollectBoundariesData()
        {
            // A new collection built from the grid rows becomes the parcel's boundary list, so
            // later rebuilds of bounds don't replace it.
            TheParcel.Boundaries = new CPBoundaryCollection(bounds);
        }

        /// <summary>
        /// Rebuilds the georeference frame from the values just collected. It reloads the datum
        /// file and picks the datum whose Name equals TheParcel.DatumName; with no match the
        /// existing frame is kept and only its meridian and hemispheres are updated. The
        /// whole-degree meridian is turned back into a radian CPAngle.
        /// </summary>
        private void CollectGraphParcelData()
        {
            CPDatumCollection datumCollection = CPDatumCollection.Load(AppCfg.Instance.DatumFilePath);

            // Busca o datum escolhido
            for (int z = 0; z < datumCollection.Count; z++)
            {
                if (datumCollection[z].Name == TheParcel.DatumName)
                {
                    TheParcel.GeoRefFrame = new CPGeoReferenceFrame();
                    TheParcel.GeoRefFrame.Datum = datumCollection[z];

                    break;
                }
            }

            TheParcel.GeoRefFrame.CentralMeridian = new CPAngle(CPAngle.DegreeToRadian(TheParcel.CentralMeridian));
            TheParcel.GeoRefFrame.NSHemisphere = TheParcel.NSHemisphere;
            TheParcel.GeoRefFrame.EWHemisphere = TheParcel.EWHemisphere;
            
            // Start-point location type is stored from the combo, which always has items from
            // PopulatecomboLocalType.
            TheParcel.StartPointPosition = (StartPointLocationType)comboLocalType.SelectedValue;
            
        }

        private void CollectSettings()
        {
            // NumericUpDown.Value is decimal and is truncated to int for storage.
            Settings.GeoRefUTMCoordPrecision = (int)nUpDownCoordinatePrecision.Value;
            Settings.GeoRefGeodeticCoordPrecision = (int)nUpDownGeodeticPrecision.Value;
            Settings.GeoRefAngleAziPrecision = (int)nUpDownAnglePrecision.Value;
            Settings.GeoRefMeridianConvergencePrecision = (int)nUpDownMeridConvPrecision.Value;
            Settings.GeoRefScaleFactorPrecision = (int)nUpDownScaleFactor.Value;
            Settings.GeoRefAreaM2Precision = (int)nUpDownAreaM2Precision.Value;
            Settings.GeoRefAreaHaPrecision = (int)nUpDownAreaHaPrecision.Value;
            Settings.GeoRefLinearPrecision = (int)nUpDownLinearPrecision.Value;
            Settings.GeoRefElevationPrecision = (int)nUpDownElevationPrecision.Value;

            Settings.AngUnit = radioDegree.Checked ? AngularUnit.Degree : AngularUnit.Grade;

            Settings.DescriptiveModel = (MetesAndBoundsModelType)comboMetesBoundsType.SelectedValue;

            // Settings
            Settings.DescryptiveFile = comboMetesBoundsTemplate.Text;

            Settings.NeighborTextStyleName = comboNeighborTextStyle.Text;
            Settings.CartographicInfoTextStyleName = comboCartographicInfoTextStyle.Text;
            Settings.InfoFrameTextStyleName = comboInfoFrameTextStyle.Text;
            Settings.AzimuthDistanceTextStyleName = ComboAzimithDistanceTextStyle.Text;
            Settings.OrientationTextStyleName = comboOrientationTextStyle.Text;

            Settings.CartographicInfoElementTemplateName = comboCartographicInfoElementTemplate.Text;
            Settings.OrientationElementTemplateName = comboOrientationElementTemplate.Text;
            Settings.TableScaleStyleName = comboTableStyle.Text;
            // Degrees and Minutes are checked explicitly; any other state, including none checked,
            // is stored as Seconds.
            if (radioTypeDegrees.Checked)
            {
                Settings.GeoRefAziPrecisionType = AziPrecisionType.Degree;
            }
            else
                if (radioTypeMinutes.Checked)
                {
                    Settings.GeoRefAziPrecisionType = AziPrecisionType.Minutes;
                }
                else
                {
                    Settings.GeoRefAziPrecisionType = AziPrecisionType.Seconds;
                }
        }
        #endregion

        #region Other Methods

        /// <summary>
        /// Rebuilds the grid rows from TheParcel. The traverse and boundaries are first rotated so
        /// the point chosen in comboStartPoint comes first, then bounds is refilled in place, which
        /// keeps the grid binding made in Load.
        /// </summary>
        private void FillBoundariesGrid()
        {
            PutStartPointAtStart();
            PutStartPointAtBoundaryStart();

            bounds.Clear();

            foreach (CPBoundary bnd in TheParcel.Boundaries)
            {
                bounds.Add(bnd);
            }

            // Concerta texto de distância
            foreach (CPBoundary bnd in bounds)
            {
                // Boundary distance text carries CCLENGTH or LNLENGTH placeholders, which are
                // replaced by the localized curve-length and line-length labels for display.
                bnd.DistanceText = bnd.DistanceText.Replace("CCLENGTH", LandLotStrings.CurveLength);
                bnd.DistanceText = bnd.DistanceText.Replace("LNLENGTH", LandLotStrings.LineLength);
            }

            if (bounds.Count > 0)
            {
                // Skipped when there are no boundaries, so the grid is not refetched for an empty
                // list.
                BoundariesToDialog();
            }
        }

        /// <summary>
        /// Rotates the closed traverse, whose last point repeats the first, so the chosen point
        /// leads. With P1,P2,P3,P4,P1 and start P3 (idx 2), the first loop adds P3,P4, the second
        /// adds P1,P2,P3, giving P3,P4,P1,P2,P3. The old closing point is dropped and the new start
        /// is repeated at the end. Nothing changes when no point is selected or it is already
        /// first.
        /// </summary>
        private void PutStartPointAtStart()
        {
            CPTopographicPoint newStartPoint = (CPTopographicPoint)comboStartPoint.SelectedValue;

            if (newStartPoint == null || newStartPoint.Name == TheParcel.TraversePoints[0].Name)
            {
                return;
            }

            CPTopographicPointCollection pts = new CPTopographicPointCollection(TheParcel.TraversePoints);
            TheParcel.TraversePoints.Clear();
            int idx = 0;

            // Acha o indce do novo começo
            for (idx = 0; idx < pts.Count; idx++)
            {
                CPTopographicPoint pt = pts[idx];
                if (pt.Name == newStartPoint.Name)
                {
                    break;
                }
            }

            // Adiciona os da frente
            for (int i = idx; i < pts.Count - 1; i++)
            {
                // Stops before the last element, which is the old closing duplicate of the first
                // point.
                TheParcel.TraversePoints.Add(pts[i]);
            }

            // Adiciona os do comeo
            for (int i = 0; i <= idx; i++)
            {
                // Runs through idx inclusive so the new start point is repeated at the end to
                // close the traverse again.
                TheParcel.TraversePoints.Add(pts[i]);
            }
        }

        /// <summary>
        /// Rotates the boundary list, which has no repeated closing entry, so the boundary starting
        /// at the chosen point comes first. With A-B, B-C, C-A and start C (idx 2), the result is
        /// C-A, A-B, B-C. If no boundary starts at that point, idx ends at Count and the order is
        /// unchanged.
        /// </summary>
        private void PutStartPointAtBoundaryStart()
        {
            CPTopographicPoint newStartPoint = (CPTopographicPoint)comboStartPoint.SelectedValue;

            if (newStartPoint == null || newStartPoint.Name == TheParcel.Boundaries[0].StartPoint)
            {
                return;
            }

            CPBoundaryCollection boundaries = new CPBoundaryCollection(TheParcel.Boundaries);
            TheParcel.Boundaries.Clear();
            int idx = 0;

            // Acha o indce do novo começo
            for (idx = 0; idx < boundaries.Count; idx++)
            {
                if (boundaries[idx].StartPoint == newStartPoint.Name)
                {
                    break;
                }
            }

            // Adiciona os da frente
            for (int i = idx; i < boundaries.Count; i++)
            {
                TheParcel.Boundaries.Add(boundaries[i]);
            }

            // Adiciona os do comeo
            for (int i = 0; i < idx; i++)
            {
                TheParcel.Boundaries.Add(boundaries[i]);
            }
        }

        /// <summary>
        /// The item value is the state's name (its position in statesOfBrazil is the image index).
        /// SetBrazilStatesComboBox depends on the same enumeration order to turn a name back into an index.
        /// </summary>
        private void PopulateBrazilStatesComboBox(UIComboBox comboBox)
        {
            int i = 0;
            foreach (KeyValuePair<string, string> st in CPGraphParcel.statesOfBrazil)
            {
                comboBox.Items.Add(new UIComboBoxItem((object)st.Key, i));
                i++;
            }
        }

        private void PopulateComboDatum()
        {
            // Each item shows the datum name and holds the CPDatum as its value; SetComboDatum
            // compares those values by Name.
            List<DatumTag> datunList = DatumTag.GetDatumList(AppCfg.Instance.DatumFilePath);
            foreach (DatumTag h in datunList)
            {
                comboDatum.Items.Add(new UIComboBoxItem(h.DatumName, h.Datum));
            }
        }

        /// <summary>
        /// Selects the first item whose datum Name equals the given datum's; with no match the
        /// selection is unchanged.
        /// </summary>
        private void SetComboDatum(CPDatum datum)
        {
            foreach (UIComboBoxItem tag in comboDatum.Items)
            {
                if (((CPDatum)tag.Value).Name == datum.Name)
                {
                    comboDatum.SelectedItem = tag;
                    break;
                }

            }
        }

        private void PopulateComboHemisphere()
        {
            List<NSHemisphereTag> ps = NSHemisphereTag.GetNSHemisphereList();
            foreach (NSHemisphereTag h in ps)
            {
                comboNSHemisphere.Items.Add(new UIComboBoxItem(h.HemisphereName, h.Val));
            }
        }

        private void PopulateEWComboHemisphere()
        {
            List<EWHemisphereTag> ps = EWHemisphereTag.GetEWHemisphereList();
            foreach (EWHemisphereTag h in ps)
            {
                comboEWHemisphere.Items.Add(new UIComboBoxItem(h.HemisphereName, h.Val));
            }
        }

        private void PopulateComboSense()
        {
            Dictionary<ParcelSense, string> senses = GetParcelSenseNames();
            foreach (KeyValuePair<ParcelSense, string> s in senses)
            {
                comboSense.Items.Add(new UIComboBoxItem(s.Value, s.Key));
            }
        }

        private void PopulateComboNatureOfService()
        {
            Dictionary<NatureOfService, string> natureOfService = GetNatureOfServiceNames();
            foreach (KeyValuePair<NatureOfService, string> s in natureOfService)
            {
                comboNatureOfService.Items.Add(new UIComboBoxItem(s.Value, s.Key));
            }

        }        
        
        private void PopulateComboSituation()
        {
            Dictionary<SituationOfArea, string> situation = GetSituationOfAreaNames();
            foreach (KeyValuePair<SituationOfArea, string> s in situation)
            {
                comboSituation.Items.Add(new UIComboBoxItem(s.Value, s.Key));
            }

        }

        private void PopulateComboNatureOfArea()
        {
            Dictionary<NatureOfArea, string> area = GetNatureOfAreaNames();
            foreach (KeyValuePair<NatureOfArea, string> s in area)
            {
                comboAreaType.Items.Add(new UIComboBoxItem(s.Value, s.Key));
            }

        }

        private void PopulateComboSide()
        {
            Dictionary<WhatSide, string> natureOfService = GetWhatSideNames();
            foreach (KeyValuePair<WhatSide, string> s in natureOfService)
            {
                comboSide.Items.Add(new UIComboBoxItem(s.Value, s.Key));
            }

        }

        private void PopulateComboEntity()
        {
            Dictionary<TypeOfEntity, string> entities = GetEntityNames();
            foreach (KeyValuePair<TypeOfEntity, string> e in entities)
            {
                comboEntity.Items.Add(new UIComboBoxItem(e.Value, e.Key));
            }
        }

        private void PopulateComboMunicipality()
        {            
            // Each municipality name is both the item text and its value, so SelectedValue can be
            // cast to string in CollectSiteData.
            CPMunicipalities mCPMunicipalities = new CPMunicipalities();

            foreach (string mun in mCPMunicipalities.Municipalities)
            {
                comboMunicipality.Items.Add(new UIComboBoxItem(mun, mun));
            }          
        }
                
        private void PopulatecomboLocalType()
        {
            // The StartPointLocationType names, not boundary types, despite the method's name.
            Dictionary<StartPointLocationType, string> ds = GetBoundaryTypeNames();
            foreach (KeyValuePair<StartPointLocationType, string> s in ds)
            {
                comboLocalType.Items.Add(new UIComboBoxItem(s.Value, s.Key));
            }
        }

        /// <summary>
        /// The loop stops before the last traverse point because it repeats the first. Each entry
        /// is a new point object copied from the traverse with its geometric type set again; the
        /// combo value is that copy, and SetComboPoints and the start-point code match on its Name.
        /// Points of the two radial-survey geometric types are left out.
        /// </summary>
        private void PopulatePointsCombo(UIComboBox combo)
        {
            // Ultimo ponto repete o primeiro
            for (int i = 0; i < TheParcel.TraversePoints.Count() - 1; i++)
            {
                // Criando um novo ponto pois o nome é a combobox que realizada a 
                // edição

                CPTopographicPoint p = new CPTopographicPoint(TheParcel.TraversePoints[i])
                                       {
                                           Point =
                                           {
                                               GeometricType =
                                                   TheParcel.TraversePoints[i].Point.GeometricType
                                           }
                                       };
                if (p.Point.GeometricType != GeometricType.TPointFivePointsRadialSurvey &&
                    p.Point.GeometricType != GeometricType.TPointFourPointsRadialSurvey)
                {

                    combo.Items.Add(new UIComboBoxItem(p.Name, p));
                }
            }
        }        
        
        private void PopulatecomboMetesBoundsType()
        {
            // AttachmentII is the only model offered.
            comboMetesBoundsType.Items.Add(new UIComboBoxItem(LandLotStrings.AttachmentII, MetesAndBoundsModelType.AttachmentII));
        }

        private void PopulateComboTextStyleNames()
        {
            // Text styles come from MicroStation's active design file; with no active file every
            // text-style combo stays empty.
            Bentley.Interop.MicroStationDGN.Application app = Bentley.MicroStation.InteropServices.Utilities.ComApp;

            if (app.HasActiveDesignFile)
            {
                Bentley.Interop.MicroStationDGN.TextStyle[] arrayTStyles = Bentley.topoGRAPH.Support.TextStyleHelper.GetTextStyles(app.ActiveDesignFile);

                if (arrayTStyles != null && arrayTStyles.Length > 0)
                {
                    for (int i = 0; i < arrayTStyles.Length; i++)
                    {
                        // Text and value are both the style name; each of the five combos receives
                        // its own item object.
                        UIComboBoxItem item1 = new UIComboBoxItem(arrayTStyles[i].Name, arrayTStyles[i].Name);
                        comboNeighborTextStyle.Items.Add(item1);

                        UIComboBoxItem item2 = new UIComboBoxItem(arrayTStyles[i].Name, arrayTStyles[i].Name);
                        comboCartographicInfoTextStyle.Items.Add(item2);

                        UIComboBoxItem item3 = new UIComboBoxItem(arrayTStyles[i].Name, arrayTStyles[i].Name);
                        comboInfoFrameTextStyle.Items.Add(item3);

                        UIComboBoxItem item4 = new UIComboBoxItem(arrayTStyles[i].Name, arrayTStyles[i].Name);
                        ComboAzimithDistanceTextStyle.Items.Add(item4);

                        UIComboBoxItem item5 = new UIComboBoxItem(arrayTStyles[i].Name, arrayTStyles[i].Name);
                        comboOrientationTextStyle.Items.Add(item5);
                    }
                }
            }
        }

        private void PopulateComboElementTemplateNames()
        {
            Bentley.Interop.MicroStationDGN.Application app = Bentley.MicroStation.InteropServices.Utilities.ComApp;

            if (app.HasActiveDesignFile)
            {
                List<string> lstTemplateNames = null;

                // Template names are only read when a design file is active.
                lstTemplateNames = (List<string>)TGTemplateHelper.GetTGElementTemplates();

                if (lstTemplateNames != null && lstTemplateNames.Count > 0)
                {
                    for (int i = 0; i < lstTemplateNames.Count; i++)
                    {
                        string strTemplateName;
                        // The combo text carries the "topoGRAPH\" prefix, e.g. X becomes
                        // topoGRAPH\X; this prefixed text is what CollectSettings stores and
                        // SettingsToDialog matches.
                        strTemplateName = @"topoGRAPH\" + lstTemplateNames[i];

                        UIComboBoxItem item3 = new UIComboBoxItem(strTemplateName, strTemplateName);
                        comboCartographicInfoElementTemplate.Items.Add(item3);

                        UIComboBoxItem item4 = new UIComboBoxItem(strTemplateName, strTemplateName);
                        comboOrientationElementTemplate.Items.Add(item4);
                    }
                }
            }    
        }
        
        private void PopulateComboStyleNames()
        {
            List<CPStyle> items = CurrentDrawingDoc.Settings.DrawingSettings.StyleCollection.GetStyleCollection(StyleType.TableStyle);
            foreach (CPStyle item in items)
            {
                comboTableStyle.Items.Add(new UIComboBoxItem(item.Name, item.Name));                
            }
        }

        private void PopulateComboMetesAndBoundsTemplate()
        {
            // Lists the .rtf files in the configuration folder as descriptive-report templates;
            // items carry only their text.
            List<string> names = TGUtilities.GetFileNames(AppCfg.Instance.ConfigPath, "*.rtf");
            foreach (string name in names)
            {
                this.comboMetesBoundsTemplate.Items.Add(new UIComboBoxItem(name));
            }

        }


        /// <summary>
        /// Selects the first item whose point has the same Name as the given point; with no match
        /// the selection is unchanged. Every item value must be a CPTopographicPoint, which
        /// PopulatePointsCombo guarantees.
        /// </summary>
        private void SetComboPoints(UIComboBox combo, CPTopographicPoint point)
        {
            foreach (UIComboBoxItem item in combo.Items)
            {
                CPTopographicPoint combPoint = (CPTopographicPoint)item.Value;
                if (combPoint.Name == point.Name)
                {
                    combo.SelectedItem = item;
                    break;
                }
            }
        }

        /// <summary>
        /// Turns a state name into an item index by walking statesOfBrazil in the same order
        /// PopulateBrazilStatesComboBox used; an unknown name leaves the selection unchanged.
        /// </summary>
        public void SetBrazilStatesComboBox(UIComboBox combo, string stateName)
        {
            int i = 0;
            foreach (KeyValuePair<string, string> st in CPGraphParcel.statesOfBrazil)
            {
                if (st.Key == stateName)
                {
                    combo.SelectedIndex = i;
                    break;
                }

                ++i;
            }
        }

        /// <summary>
        /// Matches on displayed text, case-sensitively; no match leaves the current selection.
        /// </summary>
        private void SetComboBoxString(UIComboBox comboBox, string text)
        {
            foreach (UIComboBoxItem tag in comboBox.Items)
            {
                if (tag.Text == text)
                {
                    comboBox.SelectedItem = tag;
                    break;
                }
            }
        }
        

        /// <summary>
        /// Returns "" when nothing is selected; the selected value must be a string, as for the
        /// state combos.
        /// </summary>
        public string GetComboBoxValue(UIComboBox combo)
        {
            if (combo.SelectedItem != null)
            {
                return (string)combo.SelectedItem.Value;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Returns "" when nothing is selected, so DatumName can become empty and
        /// CollectGraphParcelData then keeps the previous frame.
        /// </summary>
        public string GetComboBoxText(UIComboBox combo)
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

        private void tabPageGeoreference_SelectedTabChanged(object sender, Janus.Windows.UI.Tab.TabEventArgs e)
        {

            // On leaving the Site tab with no folder set, a default root is built from the parcel
            // name, e.g. "Lote7" gives C:\Lote7\.
            if (e.PreviousPage == tabPageSite && TheParcel.FolderRoot.Length == 0)
            {
                editFolder.Text = @"C:\" + editParcelName.Text + @"\";
            }

            // Necessário pela estranha combobox
            if (tabPageGeoreference.SelectedTab == this.tabPageGeoRef)
            {
                // Focusing the meridian box and then the Cancel button passes focus through
                // editCentralMeridian, whose Leave handler re-projects the parcel and rebuilds the
                // boundaries.
                this.editCentralMeridian.Focus();
                this.btCancel.Focus();
            }
        }

        /// <summary>
        /// Display names for the sense combo, keyed by enum value, which becomes each item's value.
        /// </summary>
        static public Dictionary<ParcelSense, string> GetParcelSenseNames()
        {
            return new Dictionary<ParcelSense, string>
            {
                {ParcelSense.Clockwise, LandLotStrings.Clockwise},
                {ParcelSense.CounterClockwise, LandLotStrings.CounterClockwise}                
            };
        }
        static public Dictionary<StartPointLocationType, string> GetBoundaryTypeNames()
        {
            return new Dictionary<StartPointLocationType, string>
            {
                {StartPointLocationType.ChoosePoint, LandLotStrings.ChoosePoint},
                {StartPointLocationType.NorthernMost, LandLotStrings.NorthernMost},                
                {StartPointLocationType.EasternMost, LandLotStrings.EasternMost},
                {StartPointLocationType.SouthernMost, LandLotStrings.SouthernMost},
                {StartPointLocationType.WesternMost, LandLotStrings.WesternMost}
            };
        }

        /// <summary>
        /// NotDefined maps to an empty label, so an unset value shows a blank entry rather than no
        /// selection.
        /// </summary>
        static public Dictionary<NatureOfService, string> GetNatureOfServiceNames()
        {
            return new Dictionary<NatureOfService, string>
            {
                {NatureOfService.NotDefined, ""},
                {NatureOfService.Particular, LandLotStrings.Particular},
                {NatureOfService.PublicAdministration, LandLotStrings.PublicAdministration}
            };
        }

        static public Dictionary<SituationOfArea, string> GetSituationOfAreaNames()
        {
            return new Dictionary<SituationOfArea, string>
            {
                {SituationOfArea.NotDefined, ""},
                {SituationOfArea.Registered, LandLotStrings.Registered},
                {SituationOfArea.OwnedNotRegistered, LandLotStrings.OwnedNotRegistered},
                {SituationOfArea.NotOwned, LandLotStrings.NotOwned},
            };
        }

        static public Dictionary<NatureOfArea, string> GetNatureOfAreaNames()
        {
            return new Dictionary<NatureOfArea, string>
            {                
                {NatureOfArea.NotDefined, ""},
                {NatureOfArea.Settlement, LandLotStrings.Settlement},
                {NatureOfArea.Road, LandLotStrings.Road},
                {NatureOfArea.Railway, LandLotStrings.Railway},
                {NatureOfArea.PublicForest, LandLotStrings.PublicForest},
                {NatureOfArea.PublicTract, LandLotStrings.PublicTract},
                {NatureOfArea.Particular, LandLotStrings.Particular},
                {NatureOfArea.UrbanPerimeter, LandLotStrings.UrbanPerimeter},
                
                {NatureOfArea.IndianProperty, LandLotStrings.IndianProperty},
                {NatureOfArea.MarineProperty, LandLotStrings.MarineProperty},
                {NatureOfArea.MarginalTerrain, LandLotStrings.MarginalTerrain},
                {NatureOfArea.QuilombolaTerrain, LandLotStrings.QuilombolaTerrain},
                {NatureOfArea.ConservationUnit, LandLotStrings.ConservationUnit}                
            };
        }

        static public Dictionary<WhatSide, string> GetWhatSideNames()
        {
            return new Dictionary<WhatSide, string>
            {
                {WhatSide.None, ""},
                {WhatSide.Inside, LandLotStrings.Inside},
                {WhatSide.OutSide, LandLotStrings.Outside}
            };
        }

        static public Dictionary<TypeOfEntity, string> GetEntityNames()
        {
            return new Dictionary<TypeOfEntity, string>
            {
                {TypeOfEntity.NotDefined, ""},
                {TypeOfEntity.Individual, LandLotStrings.Individual},
                {TypeOfEntity.Legal, LandLotStrings.Legal}
            };
        }

        #endregion

        #region Event Handling Methods

        private void comboState_SelectedItemChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Every georeference control change follows the same two steps:
        /// SetTopographicalAreaPerimeter(true) reads the controls into TheParcel, re-projects and
        /// refreshes local area and perimeter, then UpdateBoundaryGrid recomputes boundaries under
        /// the new projection while keeping user-entered attributes.
        /// </summary>
        private void comboDatum_SelectedValueChanged(object sender, EventArgs e)
        {
            SetTopographicalAreaPerimeter(true);
            UpdateBoundaryGrid();
        }

        private void comboNSHemisphere_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetTopographicalAreaPerimeter(true);
            UpdateBoundaryGrid();
        }

        private void editCentralMeridian_TextChanged(object sender, EventArgs e)
        {
            // TextChanged fires on each keystroke, so the re-projection and boundary rebuild run
            // once per character typed.
            SetTopographicalAreaPerimeter(true);
            UpdateBoundaryGrid();
        }
        private void editCentralMeridian_Leave(object sender, EventArgs e)
        {
            SetTopographicalAreaPerimeter(true);
            UpdateBoundaryGrid();
        }

        private void comboEWHemisphere_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetTopographicalAreaPerimeter(true);
            UpdateBoundaryGrid();
        }

        /// <summary>
        /// Acts only when the chosen sense differs from the parcel's. Grid edits are saved into
        /// TheParcel.Boundaries first so the reversal keeps them; the traverse and then the
        /// boundaries are reversed, and the grid is refilled.
        /// </summary>
        private void comboSense_SelectedValueChanged(object sender, EventArgs e)
        {
            UIComboBoxItem senseItem = comboSense.SelectedItem;

            ParcelSense sense = (ParcelSense)senseItem.Value;

            if (sense != TheParcel.Sense)
            {                
                TheParcel.Boundaries = new CPBoundaryCollection(bounds);

                TheParcel.ChangeParcelSense();
                TheParcel.ChangeBoundariesSense();

                FillBoundariesGrid();
            }
        }

        private void comboStartPoint_SelectedValueChanged(object sender, EventArgs e)
        {
            // Grid edits are saved before bounds is cleared, because FillBoundariesGrid rebuilds
            // the rows from TheParcel.Boundaries after rotating them to the new start.
            TheParcel.Boundaries = new CPBoundaryCollection(bounds);
            
            bounds.Clear();
            
            FillBoundariesGrid();

            // After the rotation the chosen point is the traverse's first point, which becomes the
            // graphic start point.
            TheParcel.GraphStartPoint = TheParcel.TraversePoints[0];
        }

        private void comboLocalType_SelectedValueChanged(object sender, EventArgs e)
        {
            UIComboBoxItem localTypeItem = comboLocalType.SelectedItem;

            // The start point can be picked by hand only for ChoosePoint. Other location types
            // choose it through GetLocationTypePoint and select it in comboStartPoint, whose
            // handler reorders the traverse and boundaries.
            comboStartPoint.Enabled = false;

            StartPointLocationType localType = (StartPointLocationType)localTypeItem.Value;
            
            if (localType == StartPointLocationType.ChoosePoint)
            {
                comboStartPoint.Enabled = true;
                return;
            }

            SetComboPoints(comboStartPoint, TheParcel.GetLocationTypePoint(localType));
        }

        private void comboReferencePoint_SelectedValueChanged(object sender, EventArgs e)
        {
            // The selected value is the copied point built by PopulatePointsCombo, stored directly
            // as the tie point.
            TheParcel.GraphGeoReferencedPoint = (CPTopographicPoint)comboReferencePoint.SelectedValue;
        }

        private void comboMetesBoundsType_SelectedValueChanged(object sender, EventArgs e)
        {
            MetesAndBoundsModelType modeType = (MetesAndBoundsModelType)comboMetesBoundsType.SelectedValue;

            // The template combo is re-enabled for every model except AttachmentX, which disables
            // it and clears its text.
            comboMetesBoundsTemplate.Enabled = true;

            if (modeType == MetesAndBoundsModelType.AttachmentX)
            {
                comboMetesBoundsTemplate.Enabled = false;
                comboMetesBoundsTemplate.Text = "";
            }
        }

        private void comboEntity_SelectedValueChanged(object sender, EventArgs e)
        {
            TypeOfEntity entityType = (TypeOfEntity)comboEntity.SelectedValue;

            // Only one tax-id box is editable at a time: CNPJ for Legal, CPF for any other entity
            // type, including NotDefined.
            if (entityType == TypeOfEntity.Legal)
            {
                editOwnerCPF.Enabled = false;

                editOwnerCNPJ.Enabled = true;
            }
            else
            {
                editOwnerCPF.Enabled = true;

                editOwnerCNPJ.Enabled = false;
            }
        }

        private void editParcelName_TextChanged(object sender, EventArgs e)
        {
            // Each keystroke in the parcel name replaces the folder box with C:\<name>\, including
            // a folder picked earlier with the Choose button.
            editFolder.Text = @"C:\" + editParcelName.Text + @"\";
        }

        private void chooseButton_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog newFolderBrowserDialog = new FolderBrowserDialog();

            newFolderBrowserDialog.SelectedPath = TheParcel.FolderRoot;
            newFolderBrowserDialog.Description = CPGeoReferencingStringTable.InfoFolderRoot;
            newFolderBrowserDialog.ShowNewFolderButton = true;

            // Only a confirmed pick updates both TheParcel.FolderRoot and the folder box;
            // cancelling leaves both as they were.
            if (newFolderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                TheParcel.FolderRoot = newFolderBrowserDialog.SelectedPath;
                editFolder.Text = TheParcel.FolderRoot;
            }
        }
        
        private void CreateFolders()
        {
            // The folder box wins over the stored root whenever the root is empty or differs
            // ignoring case.
            if (TheParcel.FolderRoot.Length == 0 ||
                    !(String.Equals(TheParcel.FolderRoot, editFolder.Text, StringComparison.OrdinalIgnoreCase)))
            {
                    TheParcel.FolderRoot = editFolder.Text;                    
            }

            //ESTRUTURA DE DIRETORIOS            
            if (Directory.Exists(Path.Combine(Path.Combine(TheParcel.FolderRoot, LandLotStrings.Arquivos_GPS), LandLotStrings.Arquivos_Estacao_Total)))
            {
                // The GPS total-station folder is the last one created below, so its presence is
                // taken as a complete tree and nothing is created.
                return;
            }

            DirectoryInfo dir = null;

            // Controla o indice da mensagem, pois é possível escolher um drive não 
            // acessivel no error.
            int idxMsg = 0;
            try
            {
                Directory.CreateDirectory(TheParcel.FolderRoot);
                ++idxMsg;

                // Pasta Memoriais
                dir = new DirectoryInfo(TheParcel.FolderRoot);
                dir.CreateSubdirectory(LandLotStrings.Memoriais);
                ++idxMsg;

                // Pasta Plantas
                dir = new DirectoryInfo(TheParcel.FolderRoot);
                dir.CreateSubdirectory(LandLotStrings.Plantas);
                ++idxMsg;

                dir = new DirectoryInfo(TheParcel.FolderRoot);
                dir.CreateSubdirectory(LandLotStrings.Planilha_de_Resultados_e_Solucoes);
                ++idxMsg;

                dir = new DirectoryInfo(TheParcel.FolderRoot);
                DirectoryInfo dirCalcReports = dir.CreateSubdirectory(LandLotStrings.Relatorios_de_Calculo);
                ++idxMsg;

                dirCalcReports.CreateSubdirectory(LandLotStrings.Calculo_de_Area);
                ++idxMsg;
                dirCalcReports.CreateSubdirectory(LandLotStrings.Calculo_de_Poligonal);
                ++idxMsg;

                dir = new DirectoryInfo(TheParcel.FolderRoot);
                DirectoryInfo dirProReports = dir.CreateSubdirectory(LandLotStrings.Relatorios_de_processamento);
                ++idxMsg;

                dirProReports.CreateSubdirectory(LandLotStrings.Transporte_e_ajustamento);
                ++idxMsg;
                dirProReports.CreateSubdirectory(LandLotStrings.Levantamento_de_perimetro);
                ++idxMsg;

                // Criando sub diretórios de Dados GPS
                dir = new DirectoryInfo(TheParcel.FolderRoot);
                DirectoryInfo dirGPS = dir.CreateSubdirectory(LandLotStrings.Arquivos_GPS);
                ++idxMsg;

                DirectoryInfo dirRinex = dirGPS.CreateSubdirectory(LandLotStrings.Formato_Rinex);
                ++idxMsg;

                //INICIO -- Rinex Transporte de Coordenadas
                DirectoryInfo root = dirRinex.CreateSubdirectory(LandLotStrings.Transporte_de_Coordenadas);
                ++idxMsg;
                DirectoryInfo rootSGB = root.CreateSubdirectory(LandLotStrings.Arquivos_do_SGB);
                ++idxMsg;
                rootSGB.CreateSubdirectory(LandLotStrings.Base_1);
                ++idxMsg;
                rootSGB.CreateSubdirectory(LandLotStrings.Base_2);
                ++idxMsg;
                root.CreateSubdirectory(LandLotStrings.Arquivos_do_Vertice_de_Apoio);
                ++idxMsg;

                //INICIO -- Rinex Levantamento de perimetro
                DirectoryInfo root2 = dirRinex.CreateSubdirectory(LandLotStrings.Levantamento_de_perimetro);
                ++idxMsg;
                DirectoryInfo dia1 = root2.CreateSubdirectory(LandLotStrings.Dia_x1_mm_aa);
                ++idxMsg;
                dia1.CreateSubdirectory(LandLotStrings.Base);
                ++idxMsg;
                DirectoryInfo rover = dia1.CreateSubdirectory(LandLotStrings.Rover);
                ++idxMsg;
                rover.CreateSubdirectory(LandLotStrings.Equipamento_1);
                ++idxMsg;
                rover.CreateSubdirectory(LandLotStrings.Equipamento_2);
                ++idxMsg;
                DirectoryInfo dia2 = root2.CreateSubdirectory(LandLotStrings.Dia_x2_mm_aa);
                ++idxMsg;
                dia2.CreateSubdirectory(LandLotStrings.Base);
                ++idxMsg;
                DirectoryInfo rover1 = dia2.CreateSubdirectory(LandLotStrings.Rover);
                ++idxMsg;
                rover1.CreateSubdirectory(LandLotStrings.Equipamento_1);
                ++idxMsg;
                rover1.CreateSubdirectory(LandLotStrings.Equipamento_2);
                ++idxMsg;

                DirectoryInfo dirCSP = dirGPS.CreateSubdirectory(LandLotStrings.Formato_Nativo);
                ++idxMsg;

                //INICIO -- CSP Transporte de Coordenadas
                DirectoryInfo root1 = dirCSP.CreateSubdirectory(LandLotStrings.Transporte_de_Coordenadas);
                ++idxMsg;
                DirectoryInfo curDay = root1.CreateSubdirectory(LandLotStrings.Dia_x1_mm_aa);
                ++idxMsg;
                DirectoryInfo reference = curDay.CreateSubdirectory(LandLotStrings.Arquivos_de_Base);
                ++idxMsg;
                reference.CreateSubdirectory(LandLotStrings.Base_1);
                ++idxMsg;
                reference.CreateSubdirectory(LandLotStrings.Base_2);
                ++idxMsg;
                curDay.CreateSubdirectory(LandLotStrings.Arquivos_de_Rover);
                ++idxMsg;

                //INICIO -- CSP Levantamento de perimetro
                DirectoryInfo root3 = dirCSP.CreateSubdirectory(LandLotStrings.Levantamento_de_perimetro);
                ++idxMsg;
                DirectoryInfo dia11 = root3.CreateSubdirectory(LandLotStrings.Dia_x1_mm_aa);
                ++idxMsg;
                dia11.CreateSubdirectory(LandLotStrings.Base);
                ++idxMsg;
                DirectoryInfo rover11 = dia11.CreateSubdirectory(LandLotStrings.Rover);
                ++idxMsg;
                rover11.CreateSubdirectory(LandLotStrings.Equipamento_1);
                ++idxMsg;
                rover11.CreateSubdirectory(LandLotStrings.Equipamento_2);
                ++idxMsg;
                DirectoryInfo dia21 = root3.CreateSubdirectory(LandLotStrings.Dia_x2_mm_aa);
                ++idxMsg;
                dia21.CreateSubdirectory(LandLotStrings.Base);
                ++idxMsg;
                DirectoryInfo rover22 = dia21.CreateSubdirectory(LandLotStrings.Rover);
                ++idxMsg;
                rover22.CreateSubdirectory(LandLotStrings.Equipamento_1);
                ++idxMsg;
                rover22.CreateSubdirectory(LandLotStrings.Equipamento_2);
                ++idxMsg;

                dirGPS.CreateSubdirectory(LandLotStrings.Arquivos_Estacao_Total);
            }
            catch (Exception)
            {
                // idxMsg 0 means the root itself could not be created, so the root path is
                // reported. Otherwise the folder that failed is named. Any exception ends
                // creation, leaving the folders made so far, and the dialog still closes.
                if (idxMsg == 0)
                {
                    CPUserMessage.Show(String.Format(LandLotStrings.ErrorRootDirectory, TheParcel.FolderRoot), MessageType.Message);
                }
                else
                {
                    CPUserMessage.Show(String.Format(LandLotStrings.ErroFolderCreation, folderMessage[idxMsg]), MessageType.Message);  
                }
            }
        }

        #region CPF and CNPJ validation

        /// <summary>
        /// Valid input is replaced by its formatted form; invalid input only shows a message and
        /// keeps the typed text.
        /// </summary>
        private void editOwnerCPF_Leave(object sender, EventArgs e)
        {
            String formattedCpf = "";
            if (ValidateCPF(editOwnerCPF.Text, out formattedCpf))
            {
                editOwnerCPF.Text = formattedCpf;
            }
            else
            {
                CPUserMessage.Show(LandLotStrings.CPFIsInvalid, MessageType.Message);
            }
        }

        private void editOwnerCNPJ_Leave(object sender, EventArgs e)
        {
            String formatedCnpj = "";
            if (ValidateCNPJ(editOwnerCNPJ.Text, out formatedCnpj))
            {
                editOwnerCNPJ.Text = formatedCnpj;
            }
            else
            {
                CPUserMessage.Show(LandLotStrings.CNPJIsInvalid, MessageType.Message);
            }
        }

        /// <summary>
        /// Keeps only the digits of the input, so separators are ignored, and requires exactly
        /// eleven. Strings of one repeated digit from 1 to 9 are accepted and formatted without the
        /// check-digit test. Otherwise both check digits are computed and compared with the last
        /// two digits.
        /// </summary>
        static private bool ValidateCPF(String strCpf, out String formattedCpf)
        {
            String cpf = "";
            for (int i = 0; i < strCpf.Length; ++i)
            {
                if ((strCpf[i] >= '0') && (strCpf[i] <= '9'))
                {
                    cpf += strCpf[i];
                }
            }
            
            // 111.111.111-11 = 3 x 11 + 2 x 10 = 53 = 11 x 4 + 9  => 11 - 9
            // 222.222.222-22 = 6 x 11 + 4 x 10 = 66 = 11 x 6 + 0  => 0
            //
            // Regras:  999.999.999-99 eh um CPF válido logicamente porém a receita não valida.
            //
            if (cpf.Length != 11)
            {
                formattedCpf = "";
                return false;
            }
            
            if ((cpf == "11111111111") || (cpf == "22222222222") ||
                (cpf == "33333333333") || (cpf == "44444444444") ||
                (cpf == "55555555555") || (cpf == "66666666666") ||
                (cpf == "77777777777") || (cpf == "88888888888") ||
                (cpf == "99999999999"))
            {
                formattedCpf = FormatCpf(cpf);
                return true;

            }
            
            // Primeiro digito
            int soma = 0;
            // First check digit: digits 1–9 weighted 10 down to 2. For example, a sum of 162
            // leaves remainder 8, so the digit is 11 - 8 = 3. A remainder of 0 or 1 gives 0.
            for (int i = 0; i < 9; ++i)
            {
                int cpfDigit = cpf[i] - '0';
                soma = soma + (cpfDigit * (10 - i));

            }
            
            int aux = soma / 11;
            aux = aux * 11;
            soma = soma - aux;
            
            int primDigito = (soma < 2) ? 0 : 11 - soma;
            
            
            //Segundo digito
            soma = 0;
            // Second check digit: digits 1–9 weighted 11 down to 3, plus the first check digit
            // times 2, then the same remainder rule.
            for (int i = 0; i < 9; ++i)
            {
                int cpfDigit = cpf[i] - '0';
                soma = soma + (cpfDigit * (11 - i));
            }
            soma = soma + (primDigito * 2);
            
            aux = soma / 11;
            aux = aux * 11;
            soma = soma - aux;
            
            int segDigito = (soma < 2) ? 0 : 11 - soma;
            
            if ((primDigito == cpf[9] - '0') && (segDigito == cpf[10] - '0'))
            {
                formattedCpf = FormatCpf(cpf);
                return true;
            }
            else
            {
                formattedCpf = "";
                return false;
            }
        }

        static private String FormatCpf(String strCpf)
        {
            // Inserts a dash before the two check digits, e.g. 12345678909 becomes 123456789-09.
            String fmtCpf = strCpf.Insert(9, "-");
            return fmtCpf;
        }

        /// <summary>
        /// Keeps only digits. A 15-digit string with a leading 0 is cut to 14, and anything other
        /// than 14 digits fails. Two check digits are computed with weights that restart at 9 and
        /// compared with the last two digits; a valid number is returned formatted.
        /// </summary>
        private bool ValidateCNPJ(String strCnpj, out String formattedCnpj)
        {
            String cnpj = "";
            for (int i = 0; i < strCnpj.Length; ++i)
            {
                if ((strCnpj[i] >= '0') && (strCnpj[i] <= '9'))
                {
                    cnpj += strCnpj[i];
                }
            }

            if ((cnpj.Length == 15) && (cnpj[0] == '0'))
            {
                cnpj = cnpj.Substring(1, 14);
            }

            if (cnpj.Length != 14)
            {
                formattedCnpj = "";
                return false;
            }

            // Primeiro digito verificador
            int soma = 0;

            // First check digit weights: 5,4,3,2 for digits 1–4, then 9 down to 2 for digits 5–12.
            for (int i = 0; i < 4; ++i)
            {
                int cnpjDigit = cnpj[i] - '0';
                soma = soma + (cnpjDigit * (6 - (i + 1)));
            }

            for (int i = 0; i < 8; ++i)
            {
                int cnpjDigit = cnpj[i + 4] - '0';
                soma = soma + (cnpjDigit * (10 - (i + 1)));
            }

            // 11 minus the remainder, where results 10 and 11 (remainder 1 or 0) become 0, e.g. a
            // remainder of 4 gives 7.
            int aux1 = 11 - (soma % 11);
            int primDigitoVerificador = ((aux1 == 10) || (aux1 == 11)) ? 0 : aux1;


            // Segundo digito verificador
            soma = 0;

            // Second check digit weights: 6,5,4,3,2 for digits 1–5, then 9 down to 2 for digits
            // 6–13, so the first check digit is included.
            for (int i = 0; i < 5; ++i)
            {
                int cnpjDigit = cnpj[i] - '0';
                soma = soma + (cnpjDigit * (7 - (i + 1)));
            }

            for (int i = 0; i < 8; ++i)
            {
                int cnpjDigit = cnpj[i + 5] - '0';
                soma = soma + (cnpjDigit * (10 - (i + 1)));
            }

            aux1 = 11 - (soma % 11);
            int segDigitoVerificador = ((aux1 == 10) || (aux1 == 11)) ? 0 : aux1;


            if ((primDigitoVerificador == cnpj[12] - '0') && (segDigitoVerificador == cnpj[13] - '0'))
            {
                formattedCnpj = FormatCnpj(cnpj);
                return true;
            }
            else
            {
                formattedCnpj = "";
                return false;
            }

        }

        static private String FormatCnpj(String strCnpj)
        {
            // The dash goes in first at position 12 so that inserting "/" at 8 doesn't shift it,
            // e.g. 11222333000181 becomes 11222333/0001-81.
            String fmtCnpj = strCnpj.Insert(12, "-");
            fmtCnpj = fmtCnpj.Insert(8, "/");
            return fmtCnpj;
        }

        #endregion

        /// <summary>
        /// Valida os dados obrigatórios da parcela (nome e código do credenciado)
        /// </summary>
        private bool ValidateGraphParcelData(bool bComplet)
        {
            // A name of only spaces counts as missing.
            if (editParcelName.Text.Trim().Length == 0)
            {
                CPUserMessage.Show(LandLotStrings.ParcelIDNotInformed, MessageType.Message);
                return false;
            }

            // The trimmed certifier code must have 3 or 4 characters; the designer limits the box
            // to 4, so "12" or "   5" fail here.
            int lenCodCnr = editCertifierCode.Text.Trim().Length;
            if (lenCodCnr < 3 || lenCodCnr > 4)
            {
                CPUserMessage.Show(LandLotStrings.CertifierCodeLengthInvalid, MessageType.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds a format with nPrec zero decimals, e.g. 3 gives "{0:0.000}", and formats with a
        /// fresh NumberFormatInfo whose decimal separator is '.', so the result ignores the current
        /// culture, e.g. 2.5 gives "2.500".
        /// </summary>
        public string GetDimensionString(double value, int nPrec)
        {
            string format = "{0:0." + new string('0', nPrec) + "}";

            NumberFormatInfo nfi = new NumberFormatInfo();
            nfi.NumberDecimalSeparator = @".";

            return string.Format(nfi, format, value);
        }
        #endregion

        #endregion
    }
}
