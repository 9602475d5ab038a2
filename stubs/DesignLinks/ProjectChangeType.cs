// Stand-in for the design-links framework: what changed in the project.
namespace Bentley.DesignLinks
{
    public enum ProjectChangeType
    {
        ProjectChangeType_ProjectOpened = 0,
        ProjectChangeType_ProjectClosed = 1,
        ProjectChangeType_CoreLinkModified = 2,
        Changed = 3,
    }
}
