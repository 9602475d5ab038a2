/*
 * Runs a tabbed wizard that exchanges survey data with field instruments over a serial port: it
 * receives measurements, sends data to the instrument, formats received data and exports point
 * files. The tab headers are hidden, so only the Previous and Next buttons move between pages.
 * Next picks the target page from the chosen operation and the current page, and each forward move
 * is recorded in trackPageIndex so Previous can walk the same path back. The serial port's
 * DataReceived event, many per-instrument timers, the text buffers and the flags below all share
 * state that the page handlers reset when the user steps back or stops a reception.
 */
using Bentley.Geometry;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using TortaTix.General;
using SysaNix;
using CPControls;
using TortaTix.Surveying;
using CPGraphic;
using CPGraphic.Document;
using Janus.Windows.EditControls;
using Janus.Windows.GridEX.EditControls;
using Janus.Windows.UI.Tab;
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO.Ports;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Timers;
using System.Windows.Forms;
using Timer = System.Timers.Timer;

namespace Bentley.topoGRAPH.Dialogs.Surveying.Communication
{
    public partial class DlgCommunicationWizard : DlgParent
    {
        #region :: Nikon's miscellaneous...

        /// <summary>
        /// Native entry point taking a char buffer, serial settings as integers, an instrument
        /// index, a data-type index and a pointer flag. nCarac is passed by reference, so the
        /// native side can write a count back into it. The library is loaded from this absolute
        /// path the first time the method is called, and the call fails if the file is not there.
        /// </summary>
        [DllImport(@"C:\Work\TG3D\libs\Nikon.dll")]
        static extern int Descar(char[] oszArqTemp, int nPort, int nDb, int nPar, int IdxSpeed, int nSb, int idxAparel, int nTipoDado, ref int nCarac, IntPtr flag);

        /// <summary>
        /// Same parameter list and the same native library as Descar.
        /// </summary>
        [DllImport(@"C:\Work\TG3D\libs\Nikon.dll")]
        static extern int Carreg(char[] oszArqTemp, int nPort, int nDb, int nPar, int IdxSpeed, int nSb, int idxAparel, int nTipoDado, ref int nCarac, IntPtr flag);

        #endregion


        #region ::Attributes

        private bool ma_bIniciou;
        /// <summary>
        /// An instance of the <see cref="SysaNix.CPCommParameters"/> class containing all the parameters
        /// used for communication.
        /// </summary>
        private CPCommParameters commParam = new CPCommParameters();
        /// <summary>
        /// A manager for commmunication with the serial port.
        /// </summary>
        private CPCommunicationManager commManager = new CPCommunicationManager();
        /// <summary>
        /// Ascii string for the ACK character
        /// </summary>
        private char[] chACK = new char[] { (char)6 };
        /// <summary>
        /// Ascii string for the STX character
        /// </summary>
        private char[] chSTX = new char[] { (char)2 };
        /// <summary>
        /// Ascii string for the ETX character
        /// </summary>
        private char[] chETX = new char[] { (char)3 };
        /// <summary>
        /// Ascii string for the EOT character
        /// </summary>
        private char[] chEOT = new char[] { (char)4 };
        /// <summary>
        /// Ascii string for the ENQ character
        /// </summary>
        private char[] chENQ = new char[] { (char)5 };
        /// <summary>
        /// Ascii string for the NAK character
        /// </summary>
        private char[] chNAK = new char[] { (char)21 };
        /// <summary>
        /// Ascii string for the CR character
        /// </summary>
        private char[] chCR = new char[] { '\r' };
        /// <summary>
        /// Ascii string for the LF character
        /// </summary>
        private char[] chLF = new char[] { '\n' };
        /// <summary>
        /// Tells exactly what current operation is being executed
        /// </summary>                         
        private ColectorOperation ma_nOperacao;
        /// <summary>
        /// Timer which waits for data from Nikon Total Station
        /// </summary>
        private System.Timers.Timer NIKON_TIMER = new Timer();
        /// <summary>
        /// List with the Data Collector names tht will appear in the combo
        /// </summary>
        private System.Collections.Generic.List<string> colectorsNames = new List<string>();
        /// <summary>
        /// Holds the received text. Previous from page 3 or later and Stop both replace it with an
        /// empty builder, and its Length decides the argument passed to InitiateDataFormatting on
        /// the format page.
        /// </summary>
        private StringBuilder ma_oszBuffer = new StringBuilder(); // Receives data for all solutions.

