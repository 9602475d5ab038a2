using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Bentley.Civil.UI.Controls;
using Xunit;

namespace CivilControls.Tests
{
    public class WidgetTests
    {
        class Raised : RaisedButtonControl
        {
            public void Press () { OnMouseDown (new MouseEventArgs (MouseButtons.Left, 1, 2, 2, 0)); }
            public void Release () { OnMouseUp (new MouseEventArgs (MouseButtons.Left, 1, 2, 2, 0)); }
            public void Click () { OnClick (EventArgs.Empty); }
        }

        [Fact]
        public void RaisedButtonRaisesItsTagOnlyForAPressedClick ()
        {
            using (Form form = new Form ())
            {
                Raised button = new Raised { ButtonTag = 7, TextPosition = TextBitmapPosition.TextRightOfBitmap, ButtonText = "Go" };
                form.Controls.Add (button);
                form.Show ();
                List<int> tags = new List<int> ();
                button.RaisedButtonClick += (s, e) => tags.Add (e.RaisedButtonTag);
                button.Click ();
                button.Press ();
                button.Click ();
                button.Release ();
                button.Refresh ();
                Assert.Equal (new[] { 7 }, tags);
            }
        }

        [Fact]
        public void ListViewEditsASubItemInPlace ()
        {
            using (Form form = new Form ())
            {
                ListViewEx list = new ListViewEx { View = View.Details, Bounds = new Rectangle (0, 0, 300, 200) };
                list.Columns.Add ("Name", 100);
                list.Columns.Add ("Value", 100);
                ListViewItem item = list.Items.Add ("Width");
                item.SubItems.Add ("10");
                TextBox editor = new TextBox { Visible = false };
                form.Controls.Add (list);
                form.Controls.Add (editor);
                form.Show ();
                List<string> ended = new List<string> ();
                list.SubItemEndEditing += (s, e) => ended.Add (e.DisplayText);

                list.StartEditing (editor, item, 1);
                Assert.True (editor.Visible);
                editor.Text = "12";
                Assert.True (list.EndEditing (true));
                Assert.Equal ("12", item.SubItems[1].Text);
                Assert.False (editor.Visible);

                list.StartEditing (editor, item, 1);
                editor.Text = "99";
                list.EndEditing (false);
                Assert.Equal ("12", item.SubItems[1].Text);
                Assert.Equal (new[] { "12", "12" }, ended);
            }
        }

        [Fact]
        public void IconSizeComesFromTheHostAndToolStripsKeepTheirRenderer ()
        {
            Assert.Equal (new Size (16, 16), Mdl.GetCommonIconSize ());
            Assert.False (Mdl.UseLargeIcons ());
            Assert.Equal (Mdl.GetCommonIconSize (), QuickTool.GetImageSizeToUse ());

            using (Form form = new Form ())
            {
                CivilToolBoxToolStrip strip = new CivilToolBoxToolStrip ();
                int clicks = 0;
                QuickTool tool = new QuickTool (new Bitmap (16, 16), "Tool");
                tool.Click += (s, e) => clicks++;
                strip.Items.Add (tool);
                form.Controls.Add (strip);
                form.Show ();
                tool.PerformClick ();
                Assert.Equal (1, clicks);
                Assert.Equal (ToolStripItemDisplayStyle.Image, tool.DisplayStyle);
                Assert.NotNull (strip.Renderer);
            }
        }

        [Fact]
        public void NavigationButtonShowsItsImagesAndClicksItsDefaultAction ()
        {
            using (Form form = new Form ())
            {
                NavigationButton buttons = new NavigationButton { ButtonStyle = ButtonStyle.ButtonOkCancel, DefaultAction = ButtonFunction.ButtonCancel };
                form.Controls.Add (buttons);
                form.Show ();
                List<ButtonFunction> clicked = new List<ButtonFunction> ();
                buttons.ButtonClick += (s, e) => clicked.Add (e.Button);
                buttons.PerformClick ();
                buttons.Refresh ();
                Assert.Equal (new[] { ButtonFunction.ButtonCancel }, clicked.ToArray ());
                Assert.All (ECEditorTests.All<RaisedButtonControl> (buttons).Where (b => b.Visible), b => Assert.Equal (new Size (16, 16), b.ButtonImage.Size));
            }
        }
    }
}
