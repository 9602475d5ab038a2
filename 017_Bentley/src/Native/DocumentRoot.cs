// The native glue's root of a managed document: the handle of a GCHandle whose target is the SPManagedDocument.
public struct DocumentRoot
{
    public int handle;
}