        private System.Collections.Generic.List<string> ma_aoszLinha = new List<string>();

        private StringBuilder ma_oszBufferCST205 = new StringBuilder(); // Buffer to be used when CST-S02 is in use
        private StringBuilder ma_oszBuffTemp = new StringBuilder();

        private char[] ma_achBuffer = new char[150];
        private char[] ma_achBuffTemp = new char[150];

        private string ma_oszCheckSum = "";
        /// <summary>
        /// currentDataFileName is passed to InitializeFormatTabPage when the format page opens, and
        /// it is cleared whenever the wizard returns to the first page.
        /// </summary>
        private string ma_oszNomeArq = "", currentDataFileName = "";
        private string ma_obraOnFormata = "", jobName = "";
        private NumberFormatInfo doubleFormatProvider = new NumberFormatInfo();

        private System.Collections.Generic.List<string> ma_aoszNomes = new List<string>();
        private string oszCRLF = "";
        private string ma_oszComando = "", ma_oszBuffCod = "";
        private int ma_nFase = -1;
        private int ma_nByteCheckSum;

        /// <summary>
        /// Only placeholder {0} appears in the format, so the value is two carriage returns
        /// followed by "END"; the line-feed argument is never inserted.
        /// </summary>
        private string oszFim3305Dr = string.Format("{0}{0}END", (char)13, (char)10);

        private int ma_nCountENQ = 0;
        private int ma_nCounterCharNikon = 0;

        private string oszExtension = "";
        private int ma_nNikonFlag = 0;

        private System.Collections.Generic.List<int> ma_anCode = new List<int>();
        private string oszGeoBuffer = "";
        private System.Collections.Generic.List<int> trackPageIndex = new List<int>();
        private DateTime ma_startTime;

        private System.Collections.Generic.List<S_OBRA_LEICA> ma_aoLeicaJobs = new List<S_OBRA_LEICA>();

        private string LeicaTextFileContent = "";
        private string LeicaTextBuffer = "";
        private string LeicaJobBuffer = "";

        /// <summary>
        /// Table of three-letter message codes with 21 entries; entries are looked up by their
        /// text, so their order matters only where code indexes into the array.
        /// </summary>
        private string[] codePentax = new string[] { "ENQ", "STL", "DAT", "PPD", "RTD", "INH", "RTV", "RTH", "PPH", "PPC", "PPD", "PPT", "PPM", "PFH", "PRS", "STC", "STS", "STA", "EOF", "TMP", "TIM" };

        // Manufacturers Dictionary
        private System.Collections.Generic.Dictionary<string, Manufacturer> DictManufacturer;
        /// <summary>
        /// The manufacturer, model and operation chosen on the first page. selectedOperation
        /// decides which page Next opens from page 0. selectedModel decides how transmission
        /// proceeds, and it is cast to int to index colectorsNames, so that list must follow the
        /// order of the DataColectorModel values.
        /// </summary>
        Manufacturer selectedManufacturer;
        DataColectorModel selectedModel;
        CommOperation selectedOperation;
        CPEquipmentCollection equipmentList = new CPEquipmentCollection();

        // The raw chart information...
        System.Collections.Generic.List<string> ma_aoszCoordenadas = new List<string>();

        string oszDataBuffer = "";

        // List for the point files
        System.Collections.Generic.List<TagCoordinateType> tagPointFilesList = new List<TagCoordinateType>();

        //a value to limits the coordinates received(North and East values)
        private double coordsLimitValue = double.PositiveInfinity;
        //this variable will indicate in realtime in AnalyzeBufferValue() what phase the operation is
        private int ma_nOperacaoFase = -1;

        private string ma_oszBCCCST205 = "";

        //this will be used for ocean/pentax total stations
        private string operatorName = "";
        private DateTime TransmissionDate = new DateTime();

        private string ma_oszInfoBlock1 = "";
        private string ma_oszInfoBlock2 = "";
        private string ma_oszInfoBlock3 = "";
        /// <summary>
        /// Both lists are created empty in the constructor and are public, so the caller can read
        /// them after the dialog closes.
        /// </summary>
        public System.Collections.Generic.List<CPGraphDocSurveyFieldBook> fieldBookDocArray { get; set; }
        public System.Collections.Generic.List<CPGraphDocTopographic> coordinateDocArray { get; set; }

