using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
#if BentleyCivil
#else
using Bentley.Interop.MicroStationDGN;
using Bentley.MicroStation.InteropServices;
#endif

using SysaNix;
using TortaTix;
using TortaTix.General;
using TortaTix.GeoReferencing;
using TortaTix.Point;
using CPGraphic;
using CPGraphic.Document;
using CPGraphic.Document.Settings;


using Bentley.topoGRAPH.GeoReferencing;

using Janus.Windows.EditControls;

namespace Bentley.topoGRAPH.LotPlan
{
    public class TGLotsMetesBoundsCreation
    {
        #region "Class Properties"
        public CPGraphDoc CurrentDrawingDoc { get; set; }
        public int LotPlanIdx { get; set; }
        private List<int> lotList;
        private int blockIdx = -1;

        public CPLotPlanSettings LotPlanSettings
        {
            get 
            {
                return CurrentDrawingDoc.LotPlans[LotPlanIdx].LotPlanSettings;
            }
        }

        public string MetesAndBoundsModelTemplatePath
        {
            get
            {
                return AppCfg.Instance.ConfigPath + "\\" +LotPlanSettings.MetesBoundsTemplateFile + ".rtf"; 
            }
        }

        public string StrReadTemplate { get; set; }

        public CPLotPlan LotPlan
        {
            get;
            set;
        }
        #endregion

        #region "Constructor"
        public TGLotsMetesBoundsCreation(CPGraphDoc drawingDoc, int idxLotPlan,int idxBlock, List<int> listLot)
        {
            CurrentDrawingDoc = drawingDoc;
            LotPlan = drawingDoc.LotPlans[idxLotPlan];
            LotPlanIdx = idxLotPlan;
            blockIdx = idxBlock;
            lotList = listLot;

        }
        #endregion

        #region "Lot Plan General Data Export Methods"
        public void ExecuteMBCreation(ref UIProgressBar progressBar)
        {
            if (GetMetesAndBoundsModelTemplate())
            {
                string SaveToFolder = CurrentDrawingDoc.LotPlans[0].MetesAndBoundsPath;
                string lastChar = SaveToFolder.Substring(SaveToFolder.Length - 1, 1);
                if (lastChar != "\\")
                {
                    SaveToFolder += "\\";
                }

                if (!Directory.Exists(SaveToFolder))
                {
                    Directory.CreateDirectory(SaveToFolder);
                }

                progressBar.Minimum = 0;
                progressBar.Maximum = lotList.Count - 1;
                for (int count = 0; count < lotList.Count; count++)
                {
                    CPLot lot = LotPlan.Blocks[blockIdx].Lots[lotList[count]];
                    string newMBContent = CreateMetesAndBounds(lot);
                    try
                    {
                        string newMBFilePath = SaveToFolder + lot.Name + ".rtf";
                        using (StreamWriter newMetesAndBoundsFile = new StreamWriter(newMBFilePath, false, Encoding.Default))
                        {
                            newMetesAndBoundsFile.Write(newMBContent);
                        }
                    }
                    catch (Exception ex)
                    {
                        CPUserMessage.Show(ex.Message, MessageType.Error);
                        return;
                    }
                    //Updating the progressBar
                    progressBar.Value = count;
                }
                string strMessage = "";
                if (lotList.Count == 1)
                {
                    strMessage = LotPlanStrings.MBSingularCreatedInFolder + " " + SaveToFolder;
                }
                else if (lotList.Count > 1)
                {
                    strMessage = LotPlanStrings.MBPluralCreatedInFolder + " " + SaveToFolder;
                }
                else
                {
                    return;
                }
                CPUserMessage.Show(strMessage, MessageType.Message);
            }
        }
        #endregion
        
        #region "Methods for Manipulating Description File to Export"
        private bool GetMetesAndBoundsModelTemplate()
        {
            if (!System.IO.File.Exists(MetesAndBoundsModelTemplatePath))
            {
                CPUserMessage.Show( LotPlanStrings.TemplateFileNotFound, MessageType.Message);
                return false;
            }
            using (StreamReader sr = new StreamReader(MetesAndBoundsModelTemplatePath, System.Text.Encoding.Default))
            {
                StringBuilder stBld = new StringBuilder();
                string valor;
                while ((valor = sr.ReadLine()) != null)
                {
                    if (valor.Length > 0)
                        stBld.Append(valor);
                }
                StrReadTemplate = stBld.ToString();
            }
           
            return true;
        }
      
