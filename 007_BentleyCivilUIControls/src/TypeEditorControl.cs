/*
 * Extends the base type editor so that assigning Value also writes the bound PropertyDescriptor.
 * Writes are skipped during construction, for unchanged values, for blank input over a null value
 * and for the varies text. The Up and Down keys and the mouse wheel step through the converter's
 * standard values. The minimum width grows to fit the widest of those values plus a scroll bar.
 * EditorServiceEx shows drop-downs in a popup placed under the control and keeps the message loop
 * running until the popup closes, so DropDownControl returns only then.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using Bentley.Civil.Formatting;
using System.Windows.Forms;
using System.Drawing;
using Bentley.UI.Controls.WinForms;
using System.Windows.Forms.Design;

namespace Bentley.Civil.UI.Controls
{
	public class TypeEditorControl : Bentley.UI.Controls.WinForms.TypeEditorControl
	{
		public TypeEditorControl()
		{
			
		}

		public TypeEditorControl( PropertyDescriptor propertyDescriptor, object defaultValue )
		{
			InitializeControl( propertyDescriptor, defaultValue );
		}


		/// <summary>
		/// Uses the existing control's current Value as the default.
		/// </summary>
		internal TypeEditorControl( PropertyDescriptor propertyDescriptor, TypeEditorControl existing ): this (propertyDescriptor,existing.Value, existing) 
		{
		}

		/// <summary>
		/// Shares the existing control's editor service. m_initializingValue stays set during
		/// InitializeControl, so the default is stored without reaching the descriptor.
		/// </summary>
		internal TypeEditorControl( PropertyDescriptor propertyDescriptor, object defaultValue, TypeEditorControl existing )
			: base( existing.TypeEditorService )
		{
			m_initializingValue = true;
			try
			{
				InitializeControl( propertyDescriptor, defaultValue );
			}
			finally
			{
				m_initializingValue = false;
			}
		}

		private bool m_skipValidation = false;

		public bool SkipValidation
		{
			get
			{
				return m_skipValidation;
			}
			set
			{
				m_skipValidation = value;
			}
		}

		internal Point CaretPos
		{
			get
			{
				NativeMethods.POINT point = new NativeMethods.POINT();
				NativeMethods.GetCaretPos( ref point );
				return new Point( point.x, point.y );
			}

			set
			{
				NativeMethods.SetCaretPos( value.X, value.Y );
			}
		}

		protected override Bentley.UI.Controls.WinForms.TypeEditorControl.EditorService GetEditorService()
		{
			return new EditorServiceEx( this );
		}

		/// <summary>
		/// With SkipValidation set, base validation is bypassed and Cancel is cleared, so focus can
		/// always leave the control.
		/// </summary>
		protected override void OnValidating( System.ComponentModel.CancelEventArgs e )
		{
			if ( !m_skipValidation )
			{
				base.OnValidating( e );
			}
			else
			{
				e.Cancel = false;
			}
		}

		public override ContextMenu ContextMenu
		{
			get
			{
				return base.ContextMenu;
			}
			// Copies the menu to the child controls present now; controls added later keep their
			// own menu.
			set
			{
				base.ContextMenu = value;
				foreach ( Control childControl in this.Controls )
				{
					childControl.ContextMenu = value;
				}
			}
		}


		protected class EditorServiceEx : EditorService, IWindowsFormsEditorService
		{
			public EditorServiceEx( TypeEditorControl parent ) : base( parent ) { }

			DropDownFormEx m_dropDownForm = null;

			/// <summary>
			/// Example placement: parent bounds with right 300 and bottom 120, and a popup 200
			/// wide, give (100, 121) in the grandparent's client coordinates, which are then
			/// converted to screen coordinates. X is clamped into the working area. If the popup
			/// plus the text box height would pass the bottom of the working area, Y moves up by
			/// the popup height, the parent height and 1, so the popup opens above.
			/// </summary>
			public override void DropDownControl( System.Windows.Forms.Control control )
			{
				m_dropDownForm = new DropDownFormEx( control );

				// figure out correct size and position
				Rectangle boundsParent = this.Parent.Bounds;
				Size size = m_dropDownForm.Size;

				// place it just to the bottom right (aligned left to right) of ourselves.
				Point pt = new Point( boundsParent.Right - size.Width, boundsParent.Bottom + 1 );
				pt = Parent.Parent.PointToScreen( pt );

				// constrain it to be fully within the screen
				Rectangle workingArea = Screen.FromControl( Parent ).WorkingArea;
                pt.X = Math.Min(workingArea.Right - size.Width, Math.Max(workingArea.X, pt.X));
                if (size.Height + pt.Y + Parent.TextBox.Height > workingArea.Bottom)
                {
                    pt.Y = pt.Y - size.Height - boundsParent.Height - 1;
                }
				// set its bounds.
				m_dropDownForm.SetBounds( pt.X, pt.Y, size.Width, size.Height );
				// placing the focus outside of form enables automatic closing of form when 
				// we change focus.
				m_dropDownForm.Show( Parent, new Point( 0, Parent.Height ), ToolStripDropDownDirection.Right );
				// Pumps messages so the UI stays responsive, then waits up to 250 ms for new input
				// before checking Visible again instead of spinning.
				while ( m_dropDownForm.Visible )
				{
					Application.DoEvents();
					User32.MsgWaitForMultipleObjects( 0, (IntPtr)0, true, 250, 255 ); // don't take up the entire cpu time while checking
				}                
			}

			bool m_closingDropDown = false;

			/// <summary>
			/// m_closingDropDown ignores nested calls made while Close runs. Focus returns to the
			/// text box only if it is visible; HideForm closes without moving focus.
			/// </summary>
			public override void CloseDropDown()
			{
				if ( m_closingDropDown ) return;

				try
				{
					m_closingDropDown = true;
					if ( m_dropDownForm != null && m_dropDownForm.Visible )
					{
						m_dropDownForm.Close();
						if ( Parent.TextBox.Visible )
						{
							Parent.TextBox.Focus();
						}
					}
				}
				finally
				{
					m_closingDropDown = false;
				}
			}


			public override void HideForm()
			{
				if ( m_dropDownForm != null && m_dropDownForm.Visible )
				{
					m_dropDownForm.Close();
				}
			}
		}


		#region Protected Member Variables
		private bool m_updatingValue = false;
		private bool m_initializingValue = false;
		

		#endregion
		#region Member Functions
		/// <summary>
		/// A null value goes to the converter when it can produce strings, letting it supply text
		/// for null; otherwise the base class formats the value.
		/// </summary>
		public override string GetValueAsText( object value )
		{
			if ( value == null && Converter != null )
			{
				if ( Converter.CanConvertTo( this, typeof ( string ) ) )
				{
					return ConvertToString(value);
				}
			}
			return base.GetValueAsText( value );
		}

		public string StringValue
		{
			get
			{
				return ConvertToString(Value);
			}
			set
			{
				Value = ConvertFromString(value);
			}

		}

		public override object Value
		{
			get { return base.Value; }
			// During construction, or without a descriptor, only the control's value is set. A
			// nested assignment made while a write is in progress, such as one from a change
			// notification during SetValue, is dropped entirely, including the base value.
			set
			{
				if ( m_initializingValue || PropertyDescriptor == null )
				{
					base.Value = value;
					return;
				}

				if ( !m_updatingValue )
				{
					m_updatingValue = true;
					try
					{
						base.Value = value;

						if ( PropertyDescriptor != null && !PropertyDescriptor.IsReadOnly )
						{
							object originalValue = PropertyDescriptor.GetValue( null );

							if ( originalValue != null && originalValue.GetType() == typeof ( string ) && (string)originalValue == ECHelper.VariesString )
							{
								// assigning a value while the property shows varies would otherwise not update it, and the displayed value would switch back to varies.
								// treating the original varies value as null lets a newly typed value be applied.
								originalValue = null;
							}

							// With no real current value, only non-empty text that is not the
							// varies string is written. Clearing the box or echoing varies
							// therefore leaves the property unchanged.
							if ( originalValue == null )
							{
								// for null values you need to be able to see blank text instead.
								if ( Value != null 
									&& StringValue != null && StringValue.Length > 0 
									&& Value as string != ECHelper.VariesString
									)
								{
									PropertyDescriptor.SetValue( null, Value );
								}
							}
							else
							{
								// Writes only when Comparer.Default finds a difference, so
								// retyping 5 over a stored 5 writes nothing. Values where neither
								// side is IComparable are always written.
								if ( Value is IComparable || originalValue is IComparable )
								{
									if ( System.Collections.Comparer.Default.Compare( Value, originalValue ) != 0 )
									{
										PropertyDescriptor.SetValue( null, Value );
									}
								}
								else
								{
									PropertyDescriptor.SetValue( null, Value );
								}
							}
						}
					}
					finally
					{
						m_updatingValue = false;
					}
				}
			}
		}

		#endregion
		#region overrides GetPreferredSize, OnHandleCreated
		
		public override Size GetPreferredSize( Size proposedSize )
		{
			Size size = base.GetPreferredSize( proposedSize );
            return new Size(Math.Max(DefaultMinimumSize.Width, size.Width), size.Height);
		}

        /// <summary>
        /// Recomputes m_minWidth from the given Graphics and the current Width, then returns the
        /// normal preferred size, which DefaultMinimumSize widens.
        /// </summary>
        public Size GetPreferredSize(Size proposedSize, Graphics g)
        {
            Size size = base.GetPreferredSize(proposedSize);
            m_minWidth = CalculateMinWidthOfTypeEditor(g, Font, Converter, Width);
            return GetPreferredSize(proposedSize);
		}

		private int m_minWidth = 0;
		protected override Size DefaultMinimumSize
		{
			get
			{
				Size size = base.DefaultMinimumSize;
				return new Size( Math.Max(m_minWidth,size.Width), size.Height );
			}
		}

	

		protected override void OnHandleCreated( EventArgs e )
		{
			Graphics g = this.CreateGraphics();
            m_minWidth = CalculateMinWidthOfTypeEditor(g, Font, Converter, Width);

			base.OnHandleCreated( e );
		}

		/// <summary>
		/// Example: standard values measuring 57.3 and 80.6 give a ceiling of 81; with a 17-pixel
		/// scroll bar that makes 98, and with defaultWidth 120 the result is 120. Callers pass the
		/// current Width, so the minimum never drops below it. With no standard values, the scroll
		/// bar width is still compared with defaultWidth.
		/// </summary>
		public static int CalculateMinWidthOfTypeEditor( Graphics g, Font font, TypeConverter converter, int defaultWidth )
		{
			double minimumWidth = 0;
			if ( converter != null && converter.GetStandardValuesSupported() )
			{
				ICollection collection = converter.GetStandardValues();
				foreach ( object origValue in collection )
				{
					string stringValue = converter.ConvertToString( origValue );
					SizeF sizeLabel = g.MeasureString( stringValue, font );
					minimumWidth = Math.Max( minimumWidth, sizeLabel.Width );
				}
			}

			// add extra width for scrollbar.
			return Math.Max( Convert.ToInt32( Math.Ceiling( minimumWidth ) ) + SystemInformation.VerticalScrollBarWidth, defaultWidth );

		}

		#endregion

		#region overrides navigation for enum types

		/// <summary>
		/// Computed on first read and then cached for the control's lifetime, so a later change of
		/// Converter is not seen.
		/// </summary>
		private bool HasStandardValues
		{
			get
			{
				if ( !m_checkedForStandardValues )
				{
					m_checkedForStandardValues = true;
					m_hasStandardValues = ( Converter != null && Converter.GetStandardValuesSupported( this ) );
				}

				return m_hasStandardValues;
			}
		}

		private bool m_hasStandardValues = false;
		private bool m_checkedForStandardValues = false;

		/// <summary>
		/// Alt with Up or Down goes to the base handler. Plain Up or Down steps through the
		/// standard values and is marked handled.
		/// </summary>
		protected override void OnKeyDown( KeyEventArgs e )
		{
			if ( !e.Alt && HasStandardValues && ( e.KeyCode == Keys.Down || e.KeyCode == Keys.Up ) )
			{
				SelectStandardValue( e.KeyCode == Keys.Down );
				e.Handled = true;
			}
			else
			{
				base.OnKeyDown( e );
			}
		}

		/// <summary>
		/// Wheel up steps to the next value and wheel down to the previous one.
		/// </summary>
		protected override void OnMouseWheel( MouseEventArgs e )
		{
			if ( TextBox.Focused && !ReadOnly && HasStandardValues )
			{
				SelectStandardValue( ( e.Delta > 0 ) );
			}
		}

		/// <summary>
		/// Returns null when the converter reports no standard values; otherwise the values are
		/// copied into a new array.
		/// </summary>
		private object[] GetStandardValues()
		{
			object[] values = null;

			TypeConverter converter = Converter;

			if ( converter.GetStandardValuesSupported() )
			{
				ICollection collection = converter.GetStandardValues( this );
				values = new object[collection.Count];
				collection.CopyTo( values, 0 );
			}

			return values;
		}

		private void ValidateValue( object value )
		{
			this.Value = value;
		}


		/// <summary>
		/// Matching compares each value's converted text with Text.
		/// With A, B, C, next from B gives C and from C wraps to A. With no match, next gives C and
		/// previous gives A. The result goes through Value, so the property is written too.
		/// </summary>
		private void SelectStandardValue( bool next )
		{
			if ( !HasStandardValues )
				return;

			object[] values = GetStandardValues();
			if ( values.LongLength == 0L )
				return;

			int idx;
			if ( !next )
			{
				idx = 0;
			}
			else
			{
				idx = values.Length - 1;
			}

			for ( int i = 0 ; i < values.Length ; i++ )
			{
				if ( string.Equals( ConvertToString( values[i] ), this.Text ) )
				{
					if ( next )
					{
						if ( i == values.Length - 1 )
						{
							idx = 0;
							break;
						}
						else
						{
							idx = i + 1;
							break;
						}
					}
					else
					{
						if ( i == 0 )
						{
							idx = values.Length - 1;
							break;
						}
						else
						{
							idx = i - 1;
							break;
						}
					}
				}
			}

			ValidateValue( values[idx] );
			SelectTextBox();
		}

		#endregion

		internal TypeConverter TypeConverter
		{
			get
			{
				return Converter;
			}
		}

		
	}
}
