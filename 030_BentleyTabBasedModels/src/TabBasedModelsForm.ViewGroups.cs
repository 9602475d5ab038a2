using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Bentley.Internal.MicroStation;
using Bentley.UI.Controls.WinForms.TabControl;

namespace Bentley.TabBasedModels
{
	internal partial class TabBasedModelsForm
	{
		// Size of the text buffers a view group is read into
		const int ViewGroupTextSize = 512;

		/// <summary>
		/// Reads the view groups of the design file into the emptied name list (tab order) and table of their
		/// parameters (id, description, model), then fills the grid unless an in-place edit already shows the
		/// change, and the tabs unless a tab selection already does.
		/// </summary>
		public void ViewGroupsInitialization()
		{
			m_viewGroupList.Clear();
			m_viewGroupListWithId.Clear();
			int count = Module1.mdlViewGroup_getCount();
			int activeIndex = Module1.mdlViewGroup_getActiveIndex();
			StringBuilder name = new StringBuilder(ViewGroupTextSize);
			StringBuilder descr = new StringBuilder(ViewGroupTextSize);
			StringBuilder model = new StringBuilder(ViewGroupTextSize);
			m_activeViewGroupName = null;
			m_activeRow = -1;
			for (int id = 0; id < count; id++)
			{
				if (0 != Module1.mdlViewGroup_getByIndex(id, name, descr, model, ViewGroupTextSize))
					continue;
				string viewGroupName = name.ToString();
				m_viewGroupList.Add(viewGroupName);
				m_viewGroupListWithId[viewGroupName] = new object[] { id, descr.ToString(), model.ToString() };
				if (id == activeIndex)
				{
					m_activeViewGroupName = viewGroupName;
					m_activeRow = m_viewGroupList.Count - 1;
				}
			}
			if (!m_editInProgress)
				UpdateViewGroupDataGrid();
			if (!m_insideTabSelectionChange)
				UpdateTabCollection();
		}

		/// <summary>
		/// One row a view group: name, description and model.
		/// </summary>
		void UpdateViewGroupDataGrid()
		{
			m_viewGroupDataGrid.Rows.Clear();
			foreach (string viewGroupName in m_viewGroupList)
			{
				object[] parameters = (object[])m_viewGroupListWithId[viewGroupName];
				m_viewGroupDataGrid.Rows.Add(viewGroupName, parameters[1], parameters[2]);
			}
		}

		/// <summary>
		/// One tab a view group, its description as tool tip; the active view group's tab is selected.
		/// </summary>
		void UpdateTabCollection()
		{
			m_tabCollection.Tabs.Clear();
			m_insideTabSelectionChange = true;
			foreach (string viewGroupName in m_viewGroupList)
			{
				object[] parameters = (object[])m_viewGroupListWithId[viewGroupName];
				Tab tab = new Tab(viewGroupName);
				tab.ToolTipText = parameters[1] as string;
				m_tabCollection.Tabs.Add(tab);
				if (viewGroupName == m_activeViewGroupName)
					m_tabCollection.SelectedTab = tab;
			}
			m_insideTabSelectionChange = false;
		}

		/// <summary>
		/// Creates a view group of the active model: named by the key-in when there is one, else by the name
		/// given.
		/// </summary>
		public void CreateViewGroup(string unparsedIn, string viewGroupName, string viewGroupDescr)
		{
			CancelGridEdit();
			if (null != unparsedIn)
			{
				viewGroupName = unparsedIn.Trim();
				viewGroupDescr = "";
			}
			if (0 != Module1.mdlViewGroup_create(viewGroupName, viewGroupDescr, ModelReference.Active.Name))
				PrintError(String.Format(TabBasedModels.GetResourceString("MSGID_VIEWGROUP_CreateFailed"), viewGroupName));
			else
				ReloadDialog();
		}

