using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Bentley.DesignExplorer.ElementExplorer;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Xunit;

public class FindUsesTests
{
    /// <summary>
    /// Find uses of site.dgn's view (as 009's Find Uses action starts it): road.dgn, in the folder the variable names,
    /// attaches site.dgn as a reference, so the dialog opens and lists that reference.
    /// </summary>
    [Fact]
    public void FindUsesListsTheReferenceAFileOfTheFolderAttaches ()
    {
        Explorer.Get ();
        string folder = Path.Combine (Path.GetTempPath (), "finduses-" + Guid.NewGuid ().ToString ("N"));
        Directory.CreateDirectory (folder);
        string site = Path.Combine (folder, "site.dgn"), road = Path.Combine (folder, "road.dgn");
        File.WriteAllText (site, "");
        File.WriteAllText (road, "");
        string started = Session.Instance.GetActiveFileName ();
        try
        {
            HostSession.ProcessKeyin ("rd=" + site);
            new Element (ModelReference.Active, Element.ElementType.SHAPE);
            new Element (ModelReference.Active, Element.ElementType.SHAPE);
            HostSession.ProcessKeyin ("rd=" + road);
            new Element (ModelReference.Active, Element.ElementType.SHAPE);
            HostSession.ProcessKeyin ("reference attach " + site);
            HostSession.ProcessKeyin ("rd=" + site);
            HostSession.DefineConfigurationVariable ("FINDUSES_TEST_FOLDER", folder);

            string[] listed = null;
            bool found;
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    Form dialog = Application.OpenForms.Cast<Form> ().FirstOrDefault (f => "FindUsesForm" == f.Name && f.Visible);
                    if (null == dialog)
                        return;
                    timer.Stop ();
                    ListView list = dialog.Controls.Find ("m_linkList", true).OfType<ListView> ().Single ();
                    listed = list.Items.Cast<ListViewItem> ().Select (item => item.Text + ": " + item.SubItems[1].Text).ToArray ();
                    dialog.DialogResult = DialogResult.Cancel;
                };
                timer.Start ();
                found = FindUsesForm.Process (site, "Default", "Plan", "FINDUSES_TEST_FOLDER");
            }
            Assert.True (found);
            Assert.Equal (new[] { "Reference: road.dgn (site.dgn)" }, listed);
        }
        finally
        {
            HostSession.ProcessKeyin ("rd=" + started);
        }
    }
}
