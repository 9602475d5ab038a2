using System.Collections.Generic;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using TortaTix.Roads.Sections;
using TortaTix.Roads.VerticalAlignment;

namespace Bentley.topoGRAPH.Dialogs.Sections {
    /// <summary>
    /// Classe que implementa a janela de edição da criação de seções tranversais.
    /// </summary>
    /// <seealso cref="DlgBasic.DlgNewDocument" />
    public partial class DlgNewSections : DlgNewDocument {
        /// <summary>
        /// Obtém o alinhamento vertical relacionado as seções transversais.
        /// </summary>
        /// <value>
        /// O alinhamento vertical.
        /// </value>
        CPVAlignment VAlignment { get; set; }

        /// <summary>
        /// Inicializa uma nova instância da <see cref="DlgNewSections"/> class.
        /// </summary>
        /// <param name="caption">Título da janela.</param>
        /// <param name="existingNames">Lista dos nomes dos alinhamentos existentes.</param>
        /// <param name="vAlignment">Alinhamento vertical.</param>
        /// <param name="sections">Seções transversais.</param>
        /// <param name="projectFolder">Pasta do projeto.</param>
        public DlgNewSections(string caption, List<string> existingNames, CPVAlignment vAlignment, CPSections sections, string projectFolder)
            : base(caption, sections, projectFolder, existingNames, CPTG3DStrings.String64, true) {
            // Designer setup must run before the alignment is stored, since the Load handler reads
            // both the combo and VAlignment.
            InitializeComponent();
            this.VAlignment = vAlignment;
        }

        /// <summary>
        /// Manipula o evento Load.
        /// </summary>
        /// <param name="sender">Objeto Sender.</param>
        /// <param name="e">Parâmetros EventArgs.</param>
        private void DlgNewSections_Load(object sender, System.EventArgs e) {
            // The combo is read-only and lists just this one alignment, so index 0 is always the
            // related alignment; a null vAlignment would throw here.
            this.comboVertical.Items.Add(this.VAlignment.Name, this.VAlignment);
            this.comboVertical.SelectedIndex = 0;
        }

        /// <summary>
        /// Pré verificação dos campos.
        /// </summary>
        /// <returns></returns>
        protected override bool ValidateControls() {
            // Adds no checks of its own yet; the base result decides validity.
            if (!base.ValidateControls()) {
                return false;
            }

            return true;
        }
    }
}
