using System;
using System.Drawing;
using System.Runtime.InteropServices;
using Bentley.UI.Controls.WinForms.TabControl;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using Bentley.MicroStation.WinForms;
using Bentley.Windowing;
using Bentley.Windowing.Docking;
using System.Windows.Forms;
using Bentley.MicroStation;
using Icon = Bentley.MicroStation.WinForms.Icon;

namespace Bentley.TabBasedModels
{
	internal partial class TabBasedModelsForm : Adapter
	{
		/// <summary>
		/// Single shared dialog instance. CreateInstance sets it, Discard and OnParentClosing clear
		/// it, and Get returns null while no dialog is open.
		/// </summary>
		static TabBasedModelsForm s_tabbasedmodelsform = null;
        public static TabBasedModelsForm Get() { return s_tabbasedmodelsform; }

		/// <summary>
        /// Create an instance of the adapter
        /// </summary>
		public static void CreateInstance()
        {
            // Create the dialog, or bring the existing one to front
            if (null == s_tabbasedmodelsform)
			{
                s_tabbasedmodelsform = new TabBasedModelsForm();
			}
			else
			{
				s_tabbasedmodelsform.BringToFront();
			}
			// Runs on both branches, so reopening an existing dialog calls DockPanel again and
			// rebuilds the view group data.
			s_tabbasedmodelsform.PostInitialization();
        }
		
		/// <summary>
        /// Un-initialize the adapter
        /// </summary>
        public static void Discard()
        {
            if (null != s_tabbasedmodelsform)
            {
				s_tabbasedmodelsform.Close();
				s_tabbasedmodelsform = null;
			}
        }
#region Control events
		
		private void ViewGroupDataGrid_SelectedIndexChanged (System.Object sender, EventArgs e)
		{
			string viewGroupName;
			// The grid also changes its selection while it has no current row (when it binds or clears).
			if (null == m_viewGroupDataGrid.CurrentRow)
				return;
			DataGridViewCell cell = m_viewGroupDataGrid.CurrentRow.Cells[0];
			viewGroupName = cell.Value as string;
			m_selectedViewGroupName = viewGroupName;
			if (null != viewGroupName)
			{
				// And if this corresponds to the  active view group, change the background to distinguish it
				if (0 == String.Compare (viewGroupName, m_activeViewGroupName))
				{
                    // The color is set on the grid-wide DefaultCellStyle, not on a row, so it is
                    // reassigned on every selection change.
                    m_viewGroupDataGrid.DefaultCellStyle.SelectionBackColor = Color.Teal;
				}
				// Revert to default for every other view group.
				else
				{
					// Rows at index m_viewGroupList.Count or beyond have no list entry. With 3
					// groups, row 3 is treated as empty.
					if (cell.RowIndex < m_viewGroupList.Count)
					{
						m_viewGroupDataGrid.DefaultCellStyle.SelectionBackColor = SystemColors.Highlight;
					}
					else // Row is actually an empty row
					{
                        m_viewGroupDataGrid.DefaultCellStyle.SelectionBackColor = Color.White;
                    }    
				}
			}
		}
		
		int ViewGroupDataGrid_getRowIndex (string viewGroupName)
		{
			return 0;
		}

		/// <summary>
		/// Generated whenever a cell in a view group data grid has the text that has been modified.
		/// </summary>
		private void ViewGroupDataGrid_EndCellEdit (System.Object sender, DataGridViewCellEventArgs e)
		{
			DataGridViewRow row;
			// Index 2 is the Model column, following the Name, Description, Model order set in
			// InitializeComponent.
			if (e.ColumnIndex != 2) // Cells in the Model column are read only
			{
				row = m_viewGroupDataGrid.Rows[e.RowIndex];
				// Set before EditViewGroup so that ReloadDialog keeps the grid rows, which already
				// hold the edited text.
				m_editInProgress = true;
				// The name saved at selection is passed as the original, because the name cell may
				// already hold the new text.
				EditViewGroup(null, m_selectedViewGroupName, row.Cells[0].Value as string, row.Cells[1].Value as string);
			}
		}
		
