using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Bentley.MicroStation.PublishDgn
    {
    /// <summary>
    /// Controls the Help Text messages that appear in the status bar of the Settings Manager
    /// </summary>
    public partial class HelpTextController
        {
        /// <summary>
        /// Maps a control to its text; hover handlers look up the text here, so removing an entry
        /// silences that control.
        /// </summary>
        private Dictionary<Control, String> m_helpTextMap; // Mapping of control to help text
        private Dictionary<ToolStripItem, String> m_helpTextMapToolItem; // Mapping of a ToolStripItem to help text

        public HelpTextController()
                {
                m_helpTextMap = new Dictionary<Control, String>();
                m_helpTextMapToolItem = new Dictionary<ToolStripItem, String>();
                }
        /// <summary>
        /// Associates the specified help text with a tool strip item. This means that while the item has the mouse over it, that particular
        /// message will appear in the status strip of the Settings Manager. This method will remove the specified item from the
        /// internal dictionary if helpText is null and the item is already registered.
        /// </summary>
        public void SetHelpTextForControl(ToolStripItem t, String helpText)
            {
            // A null text on an item that is not registered falls through and is stored as null,
            // and the handlers are attached anyway.
            if ((null == helpText) && (null != t) && (m_helpTextMapToolItem.ContainsKey(t)))
                {
                (m_helpTextMapToolItem).Remove(t);
                return;
                }
            (m_helpTextMapToolItem)[t] = helpText;
            // Handlers are attached on every call, so setting text twice for the same item
            // subscribes twice.
            t.MouseEnter += new EventHandler(SetHelpTextForToolItem_MouseEnter);
            t.MouseLeave += new EventHandler(SetHelpTextForControl_MouseLeave);
            }
        /// <summary>
        /// Associates the specified help text with a control. This means that while the control has the mouse over it, that particular
        /// message will appear in the status strip of the Settings Manager. This method will remove the specified control from the
        /// internal dictionary (therefore ceasing to display your help message) if helpText is null.
        /// </summary>
        public void SetHelpTextForControl(Control c, String helpText)
            {
            //Remove null entries just in case...
            if ((null == helpText) && (null != c) && (m_helpTextMap.ContainsKey(c)))
                {
                (m_helpTextMap).Remove(c);
                return;
                }

            (m_helpTextMap)[c] = helpText;
            // Like the ToolStripItem overload, each call adds another pair of handlers.
            c.MouseEnter += new EventHandler(SetHelpTextForControl_MouseEnter);
            c.MouseLeave += new EventHandler(SetHelpTextForControl_MouseLeave);
            }
        
        /// <summary>
        /// Text shown while the mouse is over a registered control or item; empty otherwise.
        /// </summary>
        public String CurrentHelpText
            {
            get { return m_currentHelpText; }
            }
        private String m_currentHelpText = String.Empty;

        private void SetHelpTextForToolItem_MouseEnter(object sender, EventArgs e)
            {
            String text;
            if (m_helpTextMapToolItem.TryGetValue((ToolStripItem)sender, out text) && null != text)
                ShowHelpText(text);
            }

        private void SetHelpTextForControl_MouseEnter(object sender, EventArgs e)
            {
            String text;
            if (m_helpTextMap.TryGetValue((Control)sender, out text) && null != text)
                ShowHelpText(text);
            }

        private void SetHelpTextForControl_MouseLeave(object sender, EventArgs e)
            {
            ShowHelpText(String.Empty);
            }

        private void ShowHelpText(String text)
            {
            m_currentHelpText = text;
            if (null != PublishDgnAddIn.Instance)
                PublishDgnAddIn.Instance.MessageCenter.StatusMessage = text;
            }
        }
    }
