/*
 * A dialog that lists surfaces one per row, each with an import checkbox, the surface name and an
 * element-template combo cell. The constructor builds the rows with every box checked and the
 * template set to the localized "None". Each checkbox click checks whether any row is still
 * checked and enables or disables the Import accept button to match. After the dialog closes,
 * SelectedSurfaces turns the checked rows into SurfaceData records. The handlers and
 * SelectedSurfaces rely on the column order: checkbox 0, name 1, template 2.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using Bentley.MicroStation.Templates.Support;

namespace Bentley.DTM.Commands
{
  /// <summary>
  /// Dlg to select over DTMs and import options 
  /// </summary>
  public class LandXMLImportForm : System.Windows.Forms.Form
  {
    private System.Windows.Forms.Label m_label;
    private System.Windows.Forms.DataGridView m_dataGridSurfaces;
    private System.Windows.Forms.DataGridViewCheckBoxColumn colSurfaceCB;
    private System.Windows.Forms.DataGridViewTextBoxColumn colSurface;
    private System.Windows.Forms.DataGridViewComboBoxColumn colElmTemplate;
    private System.ComponentModel.Container components;

    // DataGridView event handler
    public void grid_CellValueChanged(Object sender, DataGridViewCellEventArgs e)
      {
      // Column 2 holds the DataGridViewElementTemplateCell added by the constructor.
      if (2 == e.ColumnIndex)
        {
        DataGridViewElementTemplateCell cell = (DataGridViewElementTemplateCell)this.m_dataGridSurfaces.Rows[e.RowIndex].Cells[e.ColumnIndex];
        }
      }

    // DataGridView event handler
    public void grid_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
      {
      int col = e.ColumnIndex;
      }

    // DataGridView event handler
    public void grid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
      {
      int col = e.ColumnIndex;
      }

    /// <summary>
    /// Raised by MyDataGridViewCheckBoxCell after a click changes its edited value; it enables
    /// Import only while at least one row will be checked.
    /// </summary>
    private void grid_EditedFormattedValueChanged(DataGridViewCheckBoxCell sender)
      {
      bool bAnySelected = false;
      // Check to see if any of the checkboxes are selected
      for (int i = 0; i < m_dataGridSurfaces.RowCount; ++i)
        {
        // Other rows are read through EditedFormattedValue so that uncommitted edits count; the
        // clicked row is skipped here and judged through sender below.
        if (i != sender.RowIndex && (bool)(m_dataGridSurfaces.Rows[i].Cells[sender.ColumnIndex].EditedFormattedValue))
          {
          bAnySelected = true;
          break;
          }
        }
      // Example: there are three rows, only row 1 is checked, and the user unchecks it. The loop
      // finds no other checked row and sender is false, so Import is disabled; checking any box
      // turns it back on.
      if (!(bool)(sender.EditedFormattedValue) && !bAnySelected)
        bAnySelected = false;
      else
        bAnySelected = true;

      // The cast assumes AcceptButton is the Button assigned in InitializeComponent.
      Button customOk = (Button)this.AcceptButton;
      customOk.Enabled = bAnySelected;
      }

    /// <summary>
    /// Builds one row per entry of surfaces, in order. If anything throws before the loop finishes,
    /// the finally block disposes the partly built form and the exception propagates.
    /// </summary>
    public LandXMLImportForm(string[] surfaces)
      {
      bool complete = false;
      try
        {

        InitializeComponent();
        // A resource ID that is not found shows as StringLocalizer's bracketed ID text instead of
        // failing.
        colSurfaceCB.HeaderText = StringLocalizer.Instance.GetLocalizedString("LABEL_Import");
        colSurface.HeaderText = StringLocalizer.Instance.GetLocalizedString("LABEL_Surface");
        colElmTemplate.HeaderText = StringLocalizer.Instance.GetLocalizedString("LABEL_ElementTemplate");

        // Intercept cell changed events
        m_dataGridSurfaces.CellValueChanged += new DataGridViewCellEventHandler(grid_CellValueChanged);
        m_dataGridSurfaces.CellBeginEdit += new DataGridViewCellCancelEventHandler(grid_CellBeginEdit);
        m_dataGridSurfaces.CellEndEdit += new DataGridViewCellEventHandler(grid_CellEndEdit);

        for (int surfaceIndex = 0; surfaceIndex < surfaces.Length; ++surfaceIndex)
          {
          string surface = surfaces[surfaceIndex];
          DataGridViewRow row = new DataGridViewRow();
          // The cell is not three-state, so its value is a plain bool that the handler and
          // SelectedSurfaces unbox.
          MyDataGridViewCheckBoxCell checkBoxCell = new MyDataGridViewCheckBoxCell(false);
          checkBoxCell.EditedFormattedValueChangedEvent += new MyDataGridViewCheckBoxCell.EditedFormattedValueChangedEventHandler(grid_EditedFormattedValueChanged);
          DataGridViewTextBoxCell textBoxCell = new DataGridViewTextBoxCell();
          DataGridViewElementTemplateCell elmTemplateCell = new DataGridViewElementTemplateCell();
          // Each row starts with the localized "None" as its only item and its value; the editing
          // control later replaces that list with the chosen path.
          string none = StringLocalizer.Instance.GetLocalizedString("ITEM_None");
          elmTemplateCell.Items.Add(none);
          elmTemplateCell.Value = none;

          checkBoxCell.Value = true;
          textBoxCell.Value = surface;
          // The tag keeps the name as passed in, so SelectedSurfaces can return it as
          // OriginalSurface beside the displayed text.
          textBoxCell.Tag = surface;
          row.Cells.Add(checkBoxCell);
          row.Cells.Add(textBoxCell);
          row.Cells.Add(elmTemplateCell);
          m_dataGridSurfaces.Rows.Add(row);
          }
        complete = true;
        }
      finally
        {
        // complete stays false only when an exception left the try block early.
        if (!complete) base.Dispose(true);
        }
      }

    /// <summary>
    /// Clean up used resources.
    /// </summary>
    void DisposeComponents()
      {
      if( components != null )
	components.Dispose();
      }

    void InitializeComponent()
      {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LandXMLImportForm));
      this.m_label = new System.Windows.Forms.Label();
      this.m_dataGridSurfaces = new System.Windows.Forms.DataGridView();
      this.colSurfaceCB = new System.Windows.Forms.DataGridViewCheckBoxColumn();
      this.colSurface = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.colElmTemplate = new System.Windows.Forms.DataGridViewComboBoxColumn();
      System.Windows.Forms.Button butImport = new System.Windows.Forms.Button();
      System.Windows.Forms.Button butCancel = new System.Windows.Forms.Button();
      ((System.ComponentModel.ISupportInitialize)(this.m_dataGridSurfaces)).BeginInit();
      this.SuspendLayout();
      // 
      // m_butImport
      // 
      resources.ApplyResources(butImport, "m_butImport");
      butImport.DialogResult = System.Windows.Forms.DialogResult.OK;
      butImport.Name = "m_butImport";
      butImport.UseVisualStyleBackColor = true;
      // 
      // m_butCancel
      // 
      resources.ApplyResources(butCancel, "m_butCancel");
      butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      butCancel.Name = "m_butCancel";
      butCancel.UseVisualStyleBackColor = true;
      // 
      // m_label
      // 
      resources.ApplyResources(this.m_label, "m_label");
      this.m_label.Name = "m_label";
      // 
      // m_dataGridSurfaces
      // 
      this.m_dataGridSurfaces.AllowUserToAddRows = false;
      this.m_dataGridSurfaces.AllowUserToDeleteRows = false;
      resources.ApplyResources(this.m_dataGridSurfaces, "m_dataGridSurfaces");
      this.m_dataGridSurfaces.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.m_dataGridSurfaces.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colSurfaceCB,
            this.colSurface,
            this.colElmTemplate});
      this.m_dataGridSurfaces.Name = "m_dataGridSurfaces";
      this.m_dataGridSurfaces.RowHeadersVisible = false;
      this.m_dataGridSurfaces.DataError += new DataGridViewDataErrorEventHandler(DataGridView_DataError);
      // 
      // colSurfaceCB
      // 
      this.colSurfaceCB.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
      resources.ApplyResources(this.colSurfaceCB, "colSurfaceCB");
      this.colSurfaceCB.Name = "colSurfaceCB";
      this.colSurfaceCB.Resizable = System.Windows.Forms.DataGridViewTriState.True;
      // 
      // colSurface
      // 
      resources.ApplyResources(this.colSurface, "colSurface");
      this.colSurface.Name = "colSurface";
      // 
      // colElmTemplate
      // 
      this.colElmTemplate.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.colElmTemplate.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
      resources.ApplyResources(this.colElmTemplate, "colElmTemplate");
      this.colElmTemplate.Name = "colElmTemplate";
      this.colElmTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
      this.colElmTemplate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
      // 
      // LandXMLImportForm
      // 
      this.AcceptButton = butImport;
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      resources.ApplyResources(this, "$this");
      this.CancelButton = butCancel;
      this.Controls.Add(butCancel);
      this.Controls.Add(butImport);
      this.Controls.Add(this.m_dataGridSurfaces);
      this.Controls.Add(this.m_label);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "LandXMLImportForm";
      this.ShowInTaskbar = false;
      this.Load += new System.EventHandler(this.LandXMLImportForm_Load);
      ((System.ComponentModel.ISupportInitialize)(this.m_dataGridSurfaces)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

      }

    // Do nothing
    private void LandXMLImportForm_Load(object sender, System.EventArgs e)
      {
      }

    /// <summary>
    /// Handling this event, even with an empty body, keeps the grid from showing its default error
    /// dialog for value or format errors, such as a combo value that is not among its items.
    /// </summary>
    void DataGridView_DataError(object sender, DataGridViewDataErrorEventArgs anError)
      {
      }

    /// <summary>
    /// Returns the surfaces the user selected.
    /// </summary>
    internal SurfaceData[] SelectedSurfaces
      {
      // Reads the rows in grid order. Each checked row gives the displayed name, the original name
      // from Tag and the template cell's formatted text. It reads the committed Value, so a
      // checkbox edit that was not committed is not seen.
      get
        {
        List<SurfaceData> selectedSurfaces = new List<SurfaceData>();
        foreach (DataGridViewRow row in m_dataGridSurfaces.Rows)
          {
          DataGridViewCheckBoxCell checkBoxCell = ((DataGridViewCheckBoxCell)row.Cells[0]);
          // Unboxing assumes Value holds a bool; the constructor sets true on every row.
          if ((bool)checkBoxCell.Value == true)
            {
            DataGridViewTextBoxCell textBoxCell = ((DataGridViewTextBoxCell)row.Cells[1]);
            DataGridViewElementTemplateCell templateCell = (DataGridViewElementTemplateCell)row.Cells[2];

            selectedSurfaces.Add(new SurfaceData((string)textBoxCell.FormattedValue, (string)textBoxCell.Tag, (string)templateCell.FormattedValue));
            }
          }
        return selectedSurfaces.ToArray();
        }
      }

    // Simple data binding struct for a surface to import.
    internal class SurfaceData
      {
      private string m_surface;
      private string m_original_surface;

      private string m_elementTemplate;

      /// <summary>
      /// The three values are fixed at construction and are read-only afterwards.
      /// </summary>
      public SurfaceData(string surface, string originalSurface, string elementTemplate)
        {
        m_surface = surface;
        m_original_surface = originalSurface;
        m_elementTemplate = elementTemplate;
        }

      public string Surface { get { return m_surface; } }
      public string ElementTemplate { get { return m_elementTemplate; } }
      public string OriginalSurface { get { return m_original_surface; } }
      }

    /// <summary>
    /// When disposing from code, the designer components are freed first; the finally block makes
    /// sure the base form is disposed even if that step throws.
    /// </summary>
    protected override void Dispose(bool disposing)
      {
      if (disposing)
        {
        try
          {
          DisposeComponents();
          }
        finally { base.Dispose(true); }
        }
      else
        base.Dispose(false);
      }
  }
}