		/// <summary>
		/// Deletes the view group named by the key-in when there is one, else the one named.
		/// </summary>
		public void DeleteViewGroup(string unparsedIn, string viewGroupName)
		{
			CancelGridEdit();
			if (null != unparsedIn)
				viewGroupName = unparsedIn.Trim();
			int result = Module1.mdlViewGroup_deleteByName(viewGroupName);
			if (-763 == result)
				PrintError(String.Format(TabBasedModels.GetResourceString("MSGID_VIEWGROUP_ViewGroupNotFound"), viewGroupName));
			else if (0 != result)
				PrintError(String.Format(TabBasedModels.GetResourceString("MSGID_VIEWGROUP_DeleteFailed"), viewGroupName));
			else
				ReloadDialog();
		}

		/// <summary>
		/// From a key-in, starts editing the named view group's name in the grid; the end of that edit renames it.
		/// Otherwise renames the view group and sets its description.
		/// </summary>
		public void EditViewGroup(string unparsedIn, string origViewGroupName, string viewGroupName, string viewGroupDescr)
		{
			int result;
			if (null != unparsedIn)
			{
				origViewGroupName = unparsedIn.Trim();
				result = m_viewGroupList.IndexOf(origViewGroupName) < 0 ? -763 : 0;
				if (0 == result && Controls.Contains(m_viewGroupDataGrid))
				{
					m_viewGroupDataGrid.CurrentCell = m_viewGroupDataGrid.Rows[m_viewGroupList.IndexOf(origViewGroupName)].Cells[0];
					m_viewGroupDataGrid.BeginEdit(true);
				}
			}
			else
			{
				result = Module1.mdlViewGroup_edit(origViewGroupName, viewGroupName, viewGroupDescr);
			}
			if (-763 == result)
				PrintError(String.Format(TabBasedModels.GetResourceString("MSGID_VIEWGROUP_ViewGroupNotFound"), origViewGroupName));
			else if (0 != result)
				PrintError(String.Format(TabBasedModels.GetResourceString("MSGID_VIEWGROUP_EditFailed"), origViewGroupName));
			if (null == unparsedIn)
				ReloadDialog();
			m_editInProgress = false;
		}

		/// <summary>
		/// An edit the EditViewGroup key-in started and the user left open ends unchanged.
		/// </summary>
		void CancelGridEdit()
		{
			if (m_viewGroupDataGrid.IsCurrentCellInEditMode)
			{
				m_viewGroupDataGrid.CancelEdit();
				m_viewGroupDataGrid.EndEdit();
			}
		}

		unsafe void PrintError(string text)
		{
			IntPtr textPtr = Marshal.StringToHGlobalAnsi(text.Replace("%", "%%"));
			Module1.mdlOutput_printf((int)Constants.ERROR, (sbyte*)textPtr.ToPointer());
			Marshal.FreeHGlobal(textPtr);
		}

		/// <summary>
		/// The active view group's row is drawn in bold.
		/// </summary>
		private void ViewGroupDataGrid_CellPainting(System.Object sender, DataGridViewCellPaintingEventArgs e)
		{
			if (0 <= e.RowIndex && e.RowIndex == m_activeRow && null != e.CellStyle.Font)
				e.CellStyle.Font = new Font(e.CellStyle.Font, FontStyle.Bold);
		}

		/// <summary>
		/// Double-clicking a row applies its view group.
		/// </summary>
		private void ViewGroupDataGrid_DoubleClick(System.Object sender, EventArgs e)
		{
			if (null == m_viewGroupDataGrid.CurrentRow)
				return;
			string viewGroupName = m_viewGroupDataGrid.CurrentRow.Cells[0].Value as string;
			if (null != viewGroupName)
			{
				ApplyViewGroup(viewGroupName);
				ReloadDialog();
			}
		}

		/// <summary>
		/// Selecting a tab applies its view group; the tabs already show the selection.
		/// </summary>
		private void ViewGroupTab_SelectedIndexHandler(System.Object sender, TabChangeEventArgs e)
		{
			if (m_insideTabSelectionChange)
				return;
			m_insideTabSelectionChange = true;
			ApplyViewGroup(e.Tab.Text);
			ReloadDialog();
			m_insideTabSelectionChange = false;
		}
	}
}
