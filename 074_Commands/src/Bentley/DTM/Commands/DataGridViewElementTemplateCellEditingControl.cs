/*
 * A TreeView that acts as the DataGridView editing control for element-template cells. It holds
 * the template path picked in the tree and writes it into the current cell when the drop-down
 * closes. Clicking a leaf node records its path in m_templatePath. A mouse selection then sets
 * DroppedDown to false, which puts that path into the cell as its only item and its value, hides
 * the control and marks the cell dirty.
 */
using System;
using System.Windows.Forms;
using Bentley.MicroStation.Templates.Support;

namespace Bentley.DTM.Commands
{
  public class DataGridViewElementTemplateCellEditingControl : TreeView, IDataGridViewEditingControl
    {
    /// <summary>
    /// Path of the last leaf template clicked in the tree; it is null until a leaf is clicked, and
    /// it is both the formatted value and what gets copied into the cell.
    /// </summary>
    private string m_templatePath;

    /// <summary>
    /// m_isDroppingDown guards the DroppedDown setter against re-entry while it is showing or
    /// hiding the control.
    /// </summary>
    private bool m_isDroppingDown, m_focusOnMouseLeave, m_focusOnVisibleChanged;
    private DataGridView m_vw = null;
    private int m_rowIndex;
    private bool m_valueChanged = false;

    public virtual void PrepareEditingControlForEdit(bool selectAll)
      {
      // No preparation needs to be done.
      }

    //
    // Implements the IDataGridViewEditingControl.EditingControlDataGridView property.
    //
    public virtual DataGridView EditingControlDataGridView
      {
      get
        {
        return m_vw;
        }
      set
        {
        m_vw = value;
        }
      }

    //
    // Implements the IDataGridViewEditingControl.EditingControlRowIndex property.
    //
    public virtual int EditingControlRowIndex
      {
      get
        {
        return m_rowIndex;
        }
      set
        {
        m_rowIndex = value;
        }
      }

    //
    // Implements the IDataGridViewEditingControl.EditingControlFormattedValue property.
    //
    public virtual object EditingControlFormattedValue
      {
      get
        {
        return m_templatePath;
        }

      set
        {
        }
      }

    //
    // Implements the IDataGridViewEditingControl.EditingControlValueChanged property.
    //
    public virtual bool EditingControlValueChanged
      {
      get
        {
        return m_valueChanged;
        }
      set
        {
        m_valueChanged = value;
        }
      }

    //
    // Implements the IDataGridViewEditingControl.GetEditingControlFormattedValue method.
    //
    public virtual object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
      {
      return EditingControlFormattedValue;
      }

    //
    // Implements the IDataGridViewEditingControl.RepositionEditingControlOnValueChange property.
    //
    public virtual bool RepositionEditingControlOnValueChange
      {
      get
        {
        return false;
        }
      }

    //
    // Implements the IDataGridViewEditingControl.EditingPanelCursor property.
    //
    public virtual Cursor EditingPanelCursor
      {
      get
        {
        return this.Cursor;
        }
      }

    //
    // Implements the IDataGridViewEditingControl.ApplyCellStyleToEditingControl method.
    //
    public virtual void ApplyCellStyleToEditingControl(DataGridViewCellStyle style)
      {
      System.Drawing.Color backColor = style.BackColor;
      this.BackColor = backColor;
      }

    //
    // Implements the IDataGridViewEditingControl.EditingControlWantsInputKey method.
    //
    public virtual bool EditingControlWantsInputKey(Keys key, bool dataGridViewWantsInputKey)
      {
      // The control takes a key only when the grid does not want it, so the grid's own navigation
      // keys come first.
      return !dataGridViewWantsInputKey;
      }

    //
    // Handles the OnCreateControl event.
    //
    protected override void OnCreateControl()
      {
      base.OnCreateControl();
      }

    /// <summary>
    /// Reports and changes the visibility of this control itself, because the TreeView property
    /// returns this.
    /// </summary>
    public bool DroppedDown
      {
      get
        {
        return this.TreeView.Visible;
        }
      set
        {
        // Any nested set made while this one is still running returns at once, so show or hide
        // logic never runs twice at the same time.
        if (m_isDroppingDown)
          return;
        m_isDroppingDown = true;
        TreeView dropDown = this.TreeView;
        if (value)
          {
          if (!dropDown.Visible)
            {
            dropDown.BringToFront();
            dropDown.Show();
            this.Focus();
            dropDown.Focus();
            }
          }
        else
          {
          if (dropDown.Visible)
            {
            EditingControlValueChanged = true;
            // Assumes the grid's current cell is a DataGridViewElementTemplateCell; any other cell
            // type throws InvalidCastException here.
            DataGridViewElementTemplateCell template = (DataGridViewElementTemplateCell)this.EditingControlDataGridView.CurrentCell;
            // Replacing the items with just the chosen path keeps the value set next among the
            // items the combo box cell accepts.
            template.Items.Clear();
            template.Items.Add(m_templatePath);
            template.Value = m_templatePath;
            dropDown.Hide();
            // Marks the current cell dirty, so the grid knows the value set above is an
            // uncommitted change.
            this.EditingControlDataGridView.NotifyCurrentCellDirty(true);
            }
          }
        m_isDroppingDown = false;
        }
      }

    private TreeView TreeView { get { return this; } }

    private void TreeViewNodeSelect(object sender, TreeNodeMouseClickEventArgs e)
      {
      TreeNode node = e.Node;
      // Only nodes without child nodes set a path; clicks on branch nodes leave the previous path
      // unchanged.
      if (null != node && 0 == node.Nodes.Count)
        {
        ECXDataTreeNode dataNode = node.Tag as ECXDataTreeNode;
        if (null != dataNode)
          {
          // A tagged node that allows children counts as a folder and is ignored even when empty;
          // an untagged leaf contributes its display text instead.
          if (!dataNode.AllowChildren)
            {
            m_templatePath = dataNode.FullPath;
            }
          }
        else
          {
          m_templatePath = node.Text;
          }
        }
      }

    private void treeView_BeforeSelect(object sender, TreeViewCancelEventArgs e)
      {
      }

    private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
      {
      // Only selections made by mouse close the drop-down; keyboard navigation moves between nodes
      // without committing a path.
      if (e.Action == TreeViewAction.ByMouse)
        {
        m_focusOnMouseLeave = true;
        this.DroppedDown = false;
        }
      }
    }
}
