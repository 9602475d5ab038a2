using System.IO;
using System.Linq;
using System.Windows.Forms;
using Bentley.DGNECPlugin;
using Bentley.DGNECPlugin.Common;
using Bentley.EC.Persistence.Query;
using Bentley.ECPlugin.Common;
using Bentley.ECSystem.Repository;
using Bentley.ECSystem.Session;
using Bentley.Internal.MicroStation;
using Xunit;

public class DocumentTests
{
    /// <summary>Answers the next file dialog as a user does: types the name and presses its OK button.</summary>
    private static void AnswerFileDialog (string fileName)
    {
        Timer timer = new Timer { Interval = 200 };
        timer.Tick += delegate
        {
            foreach (Form form in Application.OpenForms.Cast<Form> ().ToList ())
            {
                Control box = Descendants (form).FirstOrDefault (c => c is ComboBox && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown);
                Button ok = form.AcceptButton as Button;
                if (null == box || null == ok)
                    continue;
                timer.Stop ();
                box.Text = fileName;
                ok.PerformClick ();
                return;
            }
        };
        timer.Start ();
    }

    private static System.Collections.Generic.IEnumerable<Control> Descendants (Control control)
    {
        foreach (Control child in control.Controls)
        {
            yield return child;
            foreach (Control grandChild in Descendants (child))
                yield return grandChild;
        }
    }

    [Fact]
    public void QueriesAreSavedAndOpenedThroughTheDocumentDialogs ()
    {
        string file = Path.Combine (Path.GetTempPath (), "DgnQuery" + System.Guid.NewGuid ().ToString ("N") + ".ecquery.xml");
        ModelReference.Active = new ModelReference ("Queries");
        DgnECConnectionOptions options = new DgnECConnectionOptions ();
        RepositoryIdentifier id = new RepositoryIdentifier (Constants.PluginID, ECRepositoryConnectionHelper.BuildLocation ("", ""), "DGN Model Repository", "DGN Model Repository", "");
        RepositoryConnection connection = RepositoryConnectionServiceFactory.GetService ().Open (SessionManager.CreateSession (), id, options.ConnectionInfoObject, null);
        try
        {
            ECQuery query = new ECQuery (PipeStrategy.Pipe);
            query.MaxResults = 5;
            AnswerFileDialog (file);
            MSDocumentManagerIntegration.SaveQueryToFile (query, null);
            Assert.Contains ("class=\"Pipe\"", File.ReadAllText (file));

            AnswerFileDialog (file);
            string opened;
            ECQuery read = MSDocumentManagerIntegration.OpenQueryFromFile (connection, out opened);
            Assert.Equal (file, opened);
            Assert.Equal (5, read.MaxResults);
            Assert.Same (PipeStrategy.Pipe, read.SearchClasses.Single ().Class);
        }
        finally
        {
            RepositoryConnectionServiceFactory.GetService ().Close (connection, null);
            File.Delete (file);
        }
    }
}