        private void FillBoundariesFromBoundaryElements(CPLot lot)
        {
            //Creates the boundaries with information from the Boundary Elements
            lot.Boundaries = new CPBoundaryCollection();
            for (int counterBoundElements = 0; counterBoundElements < lot.BoundaryElements.Count; counterBoundElements++)
            {
                CPBoundElement boundElement = lot.BoundaryElements[counterBoundElements];
                ModelReference ref1 = Utilities.ComApp.ActiveModelReference;
                long elementID = (long)boundElement.ElementID;
                Element leftBoundElement = ref1.GetElementByID(ref elementID);

                //Line Bound treatment
                if (leftBoundElement is LineElement)
                {
                    LineElement lineElement = leftBoundElement as LineElement;
                    List<Point3d> allVertex = lineElement.GetVertices().ToList<Point3d>();
                    // In the side's direction in the lot, which the element may run against.
                    if (boundElement.StartCP3DPoint.GetDistance(allVertex[allVertex.Count - 1].ToCPPoint3D()) < boundElement.StartCP3DPoint.GetDistance(allVertex[0].ToCPPoint3D()))
                        allVertex.Reverse();
                    //for line type segments, one boundary per segment will be created
                    for (int counterVertex = 1; counterVertex < allVertex.Count; counterVertex++)
                    {
                        CPPoint3D P1 = new CPPoint3D(allVertex[counterVertex - 1].X, allVertex[counterVertex - 1].Y, allVertex[counterVertex - 1].Z);
                        CPPoint3D P2 = new CPPoint3D(allVertex[counterVertex].X, allVertex[counterVertex].Y, allVertex[counterVertex].Z);
                        double distance = P1.GetDistance(P2);
                        CPAzimuth azimuth = new CPAzimuth(P1, P2);
                        string aziSt = string.Format("{0}", azimuth.ToString("D0"));
                        string distSt = string.Format("{0:0.###} m", distance);
                        CPBoundary bound = new CPBoundary("", "", BoundaryType.Azimuth, "", "", "", "", "", "", "");
                        bound.BoundType = BoundaryType.Azimuth;
                        CPPoint3D P1_2 = new CPPoint3D(allVertex[counterVertex - 1].X, allVertex[counterVertex - 1].Y, allVertex[counterVertex - 1].Z);
                        CPPoint3D P2_2 = new CPPoint3D(allVertex[counterVertex].X, allVertex[counterVertex].Y, allVertex[counterVertex].Z);
                        bound.StartPoint = TGUtilities.GetPointName(allVertex[counterVertex - 1]);
                        bound.Start = P1_2;
                        bound.EndPoint =TGUtilities.GetPointName( allVertex[counterVertex]);
                        bound.AuxText = aziSt;
                        bound.End = P2_2;
                        bound.DistanceText = distSt;
                        lot.Boundaries.Add(bound);
                    }
                }//End of Line Bond Treatement
                else if (leftBoundElement is ArcElement)
                {
                    ArcElement arcElement = leftBoundElement as ArcElement;
                    bool reversed = boundElement.StartCP3DPoint.GetDistance(arcElement.EndPoint.ToCPPoint3D()) < boundElement.StartCP3DPoint.GetDistance(arcElement.StartPoint.ToCPPoint3D());
                    Point3d arcStart = reversed ? arcElement.EndPoint : arcElement.StartPoint, arcEnd = reversed ? arcElement.StartPoint : arcElement.EndPoint;
                    CPBoundary bound = new CPBoundary("", "", BoundaryType.Azimuth, "", "", "", "", "", "", "");
                    string strRadius = TGUtilities.GetDimensionString(arcElement.PrimaryRadius, LotPlanSettings.LotPlanLinearPrecision);
                    string strLength = TGUtilities.GetDimensionString(arcElement.Length, LotPlanSettings.LotPlanLinearPrecision);
                    bound.StartPoint = TGUtilities.GetPointName(arcStart);
                    bound.Start = new CPPoint3D(arcStart.X, arcStart.Y, arcStart.Z);
                    bound.EndPoint = TGUtilities.GetPointName(arcEnd);
                    bound.AuxText = strRadius;
                    bound.End = new CPPoint3D(arcEnd.X, arcEnd.Y, arcEnd.Z);
                    bound.DistanceText = strLength;
                    bound.BoundType = BoundaryType.Arc;
                    lot.Boundaries.Add(bound);
                }
                else if (leftBoundElement is BsplineCurveElement)
                {
                    BsplineCurveElement bspElement = leftBoundElement as BsplineCurveElement;
                    InterpolationCurve iCurve = bspElement.ExtractInterpolationCurve();
                    if (iCurve != null)
                    {
                        List<Point3d> fitPoints = Enumerable.Range(0, iCurve.FitPointsCount).Select(iCurve.get_FitPoint).ToList();
                        if (boundElement.StartCP3DPoint.GetDistance(fitPoints[fitPoints.Count - 1].ToCPPoint3D()) < boundElement.StartCP3DPoint.GetDistance(fitPoints[0].ToCPPoint3D()))
                            fitPoints.Reverse();
                        for (int counterVertex = 1; counterVertex < iCurve.FitPointsCount; counterVertex++)
                        {

                            Point3d p1 = fitPoints[counterVertex - 1];
                            Point3d p2 = fitPoints[counterVertex];
                            CPPoint3D P1 = new CPPoint3D(p1.X, p1.Y, p1.Z);
                            CPPoint3D P2 = new CPPoint3D(p2.X, p2.Y, p2.Z);
                            double distance = P1.GetDistance(P2);
                            CPAzimuth azimuth = new CPAzimuth(P1, P2);
                            string aziSt = string.Format("{0}", azimuth.ToString("D0"));
                            string distSt = string.Format("{0:0.###} m", distance);

                            CPBoundary bound = new CPBoundary("", "", BoundaryType.Azimuth, "", "", "", "", "", "", "");
                            bound.BoundType = BoundaryType.Azimuth;
                            CPPoint3D P1_2 = new CPPoint3D(p1.X, p1.Y, p1.Z);
                            CPPoint3D P2_2 = new CPPoint3D(p2.X, p2.Y, p2.Z);
                            bound.StartPoint = TGUtilities.GetPointName(p1);
                            bound.Start = P1_2;
                            bound.EndPoint = TGUtilities.GetPointName(p2);
                            bound.AuxText = aziSt;
                            bound.End = P2_2;
                            bound.DistanceText = distSt;
                            lot.Boundaries.Add(bound);
                        }

                    }

                }
            }
        }
        
