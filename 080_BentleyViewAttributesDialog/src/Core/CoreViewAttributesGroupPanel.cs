/*
 * A base for view-attribute group panels that keeps one help string per child control in
 * m_helpTextMap and hooks each registered control's MouseEnter and MouseLeave events to handlers
 * of this class. The constructor builds the map, and derived panels then call
 * SetHelpTextForControl for their controls.
 */
using Bentley.Ustn;

using System;
using System.Windows.Forms;
using System.Collections.Generic;

using Bentley.MicroStation.WinForms.ViewAttributesDialogInterface;

namespace Bentley.ViewAttributesDialog.Core
{
    abstract partial class CoreViewAttributesGroupPanel : ViewAttributesGroupPanel
    {
        // =====================================================================================
        // Zero-initialized Data
        // =====================================================================================
        Dictionary<Control, string> m_helpTextMap;

        // =====================================================================================
        // Protected Member Functions
        // =====================================================================================
        protected CoreViewAttributesGroupPanel()
        {
            try
            {
                // Initialize our HelpText map.
                m_helpTextMap = new Dictionary<Control, string>();
            }
            catch
            {
                // If the constructor fails, the partly built panel is disposed before the
                // exception is rethrown, so anything already allocated is released.
                Dispose();
                throw;
            }
        }

        protected void SetHelpTextForControl(Control c, string helpText)
        {
            // A null helpText removes a control only when it is already in the map. Otherwise the
            // text, even a null one, is stored and the handlers are attached, so c must be
            // non-null whenever text is stored because it becomes the dictionary key.
            if ((null == helpText) && (null != c) && (m_helpTextMap.ContainsKey(c)))
                m_helpTextMap.Remove(c);
            else
            {
                m_helpTextMap[c] = helpText;
                // The handlers are added on every call that stores text, so registering the same
                // control twice subscribes it twice.
                c.MouseEnter += new System.EventHandler(SetHelpTextForControl_MouseEnter);
                c.MouseLeave += new System.EventHandler(SetHelpTextForControl_MouseLeave);
            }
        }
    }
}
