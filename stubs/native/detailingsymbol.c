/* Stand-in for the detailing-symbol module's native code, only what its jobs call: the lookup of a loaded MDL
   task by its id. No native MDL task is loaded in the host stand-in, so the lookup finds none. */
#define EXPORT __attribute__((visibility("default")))

EXPORT void *blu (const char *mdlTaskId)
{
    return 0;
}
