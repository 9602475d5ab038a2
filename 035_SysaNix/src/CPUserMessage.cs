using System.Windows.Forms;

namespace SysaNix
{
    public static class CPUserMessage
    {
        /// <summary>
        /// Text of the string resource named key, or the key itself when there is none, so that a
        /// caller can replace the key later.
        /// </summary>
        public static string GetResource(string key)
        {
            string text = SysaNixStrings.ResourceManager.GetString(key);
            return text ?? key;
        }

        /// <summary>
        /// Each type picks its own title, buttons and icon; an unlisted type falls back to a plain
        /// OK box.
        /// </summary>
        public static DialogResult Show(string message, MessageType type = MessageType.Message)
        {
            switch (type)
            {
                case MessageType.Message:
                    /* Generic message box with Message as the message title*/
                    return MessageBox.Show(message, SysaNixStrings.Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
                case MessageType.Warning:
                    /* Generic message box with Warning as the message title and Exclamation as the respective icon*/
                    return MessageBox.Show(message, SysaNixStrings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                case MessageType.Error:
                    /* Generic message box with Error as the message title and Hand as the respective icon*/
                    return MessageBox.Show(message, SysaNixStrings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                case MessageType.Question:
                    /* Generic message box with Question as the message title, Question icon and Yes or No buttons.*/
                    return MessageBox.Show(message, SysaNixStrings.Question, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                case MessageType.QuestionCancel:
                    /* Generic message box with Question as the message title, Question icon and Yes, No or Cancel buttons.*/
                    return MessageBox.Show(message, SysaNixStrings.Question, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                case MessageType.Confirmation:
                    /* Generic message box with Confirmation as the message title, Question icon and OK or Cancel buttons.*/
                    return MessageBox.Show(message, SysaNixStrings.Confirmation, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            }
            // Reached only for MessageType values that none of the cases above handle.
            return MessageBox.Show(message, SysaNixStrings.Message);
        }

        public static DialogResult ShowError(string message, string title = "", Form owner = null, MessageBoxButtons buttons = System.Windows.Forms.MessageBoxButtons.OK)
        {
            // An empty title falls back to the localized error text.
            if (title == "")
                title = SysaNixStrings.Error;

            DialogResult option;
            // With an owner the owner form's text becomes the title, so the title argument is
            // ignored.
            if (owner != null)
                option = MessageBox.Show(owner, message, owner.Text, buttons, MessageBoxIcon.Error);
            else
                option = MessageBox.Show(message, title, buttons, MessageBoxIcon.Error);
            return option;
        }

        /// <summary>
        /// Yes/No question; as in the other helpers, an owner form's text overrides the title.
        /// </summary>
        public static DialogResult ShowQuestion(string message, string title = "", Form owner = null)
        {
            DialogResult option;
            if (owner != null)
                option = MessageBox.Show(owner, message, owner.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            else
            {
                if (title == "")
                    title = SysaNixStrings.Question;
                option = MessageBox.Show(message, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }
            return option;
        }

        /// <summary>
        /// Same as ShowQuestion but adds Cancel, so the caller must handle DialogResult.Cancel as
        /// well.
        /// </summary>
        public static DialogResult ShowQuestionCancel(string message, string title = "", Form owner = null)
        {
            DialogResult option;
            if (owner != null)
                option = MessageBox.Show(owner, message, owner.Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            else
            {
                if (title == "")
                    title = SysaNixStrings.Question;
                option = MessageBox.Show(message, title, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            }
            return option;
        }

        /// <summary>
        /// The buttons can be chosen; the Warning icon and fallback title apply only without an
        /// owner.
        /// </summary>
        public static DialogResult ShowWarning(string message, string title = "", Form owner = null, MessageBoxButtons buttons = System.Windows.Forms.MessageBoxButtons.OK)
        {
            DialogResult option;
            if (owner != null)
                option = MessageBox.Show(owner, message, owner.Text, buttons, MessageBoxIcon.Warning);
            else
            {
                if (title == "")
                    title = SysaNixStrings.Warning;
                option = MessageBox.Show(message, title, buttons, MessageBoxIcon.Warning);
            }
            return option;
        }

    }
}
