/*
 * Builds, entirely in code, a two-tab editor window whose text boxes are bound by XPath to gesture
 * entries in an XML document, and saves that document when OK is pressed. GetContentPanel
 * assembles a two-row grid, with the tab control from GetTabPanel in the stretching top row and
 * the OK/Cancel strip from GetButtonPanel in the auto-sized bottom row. The Flicks tab places
 * eight labelled boxes on a RadialPanel, which spreads its children evenly around an ellipse. The
 * Gestures tab lays out a label, a box and an optional embedded icon on each grid row. Every
 * binding carries only an XPath, so it resolves against the tab control's DataContext.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.IO;
using System.Xml;
using System.Resources;

namespace GestureAssignments
{
    partial class GestureAssignmentEditorWindow : Window
    {
        /// <summary>
        /// Supplies the localized text for every label, tab header and button, so it must hold a
        /// resource manager before any builder method runs.
        /// </summary>
        ResourceManager m_rMgr = null;
        XmlDataProvider m_provider = null;
        /// <summary>
        /// Path that OK writes the edited XML document to.
        /// </summary>
        string          m_userprefFile;
        string          m_helpFile;
        string          m_helpTag;

        /// <summary>
        /// Builds one flick entry: a label with the localized name above a text box bound to the
        /// FlickGesture element whose Type attribute equals that name.
        /// </summary>
        private Panel GetFlickTextBoxItem (string name)
            {
            var panel = new StackPanel ();
            panel.Style = Resources["RadialStackPanelStyle"] as Style;
            var label = new Label ();
            label.Style = Resources["LabelStyle"] as Style;
            label.Content = m_rMgr.GetString (name);
            panel.Children.Add (label);

            var tBox = new TextBox ();
            tBox.MaxWidth = 110;
            var binding = new Binding ();
            // For "Right" this gives ./FlickGestures/FlickGesture[@Type='Right'], evaluated under
            // the inherited DataContext. TextBox.Text binds two-way by default, so edits write
            // back into that element's text.
            binding.XPath = string.Format ("./FlickGestures/FlickGesture[@Type='{0}']", name);
            tBox.SetBinding (TextBox.TextProperty, binding);
            ToolTip tt = new ToolTip ();
            // The tooltip shares the binding, so a value wider than the 110-unit box can still be
            // read in full.
            tt.SetBinding (System.Windows.Controls.ToolTip.ContentProperty, binding);
            tBox.ToolTip = tt;
            panel.Children.Add (tBox);

            return panel;
            }

        private void OkButtonClick (object sender, RoutedEventArgs args)
            {
            XmlDocument doc = m_provider.Document;
            // Saving needs a loaded document; without one the click does nothing and the window
            // stays open.
            if (null != doc)
                {
                doc.Save (m_userprefFile);
                Close ();
                }
            }

        private void CancelButtonClick (object sender, RoutedEventArgs args)
            {
            Close ();
            }

        /// <summary>
        /// Fills one row of the three-column gesture grid: localized label in column 0, a box bound
        /// to the matching ViewGesture element in column 1, and an icon in column 2.
        /// </summary>
        private void AddGestureTabRow (Panel panel, string name, int row)
            {
            Thickness m5 = new Thickness (5);

            Label label = new Label ();
            label.Margin = m5;
            Grid.SetColumn (label, 0);
            Grid.SetRow (label, row);
            label.Content = m_rMgr.GetString (name);
            label.VerticalContentAlignment = VerticalAlignment.Center;
            panel.Children.Add (label);

            TextBox tbox = new TextBox ();
            tbox.VerticalContentAlignment = VerticalAlignment.Center;
            tbox.Margin = m5;
            var binding = new Binding ();
            binding.XPath = string.Format ("./ViewGestures/ViewGesture[@Type='{0}']", name);
            tbox.SetBinding (TextBox.TextProperty, binding);
            Grid.SetColumn (tbox, 1);
            Grid.SetRow (tbox, row);
            panel.Children.Add (tbox);

            // Add the image
            Assembly assem = Assembly.GetExecutingAssembly ();
            // The resource name is the gesture name plus ".png", e.g. "PressAndTap.png". If the
            // resource is missing, column 2 of that row stays empty.
            Stream resStream = assem.GetManifestResourceStream (name + ".png");
            if (null != resStream)
                {
                var decoder = new PngBitmapDecoder (resStream, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default);
                BitmapFrame bitmapFrame = decoder.Frames[0];
                // Scales the icon to 48 units high, with the same factor on both axes to keep its
                // shape. A 96-unit-high frame gives a scale of 0.5.
                double scale = 48 / bitmapFrame.Height;
                TransformedBitmap resizedBitmap = new TransformedBitmap (bitmapFrame, new ScaleTransform (scale, scale));

                Image image = new Image ();
                image.Source = resizedBitmap;
                Grid.SetColumn (image, 2);
                Grid.SetRow (image, row);
                panel.Children.Add (image);
                }
            }

        private TabItem GetFlickTab()
            {
            TabItem tab = new TabItem();
            tab.Header = m_rMgr.GetString("Flicks");
            var panel = new RadialPanel ();
            // Order matters: RadialPanel places children counterclockwise starting at the right,
            // so Right, UpRight, Up and so on land at their matching compass positions.
            panel.Children.Add (GetFlickTextBoxItem ("Right"));
            panel.Children.Add (GetFlickTextBoxItem ("UpRight"));
            panel.Children.Add (GetFlickTextBoxItem ("Up"));
            panel.Children.Add (GetFlickTextBoxItem ("UpLeft"));
            panel.Children.Add (GetFlickTextBoxItem ("Left"));
            panel.Children.Add (GetFlickTextBoxItem ("DownLeft"));
            panel.Children.Add (GetFlickTextBoxItem ("Down"));
            panel.Children.Add (GetFlickTextBoxItem ("DownRight"));

            // Add the background image
            Assembly assem = Assembly.GetExecutingAssembly();
            Stream resStream = assem.GetManifestResourceStream("FlicksBg.png");
            if (null != resStream)
                {
                PngBitmapDecoder decoder = new PngBitmapDecoder(resStream, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default);
                BitmapFrame bitmapFrame = decoder.Frames[0];
                // Leaves room for one 110-unit box on each side. A 620-wide window gives bgWidth
                // 400, and an 800-wide image is then scaled by 0.5.
                double bgWidth = this.Width - 220; // 110 buttons times two.
                double scale = bgWidth / bitmapFrame.Width;
                TransformedBitmap resizedBitmap = new TransformedBitmap(bitmapFrame, new ScaleTransform(scale, scale));
                // Stretch.None keeps the brush at the size computed above instead of filling the
                // panel.
                panel.Background = new ImageBrush(resizedBitmap) { Stretch = Stretch.None };
                }

            tab.Content = panel;
            return tab;
            }

        private TabItem GetGestureTab()
            {
            Grid panel = new Grid ();

            panel.RowDefinitions.Add (new RowDefinition () { Height = new GridLength (1, GridUnitType.Auto) });
            panel.RowDefinitions.Add (new RowDefinition () { Height = new GridLength (1, GridUnitType.Auto) });

            // Label and icon columns size to content, and the text box column takes the rest of
            // the width.
            panel.ColumnDefinitions.Add (new ColumnDefinition () { Width = new GridLength (1, GridUnitType.Auto) });
            panel.ColumnDefinitions.Add (new ColumnDefinition () { Width = new GridLength (1, GridUnitType.Star) });
            panel.ColumnDefinitions.Add (new ColumnDefinition () { Width = new GridLength (1, GridUnitType.Auto) });

            AddGestureTabRow(panel, "PressAndTap", 0);
            AddGestureTabRow(panel, "TwoFingerTap", 1);

            TabItem tab = new TabItem ();
            tab.Header = m_rMgr.GetString ("Gestures");
            tab.Content = panel;
            return tab;
            }

        private TabControl GetTabPanel()
            {
            var tabControl = new TabControl ();
            Grid.SetRow (tabControl, 0);
            // All XPath bindings in both tabs inherit this data source, because none of them sets
            // its own Source.
            tabControl.DataContext = Resources["ConfigXMLFile"];
            tabControl.Items.Add (GetFlickTab());
            tabControl.Items.Add (GetGestureTab());

            return tabControl;
            }

        private Panel GetButtonPanel()
            {
            var panel = new StackPanel ();
            panel.Orientation = Orientation.Horizontal;
            Grid.SetRow (panel, 1);
            // Right-to-left flow puts the first child at the right edge, so Cancel ends up
            // rightmost with OK to its left.
            panel.FlowDirection = System.Windows.FlowDirection.RightToLeft;

            var okbutton = new Button ();
            okbutton.Content = m_rMgr.GetString ("OK");
            okbutton.Margin = new Thickness (5);
            okbutton.MinWidth = 70;
            okbutton.Click += OkButtonClick;

            var cancelButton = new Button ();
            cancelButton.Content = m_rMgr.GetString ("Cancel");
            cancelButton.Margin = new Thickness (5);
            cancelButton.MinWidth = 70;
            cancelButton.Click += CancelButtonClick;

            panel.Children.Add (cancelButton);
            panel.Children.Add (okbutton);

            return panel;
            }

        private Panel GetContentPanel()
            {
            var panel = new Grid ();
            panel.RowDefinitions.Add (new RowDefinition() { Height = new GridLength(1, GridUnitType.Star)});
            panel.RowDefinitions.Add (new RowDefinition () { Height = new GridLength (1, GridUnitType.Auto)});

            // Placement comes from the Grid.SetRow calls made inside each builder, not from the
            // order in which children are added.
            panel.Children.Add (GetButtonPanel());
            panel.Children.Add (GetTabPanel ());
            
            return panel;
            }

        /// <summary>
        /// Keeps the provider whose document OK saves and the target path, then loads the window's
        /// declared content.
        /// </summary>
        public GestureAssignmentEditorWindow (XmlDataProvider configXmlProvider, string userprefFile)
            {
            m_rMgr = null;

            m_provider = configXmlProvider;
            m_userprefFile = userprefFile;
            InitializeComponent ();
            }
        }

/// <summary>
/// Arranges children evenly spaced around an ellipse that fills the panel, pulling each child
/// inward so it stays inside the bounds.
/// </summary>
class RadialPanel : Panel
    {
    protected override Size MeasureOverride (Size availableSize)
        {
        // Set the children to as large as they want to be.
        foreach (UIElement child in Children)
            {
            // Measuring with unlimited space makes each child's DesiredSize its natural size,
            // which ArrangeOverride uses unchanged.
            Size sz = new Size (double.PositiveInfinity, double.PositiveInfinity);
            child.Measure (sz);
            }
        return base.MeasureOverride (availableSize);
        }

    protected override Size ArrangeOverride (Size finalSize)
        {
        if (0 == Children.Count)
            return finalSize;

        const double degToRad = Math.PI / 180;
        double dir = 0;
        // Angle between neighbours in radians. Eight children give 45 degrees, about 0.785
        // radians.
        double step = 360.0 / Children.Count * degToRad;

        foreach (UIElement child in Children)
            {
            // dir is the direction we're rendering for the button in slice (0-360). It starts at
            // zero and increases by step each time.
            double rads = dir;
            double oneHalf = finalSize.Width * .5;
            double oneHalfHeight = finalSize.Height * .5;
            // Y is negated because screen Y grows downward, so increasing angles run
            // counterclockwise on screen.
            Point pt = new Point ((Math.Cos (rads) * oneHalf), -(Math.Sin(rads) * oneHalfHeight));
            const double pie2 = Math.PI * .5;
            const double pie32 = Math.PI * 1.5;
            bool atYExtreme = (pie2 == rads || pie32 == rads);
            // Right-half children (cos > 0) shift left by their full width and left-half children
            // not at all, so both stay inside the panel. Children pointing straight up or down are
            // centred horizontally.
            double xOffset = (atYExtreme ? .5 : Math.Max (Math.Sign (Math.Cos (rads)), 0));
            const double twoPie = Math.PI * 2;
            bool atXExtreme = (Math.PI == rads || 0 == rads || twoPie == rads );
            // Upper-half children hang down from the point and lower-half ones sit above it. At 0
            // or π the child is centred vertically, so "Right" at angle 0 ends with its right edge
            // on the panel's right side, halfway down.
            double yOffset = (atXExtreme ? .5 : Math.Max (-Math.Sign (Math.Sin (rads)), 0));

            // Move to the center, then offset to be at our target point.
            Point childPt = new Point (
                                 (pt.X + oneHalf) - child.DesiredSize.Width * xOffset, // Backing up half the button width
                                 (pt.Y + oneHalfHeight) - child.DesiredSize.Height * yOffset    // Backup half button height
                                 );

            // Each child keeps its measured size, and only its position depends on the angle.
            child.Arrange (new Rect (childPt.X, childPt.Y, child.DesiredSize.Width, child.DesiredSize.Height));
            dir += step;
            }

        return finalSize;
        }
    }
}
