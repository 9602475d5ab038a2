using System;
using System.Drawing;
using System.Windows.Forms;

namespace Bentley.topoGRAPH.Dialogs.LandLot
{
    /// <summary>
    /// Shows a created document (metes and bounds, data sheet) for review and edit before it is saved
    /// to its file; RtfText holds the edited document (rich text when it was given as rich text).
    /// </summary>
    public class DlgRichText : Form
    {
        private readonly RichTextBox richTextBox;
        private readonly Button buttonOK;
        private readonly Button buttonCancel;
        private readonly bool isRtf;

        /// <param name="fileName">The file the document will be saved to (shown in the title).</param>
        /// <param name="text">The document, rich text or plain.</param>
        public DlgRichText(string fileName, string text)
        {
            this.Text = fileName;
            this.ClientSize = new Size(640, 480);
            this.StartPosition = FormStartPosition.CenterParent;

            richTextBox = new RichTextBox();
            richTextBox.Dock = DockStyle.Fill;
            isRtf = text != null && text.TrimStart().StartsWith(@"{\rtf", StringComparison.Ordinal);
            if (isRtf)
                richTextBox.Rtf = text;
            else
                richTextBox.Text = text ?? string.Empty;

            buttonOK = new Button();
            buttonOK.Text = "OK";
            buttonOK.DialogResult = DialogResult.OK;
            buttonCancel = new Button();
            buttonCancel.Text = "Cancel";
            buttonCancel.DialogResult = DialogResult.Cancel;

            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.Height = 34;
            buttons.Controls.Add(buttonCancel);
            buttons.Controls.Add(buttonOK);

            this.Controls.Add(richTextBox);
            this.Controls.Add(buttons);
            this.AcceptButton = buttonOK;
            this.CancelButton = buttonCancel;
        }

        /// <summary>The edited document: rich text when it was given as rich text, else plain text.</summary>
        public string RtfText
        {
            get { return isRtf ? richTextBox.Rtf : richTextBox.Text; }
        }
    }
}
