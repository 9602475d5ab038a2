/*
 * Edits one lot of the drawing's first lot plan. The constructor reads that plan's settings to set
 * decimal precision and to enable the optional area fields, and fills the block combo. In edit
 * mode it also locks the main fields and records where the lot sits. On Load the lot's values are
 * copied into the controls. On OK the name is validated, and only if it passes are the control
 * values written back into the same CPLot object. Optional areas are stored as
 * double.PositiveInfinity in the lot and shown as null in the controls.
 */
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using SysaNix;
using TortaTix.GeoReferencing;
using CPGraphic.Document;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Bentley.topoGRAPH.Dialogs.LandLot
{
  public partial class DlgTGLot : DlgParent
  {
    /// <summary>
    /// Set once in the constructor; it decides both which fields are locked and how ValidateLotName
    /// treats a name that matches an existing lot.
    /// </summary>
    private bool isEditing;

    /// <summary>
    /// LotPlans[0] is read directly here and throughout, so the document is expected to hold at
    /// least one lot plan.
    /// </summary>
    public DlgTGLot(CPLot receivedLot, CPGraphDoc currentDrawingdoc, bool editing = false)
    {
      InitializeComponent();

      CurrentDrawingDoc = currentDrawingdoc;
      // Validar/Atualizar precisões de área e deltas
      var settings = CurrentDrawingDoc.LotPlans[0].LotPlanSettings;
      // Builds a display pattern from the configured precision; for example, precision 2 gives
      // "0.00" and precision 3 gives "0.000".
      areaFormatString = string.Format("0." + new string('0', settings.LotPlanAreaM2Precision));
      linearFormatString = string.Format("0." + new string('0', settings.LotPlanLinearPrecision));

      // The combo is filled before TheLot is assigned; the block is selected later, in
      // LotDataToDialog, when the form loads.
      PopulateBlockComboBox();

      TheLot = receivedLot;
      isEditing = editing;

      #region Habilitar/Desabilitar Propriedades   
      editDeductionType.Enabled = settings.ShowDeduction;
      editDeductionValue.Enabled = settings.ShowDeduction;
      editLegalReserve.Enabled = settings.ShowLegalReserve;
      editPermanentPreservation.Enabled = settings.ShowPermanentPreservation;
      editNetArea.Enabled = settings.ShowNetArea;

      // Editar precisões
      editArea.DecimalDigits = settings.LotPlanAreaM2Precision;
      editPerimeter.DecimalDigits = settings.LotPlanLinearPrecision;
      editDeductionValue.DecimalDigits = settings.LotPlanAreaM2Precision;
      editLegalReserve.DecimalDigits = settings.LotPlanAreaM2Precision;
      editPermanentPreservation.DecimalDigits = settings.LotPlanAreaM2Precision;
      editNetArea.DecimalDigits = settings.LotPlanAreaM2Precision;

      editArea.FormatString = areaFormatString;
      editPerimeter.FormatString = linearFormatString;
      editDeductionValue.FormatString = areaFormatString;
      editLegalReserve.FormatString = areaFormatString;
      editPermanentPreservation.FormatString = areaFormatString;
      editNetArea.FormatString = areaFormatString;
      #endregion      

      // In edit mode the name, block, area, perimeter and net area cannot be changed.
      if (isEditing)
      {
        // Travar os campos principais
        editLotName.Enabled = false;
        comboBlockName.Enabled = false;
        editArea.Enabled = false;
        editPerimeter.Enabled = false;
        editNetArea.Enabled = false;

        #region Identificar Qual Lote está sendo Editado com Base no Argumento Lote
        // The lot is matched by name, and break leaves only the inner loop. If several blocks hold
        // the same name, the last matching block's indices are kept; if nothing matches, both
        // indices stay at their default of 0.
        for (int i = 0; i < CurrentDrawingDoc.LotPlans[0].Blocks.Count; i++)
        {
          CPLotBlock block = CurrentDrawingDoc.LotPlans[0].Blocks[i];
          for (int j = 0; j < block.Lots.Count; j++)
          {
            CPLot lot = block.Lots[j];
            if (lot.Name == receivedLot.Name)
            {
              CurrentBlockIdx = i;
              CurrentLotIdx = j;
              break;
            }
          }
        }
        #endregion
      }
    }

    /// <summary>
    /// Preenche o combo box com os blocos atualmente salvos no XAttribute de blocos
    /// </summary>
    private void PopulateBlockComboBox()
    {
      // Blocks are rebuilt from the document's XAttributes only when the first plan exists but has
      // no blocks yet.
      if (CurrentDrawingDoc.LotPlans.Count > 0 && CurrentDrawingDoc.LotPlans[0].Blocks.Count == 0)
        TGUtilities.BuildLotBlocksFromXAttributes(CurrentDrawingDoc);

      List<string> blocks = new List<string>();
      foreach (CPLotBlock block in CurrentDrawingDoc.LotPlans[0].Blocks)
      {
        // Duplicate block names collapse to a single combo item, kept in order of first
        // appearance.
        if (!blocks.Contains(block.Name))
          blocks.Add(block.Name);
      }

      foreach (string i in blocks)
      {
        Janus.Windows.EditControls.UIComboBoxItem item = new Janus.Windows.EditControls.UIComboBoxItem(i);
        comboBlockName.Items.Add(item);
      }
    }

    private void DlgTGLot_Load(object sender, EventArgs e)
    {
      LotDataToDialog();
    }

    #region Métodos de Controle de Qualidade do Código = Otimização/Correção
    /// <summary>
    /// Resetting DialogResult to None cancels the close that btOk's DialogResult.OK would cause, so
    /// the dialog stays open for correction.
    /// </summary>
    private void btOk_Click(object sender, EventArgs e)
    {
      if (!ValidateLotName())
      {
        this.DialogResult = DialogResult.None;
      }
      else
      {
        DialogToLotData();
      }
    }
    /// <summary>
    /// Verifica se o nome de lote informado já existe. Se existir, 
    /// avisa o usuário e retorna false, caso contrário retorna true;
    /// </summary>
    private bool ValidateLotName()
    {
      bool result = true;

      // An empty name is rejected at once with its own message, before any lookup.
      if (LotName.Length == 0)
      {
        CPUserMessage.Show(LandLotStrings.LotNameInvalid, MessageType.Error);
        return false;
      }

      for (int i = 0; i < CurrentDrawingDoc.LotPlans[0].Blocks.Count; i++)
      {
        CPLotBlock block = CurrentDrawingDoc.LotPlans[0].Blocks[i];
        for (int j = 0; j < block.Lots.Count; j++)
        {
          CPLot lot = block.Lots[j];
          if (lot.Name == LotName)
          {
            // When editing, a match counts as a duplicate only inside the lot's own block at a
            // different index. For example, editing lot (1,2) named "A": the match at (1,2) is
            // skipped, (1,0) fails, and (0,3) passes. When creating, any match fails.
            if (isEditing)
            {
              if (i == CurrentBlockIdx)
              {
                if (j == CurrentLotIdx)
                  continue;
                else
                  result = false;
              }
            }
            else
              result = false;
          }
        }
      }

      // All lots are scanned first, so at most one duplicate message is shown.
      if (!result)
        CPUserMessage.Show(LandLotStrings.LotExists, MessageType.Error);

      return result;
    }
    #endregion
    #region Transição de Valores do Plano para a Dialog

    void LotDataToDialog()
    {
      editLotName.Text = TheLot.Name;
      comboBlockName.SelectedValue = TheLot.BlockName;
      editArea.Value = TheLot.Area;
      editPerimeter.Value = TheLot.Perimeter;
      editDeductionType.Text = TheLot.DeductionType;
      // Infinity in the lot becomes an empty control; otherwise the stored value is shown.
      if (TheLot.DeductionArea == double.PositiveInfinity)
        editDeductionValue.Value = null;
      else
        editDeductionValue.Value = TheLot.DeductionArea;
      if (TheLot.LegalReserve == double.PositiveInfinity)
        editLegalReserve.Value = null;
      else
        editLegalReserve.Value = TheLot.LegalReserve;
      if (TheLot.PermanentPreservation == double.PositiveInfinity)
        editPermanentPreservation.Value = null;
      else
        editPermanentPreservation.Value = TheLot.PermanentPreservation;

      if (TheLot.NetArea == double.PositiveInfinity)
        editNetArea.Value = null;
      else
        editNetArea.Value = TheLot.NetArea;
      editProprietary.Text = TheLot.Proprietary;
    }
    void DialogToLotData()
    {
      TheLot.Name = editLotName.Text;
      TheLot.BlockName = comboBlockName.Text;
      // Area and perimeter are copied from RealValue with no null check, unlike the optional
      // fields below.
      TheLot.Area = editArea.RealValue;
      TheLot.Perimeter = editPerimeter.RealValue;
      TheLot.DeductionType = editDeductionType.Text;
      // A null control is stored as infinity, the reverse of LotDataToDialog, so an empty field
      // stays empty when the lot is reopened.
      TheLot.DeductionArea = editDeductionValue.Value == null ? double.PositiveInfinity : editDeductionValue.RealValue;
      TheLot.LegalReserve = editLegalReserve.Value == null ? double.PositiveInfinity : editLegalReserve.RealValue;
      TheLot.PermanentPreservation = editPermanentPreservation.Value == null ? double.PositiveInfinity : editPermanentPreservation.RealValue;
      TheLot.NetArea = editNetArea.Value == null ? double.PositiveInfinity : editNetArea.RealValue;
      TheLot.Proprietary = editProprietary.Text;
    }
    #endregion
  }
}
