using System.Resources;
using System.Windows;
using System.Windows.Controls;

namespace GestureAssignments
{
    partial class GestureAssignmentEditorWindow
    {
        /// <summary>Builds the window in code: its strings, the styles and data the builders look up, and its content.</summary>
        private void InitializeComponent ()
            {
            m_rMgr = new ResourceManager ("GestureAssignments.GestureAssignmentEditorWindow", typeof (GestureAssignmentEditorWindow).Assembly);
            Title = m_rMgr.GetString ("Title");
            Width = 620;
            Height = 480;
            ResizeMode = ResizeMode.CanResizeWithGrip;

            var labelStyle = new Style (typeof (Label));
            labelStyle.Setters.Add (new Setter (Label.HorizontalContentAlignmentProperty, HorizontalAlignment.Center));
            Resources["LabelStyle"] = labelStyle;
            var panelStyle = new Style (typeof (StackPanel));
            panelStyle.Setters.Add (new Setter (StackPanel.OrientationProperty, Orientation.Vertical));
            Resources["RadialStackPanelStyle"] = panelStyle;
            Resources["ConfigXMLFile"] = m_provider;

            Content = GetContentPanel ();
            }
    }
}
