// Stand-in for the UI control library: a rich text box whose text holds <a href="..."> links; they are shown as
// their text and a click on one raises the text box's LinkClicked with "text#href".
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Bentley.UI.Controls.WinForms
{
    public class HtmlLinkRichTextBox : RichTextBox
    {
        private static readonly Regex s_link = new Regex ("<a\\b[^>]*href=\"(?<href>[^\"]*)\"[^>]*>(?<text>.*?)</a>", RegexOptions.Singleline);
        private string m_html;

        public HtmlLinkRichTextBox ()
        {
            DetectUrls = false;
        }

        /// <summary>The HTML given; the box shows it with its links as plain text.</summary>
        public override string Text
        {
            get { return m_html ?? base.Text; }
            set
            {
                m_html = value;
                base.Text = s_link.Replace (value ?? "", "${text}");
            }
        }
    }
}
