/*
 * A WinForms user control for choosing a stored mapping in three cascading steps: a schema, then a
 * target application, then a mapping name, all supplied by MappingManager.Instance. Selecting a
 * schema refills the application combo and selects an entry. That selection refills the mapping
 * list and selects its last item, so one change runs down the whole chain. The constructor starts
 * the chain by loading schemas. List selection changes raise OnMappingSelectionChanged with the
 * selected name, and a double-click raises OnMappingSelected. The whole control disables itself
 * whenever either combo is empty.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;

using Bentley.EC.SchemaMapping;

namespace Bentley.EC.SchemaMapping
{	
	/// <summary>
	/// Open Mapping control.
	/// </summary>
	public class OpenMappingControl : UserControl
	{
		#region MappingSelected Delegate
		/// <summary>
		/// Mapping selected delegate.
		/// </summary>
		public delegate void MappingSelected(object sender, EventArgs e);
		#endregion

		#region MappingSelectionChanged Delegate
		/// <summary>
		/// Mapping selection changed delegate.
		/// </summary>
		public delegate void MappingSelectionChanged(object sender, SelectionChangedArgs e);
		#endregion

		#region Control's Members

		private System.Windows.Forms.Label labelSchema;

		/// <summary>
		/// Holds designer components and is disposed with the control.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.ComboBox comboBoxSchemas;
		private System.Windows.Forms.Label labelApplication;
		private System.Windows.Forms.ComboBox comboBoxApps;
		private System.Windows.Forms.ListView listViewMappings;
		private System.Windows.Forms.Label labelMappings;
		private System.Windows.Forms.ColumnHeader columnMappings;

		#endregion

		#region Properties

		/// <summary>
		/// Selected Mapping property.
		/// </summary>
		public string SelectedMapping
		{
			get 
			{
				// MultiSelect is off, so at most one item is selected, and an empty string means
				// nothing is selected.
				if( listViewMappings.SelectedItems.Count > 0 )
				{				
					return listViewMappings.SelectedItems[0].Text;
				}
				else
				{
					return string.Empty;
				}
			}
			set 
			{
				// Selects the first item whose text matches exactly. If nothing matches, the
				// current selection stays as it is.
				foreach( ListViewItem item in listViewMappings.Items )
				{
					if( item.Text == value )
					{
						item.Selected = true;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Schema names.
		/// </summary>
		public StringCollection SchemaNames
		{
			get
			{
				// Returned in the combo's sorted order, not the order MappingManager supplied.
				return ComboItemsToStringCollection( comboBoxSchemas );
			}
		}

		/// <summary>
		/// Target applications.
		/// </summary>
		public StringCollection TargetApplications
		{
			get
			{
				return ComboItemsToStringCollection( comboBoxApps );
			}
		}

		/// <summary>
		/// Selected schema name initialized to currently selected schema name.
		/// </summary>
		public string SelectedSchemaName
		{
			get 
			{
				// Returns null when the combo is empty or nothing is selected.
				if( comboBoxSchemas.Items.Count > 0 && comboBoxSchemas.SelectedItem != null )
				{
					return comboBoxSchemas.SelectedItem.ToString();
				}
				else
				{
					return null;
				}
			}
			set 
			{
				// Null is ignored. Assigning a new item raises SelectedIndexChanged, which refills
				// the applications and then the mappings.
				if( value != null )
				{
					comboBoxSchemas.SelectedItem = value;
				}				
			}
		}

		/// <summary>
		/// Selected target application property.
		/// </summary>
		public string SelectedTargetApplication
		{
			get 
			{
				if( comboBoxApps.Items.Count > 0 && comboBoxApps.SelectedItem != null )
				{
					return comboBoxApps.SelectedItem.ToString();
				}
				else
				{
					return null;
				}
			}
			set 
			{
				if( value != null )
				{
					comboBoxApps.SelectedItem = value;
				}					
			}
		}

		/// <summary>
		/// Fixed schema flag
		/// </summary>
		public bool FixedSchema
		{
			// Only enables or disables the combo. Its contents and the whole-control Enabled state
			// set in UpdateControlState are unaffected.
			get {return !comboBoxSchemas.Enabled;}
			set {comboBoxSchemas.Enabled = !value;}
		}

		/// <summary>
		/// Fixed target application flag.
		/// </summary>
		public bool FixedTargetApplication
		{
			get {return !comboBoxApps.Enabled;}
			set {comboBoxApps.Enabled = !value;}
		}

		/// <summary>
		/// Available mappings for specific schema name and target application.
		/// </summary>
		/// Schema name = SelectedSchemaName and target application = SelectedTargetApplication
		public StringCollection AvailableMappings
		{
			get
			{
				// Reflects whatever the last ShowMappings call put in the list.
				StringCollection myStrings = new StringCollection();

				foreach( ListViewItem item in listViewMappings.Items )
				{
					myStrings.Add( item.Text );
				}

				return myStrings; 
			}
		}

		#endregion

		/// <summary>
		/// OnMappingSelected event.
		/// </summary>
		public event MappingSelected OnMappingSelected;
		/// <summary>
		/// OnMappingSelectionChanged event.
		/// </summary>
		public event MappingSelectionChanged OnMappingSelectionChanged;

		/// <summary>
		/// OpenMappingControl's constructor.
		/// </summary>
		public OpenMappingControl()
		{
			// The controls must exist before the schema list is filled. Callers can only subscribe
			// after construction, so events raised by this first cascade reach no handler.
			InitializeComponent();
			UpdateSchemasList();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OpenMappingControl));
			this.labelSchema = new System.Windows.Forms.Label();
			this.comboBoxSchemas = new System.Windows.Forms.ComboBox();
			this.labelApplication = new System.Windows.Forms.Label();
			this.comboBoxApps = new System.Windows.Forms.ComboBox();
			this.listViewMappings = new System.Windows.Forms.ListView();
			this.columnMappings = new System.Windows.Forms.ColumnHeader();
			this.labelMappings = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// labelSchema
			// 
			resources.ApplyResources(this.labelSchema, "labelSchema");
			this.labelSchema.Name = "labelSchema";
			// 
			// comboBoxSchemas
			// 
			resources.ApplyResources(this.comboBoxSchemas, "comboBoxSchemas");
			this.comboBoxSchemas.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxSchemas.Name = "comboBoxSchemas";
			this.comboBoxSchemas.Sorted = true;
			this.comboBoxSchemas.SelectedIndexChanged += new System.EventHandler(this.comboBoxSchemas_SelectedIndexChanged);
			// 
			// labelApplication
			// 
			resources.ApplyResources(this.labelApplication, "labelApplication");
			this.labelApplication.Name = "labelApplication";
			// 
			// comboBoxApps
			// 
			resources.ApplyResources(this.comboBoxApps, "comboBoxApps");
			this.comboBoxApps.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxApps.Name = "comboBoxApps";
			this.comboBoxApps.Sorted = true;
			this.comboBoxApps.SelectedIndexChanged += new System.EventHandler(this.comboBoxApps_SelectedIndexChanged);
			// 
			// listViewMappings
			// 
			resources.ApplyResources(this.listViewMappings, "listViewMappings");
			this.listViewMappings.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								this.columnMappings});
			this.listViewMappings.FullRowSelect = true;
			this.listViewMappings.GridLines = true;
			this.listViewMappings.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.listViewMappings.HideSelection = false;
			this.listViewMappings.MultiSelect = false;
			this.listViewMappings.Name = "listViewMappings";
			this.listViewMappings.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.listViewMappings.UseCompatibleStateImageBehavior = false;
			this.listViewMappings.View = System.Windows.Forms.View.Details;
			this.listViewMappings.SelectedIndexChanged += new System.EventHandler(this.listViewMappings_SelectedIndexChanged);
			this.listViewMappings.DoubleClick += new System.EventHandler(this.listViewMappings_DoubleClick);
			// 
			// columnMappings
			// 
			resources.ApplyResources(this.columnMappings, "columnMappings");
			// 
			// labelMappings
			// 
			resources.ApplyResources(this.labelMappings, "labelMappings");
			this.labelMappings.Name = "labelMappings";
			// 
			// OpenMappingControl
			// 
			this.Controls.Add(this.labelMappings);
			this.Controls.Add(this.listViewMappings);
			this.Controls.Add(this.comboBoxApps);
			this.Controls.Add(this.labelApplication);
			this.Controls.Add(this.comboBoxSchemas);
			this.Controls.Add(this.labelSchema);
			this.Name = "OpenMappingControl";
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);
		}
		#endregion

		private static StringCollection ComboItemsToStringCollection( ComboBox comboBox )
		{
			StringCollection strings = new StringCollection();

			foreach( object item in comboBox.Items )
			{
				strings.Add( item.ToString() );
			}

			return strings;
		}

		/// <summary>
		/// Clears the combo first, then throws on the first null or empty entry, leaving the
		/// entries added before it. Example: {"A", "", "B"} leaves "A" in the combo and throws.
		/// </summary>
		private static void FillComboFromStringCollection( ComboBox combo, StringCollection strings )
		{
			combo.Items.Clear();

			foreach( string str in strings )
			{
				if( !String.IsNullOrEmpty( str ) )
				{
					combo.Items.Add( str );
				}
				else
				{
					throw new ArgumentException( "strings" );
				}
			}
		}

		public void UpdateSchemasList()
		{			
			// The finally block updates the enabled state even if MappingManager or the fill
			// throws, and the exception still propagates.
			try
			{
				StringCollection mappedSchemasNames = MappingManager.Instance.GetMappedSchemas();
				FillComboFromStringCollection( comboBoxSchemas, mappedSchemasNames );

				if( SchemaNames.Count > 0 )
				{
					// Because the combo is sorted, this picks the alphabetically first schema.
					SelectedSchemaName = SchemaNames[ 0 ];
				}
			}
			finally
			{
				UpdateControlState();
			}
		}

		public void UpdateMappingList()
		{
			ShowMappings( SelectedSchemaName, SelectedTargetApplication );
		}

		private void UpdateTargetApplication()
		{
			// This call sits outside the try block, so if it fails, UpdateControlState is not run.
			StringCollection mappedTargetApplications = MappingManager.Instance.GetMappedTargetApplications( SelectedSchemaName );

			try
			{
				FillComboFromStringCollection( comboBoxApps, mappedTargetApplications );

				if( mappedTargetApplications.Count > 0 )
				{
					// Selects the manager's first application, which need not be the first entry
					// in the sorted combo.
					SelectedTargetApplication = mappedTargetApplications[ 0 ];
				}
			}
			finally
			{
				UpdateControlState();
			}
		}

		private void UpdateControlState()
		{
			// Either combo being empty disables the whole control. The application combo is
			// cleared when there are no schemas, so no stale applications remain.
			if( comboBoxSchemas.Items.Count == 0 || comboBoxApps.Items.Count == 0 )
			{
				if( comboBoxSchemas.Items.Count == 0 )
				{
					comboBoxApps.Items.Clear();
				}

				Enabled = false;
				if( OnMappingSelectionChanged != null )
					OnMappingSelectionChanged( this, new SelectionChangedArgs( SelectedMapping ) );
			}
			else
			{
				Enabled = true;
			}
		}

		private void ShowMappings( string schema, string app )
		{
			// Null schema or application values, meaning nothing is selected, are passed to
			// MappingManager as they are.
			listViewMappings.Items.Clear();

			foreach( string mapping in MappingManager.Instance.GetMappings( schema, app ) )
			{
				listViewMappings.Items.Add( mapping );					
			}

			 int items = listViewMappings.Items.Count;
			 // An empty list produces no selection change, so the event is raised directly and
			 // reports an empty string.
			 if( items == 0 )
			 {
				if( OnMappingSelectionChanged != null )
					OnMappingSelectionChanged( this, new SelectionChangedArgs( SelectedMapping ) );
			 }
			 else
				 listViewMappings.Items[ items - 1 ].Selected = true;
		}

		private void comboBoxApps_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateMappingList();
		}

		private void listViewMappings_DoubleClick(object sender, System.EventArgs e)
		{
			// Forwards the list view as sender together with the original arguments.
			if( OnMappingSelected != null )
				OnMappingSelected( sender, e );
		}

		private void comboBoxSchemas_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateTargetApplication();
		}

		private void listViewMappings_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The sender here is the list view. UpdateControlState and ShowMappings pass the
			// control itself.
			if( OnMappingSelectionChanged != null )
				OnMappingSelectionChanged( sender, new SelectionChangedArgs( SelectedMapping ) );
		}
	}

	/// <summary>
	/// Selection changed event arguments class.
	/// </summary>
	public class SelectionChangedArgs : EventArgs
	{
		/// <summary>
		/// Handlers may overwrite this value, but the control never reads it back.
		/// </summary>
		private string m_selectedMapping;

		/// <summary>
		/// SelectionChangedArgs constructor.
		/// </summary>
		public SelectionChangedArgs( string selectedMapping )
		{
			m_selectedMapping = selectedMapping;
		}

		/// <summary>
		/// Selected mapping.
		/// </summary>
		public string SelectedMapping
		{
			get
			{
				return m_selectedMapping;
			}
			set
			{
				m_selectedMapping = value;
			}
		}
	}
}