		/// <summary>
		/// Shows the properties form, in case of the view group being empty, the empty form is shown.
		/// In the second case, information about the highlighted view group is shown.
		/// </summary>
		private void PropertiesButton_Click (System.Object sender, EventArgs e)
		{
			EditViewGroupForm propsForm = new EditViewGroupForm();
			DataGridViewCell valueCell;

			m_propertiesButton.Checked = true;
			valueCell = m_viewGroupDataGrid.CurrentRow.Cells[0];
			propsForm.ViewGroupName = valueCell.Value as string;
			// Captured before the dialog opens so that a renamed group can still be found by its
			// old name.
			string origViewGroupName = valueCell.Value as string;
			valueCell = m_viewGroupDataGrid.CurrentRow.Cells[1];
			propsForm.ViewGroupDescr = valueCell.Value as string;

			// Show the modal dialog, and proceed only if user choses OK
			DialogResult diaResult = propsForm.ShowDialog();
			m_propertiesButton.Checked = false;
			if (DialogResult.OK != diaResult)
			{
				if (null != propsForm)
				{
					propsForm.Dispose();
				}
				return; // Here, user clicked on Cancel
			}
			//If user has edited the view group properties, check if they are valid.
			EditViewGroup (null, origViewGroupName, propsForm.ViewGroupName, propsForm.ViewGroupDescr);
			if (null != propsForm)
			{
				propsForm.Dispose();
			}
		}

		/// <summary>
		/// Creates a new view group with model as the active model.
		/// </summary>
		private void NewButton_Click (System.Object sender, EventArgs e)
		{
			CreateViewGroupForm diaControl = new CreateViewGroupForm();

			m_newButton.Checked = true;

			// Show the modal dialog, and proceed only if user choses OK
			DialogResult diaResult = diaControl.ShowDialog();
			m_newButton.Checked = false;
			if (DialogResult.OK != diaResult)
			{
				if (null != diaControl)
				{
					diaControl.Dispose();
				}
				return;
			}
			
			CreateViewGroup (null, diaControl.GetViewGroupName(), diaControl.GetViewGroupDescr());
			if (null != diaControl)
			{
				diaControl.Dispose();
			}
		}
		
		/// <summary>
		/// Deletes the highlighted view group.
		/// </summary>
		private void DeleteButton_Click (System.Object sender, EventArgs e)
		{
			DeleteViewGroupForm diaControl = new DeleteViewGroupForm();
			string viewGroupName;
			
			m_deleteButton.Checked = true;
			
			viewGroupName = m_viewGroupDataGrid.CurrentRow.Cells[0].Value as string;
			// A null name means the current row is empty, so the delete falls back to the active
			// view group.
			if (null == viewGroupName) // There is no view group highlighted
			{
				viewGroupName = m_activeViewGroupName; //active view group has no visible row
			}
			//Message to the user
			String fmt = TabBasedModels.GetResourceString("MSGID_VIEWGROUP_WillDeleteViewGroup");
			diaControl.SetMessage (string.Format (fmt, viewGroupName));
			
			// Show the modal dialog, and proceed only if user choses OK
			DialogResult diaResult = diaControl.ShowDialog();
			m_deleteButton.Checked = false;
			
			if (DialogResult.OK != diaResult)
			{
				if (null != diaControl)
				{
					diaControl.Dispose();
				}
				return;
			}
			
			DeleteViewGroup (null, viewGroupName);
			if (null != diaControl)
			{
				diaControl.Dispose();
			}
		}
		
		/// <summary>
		/// Alters the order of the view groups based on the drag of a tab
       /// </summary>
		private void ViewGroupTab_DragEventHandler (System.Object sender, TabDragEventArgs e)
		{
			Tab dragTab = e.Tab;
			Tab prevTab = e.PrevTab;
			int dragIndex, prevIndex;
			// Moves prevTab to the dragged tab's index and repeats the move in m_viewGroupList,
			// which holds names in tab order. With tabs A, B, C, dragging C with B as PrevTab
			// gives dragIndex 2 and the order A, C, B.
			dragIndex = m_tabCollection.Tabs.IndexOf (dragTab);
			prevIndex = m_tabCollection.Tabs.IndexOf (prevTab);
			m_tabCollection.Tabs.Remove (prevTab);
			m_tabCollection.Tabs.Insert (dragIndex, prevTab);
			// ArrayList.Remove takes out the first equal string, so this step relies on tab texts
			// being distinct.
			m_viewGroupList.Remove(prevTab.Text); // remove string with old prevIndex;
			m_viewGroupList.Insert(dragIndex, prevTab.Text); // insert string at new dragIndex
		}
#endregion // Control events

#region MicroStation event handling

