// Stand-in for the UI control library: keeps auto-popping windows open while it is pinned or while a form that
// depends on them (a drop-down picker) is showing; each monitored form is forgotten once it closes or hides.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Bentley.UI.Controls.WinForms
{
    public sealed class AutoPopManager
    {
        public enum FormPopType
        {
            AutoPop = 0,
            Dependency = 1,
        }

        private static readonly AutoPopManager s_instance = new AutoPopManager ();
        private readonly List<Form> m_monitoredForms = new List<Form> ();

        public static AutoPopManager Instance { get { return s_instance; } }

        /// <summary>While pinned, auto-popping windows stay open.</summary>
        public bool Pinned { get; set; }

        /// <summary>Whether a monitored form is showing, so the windows it depends on stay open.</summary>
        public bool HasVisibleMonitoredForm
        {
            get { return m_monitoredForms.Exists (form => form.Visible); }
        }

        public void PushMonitoredForm (Form form, FormPopType popType, bool forgetWhenHidden)
        {
            if (null == form || m_monitoredForms.Contains (form))
                return;
            m_monitoredForms.Add (form);
            form.FormClosed += (s, e) => m_monitoredForms.Remove (form);
            if (forgetWhenHidden)
                form.VisibleChanged += (s, e) => { if (!form.Visible) m_monitoredForms.Remove (form); };
        }
    }
}
