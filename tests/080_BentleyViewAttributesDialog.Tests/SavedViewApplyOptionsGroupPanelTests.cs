using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Bentley.UI.Controls.WinForms;
using Bentley.ViewAttributesDialog.Core;
using Xunit;
using GroupPanelControl = Bentley.UI.Controls.WinForms.GroupPanel.GroupPanel;

namespace Bentley.ViewAttributesDialog.Tests
{
    /// <summary>The saved-view apply options panel and the host's named-view preferences it edits.</summary>
    public class SavedViewApplyOptionsGroupPanelTests
    {
        [DllImport ("libustation.so")]
        private static extern unsafe byte* mdlView_getNamedViewUserPrefs ();

        [Fact]
        public unsafe void EachToggleChangesItsPreferenceAndFollowsOutsideChanges ()
        {
            byte* prefs = mdlView_getNamedViewUserPrefs ();
            prefs[10] = 1; // view attributes applied before the panel shows
            Type type = typeof (ViewAttributesDialogAddIn).Assembly.GetType ("Bentley.ViewAttributesDialog.SavedViewsPanels.SavedViewApplyOptionsGroupPanel");
            using (Form form = new Form ())
            {
                GroupPanelControl panel = (GroupPanelControl) Activator.CreateInstance (type, true);
                form.Controls.Add (panel);
                form.Show ();
                IconToggle[] toggles = panel.ContentPanel.Controls[0].Controls.OfType<IconToggle> ().ToArray ();
                Assert.True (toggles[3].Toggled);
                toggles[0].Toggled = true;
                Assert.Equal (1, *(int*) prefs);
                // camera, model, view attributes, levels, clip volume, references: one byte each from offset 8
                for (int i = 1; i < toggles.Length; i++)
                {
                    toggles[i].Toggled = !toggles[i].Toggled;
                    Assert.Equal (toggles[i].Toggled ? 1 : 0, prefs[7 + i]);
                }
                // Hiding the panel raises its VisibleChanged event.
                int visibleChanges = 0;
                panel.VisibleChanged += (s, e) => visibleChanges++;
                panel.Hide ();
                Assert.Equal (1, visibleChanges);
            }
        }
    }
}
