using System;
using System.Globalization;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Bentley.topoGRAPH.Dialogs.DlgBasic;

using Bentley.MicroStation;
using TortaTix = Bentley.TG.Geometric;
using SysaNix = Bentley.TG.Basic;
using CPGraphic = Bentley.TG.Graphic;
using ClnFwk = Bentley.topoGRAPH.Dialogs.Surveying.Communication.CommunicationFramework;

namespace Bentley.topoGRAPH.Dialogs.Surveying.Communication
{
    public partial class DlgCommunicationWizard : DlgParent
    {
        private DataColectorModel selectedModel;
        private CPGraphic.Document.CPGraphDocSurveyFieldBook fieldbookDoc;
        private CPGraphic.Document.CPGraphDocTopographic coordinateDoc;
        private SysaNix.AngularUnit angleUnit;

        private TortaTix.Surveying.CPSurveySession ma_poSecLei;
        private TortaTix.Surveying.CPSurveyStation ma_poEstacao;
        private TortaTix.Surveying.CPSurveySightedPointTS ma_poVisTot;
        private TortaTix.Surveying.EquipmentType EquipmentType;

        private ReceivingDataType dataType;
        private string jobName;
        private StringBuilder ma_oszBuffer;
        //Buffer de dados que armazena as linhas dos dados do arquivo de trabalho a ser recebido.
        private List<String> ma_aoszLinha;
        private string currentDataFileName;
        /// <summary>
        /// Used for every number parse; commas are changed to dots first, so this provider should
        /// take '.' as its decimal separator.
        /// </summary>
        private NumberFormatInfo doubleFormatProvider;
        private string oszCRLF;
        //-Getac-
        private string ma_oszBuffCod = null;
        private List<String> colectorsNames;
        private string operatorName;
    }
}
