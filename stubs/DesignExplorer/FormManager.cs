// Stand-in for the design-explorer framework: keeps one form per name, made by its creator on first request.
using System.Collections.Generic;

namespace Bentley.UI.Controls.WinForms
{
    public class FormManager
    {
        private static readonly FormManager s_instance = new FormManager ();
        private readonly Dictionary<string, GuiForm> m_forms = new Dictionary<string, GuiForm> ();

        public static FormManager Instance
        {
            get { return s_instance; }
        }

        /// <summary>The form of the name; made, with its window from the creator, when there is none.</summary>
        public GuiForm GetOrCreateForm (string name, ITopLevelFormCreator creator, string title)
        {
            GuiForm form;
            if (m_forms.TryGetValue (name, out form))
                return form;

            form = new GuiForm (name);
            form.WinformsControl = creator.CreateTopLevelForm (form) as Bentley.MicroStation.WinForms.Adapter;
            if (null == form.WinformsControl)
                return null;
            if (!string.IsNullOrEmpty (title))
                form.WinformsControl.Text = title;
            m_forms[name] = form;
            // A form whose window is gone (closed by the user or its owner) is forgotten.
            GuiForm created = form;
            form.WinformsControl.Disposed += delegate { if (m_forms.ContainsKey (created.Name) && m_forms[created.Name] == created) m_forms.Remove (created.Name); };
            return form;
        }

        /// <summary>The form of the name; null when there is none.</summary>
        public GuiForm GetForm (string name)
        {
            GuiForm form;
            return m_forms.TryGetValue (name, out form) ? form : null;
        }

        /// <summary>Makes the form of the name (the layout names how its controls are tiled; the stand-in fills).</summary>
        public GuiForm CreateForm (string name, ITopLevelFormCreator creator, string layout)
        {
            return GetOrCreateForm (name, creator, null);
        }

        public void RemoveForm (GuiForm form)
        {
            if (null != form)
                m_forms.Remove (form.Name);
        }
    }
}
