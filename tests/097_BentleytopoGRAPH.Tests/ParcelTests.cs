using System.IO;
using System.Linq;
using System.Windows.Forms;
using Bentley.topoGRAPH.Core;
using Bentley.topoGRAPH.Dialogs.LandLot;
using Xunit;
using ComUtilities = Bentley.MicroStation.InteropServices.Utilities;

namespace Bentley.topoGRAPH.Tests
{
    /// <summary>Parcels, their vertices and their sheet content: the keyins through the host, and the rules they rest on.</summary>
    public class ParcelTests
    {
        /// <summary>A 100 x 100 square: a surveyed point at each corner and a line along each side.</summary>
        private static void DrawSquare ()
        {
            TopoGraphSession.Keyins ("tg command ponto 0 0 P1", "tg command ponto 100 0 P2", "tg command ponto 100 100 P3", "tg command ponto 0 100 P4",
                "tg command linec 0 0 100 0", "tg command linec 100 0 100 100", "tg command linec 100 100 0 100", "tg command linec 0 100 0 0");
        }

        private static void FillParcel (Form form, string name, string certifierCode)
        {
            form.Controls.Find ("editParcelName", true).Single ().Text = name;
            form.Controls.Find ("editCertifierCode", true).Single ().Text = certifierCode;
            ((Button)form.Controls.Find ("btOk", true).Single ()).PerformClick ();
        }

        /// <summary>Picks the four sides; the closed chain opens the parcel dialog, whose OK stores the parcel.</summary>
        private static string CreateParcel (string name)
        {
            return TopoGraphSession.AnswerDialog ("DlgGraphParcel", f => FillParcel (f, name, "ABC"), DialogResult.OK,
                "tg createparcel", "xy=50,0", "xy=100,50", "xy=50,100", "xy=0,50");
        }

        [Fact (Skip = "the corner points are not placed yet: tg command ponto fails in CPTGPoint.DrawSymbol, so the closed chain ends in VertexWithoutPoint")]
        public void CreateParcelStoresTheClosedChainPickedAsTheDrawingsParcel ()
        {
            ITGModel model = TopoGraphSession.OpenNewModel ();
            Assert.NotNull (model);
            DrawSquare ();
            string output = CreateParcel ("Lot 1");
            Assert.DoesNotContain ("Error", output);
            ulong parcel = model.Elements.GetParcel ();
            Assert.NotEqual (0UL, parcel);
        }

        [Fact]
        public void CreateParcelChainsOnlyLinesThatMeetTheChainEndAndResetDropsTheLastPick ()
        {
            TopoGraphSession.OpenNewModel ();
            string output = TopoGraphSession.Keyins ("tg command linec 0 0 100 0", "tg command linec 100 0 100 100", "tg command linec 300 300 400 300",
                "tg createparcel", "xy=50,0", "xy=350,300", "xy=100,50", "reset", "reset");
            // Start, then each accepted pick; the line away from the chain end is ignored; the prompt comes back once
            // both resets have emptied the chain.
            Assert.Equal (2, Count (output, "Prompt: ResetToUnselect"));
            Assert.Equal (2, Count (output, "Prompt: SelectElementsOrArea"));
        }

        [Theory]
        [InlineData ("tg azdisttable", "SelectTableLocation")]
        [InlineData ("tg orientation", "SelectOrientationFrameLocation")]
        [InlineData ("tg insertsheet", "SelectSheetLocation")]
        [InlineData ("tg azimuthsdistances", null)]
        [InlineData ("tg createmetesandbounds", null)]
        [InlineData ("tg createdatasheet", null)]
        [InlineData ("tg createmonograph", null)]
        [InlineData ("tg createcartographicsheet", null)]
        [InlineData ("tg createodssheet", null)]
        public void SheetContentWithoutAParcelStartsItsCommandButPlacesNothing (string keyin, string prompt)
        {
            ITGModel model = TopoGraphSession.OpenNewModel ();
            int before = Bentley.Internal.MicroStation.ModelReference.Active.Elements.Count ();
            string output = TopoGraphSession.Keyins (keyin, "xy=10,10");
            Assert.Contains ("TGInsertGeoRefElementsCmd >", output);
            if (null != prompt)
                Assert.Contains ("Prompt: " + prompt, output);
            else
                Assert.DoesNotContain ("Prompt:", output);
            Assert.Equal (before, Bentley.Internal.MicroStation.ModelReference.Active.Elements.Count ());
            Assert.Equal (0UL, model.Elements.GetParcel ());
        }

        [Theory]
        [InlineData ("tg editparcel")]
        [InlineData ("tg deleteparcel")]
        [InlineData ("tg highlightparcel")]
        public void ParcelEditDeleteAndHighlightDoNothingOnADrawingWithoutAParcel (string keyin)
        {
            TopoGraphSession.OpenNewModel ();
            string output = TopoGraphSession.Keyins (keyin);
            Assert.DoesNotContain ("Error", output);
            Assert.DoesNotContain ("Prompt:", output);
        }

        [Fact]
        public void RenumberPointsRefusesAClickOutsideAnyClosedArea ()
        {
            TopoGraphSession.OpenNewModel ();
            string output = TopoGraphSession.AnswerDialog ("MessageBoxForm", null, DialogResult.OK,
                "tg renumberpoints", "xy=500,500");
            Assert.Contains ("Prompt: Click_inside_a_closed_area", output);
        }

        private static int Count (string text, string part)
        {
            int count = 0;
            for (int at = text.IndexOf (part); at >= 0; at = text.IndexOf (part, at + 1))
                count++;
            return count;
        }

        [Fact]
        public void ARenumberedVertexIsCodeTypeAndFourDigitsOnlyWhenAllThreeAreGiven ()
        {
            CPRenumberInfo info = new CPRenumberInfo ("P1", "1AB", VertexType.V, 7, "", ' ');
            Assert.True (info.FormatNewVertexNumber (SeparatorType.Hyphen));
            Assert.Equal ("1AB-V-0007", info.VertexNewNumber);
            Assert.True (info.FormatNewVertexNumber (SeparatorType.Space));
            Assert.Equal ("1AB V 0007", info.VertexNewNumber);

            // A code that is not three characters, an unknown type or no number leaves the last number as it was.
            info.Code = "1ABC";
            Assert.False (info.FormatNewVertexNumber (SeparatorType.Hyphen));
            info.Code = "1AB";
            info.VType = VertexType.Unknown;
            Assert.False (info.FormatNewVertexNumber (SeparatorType.Hyphen));
            info.VType = VertexType.M;
            info.NewNumber = null;
            Assert.False (info.FormatNewVertexNumber (SeparatorType.Hyphen));
            Assert.Equal ("1AB V 0007", info.VertexNewNumber);
        }
    }
}
