/* Stand-in for the parametric-modeling module's native part (APProperties_Native.2X): what the managed module
   calls to place an element's locator. Elements here carry no placement of their own: a locatable element (one
   with an id) is placed at the origin of the world system, unrotated, at scale 1. */
#include <string.h>

typedef struct { long long elementId; void *modelRef; } ElemHandle;
typedef struct { double x, y, z; int flags; } LocatorValue;
typedef struct { LocatorValue origin, angle, scale; int baseCS; } Locator;

enum { CS_WORLD = 1 };

unsigned char IsLocatable (const ElemHandle *eh)
{
    return NULL != eh && eh->elementId > 0;
}

unsigned char SupportsPath (const ElemHandle *eh)
{
    return NULL != eh && eh->elementId > 0;
}

/* 0 on success, -1 for an element that cannot be located. */
int InitLocatorFromElement (Locator *locator, const ElemHandle *eh)
{
    if (NULL == locator || !IsLocatable (eh))
        return -1;
    memset (locator, 0, sizeof *locator);
    locator->scale.x = locator->scale.y = locator->scale.z = 1.0;
    locator->baseCS = CS_WORLD;
    return 0;
}
