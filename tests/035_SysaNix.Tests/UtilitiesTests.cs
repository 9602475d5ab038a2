using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using SysaNix;
using Xunit;

namespace SysaNix.Tests
{
    public class UtilitiesTests
    {
        /// <summary>Answers the next message box with the button of the given text and notes what it showed.</summary>
        private class BoxAnswer : IDisposable
        {
            private readonly Timer timer = new Timer { Interval = 100 };
            public string Title, Text, Buttons = "";

            public BoxAnswer (string button)
            {
                timer.Tick += (s, e) =>
                {
                    Form box = Application.OpenForms.Cast<Form> ().FirstOrDefault (f => f.GetType ().Name == "MessageBoxForm");
                    if (box == null)
                        return;
                    timer.Stop ();
                    Title = box.Text;
                    Button[] buttons = box.Controls.OfType<Button> ().ToArray ();
                    Buttons = string.Join (",", buttons.Select (b => b.Text));
                    buttons.First (b => b.Text == button).PerformClick ();
                };
                timer.Start ();
            }

            public void Dispose () { timer.Dispose (); }
        }

        private class Settings
        {
            [PropertyOrder (2)] public int Zeta { get; set; }
            [PropertyOrder (-1)] public int Omega { get; set; }
            public int Beta { get; set; }
            public int Alpha { get; set; }
            [PropertyOrder (2)] public int Gamma { get; set; }
        }

        [Fact]
        public void ConfigListsGiveEveryMemberATextAndFindKeysByText ()
        {
            Dictionary<AngularUnit, string> units = CPConfigEnum.FillAngularUnitList ();
            Assert.Equal ("Degree", units[AngularUnit.Degree]);
            Assert.Equal ("Grade", units[AngularUnit.Grade]);

            Dictionary<StakingNotation, string> stakes = CPConfigEnum.FillStakingNotationList ();
            Assert.Equal (new[] { "Stake", "Km 9+999", "Km 9,9+99", "Km 9.999" }, stakes.Values.ToArray ());
            Assert.Equal (StakingNotation.Km2, CPEnumHelper<StakingNotation>.GetKey (stakes, "Km 9,9+99"));
            Assert.Throws<IndexOutOfRangeException> (() => CPEnumHelper<StakingNotation>.GetKey (stakes, "km 9,9+99"));

            Dictionary<AreaNotation, string> areas = CPConfigEnum.FillAreaNotationList ();
            Assert.Equal (AreaNotation.SquareKms, CPEnumHelper<AreaNotation>.GetKey (areas, "SquareKm"));
            Assert.Equal (new object[] { AxisNotation.NEC, "NorthEastElevation", AxisNotation.XYZ, "X/Y/Z" },
                          CPEnumHelper<AxisNotation>.DictionaryToObjects (CPConfigEnum.FillAxisNotationList ()));

            Assert.Equal ("Metric", CPUserMessage.GetResource ("Metric"));
            Assert.Equal ("LNLENGTH", CPUserMessage.GetResource ("LNLENGTH"));
        }

        [Fact]
        public void MessagesShowTheirTitleAndButtonsAndReturnTheAnswer ()
        {
            using (BoxAnswer box = new BoxAnswer ("No"))
            {
                Assert.Equal (DialogResult.No, CPUserMessage.Show ("Delete?", MessageType.QuestionCancel));
                Assert.Equal ("Question", box.Title);
                Assert.Equal ("Yes,No,Cancel", box.Buttons);
            }
            using (BoxAnswer box = new BoxAnswer ("Cancel"))
            {
                Assert.Equal (DialogResult.Cancel, CPUserMessage.Show ("Go on?", MessageType.Confirmation));
                Assert.Equal ("Confirmation", box.Title);
            }
            using (BoxAnswer box = new BoxAnswer ("Yes"))
            {
                Assert.Equal (DialogResult.Yes, CPUserMessage.ShowQuestion ("Save?"));
                Assert.Equal ("Question", box.Title);
            }
            using (Form owner = new Form { Text = "Traverse" })
            using (BoxAnswer box = new BoxAnswer ("Retry"))
            {
                Assert.Equal (DialogResult.Retry, CPUserMessage.ShowWarning ("Busy", "ignored", owner, MessageBoxButtons.RetryCancel));
                Assert.Equal ("Traverse", box.Title);
            }
            using (BoxAnswer box = new BoxAnswer ("OK"))
            {
                CPUserMessage.ShowError ("Bad file");
                Assert.Equal ("Error", box.Title);
            }
        }

        [Fact]
        public void PropertySorterListsByOrderThenName ()
        {
            PropertyDescriptorCollection props = new PropertySorter ().GetProperties (null, new Settings (), null);
            Assert.Equal (new[] { "Omega", "Alpha", "Beta", "Gamma", "Zeta" }, props.Cast<PropertyDescriptor> ().Select (p => p.Name).ToArray ());
        }

        [Fact]
        public void ObjectFilterTakesTheOwnerFromItsObjectAndTellsPlanViews ()
        {
            CPCommParameters main = new CPCommParameters ();
            Assert.Equal (main.Guid, new CPObjectFilter (ObjectTypeFilter.Section, main).OwnerGuid);
            Assert.Equal (Guid.Empty, new CPObjectFilter (ObjectTypeFilter.Section, null).OwnerGuid);
            Assert.False (new CPObjectFilter (ObjectTypeFilter.Section, main).IsPlan);
            Assert.False (new CPObjectFilter (ObjectTypeFilter.VerticalAlignment, main).IsPlan);
            Assert.True (new CPObjectFilter (ObjectTypeFilter.HorizontalAlignment, main).IsPlan);
            Assert.True (new CPObjectFilter ().IsPlan);
        }

        [Fact]
        public void OpenPortTakesItsSettingsAndReportsAPortThatIsNotThere ()
        {
            CPCommunicationManager manager = new CPCommunicationManager ();
            manager.SetCommParameters (new CPCommParameters (7, 4800, 7, CPParity.Even, 2));
            Assert.Equal ("COM7", manager.PortName);
            Assert.Equal ("Two", manager.StopBits);
            Assert.Equal ("Even", manager.Parity);
            using (BoxAnswer box = new BoxAnswer ("OK"))
            {
                Assert.False (manager.OpenPort ());
                Assert.Equal ("Message", box.Title);
            }
            Assert.Equal (4800, manager.commPort.BaudRate);
            Assert.Equal (System.IO.Ports.Parity.Even, manager.commPort.Parity);
            Assert.Equal (System.IO.Ports.StopBits.Two, manager.commPort.StopBits);

            manager.SetCommParameters (new CPCommParameters (1, 9600, 8, CPParity.None, 5));
            Assert.Equal ("OnePointFive", manager.StopBits);
        }
    }
}
