/*
 * Turns a text survey file into survey field-book documents for the current project. MedToDocument
 * drives the work: ReadFile loads the file as a list of lines, splitting any line at its first
 * '@'. TranslateMedToFieldBook then walks that list as records keyed by their first character. '@'
 * records open a field book, '#' records confirm the job through a dialog and start a session
 * through CreateSurveySession, and '&' records add stations and sightings whose angles go through
 * ParseAngle. The current book, session, station, point, equipment type, angular unit and distance
 * divisor are kept in properties, so each record builds on state left by the ones before it, and
 * ErrorCode reports how the last step ended.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using TortaTix;
using TortaTix.General;
using TortaTix.Surveying;
using CPGraphic.Document;
using Bentley.topoGRAPH.Dialogs.Surveying;
using System.Windows.Forms;
using SysaNix;
using CPEngineControl;

using Bentley.topoGRAPH.Dialogs.Surveying.Import;
using Bentley.topoGRAPH.Support;

namespace Bentley.topoGRAPH.Dialogs.Surveying.Import
{
    public class CPImportMedFile
    {
        /// <summary>
        /// Handed unchanged to the field-book dialog together with surveyPath; this class does not
        /// read the list itself.
        /// </summary>
        private List<string> existingNames;

        /// <summary>
        /// ErrorCode values set here: Sucess after a good read or translation, NotExist for a
        /// missing file, Empty when no lines are read, DoNotOpen when the reader is null, Invalid
        /// when no line starts with character 5, NoHeader for an '&amp;' record before any session,
        /// and Unknown when translation throws.
        /// </summary>
        public enum Error
        {
            Sucess,        
            Unknown,       
            NotExist,      
            Empty,         
            DoNotOpen,     
            Invalid,       
            NoHeader,      
        };

        private string surveyPath = "";

        private CPProjectDoc CurrentProjectDoc { get; set; }
        public Error ErrorCode { get; set; }
        public string JobName { get; set; }
        public CPEquipment Equipment { get; set; } 
        public string MedFilePath { get; set; }
        public GraphDocType DocType { get; set; }
        /// <summary>
        /// Every '@' record adds a field book here, and cancelling the following '#' dialog removes
        /// that book again.
        /// </summary>
        public List<CPGraphDocSurveyFieldBook> DocArray { get; set; }
        public CPGraphDocSurveyFieldBook FieldbookDoc { get; set; }
        /// <summary>
        /// ActualSession, ActualStation and the two Actual point properties act as the cursor into
        /// the structure being built: each record is applied to whatever these hold when it is
        /// read.
        /// </summary>
        public CPSurveySession ActualSession { get; set; }
        public CPSurveyStation ActualStation { get; set; }
        public CPSurveySightedPointTS ActualTSPoint { get; set; }
        public CPSurveySightedPointTach ActualTachPoint { get; set; }
        /// <summary>
        /// Set per session from the header's equipment code; it decides whether sightings become
        /// total-station points or tacheometer points.
        /// </summary>
        public EquipmentType EquipmentType { get; set; }
        public SightType pointType { get; set; } 
        /// <summary>
        /// Set from each session header and read by ParseAngle, so a header must come before the
        /// angle records it governs.
        /// </summary>
        public AngularUnit AngularUnit { get; set; }
        /// <summary>
        /// Divides slope and horizontal distances; a '§' record sets it to 10 raised to its digits,
        /// otherwise it stays at 1000.
        /// </summary>
        public double DivisorPrecision { get; set; } 

        /// <summary>
        /// Fixes the decimal separator to '.', so heights and distances parse the same way whatever
        /// the current culture is.
        /// </summary>
        public System.Globalization.NumberFormatInfo doubleFormatProvider = new System.Globalization.NumberFormatInfo();

        /// <summary>
        /// Replaced from the equipment file at every '@' record; CreateSurveySession looks
        /// equipment up in it and may add to it and save it back.
        /// </summary>
        private CPEquipmentCollection equipmentList = new CPEquipmentCollection();

        #region Construtores
        /// <summary>
        /// Unlike the public constructor, this one also sets AngularUnit to Degree.
        /// </summary>
        private CPImportMedFile()
        {
            CurrentProjectDoc = null;
            ErrorCode = Error.Sucess;
            MedFilePath = "";
            DocType = GraphDocType.SurveyingFieldBook;
            DocArray = new List<CPGraphDocSurveyFieldBook>();
            FieldbookDoc = null;
            ActualSession = null;
            ActualStation = null;
            ActualTSPoint = null;
            ActualTachPoint = null;
            EquipmentType = EquipmentType.TotalStation;
            AngularUnit = AngularUnit.Degree;
            DivisorPrecision = 1000;
            doubleFormatProvider.NumberDecimalSeparator = ".";
        }

        /// <summary>
        /// strFileName is the file to import, and surveyPath and existingNames go to the field-book
        /// dialog. Nothing is read until MedToDocument or ReadFile is called.
        /// </summary>
        public CPImportMedFile(CPProjectDoc current, string strFileName, string surveyPath, List<string> existingNames)
        {
            this.surveyPath = surveyPath;
            this.existingNames = existingNames;
            CurrentProjectDoc = current;
            ErrorCode = Error.Sucess;
            MedFilePath = strFileName;
            DocType = GraphDocType.SurveyingFieldBook;
            DocArray = new List<CPGraphDocSurveyFieldBook>();
            FieldbookDoc = null;
            ActualSession = null;
            ActualStation = null;
            ActualTSPoint = null;
            ActualTachPoint = null;
            EquipmentType = EquipmentType.TotalStation; 
            DivisorPrecision = 1000;
            doubleFormatProvider.NumberDecimalSeparator = ".";
        }
        #endregion

        #region Ler Arquivo
        /// <summary>
        /// Returns every line of the file, but a line holding '@' is split in two: 'abc@def' gives
        /// 'abc@' and 'def', so the text after the '@' becomes its own entry. Returns null with
        /// NotExist or Empty in those cases. On an exception it writes the message to the console
        /// and returns null, leaving ErrorCode as it was.
        /// </summary>
        public List<string> ReadFile()
        {
            if (!File.Exists(MedFilePath))
            {
                ErrorCode = Error.NotExist;
                return null;
            }   

            // Cleared before reading, so books from an earlier import are dropped.
            DocArray = new List<CPGraphDocSurveyFieldBook>();

            List<string> midArray = new List<string>();

            
            StreamReader objReader = null;
            try
            {
                // File.OpenText reads the file as UTF-8 text.
                objReader = File.OpenText(MedFilePath);
                if (objReader == null)
                {
                    ErrorCode = Error.DoNotOpen;
                    return null;
                }

                string sLine = "";

                while ((sLine = objReader.ReadLine()) != null)
                {

                    // Only the first '@' splits the line; the right-hand part keeps any later '@'
                    // characters.
                    if (sLine.Contains('@'))
                    {
                        int atPosition      = sLine.IndexOf('@');
                        string leftChar     = sLine.Substring(0, atPosition + 1);
                        string rightChar    = sLine.Substring(atPosition + 1, (sLine.Length) - atPosition - 1);
                        midArray.Add(leftChar);
                        midArray.Add(rightChar);
                    }
                    else
                    {
                        midArray.Add(sLine);
                    }
                }

                // Blank lines still count, so a file made only of empty lines returns a list, and
                // translation then reports Invalid.
                if (midArray.Count > 0)
                {
                    ErrorCode = Error.Sucess;
                    return midArray;
                }

                ErrorCode = Error.Empty;
                return null;
            }
            catch (Exception e)
            {
                Console.WriteLine(string.Format("{0} em ReadFile - CPImportMedFile", e.Message));
            }
            finally
            {
                // Runs on every exit path, including the early returns above.
                if (objReader != null)
                    objReader.Close();
            }
            
            return null;
        }
        #endregion Ler Arquivo

        #region Converter
        /// <summary>
        /// Returns true only when the file was read and translation left ErrorCode at Sucess. A
        /// failed read and a failed translation both give false, and ErrorCode tells which one
        /// happened.
        /// </summary>
        public bool MedToDocument()
        {
            List<string> medArray = ReadFile();
            if (medArray == null)
            {
                return false;
            }
            TranslateMedToFieldBook(medArray);

            if (ErrorCode != Error.Sucess)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Makes two passes. The first only confirms that some line starts with character 5, and
        /// the second reads every line as a '|' separated record. Any exception, including a field
        /// index past the end of a short record, ends translation with ErrorCode Unknown and leaves
        /// the books built so far in DocArray.
        /// </summary>
        private void TranslateMedToFieldBook(List<string> MedArray)
        {
            ErrorCode = Error.Sucess;
            int i = -1;
            bool dataStart = false;
            // While true, '&' records are processed. A cancelled job dialog sets it false, so that
            // job's records are skipped until the next '#' is accepted.
            bool ignoreJob = true;

            try
            {
                for (i = 0; i < MedArray.Count(); i++)
                {
                    // Only the first character of each non-empty line is tested. Data is only
                    // processed when some line starts with character
                    // 5.
                    if (MedArray[i].Length > 0 && MedArray[i][0] == (char)5)
                    {
                        dataStart = true;
                        break;
                    }
                }
                if (dataStart == false)
                {
                    ErrorCode = Error.Invalid;
                    return;
                }

                // newPoint is true once a station exists to take sightings. While newStation is
                // false, the first non-'R' sighting is built from the last 'R' sighting kept in
                // preTSPoint or preTachPoint. After that sighting, and after any 'R', newStation
                // is true and later sightings start from blank points.
                bool newStation = false;
                bool newPoint = false;
                CPSurveySightedPointTS preTSPoint = null;
                CPSurveySightedPointTach preTachPoint = null;
               
                for (i = 0; i < MedArray.Count(); i++)
                {
                    String[] medLine = MedArray[i].Split('|');

                    // Blank lines and lines whose first character is '|' give an empty first field
                    // and are skipped.
                    if (medLine[0].Length == 0)
                        continue;

                    // The leading character 5 is removed, so the switch below tests the record
                    // code that follows it.
                    if (medLine[0][0] == (char)5)
                    {
                        medLine[0] = medLine[0].Remove(0, 1);
                    }

                    // Such records belong to a job whose dialog was cancelled.
                    if (medLine[0][0] == '&' && !ignoreJob) continue;

                    switch (medLine[0][0])
                    {
                        // Example: '§3' gives precision 3 and a divisor of 1000, so a distance
                        // field '12345' becomes 12.345; '§2' would make it 123.45.
                        case '§':
                            int precision = Convert.ToInt32(medLine[0].Trim().Remove(0, 1));
                            DivisorPrecision = Math.Pow(10.0, precision);
                            break;

                        // A '@' must come before the first '#', because the header case writes
                        // into FieldbookDoc and CreateSurveySession uses the equipment list loaded
                        // here. Setting ActualStation to null makes sightings that arrive before
                        // this book's first 'E' record get skipped.
                        case '@':
                            // The book is created with the name 'Name'; CreateSurveySession later
                            // sets it to JobName.
                            FieldbookDoc            = new CPGraphDocSurveyFieldBook(CurrentProjectDoc, CurrentProjectDoc.Settings, "Name", "");
                            equipmentList = CPEquipmentCollection.Load(AppCfg.Instance.EquipmentFilePath);
                            DocArray.Add(FieldbookDoc);
                            //Necessário para identificar se está sendo creada a primeira estação
                            newStation = newPoint = false;
                            ActualStation = null;
                            break;

                        case '#':
                            
                            // The first character is dropped, and a second '#' as well, so '#JOB'
                            // and '##JOB' both give 'JOB'.
                            JobName = medLine[0].Trim().Remove(0, 1);

                            if (JobName[0] == '#')
                                JobName = JobName.Remove(0, 1);

                            string oszEquipment = medLine[1].Trim();

                            string oszDate = medLine[2].Trim();

                            DateTime oDateTime = DateTime.Today;

                            // The date is used only in day.month.year form of at least eight
                            // characters: '05.03.07' gives 5 March 2007 and a year of 95 gives
                            // 1995. Any other text leaves today's date for the dialog.
                            if (oszDate.Length >= 8)
                            {
                                string[] dates = oszDate.Split('.');
                                if (dates.Length == 3)
                                {
                                    int year = Convert.ToInt32(dates[2]);
                                    if (year < 1000)
                                    {
                                        year = (year <= 90) ? year + 2000 : year + 1900;
                                    }
                                    oDateTime = new DateTime(year, Convert.ToInt32(dates[1]), Convert.ToInt32(dates[0]),0,0,0);
                                }
                            }

                            // The dialog gets the proposed name, the equipment text and the date.
                            // On OK its FieldBookName becomes the job name, and the header's
                            // fields are passed on to start the session.
                            DlgImportFieldbook dlgImportFieldbook = new DlgImportFieldbook(surveyPath, existingNames, FieldbookDoc, JobName, oszEquipment, oDateTime);
                            if( dlgImportFieldbook.ShowDialog() == DialogResult.OK )
                            {
                                JobName = dlgImportFieldbook.FieldBookName;
                                CreateSurveySession(medLine);

                                //Flag para identificar se o novo point deve ser criado pois como o \n da rodapé do medRecord eh salvo no .med sem o '4', incrementasse uma estação a mais
                                newStation = newPoint = false;
                                ignoreJob = true;
                            }else
                            {
                                // Cancelling drops the book from DocArray and turns '&' processing
                                // off for this job.
                                DocArray.Remove(FieldbookDoc);
                                ignoreJob = false;
                                break;
                            }
                            break;

                        case '&':
                            // An '&' record needs a session opened by an accepted header. Without
                            // one, translation stops with NoHeader and MedToDocument returns
                            // false.
                            if (ActualSession == null)
                            {
                                ErrorCode = Error.NoHeader;
                                return;
                            }
                            // The second character is the record code: 'E' opens a station, 'R',
                            // 'A', 'V', 'I' and 'X' are sightings, and other codes are handled as
                            // reverse readings further down.
                            char medInst = medLine[0][1];

                            bool reverseAngle = false;

                            // A sighting whose vertical-angle field parses above pi radians, for
                            // example 270 degrees, counts as a second-face reading. 'R' becomes
                            // 'N' and the other sighting codes become 'M', so neither branch below
                            // creates a point and the angles are written as reverse angles
                            // instead.
                            if (medInst != 'E')
                            {
                                reverseAngle = VerticalAngleIsReverse(medLine[5].Trim());
                                if (reverseAngle)
                                {
                                    if      (medInst == 'R') medInst = 'N';
                                    else if (medInst == 'A' || medInst == 'V' || medInst == 'I' || medInst == 'X') medInst = 'M';      // retorno
                                }
                            }

                            if (medInst == 'E')
                            {
                                string oszStationHI;

                                ActualStation = new CPSurveyStation();
                                // MedFileRecordCodHead.StationRS
                                ActualSession.Stations.Add(ActualStation);

                                ActualStation.Name = medLine[1].Trim();
                                ActualStation.Description = medLine[2].Trim();

                                oszStationHI = medLine[3].Trim();
                                // Heights are in thousandths, so '1550' gives 1.55; an empty field
                                // stores positive infinity rather than zero.
                                ActualStation.InstrumentHeight = (oszStationHI.Length == 0) ? Double.PositiveInfinity : Convert.ToDouble(oszStationHI, doubleFormatProvider) / 1000;

                                // With newPoint set, the following sightings attach to this
                                // station directly. newStation false makes the first non-'R'
                                // sighting copy the last 'R' sighting.
                                newPoint = true;

                                newStation = false;
                            }
                            // MedFileRecordCodHead.ElementoOrientacao
                            else if ((medInst == 'R') || (medInst == 'A') || (medInst == 'V') || (medInst == 'I') || (medInst == 'X'))
                            {
                                // When there has been no 'E' record since the last header, the
                                // previous station is repeated as a new station in the current
                                // session, so its sightings land there. Right after a '@' there is
                                // no station to repeat, and the record is skipped.
                                if (!newPoint)
                                {
                                    if (ActualStation == null)
                                    {
                                        continue;
                                    }

                                    CPSurveyStation stationCopy = new CPSurveyStation();
                                    stationCopy.InstrumentHeight = ActualStation.InstrumentHeight;
                                    stationCopy.Name = ActualStation.Name;
                                    stationCopy.Description = ActualStation.Description;
                                    ActualStation = stationCopy;
                                    ActualSession.Stations.Add(ActualStation);

                                    newPoint = true;
                                }

                                // Only the first non-'R' sighting after a station or header takes
                                // this path.
                                if (medInst != 'R' && !newStation)
                                {
                                    if (EquipmentType != EquipmentType.Theodolite)
                                    {
                                        if (preTSPoint == null)
                                        {
                                            ActualTSPoint = new CPSurveySightedPointTS();
                                        }
                                        else
                                        {
                                            ActualTSPoint = new CPSurveySightedPointTS(preTSPoint);
                                        }

                                        ActualStation.AddSightedPoint(ActualTSPoint);
                                    }
                                    else
                                    {
                                        // The new point is copied from preTachPoint when one
                                        // exists. A station holds total-station sightings only,
                                        // so tacheometer points are not added to it.
                                        if (preTachPoint == null)
                                        {
                                            ActualTachPoint = new CPSurveySightedPointTach();
                                        }
                                        else
                                        {
                                            ActualTachPoint = new CPSurveySightedPointTach(preTachPoint);
                                        }
                                    }
                                    
                                    newStation = true;
                                }
                                else
                                {
                                    if (EquipmentType != EquipmentType.Theodolite)
                                    {
                                        ActualTSPoint = new CPSurveySightedPointTS();
                                        ActualStation.AddSightedPoint(ActualTSPoint);
                                    }
                                    else
                                    {
                                        ActualTachPoint = new CPSurveySightedPointTach();
                                    }
                                }

                                // Sight types by code: 'I' is foresight, 'X' and 'V' are
                                // backsight, 'A' is auxiliary. An 'R' sighting gets Unknown and is
                                // kept as the template described at the start of this loop.
                                if ((medInst == 'I') || (medInst == 'X'))
                                {
                                    pointType = (medInst == 'I') ? SightType.ForeSight : SightType.BackSight;
                                }
                                else if (medInst == 'A')
                                {
                                    pointType = SightType.Auxiliary;
                                }
                                else if (medInst == 'V')
                                {
                                    pointType = SightType.BackSight;
                                }
                                else
                                {
                                    if (EquipmentType != EquipmentType.Theodolite)
                                    {
                                        preTSPoint = ActualTSPoint;
                                    }
                                    else
                                    {
                                        preTachPoint = ActualTachPoint;
                                    }
                                    pointType = SightType.Unknown;
                                    newStation = true;
                                }

                                if (EquipmentType != EquipmentType.Theodolite)
                                {
                                    DefinePoint(medLine, ActualTSPoint, pointType);
                                }
                                else
                                {
                                    DefinePoint(medLine, ActualTachPoint, pointType);
                                }

                                // MedFileRecordCodHead.ElementoOrientacao
                                if (EquipmentType != EquipmentType.Theodolite)
                                {
                                    // A total-station record needs at least eight fields: signal
                                    // height in field 3 in thousandths, angles in fields 4 and 5,
                                    // and slope and horizontal distances in fields 6 and 7 divided
                                    // by DivisorPrecision. Empty height or distance fields become
                                    // null.
                                    ActualTSPoint.TypeOfReading = ReadingType.Clockwise | ReadingType.Counterclockwise;
                                    string szAux;
                                    szAux = medLine[3].Trim();
                                    ActualTSPoint.SignalHeight = (szAux.Length == 0) ? null : Convert.ToDouble(szAux, doubleFormatProvider) / 1000;
                                    szAux = medLine[4].Trim();
                                    ActualTSPoint.DirectHorizontalAngle = ParseAngle(szAux);
                                    szAux = medLine[5].Trim();
                                    ActualTSPoint.DirectVerticalAngle = ParseAngle(szAux);
                                    szAux = medLine[6].Trim();
                                    ActualTSPoint.SlopeDistance = (szAux.Length == 0) ? null : Convert.ToDouble(szAux, doubleFormatProvider) / DivisorPrecision;
                                    szAux = medLine[7].Trim();
                                    ActualTSPoint.HorizontalDistance = (szAux.Length == 0) ? null : Convert.ToDouble(szAux, doubleFormatProvider) / DivisorPrecision;
                                }
                                else
                                {
                                    // A tacheometer record needs ten fields. FioMedio, FioSuperior
                                    // and FioInferior come from fields 3, 8 and 9 in thousandths,
                                    // with positive infinity when a field is empty.
                                    string szAux;
                                    szAux = medLine[3].Trim();
                                    ActualTachPoint.FioMedio = (szAux.Length == 0) ? Double.PositiveInfinity : Convert.ToDouble(szAux, doubleFormatProvider) / 1000;
                                    szAux = medLine[4].Trim();
                                    ActualTachPoint.DirectHorizontalAngle = ParseAngle(szAux);
                                    szAux = medLine[5].Trim();
                                    ActualTachPoint.DirectVerticalAngle = ParseAngle(szAux);
                                    szAux = medLine[6].Trim();
                                    ActualTachPoint.SlopeDistance = (szAux.Length == 0) ? null : Convert.ToDouble(szAux, doubleFormatProvider) / DivisorPrecision;
                                    szAux = medLine[7];
                                    szAux = medLine[8].Trim();
                                    ActualTachPoint.FioSuperior = (szAux.Length == 0) ? Double.PositiveInfinity : Convert.ToDouble(szAux, doubleFormatProvider) / 1000;
                                    szAux = medLine[9].Trim();
                                    ActualTachPoint.FioInferior = (szAux.Length == 0) ? Double.PositiveInfinity : Convert.ToDouble(szAux, doubleFormatProvider) / 1000;
                                }

                                // The equipment is set on the TS point only; tacheometer points
                                // are left as they are.
                                if (EquipmentType != EquipmentType.Theodolite)
                                    ActualTSPoint.Equipment = Equipment;
                            }
                            // MedFileRecordCodHead.ElementoRetorno
                            else
                            {
                                // Any code other than 'E' and the sighting codes, including 'N'
                                // and 'M', is handled as a reverse reading.
                                reverseAngle = true;
                            }

                            // testa cada ponto lido
                            if (reverseAngle == true)
                            {
                                // procedeu de uma orientacao
                                if (medInst == 'N')
                                {
                                    string oszAux;

                                    // Fields 4 and 5 go into the reverse angles of the point
                                    // created most recently, so a second-face reading pairs with
                                    // the sighting read before it.
                                    oszAux = medLine[4].Trim();
                                    ActualTSPoint.ReverseHorizontalAngle = ParseAngle(oszAux);
                                    oszAux = medLine[5].Trim();
                                    ActualTSPoint.ReverseVerticalAngle = ParseAngle(oszAux);

                                    // Marks the station as started, so the next non-'R' sighting
                                    // starts from a blank point rather than a copy of preTSPoint.
                                    newStation = true;
                                }
                                else
                                {
                                    string oszAux;
                                    oszAux = medLine[4].Trim();
                                    ActualTSPoint.ReverseHorizontalAngle = ParseAngle(oszAux);
                                    oszAux = medLine[5].Trim();
                                    ActualTSPoint.ReverseVerticalAngle = ParseAngle(oszAux);
                                }
                            }
                            break;
                    }
                }

                // Only the book held in FieldbookDoc, the last one opened, is cleaned. Stations
                // are removed before their session is checked, so a session whose stations all
                // lack sightings is removed too.
                if (FieldbookDoc != null)
                {
                    //percorre as seccoes todas de tras para frente e se nao tiver estacao remove a secao
                    int sessionCount = FieldbookDoc.SurveySessions.Count;
                    for (int j = sessionCount - 1; j >= 0; j--)
                    {
                        //percorre as estacoes todas de tras para frente e se nao tiver levantamento remove a estacao
                        CPSurveySession session = FieldbookDoc.SurveySessions[j];

                        int stationCount = session.Stations.Count;
                        // Counting k downwards keeps the indices still to be visited valid after
                        // RemoveAt.
                        for (int k = stationCount - 1; k >= 0; k--)
                        {
                            CPSurveyStation station = session.Stations[k];

                            if (station.NumberOfSightedPoints() == 0)
                            {
                                session.Stations.RemoveAt(k);
                            }
                        }

                        if (session.Stations.Count == 0)
                        {
                            FieldbookDoc.SurveySessions.RemoveAt(j);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(string.Format("{0} em TranslateMedToFieldBook - CPImportMedFile()", e.Message));
                ErrorCode = Error.Unknown;
            }

        }

        #endregion

        #region Modify Survey Session Info

        /// <summary>
        /// Name and description are copied untrimmed from fields 1 and 2. A description starting
        /// with '.' gets '#' in its place, so '.abc' becomes '#abc'. A record with fewer than three
        /// fields throws, and the caller's catch turns that into Unknown.
        /// </summary>
        public void DefinePoint(string[] medLineArray, CPSurveySightedPoint point, SightType type)
        {
            point.TypeOfSight = type;
            point.Name = medLineArray[1];
            point.Description = medLineArray[2];
            if (point.Description.Length != 0 && point.Description[0] == '.')
            {
                string s = '#' + point.Description.Substring(1);
                point.Description = s;
            }
        }
        #endregion

        #region Definições das Estruturas do MED file Handler

        /// <summary>
        /// In degrees the text is packed digits: without bDecimal the last two characters are
        /// seconds and the two before them minutes, so '1234530' becomes '123.4530', which goes to
        /// CPAngle.GmsToRadian. Otherwise the value is in gradians and converts as value / 200 *
        /// pi, so '100' gives pi/2. An empty string gives a default CPAngle. A parse failure, such
        /// as fewer than four characters in degrees, is written to the console and null is
        /// returned.
        /// </summary>
        private CPAngle ParseAngle(string oszBuf, bool bDecimal = false)
        {
            try
            {
                int nTam = oszBuf.Length - 1;
                if (nTam < 0)
                {
                    return new CPAngle();
                }

                if (AngularUnit == AngularUnit.Degree)
                {
                    string oszSeI;
                    string oszMI;
                    string oszGradI;
                    string oszElementoDouble;
                    double nElementoDouble;

                    // retirando os elementos
                    if (bDecimal == false)
                    {
                        oszSeI = oszBuf.Substring(oszBuf.Length - 2, 2);
                        oszBuf = oszBuf.Remove(oszBuf.Length - 2, 2);
                    }
                    else
                    {
                        oszSeI = oszBuf.Substring(oszBuf.Length - 3, 3);
                        oszBuf = oszBuf.Remove(oszBuf.Length - 3, 3);
                    }

                    oszMI = oszBuf.Substring(oszBuf.Length - 2, 2);
                    oszBuf = oszBuf.Remove(oszBuf.Length - 2, 2);

                    oszGradI = oszBuf;
                    oszElementoDouble = oszGradI + "." + oszMI + oszSeI;
                    nElementoDouble = Convert.ToDouble(oszElementoDouble, System.Globalization.CultureInfo.InvariantCulture);

                    CPAngle A = new CPAngle(CPAngle.GmsToRadian(nElementoDouble));
                    return A;
                }
                else
                {
                    if (bDecimal == false)
                    {
                        bDecimal = (oszBuf.Length < 8) ? false : true;
                    }

                    double nElementoDouble = Convert.ToDouble(oszBuf, System.Globalization.CultureInfo.InvariantCulture);
                    CPAngle dAngle = new CPAngle((nElementoDouble / 200) * Math.PI);
                    return dAngle;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(string.Format("{0} em ParseAngle - CPImportMedFile", e.Message));
            }

            return null;

        }

        #endregion

       
        #region Vertical Angle verification
        // a partir do angulo vertical lido, verifica se ele corresponde ou nao a Leitura Reversa
        public bool VerticalAngleIsReverse(string strVA)
        {
            // The test follows the current AngularUnit, so 200 degrees and 300 gon both count as
            // reverse, exactly pi does not, and an empty field gives false.
            if (strVA.Length > 0)
            {
                CPAngle nAngle = this.ParseAngle(strVA);
                if (nAngle.Radian > Math.PI)
                    return true;
            }

            return false;
        }

        #endregion

        /// <summary>
        /// Starts a new session in FieldbookDoc from a header's fields: 1 is the operator, 2 the
        /// date, 3 the equipment code, 4 the serial and 6 the reading unit. It also sets the book's
        /// name to JobName and sets EquipmentType, AngularUnit and Equipment, which the later
        /// '&amp;' records depend on.
        /// </summary>
        public void CreateSurveySession(string[] sessionArray)
        {
            int sessionCount = FieldbookDoc.SurveySessions.Count;

            string oszOperador = sessionArray[1].Trim();

            ActualSession = new CPSurveySession();
            // Sessions are numbered from one within the book: with two already present, the new
            // one is formatted with 3.
            ActualSession.Name = ActualSession.Name = string.Format(SurveyStringTable.SessionNumber, sessionCount + 1);
            FieldbookDoc.SurveySessions.Add(ActualSession);

            ActualSession.OperatorName = oszOperador;
            FieldbookDoc.Name = JobName;

            string iDay = "";
            string iMonth = "";
            string iYear = "";

            string oszData;

            oszData = sessionArray[2].Trim();
            // '-' and '/' are treated as '.', so '5/3/07' and '5-3-07' both become '5.3.07' and
            // give 5 March 2007. A date with fewer than three parts throws when the parts are
            // read.
            oszData = oszData.Replace('-', '.');
            oszData = oszData.Replace('/', '.');

            string[] data = oszData.Split('.');

            iDay = data[0];
            iMonth = data[1];
            iYear = data[2];

            if (iDay.Length != 0 && iMonth.Length != 0 && iYear.Length != 0 && (iDay != string.Empty) && (iMonth != string.Empty) && (iYear != string.Empty))
            {
                short nDay = Convert.ToInt16(iDay);
                short nMonth = Convert.ToInt16(iMonth);
                int nYear = Convert.ToInt16(iYear);

                // Two-digit years below 80 are placed in the 2000s and the rest in the 1900s.
                // Four-digit years are kept as they are. Day and month values outside their
                // range fall back to 1. A day such as 31 in a 30-day month still throws in the
                // DateTime constructor.
                if (nYear < 80)
                    nYear = nYear + 2000;
                else if (nYear < 100)
                    nYear = nYear + 1900;

                if ((nDay < 1) || (nDay > 31)) nDay = 1;
                if ((nMonth < 1) || (nMonth > 12)) nMonth = 1;

                ActualSession.Date = new System.DateTime(nYear, nMonth, nDay, 0, 0, 0);
            }
            else
            {
                // When any part is empty, the current UTC date and time are used, to the second.
                ActualSession.Date = new System.DateTime(System.DateTime.UtcNow.Year, System.DateTime.UtcNow.Month, System.DateTime.UtcNow.Day,
                                                         System.DateTime.UtcNow.Hour, System.DateTime.UtcNow.Minute, System.DateTime.UtcNow.Second);
            }

            // The book's date follows the latest session opened in it.
            FieldbookDoc.Date = ActualSession.Date;

            string oszAux;  // aux auxiliar do sessionArray
            string oszIdEquip; // equipamento

            oszAux = sessionArray[3].Trim();
            // Only the first character counts: '1', '2', '3' and '6' mean total station, and '4'
            // and '5' mean distance meter. Any other character keeps EquipmentType from the
            // previous session or the constructor's TotalStation, and an empty field throws.
            switch (oszAux[0])
            {
                case '1':
                case '2':
                case '3':
                    {
                        EquipmentType = EquipmentType.TotalStation;
                    }
                    break;
                case '4':
                case '5':
                    {
                        EquipmentType = EquipmentType.DistanceMeter;
                    }
                    break;
                case '6':
                    {
                        EquipmentType = EquipmentType.TotalStation;
                    }
                    break;
            }

            string sn = "";
            string reading = "";

            reading = sessionArray[6].Trim();
            // Any first character other than 'S' selects gradians, and ParseAngle then applies
            // that unit to every angle in this session.
            AngularUnit = (reading[0] == 'S') ? AngularUnit.Degree : AngularUnit.Grade;

            if (EquipmentType == EquipmentType.TotalStation)
            {
                sn = sessionArray[4].Trim();

                // A serial that is empty or not numeric takes the first entry of the equipment
                // list, and a numeric one is searched by type and serial. If nothing is found, a
                // new total station with that serial and the session's unit is added, and the
                // whole list is written back to the equipment file, where the next '@' record will
                // load it.
                if (sn == "" || !CPUtils.IsNumeric(sn, "."))
                {
                    Equipment = equipmentList[0];
                }
                else
                {
                    Equipment = equipmentList.FindByTypeAndSerial(EquipmentType.TotalStation, sn);
                }
                
                if (Equipment == null)
                {
                    Equipment = new CPEquipment();
                    Equipment.Name = "Nova Estação Total";
                    Equipment.SerialNumber = sn;
                    Equipment.EquipmentType = EquipmentType.TotalStation;
                    Equipment.ReadingUnit = AngularUnit;
                    equipmentList.Add(Equipment);
                    equipmentList.Save(AppCfg.Instance.EquipmentFilePath);
                }
            }
            else if (EquipmentType == EquipmentType.DistanceMeter)
            {
                // A distance-meter session gets a new CPEquipment with no name or serial set here.
                oszIdEquip = sessionArray[4].Trim();
                string szAux = sessionArray[5].Trim();
                Equipment = new CPEquipment();
            }
            else
            {
                // Equipment keeps whatever it held before.
                oszIdEquip = sessionArray[4].Trim();
            }

            // During translation the same object is also set on each total-station sighting read
            // while this session is current.
            ActualSession.Equipment = Equipment;
        }
    }
}
