using System.Windows.Forms;

namespace Bentley.MicroStation.StartPoint
{
  public partial class StartPointMessageBox
  {
    /// <summary>
    /// The add-in's message box: the message goes to the host's message center at the priority its icon and buttons
    /// give, and the answer is the one the default button gives, so a session without a user is not held up.
    /// </summary>
    public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
    {
      OutputMessagePriority priority = DeterminePriority(buttons, icon);
      string brief = string.IsNullOrEmpty(caption) ? text : caption + ": " + text;
      if (OutputMessagePriority.Info == priority)
        Bentley.MicroStation.Application.MessageCenter.ShowInfoMessage(brief, text, false);
      else
        Bentley.MicroStation.Application.MessageCenter.ShowErrorMessage(brief, text, false);
      return DetermineDialogResult(buttons, defaultButton);
    }

    public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
    {
      return Show(text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
    }

    public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
    {
      return Show(text, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
    }

    public static DialogResult Show(string text, string caption)
    {
      return Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
    }

    public static DialogResult Show(string text)
    {
      return Show(text, null, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
    }
  }
}
