/* Stand-in for the host program's C API (ustation): only the functions the parts' jobs call. The host stand-in
   keeps no dependency links between elements, so processing the affected dependents has nothing to do and
   succeeds. */
#define SUCCESS 0
#define EXPORT __attribute__((visibility("default")))

EXPORT int mdlDependency_processAffected (void)
{
    return SUCCESS;
}
