/*
 * Nested enums for the communication wizard dialog: collector protocol steps, error kinds, wizard
 * operations and pages, serial control bytes, collector models, manufacturers, raw-file settings
 * and numeric record codes. Every member has an explicit integer, so any cast to or from int, or
 * any value stored as a number, depends on these exact values. Several enums reuse member names
 * with different numbers, so convert between them by name, not by cast.
 */
using Bentley.topoGRAPH.Dialogs.DlgBasic;

namespace Bentley.topoGRAPH.Dialogs.Surveying.Communication {
	public partial class DlgCommunicationWizard : DlgParent
    {
        #region enums

        /// <summary>
        /// Steps start at 1, so the default (zero) ColectorOperation, NADA, is no step of the
        /// collector protocol and can be told apart from any real one.
        /// </summary>
        public enum ColectorOperation {
            NADA = 0,
            TESTANDO_GEO = 1,
            PEGA_GEO_NOMES = 2,
            PEGA_GEO_DADOS = 3,
            COMANDO_M = 4,
            COMANDO_OM = 5,
            LEICA_INIT = 6,
            LEICA_TEST = 7,
            LEICA_GET_FIRMWARE = 8,
            LEICA_GET_RESP = 9,
            LEICA_GET_OUTPUTFORMAT = 10,
            LEICA_GET_INSTRTYPE = 11,
            LEICA_GET_CODECONFLIST = 12,
            LEICA_GET_JOBCONFLIST = 13,
            LEICA_GET_FORMCONFLIST = 14,
            LEICA_GET_FORMSET = 15,
            LEICA_GET_JOBSNDCOORD = 16,
            ESPERANDO_B7 = 17,
            ESPERANDO_BCC = 18,
            ENVIA_GEO_NOME = 19
        };

        public enum CommErrorType {
			NONE = 0,
			PORT_NO_EXIST = 1,
			PORT_NOT_OPEN = 2,
			EQUIP_NOT_RESPOND = 3
		}

		/// <summary>
		/// These values differ from the TabPage members of the same name (RECEIVE is 0 here but 1
		/// in TabPage), so casting one enum into the other gives the wrong member.
		/// </summary>
		public enum CommOperation {
			RECEIVE = 0,
			TRANSMIT = 1,
			FORMAT = 2,
			EXPORT = 3,
			REMOVE = 4,
			TRANSMIT_CODE = 5,
			TRANSMIT_UDS = 6,
			EXPORT_TDC = 7,
		}

		/// <summary>
		/// Mostly ASCII control codes; CHAR_EOT is 0x1A (SUB) and GEO_EOT is 0x3E ('&gt;').
		/// PSION_INI and PSION_END share their values with ENQ and EOT, so ToString on 0x05 or 0x04
		/// may return either name, and a switch cannot list both names as cases. The underlying
		/// type is int, so a cast to byte is needed to put a value in a byte buffer.
		/// </summary>
		public enum ControlChar {
			ACK = 0x06,
			STX = 0x02,
			ETX = 0x03,
			EOT = 0x04,
			ENQ = 0x05,
			XON = 0x11,
			XOFF = 0x13,
			NAK = 0x15,
			GEO_EOT = 0x3e,
			PSION_INI = 0x05,
			PSION_END = 0x04,
			CHAR_EOT = 0x1a,
			YOM3_END = 0xFF,
			CR = 0x0d,
			LF = 0x0a
		}
        
        /// <summary>
        /// Private, so only DlgCommunicationWizard's own members can use it; _NENHUM is the zero
        /// default.
        /// </summary>
        private enum tipoLeitura
        {
            _NENHUM = 0,
            _ESTACAO = 1,
            _RE = 2,
            _VANTE = 3,
            _VALOR = 4, // se veio un valor sem codigo anterior.
            _LEVANT_COORD = 5 // no levantamento por coordendas a leitura sempre sera do tipo VALOR qdo vier codigo 38 - ESTE
        }        