        private string CreateMetesAndBounds(CPLot lot)
        {
            //Creating the description file
            CultureInfo orignalCulture = Thread.CurrentThread.CurrentUICulture;
            CultureInfo changeCulture = new CultureInfo("pt-BR");
            Thread.CurrentThread.CurrentUICulture = changeCulture;
            string newMBContent = ExpandeTranslateTraverseDescription(lot);
            Thread.CurrentThread.CurrentUICulture = orignalCulture;
            return newMBContent;
        }

        private string ExpandeTranslateTraverseDescription(CPLot lot)
        {
            int idxIni = -1, idxEnd = -1;
            string descTemplateTranslated = "";

            string descFile = StrReadTemplate; 

            //Fill the lot boundaries with informations from Lot's Boundary Elements
            FillBoundariesFromBoundaryElements(lot);
            
            idxIni = descFile.IndexOf("&:");

            if (idxIni == -1)
                return descTemplateTranslated;

            idxEnd = descFile.IndexOf("&;", idxIni + 1);

            if (idxEnd == -1)
                return descTemplateTranslated;

            //Select the data of the original 
            string strInit = descFile.Substring(0, idxIni);

            string strLotInitTrans = TranslateLotVariables(lot, strInit);

            int length = descFile.Length - idxEnd - 2;
            string strEnd = descFile.Substring(descFile.Length - length, length);

            string strLotEndTrans = TranslateLotVariables(lot, strEnd);

            string strLine = descFile.Substring(idxIni + 2, idxEnd - idxIni - 2);

            string strBoundsTrans = "";

            int idxAuxIni = -1;
            int idxAuxEnd = -1;

            //Iterates all boundaries of the parcell
            for (int counterBoundary = 0; counterBoundary < lot.Boundaries.Count; counterBoundary++)
            {
                string strBoundLine = strLine;
                //parse the line and verify if there is some auxiliary descriptions
                string strAux = "";
                idxAuxIni = strLine.IndexOf("&(");
                if (idxAuxIni != -1)
                {
                    idxAuxEnd = strLine.IndexOf("&)");
                    if (idxAuxEnd != -1)
                    {
                        strAux = strLine.Substring(idxAuxIni + 2, idxAuxEnd - idxAuxIni - 2);
                    }
                }
                //if there is, verify what we will put there
                if (strAux.Length > 0)
                {
                    string strLineIni = strLine.Substring(0, idxAuxIni);
                    length = strLine.Length - idxAuxEnd - 2;
                    string strLineEnd = strLine.Substring(strLine.Length - length, length);

                    StringBuilder sb = new StringBuilder(strAux);
                    sb.Replace("&%&!", "§");
                    string[] strLines = sb.ToString().Split('§');
                    string strInsert = "";
                    if (lot.Boundaries[counterBoundary].BoundType == BoundaryType.Arc)
                        strInsert = strLines[1];
                    else
                        strInsert = strLines[0];

                    strBoundLine = strLineIni + strInsert + strLineEnd;
                }
                //Translate the bounds defined in the description-mode
                string strBoundTrans = TranslateBoundVariables(strBoundLine, lot.Boundaries[counterBoundary]);
                strBoundsTrans += strBoundTrans;
            }

            descTemplateTranslated = strLotInitTrans + strBoundsTrans + strLotEndTrans;

            return descTemplateTranslated;
        }