        //This is for loading all the documents in the begining;
        private System.Collections.Generic.List<CPGraphic.Document.CPGraphDocTopographic> OpenedTopographicDocs { get; set; }

        //This is to get all the existing Documents in the project(but not opened)
        private System.Collections.Generic.List<CPGraphic.Document.CPDocumentInfo> ExistingTopographic { get; set; }

        /// <summary>
        /// Set to true by Next and to false by Previous before either one changes SelectedTab,
        /// because the tab-changed handler reads it to decide whether to push the new page index
        /// onto trackPageIndex.
        /// </summary>
        private bool Forward { get; set; }

        /// <summary>
        /// Both delegates are bound in the constructor to GravarMedicoes and FillLeicaJobNames.
        /// They are parameterless void delegates, which is a type Control.Invoke accepts directly.
        /// </summary>
        public delegate void delegateGravarMedicoes();
        public delegateGravarMedicoes m_GravarMedicoes;
        public delegate void delegateFillJobNames();
        public delegateFillJobNames m_FillLeicaJobNames;

        private System.Text.StringBuilder ma_oszBufferObras = new System.Text.StringBuilder();
        private string ma_oszBuffRec = "";
        private System.Collections.Generic.List<string> ma_aoszBuffCod = new List<string>();
        private System.Collections.Generic.List<string> ma_aoszBuffObra = new List<string>();
        private System.Collections.Generic.List<string> ma_aoszBuffForm = new List<string>();

        private string ma_oszCurrentFormSet = "";
        private string ma_oszNomeObraSelecao = "";
        private string leicaDataBuffer = "";
        
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, not on the UI thread, so any
        /// handler that touches controls has to marshal through Invoke. This is why the button
        /// updates in this class go through Invoke.
        /// </summary>
        private Timer FORMAT_TAB_TIMER;
        private Timer FECHAR_SERIAL_TIMER;
        private Timer ENQ_TIMER;
        private Timer GEODIMETRO_TIMER;
        private Timer GEODIMETRO_FIM_TIMER;
        private Timer GTS220_FIM_TIMER;
        private Timer PSION_FIM_TIMER;
        private Timer RAW2_FIM_TIMER;
        private Timer LEICA_FIM_TIMER;
        private Timer LEICA_ENDRECEPTION_TIMER;
        private Timer GTS600_FIM_TIMER;
        private Timer T3305DR_FIM_TIMER;
        private Timer _3TA5_FIM_TIMER;
        private Timer SOKKIA_FIM_TIMER;
        private Timer CST_FIM_TIMER;
        private Timer CST_FIM_ESPERA_DADOS_TIMER;
        private Timer GENERICA_FLUXO_FIM_TIMER;
        private Timer FIM_DADOS_PENTAX_COORDS_TIMER;
        private Timer FIM_DADOS_ALCANCE_TIMER;
        private Timer COMANDO_M_TIMER;
        private Timer COMANDO_OM_TIMER;
        private Timer PSION_SEND_TIMER;
        private Timer NIKON_SEND_TIMER;
        private Timer GTS220_SEND_TIMER;
        private Timer LEICA_INIT_TIMER;
        private Timer LEICA_SEND_TIMER;
        private Timer SOKKIA_SEND_TIMER;
        private Timer GENERICA_XONXOFF_SEND_TIMER;
        private Timer FLUXO_CONTINUO_SEND_TIMER;
        private Timer T3305DR_SEND_TIMER;
        private Timer KOLIDA445_SEND_TIMER;
        private Timer KOLIDA445_FIM_ESPERA_TIMER;
        private Timer GEODIMETRO_TRANSMISSION_TIMER;
        private Timer GENERICA_FLUXO_SEND_TIMER;
        private Timer DTM300_SEND_TIMER;
        private Timer DTM300_FIM_ESPERA_TIMER;
        private Timer CST205_TIMEOUT_TIMER;
        private Timer CST205_TIMEOUTBCC_TIMER;
        private Timer CST205_MANDAZEROAA_TIMER;
        private Timer CST205_MANDAAA_TIMER;
        private Timer CST205_MANDAZEROEE_TIMER;
        private Timer CST205_MANDAEE_TIMER;
        private Timer CST205_MANDAUMAA_TIMER;
        private Timer GEODIMETRO_SEND_TIMER;

