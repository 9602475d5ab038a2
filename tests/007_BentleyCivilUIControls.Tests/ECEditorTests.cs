using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Bentley.Civil.UI.Controls;
using Bentley.EC.Controls;
using Bentley.ECObjects;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Lightweight;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.UI;
using Xunit;

// WinForms under Mono runs one window thread at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace CivilControls.Tests
{
    public class ECEditorTests
    {
        internal static void Pump (Func<bool> until)
        {
            DateTime end = DateTime.Now.AddSeconds (3);
            while (!until () && DateTime.Now < end)
            {
                Application.DoEvents ();
                System.Threading.Thread.Sleep (5);
            }
        }

        internal static IEnumerable<T> All<T> (Control root)
        {
            foreach (Control child in root.Controls)
            {
                if (child is T)
                    yield return (T)(object)child;
                foreach (T inner in All<T> (child))
                    yield return inner;
            }
        }

        /// <summary>A segment with a width, a lock on the width (a LockedStatus, or a boolean when widthLock is a bool), and
        /// a flag.</summary>
        internal static IECInstance Segment (double width, object widthLock)
        {
            ECClass segment = new ECClass ("Segment");
            ECProperty widthProperty = new ECProperty ("Width", ECObjects.DoubleType);
            ECProperty lockProperty = new ECProperty ("WidthLock", widthLock is bool ? ECObjects.BooleanType : ECObjects.IntegerType);
            ECProperty flag = new ECProperty ("Superelevated", ECObjects.BooleanType);
            segment.Add (widthProperty);
            segment.Add (lockProperty);
            segment.Add (flag);
            ECHelper.SetLockProperty (widthProperty, lockProperty);
            IECInstance instance = segment.CreateInstance ();
            instance["Width"].DoubleValue = width;
            instance["WidthLock"].NativeValue = widthLock;
            instance["Superelevated"].NativeValue = false;
            return instance;
        }

        class HideFilter : IECPresentationFilter
        {
            public string Hidden;
            public PresentationFilterReturnValue FilterProperty (string requestor, string controlType, string propertyEnabler, string category, string stateFileName, IECPropertyValue propertyValue, ECInstanceListSet instanceListSet)
            {
                return propertyValue.Property.Name == Hidden ? PresentationFilterReturnValue.Hide : PresentationFilterReturnValue.UnDefined;
            }
        }

        [Fact]
        public void TypeEditorCollectionShowsTheInstanceAndWritesEditsAndLocks ()
        {
            IECInstance segment = Segment (3.5, false);
            using (Form form = new Form ())
            {
                TypeEditorCollection editors = new TypeEditorCollection (new HideFilter { Hidden = "Superelevated" });
                form.Controls.Add (editors);
                form.Show ();
                editors.ShowECInstance (segment);

                ECTypeEditorControl width = All<ECTypeEditorControl> (editors).Single ();
                Assert.Equal ("3.5", width.Text);
                Assert.Single (All<ECCheckBoxControl> (editors));

                width.StringValue = "4.25";
                Assert.Equal (4.25, segment["Width"].DoubleValue);
                // Enter in an editor locks its value.
                width.TextBox.Focus ();
                typeof (Control).GetMethod ("OnKeyPress", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke (width, new object[] { new KeyPressEventArgs ('\r') });
                Assert.Equal (true, segment["WidthLock"].NativeValue);

                segment["Width"].DoubleValue = 6;
                Pump (() => All<ECTypeEditorControl> (editors).Single ().Text == "6");
                Assert.Equal ("6", All<ECTypeEditorControl> (editors).Single ().Text);
            }
        }

        [Fact]
        public void ECEditorsWriteTheirValueBackAndFollowTheInstance ()
        {
            IECInstance segment = Segment (2, false);
            using (Form form = new Form ())
            {
                ECTypeEditorControl width = new ECTypeEditorControl (segment["Width"]);
                ECCheckBoxControl flag = new ECCheckBoxControl (segment["Superelevated"]);
                form.Controls.Add (width);
                form.Controls.Add (flag);
                form.Show ();
                List<object> after = new List<object> ();
                width.AfterChange += (s, e) => after.Add (e.NewValue);
                flag.AfterChange += (s, e) => after.Add (e.NewValue);

                width.StringValue = "7.5";
                flag.Checked = true;
                Assert.Equal (7.5, segment["Width"].DoubleValue);
                Assert.Equal (true, segment["Superelevated"].NativeValue);
                Assert.Equal (new object[] { 7.5, true }, after);

                segment["Superelevated"].NativeValue = false;
                segment["Width"].DoubleValue = 1;
                Assert.False (flag.Checked);
                Assert.Equal ("1", width.Text);

                // Text the converter cannot read keeps the old value.
                width.Text = "wide";
                CancelEventArgs validating = new CancelEventArgs ();
                typeof (Control).GetMethod ("OnValidating", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke (width, new object[] { validating });
                Assert.True (validating.Cancel);
                Assert.Equal (1.0, segment["Width"].DoubleValue);
            }
        }

        [Fact]
        public void EditorsFollowTheInstanceShownAndTheFiltersAdded ()
        {
            IECInstance first = Segment (3.5, false), second = Segment (7, false);
            using (Form form = new Form ())
            {
                TypeEditorCollection editors = new TypeEditorCollection (new HideFilter { Hidden = "Superelevated" });
                Bentley.Civil.UI.Controls.PropertyGrid grid = new Bentley.Civil.UI.Controls.PropertyGrid ();
                form.Controls.Add (editors);
                form.Controls.Add (grid);
                form.Show ();

                // Another instance with the same properties is shown and edited, not the first.
                editors.ShowECInstance (first);
                editors.ShowECInstance (second);
                ECTypeEditorControl width = All<ECTypeEditorControl> (editors).Single ();
                Assert.Equal ("7", width.Text);
                width.StringValue = "8";
                Assert.Equal (8.0, second["Width"].DoubleValue);
                Assert.Equal (3.5, first["Width"].DoubleValue);

                // A filter added to a grid made without one hides its property.
                grid.AddPresentationFilter (new HideFilter { Hidden = "WidthLock" });
                grid.ShowECInstance (first);
                Assert.Equal (new[] { "Width", "Superelevated" }, All<ECPropertyPane> (grid).Single ().ShownValues.Select (v => v.AccessString));
            }
        }

        [Fact]
        public void CategorisedCollectionGroupsByCategoryAndWritesEdits ()
        {
            IECInstance segment = Segment (3, false);
            ECPropertyPane.SetCategory (segment.ClassDefinition["Width"], ECPropertyPane.CreateCategory ("Geometry", "Geometry", "", 10));
            using (Form form = new Form { Width = 400, Height = 300 })
            {
                CatagorisedECControlCollection collection = new CatagorisedECControlCollection (null, null) { Dock = DockStyle.Fill };
                form.Controls.Add (collection);
                form.Show ();
                collection.ShowECInstance (segment);

                Assert.Equal (new[] { "Geometry" }, collection.GetExpandedPanels ());
                collection.CollapsePanel ("Geometry");
                Assert.Equal (new[] { "Geometry" }, collection.GetCollapsedPanels ());

                Bentley.Civil.UI.Controls.TypeEditorControl width = All<Bentley.Civil.UI.Controls.TypeEditorControl> (collection).Single ();
                width.StringValue = "5";
                Assert.Equal (5.0, segment["Width"].DoubleValue);

                CheckBoxControl flag = All<CheckBoxControl> (collection).Single ();
                flag.Checked = true;
                Assert.Equal (true, segment["Superelevated"].NativeValue);
                // The lock of the width is its check box, not a row of its own.
                Assert.Single (All<ECCheckBoxControl> (collection));
                Assert.DoesNotContain (All<Label> (collection), l => l.Text == "WidthLock");
            }
        }

        [Fact]
        public void LockablePropertyGridShowsRowsByPriorityAndFollowsTheLock ()
        {
            IECInstance segment = Segment (3, 0);
            using (Form form = new Form ())
            {
                LockablePropertyGrid grid = new LockablePropertyGrid ();
                form.Controls.Add (grid);
                form.Show ();
                grid.Display (segment);

                // Every property that is not hidden has a row, the lock property too.
                Assert.Equal (3, grid.Count);
                LockablePropertyGridRow width = grid["Width"];
                Assert.Equal (LockedStatus.Unlocked, width.Locked);
                width.StringValue = "8";
                Assert.Equal (8.0, segment["Width"].DoubleValue);

                segment["WidthLock"].IntValue = (int)LockedStatus.Linked;
                Assert.Equal (LockedStatus.Linked, width.Locked);

                ECHelper.HideProperty (segment.ClassDefinition["Superelevated"]);
                grid.Display (segment);
                Assert.Equal (2, grid.Count);
            }
        }

        [Fact]
        public void PropertyGridShowsTheUnfilteredValuesAndWritesEdits ()
        {
            IECInstance segment = Segment (3, 0);
            using (Form form = new Form ())
            {
                Bentley.Civil.UI.Controls.PropertyGrid grid = new Bentley.Civil.UI.Controls.PropertyGrid (new HideFilter { Hidden = "WidthLock" });
                form.Controls.Add (grid);
                form.Show ();
                grid.ShowECInstance (segment);

                ECPropertyPane pane = All<ECPropertyPane> (grid).Single ();
                Assert.Equal (new[] { "Width", "Superelevated" }, pane.ShownValues.Select (v => v.AccessString));
                Assert.True (grid.NaturalSize.Height > 0);

                System.Windows.Forms.PropertyGrid winGrid = All<System.Windows.Forms.PropertyGrid> (pane).Single ();
                PropertyDescriptor width = TypeDescriptor.GetProperties (winGrid.SelectedObject)["Width"];
                width.SetValue (winGrid.SelectedObject, 9.0);
                Assert.Equal (9.0, segment["Width"].DoubleValue);
            }
        }
    }
}
