using System.Windows.Forms;
using Bentley.Internal.MicroStation;
using Janus.Windows.CalendarCombo;
using Xunit;

namespace Bentley.topoGRAPH.Tests
{
    /// <summary>The new-document dialog as the selected points' document opens it.</summary>
    public class NewDocumentDialogTests
    {
        [Fact]
        public void DateFieldShowsTheShortDate ()
        {
            TopoGraphSession.OpenNewModel ();
            TopoGraphSession.DefinePointCells ();
            TopoGraphSession.Keyins ("tg command ponto 0 0 P1", "choose all");
            string shown = null, expected = null;
            TopoGraphSession.AnswerDialog ("DlgNewDocument", f =>
            {
                CalendarCombo date = TopoGraphSession.Find<CalendarCombo> (f, "calendarDate");
                shown = date.Text;
                expected = date.Value.ToShortDateString ();
            }, DialogResult.Cancel, "tg createtgpointsfile");
            SelectionSet.Clear ();
            // The long date ("Monday, 14 December 2026") did not fit the field.
            Assert.Equal (expected, shown);
        }
    }
}