        /// <summary>
        /// ma_bDataReceived decides whether Next on the reception page starts a reception or moves
        /// on to formatting. ma_bInterrompeu is set when the user stops a reception.
        /// </summary>
        private bool ma_bPortaAberta;
        private bool ma_bInterrompeu;
        private bool ma_bDataReceived = false;
        private bool ma_bLigou;
        private bool ma_bReceived;
        private bool ma_bLeicaIniciou;
        private bool ma_bFlagEot;
        private bool ma_bISOFF;
        private bool documentOpenedInTrans = false;

        /// <summary>
        /// Design-time positions of the operation list and its label, captured in Load before any
        /// layout change moves them.
        /// </summary>
        private Point listBoxOperationLocation;
        private Point labelOperationLocation;

        private System.Collections.Generic.List<string> existingFieldBookDocNames;
        private System.Collections.Generic.List<string> existingCoordsDocNames;
        private System.Collections.Generic.List<string> existingSetoutDocNames;
        private CPGraphDocSurveyFieldBook fieldbookDoc;
        private CPGraphDocTopographic coordinateDoc;
        private CPProjectDoc currentProjectDoc;

        private TipoArqNikon tipoArqDTM302;
        private AngularUnit angleUnit;
        private CPEquipment ma_oEquipPrinc;
        private CPSurveySession ma_poSecLei;
        private CPSurveyStation ma_poEstacao;
        private CPSurveySightedPointTS ma_poVisTot;
        private CPSurveySightedPointTach ActualTachPoint;
        private bool formatOnReception;
        private int ma_nUltimaRe;
        private int ma_nUltimaVante;
        private int ma_nUltimaIrrad;
        private bool bTranslateCode;
        private int ma_nTipoAngDadosGeodimetro;
        private int textFilePos;
        private double ma_dTemp;
        private double ma_dPressao;
        private EquipmentType EquipmentType;
        private SightType pointType;
        private ReceivingDataType dataType;
        private int ma_nCountNAK;
        private int ma_nCountBlock;
        private int ma_nCountReg;
        private int nGts220BlockNumber;
        private int contaRegKOLIDA445;
        private int ma_nTentativa;
        private System.Collections.Generic.List<string> ma_aoszBufferCST205;
        private System.Collections.Generic.List<string> ma_aoszComandosKOLIDA445;
        private int ma_nIndiceObra;
        private int finalBlock;
        private int contaRegDTM300;
        private System.Collections.Generic.List<string> ma_aoszComandosDTM300;
        private int ma_nPointReg;

        #endregion

        #region :: Controls

