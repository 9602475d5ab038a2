using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Bentley.Internal.MicroStation;
using Bentley.ViewAttributesDialog.Core;
using Xunit;

namespace Bentley.ViewAttributesDialog.Tests
{
    /// <summary>The presentation group's global-brightness row, as the dialog's keyin opens it.</summary>
    public class GlobalBrightnessRowTests
    {
        public GlobalBrightnessRowTests ()
        {
            if (!HostSession.IsAddInLoaded ("VAD"))
                HostSession.LoadAddIn (typeof (ViewAttributesDialogAddIn).Assembly.Location);
        }

        [Fact]
        public void TheRowHoldsTheWholeSliderLabelAndIcons ()
        {
            HostSession.ProcessKeyin ("VAD TOGGLEDIALOG 2");
            try
            {
                Application.DoEvents ();
                Control presentation = ViewAttributesDialogAddIn.Instance.Dialog.Groups.Single (g => "PresentationGroupPanel" == g.GetType ().Name);
                Control slider = (Control) presentation.GetType ().GetField ("m_globalBrightnessSlider", BindingFlags.Instance | BindingFlags.NonPublic).GetValue (presentation);
                Control row = slider.Parent;
                Assert.True (slider.Height >= new TrackBar { TickStyle = TickStyle.None }.Height, "slider " + slider.Bounds);
                Assert.All (row.Controls.Cast<Control> (), c => Assert.True (c.Bottom <= row.ClientSize.Height, c.Name + " " + c.Bounds + " in " + row.ClientSize));
            }
            finally
            {
                HostSession.ProcessKeyin ("VAD CLOSE");
            }
        }
    }
}
