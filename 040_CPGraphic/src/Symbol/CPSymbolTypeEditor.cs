using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using CPGraphic;

namespace CPGraphic.Symbol
{
	/// <summary>
	/// Class responsible for the type editor of a symbol.
	/// </summary>
	public class CPSymbolTypeEditor : UITypeEditor
	{
		#region Fields

		private IWindowsFormsEditorService _editorService = null;
		private List<CPSymbol> symbols = null;

		#endregion

		#region Methods

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

			
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// DropDownControl runs modally, and the handler closes the drop-down through this
			// stored service.
			_editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

			// The list is reloaded from the current value's drawing settings on each edit; the
			// last list is reused only when the property has no value.
			if ( symbols == null || context.PropertyDescriptor.GetValue(context.Instance) != null )
			{
				// The current value supplies the drawing settings; with no value the list is
				// empty.
				CPSymbol tmpSymbol = (CPSymbol)(context.PropertyDescriptor.GetValue(context.Instance));
				symbols = tmpSymbol != null ? tmpSymbol.DrawingSettings.SymbolCollection.GetSymbolList() : new List<CPSymbol>();
			}

			// Ceates a new instance of the ListBox
			ListBox listBox = new ListBox();
			listBox.SelectionMode = SelectionMode.One;

			// Subscribe the Event ListBox.SelectedValueChanged to the method OnListBoxSelectedValueChanged
			listBox.SelectedValueChanged += new EventHandler(OnListBoxSelectedValueChanged);

			// Sets the ListBox.DisplayMember property to "Name" to show the symbol names in the ListBox
			listBox.DisplayMember = "Name";

			// Sets the ListBox.ValueMember property to "Guid" to be the returned value of the ListBox
			listBox.ValueMember = "Guid";

			int index;
			foreach ( CPSymbol symbol in symbols )
			{
				
				index = listBox.Items.Add( symbol );
				// Matched by Guid rather than reference, so an equal symbol from another load is
				// still preselected.
				if ( value != null && symbol.Guid == ( ( CPSymbol ) value ).Guid )
				{
					// Setting the index here raises SelectedValueChanged, which calls
					// CloseDropDown before the drop-down is shown.
					listBox.SelectedIndex = index;
				}
			}

			// Show the dropdown Control
			_editorService.DropDownControl(listBox);

			// If someone selects a item, return the Value; Otherwise return the default value of the propertie
			if (listBox.SelectedItem == null)
			{
				// Nothing picked means the property keeps its old value.
				return value;     // Default value
			}

			return listBox.SelectedItem;  // Selected item
		}

		// Close the DropDown if the user select a item
		private void OnListBoxSelectedValueChanged(Object sender, EventArgs e)
		{
			this._editorService.CloseDropDown();
		}

		#endregion
	}
}