        private UIButton buttonCancel;
        private UIButton buttonPrevious;
        private UIButton buttonNext;
        private UIButton buttonFinish;
        private UITabPage uiTabPage5;
        private UITabPage uiTabPage3;
        private UIButton buttonParametersTrans;
        private UITabPage uiTabPage2;
        private UIButton buttonParametersRec;
        private UIGroupBox groupFormatData;
        private UIGroupBox uiGroupBox1;
        private UIRadioButton radioGradeUnitReception;
        private UIRadioButton radioDegreeUnitReception;
        private UIRadioButton radioFormatSetOut;
        private UIRadioButton radioFormatCoordinates;
        private UIRadioButton radioFormatFieldBook;
        private UICheckBox checkTranslateCodes;
        private UICheckBox checkFormatData;
        private UICheckBox checkSaveDataFile;
        private UIGroupBox groupDataType;
        private UIRadioButton radioCoordinates;
        private UIRadioButton radioFieldBook;
        private UITabPage uiTabPage1;
        private System.Windows.Forms.Label labelOperation;
        private System.Windows.Forms.Label labelModel;
        private System.Windows.Forms.Label labelManufacturer;
        private System.Windows.Forms.ListBox listBoxModel;
        private System.Windows.Forms.ListBox listBoxManufacturer;
        private UIGroupBox groupTransData;
        private UIRadioButton radioCoordinateTrans;
        private UIRadioButton radioHorizontalAlignment;
        private System.Windows.Forms.ListView listViewPointFiles;
        private UIButton buttonStopRec;
        private UIButton buttonStopTrans;
        private System.Windows.Forms.Label labelDate;
        private System.Windows.Forms.Label labelOperator;
        private EditBox editOperator;
        private System.Windows.Forms.Label labelJob;
        private EditBox editJob;
        private System.Windows.Forms.Label labelEquipment;
        private EditBox editDescription;
        private System.Windows.Forms.Label labelAuthor;
        private EditBox editAuthor;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.Label labelSectionName;
        private EditBox editDocName;
        private UIGroupBox NewDocGroup;
        private UIGroupBox JobGroup;
        private System.Windows.Forms.ListView listViewDataFile;
        private System.Windows.Forms.Label labelSourceFile;
        private UIGroupBox groupFormatDataType;
        private UIRadioButton radioCoordinateFormat;
        private UIRadioButton radioFieldBookFormat;
        private Janus.Windows.CalendarCombo.CalendarCombo calendarDate;
        private UIButton btnFormatPath;
        private EditBox editFormatPath;
        private System.Windows.Forms.Label labelFormatPath;
        private UIButton btnNewFileBrowser;
        private System.Windows.Forms.CheckBox chkTranslateCodesFormat;
        private UIGroupBox groupAngleType;
        private UIRadioButton radioGradeUnitFormat;
        private UIRadioButton radioDegreeUnitFormat;
        private System.Windows.Forms.Label labelFileName;
        private UITabPage uiTabPage4;
        private UIButton buttonStopTrans1;
        private System.Windows.Forms.ListView listViewJobName;
        private System.Windows.Forms.Label labelJobNames;
        private EditBox editJobNameTrans;
        private System.Windows.Forms.Label labelDateTrans;
        private System.Windows.Forms.Label labelJobNameTrans;
        private EditBox editOperatorNameTrans;
        private Janus.Windows.CalendarCombo.CalendarCombo calendarDateTrans;
        private System.Windows.Forms.Label labelOperatorNameTrans;
        private UITabPage labelFileNameExport;
        private System.Windows.Forms.ListView listViewExportPointFiles;
        private UIButton buttonExportFileName;
        private System.Windows.Forms.Label labelExportFileName;
        private EditBox editExportFileName;
        private UIComboBox comboBoxEquipment;
        private System.Windows.Forms.Label LabelErrorMsg;
        private System.Windows.Forms.Label labelReceptionMessage;
        private System.Windows.Forms.Label labelTransmissionMessage;
        private System.Windows.Forms.Label labelJobsMessage;

        #endregion

        #region :: Constructor

        /// <summary>
        /// Builds the controls and the manufacturer dictionary first, then keeps the project and
        /// the document lists passed in. No fieldbook or coordinate document is active at the
        /// start.
        /// </summary>
        public DlgCommunicationWizard(CPProjectDoc current, List<string> existingFieldBookDocNames,
            List<string> existingCoordsDocNames, List<string> existingSetoutDocNames,
            List<CPGraphDocTopographic> openedTopographicDocs, List<CPDocumentInfo> existingTopographic)
        {
            InitializeComponent();
            BuildManufacturerDictionary();

            fieldbookDoc = null;
            coordinateDoc = null;
            this.currentProjectDoc = current;
            this.OpenedTopographicDocs = openedTopographicDocs;
            this.ExistingTopographic = existingTopographic;
            this.existingFieldBookDocNames = existingFieldBookDocNames;
            this.existingCoordsDocNames = existingCoordsDocNames;
            this.existingSetoutDocNames = existingSetoutDocNames;

            // SerialPort raises DataReceived on a secondary thread, so OnCommChar runs off the UI
            // thread.
            commManager.commPort.DataReceived += new SerialDataReceivedEventHandler(this.OnCommChar);
            ma_bFlagEot = false;

            // Binds the delegate fields so these two methods can be handed to an Invoke call
            // later.
            m_GravarMedicoes = new delegateGravarMedicoes(this.GravarMedicoes);
            m_FillLeicaJobNames = new delegateFillJobNames(this.FillLeicaJobNames);

            // Fixes the decimal separator to a point, so numbers formatted or parsed with this
            // provider do not depend on the user's regional settings.
            this.doubleFormatProvider.NumberDecimalSeparator = ".";

            // The angle unit starts from the application settings.
            this.angleUnit = AppCfg.Instance.AppSettings.AngularUnits;
            fieldBookDocArray = new List<CPGraphDocSurveyFieldBook>();
            coordinateDocArray = new List<CPGraphDocTopographic>();

            // oszCRLF is carriage return plus line feed, two characters.
            oszCRLF = string.Format("{0}{1}", (char)13, (char)10);
        }

