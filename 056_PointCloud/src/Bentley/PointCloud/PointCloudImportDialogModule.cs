/*
 * Holds point cloud import settings in front of a native importer reached through an unmanaged
 * pointer, and provides a popup panel for picking an integer from 1 to 100.
 * PointCloudImportOptions keeps some settings only in managed fields (attach, interactive
 * placement, reprojection) and forwards most others straight to the importer, so their getters
 * read native state back. Column indices and value ranges are cached managed copies, and each
 * change resends the full column and range tuple. GenericSliderDropDownPanel keeps a list of tens,
 * a text box and a scroll bar in step, and falls back to the last valid value when typed text is
 * rejected.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

using Bentley.Ustn.PointCloud;
using Bentley.UI.Controls.WinForms;
using Bentley.MicroStation.WinForms.Controls;

namespace Bentley.PointCloud
{
	/// <summary>
	/// A .Net interface for accessing IPointCloudImporter through its C++ proxy class.
	/// </summary>
	public unsafe partial class PointCloudImportOptions : IDisposable
	{
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Native importer that most properties read and write directly; nothing in this class
		/// frees it.
		/// </summary>
		private IPointCloudImporter* m_pImporter;

		/// <summary>
		/// Spacing remembered for when spatial filtering is switched back on, because the importer
		/// stores -1 while filtering is off.
		/// </summary>
		private float m_defaultSpatialFiltering;

		private int m_UnitNumber;

		/// <summary>
		/// Attach, PlaceInteractively and ReprojectGCS live only in managed fields and are never
		/// passed to the importer by these members.
		/// </summary>
		private bool m_attach;

		private bool m_placeInteractively;

		/// <summary>
		/// Column indices and ranges are cached here because the importer is only written through
		/// setters, and the combined RGB and intensity setters need every other part of their tuple
		/// resent.
		/// </summary>
		private int m_XColumn;

		private int m_YColumn;

		private int m_ZColumn;

		private int m_RGBColumns;

		private int m_NormalXColumns;

		private int m_IntensityColumn;

		private double m_MinIntensity;

		private double m_MaxIntensity;

		private double m_MinRGB;

		private double m_MaxRGB;

		private IPointCloudImportFormat.Type m_type;

		/// <summary>
		/// Computed once in the constructor from the import format type.
		/// </summary>
		private int m_flags;
		private bool m_reproject;

		/// <summary>
		/// Constructor for PointCloudImportOptions.
		/// </summary>
		/// <param name="pImporter">Unmanaged pointer to the IPointCloudImporter object.</param>
		public PointCloudImportOptions(IPointCloudImporter* pImporter, IPointCloudImportFormat.Type importFormat)
		{
			m_pImporter = pImporter;
			m_type = importFormat;
			m_reproject = false;

			// InitFromPrefs runs first, but the column indices set below overwrite any columns it
			// set; the RGB and intensity ranges pushed here are whatever those fields hold
			// afterwards.
			InitFromPrefs();
			// Default layout: X, Y and Z in columns 0 to 2, RGB from 3 (leaving 3 to 5 before
			// intensity at 6), and normals from 7.
			m_XColumn = 0;
			m_YColumn = 1;
			m_ZColumn = 2;
			m_RGBColumns = 3;
			m_IntensityColumn = 6;
			m_NormalXColumns = 7;

			// Casting to ushort keeps only the low 16 bits in an unchecked context, so a column of
			// -1 would become 65535; the same holds for every column setter below.
			IPointCloudImporter.SetXColumn(m_pImporter,0);
			IPointCloudImporter.SetYColumn(m_pImporter,(ushort) m_YColumn);
			IPointCloudImporter.SetZColumn(m_pImporter,(ushort) m_ZColumn);
			IPointCloudImporter.SetRGBColumns(m_pImporter,(ushort) m_RGBColumns, (float) m_MinRGB, (float) m_MaxRGB);
			IPointCloudImporter.SetIntensityColumn(m_pImporter,(ushort) m_IntensityColumn, (float) m_MinIntensity, (float) m_MaxIntensity);
			IPointCloudImporter.SetNormalXColumns(m_pImporter,(ushort) m_NormalXColumns);

			m_flags = IPointCloudImporter.GetImportFormatFlags(m_type);
		}
		private void ReadPreferences()
		{
		}

		public IPointCloudImportFormat.Type ImportFormatType
		{
			get
			{
				return m_type;
			}
		}

		public int Flags
		{
			get
			{
				return m_flags;
			}
		}

		public int UnitNumber
		{
			get
			{
				return m_UnitNumber;
			}
		}

		/// <summary>
		/// A compression of 0.0 stands for the importer's default compression rather than a factor
		/// of zero.
		/// </summary>
		public double Compression
		{
			get
			{
				if (IPointCloudImporter.IsCompressionDefault(m_pImporter))
				{
					return 0.0;
				}
				return IPointCloudImporter.GetCompressionFactor(m_pImporter);
			}
			set
			{
				// Setting 0 turns the default on and leaves the stored factor alone; setting 0.5
				// turns the default off and stores 0.5f.
				if (value == 0.0)
				{
					IPointCloudImporter.SetDefaultCompression(m_pImporter, true);
				}
				else
				{
					IPointCloudImporter.SetDefaultCompression(m_pImporter, false);
					IPointCloudImporter.SetCompressionFactor(m_pImporter, (float)value);
				}
			}
		}

		public bool Attach
		{
			// Booleans are marshalled as one byte for native callers; every bool property here
			// carries the same attributes.
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return m_attach;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				m_attach = value;
			}
		}

		public bool PlaceInteractively
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return m_placeInteractively;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				m_placeInteractively = value;
			}
		}

		public bool MultipleOutput
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return IPointCloudImporter.GetSplitOutput(m_pImporter);
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				IPointCloudImporter.SetSplitOutput(m_pImporter, value);
			}
		}

		public bool IncludeRGB
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return IPointCloudImporter.IncludesRGB(m_pImporter);
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				IPointCloudImporter.SetIncludesRGB(m_pImporter, value);
			}
		}

		public bool IncludeIntensity
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return IPointCloudImporter.IncludesIntensity(m_pImporter);
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				IPointCloudImporter.SetIncludesIntensity(m_pImporter, value);
			}
		}

		public bool IncludeNormals
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return IPointCloudImporter.IncludesNormals(m_pImporter);
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				IPointCloudImporter.SetIncludesNormals(m_pImporter, value);
			}
		}

		public bool IncludeClassification
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return IPointCloudImporter.IncludesClassification(m_pImporter);
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				IPointCloudImporter.SetIncludesClassification(m_pImporter, value);
			}
		}

		public bool NormalizeIntensities
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return IPointCloudImporter.GetNormalizeIntensities(m_pImporter);
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				IPointCloudImporter.SetNormalizeIntensities(m_pImporter, value);
			}
		}

		public bool GenerateNormals
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return IPointCloudImporter.GetGenerateNormals(m_pImporter);
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				IPointCloudImporter.SetGenerateNormals(m_pImporter, value);
			}
		}

		/// <summary>
		/// Filtering is on whenever the native spacing is anything other than -1; the float -1
		/// widens to exactly -1.0, so the equality test holds.
		/// </summary>
		public bool SpatialFiltering
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				bool result;
				if (IPointCloudImporter.GetSpatialFiltering(m_pImporter) == -1.0)
				{
					result = false;
				}
				else
				{
					result = true;
				}
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				float fSpatialFiltering;
				if (value == true)
				{
					// Switching on reapplies the last spacing given through SpatialSpacing or set
					// by the constructor, so toggling off and on keeps the user's spacing.
					fSpatialFiltering = m_defaultSpatialFiltering;
				}
				else
				{
					fSpatialFiltering = -1f;
				}
				IPointCloudImporter.SetSpatialFiltering(m_pImporter, fSpatialFiltering);
			}
		}

		/// <summary>
		/// While filtering is off this reports the remembered spacing instead of -1.
		/// </summary>
		public double SpatialSpacing
		{
			get
			{
				if (IPointCloudImporter.GetSpatialFiltering(m_pImporter) == -1.0)
				{
					return m_defaultSpatialFiltering;
				}
				return IPointCloudImporter.GetSpatialFiltering(m_pImporter);
			}
			set
			{
				// Writing a spacing also switches filtering on: with filtering off, setting 0.05
				// stores 0.05 natively, so SpatialFiltering then reads true.
				float spacing = (float)value;
				IPointCloudImporter.SetSpatialFiltering(m_pImporter, spacing);
				m_defaultSpatialFiltering = spacing;
			}
		}

		public int XColumn
		{
			get
			{
				return m_XColumn;
			}
			set
			{
				m_XColumn = value;
				IPointCloudImporter.SetXColumn(m_pImporter, (ushort)value);
			}
		}

		public int YColumn
		{
			get
			{
				return m_YColumn;
			}
			set
			{
				m_YColumn = value;
				IPointCloudImporter.SetYColumn(m_pImporter, (ushort)value);
			}
		}

		public int ZColumn
		{
			get
			{
				return m_ZColumn;
			}
			set
			{
				m_ZColumn = value;
				IPointCloudImporter.SetZColumn(m_pImporter, (ushort)value);
			}
		}

		public int RGBColumns
		{
			get
			{
				return m_RGBColumns;
			}
			set
			{
				m_RGBColumns = value;
				// The importer takes the column and its range in one call, so the cached bounds go
				// along with the new column.
				IPointCloudImporter.SetRGBColumns(m_pImporter, (ushort)value, (float)m_MinRGB, (float)m_MaxRGB);
			}
		}

		public int IntensityColumn
		{
			get
			{
				return m_IntensityColumn;
			}
			set
			{
				m_IntensityColumn = value;
				IPointCloudImporter.SetIntensityColumn(m_pImporter, (ushort)value, (float)m_MinIntensity, (float)m_MaxIntensity);
			}
		}

		public int NormalXColumns
		{
			get
			{
				return m_NormalXColumns;
			}
			set
			{
				m_NormalXColumns = value;
				IPointCloudImporter.SetNormalXColumns(m_pImporter, (ushort)value);
			}
		}

		public double MinRGB
		{
			get
			{
				return m_MinRGB;
			}
			set
			{
				m_MinRGB = value;
				// Changing one bound resends the column and the other cached bound, because
				// SetRGBColumns replaces all three together; the intensity bounds below follow the
				// same rule.
				IPointCloudImporter.SetRGBColumns(m_pImporter, (ushort)m_RGBColumns, (float)value, (float)m_MaxRGB);
			}
		}

		public double MaxRGB
		{
			get
			{
				return m_MaxRGB;
			}
			set
			{
				m_MaxRGB = value;
				IPointCloudImporter.SetRGBColumns(m_pImporter, (ushort)m_RGBColumns, (float)m_MinRGB, (float)value);
			}
		}

		public double MinIntensity
		{
			get
			{
				return m_MinIntensity;
			}
			set
			{
				m_MinIntensity = value;
				IPointCloudImporter.SetIntensityColumn(m_pImporter, (ushort)m_IntensityColumn, (float)value, (float)m_MaxIntensity);
			}
		}

		public double MaxIntensity
		{
			get
			{
				return m_MaxIntensity;
			}
			set
			{
				m_MaxIntensity = value;
				IPointCloudImporter.SetIntensityColumn(m_pImporter, (ushort)m_IntensityColumn, (float)m_MinIntensity, (float)value);
			}
		}

		public IPointCloudImporter.RSP_DataSource RSPDataSource
		{
			get
			{
				return IPointCloudImporter.GetRSPDataSource(m_pImporter);
			}
			set
			{
				IPointCloudImporter.SetRSPDataSource(m_pImporter, value);
			}
		}

		public IPointCloudImporter.RSP_IntensitySource RSPIntensitySource
		{
			get
			{
				return IPointCloudImporter.GetRSPIntensitySource(m_pImporter);
			}
			set
			{
				IPointCloudImporter.SetRSPIntensitySource(m_pImporter, value);
			}
		}

		public double ReflectanceScale
		{
			get
			{
				return IPointCloudImporter.GetRSPReflectanceScale(m_pImporter);
			}
			set
			{
				IPointCloudImporter.SetRSPReflectanceScale(m_pImporter, value);
			}
		}

		public uint NumberImportFiles
		{
			get
			{
				return IPointCloudImporter.GetNumImportFiles(m_pImporter);
			}
		}

		public bool ReprojectGCS
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return m_reproject;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				m_reproject = value;
			}
		}
	}

	/// <summary>
	/// Popup for choosing an integer between m_minimumValue and m_maximumValue through a list of
	/// multiples of ten, a text box or a scroll bar.
	/// </summary>
	public class GenericSliderDropDownPanel : PopupPanel
	{
		private ImageListBox m_list;

		private TextBox m_text;

		private HScrollBar m_slider;

		/// <summary>
		/// Last accepted value, written back into the text box when typed text does not parse or
		/// falls outside the range.
		/// </summary>
		private int m_previousValidValue;

		private int m_minimumValue;

		private int m_maximumValue;
		private string m_lowGenericSliderIconName;
		private string m_medGenericSliderIconName;
		private string m_highGenericSliderIconName;
		private string m_labelName;
		/// <summary>
		/// False only when all three icon names are null; then the list shows plain numbers.
		/// </summary>
		private bool m_needIcon;

		public int SelectedValue
		{
			get
			{
				// Text that does not parse or overflows int leaves the result at 0.
				int selectedValue = 0;
				try
				{
					selectedValue = int.Parse(m_text.Text);
					if (selectedValue < m_minimumValue || selectedValue > m_maximumValue)
					{
						// Out-of-range text maps to -500 when below the minimum and +500 when
						// above: "150" gives 500, "0" gives -500.
						int outOfRangeValue = -500;
						if (selectedValue >= m_minimumValue)
						{
							outOfRangeValue = -outOfRangeValue;
						}
						selectedValue = outOfRangeValue;
					}
				}
				catch (FormatException)
				{
				}
				catch (OverflowException)
				{
				}
				return selectedValue;
			}
			set
			{
				// Values are clamped, so 0 becomes 1 and 250 becomes 100.
				if (value < m_minimumValue || value > m_maximumValue)
				{
					if (value < m_minimumValue)
					{
						value = m_minimumValue;
					}
					else
					{
						value = m_maximumValue;
					}
				}

                // Nothing happens when the text already shows the value, so no change event is
                // raised for a repeat.
                if (value.ToString() != m_text.Text)
				{
                    m_text.Text = value.ToString();
					// Selecting a list item or moving the slider fires their own change handlers,
					// which set the same value and raise OnSelectedValueChanged again.
					TrySetListValue(value);
					m_slider.Value = value;
					m_previousValidValue = value;
					OnSelectedValueChanged(EventArgs.Empty);
				}
			}
		}

		public Control DesiredActiveControl => m_text;

		protected override Control DefaultFocusControl => m_text;

		public GenericSliderDropDownPanel(string lowGenericSliderIconName, string medGenericSliderIconName, string highGenericSliderIconName, string labelName)
		{
			// If anything before flag = true throws, the finally block disposes the base panel and
			// the exception still propagates.
			bool flag = false;
			try
			{
				m_lowGenericSliderIconName = lowGenericSliderIconName;
				m_medGenericSliderIconName = medGenericSliderIconName;
				m_highGenericSliderIconName = highGenericSliderIconName;
				if (lowGenericSliderIconName == null && m_medGenericSliderIconName == null && m_highGenericSliderIconName == null)
				{
					m_needIcon = false;
				}
				else
				{
					m_needIcon = true;
				}
				m_labelName = labelName;
				m_minimumValue = 1;
				m_maximumValue = 100;
				base.Size = new Size(186, 238);
				CreateControls();
				// Setting 0 clamps to the minimum, so the controls start showing 1.
				SelectedValue = 0;
				m_previousValidValue = 0;
				flag = true;
			}
			finally
			{
				if (!flag)
				{
					base.Dispose(true);
				}
			}
		}

		private void CreateControls()
		{
			ImageList imageList = new ImageList();
			Color color = default(Color);
			// The list border takes the themed text box border colour when visual styles are
			// available, otherwise ButtonFace.
			if (VisualStyleRenderer.IsSupported)
			{
				color = new VisualStyleRenderer(VisualStyleElement.TextBox.TextEdit.Normal).GetColor(ColorProperty.BorderColor);
			}
			else
			{
				color = SystemColors.ButtonFace;
			}
			BorderedPanel borderedPanel = new BorderedPanel();
			Label label = new Label();
			m_list = new ImageListBox();
			m_text = new TextBox();
			m_slider = new HScrollBar();
			if (m_needIcon)
			{
				imageList.ColorDepth = ColorDepth.Depth32Bit;
				imageList.ImageSize = new Size(14, 14);
				imageList.TransparentColor = Color.Transparent;
				// Icon images get indices 0, 1 and 2, used below by the items 10, 50 and 100.
				imageList.Images.Add(MSWinFormUtilities.GetMSIconFromNameAsBitmap(m_lowGenericSliderIconName, new Size(14, 14)));
				imageList.Images.Add(MSWinFormUtilities.GetMSIconFromNameAsBitmap(m_medGenericSliderIconName, new Size(14, 14)));
				imageList.Images.Add(MSWinFormUtilities.GetMSIconFromNameAsBitmap(m_highGenericSliderIconName, new Size(14, 14)));
			}
			label.Dock = DockStyle.Fill;
			label.Text = Utilities.GetLocalizedString(m_labelName);
			label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			borderedPanel.BorderLeftColor = Color.FromKnownColor(KnownColor.ControlLightLight);
			borderedPanel.BorderTopColor = Color.FromKnownColor(KnownColor.ControlLightLight);
			borderedPanel.BorderBottomColor = Color.FromKnownColor(KnownColor.ControlDarkDark);
			borderedPanel.BorderRightColor = Color.FromKnownColor(KnownColor.ControlDarkDark);
			borderedPanel.Dock = DockStyle.Top;
			borderedPanel.Height = 18;
			borderedPanel.Margin = new Padding(0, 0, 0, 2);
			borderedPanel.Padding = new Padding(2);
			borderedPanel.Controls.Add(label);
			m_list.BorderStyle = BorderStyle.None;
			m_list.Dock = DockStyle.Fill;
			if (m_needIcon)
			{
				m_list.ImageList = imageList;
			}
			m_list.ItemHeight = 15;
			m_list.ScrollAlwaysVisible = false;
			if (m_needIcon)
			{
				m_list.Items.Add(new ImageListBoxItem("10", 0));
			}
			else
			{
				m_list.Items.Add(new ImageListBoxItem("10"));
			}
			m_list.Items.Add(new ImageListBoxItem("20"));
			m_list.Items.Add(new ImageListBoxItem("30"));
			m_list.Items.Add(new ImageListBoxItem("40"));
			if (m_needIcon)
			{
				m_list.Items.Add(new ImageListBoxItem("50", 1));
			}
			else
			{
				m_list.Items.Add(new ImageListBoxItem("50"));
			}
			m_list.Items.Add(new ImageListBoxItem("60"));
			m_list.Items.Add(new ImageListBoxItem("70"));
			m_list.Items.Add(new ImageListBoxItem("80"));
			m_list.Items.Add(new ImageListBoxItem("90"));
			if (m_needIcon)
			{
				m_list.Items.Add(new ImageListBoxItem("100", 2));
			}
			else
			{
				m_list.Items.Add(new ImageListBoxItem("100"));
			}
			m_list.SelectedValueChanged += m_list_SelectedValueChanged;
			m_list.MouseUp += m_list_OnMouseUp;
			BorderedPanel borderedPanel2 = new BorderedPanel();
			borderedPanel2.BorderColor = color;
			borderedPanel2.Height = 188;
			borderedPanel2.Left = 10;
			borderedPanel2.Padding = new Padding(2);
			borderedPanel2.Top = 10;
			borderedPanel2.Width = 163;
			// The fill-docked list is added before the top-docked header so that docking, which
			// runs in reverse z-order, gives the header its 18-pixel strip and lets the list fill
			// the rest.
			borderedPanel2.Controls.Add(m_list);
			borderedPanel2.Controls.Add(borderedPanel);
			m_text.Left = 10;
			m_text.Top = 206;
			m_text.Width = 31;
			m_text.LostFocus += m_text_LostFocus;
			m_text.KeyUp += m_text_KeyUp;
			m_slider.LargeChange = 10;
			m_slider.Left = 44;
			// A scroll bar's largest value reachable by the user is Maximum - LargeChange + 1, so
			// 10 + 99 allows exactly 100.
			m_slider.Maximum = m_slider.LargeChange + 99;
			m_slider.Minimum = 1;
			m_slider.SmallChange = 1;
			m_slider.Top = 207;
			m_slider.Width = 129;
			m_slider.ValueChanged += m_slider_ValueChanged;
			m_slider.LostFocus += m_slider_LostFocus;
			m_slider.MouseCaptureChanged += m_slider_MouseCaptureChanged;
			BackColor = Color.FromKnownColor(KnownColor.Control);
			base.Controls.Add(borderedPanel2);
			base.Controls.Add(m_text);
			base.Controls.Add(m_slider);
		}

		/// <summary>
		/// Selects the item whose text equals the value in decimal, so only multiples of ten match:
		/// 40 selects "40", while 35 clears the selection.
		/// </summary>
		private void TrySetListValue(int val)
		{
			IEnumerator enumerator = m_list.Items.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
                    int valueint = val;
                    ImageListBoxItem imageListBoxItem = (ImageListBoxItem)enumerator.Current;
					if (imageListBoxItem.ToString() == valueint.ToString())
					{
						m_list.SelectedItem = imageListBoxItem;
						return;
					}
				}
			}
			finally
			{
				// The non-generic enumerator is disposed only when it supports IDisposable, on
				// both the found and not-found paths.
				if (enumerator is IDisposable)
				{
					((IDisposable)enumerator).Dispose();
				}
			}
			m_list.SelectedIndex = -1;
		}

		private void m_list_OnMouseUp(object sender, MouseEventArgs args)
		{
			// Calling the change handler directly makes a click on the already selected item still
			// apply its value, since the list raises SelectedValueChanged only when the selection
			// changes.
			m_list_SelectedValueChanged(sender, args);
			base.OnItemSelected(EventArgs.Empty);
		}

		private void m_list_SelectedValueChanged(object sender, EventArgs args)
		{
			// The selection is null after TrySetListValue clears it for a value with no matching
			// item.
			if (null != m_list.SelectedItem)
			{
				// Every item's text is a plain integer, so this parse is expected to succeed.
				int selectedValue = int.Parse(m_list.SelectedItem.ToString());
				m_text.Text = selectedValue.ToString();
				m_slider.Value = selectedValue;
				m_previousValidValue = selectedValue;
				OnSelectedValueChanged(EventArgs.Empty);
			}
		}

		private void m_text_KeyUp(object sender, KeyEventArgs args)
		{
			if (Keys.Return == args.KeyCode)
			{
				args.Handled = true;
				int result;
				// Enter only reverts invalid text; a valid entry stays as typed, and only
				// m_text_LostFocus copies it into the slider and the list.
				if (!int.TryParse(m_text.Text, out result) || result < m_minimumValue || result > m_maximumValue)
				{
					int valueint = m_previousValidValue;
                    m_text.Text = valueint.ToString();
				}
				// The item-selected notification is raised on Enter whether or not the text was
				// reverted.
				base.OnItemSelected(EventArgs.Empty);
			}
		}

		private void m_text_LostFocus(object sender, EventArgs args)
		{
			if (int.TryParse(m_text.Text, out var result) && result >= m_minimumValue && result <= m_maximumValue)
			{
				m_slider.Value = result;
				TrySetListValue(result);
				m_previousValidValue = result;
				OnSelectedValueChanged(EventArgs.Empty);
			}
			else
			{
                int valueint = m_previousValidValue;
                m_text.Text = valueint.ToString();
				// Focus returns to the text box after invalid input is reverted, so the user stays
				// in the field.
				m_text.Focus();
			}
		}

		private void m_slider_ValueChanged(object sender, EventArgs args)
		{
            // The text follows every slider change, while the list selection is synced only when
            // the slider loses focus or mouse capture changes.
            int valueint = m_slider.Value;
            m_text.Text = valueint.ToString();
			m_previousValidValue = m_slider.Value;
			OnSelectedValueChanged(EventArgs.Empty);
		}

		private void m_slider_LostFocus(object sender, EventArgs args)
		{
			TrySetListValue(m_slider.Value);
		}

		private void m_slider_MouseCaptureChanged(object sender, EventArgs args)
		{
			TrySetListValue(m_slider.Value);
		}
	}
}
