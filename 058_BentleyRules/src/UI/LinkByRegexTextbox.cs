using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Bentley.Exceptions;
using Bentley.EC.Persistence;

namespace Bentley.Rules.UI
{
    /// <summary>
    /// This class implements a text box that effectively allows the entry of URL strings.  In addition to allowing the user to
    /// type of paste text, the textbox will highlight strings that match any register Regular Expression.  This is done
    /// by making the text blue.  In addition, the control allows the user to click on a link and detect which Regular
    /// Expression it matched and what text matched it.  After clicking the Regex and matched text are given to the client
    /// control through an event, which allows the client control to prompt the user to take an action.
    /// </summary>
    internal class LinkByRegexTextBox : RichTextBox
    {
        /// <summary>
        /// Returning true stops IterateOverMatches at the current match; returning false moves on
        /// to the next one.
        /// </summary>
        private delegate bool OnMatchSuccessDelegate(Regex matcher, Match match);
        /// <summary>
        /// Number of matches colored by the last ColorRegexLinks run. TextChanged compares a fresh
        /// count with it to decide whether to recolor.
        /// </summary>
        private int m_linkCount;
        private System.ComponentModel.IContainer components = null;
        private List<Regex> m_linkMatchers = new List<Regex>();

        /// <summary>
        /// Initializes a new instance of the <see cref="LinkByRegexTextBox"/> class.
        /// </summary>
        public LinkByRegexTextBox()
        {
            InitializeComponent();
            ColorRegexLinks();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LinkByRegexTextBox"/> class.
        /// </summary>
        /// <param name="linkMatchers">The <see cref="Regex"/> objects whose matches are shown as links.</param>
        public LinkByRegexTextBox(params Regex[] linkMatchers)
        {
            InitializeComponent();
            m_linkMatchers.AddRange(linkMatchers);
            ColorRegexLinks();
        }

        /// <summary>
        /// Adds a <see cref="Regex"/> to check for URLs within the control.
        /// </summary>
        /// <param name="linkMatcher">A <see cref="Regex"/> to visually verify within this control.</param>
        public void AddLinkMatcher (Regex linkMatcher)
        {
            if (linkMatcher == null)
                throw ThrowingPolicy.Apply(new ArgumentNullException("linkMatcher"));
            m_linkMatchers.Add(linkMatcher);
            ColorRegexLinks();
        }

        /// <summary>
        /// Removes a <see cref="Regex"/> that is being checked for within the control.  Compares Regex objects
        /// by their ToString() values.  This function removes the first Regex that it ToString() representation matches.
        /// </summary>
        /// <param name="linkMatcher">A <see cref="Regex"/> to remove from the matched links list.</param>
        /// <returns>True if the Regex list contained a matching Regex; false if the matching Regex wasn't found.</returns>
        public bool RemoveLinkMatcher (Regex linkMatcher)
        {
            if (linkMatcher == null)
                throw ThrowingPolicy.Apply(new ArgumentNullException("linkMatcher"));

            // A different Regex instance with the same pattern is not found here and falls through
            // to the pattern comparison below. ToString gives only the pattern, so options are not
            // compared.
            if (!m_linkMatchers.Remove(linkMatcher))
            {
                // we do this because .Net doesn't allow us to copy regexs :(
                for (int i = 0; i < m_linkMatchers.Count; ++i)
                {
                    if (m_linkMatchers[i].ToString() == linkMatcher.ToString())
                    {
                        m_linkMatchers.RemoveAt(i);
                        ColorRegexLinks();
                        return true;
                    }
                }
                return false;
            }
            ColorRegexLinks();
            return true;
        }

        /// <summary>
        /// Paints all text black first, so text that no longer matches loses its blue. Then it
        /// paints every match of every matcher blue and puts the caret back where it was.
        /// </summary>
        private void ColorRegexLinks()
        {
            m_linkCount = 0;
            int entryIndex = SelectionStart;
            SelectAll();
            SelectionColor = System.Drawing.Color.Black;

            DeselectAll ();
            IterateOverMatches (new OnMatchSuccessDelegate (delegate (Regex matcher, Match match)
                {
                    SelectionStart = match.Index;
                    SelectionLength = match.Length;
                    SelectionColor = System.Drawing.Color.Blue;
                    DeselectAll ();
                    m_linkCount++;
                    return false;
                }));
            SelectionStart = entryIndex;
        }

        /// <summary>
        /// Matchers are tried in the order they were added, so where matches overlap the earlier
        /// matcher wins. Returns true only if the delegate stopped the walk.
        /// </summary>
        private bool IterateOverMatches (OnMatchSuccessDelegate onMatchSuccessDelegate)
        {
            foreach (Regex matcher in m_linkMatchers)
            {
                MatchCollection matches = matcher.Matches (Text);
                foreach (Match match in matches)
                {
                    if (match.Success)
                        if (onMatchSuccessDelegate.Invoke (matcher, match))
                            return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Accesses the text box string.
        /// </summary>
        public override string Text
        {
            get
            {
                return base.Text;
            }

            set
            {
                // Zeroing the count makes the TextChanged check see a mismatch, so any text with
                // at least one link is recolored. For unchanged text the handler is called
                // directly, and other TextChanged subscribers are then not notified.
                m_linkCount = 0;
                if (base.Text != value)
                    base.Text = value;
                else
                    LinkByRegexTextBox_TextChanged (this, new EventArgs ());
            }
        }

        /// <summary>
        /// Occurs when a link matching one of the specified <see cref="Regex"/> values is clicked.  The way the class finds out
        /// whether a link was clicked is by noting the&nbsp;<see cref="RichTextBox.MouseDown"/>&nbsp;event, and then checking
        /// the click point using the <see cref=" RichTextBox.GetCharIndexFromPosition"/>&nbsp; method.  The returned character
        /// index is able to be matched against the list of registered Matches to determine which link has been clicked.
        /// </summary>
        public event EventHandler<RegexLinkClickedEventArgs> RegexLinkClickedEvent;

        /// <summary>
        /// Occurs when an area of text other than a registered match is clicked.
        /// </summary>
        public event EventHandler<System.Windows.Forms.MouseEventArgs> RegexLinkNotClickedEvent;

        private void LinkByRegexTextBox_MouseDown (object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Regex clickedRegex;
            Match clickedMatch;
            if (TryGetMatcherAtPoint(e.Location, out clickedRegex, out clickedMatch))
            {
                if (RegexLinkClickedEvent != null)
                    RegexLinkClickedEvent (this, new RegexLinkClickedEventArgs (clickedRegex, 
                                                                                clickedMatch, 
                                                                                e));
            }
            else
            {
                if (RegexLinkNotClickedEvent != null)
                    RegexLinkNotClickedEvent (this, e);
            }
        }

        private bool TryGetMatcherAtPoint (System.Drawing.Point pointOfClick, out Regex matcherAtClick, out Match matchAtClick)
        {
            Regex foundMatcher = null;
            Match foundMatch = null;
            // GetCharIndexFromPosition gives the nearest character, so a click beside the text can
            // still land on a link.
            int clickIndex = GetCharIndexFromPosition (pointOfClick);

            bool success = IterateOverMatches(new OnMatchSuccessDelegate (delegate (Regex matcher, Match match)
                {
                    // A hit covers the half-open range [Index, Index + Length): a match at 10 of
                    // length 5 catches indices 10 to 14.
                    if (clickIndex >= match.Index 
                        && clickIndex < match.Index + match.Length)
                    {
                        foundMatcher = matcher;
                        foundMatch = match;
                        return true;
                    }
                    return false;
                }));

            matcherAtClick = foundMatcher;
            matchAtClick = foundMatch;
            return success;
        }

        /// <summary>
        /// Recoloring the whole text is skipped unless the link count changed or the caret sits
        /// inside or just after a match.
        /// </summary>
        private void LinkByRegexTextBox_TextChanged(object sender, EventArgs e)
        {
            int currentLinkCount = 0;
            int entryIndex = this.SelectionStart;
            bool linksWithinMatchedLinks = IterateOverMatches (new OnMatchSuccessDelegate(delegate (Regex matcher, Match match)
            {
                // The upper bound allows one extra position because a character typed right after
                // a link takes its blue. With a match at 10 of length 5, carets 11 to 16 trigger a
                // recolor and caret 10 does not.
                if (entryIndex > match.Index
                        && entryIndex <= match.Index + match.Length + 1)
                {
                    // the editing position is within or right after a match, 
                    // so return true to signify to the iterator to quit iterating
                    return true;
                }

                // Only counts matches walked before an early stop; that case recolors anyway.
                currentLinkCount++;
                // return false because we're fine with allowing this instance of editing where
                // the user's caret is to the left or outside of any matched text.
                return false;
                } ));
            if (m_linkCount != currentLinkCount || linksWithinMatchedLinks)
                ColorRegexLinks ();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AcceptsTab = true;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LinkByRegexTextBox_MouseDown);
            this.TextChanged += new System.EventHandler(this.LinkByRegexTextBox_TextChanged);
            this.ResumeLayout(false);
        }
    }
}