        /// <summary>
        /// Hides the tab headers so only the wizard buttons can change pages, and forces the first
        /// page. The model and operation lists stay hidden until a manufacturer is chosen, and
        /// Next, Stop and Finish start disabled until a valid choice or action enables them.
        /// </summary>
        private void DlgCommunicationWizard_Load(object sender, EventArgs e)
        {
            uiTabCommunication.ShowTabs = false;
            if (uiTabCommunication.SelectedTab != uiTabPage1)
            {
                uiTabCommunication.SelectedTab = uiTabPage1;
            }
            listBoxOperationLocation = listBoxOperation.Location;
            labelOperationLocation = labelOperation.Location;

            labelModel.Visible = labelOperation.Visible = false;
            listBoxModel.Visible = listBoxOperation.Visible = false;
            LabelErrorMsg.Text = "";

            // Load runs on the UI thread, so Invoke here runs the delegate at once and in order,
            // the same as a direct assignment.
            this.buttonNext.Invoke(
            (EventHandler)(delegate
            {
                this.buttonNext.Enabled = false;
            }));
            this.buttonStopRec.Invoke(
            (EventHandler)(delegate
            {
                this.buttonStopRec.Enabled = false;
            }));
            buttonStopTrans.Enabled = false;
            FillModelNames();

            buttonFinish.Enabled = false;
        }
        #endregion


        #region :: Events
        /// <summary>
        /// Page indices used here and by the buttons: 0 is the operation choice, 1 is reception, 2
        /// is transmission, 3 is the transmission job details, 4 is formatting and 5 is export.
        /// Page 3 has no branch, because Next prepares that page itself before switching to it.
        /// </summary>
        private void uiTabCommunication_SelectedTabChanged(object sender, TabEventArgs e)
        {
            int nPos = uiTabCommunication.SelectedIndex;

            // Records the page only on a forward move, or to seed the history with page 0 when the
            // history is still empty. Example for a reception: [0], Next gives [0,1], and after
            // the data arrives Next gives [0,1,4]. Previous from page 4 then reads entry Count-2,
            // which is 1, and removes the last entry; because Forward is false, the new page is
            // not added again.
            if (((nPos == 0) && (trackPageIndex.Count == 0)) || Forward == true)
            {
                trackPageIndex.Add(nPos);
            }

            // Previous is disabled only on the first page, which also keeps trackPageIndex from
            // being read with fewer than two entries.
            buttonPrevious.Enabled = nPos != 0;

            if (nPos == 0)
            {
                return;
            }
            else if (nPos == 1)
            { // Receive Equipment Connection
                // Makes sure a port is chosen and the parameters are applied before the reception
                // page uses the port.
                GetDefaultParameters();
                this.Text = CommunicationStringTable.StringReceive;

                // Letrero para a secso de recepo.
                string szText = string.Format(CommunicationStringTable.String4, colectorsNames[(int)selectedModel]);
                labelReceptionMessage.Text = szText;
                // Next is available only once field book or coordinates is selected as the data
                // type.
                buttonNext.Invoke((EventHandler)(delegate
                {
                    this.buttonNext.Enabled = this.radioFieldBook.Checked || this.radioCoordinates.Checked;
                })); ;
            }
            else if (nPos == 4)
            {
                this.Text = CommunicationStringTable.StringFormatData;
                InitializeFormatTabPage(currentDataFileName);
            }
            else if (nPos == 2)
            {
                // The transmission page also needs port parameters loaded before it is set up.
                GetDefaultParameters();
                this.Text = CommunicationStringTable.StringDataTrans;
                InitializeTransmissionTabPage();
            }
            else if (nPos == 5)
            {
                this.Text = CommunicationStringTable.StringExportPoints;
                InitializeExportTabPage();

            }

            return;
        }

        /// <summary>
        /// A port number of 0 means no port has been chosen yet, so the first port reported by
        /// CPUtils is used. If that call returns null, the method returns before SetCommParameters,
        /// and commManager keeps its previous settings. When a port is already set, the current
        /// parameters are simply pushed to the manager again.
        /// </summary>
        private void GetDefaultParameters()
        {
            if (commParam.PortNumber == 0)
            {
                int DefaultCommNumber = 0;
                var ports = CPUtils.GetSerialPortNumber(ref DefaultCommNumber);
                if (ports == null)
                {
                    return;
                }
                commParam.PortNumber = ports[0];
            }

            commManager.SetCommParameters(commParam);
        }

