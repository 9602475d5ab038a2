/*
 * Maps a Windows Forms message box setup to the priority an output message should get and to the
 * result the box would give with no user input. The three-argument priority overload scores the
 * icon and the buttons apart, then merges the two scores through the two-priority overload, which
 * keeps whichever is more severe. The two result overloads return the result of the default button
 * or of the first button.
 */
using System.Windows.Forms;

namespace Bentley.MicroStation.StartPoint
{
  public partial class StartPointMessageBox
  {
    public static OutputMessagePriority DeterminePriority(MessageBoxButtons buttons, MessageBoxIcon icon)
    {
      OutputMessagePriority priority2 = OutputMessagePriority.Info;

      // Hand shares its enum value with Stop and Error, and Exclamation shares its value with
      // Warning, so those icons land here too. Question also gives Fatal, and any other icon gives
      // Info.
      switch (icon)
      {
        case MessageBoxIcon.Hand:
          priority2 = OutputMessagePriority.Fatal;
          break;
        case MessageBoxIcon.Exclamation:
          priority2 = OutputMessagePriority.Warning;
          break;
        case MessageBoxIcon.Asterisk:
        case MessageBoxIcon.None:
        default:
          priority2 = OutputMessagePriority.Info;
          break;
        case MessageBoxIcon.Question:
          priority2 = OutputMessagePriority.Fatal;
          break;
      }

      // For example, Exclamation with YesNo gives Warning and Fatal, which merge to Fatal.
      // Exclamation with OK gives Warning and Info, which merge to Warning.
      OutputMessagePriority priority3 = DeterminePriority(buttons);
      return DeterminePriority(priority2, priority3);
    }

    public static OutputMessagePriority DeterminePriority(MessageBoxButtons buttons)
    {
      OutputMessagePriority priority;
      // OK is 0 and RetryCancel is 5, so every set with more than one button scores Fatal; OK
      // alone or a value outside 1 to 5 scores Info.
      if ((buttons > MessageBoxButtons.OK) && (buttons <= MessageBoxButtons.RetryCancel))
        priority = OutputMessagePriority.Fatal;
      else
        priority = OutputMessagePriority.Info;

      return priority;
    }

    public static OutputMessagePriority DeterminePriority(OutputMessagePriority priority, OutputMessagePriority priority2)
    {
      if (priority2 == priority)
      {
        return priority;
      }

      // The result starts as the first argument, and only a more severe second argument replaces
      // it.
      OutputMessagePriority priority3 = priority;
      switch (priority2)
      {
        case OutputMessagePriority.Error:
          if ((priority == OutputMessagePriority.Warning) || (priority == OutputMessagePriority.Info))
          {
            priority3 = OutputMessagePriority.Error;
          }
          break;

        case OutputMessagePriority.Warning:
          if (priority == OutputMessagePriority.Info)
          {
            priority3 = OutputMessagePriority.Warning;
          }
          break;

        case OutputMessagePriority.Info:
          break;

        // Any second value other than Error, Warning or Info, Fatal among them, forces Fatal
        // whatever the first is.
        default:
          priority3 = OutputMessagePriority.Fatal;
          break;
      }
      return priority3;
    }

    public static DialogResult DetermineDialogResult(MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton)
    {
      DialogResult ok = DialogResult.OK;
      // The default button's position picks the result of the button in that slot; Button1 or an
      // unmatched value picks the first button.
      switch (buttons)
      {
        case MessageBoxButtons.AbortRetryIgnore:
          if (MessageBoxDefaultButton.Button3 == defaultButton)
          {
            return DialogResult.Ignore;
          }
          return ((MessageBoxDefaultButton.Button2 == defaultButton) ? DialogResult.Retry : DialogResult.Abort);

        case MessageBoxButtons.YesNoCancel:
        case MessageBoxButtons.YesNo:
          if ((MessageBoxButtons.YesNoCancel == buttons) && (MessageBoxDefaultButton.Button3 == defaultButton))
          {
            return DialogResult.Cancel;
          }
          return ((MessageBoxDefaultButton.Button2 == defaultButton) ? DialogResult.No : DialogResult.Yes);

        case MessageBoxButtons.RetryCancel:
          return ((MessageBoxDefaultButton.Button2 == defaultButton) ? DialogResult.Cancel : DialogResult.Retry);

        case MessageBoxButtons.OK:
        case MessageBoxButtons.OKCancel:
          return ((MessageBoxDefaultButton.Button2 == defaultButton) ? DialogResult.Cancel : DialogResult.OK);
      }
      // A buttons value outside the listed sets returns OK.
      return ok;
    }

    public static DialogResult DetermineDialogResult(MessageBoxButtons buttons)
    {
      DialogResult result;
      switch (buttons)
      {
        case MessageBoxButtons.AbortRetryIgnore:
          return DialogResult.Abort;

        case MessageBoxButtons.RetryCancel:
          return DialogResult.Retry;

        case MessageBoxButtons.YesNoCancel:
        case MessageBoxButtons.YesNo:
          return DialogResult.Yes;

        case MessageBoxButtons.OK:
        case MessageBoxButtons.OKCancel:
          return DialogResult.OK;
      }
      // An unlisted buttons value gives Cancel here, whereas the overload taking a default button
      // gives OK.
      result = DialogResult.Cancel;
      return result;
    }
  }
}
