using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Bentley.Rules.UI
{
    /// <summary>
    /// Stores event arguments for the <see cref="LinkByRegexTextBox.RegexLinkClickedEvent"/>.
    /// </summary>
    public class RegexLinkClickedEventArgs : EventArgs
    {
        /// <summary>
        /// Set only in the constructor and exposed read-only.
        /// </summary>
        private Regex m_matcherAtClick;
        private Match m_matchAtClick;
        private MouseEventArgs m_mouseClickEventArgs;

        /// <summary>
        /// Initializes a new instance of the <see cref="RegexLinkClickedEventArgs"/> class.
        /// </summary>
        /// <param name="matcherAtClick">The <see cref="Regex"/> object that matched the clicked text as a URL.</param>
        /// <param name="matchAtClick">A <see cref="Match"/> that was found at the clicked point.</param>
        /// <param name="mouseClickEventArgs">A <see cref="MouseEventArgs"/> object that contains the location of the mouse click.</param>
        public RegexLinkClickedEventArgs(Regex matcherAtClick, Match matchAtClick, MouseEventArgs mouseClickEventArgs)
        {
            // Index and Length of the match refer to the text at the time of the click and stay
            // valid only while that text is unchanged.
            m_matcherAtClick = matcherAtClick;
            m_matchAtClick = matchAtClick;
            // Carries the pressed button and the click location in the text box's client
            // coordinates.
            m_mouseClickEventArgs = mouseClickEventArgs;
        }

        /// <summary>
        /// Gets the matcher at click.
        /// </summary>
        /// <value>The matcher at click.</value>
        public Regex MatcherAtClick
        {
            get
            {
                return m_matcherAtClick;
            }
        }

        /// <summary>
        /// Gets the Match at click.
        /// </summary>
        /// <value>The Match at click.</value>
        public Match MatchAtClick
        {
            get
            {
                return m_matchAtClick;
            }
        }

        /// <summary>
        /// Gets the mouse click event args.
        /// </summary>
        /// <value>The mouse click event args.</value>
        public MouseEventArgs MouseClickEventArgs
        {
            get
            {
                return m_mouseClickEventArgs;
            }
        }
    }
}
