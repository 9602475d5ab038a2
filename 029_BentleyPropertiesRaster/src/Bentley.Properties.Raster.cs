/*
 * Provides the raster property-pane helpers: a shared application object that looks up localized
 * strings, drop-down editors for a raster's geographic coordinate system and its per-view display
 * flags, icon painters for two modal properties, and converters that build the value lists a
 * property grid offers. The grid calls an editor's EditValue, which positions the descriptor's
 * enumerator on the first selected element, reads state from it, shows a control through the
 * Windows Forms editor service, then writes the control's result back and returns an empty value.
 * List converters build ECStandardValueMember entries whose labels come from
 * RasterPropertiesEnablerApp.Get().GetLocalizedString.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Bentley.MicroStation.WinForms.ECPropertyPane;
using Bentley.Windowing;
using Bentley.DesignExplorer;
using Bentley.DesignExplorer.ElementExplorer;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;
using Bentley.MicroStation.InteropServices;
using Bentley.Ustn.Raster;
using Icon = Bentley.MicroStation.WinForms.Icon;

namespace Bentley.Properties.Raster
{
	[Bentley.MicroStation.AddInAttribute(Password="YOUR_ADDIN_PASSWORD", MdlTaskID="RastProperties")]
	public partial class RasterPropertiesEnablerApp
	{
		/// <summary>
		/// Created by Initialize over the "LocalizableStrings" resources of this assembly; the
		/// public setter can replace it, and later lookups then use the replacement.
		/// </summary>
		private ResourceManager m_resourceManager;

		public ResourceManager ResourceManager
		{
			get
			{
				return m_resourceManager;
			}
			set
			{
				m_resourceManager = value;
			}
		}

		/// <summary>
		/// When capability 16 reports disabled (zero), the getter answers true whatever was stored;
		/// the setter still records the value, so it takes effect once the capability is enabled.
		/// </summary>
		public bool AspectRatioLocked
		{
			get
			{
				unsafe
				{
					if (0 != Module1.mdlCapability_isEnabled(16u))
						return m_lockAspectRatio;
					else
						return true;
				}
			}
			set
			{
				m_lockAspectRatio = value;
			}
		}
		/// <summary>
		/// Starts true, so the aspect ratio reads as locked until someone sets it otherwise.
		/// </summary>
		private bool m_lockAspectRatio = true;
		/// <summary>
		/// Filled lazily by Get; the public constructor can still build separate instances, each
		/// loading its own resource manager.
		/// </summary>
		private static RasterPropertiesEnablerApp s_rasterApp;

		public RasterPropertiesEnablerApp ()
		{
			Initialize ();
		}

		/// <summary>
		/// Creates the shared instance on first call and returns the same object afterwards.
		/// </summary>
		public static RasterPropertiesEnablerApp Get ()
		{
			if (null == s_rasterApp)
			{
				s_rasterApp = new RasterPropertiesEnablerApp ();
			}

			return s_rasterApp;
		}

		/// <summary>
		/// Delegates the lookup to the DesignExplorer singleton, passing this assembly's resource
		/// manager so the key is resolved against these resources.
		/// </summary>
		public string GetLocalizedString (string resourceStringIn)
		{
			ResourceManager resourceManager      = this.m_resourceManager;
			Bentley.DesignExplorer.DesignExplorerPackage.DesignExplorer  designexplorer = Bentley.DesignExplorer.DesignExplorerPackage.DesignExplorer.Get();
			
			return designexplorer.GetLocalizedString (resourceManager, resourceStringIn);
		}
		
		/// <summary>
		/// Runs from the constructor; calling it again replaces the resource manager with a fresh
		/// one.
		/// </summary>
		public void Initialize ()
		{
			Assembly assembly = System.Reflection.Assembly.GetAssembly(typeof (RasterPropertiesEnablerApp));
			this.m_resourceManager = new ResourceManager("LocalizableStrings", assembly);
		}

	}

	public partial class GCSNameEditor : Bentley.ECObjects.UI.ECPropertyUITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle (ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}
		
		/// <summary>
		/// Works only when the property has an instance and the provider supplies an editor
		/// service; otherwise the incoming value is returned untouched.
		/// </summary>
		public override object EditValue (ITypeDescriptorContext context, IServiceProvider provider, object value, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
		{
			if (null != propertyValue.Instance)
			{
				IWindowsFormsEditorService edSvc = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
				if (null != edSvc)
				{

					IEnumerator enumerator = propertyDescriptor.GetEnumerator();
					// Moves the enumerator onto the first element: the GCS shown is read from it,
					// and SetGeoCoordinateSystem starts its loop there without advancing first.
					enumerator.MoveNext();

					MRasterMstnGCS rasterMstnGCSP = GetGeoCoordinateSystem(enumerator); 

					GCSNameEditorControl gcsNameEditor = new GCSNameEditorControl (edSvc, rasterMstnGCSP, IsOnlyDisplayGeotiffSupportedGCS (enumerator));
					
					// Display an drop down control to adjust the value.
					edSvc.DropDownControl (gcsNameEditor);
					
					// If the user has changed the setting, set the new Geographic Coordinate System.
					if (gcsNameEditor.GCSWasChanged)
					{
						SetGeoCoordinateSystem (gcsNameEditor.SelectedGCS, enumerator);

						// An empty value tells the grid the change has already been written to the
						// elements.
						value = "";
					}
					// Disposes the GCS read from the first element only after any replacement has
					// been applied.
					if (null != rasterMstnGCSP)
						((IDisposable)rasterMstnGCSP).Dispose ();
				}
            }

			return value;
		}

		public override bool GetPaintValueSupported (ITypeDescriptorContext context, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
		{
			return false;
		}
		
		public override void PaintValue (PaintValueEventArgs args, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
		{
		}

		/// <summary>
		/// Returns null when the current element yields no raster pointer; otherwise wraps the
		/// pointer in a new object that the caller must dispose.
		/// </summary>
		protected virtual unsafe MRasterMstnGCS GetGeoCoordinateSystem (IEnumerator enumerator)
		{
			HIERaster* rasterP           = GetRasterP (enumerator);

			if (null != rasterP)
			{
				MRasterMstnGCS rasterMstnGCS = new MRasterMstnGCS (rasterP);

				return rasterMstnGCS;
			}

			return null;
		}
		
		/// <summary>
		/// Brackets the updates in one raster event group; the do-while handles the current element
		/// before calling MoveNext, so every element from the first onward gets newGCS, and those
		/// without a raster pointer are skipped.
		/// </summary>
		protected virtual unsafe void SetGeoCoordinateSystem (MRasterMstnGCS newGCS, IEnumerator enumerator)
		{
			Module1.mdlRaster_eventGroupStart (1, 0);
			do
			{
				HIERaster* rasterP = GetRasterP (enumerator);

				if (null != rasterP)
				{
					newGCS.SetTo (rasterP);
				}
			}
			while (enumerator.MoveNext ());
			Module1.mdlRaster_eventGroupEnd (14);
		}
		
		/// <summary>
		/// Drop-down of three buttons; every click closes the drop-down, and EditValue then reads
		/// SelectedGCS and GCSWasChanged.
		/// </summary>
		protected class GCSNameEditorControl : System.Windows.Forms.UserControl
		{
			protected Button               m_DetailButton;
			protected Button               m_SelectButton;
			protected Button               m_RemoveButton;
			protected ToolTip              m_ToolTip;
			protected IWindowsFormsEditorService m_edSvc;
			protected MRasterMstnGCS       m_rasterMstnGCSP;
			protected bool                 m_isOnlyDisplayGeotiffSupportedGCS;
			protected bool                 m_wasChanged;
			
			/// <summary>
			/// If building the buttons throws, the control disposes itself before rethrowing, so
			/// the partly built control is not left alive.
			/// </summary>
			public GCSNameEditorControl (IWindowsFormsEditorService edSvc, MRasterMstnGCS rasterMstnGCS, bool isOnlyDisplayGeotiffSupportedGCS)
			{
				this.m_rasterMstnGCSP = rasterMstnGCS;
				this.m_isOnlyDisplayGeotiffSupportedGCS = isOnlyDisplayGeotiffSupportedGCS;
				this.m_wasChanged = false;
				try 
				{ 
					m_edSvc = edSvc;
					InitializeComponent();
				}
				catch
				{ 
					Dispose (true);
					throw;
				}
			}

			/// <summary>
			/// Stays null when the first element had no GCS and no button replaced it.
			/// </summary>
			public MRasterMstnGCS SelectedGCS
			{
				get {return m_rasterMstnGCSP;}
			}
		
			public bool GCSWasChanged
			{
				get { return this.m_wasChanged;}
			}
		
			/// <summary>
			/// Lays out a 90 by 30 panel with 28 by 28 buttons at x = 1, 31 and 60; each icon is
			/// loaded at 24 by 24 and converted to a bitmap, and a button gets no image when its
			/// icon is null.
			/// </summary>
			protected virtual void InitializeComponent()
			{
				this.m_DetailButton = new System.Windows.Forms.Button();
				this.m_SelectButton = new System.Windows.Forms.Button();
				this.m_RemoveButton = new System.Windows.Forms.Button();
				this.m_ToolTip = new ToolTip();
				this.SuspendLayout();

				//
				// GCSNameEditorControl
				//
				this.Size = new System.Drawing.Size(90, 30);
				this.BackColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Control);

				Bitmap iconBitmap;
				System.Drawing.Size iconSize = new System.Drawing.Size (24, 24);

				// Detail Button
				// Create image for Button to use.
				Icon iconDetailInformation = new Icon("Properties", Icon.IconTypeFromMdlNameIcon, Icon.IconTypeFromMdlNameStyle, Icon.ColorIndexFromMdlNameIcon, ref iconSize);
				iconBitmap = null;
				if (null != iconDetailInformation.GetIcon ())
					iconBitmap = iconDetailInformation.GetIcon().ToBitmap();
				if (null != iconDetailInformation)
					((IDisposable)(iconDetailInformation)).Dispose ();


				this.m_DetailButton.Location = new System.Drawing.Point(1, 1);
				this.m_DetailButton.Name = "DetailButton";
				this.m_DetailButton.Size = new System.Drawing.Size(28, 28);
				this.m_DetailButton.TabIndex = 1;
				this.m_DetailButton.Image = iconBitmap;
				this.m_DetailButton.Click += new System.EventHandler(this.DetailButton_Click);
				// End Create image for the Detail Button

				// Table Button
				// Create image for Button to use.
				Icon iconTable = new Icon("GeoCoordLibrary", Icon.IconTypeFromMdlNameIcon, Icon.IconTypeFromMdlNameStyle, Icon.ColorIndexFromMdlNameIcon, ref iconSize);
				iconBitmap = null;
				if (null != iconTable.GetIcon ())
					iconBitmap = iconTable.GetIcon().ToBitmap();
				if (null != iconTable)
					((IDisposable)(iconTable)).Dispose ();

				this.m_SelectButton.Location = new System.Drawing.Point(31, 1);
				this.m_SelectButton.Name = "SelectButton";
				this.m_SelectButton.Size = new System.Drawing.Size(28, 28);
				this.m_SelectButton.TabIndex = 2;
				this.m_SelectButton.Image = iconBitmap;
				this.m_SelectButton.Click += new System.EventHandler(this.SelectButton_Click);
				// End Create image for the Select Button

				
				// Remove Button
				// Create image for Button to use.
				Icon iconRemove = new Icon("DeleteGeoCoordinate", Icon.IconTypeFromMdlNameIcon, Icon.IconTypeFromMdlNameStyle, Icon.ColorIndexFromMdlNameIcon, ref iconSize);
				iconBitmap = null;
				if (null != iconRemove.GetIcon ())
					iconBitmap = iconRemove.GetIcon().ToBitmap();
				if (null != iconRemove)
					((IDisposable)(iconRemove)).Dispose ();

				this.m_RemoveButton.Location = new System.Drawing.Point(60, 1);
				this.m_RemoveButton.Name = "RemoveButton";
				this.m_RemoveButton.Size = new System.Drawing.Size(28, 28);
				this.m_RemoveButton.TabIndex = 3;
				this.m_RemoveButton.Image = iconBitmap;
				this.m_RemoveButton.Click += new System.EventHandler(this.RemoveButton_Click);

				// End Create image for the Remove Button

				
				// Add tool tips for the buttons.
				this.m_ToolTip.SetToolTip(m_DetailButton, RasterPropertiesEnablerApp.Get().GetLocalizedString("DetailGCS"));
				this.m_ToolTip.SetToolTip(m_RemoveButton, RasterPropertiesEnablerApp.Get().GetLocalizedString("DeleteGCS"));
				this.m_ToolTip.SetToolTip(m_SelectButton, RasterPropertiesEnablerApp.Get().GetLocalizedString("SelectGCS"));

				this.Controls.Add(this.m_DetailButton);
				this.Controls.Add(this.m_SelectButton);
				this.Controls.Add(this.m_RemoveButton);
				this.ResumeLayout(false);
			}
			
			/// <summary>
			/// Replaces the GCS with a default-constructed one and flags a change, so EditValue
			/// applies that empty GCS to every selected raster.
			/// </summary>
			protected virtual void RemoveButton_Click(object sender, System.EventArgs e)
			{
				m_rasterMstnGCSP = new MRasterMstnGCS ();

				m_wasChanged = true;
				m_edSvc.CloseDropDown();
			}
		
			/// <summary>
			/// Only shows the GCS details; it never sets the change flag, so nothing is written
			/// back.
			/// </summary>
			protected virtual void DetailButton_Click(object sender, System.EventArgs e)
			{
				if (null != m_rasterMstnGCSP)
					m_rasterMstnGCSP.DisplayMstnGCSDetail ();
				m_edSvc.CloseDropDown();
			}
		
			protected virtual unsafe void SelectButton_Click(object sender, System.EventArgs e)
			{
				// The dialog result counts as a change only when its GCS pointer differs from the
				// current one; otherwise the current GCS is kept. The drop-down closes either way.
				// With no raster GCS for the first element, the dialog starts from none.
				if (null == m_rasterMstnGCSP)
					m_rasterMstnGCSP = new MRasterMstnGCS ();
				MRasterMstnGCS rasterGCS =  m_rasterMstnGCSP.SetMstnGCSFromCoordinateDialog (m_isOnlyDisplayGeotiffSupportedGCS, 0);

				// Check if there is a GCS selected from the dialog.
				if (rasterGCS.GetMstnGCSCP () != m_rasterMstnGCSP.GetMstnGCSCP ())
				{
					m_wasChanged = true;
					m_rasterMstnGCSP = rasterGCS;
				}
				
			 	m_edSvc.CloseDropDown();
			}
		}
	}

	public partial class ViewFlagsTypeEditor : ECPropertyUITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle (ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}
		
		/// <summary>
		/// Reads eight flags from the first element into an array, and the drop-down edits that
		/// same array in place; SetViewFlags then runs after the drop-down closes even when nothing
		/// was toggled.
		/// </summary>
		public override object EditValue (ITypeDescriptorContext context, IServiceProvider provider, object value, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
		{
			if (null != propertyValue.Instance)
			{
				IWindowsFormsEditorService edSvc = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
				if (null != edSvc)
				{

					IEnumerator enumerator = propertyDescriptor.GetEnumerator();
					enumerator.MoveNext();

					// One entry per view button; index 0 is drawn with the label 1.
					bool[] flags = new bool[8];
				
					GetViewFlags (flags, enumerator);

					ViewsFlagsControl ddControl = new ViewsFlagsControl (edSvc, flags);
					// Display an drop down control to adjust the value.
					edSvc.DropDownControl (ddControl);

					SetViewFlags (flags, enumerator);
					
					// Set the value to "" since we have handled setting it here.
					value = "";
				}
			}
			
			return value;
		}
		
		public override bool GetPaintValueSupported(ITypeDescriptorContext context, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
		{
			return false;
		}
		
		public override void PaintValue (PaintValueEventArgs args, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
		{
		}
		

		protected partial class ViewsFlagsControl : System.Windows.Forms.UserControl
		{
			/// <summary>
			/// The array is the editor's own flags array, not a copy, which is how edits reach
			/// SetViewFlags. m_IsOff holds the state a drag is undoing, m_iStartView and
			/// m_iLastView the drag's anchor and farthest view, and m_capture is true between mouse
			/// down and up.
			/// </summary>
			private IWindowsFormsEditorService m_edSvc;
			private IEnumerator m_enumerator;
			private bool	m_IsOff;
			private int		m_iStartView;
			private int		m_iLastView;
			private bool[]	m_IsChecked;
			private bool		m_capture;
	
			public ViewsFlagsControl (IWindowsFormsEditorService edSvc, bool[] flags)
			{
				m_edSvc = edSvc;
				m_IsChecked = flags;
				m_capture = false;

				try
				{ 
					InitializeComponent();
					// Double-buffered user painting, redrawn on resize, so the Invalidate in
					// SetCheck repaints without flicker.
					this.SetStyle(ControlStyles.DoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint, true); 				
				}
				catch
				{ 
					Dispose (true);
					throw;
				}
			}
			
			private void InitializeComponent()
			{
				this.SuspendLayout();
				//
				// ViewsFlagsControl
				//
				this.Size = new System.Drawing.Size(104, 22);
				this.BackColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Control);
	
				this.Paint += new PaintEventHandler(OnPaint);
				this.MouseMove += new MouseEventHandler(OnMouseMove);
				this.MouseDown += new MouseEventHandler(OnMouseDown);
				this.MouseUp += new MouseEventHandler(OnMouseUp);
				this.ResumeLayout(false);
			}
			
			/// <summary>
			/// Buttons are 14 pixels wide in one row 20 pixels high; for example x = 45 gives 45 /
			/// 14 = 3, the button labelled 4. Points below y = 20 or at x = 112 and beyond return
			/// -1, and a negative x clamps to button 0.
			/// </summary>
			private int GetButtonIndex(System.Drawing.Point point)
			{
				if (point.Y > 20)
					return -1;
	
				if (point.X >= 112)
					return -1;
				
				int button = point.X / 14;
	
				if (button < 0)
					return 0;
				if (button > 7)
					return 7;
	
				return button;
			}
			
			/// <summary>
			/// A click outside the buttons closes the drop-down. When capability 14 reports
			/// disabled, all eight views take the opposite of the clicked view's state: clicking
			/// view 3 while it is on turns every view off. Otherwise the clicked view toggles and
			/// drag capture begins.
			/// </summary>
			private void OnMouseDown(object sender, MouseEventArgs e)
			{
				System.Drawing.Point point = e.Location;
				int button = GetButtonIndex(point);
				if (button == -1)
				{
					m_edSvc.CloseDropDown();
					return;
				}
	
				if  (0 == Module1.mdlCapability_isEnabled(14u))
				{
					m_IsOff = GetCheck(button);
	
					for (int i = 0; i < 8; i++)
					{
						byte newState = (byte) (m_IsOff ? 0 : 1);
						SetCheck(i, (0 != newState));
					}
				}
				else
				{
					TouchViewToggle(button, true);
					m_capture = true;
				}
			}
	
			/// <summary>
			/// Moves count only while capture is on, and positions outside the button row are
			/// ignored.
			/// </summary>
			private void OnMouseMove(object sender, MouseEventArgs e)
			{
				if (m_capture)
				{
					System.Drawing.Point point = e.Location;
					int button = GetButtonIndex(point);
					if (button != -1)
						TouchViewToggle(button, false);
				}
			}
			
			private void OnMouseUp(object sender, MouseEventArgs e)
			{
				m_capture = false;
			}
			
			/// <summary>
			/// A checked view is drawn sunken with a highlight fill and white text; the fill is
			/// inset 2 pixels on a copy of the rectangle, so the border and the label use the
			/// original bounds.
			/// </summary>
			private unsafe void DrawButton(Graphics g, System.Drawing.Rectangle* rec, int index)
			{           
				Border3DStyle b3dstyle = Border3DStyle.Raised;
				System.Drawing.Color textColor  = System.Drawing.Color.Black;
				System.Drawing.Color color      = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Control);;

				if (m_IsChecked[index])
				{
					b3dstyle = Border3DStyle.Sunken;
					textColor = System.Drawing.Color.White;
					color = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Highlight);;
				}


				ControlPaint.DrawBorder3D (g, *rec, b3dstyle);
					
				System.Drawing.Rectangle r;
				
				r = *rec;
				r.Inflate(-2, -2);

				g.FillRectangle (new System.Drawing.SolidBrush(color), r);
				
				int ival;
				ival = index+1;

				TextRenderer.DrawText(g, ival.ToString (), SystemFonts.DefaultFont, *rec, textColor, TextFormatFlags.VerticalCenter |  TextFormatFlags.HorizontalCenter);
			}
			
			/// <summary>
			/// On the first touch the view is flipped and becomes both anchor and farthest view. On
			/// later moves every view from the anchor through the pointer's view that still holds
			/// m_IsOff is flipped. Moving back toward the anchor re-anchors at the farthest view
			/// and inverts m_IsOff. Pressing view index 2 while off and dragging to 5 turns 2
			/// through 5 on; a move to 4 re-anchors at 5, and a move to 3 then turns 5, 4 and 3
			/// off, leaving 2 on.
			/// </summary>
			private void TouchViewToggle (int iView, bool FirstTime)
			{
				if (FirstTime)
				{
					m_IsOff = GetCheck (iView);

					m_iLastView		= iView;
					m_iStartView    = iView;

					byte newState = (byte) (m_IsOff ? 0 : 1);
					SetCheck(iView, (0 != newState));
				}
				else
				{
					int	nn;
					int	iv       = m_iStartView;
					int iDirect  = 1;

					if (iView <= iv) iDirect = -iDirect;

					int diff = Math.Abs(iView - iv) - Math.Abs(m_iLastView - iv);

					if (diff < 0)
					{					
						m_iStartView = m_iLastView;
						m_IsOff = !m_IsOff;
						
					}
					else
					{
						m_iLastView = iView;
					}

					iv = m_iStartView;

					if (iv != (iView + iDirect))
					{
						for (nn = iv + 1; nn >= 0 && nn <= 9; )
						{
							bool curState = m_IsOff;
							if (GetCheck (iv) == curState)
							{
								byte newState = (byte) (curState ? 0 : 1);
								SetCheck (iv, (0 != newState));
							}
							iv  += iDirect;
							nn  += iDirect;
						
							if (iv == (iView + iDirect))
								break;
						}
					}
				}
			}
			
			/// <summary>
			/// Writes into the shared flags array and invalidates so the buttons repaint.
			/// </summary>
			private void SetCheck(int viewnumber, bool isChecked)
			{
				m_IsChecked [viewnumber]= isChecked;
				Invalidate ();
			}
			
			private bool GetCheck(int viewnumber)
			{
				return (m_IsChecked [viewnumber]);
			}

		}
	}

	public partial class LayerEditor : Bentley.ECObjects.UI.ECPropertyUITypeEditor
	{
		
		public override UITypeEditorEditStyle GetEditStyle (ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}
		
		public override bool GetPaintValueSupported (ITypeDescriptorContext context, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
		{
			return true;
		}
		
		/// <summary>
		/// Draws the 14 by 14 icon horizontally centred by width: bounds 20 wide and a 14-pixel
		/// bitmap give x = (20 - 14) / 2 + 1 = 4. Nothing is drawn when the icon lookup returns
		/// null.
		/// </summary>
		public override void PaintValue (PaintValueEventArgs args, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
		{
			Size iconSize = new Size(14, 14);
			Bitmap RMLayer = RasterPropertiesEnablerApp.Get().GetIconByName("RMLayers",  ref iconSize);

			if (null != RMLayer)
			{
				Point iconLocation = new Point((args.Bounds.Width - RMLayer.Width)/2 + 1, args.Bounds.Location.Y);
				Rectangle r = new Rectangle (iconLocation, iconSize);
				
				args.Graphics.DrawImage(RMLayer, r);
			}
		}
	}

	public partial class VirtualEarthEditor : Bentley.ECObjects.UI.ECPropertyUITypeEditor
	{
		
		public override UITypeEditorEditStyle GetEditStyle (ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}
		
		public override bool GetPaintValueSupported (ITypeDescriptorContext context, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
		{
			return true;
		}
		
		/// <summary>
		/// Same layout as the layer icon, using the "RMDisplayVirtualEarth" icon.
		/// </summary>
		public override void PaintValue (PaintValueEventArgs args, IECPropertyValue propertyValue, ECEnumerablePropertyDescriptor propertyDescriptor)
		{
			Size iconSize = new Size(14, 14);
			Bitmap RMLayer = RasterPropertiesEnablerApp.Get().GetIconByName("RMDisplayVirtualEarth",  ref iconSize);

			if (null != RMLayer)
			{
				Point iconLocation = new Point((args.Bounds.Width - RMLayer.Width)/2 + 1, args.Bounds.Location.Y);
				Rectangle r = new Rectangle (iconLocation, iconSize);
				
				args.Graphics.DrawImage(RMLayer, r);
			}
		}
	}

	public partial class PageNumberTypeConverter : ECSimpleListTypeConverter
	{
		public PageNumberTypeConverter ()
		{
		}
	}

	public partial class GeoPriorityTypeConverter : ECSimpleListTypeConverter
	{
		/// <summary>
		/// The only difference from the plain list converter is the true passed to the base
		/// constructor.
		/// </summary>
		public GeoPriorityTypeConverter ()
		   :
		    base(true)
		{
		}
	}

	public class GeotiffUnitTypeConverter : ECSimpleListTypeConverter
	{
		/// <summary>
		/// Builds the unit list through Module1, passing true to AddUnitValues;
		/// WorldFileUnitTypeConverter makes the same calls with false.
		/// </summary>
		protected override ECStandardValueMemberArray GetStandardValueMemberArray (IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor)
		{
			ECStandardValueMemberArray ecStandardValueMemberArray = new ECStandardValueMemberArray();

			Module1.FillUnitList (ecStandardValueMemberArray);
			Module1.AddUnitValues (ecStandardValueMemberArray, propertyDescriptor, true);
			
			return ecStandardValueMemberArray;
		}
	}

	
	public class WorldFileUnitTypeConverter : ECSimpleListTypeConverter
	{
		protected override ECStandardValueMemberArray GetStandardValueMemberArray (IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor)
		{
			ECStandardValueMemberArray ecStandardValueMemberArray = new ECStandardValueMemberArray();

			Module1.FillUnitList (ecStandardValueMemberArray);
			Module1.AddUnitValues (ecStandardValueMemberArray, propertyDescriptor, false);
			
			return ecStandardValueMemberArray;
		}
	}
	
	
	public class BrightnessTypeEditor : BaseRangePropertyValueEditor
	{
		public BrightnessTypeEditor ()
		  :
		  base (null, -100, 100, 1, 20)
		{
		}
	}

	public class BackgroundIndexTypeConverter : ECSimpleListTypeConverter
	{
		/// <summary>
		/// The local named designExplorer is the raster application singleton, used here only for
		/// string lookup. Two entries map to the stored values 1 and 0, listed with 1 first.
		/// </summary>
		protected override ECStandardValueMemberArray GetStandardValueMemberArray (IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor)
		{
			RasterPropertiesEnablerApp designExplorer = RasterPropertiesEnablerApp.Get();
			ECStandardValueMemberArray ecStandardValueMemberArray = new ECStandardValueMemberArray();
			
			ecStandardValueMemberArray.Add(new ECStandardValueMember (designExplorer.GetLocalizedString ("Index1"), 1));
			ecStandardValueMemberArray.Add(new ECStandardValueMember (designExplorer.GetLocalizedString ("Index0"), 0));
			
			return ecStandardValueMemberArray;
		}
	}

	public class PlaneTypeConverter : ECSimpleListTypeConverter
	{
		/// <summary>
		/// The three planes map to the stored values 1, 2 and 3 in the order back, design, front.
		/// </summary>
		protected override ECStandardValueMemberArray GetStandardValueMemberArray (IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor)
		{
			RasterPropertiesEnablerApp designExplorer = RasterPropertiesEnablerApp.Get();
			ECStandardValueMemberArray ecStandardValueMemberArray = new ECStandardValueMemberArray();
			
			ecStandardValueMemberArray.Add(new ECStandardValueMember (designExplorer.GetLocalizedString ("BackPlane"), 1));
			ecStandardValueMemberArray.Add(new ECStandardValueMember (designExplorer.GetLocalizedString ("DesignPlane"), 2));
			ecStandardValueMemberArray.Add(new ECStandardValueMember (designExplorer.GetLocalizedString ("FrontPlane"), 3));
			
			return ecStandardValueMemberArray;
		}
	}

	public class BingMapsLayerTypeConverter : ECSimpleListTypeConverter
	{
		/// <summary>
		/// Road, Aerial and AerialRoads map to the stored values 0, 1 and 2.
		/// </summary>
		protected override ECStandardValueMemberArray GetStandardValueMemberArray (IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor)
		{
			RasterPropertiesEnablerApp designExplorer = RasterPropertiesEnablerApp.Get();
			ECStandardValueMemberArray ecStandardValueMemberArray = new ECStandardValueMemberArray();
			
			ecStandardValueMemberArray.Add(new ECStandardValueMember (designExplorer.GetLocalizedString ("Road"), 0));
			ecStandardValueMemberArray.Add(new ECStandardValueMember (designExplorer.GetLocalizedString ("Aerial"), 1));
			ecStandardValueMemberArray.Add(new ECStandardValueMember (designExplorer.GetLocalizedString ("AerialRoads"), 2));
			
			return ecStandardValueMemberArray;
		}
	}

	public partial class RasterChangeHandler : IChangeHandler
	{
		public RasterChangeHandler()
		{
		}
	}
}