		int PostInitialization ()
		{
			string bufferedFormName;
			{
				// Allow the user to dock this window along the bounds of the MicroStation window.
				bufferedFormName = m_formName;
				// Starts floating. The returned WindowContent is kept so that OnDocking and
				// OnUndocking can change its caption.
				m_windowContent = WindowManager.GetForMicroStation().DockPanel(this, bufferedFormName, bufferedFormName, DockLocation.Floating);
				// Do not allow docking the window in the vertical direction
				m_windowContent.CanDockVertically = false;
				
				//Mark the form as docked
				if (null != this) // Do NOT call Get() as it can change the reference in case the dialog was closed and reopened
				{
					NETDockable = true;
				}
				
				TabBasedModelsForm tbmDialog = Get();
				if (null != tbmDialog)
				{
					tbmDialog.ViewGroupsInitialization();
				}
			}
			// Set members
			m_insideTabSelectionChange = false;
			m_editInProgress = false;
			m_changeType = 0;
			//Set tooltip delay
			m_toolTip.AutoPopDelay = 5000;
			m_toolTip.InitialDelay = 1000;
			m_toolTip.ReshowDelay = 500;
			m_toolTip.ShowAlways = true;
			return 0;
		}
		
		//*** Tool Bar Image Functions ***
		void InitializeToolBarImageList ()
		{
			m_toolBarImageList = new ImageList();
			// The order must match ImageIndex 0, 1 and 2 given to the New, Properties and Delete
			// buttons.
			string[] iconNames = { "CreateViewGroup", "Properties", "Delete" };
			foreach (string iconName in iconNames)
			{
				using (Icon icon = IconFromName (iconName))
				{
					m_toolBarImageList.Images.Add (new System.Drawing.Icon (icon.GetIcon(), new Size (64, 64)));
				}
			}
		}

		Icon IconFromID (int iconID)
		{
            return new Icon(IconType.Icon, iconID, null, IconStyle.Normal, ColorIndex.Black, ColorIndex.White);
		}

		Icon IconFromIDWithSize (int iconID)
		{
			Size nSize = new Size (16, 16);
            return new Icon(IconType.Icon, iconID, null, IconStyle.Normal, ColorIndex.Black, ColorIndex.White, ref nSize);
		}
		
		Icon IconFromName (string conName)
		{
			Size nSize = new Size (30, 30);
			return new Icon (conName, IconType.WinIcon, IconStyle.Normal, ColorIndex.None, ref nSize);
		}


		/// <summary>
		/// Applys the view group.
		/// </summary>
		unsafe public void ApplyViewGroup (string unparsedIn)
		{
            int result;
            IntPtr unparsedPtr = Marshal.StringToHGlobalAnsi(unparsedIn);
            // A result of 0 means success. Any other value is reported as an error.
            result = Module1.mdlViewGroup_applyByNameCmd((sbyte*)unparsedPtr.ToPointer(), 0);
                
			if (0 != result)
			{
				string fmt;
				// Only a missing group gets a message with its name; every other failure gets the
				// generic text.
				if (-763 == result)  // View group not found
				{					
					fmt = String.Format (TabBasedModels.GetResourceString("MSGID_VIEWGROUP_ViewGroupNotFound"), unparsedIn);
				}
				else // Apply failed for any other reason
				{
					fmt = TabBasedModels.GetResourceString("MSGID_VIEWGROUP_ApplyFailed");
				}
              
                IntPtr fmtPtr = Marshal.StringToHGlobalAnsi(fmt.Replace("%", "%%"));
                Module1.mdlOutput_printf((int)Constants.ERROR, (sbyte*)fmtPtr.ToPointer());
			}
		}
		
		/// <summary>
		/// Clean up data on disabling of the dialog.
		/// </summary>
		public void DeactivateDialog()
		{
			if (null != this)
			{
				m_viewGroupDataGrid.Rows.Clear();
				m_viewGroupListWithId.Clear();
				m_tabCollection.Tabs.Clear();
				m_viewGroupList.Clear();
				m_tabImageList.Images.Clear();
			}
		}

