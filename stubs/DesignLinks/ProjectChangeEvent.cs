// Stand-in for the design-links framework: a change of the active project, as handed to project change handlers.
namespace Bentley.DesignLinks
{
    public class ProjectChangeEvent : IProjectChangeEvent
    {
        private readonly ProjectChangeType m_changeType;

        public ProjectChangeEvent (ProjectChangeType changeType)
        {
            m_changeType = changeType;
        }

        public ProjectChangeType GetChangeType ()
        {
            return m_changeType;
        }
    }
}
