/* Stand-in for the host's native feature-aspect table (PowerPlatform.dll): every aspect is allowed unless its id
   is in the switched-off list, read from the environment variable FEATUREASPECTS_OFF (ids separated by commas or
   blanks; empty by default). */
#include <stdlib.h>

int featureAspect_isAllowed (int aspectId)
{
    const char *list = getenv ("FEATUREASPECTS_OFF");
    char *end;
    if (list == NULL)
        return 1;
    while (*list)
    {
        long id = strtol (list, &end, 10);
        if (end == list)
        {
            list++;
            continue;
        }
        if ((int) id == aspectId)
            return 0;
        list = end;
    }
    return 1;
}