        // Events
        private void buttonPrevious_Click(object sender, System.EventArgs e)
        {
            // Forward must be false before SelectedTab changes, so the change handler does not
            // record the page being returned to.
            Forward = false;
            int nCurrentPos = uiTabCommunication.SelectedIndex;
            // The previous page is the entry before the last one in the history. The last entry,
            // the page being left, is then removed so the history matches the page shown.
            int nNextPos = trackPageIndex[trackPageIndex.Count - 2];
            trackPageIndex.RemoveAt(trackPageIndex.Count - 1);
            uiTabCommunication.SelectedTab = uiTabCommunication.TabPages[nNextPos];
            if (nCurrentPos == 0)
            {
                ma_bDataReceived = false;
            }
            // Leaving the job, format or export pages throws away received data, so going forward
            // again starts a new reception instead of reusing old text.
            if (nCurrentPos >= 3)
            {
                ma_bDataReceived = false;
                ma_oszBuffer = new StringBuilder();
            }
            // Back on the first page, Finish is disabled and Next follows whether an operation is
            // still selected. Invoke is synchronous, so selectedIndex is already set when the
            // second Invoke reads it. The data file name is cleared so the format page does not
            // reopen a stale file.
            if (uiTabCommunication.SelectedTab == uiTabCommunication.TabPages[0])
            {
                buttonFinish.Enabled = false;
                int selectedIndex = -1;
                listBoxOperation.Invoke((EventHandler)(delegate
                {
                    selectedIndex = this.listBoxOperation.SelectedIndex;
                }));
                buttonNext.Invoke((EventHandler)(delegate
                {
                    buttonNext.Enabled = selectedIndex != -1;
                }));
                currentDataFileName = "";
            }
        }



        private void buttonNext_Click(object sender, System.EventArgs e)
        {
            // Set before any SelectedTab change below, so the tab-changed handler records the page
            // being entered.
            Forward = true;
            int nCurrentPos = uiTabCommunication.SelectedIndex;
            if (nCurrentPos == 0) // Se foi setada alguma operao
            {
                // Maps the chosen operation to its first page: receive opens 1, transmit opens 2,
                // format opens 4 and export opens 5. Any other value leaves the wizard on page 0.
                switch (this.selectedOperation)
                {
                    case CommOperation.RECEIVE:
                        uiTabCommunication.SelectedTab = uiTabCommunication.TabPages[1];
                        break;
                    case CommOperation.TRANSMIT:
                        uiTabCommunication.SelectedTab = uiTabCommunication.TabPages[2];
                        break;
                    case CommOperation.FORMAT:
                        uiTabCommunication.SelectedTab = uiTabCommunication.TabPages[4];
                        break;
                    case CommOperation.EXPORT:
                        uiTabCommunication.SelectedTab = uiTabCommunication.TabPages[5];
                        break;
                }
            }
            else if (nCurrentPos == 1)
            {// receive data
                // The first press on this page starts a reception, and radioFieldBook.Checked
                // tells it whether field book data (true) or coordinates (false) is expected. Once
                // ma_bDataReceived is true, the same button moves on to the format page.
                if (!ma_bDataReceived)
                {
                    InitiateDataReception(this.radioFieldBook.Checked);
                }
                else
                {
                    uiTabCommunication.SelectedTab = uiTabCommunication.TabPages[4];
                }
            }
            else if (nCurrentPos == 4)
            { // Format data
                // Passes true when the buffer already holds received text.
                InitiateDataFormatting(ma_oszBuffer.Length > 0);
            }
            else if (nCurrentPos == 2)
            {
                //if leica 
                if (this.selectedModel == DataColectorModel.LEICA || this.selectedModel == DataColectorModel.SANDING_755R || this.selectedModel == DataColectorModel.GEOMAX_ZOOM2030)
                {
                    labelJobNameTrans.Visible = editJobNameTrans.Visible = labelOperatorNameTrans.Visible = editOperatorNameTrans.Visible = labelDateTrans.Visible = calendarDateTrans.Visible = false;
                    labelJobNames.Visible = true;
                    listViewJobName.Visible = true;
                    labelJobNames.Location = new Point(60, 34);
                    listViewJobName.Location = new Point(60, 50);
                    listViewJobName.Size = new Size(360, 228);
                    GetJobNamesFromEquipment();
                    uiTabCommunication.SelectedTab = uiTabCommunication.TabPages[3];
                }
                else if (this.selectedModel == DataColectorModel.S600 || this.selectedModel == DataColectorModel.S500 || this.selectedModel == DataColectorModel.C100)
                {
                    labelJobNames.Visible = listViewJobName.Visible = false;
                    labelJobNameTrans.Visible = editJobNameTrans.Visible = labelOperatorNameTrans.Visible = editOperatorNameTrans.Visible = labelDateTrans.Visible = calendarDateTrans.Visible = true;
                    buttonStopTrans1.Visible = false;
                    labelJobsMessage.Text = "";

                    labelJobNameTrans.Location = new Point(77, 17);
                    editJobNameTrans.Location = new Point(167, 14);
                    editJobNameTrans.Size = new Size(167, 20);
                    labelOperatorNameTrans.Location = new Point(77, 61);
                    editOperatorNameTrans.Location = new Point(167, 58);
                    editOperatorNameTrans.Size = new Size(167, 20);
                    labelDateTrans.Location = new Point(77, 104);
                    calendarDateTrans.Location = new Point(167, 100);
                    calendarDateTrans.Size = new Size(96, 23);
                    buttonNext.Invoke((EventHandler)(delegate
                    {
                        buttonNext.Enabled = false;
                    }));
                    uiTabCommunication.SelectedTab = uiTabCommunication.TabPages[3];
                }
                else
                {
                    buttonNext.Invoke((EventHandler)(delegate
                    {
                        buttonNext.Enabled = false;
                    }));
                    InitiateDataTransmitting();
                }
            }
            else if (nCurrentPos == 3)
            {
                // Next is enabled again before transmission starts from the job details page.
                buttonNext.Invoke((EventHandler)(delegate
                {
                    buttonNext.Enabled = true;
                }));
                InitiateDataTransmitting();
            }
            else if (nCurrentPos == 5)
            {
                // Export runs in one step, after which only Finish is left to close the wizard.
                ExecuteDataExportation();
                buttonNext.Enabled = false;
                buttonFinish.Enabled = true;
            }
        }

