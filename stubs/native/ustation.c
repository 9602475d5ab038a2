/* Stand-in for the host program's C API (ustation): only the functions the parts' jobs call. The host stand-in
   keeps no dependency links between elements, so processing the affected dependents has nothing to do and
   succeeds. */
#define SUCCESS 0
#define EXPORT __attribute__((visibility("default")))

EXPORT int mdlDependency_processAffected (void)
{
    return SUCCESS;
}

/* The host's icon settings: the stand-in host shows small icons, 16 x 16. */
static int s_useLargeIcons = 0;

EXPORT int mdlWindow_useLargeIcons (void)
{
    return s_useLargeIcons;
}

EXPORT int mdlWindow_getCommonIconSize (int *width, int *height)
{
    *width = *height = s_useLargeIcons ? 24 : 16;
    return SUCCESS;
}
