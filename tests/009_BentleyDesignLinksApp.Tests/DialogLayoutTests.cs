using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Bentley.DesignExplorer.ElementExplorer;
using Bentley.DesignLinksApp;
using Bentley.Internal.MicroStation;
using Xunit;

namespace DesignLinksApp.Tests
{
    /// <summary>The dialogs of the add-in, opened by their keyins, show every control.</summary>
    public class DialogLayoutTests
    {
        static DialogLayoutTests ()
        {
            if (!HostSession.IsAddInLoaded ("DesignLinks"))
                HostSession.LoadAddIn (typeof (ProjectExplorerDialog).Assembly.Location);
        }

        private static IEnumerable<Control> Descendants (Control control)
        {
            return control.Controls.Cast<Control> ().SelectMany (c => new[] { c }.Concat (Descendants (c)));
        }

        [Fact]
        public void ManageDialogStacksItsToolBarSourceAndLinkSetList ()
        {
            Assert.True (HostSession.ProcessKeyin ("PROJECT TREESOURCE ACTIVE"));
            Assert.True (HostSession.ProcessKeyin ("DIALOG PROJECT MANAGE OPEN"));
            try
            {
                Control list = Application.OpenForms.Cast<Form> ().SelectMany (Descendants).Distinct ().Single (c => c is ListView && "LinkSetList" == c.Name);
                Control[] rows = list.Parent.Controls.Cast<Control> ().OrderBy (c => c.Top).ToArray ();
                Assert.Equal (new[] { "ToolBoxToolStrip", "Panel", "ListView" }, rows.Select (c => c.GetType ().Name));
                for (int i = 1; i < rows.Length; i++)
                    Assert.True (rows[i].Top >= rows[i - 1].Bottom && rows[i].Height > 0, rows[i - 1].Bounds + " / " + rows[i].Bounds);
                Assert.Equal (list.Parent.ClientSize.Height, list.Bottom);
            }
            finally
            {
                HostSession.ProcessKeyin ("DIALOG PROJECT MANAGE CLOSE");
            }
        }

        [Fact]
        public void FileSettingsDialogShowsTheFilesPropertiesInAGrid ()
        {
            Form shown = null;
            object selected = null;
            Rectangle bounds = Rectangle.Empty, client = Rectangle.Empty;
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    shown = Application.OpenForms.OfType<ModalPropertyDialog> ().FirstOrDefault (f => f.Visible);
                    if (null == shown)
                        return;
                    timer.Stop ();
                    PropertyGrid grid = Descendants (shown).OfType<PropertyGrid> ().Single ();
                    selected = grid.SelectedObject;
                    bounds = shown.RectangleToClient (grid.RectangleToScreen (grid.ClientRectangle));
                    client = shown.ClientRectangle;
                    shown.DialogResult = DialogResult.Cancel;
                };
                timer.Start ();
                Assert.True (HostSession.ProcessKeyin ("DIALOG FILESETTINGS"));
            }
            Assert.NotNull (shown);
            Assert.NotNull (selected);
            Assert.True (bounds.Width > 200 && bounds.Height > 200 && client.Contains (bounds), bounds + " in " + client);
        }
    }
}
