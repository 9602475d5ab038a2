/* Stand-in for the rendering tools' native code (MPTOOLS), only the entry its add-in calls: the tools' main,
   which has nothing of its own to start here (no renderer), so it succeeds. */
#define EXPORT __attribute__((visibility("default")))

EXPORT int afk (int argc, char **argv)
{
    return 0;
}
