/*
 * Reacts to project changes, but only when the change type is core-link-modified. It then clears
 * the caches held in the model manager data it was given. If that data is in the CONNECTED state,
 * it switches to LOADED and reopens the parent models; any other state is left as it is.
 */
using Bentley.DesignLinks;

namespace ModelManager
{
    unsafe class ProjectChangeListener : IProjectChangeHandler
    {
        /// <summary>
        /// The listener holds this pointer but does not own it. The memory must stay valid for as
        /// long as change events can arrive.
        /// </summary>
        private ModelManagerData* m_modelManagerData;

        unsafe public ProjectChangeListener(ModelManagerData* modelManagerData)
        {
            m_modelManagerData = modelManagerData;
        }

        unsafe virtual public void OnProjectChange(IProjectChangeEvent @event)
        {
            if (ProjectChangeType.ProjectChangeType_CoreLinkModified == @event.GetChangeType())
            {
                Module1.clearCaches(m_modelManagerData);
                ModelManagerData* md = m_modelManagerData;
                // The caches are cleared before this check, whatever the state. The cast reads the
                // state from the first bytes of the data structure.
                if (ModelManagerState.CONNECTED == *(ModelManagerState*)md)
                { // set pseudo state
                    *(ModelManagerState*)md = ModelManagerState.LOADED;
                    // The state is set to LOADED before the parent models are reopened.
                    Module1.openParentModels();
                } // else stay in Editing mode, parent model linkage clear doesn't affect launching Model Manager
            }

        }
    }
}
