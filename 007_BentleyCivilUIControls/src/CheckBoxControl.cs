/*
 * Binds a check box to a PropertyDescriptor. It shows a bool, a BoolEntry or bool text as a check
 * state, and the varies text as Indeterminate. User changes pass through OnCheckedChanged, which
 * raises BeforeChange, writes the descriptor and then raises AfterChange. Descriptor notifications
 * come back through PropertyValueChanged. The static m_updatingValue flag joins the two paths so
 * the control's own write is not read straight back as a notification. Until InitializeControl
 * receives a descriptor, the control acts as a plain check box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Bentley.EC.Controls;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.ECAttributes;
using Bentley.Civil.Formatting;
using Bentley.Civil.Objects;


namespace Bentley.Civil.UI.Controls
{
	[ToolboxBitmap( typeof ( ECCheckBoxControl ), "Bentley.Civil.UI.Controls.ECTypeEditorControl.ECTypeEditorControl.bmp" )]
	[ToolboxItem( true )]
	public class CheckBoxControl : CheckBox
	{
		#region Constructors
		public CheckBoxControl()
		{
		}

		/// <summary>
		/// Can be called again: the handler on the old descriptor is removed first, so only one
		/// subscription from this control remains. Passing null unbinds and keeps the current check
		/// state.
		/// </summary>
		public void InitializeControl( PropertyDescriptor propertyDescriptor )
		{
			if ( m_propertyDescriptor != null )
			{
				if ( m_propertyDescriptor.SupportsChangeEvents )
				{
					m_propertyDescriptor.RemoveValueChanged( this, PropertyValueChanged );
				}
				m_propertyDescriptor = null;
			}

			m_propertyDescriptor = propertyDescriptor;

			CheckAlign = ContentAlignment.MiddleCenter;

            Text = "";
			if ( m_propertyDescriptor != null )
			{
				this.CheckState = GetPropertyDescriptorState();
			}
           
			if ( m_propertyDescriptor != null && m_propertyDescriptor.SupportsChangeEvents )
			{
				m_propertyDescriptor.AddValueChanged( this, PropertyValueChanged );
			}
		}

		public CheckBoxControl( PropertyDescriptor propertyDescriptor )
		{
			InitializeControl( propertyDescriptor );
		}

		#endregion
		#region Properties

		public PropertyDescriptor PropertyDescriptor
		{
			get
			{
				return m_propertyDescriptor;
			}
		}

		/// <summary>
		/// The setter uses Convert.ToBoolean, so null gives false and any text other than true or
		/// false throws FormatException. Indeterminate reads back as "True", since Checked is true
		/// for it.
		/// </summary>
		public string StringValue
		{
			get
			{
                return this.Checked.ToString();
			}
			set
			{
                this.Checked = Convert.ToBoolean( value );
			}
		}

		#endregion
		#region Protected Member Variables

		private PropertyDescriptor m_propertyDescriptor;
		/// <summary>
		/// Static, so every instance shares one flag; it is set only while OnCheckedChanged writes
		/// the descriptor.
		/// </summary>
		private static bool m_updatingValue;

		#endregion
		#region Helper Methods

		/// <summary>
		/// Strings map by bool.TryParse, with unparsable text as Unchecked, and a BoolEntry maps by
		/// its Value. Anything else is unboxed as bool, so null or another type throws here.
		/// Without a descriptor the result is Unchecked.
		/// </summary>
		private CheckState GetPropertyDescriptorState()
		{
			if (m_propertyDescriptor != null)
			{
				object value = m_propertyDescriptor.GetValue( null );

                string strValue = value as string;
                if (strValue != null)
				{
                    if (strValue == ECHelper.VariesString)
                        return (CheckState.Indeterminate);
                    bool bValue;
					if ( bool.TryParse( strValue, out bValue ) )
					{
						if ( !bValue )
						{
							return (CheckState.Unchecked);
						}
						return (CheckState.Checked);
					}
					return CheckState.Unchecked;
				}

                BoolEntry length = value as BoolEntry;
                if (length != null)
                {
                    if (!length.Value)
                    {
                        return (CheckState.Unchecked);
                    }
                    return (CheckState.Checked);
                }


				bool m_bValue = (bool)value;
				if ( !m_bValue )
				{
					return (CheckState.Unchecked);
				}
				return (CheckState.Checked);
			}

			return CheckState.Unchecked;
		}

		/// <summary>
		/// A BoolEntry is replaced by a new one that keeps its IsFrozen flag. Any other current
		/// value, null included, is overwritten by a plain bool.
		/// </summary>
		private void SetPropertyValueBoolValue( bool newValue )
		{
			if ( m_propertyDescriptor != null )
			{
				object value = m_propertyDescriptor.GetValue( null );

                BoolEntry bEntry = value as BoolEntry;
               
				if ( bEntry != null )
				{
                    BoolEntry newByEntry = new BoolEntry(newValue, bEntry.IsFrozen );
					m_propertyDescriptor.SetValue( null, newByEntry );

                    return;
				}

				m_propertyDescriptor.SetValue( null, newValue );
			}
		}

		#endregion
		#region Public Member Functions

		internal void SyncValue()
		{
			CheckState value = GetPropertyDescriptorState();
			if ( m_propertyDescriptor != null && value != this.CheckState )
			{
				this.CheckState = value;
			}
		}
		#endregion

		#region Event Handlers
		protected override void OnPaint( PaintEventArgs e )
		{
			base.OnPaint( e );
            // the base draws a "dotted" focus rect,
            // but we don't like how it looks, so draw our own
            if ( Focused )
            {
                ControlPaint.DrawFocusRectangle( e.Graphics, ClientRectangle );
            }
		}

		protected override void OnClick( EventArgs e )
		{
			base.OnClick( e );
			// make sure that we actually redrawn properly so that we don't have any lingering artifacts from the focus drawing above
			Invalidate();
		}
		#endregion
		#region overrides

		/// <summary>
		/// The descriptor is written only when it is bound and writable and its state differs from
		/// the box, so a refresh from the descriptor writes nothing back. The value written is
		/// Checked, so Indeterminate stores true.
		/// </summary>
		protected override void OnCheckedChanged( EventArgs e )
		{
            if (m_propertyDescriptor != null && !m_propertyDescriptor.IsReadOnly)
            {
				try
				{
					CheckState oldValue = GetPropertyDescriptorState();
					CheckState newValue = CheckState;
					if ( oldValue != newValue )
					{
						// Lets PropertyValueChanged ignore notifications raised during this write;
						// the finally block clears the flag even if a handler or the write throws.
						m_updatingValue = true;
						OnBeforeChange( oldValue, newValue );
						SetPropertyValueBoolValue( Checked );
						OnAfterChange( oldValue, newValue );
					}
				}
				finally
				{
					m_updatingValue = false;
				}
			}

			
			base.OnCheckedChanged( e );
		}

		#endregion
		#region Events
		public event EventHandler<ValueChangeEventArgs> BeforeChange;

		public event EventHandler<ValueChangeEventArgs> AfterChange;

		#endregion
		#region Private Methods

		private void PropertyValueChanged( object sender, EventArgs args )
		{
			if ( !m_updatingValue )
			{
				CheckState = GetPropertyDescriptorState();
			}
		}

		private void OnBeforeChange( object oldValue, object newValue )
		{
			if ( BeforeChange != null )
			{
				BeforeChange( this, new ValueChangeEventArgs( oldValue, newValue ) );
			}
		}

		private void OnAfterChange( object oldValue, object newValue )
		{
			if ( AfterChange != null )
			{
				AfterChange( this, new ValueChangeEventArgs( oldValue, newValue ) );
			}
		}
		#endregion
	}
}