        private string TranslateLotVariables(CPLot lot, string strText)
        {
            for (int IniIndex = strText.IndexOf('&'); IniIndex != -1; IniIndex = strText.IndexOf('&', IniIndex))
            {
                if ((IniIndex != -1) && (strText[IniIndex + 1] == ' '))
                    IniIndex = strText.IndexOf('&', IniIndex + 1);
                int FinIndex = strText.IndexOf('&', IniIndex + 1);
                if ((FinIndex != -1) && (strText[FinIndex - 1] == ' ') && (strText[FinIndex + 1] == ' '))
                    FinIndex = strText.IndexOf('&', FinIndex + 1);
                if ((IniIndex == -1) || (FinIndex == -1)) 
                    break;

                string strVariableAndDelimiter = strText.Substring(IniIndex, FinIndex - IniIndex + 1);
                string strValue = GetLotVariableValue(lot, strVariableAndDelimiter);
                strText = strText.Replace(strVariableAndDelimiter, strValue);
            }
            return strText;
        }
            
        private string TranslateBoundVariables(string strText,CPBoundary boundInfo, TortaTix.Surveying.GeoDatum.CPDatumClass datumClass = null, bool bReticence = true)
        {
            int IniIndex = strText.IndexOf('&');
            while (IniIndex != -1)
            {
                if ((IniIndex != -1) && (strText[IniIndex + 1] == ' '))
                    IniIndex = strText.IndexOf('&', IniIndex + 1);
                int FinIndex = strText.IndexOf('&', IniIndex + 1);
                if ((FinIndex != -1) && (strText[FinIndex - 1] == ' ') && (strText[FinIndex + 1] == ' '))
                    FinIndex = strText.IndexOf('&', FinIndex + 1);
                if ((IniIndex == -1) || (FinIndex == -1)) break;

                string strVariableAndDelimiter = strText.Substring(IniIndex, FinIndex - IniIndex + 1);
                string strValue = GetBoundsVariableValue(strVariableAndDelimiter, boundInfo, datumClass);
                if ((!bReticence) && (strValue == ".......")) strValue = "       ";
                strText = strText.Replace(strVariableAndDelimiter, strValue);
                int delta = strValue.Length - strVariableAndDelimiter.Length;
                FinIndex = FinIndex + delta;
                IniIndex = strText.IndexOf('&', FinIndex + 1);
            }
            return strText;
        }