		/// <summary>
		/// Rebuilds the dialog on change of active model
		/// </summary>
		public void ReloadDialog()
		{
			m_viewGroupList.Clear();
			m_viewGroupListWithId.Clear();
			if (!m_editInProgress) // Only modified cells of the data grid already contain info
			{
				// Rows are kept during an in-place edit and tabs during a tab selection change,
				// because those already show the new state. Both lists are always rebuilt.
				m_viewGroupDataGrid.Rows.Clear();
			}
			if (!m_insideTabSelectionChange) // Only modified tabs of the data grid already contain info
			{
				m_tabCollection.Tabs.Clear();
				m_tabImageList.Images.Clear();
			}
			ViewGroupsInitialization();
		}

		/// <summary>
		/// Redraw icons so that current pointer state is reflected.
		/// </summary>
		public void RepaintDialog()
		{
			if (null != this)
			{
				m_viewGroupDataGrid.Invalidate();
			}
		}
#endregion // TabBasedModels related stuff
        #region IDockChangeListener Members
        /// <summary>
        /// When the dialog is docked, shows the tabs in place of the grid and tool bar and clears the docking window title.
        /// </summary>
        public virtual void OnDocking(Control newParent, DockStyle style)
        {
            SuspendLayout();
            // Docked, only the tab strip is shown. Grid and toolbar are removed and the tabs
            // refreshed before being added.
            if (Controls.Contains(m_viewGroupDataGrid))
            {
				Controls.Remove(m_viewGroupDataGrid);
            }
			if (Controls.Contains(m_toolBar))
			{
				Controls.Remove(m_toolBar);
			}
			// The guard stops a repeated OnDocking from adding the strip twice or refilling it.
			if (false == Controls.Contains(m_tabCollection))
			{
				UpdateTabCollection();
				Controls.Add(m_tabCollection);
			}

            // Clear the docking window dialog title
            WindowContent wc = m_windowContent;
            if (null != wc)
            {
                // Cleared while docked; OnUndocking restores the form name.
                wc.Caption = "";
            }

            ResumeLayout(true);
        }


        /// <summary>
        /// Default implementation of IDockChangedListener.OnDocked.
        /// </summary>
        public virtual void OnDocked(Control newParent, DockStyle style)
        {
        }


        /// <summary>
		/// When the dialog is undocked, displays the tool bar and data grid again and resizes components accordingly.
        /// </summary>
        public virtual void OnUndocking(Control newParent)
        {
            m_toolBar.SuspendLayout();
            m_viewGroupDataGrid.SuspendLayout();
            SuspendLayout();

            // since dialogBar changes size independent of client area, we set our expected layout
            //  before we are removed from the dialogBar.
			m_toolBar.ClientSize = m_toolBarClientSize;
			m_viewGroupDataGrid.ClientSize = m_viewGroupDataGridClientSize;
            ClientSize = m_clientSize;

			if (Controls.Contains(m_tabCollection))
			{
				Controls.Remove(m_tabCollection);
			}
			// The grid is refilled only when it was removed, which happens when coming back from
			// docked mode.
			if (false == Controls.Contains(m_viewGroupDataGrid))
            {
				UpdateViewGroupDataGrid();
                Controls.Add(m_viewGroupDataGrid);
            }
			if (false == Controls.Contains(m_toolBar))
			{
				Controls.Add(m_toolBar);
			}

			if (null != m_windowContent)
            {
                m_windowContent.Caption = TabBasedModels.GetResourceString("FORM_NAME_TabBasedViewGroups");
            }

            m_viewGroupDataGrid.ResumeLayout(true);
            m_toolBar.ResumeLayout(true); 
			ResumeLayout(true);
        }


        /// <summary>
        /// Clean up and re-initialize when we are undocked.
        /// </summary>
        public virtual void OnUndocked(Control newParent)
        {
            m_viewGroupDataGrid.SuspendLayout();
            m_toolBar.SuspendLayout();
            SuspendLayout();

            //Correct sizes
            m_viewGroupDataGrid.ClientSize = m_viewGroupDataGridClientSize;
            ClientSize = m_clientSize;
				
            m_viewGroupDataGrid.ResumeLayout(false);
            m_toolBar.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>
        /// Default implementation of IDockChangedListener.OnParentClosing.
        /// </summary>
        public virtual void OnParentClosing(CancelEventArgs e)
        {
            // Same cleanup as Discard, so the next CreateInstance builds a new form.
            if (null != s_tabbasedmodelsform)
            {
                s_tabbasedmodelsform.Close();
                s_tabbasedmodelsform = null;
            }
         }

        #endregion
    }
}
