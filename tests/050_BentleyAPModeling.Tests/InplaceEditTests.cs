using System.Windows.Forms;
using Bentley.APModeling.Controls;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class InplaceEditTests
{
    /// <summary>Edits "old" while a timer types the keys, as the user would into the popup's text box.</summary>
    private static string EditTyping (string keys)
    {
        using (Timer timer = new Timer ())
        {
            timer.Interval = 200;
            timer.Tick += (s, e) => { timer.Stop (); SendKeys.Send (keys); };
            timer.Start ();
            return InplaceEdit.DoEdit ("old");
        }
    }

    [Fact]
    public void EnterGivesTheEditedTextAndEscapeGivesNothing ()
    {
        Assert.Equal ("new", EditTyping ("new{ENTER}"));
        Assert.Equal ("", EditTyping ("new{ESC}"));
    }
}