        private string GetLotVariableValue(CPLot lot, string variable)
        {
            string strValue = "";
            if (string.Equals(variable, GeoRefVariablesStrings.varParcelName, StringComparison.OrdinalIgnoreCase))
                strValue = LotPlan.PropertyName.Trim();
            else if (string.Equals(variable,  GeoRefVariablesStrings.varOwner, StringComparison.OrdinalIgnoreCase))
                strValue = lot.Proprietary.Trim();
            else if (string.Equals(variable,  GeoRefVariablesStrings.varAreaM2, StringComparison.OrdinalIgnoreCase))
                strValue = TGUtilities.GetFormatedM2Area(lot.Area,LotPlanSettings.LotPlanAreaM2Precision);
            else if (string.Equals(variable, GeoRefVariablesStrings.varAreaHa, StringComparison.OrdinalIgnoreCase))
            {
            }
            else if (string.Equals(variable, GeoRefVariablesStrings.varMunicipality, StringComparison.OrdinalIgnoreCase))
            {
                strValue = LotPlan.Location.Municipality.Trim();
            }
            else if (string.Equals(variable, GeoRefVariablesStrings.varState, StringComparison.OrdinalIgnoreCase))
            {
                strValue = CPUtils.statesOfBrazil[LotPlan.Location.State.Trim()];
            }
            else if (string.Equals(variable, GeoRefVariablesStrings.varPerimeter, StringComparison.OrdinalIgnoreCase))
                strValue = TGUtilities.GetDimensionString(lot.Perimeter, LotPlanSettings.LotPlanLinearPrecision);   
            else if (string.Equals(variable, GeoRefVariablesStrings.varDatum, StringComparison.OrdinalIgnoreCase))
                strValue = LotPlanSettings.DatumName.Trim();            
            else if (string.Equals(variable, GeoRefVariablesStrings.varCentralMeridian, StringComparison.OrdinalIgnoreCase))
                strValue = LotPlanSettings.StrCentralMeridian.Trim();     
            else if (string.Equals(variable, GeoRefVariablesStrings.varIniVertex, StringComparison.OrdinalIgnoreCase))
            {
                strValue = GetFirstVertex(lot);
            }
            else if (string.Equals(variable, GeoRefVariablesStrings.varIniNorth, StringComparison.OrdinalIgnoreCase))
            {
                strValue = GetFirstVertexNorthing(lot);
            }
            else if (string.Equals(variable, GeoRefVariablesStrings.varIniEast, StringComparison.OrdinalIgnoreCase))
            {
                strValue = GetFirstVertexEasting(lot);
            }
            else if (string.Equals(variable, GeoRefVariablesStrings.varIniNeighbor, StringComparison.OrdinalIgnoreCase))
            {
            }
            else if (string.Equals(variable, GeoRefVariablesStrings.varMunicipalityFU, StringComparison.OrdinalIgnoreCase))
            {

                strValue = LotPlan.Location.Municipality.Trim(); 
                if (strValue.Length > 0)
                    strValue += " - " + CPUtils.statesOfBrazil[LotPlan.Location.State.Trim()];
            }
            else if (string.Equals(variable, GeoRefVariablesStrings.varLongDate, StringComparison.OrdinalIgnoreCase))
            {
                DateTime date = DateTime.Now;
                CultureInfo culture = new CultureInfo("pt-BR");
                System.Globalization.DateTimeFormatInfo info = culture.DateTimeFormat;
                string month = culture.TextInfo.ToTitleCase(info.GetMonthName(date.Month));
                strValue = date.Day + " de " + month + " de " + date.Year;
            
            }
            else if (string.Equals(variable, GeoRefVariablesStrings.varLotLotPlan, StringComparison.OrdinalIgnoreCase))
            {
                strValue =  LotPlan.Name.Trim();
            }
            else if (string.Equals(variable, GeoRefVariablesStrings.varLotLot, StringComparison.OrdinalIgnoreCase))
            {
                strValue =  lot.Name.Trim();
            }
            else if (string.Equals(variable, GeoRefVariablesStrings.varLotDeduction, StringComparison.OrdinalIgnoreCase))
            {
                strValue = TGUtilities.GetFormatedM2Area(lot.DeductionArea, LotPlanSettings.LotPlanAreaM2Precision);
            }

            if (strValue.Length == 0)
                strValue = ".......";
            
            return strValue;
        }
        
        string GetFirstVertex(CPLot lot)
        {
            return TGUtilities.GetPointName(lot.BoundaryElements[0].StartCP3DPoint);
        }

        string GetFirstVertexNorthing(CPLot lot)
        {
            return TGUtilities.GetFormattedUTMCoord(lot.Boundaries[0].Start.Y, LotPlanSettings.LotPlanCoordPrecision);
        }

        string GetFirstVertexEasting(CPLot lot)
        {
            return TGUtilities.GetFormattedUTMCoord(lot.Boundaries[0].Start.X, LotPlanSettings.LotPlanCoordPrecision);
        }

