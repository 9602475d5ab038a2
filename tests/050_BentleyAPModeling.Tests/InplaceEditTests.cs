using System;
using System.Reflection;
using System.Windows.Forms;
using Bentley.APModeling.Controls;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class InplaceEditTests
{
    /// <summary>The user, through Mono's WinForms queue: types into the focused box and presses a key.</summary>
    private static void Type (string text, int key)
    {
        Type xplatUI = typeof (Control).Assembly.GetType ("System.Windows.Forms.XplatUI");
        Type msg = typeof (Control).Assembly.GetType ("System.Windows.Forms.Msg");
        IntPtr focus = (IntPtr)xplatUI.GetMethod ("GetFocus", BindingFlags.NonPublic | BindingFlags.Static).Invoke (null, null);
        ((TextBox)Control.FromHandle (focus)).SelectedText = text;
        xplatUI.GetMethod ("PostMessage", BindingFlags.NonPublic | BindingFlags.Static, null, new[] { typeof (IntPtr), msg, typeof (IntPtr), typeof (IntPtr) }, null)
            .Invoke (null, new object[] { focus, Enum.ToObject (msg, 0x100), (IntPtr)key, IntPtr.Zero });
    }

    /// <summary>Edits "old" from within the application's message loop, as a property pane would.</summary>
    private static string Edit (string text, int key)
    {
        string result = null;
        ApplicationContext context = new ApplicationContext ();
        EventHandler idle = null;
        idle = (s, e) =>
        {
            Application.Idle -= idle;
            using (Timer timer = new Timer ())
            {
                timer.Interval = 200;
                timer.Tick += (s2, e2) => { timer.Stop (); Type (text, key); };
                timer.Start ();
                result = InplaceEdit.DoEdit ("old");
            }
            context.ExitThread ();
        };
        Application.Idle += idle;
        Application.Run (context);
        return result;
    }

    [Fact]
    public void EnterGivesTheEditedTextAndEscapeGivesNothing ()
    {
        Assert.Equal ("new", Edit ("new", 0x0D));
        Assert.Equal ("", Edit ("new", 0x1B));
    }
}
