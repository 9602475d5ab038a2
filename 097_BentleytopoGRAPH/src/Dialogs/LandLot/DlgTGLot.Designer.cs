using System;
namespace Bentley.topoGRAPH.Dialogs.LandLot
{
  partial class DlgTGLot
  {
    #region Propriedades de Apoio para o Geo-Referenciamento
    public CPGraphic.Document.CPGraphDoc CurrentDrawingDoc { get; set; }
    public TortaTix.GeoReferencing.CPLot TheLot { get; set; }
    public int CurrentBlockIdx { get; set; }
    public int CurrentLotIdx { get; set; }

    public string LotName { get { return editLotName.Text; } }
    public string BlockName { get { return comboBlockName.Text; } }

    public double Area { get { return editArea.RealValue; } }
    public double Perimeter { get { return editPerimeter.RealValue; } }
    public string DedutionType { get { return editDeductionType.Text; } }

    public double DeductionArea
    {
      get
      {
        if (editDeductionValue.Value != null)
          return editDeductionValue.RealValue;
        else
          return double.PositiveInfinity;
      }
    }
    public double LegalReserve
    {
      get
      {
        if (editLegalReserve.Value != null)
          return editLegalReserve.RealValue;
        else
          return double.PositiveInfinity;
      }
    }
    public double PermanentPreservation
    {
      get
      {
        if (editPermanentPreservation.Value != null)
          return editPermanentPreservation.RealValue;
        else
          return double.PositiveInfinity;
      }
    }
    public double NetArea
    {
      get
      {
        if (editNetArea.Value != null)
          return editNetArea.RealValue;
        else
          return double.PositiveInfinity;
      }
    }