        /// <summary>
        /// Finish performs the same action as Cancel and closes the dialog.
        /// </summary>
        private void buttonFinish_Click(object sender, System.EventArgs e)
        {
            this.buttonCancel_Click(sender, e);
        }

        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The reception and transmission pages share one handler for editing the communication
        /// parameters.
        /// </summary>
        private void buttonParametersRec_Click(object sender, System.EventArgs e)
        {
            buttonCommClicked();
        }



        private void buttonParametersTrans_Click(object sender, System.EventArgs e)
        {
            buttonCommClicked();
        }



        /// <summary>
        /// Marks the reception as interrupted, shows the message and stops every reception timer,
        /// so no pending timer can keep acting on the port. All navigation buttons are then enabled
        /// again.
        /// </summary>
        private void buttonStopRec_Click(object sender, System.EventArgs e)//receive operation interrupted
        {
            ma_bInterrompeu = true;
            MudaBotaoReceber(string.Format(CommunicationStringTable.ReceptionInterrupted), true);
            DisableAllReceptionTimer();

            buttonStopRec.Invoke((EventHandler)(delegate
            {
                this.buttonStopRec.Enabled = false;
            }));
            buttonPrevious.Invoke((EventHandler)(delegate
            {
                this.buttonPrevious.Enabled = true;
            }));
            buttonNext.Invoke((EventHandler)(delegate
            {
                this.buttonNext.Enabled = true;
            }));
            buttonFinish.Invoke((EventHandler)(delegate
            {
                this.buttonFinish.Enabled = true;
            }));
            // Discards any partial data and clears ma_bDataReceived, so the next press of Next on
            // the reception page starts a new reception instead of formatting incomplete text.
            ma_bDataReceived = false;
            ma_oszBuffer = new StringBuilder();
        }

        /// <summary>
        /// Both stop buttons, one on the transmission page and one on the job details page, run the
        /// same stop routine.
        /// </summary>
        private void buttonStopTrans_Click(object sender, System.EventArgs e)
        {
            ButtonStopTransClicked();
        }

        private void buttonStopTrans1_Click(object sender, System.EventArgs e)
        {
            ButtonStopTransClicked();
        }
        #endregion

    }
}
