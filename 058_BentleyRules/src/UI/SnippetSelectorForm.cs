using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Bentley.ECObjects.Schema;
using Bentley.Exceptions;

namespace Bentley.Rules.UI
{
    /// <summary>
    /// Dialog that shows all the snippet statements for the current code view and allows the user to select
    /// snippets to add to the conditions where expression editor
    /// </summary>
    internal partial class SnippetSelectorForm : Form
    {
        #region Private Fields

        /// <summary>
        /// Filled only when the dialog closes through Add or a double-click. It is cleared first
        /// each time, so earlier picks don't accumulate.
        /// </summary>
        List<SnippetStatement> m_selectedSnippets = new List<SnippetStatement>();

        #endregion

        #region Construction

        public SnippetSelectorForm()
        {
            InitializeComponent();
        }

        public SnippetSelectorForm(IEnumerable<SnippetStatement> snippets) : this()
        {
            // A null sequence throws here. A null element throws from AddSnippetToList.
            if (null == snippets)
            {
                throw ThrowingPolicy.Apply(new ArgumentNullException("snippets"));
            }

            foreach (SnippetStatement snippet in snippets)
            {
                AddSnippetToList(snippet);
            }
            
            // Size the name column to fit its content.
            m_snippetNameHeader.AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Returns the snippet statements selected on the SnippetSelectorForm
        /// </summary>
        public IEnumerable<SnippetStatement> SelectedSnippets
        {
            get
            {
                return m_selectedSnippets;
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Adds a snippet statement to the list shown on the dialog
        /// </summary>
        /// <param name="snippet">Snippet statement to add to list</param>
        private void AddSnippetToList(SnippetStatement snippet)
        {
            if (null == snippet)
            {
                throw ThrowingPolicy.Apply(new ArgumentNullException("snippet"));
            }
            
            ListViewItem item = new ListViewItem(
                RuleComponentLinkHelper.GetDisplayNameString(snippet.ContainingRule, snippet.Statement));
            item.ToolTipText = 
                RuleComponentLinkHelper.GetDisplayCodeSnippet(snippet.ContainingRule, snippet.Statement);
            // The snippet is kept in Tag because the list sorts its items, so positions don't
            // match the input order.
            item.Tag = snippet;
            m_snippetStatementListView.Items.Add(item);
        }
        #endregion

        #region Event Handling Methods

        private void m_addButton_Click(object sender, EventArgs e)
        {
            m_selectedSnippets.Clear();
            foreach (ListViewItem item in m_snippetStatementListView.SelectedItems)
            {
                m_selectedSnippets.Add(item.Tag as SnippetStatement);
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void m_closeButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void m_snippetStatementListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Add is enabled only while an item is selected, so closing through Add returns at
            // least one snippet.
            m_addButton.Enabled = m_snippetStatementListView.SelectedItems.Count > 0;
        }

        private void m_snippetStatementListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Find the item where the mouse was double clicked and return it as the only selected snippet.
            ListViewItem item = m_snippetStatementListView.GetItemAt(e.X, e.Y);
            // A double-click on empty space finds no item and leaves the dialog open.
            if (null != item)
            {
                m_selectedSnippets.Clear();
                m_selectedSnippets.Add(item.Tag as SnippetStatement);
                DialogResult = DialogResult.OK;
                Close();
            }
        }
        #endregion
    }

    /// <summary>
    /// ListView which doesn't toggle check boxes on a left double click; the double click is only
    /// raised as a mouse double click event.
    /// </summary>
    public class NoCheckOnDoubleClickListView : ListView
    {
        private const int LBUTTONDBLCLK = 0x0203;                        // Left button double click
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
        protected override void WndProc(ref Message m)
        {
            // Listen for operating system messages. This allows us to capture left-double-clicks and send them
            // as a mouse double click only, without passing them on to the list view.
            switch (m.Msg)
            {
                // The message is not passed to the base ListView, so its own double-click
                // handling, which toggles check boxes, doesn't run.
                case LBUTTONDBLCLK:
                    // LParam holds the client x in its low 16 bits and y in its high 16 bits,
                    // which this Point constructor splits apart.
                    Point pt = new Point(m.LParam.ToInt32());
                    OnMouseDoubleClick(new MouseEventArgs(MouseButtons.Left, 2, pt.X, pt.Y, 0));
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }
    }
}
