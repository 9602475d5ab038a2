/*
 * Builds its own tree from the selection made in another DgnFileProvider's navigator tree. The
 * constructor attaches one handler to four events of the source tree: select changed, clear,
 * remove and refresh node. Each of these events schedules a reload, and CreateRoot then wraps the
 * source tree in a selection header. Unload and Dispose both detach the handlers, and Unload also
 * drops the source, so a later CreateRoot builds a header over null.
 */
using Bentley.UI.Controls.WinForms;
using Bentley.MicroStation;

namespace Bentley.DesignExplorer.ElementExplorer
{
    public class DgnFileSelectionProvider : SelectionProvider
    {
        DgnFileProvider m_sourceDgnFileProvider;

        //--------------------------------------------------------------------------------------------
        //! Constructor
        //--------------------------------------------------------------------------------------------
        public DgnFileSelectionProvider (AddIn addIn, string nameIn, IStringLocalizer stringLocalizerIn, DgnFileProvider sourceFileProviderIn):
            base(addIn, nameIn, stringLocalizerIn)

        {
            try
            {
                m_sourceDgnFileProvider = sourceFileProviderIn;
                m_synchToElementSelection = false;
                m_sourceDgnFileProvider.NavigatorTree.SelectChanged += new NavigatorTreeEventHandler (SourceSelectionChanged);
                m_sourceDgnFileProvider.NavigatorTree.SelectClear += new NavigatorTreeEventHandler (SourceSelectionChanged);
                m_sourceDgnFileProvider.NavigatorTree.SelectRemove += new NavigatorTreeEventHandler (SourceSelectionChanged);
                m_sourceDgnFileProvider.NavigatorTree.RefreshTreeNode += new NavigatorTreeEventHandler(SourceSelectionChanged);
            }
            catch
            {
                base.Dispose(true);
                throw;
            }
        }

        void SourceSelectionChanged (object senderIn, NavigatorTreeEventArgs eventArgsIn)
        {
            // Every kind of source event leads to the same scheduled reload.
            ScheduleReload ();
        }

        private void DetachSource ()
        {
            // Returns early when Unload has already cleared the source, so Dispose after Unload
            // touches nothing.
            if (null == m_sourceDgnFileProvider)
                return;
            // A newly created delegate still removes the handler added in the constructor, because
            // delegate equality compares the target and the method.
            m_sourceDgnFileProvider.NavigatorTree.SelectChanged -= new NavigatorTreeEventHandler (SourceSelectionChanged);
            m_sourceDgnFileProvider.NavigatorTree.SelectClear -= new NavigatorTreeEventHandler (SourceSelectionChanged);
            m_sourceDgnFileProvider.NavigatorTree.SelectRemove -= new NavigatorTreeEventHandler (SourceSelectionChanged);
            m_sourceDgnFileProvider.NavigatorTree.RefreshTreeNode -= new NavigatorTreeEventHandler (SourceSelectionChanged);
        }

        protected override void Unload ()
        {
            this.NavigatorTree.Unload();
            // The handlers are detached while the source reference is still available, and only
            // then is it cleared.
            DetachSource ();
            m_sourceDgnFileProvider = null;
        }

        public override NavigatorNode CreateRoot ()
        {
            // When no source is present, the header receives a null tree.
            NavTreeSelectionHeader header = new NavTreeSelectionHeader (null == m_sourceDgnFileProvider ? null : m_sourceDgnFileProvider.NavigatorTree);
            return new NavigatorNode (this, header);
        }

        protected override void Dispose (bool disposeManagedResources)
        {
            if (disposeManagedResources)
            {
                try
                {
                    DetachSource ();
                }
                finally
                {
                    base.Dispose (true);
                }
            }
            else
            {
                base.Dispose (false);
            }
        }
    };

}