        string GetBoundsVariableValue(string variable, CPBoundary boundInfo, TortaTix.Surveying.GeoDatum.CPDatumClass datumClass = null)
        {
            string strValue = "";
            if (string.Equals(variable,  GeoRefVariablesStrings.varInitialVertex, StringComparison.OrdinalIgnoreCase))  //this will be the First Vertex
                strValue = boundInfo.StartPoint.Trim();
            else if (string.Equals(variable, GeoRefVariablesStrings.varVertex, StringComparison.OrdinalIgnoreCase))         //this will be each boundary's vertex
                strValue = boundInfo.EndPoint.Trim();
            else if (string.Equals(variable, GeoRefVariablesStrings.varAzimuth, StringComparison.OrdinalIgnoreCase))
                strValue = TGUtilities.GetFormattedAzimuth(boundInfo.GetAzimuth(),(AziPrecisionType)LotPlanSettings.LotPlanAziAnglePrecision);
            else if (string.Equals(variable, GeoRefVariablesStrings.varDistance, StringComparison.OrdinalIgnoreCase))
                strValue = TGUtilities.GetFormattedDistance(boundInfo.GetDistance(),LotPlanSettings.LotPlanLinearPrecision);
            else if (string.Equals(variable,  GeoRefVariablesStrings.varCurveLength, StringComparison.OrdinalIgnoreCase))
                strValue = boundInfo.DistanceText;
            else if (string.Equals(variable, GeoRefVariablesStrings.varCurveRadius, StringComparison.OrdinalIgnoreCase))
                strValue = boundInfo.AuxText;
            else if (string.Equals(variable,  GeoRefVariablesStrings.varType, StringComparison.OrdinalIgnoreCase))
                strValue = boundInfo.GetBoundTypeString();
            else if (string.Equals(variable, GeoRefVariablesStrings.varNeighbor, StringComparison.OrdinalIgnoreCase))
                strValue = boundInfo.Owner;
            else if (string.Equals(variable, GeoRefVariablesStrings.varNeighborCode, StringComparison.OrdinalIgnoreCase))
            {
            }
            else if (string.Equals(variable, GeoRefVariablesStrings.varNorthing, StringComparison.OrdinalIgnoreCase))
                strValue = TGUtilities.GetFormattedUTMCoord(boundInfo.GetEndCoordinate('N'),LotPlanSettings.LotPlanCoordPrecision);
            else if (string.Equals(variable,  GeoRefVariablesStrings.varEasting, StringComparison.OrdinalIgnoreCase))
                strValue = TGUtilities.GetFormattedUTMCoord(boundInfo.GetEndCoordinate('E'),LotPlanSettings.LotPlanCoordPrecision);
            else if (string.Equals(variable, GeoRefVariablesStrings.varLatitude, StringComparison.OrdinalIgnoreCase))
                strValue = TGUtilities.GetFormattedGeodeticCoord(boundInfo.GetGeodetic(datumClass, 'E'),'E',LotPlanSettings.LotPlanGeodeticCoordPrecision);
            else if (string.Equals(variable, GeoRefVariablesStrings.varLongitude, StringComparison.OrdinalIgnoreCase))
                strValue = TGUtilities.GetFormattedGeodeticCoord(boundInfo.GetGeodetic(datumClass, 'N'), 'N',LotPlanSettings.LotPlanGeodeticCoordPrecision);
            else if (variable == "&K&")
                strValue = "&K&";
            else if (variable == "&L&")
                strValue = boundInfo.StartPoint.Trim();
            else if (variable == "&M&")
                strValue = TGUtilities.GetFormattedGeodeticCoord1(boundInfo.GetGeodetic(datumClass, 'N'),'N',LotPlanSettings.LotPlanGeodeticCoordPrecision);
            else if (variable == "&O&")
                strValue = TGUtilities.GetFormattedGeodeticCoord1(boundInfo.GetGeodetic(datumClass, 'E'),'E',LotPlanSettings.LotPlanGeodeticCoordPrecision);
            else if (variable == "&T&")
                strValue = boundInfo.CodeSNCR;
            else if (variable == "&W&")
                strValue = boundInfo.Owner; //Borders Neighbors

            if (strValue.Length == 0)
                strValue = ".......";
            
            return strValue;


        }
        #endregion
    }
}
