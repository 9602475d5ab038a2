using System.Collections.Generic;
using System.Windows.Forms;
using SysaNix;
using CPGraphic.Document;
using TortaTix.Roads.Exchange.Document;
using TortaTix.Roads.Exchange.DocParser.TG;
using TortaTix.Roads.HorizontalAlignment;
using Bentley.topoGRAPH.Dialogs.DlgBasic;

namespace Bentley.topoGRAPH.Dialogs.Roads
{
    /// <summary>
    /// A new road document whose horizontal alignment is read from a file: the name, description, author and
    /// date as for a new document, then the file of horizontal curves.
    /// </summary>
    public class DlgRoadImport : DlgNewDocument
    {
        private readonly CPGraphDocRoad docRoad;

        public DlgRoadImport(CPGraphDocRoad docRoad, List<string> existingNames)
            : base(DlgRoadImportStrings.ImportedFrom, docRoad, string.Empty, existingNames, CPTG3DStrings.String56, true)
        {
            this.docRoad = docRoad;
        }

        /// <summary>
        /// Asks for the horizontal alignment file and reads its curves into the road; false keeps the dialog
        /// open when no file is chosen or the file holds no curve.
        /// </summary>
        protected override bool OnOK()
        {
            using (OpenFileDialog fileDialog = new OpenFileDialog())
            {
                fileDialog.Filter = DlgRoadImportStrings.MSFileFilter_Horizontal;
                if (fileDialog.ShowDialog(this) != DialogResult.OK)
                    return false;

                CPCurveHCollection curves = new CPTgHParser().Parse(new CPPlainDocument(fileDialog.FileName)) as CPCurveHCollection;
                if (curves == null || curves.Count == 0)
                {
                    CPUserMessage.ShowError(string.Format(DlgRoadImportStrings.TGH_error, fileDialog.FileName, string.Empty));
                    return false;
                }

                base.OnOK();
                foreach (CPCurveH curve in curves)
                    docRoad.HAlignment.Curves.Add(curve);
            }
            return true;
        }
    }
}