		/// <summary>
		/// Values run without gaps from 0 to 73. TOPCON, LEICA and YOM3 are 21, 5 and 28 here but
		/// 0, 1 and 9 in Manufacturer, so a model must never be cast to a manufacturer.
		/// </summary>
		public enum DataColectorModel {
			PSION = 0,
			GTS210 = 1,
			GTS220 = 2,
			GTS700 = 3,
			GTS310 = 4,
			LEICA = 5,
			GEODIMETRO = 6,
			COLET48 = 7,
			DR48 = 8,
			DTM300 = 9,
			DTM310 = 10,
			DTM330 = 11,
			DTM400 = 12,
			DTM500 = 13,
			DTM510 = 14,
			DTM700 = 15,
			DTM800 = 16,
			SOKKIA = 17,
			S600 = 18,
			S500 = 19,
			C100 = 20,
			TOPCON = 21,
			NIKON = 22,
			GTS600 = 23,
			TRIMBLE = 24,
			SURVCONTROL = 25,
			T3305DR = 26,
			TGLINK = 27,
			YOM3 = 28,
			_3TA5 = 29,
			NTS325 = 30,
			FC100 = 31,
			FC100A = 32,
			R300 = 33,
			R100 = 34,
			PCS300 = 35,
			FOIF = 36,
			PEN = 37,
			GPT1000i = 38,
			GPT1000iA = 39,
			DTM302 = 40,
			CTS3000 = 41,
			FOIF670680 = 42,
			KOLIDA445 = 43,
			NTS300R = 44, //SOKKIA NTS300R
			CST205 = 45,
			SOKKIA_SETK = 46,
			KOLIDA405R = 47,
            NTS355R =48,
            FOIF6805 =49,
            DTM362 =50,
			TOPSURVRAW=51,
			TOPSURVGTS6=52,
			GD5=53,
			SOUTH_NTS352R = 54,
			MTS802R  = 55 ,
			R400 =56,
			TOPSURVGTS7=57,
			FOIF650=58,
			KOLIDA442R=59,
			SANDING_755R=60,
			RUIDE_RTS_825R=61,
			RUIDE_RTS_865R=62,
			GEOMAX_ZT20=63,
			GEOMAX_ZOOM2030=64,
			GEODETIC_GT2=65,
			GEODETIC_GW2=66,
			GEODETIC_G2=67,
			TOPCON_ES_SERIES=68,
			TOPCON_OS_SERIES_TOPSURV=69,
			TOPCON_ES_SERIES_SOKKIA=70,
			TOPCON_OS_SERIES_SOKKIA=71,
			ALCANCE_ATS602R=72,
			KERN=73,			
		}
		/// <summary>
		/// Members match ReceivingDataType by both name and number, so an int cast between the two
		/// keeps the same name.
		/// </summary>
		public enum FormattingDataType {
			FIELDBOOK = 0,
			COORDINATES = 1,
			SETOUT = 2,
		}
		/// <summary>
		/// Values start at 1, so default(Leica_Face) is 0, which has no name, and Enum.IsDefined
		/// returns false for it.
		/// </summary>
		public enum Leica_Face {
			FACE_DIRETA = 1,
			FACE_INVERTIDA = 2,
			MEDIA = 3
		}
		
		public enum Manufacturer {			
			TOPCON = 0,
			LEICA = 1,
			NIKON = 2,
			SOKKIA = 3,
			GEODIMETER = 4,
			TRIMBLE = 5,
			TRIMBLE_3305 = 6,
			PENTAX = 7, 
			PSIONLZ_64 = 8,
			YOM3 = 9,
            GEODETIC=10,
			FOIF_RTS_OTS=11,
			KOLIDA=12,
			BERGER = 13,
			SOUTH_NTS_352R = 14,
			MATO_MTS_802R  = 15 ,
			SANDING_STS_755_R = 16,
			RUIDE = 17,
			GEOMAX = 18,
			ALCANCE = 19
		}

		public enum RawAngleUnit {
			Gons = 0,
			DDDMMSS = 1,
		}
		public enum RawAzimuthZero {
			North = 0,
			South = 1,
		}

		/// <summary>
		/// CO_JOB jumps to 99, so every int from 8 to 98 casts to an unnamed value.
		/// </summary>
		public enum RawComentType{
		CO_DESCONHECIDO=0,
		CO_INSTRUMENT=1,
		CO_DIST_UNITS=2,
		CO_ANGLE_UNITS=3,
		CO_ZERO_AZIMUTH=4,
		CO_ZERO_VA=5,
		CO_COORD_ORDER=6,
		CO_HA_RAW_DATA=7,
		CO_JOB=99,
		}

		public enum RawCoordOrder {
			NEZ = 0,
			ENZ = 1,
		}

		public enum RawDistanceUnit {
			Meters = 0,
			Us_Fts = 1,
			I_Fts = 2,
		}

		/// <summary>
		/// Azimuth is the only member and is also the default value.
		/// </summary>
		public enum RawHorizAngType {
			Azimuth = 0,
		}

		public enum RawVertAngZero {
			Zenith = 0,
			Horizontal = 1,
		}

		public enum ReceivingDataType {
			FIELDBOOK = 0,
			COORDINATES = 1,
			SETOUT =2,
		}

		public enum TabPage {
			SELECTION = 0,
			RECEIVE = 1,
			TRANSMIT = 2,
			JOBSELECTION = 3,
			FORMAT = 4,
			EXPORT = 5,
			PARAMETER = 6,
		}
        
        /// <summary>
        /// Codes are sparse and not listed in numeric order (FIM, 61, follows RE, 62). An int that
        /// is not listed still casts, but to an unnamed value. NORTE1, ESTE1 and COTA1 equal NORTE,
        /// ESTE and COTA plus 300, e.g. 37 + 300 = 337.
        /// </summary>
        public enum GEO_CODE {
            UM = 0,
            ESTACAO = 2,
            HI = 3,
            DESCRICAO = 4,
            PONTO = 5,
            HS = 6,
            AHIRR = 7,
            AVIRR = 8,
            DISTANCIA = 9,
            DIST_REDUZ = 11,
            AREAFILE = 15,
            AHI = 17,
            AVI = 18,
            AH_REF = 21,
            AH = 24,
            AV = 25,
            OBRA = 50,
            DATA = 51,
            HORA = 52,
            OPERADOR = 53,
            EQUIPAMENTO = 55,
            RE = 62,
            VANTE = 97,
            FIM = 61,
            NORTE = 37,
            ESTE = 38,
            COTA = 39,
            DELTANORTE = 40,
            DELTAESTE = 41,
            DELTACOTA = 42,
            NORTE1 = 337,
            ESTE1 = 338,
            COTA1 = 339,
            CODLINHA = 95
        };
        public enum TipoArqNikon {
			Desconhecido = 0,
			CadernetaRaw = 1,
			CoordenadaRaw = 2,
			CadernetaSDR = 3,
			CoordenadaSDR = 4,
		}
        
        #endregion
    }
}