    public string Proprietary { get { return editProprietary.Text; } }
    #endregion
    #region Variáveis de Apoio para o Geo-Referenciamento
    string areaFormatString = "";
    string linearFormatString = "";
    #endregion


    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgTGLot));
      this.btCancel = new Janus.Windows.EditControls.UIButton();
      this.btOk = new Janus.Windows.EditControls.UIButton();
      this.labelName = new System.Windows.Forms.Label();
      this.editLotName = new Janus.Windows.GridEX.EditControls.EditBox();
      this.labelBlock = new System.Windows.Forms.Label();
      this.labelArea = new System.Windows.Forms.Label();
      this.editArea = new CPControls.CPNumericEditBox();
      this.editPerimeter = new CPControls.CPNumericEditBox();
      this.labelPermeter = new System.Windows.Forms.Label();
      this.label1 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.comboBlockName = new Janus.Windows.EditControls.UIComboBox();
      this.editDeductionType = new Janus.Windows.GridEX.EditControls.EditBox();
      this.label3 = new System.Windows.Forms.Label();
      this.label4 = new System.Windows.Forms.Label();
      this.editDeductionValue = new CPControls.CPNumericEditBox();
      this.editLegalReserve = new CPControls.CPNumericEditBox();
      this.label5 = new System.Windows.Forms.Label();
      this.label6 = new System.Windows.Forms.Label();
      this.label7 = new System.Windows.Forms.Label();
      this.editPermanentPreservation = new CPControls.CPNumericEditBox();
      this.label8 = new System.Windows.Forms.Label();
      this.label9 = new System.Windows.Forms.Label();
      this.editNetArea = new CPControls.CPNumericEditBox();
      this.label10 = new System.Windows.Forms.Label();
      this.editProprietary = new Janus.Windows.GridEX.EditControls.EditBox();
      this.label11 = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // btCancel
      // 
      resources.ApplyResources(this.btCancel, "btCancel");
      this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btCancel.Name = "btCancel";
      this.btCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Office2007;
      this.btCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
      // 
      // btOk
      // 
      resources.ApplyResources(this.btOk, "btOk");
      this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btOk.Name = "btOk";
      this.btOk.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Office2007;
      this.btOk.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
      this.btOk.Click += new System.EventHandler(this.btOk_Click);
      // 
      // labelName
      // 
      resources.ApplyResources(this.labelName, "labelName");
      this.labelName.Name = "labelName";
      // 
      // editLotName
      // 
      resources.ApplyResources(this.editLotName, "editLotName");
      this.editLotName.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
      this.editLotName.MaxLength = 50;
      this.editLotName.Name = "editLotName";
      this.editLotName.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2007;
      this.editLotName.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
      // 
      // labelBlock
      // 
      resources.ApplyResources(this.labelBlock, "labelBlock");
      this.labelBlock.Name = "labelBlock";
      // 
      // labelArea
      // 
      resources.ApplyResources(this.labelArea, "labelArea");
      this.labelArea.Name = "labelArea";
      // 
      // editArea
      // 
      resources.ApplyResources(this.editArea, "editArea");
      this.editArea.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
      this.editArea.DecimalDigits = 2;
      this.editArea.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
      this.editArea.FormatString = "0.00";
      this.editArea.LinearUnit = SysaNix.MeasurementSystem.English;
      this.editArea.Name = "editArea";
      this.editArea.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
      this.editArea.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2007;
      this.editArea.RealValue = double.PositiveInfinity;
      this.editArea.ShowUnit = false;
      this.editArea.Value = null;
      this.editArea.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
      this.editArea.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
      // 
      // editPerimeter
      // 
      resources.ApplyResources(this.editPerimeter, "editPerimeter");
      this.editPerimeter.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
      this.editPerimeter.DecimalDigits = 2;
      this.editPerimeter.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
      this.editPerimeter.FormatString = "0.00";
      this.editPerimeter.LinearUnit = SysaNix.MeasurementSystem.English;
      this.editPerimeter.Name = "editPerimeter";
      this.editPerimeter.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
      this.editPerimeter.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2007;
      this.editPerimeter.RealValue = double.PositiveInfinity;
      this.editPerimeter.ShowUnit = false;
      this.editPerimeter.Value = null;
      this.editPerimeter.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
      this.editPerimeter.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
      // 
      // labelPermeter
      // 
      resources.ApplyResources(this.labelPermeter, "labelPermeter");
      this.labelPermeter.Name = "labelPermeter";
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // label2
      // 
      resources.ApplyResources(this.label2, "label2");
      this.label2.Name = "label2";
      // 
      // comboBlockName
      // 
      resources.ApplyResources(this.comboBlockName, "comboBlockName");
      this.comboBlockName.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
      this.comboBlockName.Name = "comboBlockName";
      this.comboBlockName.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Office2007;
      this.comboBlockName.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
      // 
      // editDeductionType
      // 
      resources.ApplyResources(this.editDeductionType, "editDeductionType");
      this.editDeductionType.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
      this.editDeductionType.MaxLength = 50;
      this.editDeductionType.Name = "editDeductionType";
      this.editDeductionType.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2007;
      this.editDeductionType.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
      // 
      // label3
      // 
      resources.ApplyResources(this.label3, "label3");
      this.label3.Name = "label3";
      // 
      // label4
      // 
      resources.ApplyResources(this.label4, "label4");
      this.label4.Name = "label4";
      // 
      // editDeductionValue
      // 
      resources.ApplyResources(this.editDeductionValue, "editDeductionValue");
      this.editDeductionValue.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
      this.editDeductionValue.DecimalDigits = 2;
      this.editDeductionValue.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
      this.editDeductionValue.FormatString = "0.00";
      this.editDeductionValue.LinearUnit = SysaNix.MeasurementSystem.English;
      this.editDeductionValue.Name = "editDeductionValue";
      this.editDeductionValue.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
      this.editDeductionValue.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2007;
      this.editDeductionValue.RealValue = double.PositiveInfinity;
      this.editDeductionValue.ShowUnit = false;
      this.editDeductionValue.Value = null;
      this.editDeductionValue.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
      this.editDeductionValue.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
      // 
      // editLegalReserve
      // 
      resources.ApplyResources(this.editLegalReserve, "editLegalReserve");
      this.editLegalReserve.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
      this.editLegalReserve.DecimalDigits = 2;
      this.editLegalReserve.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
      this.editLegalReserve.FormatString = "0.00";
      this.editLegalReserve.LinearUnit = SysaNix.MeasurementSystem.English;
      this.editLegalReserve.Name = "editLegalReserve";
      this.editLegalReserve.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
      this.editLegalReserve.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2007;
      this.editLegalReserve.RealValue = double.PositiveInfinity;
      this.editLegalReserve.ShowUnit = false;
      this.editLegalReserve.Value = null;
      this.editLegalReserve.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
      this.editLegalReserve.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
      // 
      // label5
      // 
      resources.ApplyResources(this.label5, "label5");
      this.label5.Name = "label5";
      // 
      // label6
      // 
      resources.ApplyResources(this.label6, "label6");
      this.label6.Name = "label6";
      // 
      // label7
      // 
      resources.ApplyResources(this.label7, "label7");
      this.label7.Name = "label7";
      // 
      // editPermanentPreservation
      // 
      resources.ApplyResources(this.editPermanentPreservation, "editPermanentPreservation");
      this.editPermanentPreservation.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
      this.editPermanentPreservation.DecimalDigits = 2;
      this.editPermanentPreservation.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
      this.editPermanentPreservation.FormatString = "0.00";
      this.editPermanentPreservation.LinearUnit = SysaNix.MeasurementSystem.English;
      this.editPermanentPreservation.Name = "editPermanentPreservation";
      this.editPermanentPreservation.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
      this.editPermanentPreservation.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2007;
      this.editPermanentPreservation.RealValue = double.PositiveInfinity;
      this.editPermanentPreservation.ShowUnit = false;
      this.editPermanentPreservation.Value = null;
      this.editPermanentPreservation.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
      this.editPermanentPreservation.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
      // 
      // label8
      // 
      resources.ApplyResources(this.label8, "label8");
      this.label8.Name = "label8";
      // 
      // label9
      // 
      resources.ApplyResources(this.label9, "label9");
      this.label9.Name = "label9";
      // 
      // editNetArea
      // 
      resources.ApplyResources(this.editNetArea, "editNetArea");
      this.editNetArea.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
      this.editNetArea.DecimalDigits = 2;
      this.editNetArea.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
      this.editNetArea.FormatString = "0.00";
      this.editNetArea.LinearUnit = SysaNix.MeasurementSystem.English;
      this.editNetArea.Name = "editNetArea";
      this.editNetArea.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
      this.editNetArea.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2007;
      this.editNetArea.RealValue = double.PositiveInfinity;
      this.editNetArea.ShowUnit = false;
      this.editNetArea.Value = null;
      this.editNetArea.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
      this.editNetArea.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
      // 
      // label10
      // 
      resources.ApplyResources(this.label10, "label10");
      this.label10.Name = "label10";
      // 
      // editProprietary
      // 
      resources.ApplyResources(this.editProprietary, "editProprietary");
      this.editProprietary.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
      this.editProprietary.MaxLength = 50;
      this.editProprietary.Name = "editProprietary";
      this.editProprietary.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2007;
      this.editProprietary.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
      // 
      // label11
      // 
      resources.ApplyResources(this.label11, "label11");
      this.label11.Name = "label11";
      // 
      // DlgTGLot
      // 
      this.AcceptButton = this.btOk;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btCancel;
      this.Controls.Add(this.editProprietary);
      this.Controls.Add(this.label11);
      this.Controls.Add(this.label9);
      this.Controls.Add(this.editNetArea);
      this.Controls.Add(this.label10);
      this.Controls.Add(this.label7);
      this.Controls.Add(this.editPermanentPreservation);
      this.Controls.Add(this.label8);
      this.Controls.Add(this.label6);
      this.Controls.Add(this.editLegalReserve);
      this.Controls.Add(this.label5);
      this.Controls.Add(this.label4);
      this.Controls.Add(this.editDeductionValue);
      this.Controls.Add(this.editDeductionType);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.comboBlockName);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.editPerimeter);
      this.Controls.Add(this.labelPermeter);
      this.Controls.Add(this.editArea);
      this.Controls.Add(this.labelArea);
      this.Controls.Add(this.labelBlock);
      this.Controls.Add(this.editLotName);
      this.Controls.Add(this.labelName);
      this.Controls.Add(this.btCancel);
      this.Controls.Add(this.btOk);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "DlgTGLot";
      this.Load += new System.EventHandler(this.DlgTGLot_Load);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private Janus.Windows.EditControls.UIButton btCancel;
    private Janus.Windows.EditControls.UIButton btOk;
    private System.Windows.Forms.Label labelName;
    private Janus.Windows.GridEX.EditControls.EditBox editLotName;
    private System.Windows.Forms.Label labelBlock;
    private System.Windows.Forms.Label labelArea;
    private CPControls.CPNumericEditBox editArea;
    private CPControls.CPNumericEditBox editPerimeter;
    private System.Windows.Forms.Label labelPermeter;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label2;
    private Janus.Windows.EditControls.UIComboBox comboBlockName;
    private Janus.Windows.GridEX.EditControls.EditBox editDeductionType;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label label4;
    private CPControls.CPNumericEditBox editDeductionValue;
    private CPControls.CPNumericEditBox editLegalReserve;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.Label label7;
    private CPControls.CPNumericEditBox editPermanentPreservation;
    private System.Windows.Forms.Label label8;
    private System.Windows.Forms.Label label9;
    private CPControls.CPNumericEditBox editNetArea;
    private System.Windows.Forms.Label label10;
    private Janus.Windows.GridEX.EditControls.EditBox editProprietary;
    private System.Windows.Forms.Label label11;
  }
}
