using System;
using System.Linq;
using System.Windows.Forms;
using Bentley.Internal.MicroStation;
using Xunit;

namespace PrintOrganizer.Tests
{
    /// <summary>The organizer's dialogs as their keyins open them, measured on the screen.</summary>
    public class DialogLayoutTests : IDisposable
    {
        public void Dispose ()
        {
            PrintOrganizerTests.Run ("printorganizer exit");
        }

        /// <summary>
        /// Runs the keyin while a timer measures the dialog of that class and cancels it: the controls it shows that lie
        /// outside its window or over another one.
        /// </summary>
        private static string Misplaced (string keyin, string dialogClass)
        {
            string found = null;
            using (Timer timer = new Timer ())
            {
                timer.Interval = 50;
                timer.Tick += delegate
                {
                    Form form = Application.OpenForms.Cast<Form> ().FirstOrDefault (f => f.GetType ().Name == dialogClass && f.Visible);
                    if (null == form)
                        return;
                    timer.Stop ();
                    Control[] shown = form.Controls.Cast<Control> ().Where (c => c.Visible).ToArray ();
                    found = string.Join (" ", shown.Where (c => !form.ClientRectangle.Contains (c.Bounds)).Select (c => c.Name + ":out")
                        .Concat (shown.Where (c => shown.Any (o => o != c && o.Bounds.IntersectsWith (c.Bounds))).Select (c => c.Name + ":over")));
                    form.DialogResult = DialogResult.Cancel;
                };
                timer.Start ();
                PrintOrganizerTests.Run (keyin);
            }
            Assert.NotNull (found);
            return found;
        }

        // The icon toggles that stand for the preview's buttons take their icon and text beside the definition list;
        // the overrides sheet, shrunk by its code, keeps its tab control and buttons inside.
        [Fact]
        public void PreviewAndOverridesShowEveryControl ()
        {
            Assert.True (HostSession.ProcessKeyin ("rd=" + PrintOrganizerTests.Design ("layout.dgn")));
            PrintOrganizerTests.Run ("printorganizer new", "printorganizer addfile " + PrintOrganizerTests.Design ("sheet.dgn"));
            Assert.Equal ("", Misplaced ("printorganizer preview all", "PreviewDialog"));
            Assert.Equal ("", Misplaced ("printorganizer printoverrides", "SingleEditPropertySheet"));
        }
    }
}
