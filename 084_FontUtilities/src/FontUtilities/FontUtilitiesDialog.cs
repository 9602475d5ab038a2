namespace FontUtilities
	{
	using System;
	using System.Resources;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Data;
	using System.Windows.Media;

	/// <summary>
	/// The font utilities view: a .rsc font library, its fonts and the glyphs of the selected font.
	/// </summary>
	public class FontUtilitiesDialog : UserControl, IDisposable
		{
		/// <summary>
		/// Dialog strings.
		/// </summary>
		private ResourceManager m_rm;

		/// <summary>
		/// Open library; null until one is opened or created.
		/// </summary>
		private RscFileLib m_library;

		private TextBlock m_path;
		private DataGrid m_fonts;
		private ListBox m_glyphs;
		private Image m_zoomed;
		private TextBlock m_charCode;
		private Button m_save;
		private Button m_revert;
		private Button m_delete;

		/// <summary>
		/// Builds the view; its strings come from the resource manager.
		/// </summary>
		public FontUtilitiesDialog (ResourceManager rm)
			{
			m_rm = rm;

			DockPanel root = new DockPanel ();
			root.Margin = new Thickness (6);

			StackPanel fileBar = new StackPanel ();
			fileBar.Orientation = Orientation.Horizontal;
			fileBar.Margin = new Thickness (0, 0, 0, 6);
			fileBar.Children.Add (NewButton ("Open", OnOpen, true));
			fileBar.Children.Add (NewButton ("New", OnNew, true));
			m_path = new TextBlock ();
			m_path.VerticalAlignment = VerticalAlignment.Center;
			m_path.Margin = new Thickness (6, 0, 0, 0);
			m_path.SetBinding (TextBlock.TextProperty, new Binding ("FilePath") { Converter = new PathCompacter (), ConverterParameter = 60 });
			m_path.SetBinding (UIElement.IsEnabledProperty, new Binding () { Converter = new RscFileLibEmptyCheck () });
			fileBar.Children.Add (m_path);
			DockPanel.SetDock (fileBar, Dock.Top);
			root.Children.Add (fileBar);

			StackPanel fontBar = new StackPanel ();
			fontBar.Orientation = Orientation.Horizontal;
			fontBar.Margin = new Thickness (0, 6, 0, 0);
			fontBar.Children.Add (m_save = NewButton ("Save", OnSave, false));
			fontBar.Children.Add (m_revert = NewButton ("Revert", OnRevert, false));
			fontBar.Children.Add (m_delete = NewButton ("Delete", OnDelete, false));
			DockPanel.SetDock (fontBar, Dock.Bottom);
			root.Children.Add (fontBar);

			Grid body = new Grid ();
			body.ColumnDefinitions.Add (new ColumnDefinition () { Width = new GridLength (1, GridUnitType.Star) });
			body.ColumnDefinitions.Add (new ColumnDefinition () { Width = new GridLength (1, GridUnitType.Star) });
			body.ColumnDefinitions.Add (new ColumnDefinition () { Width = GridLength.Auto });

			m_fonts = new DataGrid ();
			m_fonts.AutoGenerateColumns = false;
			m_fonts.CanUserAddRows = false;
			m_fonts.CanUserDeleteRows = false;
			m_fonts.SelectionMode = DataGridSelectionMode.Single;
			m_fonts.SetBinding (ItemsControl.ItemsSourceProperty, new Binding ("Fonts"));
			m_fonts.Columns.Add (NewColumn ("Number"));
			m_fonts.Columns.Add (NewColumn ("Name"));
			m_fonts.Columns.Add (NewColumn ("Description"));
			m_fonts.SelectionChanged += OnFontSelected;
			m_fonts.CellEditEnding += (s, e) => Dispatcher.BeginInvoke (new Action (UpdateButtons));
			body.Children.Add (m_fonts);

			m_glyphs = new ListBox ();
			m_glyphs.Margin = new Thickness (6, 0, 6, 0);
			m_glyphs.ItemsPanel = new ItemsPanelTemplate (new FrameworkElementFactory (typeof (GlyphGrid)));
			ScrollViewer.SetCanContentScroll (m_glyphs, true);
			FrameworkElementFactory glyph = new FrameworkElementFactory (typeof (Image));
			glyph.SetBinding (Image.SourceProperty, new Binding ("Image"));
			glyph.SetBinding (FrameworkElement.ToolTipProperty, new Binding ("CharCode"));
			m_glyphs.ItemTemplate = new DataTemplate () { VisualTree = glyph };
			m_glyphs.SelectionChanged += OnGlyphSelected;
			Grid.SetColumn (m_glyphs, 1);
			body.Children.Add (m_glyphs);

			StackPanel zoom = new StackPanel ();
			m_zoomed = new Image ();
			m_zoomed.Width = 128;
			m_zoomed.Height = 128;
			zoom.Children.Add (new Border () { Child = m_zoomed, BorderBrush = Brushes.Gray, BorderThickness = new Thickness (1) });
			m_charCode = new TextBlock ();
			m_charCode.HorizontalAlignment = HorizontalAlignment.Center;
			zoom.Children.Add (m_charCode);
			Grid.SetColumn (zoom, 2);
			body.Children.Add (zoom);

			root.Children.Add (body);
			this.Content = root;
			}

		/// <summary>
		/// A button with the string of that key as its text.
		/// </summary>
		private Button NewButton (string key, RoutedEventHandler click, bool enabled)
			{
			Button button = new Button ();
			button.Content = m_rm.GetString (key);
			button.MinWidth = 70;
			button.Margin = new Thickness (0, 0, 6, 0);
			button.IsEnabled = enabled;
			button.Click += click;
			return button;
			}

		/// <summary>
		/// A font column whose cells show the font's error text for that property.
		/// </summary>
		private DataGridTextColumn NewColumn (string property)
			{
			DataGridTextColumn column = new DataGridTextColumn ();
			column.Header = m_rm.GetString (property);
			column.Binding = new Binding (property) { ValidatesOnDataErrors = true, UpdateSourceTrigger = UpdateSourceTrigger.LostFocus };
			Style cell = new Style (typeof (TextBlock));
			Trigger invalid = new Trigger () { Property = Validation.HasErrorProperty, Value = true };
			invalid.Setters.Add (new Setter (FrameworkElement.ToolTipProperty, new Binding ("(Validation.Errors)") { RelativeSource = RelativeSource.Self, Converter = new ValidationErrorGetErrorMessageConverter () }));
			invalid.Setters.Add (new Setter (TextBlock.ForegroundProperty, Brushes.Red));
			cell.Triggers.Add (invalid);
			column.ElementStyle = cell;
			return column;
			}

		/// <summary>
		/// Shows another library, closing the one shown.
		/// </summary>
		private void SetLibrary (RscFileLib library)
			{
			if (null != m_library)
				m_library.Dispose ();
			m_library = library;
			this.DataContext = library;
			UpdateButtons ();
			}

		private RscFontM SelectedFont
			{
			get { return m_fonts.SelectedItem as RscFontM; }
			}

		private void UpdateButtons ()
			{
			RscFontM font = SelectedFont;
			m_save.IsEnabled = (null != font && font.CanBeSaved);
			m_revert.IsEnabled = (null != font && font.HasChanges);
			m_delete.IsEnabled = (null != font);
			}

		private void OnOpen (object sender, RoutedEventArgs args)
			{
			Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog ();
			dialog.Filter = "*.rsc|*.rsc";
			if (true != dialog.ShowDialog ())
				return;

			RscFileLib library = RscFileLib.Create (dialog.FileName);
			if (null != library)
				SetLibrary (library);
			}

		private void OnNew (object sender, RoutedEventArgs args)
			{
			Microsoft.Win32.SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog ();
			dialog.Filter = "*.rsc|*.rsc";
			if (true != dialog.ShowDialog ())
				return;

			RscFileLib library = RscFileLib.CreateNew (dialog.FileName);
			if (null != library)
				SetLibrary (library);
			}

		private void OnSave (object sender, RoutedEventArgs args)
			{
			m_library.Save ();
			m_fonts.Items.Refresh ();
			UpdateButtons ();
			}

		private void OnRevert (object sender, RoutedEventArgs args)
			{
			SelectedFont.RevertChanges ();
			m_fonts.Items.Refresh ();
			UpdateButtons ();
			}

		private void OnDelete (object sender, RoutedEventArgs args)
			{
			m_library.Fonts.Remove (SelectedFont);
			}

		private void OnFontSelected (object sender, SelectionChangedEventArgs args)
			{
			RscFontM font = SelectedFont;
			m_glyphs.ItemsSource = (null == font) ? null : font.GlyphList;
			UpdateButtons ();
			}

		private void OnGlyphSelected (object sender, SelectionChangedEventArgs args)
			{
			RscGlyphImage glyph = m_glyphs.SelectedItem as RscGlyphImage;
			m_zoomed.Source = (null == glyph) ? null : glyph.ZoomedImage;
			m_charCode.Text = (null == glyph) ? string.Empty : glyph.CharCode;
			}

		/// <summary>
		/// Closes the library shown.
		/// </summary>
		public void Dispose ()
			{
			SetLibrary (null);
			}
		}
	}
