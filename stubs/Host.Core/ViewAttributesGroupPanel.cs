// Stand-in for the host program's view-attributes plug-in interface: a group of the view-attributes dialog that
// edits the settings of the dialog's editing context.
using System.Runtime.InteropServices;
using Bentley.UI.Controls.WinForms.GroupPanel;

namespace Bentley.MicroStation.WinForms.ViewAttributesDialogInterface
{
    public abstract unsafe class ViewAttributesGroupPanel : GroupPanel
    {
        // Held in native memory: callers keep the pointer GetEditingContext returns.
        private readonly VADEditingContext* m_editingContext = (VADEditingContext*) Marshal.AllocHGlobal (sizeof (VADEditingContext));

        public VADEditingContext* GetEditingContext ()
        {
            return m_editingContext;
        }

        public virtual void SetEditingContext (VADEditingContext* editingContext)
        {
            *m_editingContext = *editingContext;
            SynchronizeWithSettings ();
        }

        public virtual void SynchronizeWithSettings ()
        {
        }

        public virtual void CopySettings (int sourceViewIndex, int destinationViewIndex)
        {
        }
    }
}
