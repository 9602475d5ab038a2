// Stand-in for the host program's view-attributes plug-in interface: a tab of the view seed options group.
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Bentley.MicroStation.WinForms.ViewAttributesDialogInterface
{
    public abstract unsafe class ViewSeedOptionsTabPage : TabPage
    {
        // Held in native memory: callers keep the pointer GetEditingContext returns.
        private readonly VADEditingContext* m_editingContext = (VADEditingContext*) Marshal.AllocHGlobal (sizeof (VADEditingContext));

        public virtual string TabPageName
        {
            get { return Text; }
        }

        public VADEditingContext* GetEditingContext ()
        {
            return m_editingContext;
        }

        public virtual void SetEditingContext (VADEditingContext* editingContext)
        {
            *m_editingContext = *editingContext;
        }

        public virtual void CopySettings (int sourceViewIndex, int destinationViewIndex)
        {
        }
    }
}
