/* Stand-in for the host's display-list renderer (qvision.dll) that the print organizer's preview calls: views,
   caches (display lists) and their elements are made and freed; there is no drawing engine, so what is added to an
   element or a view is not kept and painting a view draws nothing. */
#include <stdint.h>
#include <stdlib.h>

#define EXPORT __attribute__ ((visibility ("default")))
#define SUCCESS 0
#define ERROR 32768

typedef struct QvElem { struct QvElem *next; } QvElem;
typedef struct { QvElem *elements; } QvCache;
typedef struct { void *hdc; } QvView;

EXPORT void *qv_createView (void) { return calloc (1, sizeof (QvView)); }
EXPORT void qv_deleteView (QvView *v) { free (v); }
EXPORT void qv_resetView (QvView *v) { (void) v; }
EXPORT void qv_setViewAttributes (QvView *v, uint32_t flags) { (void) v; (void) flags; }
EXPORT void qv_setDispListAttributes (QvView *v, uint32_t flags) { (void) v; (void) flags; }
EXPORT void qv_viewWireframe (QvView *v, int32_t allViewlets, uint32_t flags) { (void) v; (void) allViewlets; (void) flags; }
EXPORT void qv_selectMainList (QvView *v) { (void) v; }

/* Installs the device context; ERROR without a view or device. */
EXPORT int32_t qv_assignDC (QvView *v, void *hdc, void *clientExtent, void *origin, void *extent, void *background)
{
    (void) clientExtent; (void) origin; (void) extent; (void) background;
    if (v == NULL || hdc == NULL) return ERROR;
    v->hdc = hdc;
    return SUCCESS;
}

EXPORT int32_t qv_defineFrustum2d (QvView *v, void *farLowerLeft, void *farLowerRight, void *farUpperLeft, void *nearLowerLeft, double scale)
{
    (void) nearLowerLeft; (void) scale;
    return v == NULL || farLowerLeft == NULL || farLowerRight == NULL || farUpperLeft == NULL ? ERROR : SUCCESS;
}

EXPORT void *qv_createCache (int32_t enableSearchIndex) { (void) enableSearchIndex; return calloc (1, sizeof (QvCache)); }

EXPORT void qv_resetCache (QvCache *c)
{
    if (c == NULL) return;
    while (c->elements != NULL) { QvElem *e = c->elements; c->elements = e->next; free (e); }
}

EXPORT void qv_deleteCache (QvCache *c) { qv_resetCache (c); free (c); }

EXPORT void *qv_beginElement2d (QvCache *c, uint32_t elemID, void *transform, double zDepth)
{
    (void) elemID; (void) transform; (void) zDepth;
    QvElem *e = c == NULL ? NULL : calloc (1, sizeof (QvElem));
    if (e == NULL) return NULL;
    e->next = c->elements;
    c->elements = e;
    return e;
}

EXPORT int32_t qv_endElement (QvElem *e) { return e == NULL ? ERROR : SUCCESS; }

static int s_matSymb;
EXPORT void *qv_defineMatSymb (uint32_t lineColor, uint32_t fillColor, int32_t rasterWidth, uint32_t rasterPattern) { (void) lineColor; (void) fillColor; (void) rasterWidth; (void) rasterPattern; return &s_matSymb; }
EXPORT void qv_setViewMatSymb (QvView *v, void *matSymb, uint32_t multiMatIndex) { (void) v; (void) matSymb; (void) multiMatIndex; }

EXPORT void qv_defineTransClip (QvElem *e, uint32_t clipID, int32_t viewRelative, void *mtx, double zDepth, void *planes) { (void) e; (void) clipID; (void) viewRelative; (void) mtx; (void) zDepth; (void) planes; }
EXPORT void qv_defineTransClipFill (QvView *v, uint32_t clipID, int32_t viewRelative, void *mtx, double zDepth, QvElem *e) { (void) v; (void) clipID; (void) viewRelative; (void) mtx; (void) zDepth; (void) e; }
EXPORT int32_t qv_pushTransClip (QvView *v, uint32_t clipID) { (void) clipID; return v == NULL ? ERROR : SUCCESS; }
EXPORT void qv_popTransClip (QvView *v) { (void) v; }

EXPORT void qv_addLineStrip2d (QvElem *e, int32_t numPoints, void *points) { (void) e; (void) numPoints; (void) points; }
EXPORT void qv_addShape2d (QvElem *e, int32_t numPoints, void *points, int32_t fill) { (void) e; (void) numPoints; (void) points; (void) fill; }
EXPORT void qv_addBezier2d (QvElem *e, int32_t order, int32_t numPoles, void *poles, double *weights, int32_t weighted) { (void) e; (void) order; (void) numPoles; (void) poles; (void) weights; (void) weighted; }
EXPORT void qv_beginComplexString (QvElem *e) { (void) e; }
EXPORT void qv_beginComplexShape (QvElem *e, int32_t fill) { (void) e; (void) fill; }
EXPORT void qv_addDisconnect (QvElem *e) { (void) e; }
EXPORT void qv_endComplex (QvElem *e) { (void) e; }
EXPORT void qv_defineTile (uint32_t tileID, const char *name, int32_t xSize, int32_t ySize, int32_t enableAlpha, uint32_t format, const uint8_t *texels) { (void) tileID; (void) name; (void) xSize; (void) ySize; (void) enableAlpha; (void) format; (void) texels; }
EXPORT void qv_addMosaic2d (QvElem *e, int32_t numX, int32_t numY, uint32_t *textureIDs, void *verts) { (void) e; (void) numX; (void) numY; (void) textureIDs; (void) verts; }
EXPORT void qv_deleteTexture (uint32_t tileID) { (void) tileID; }
EXPORT void qv_assignElementToView (QvView *v, QvElem *e, int32_t viewMode) { (void) v; (void) e; (void) viewMode; }

/* No drawing engine: the paint draws nothing; ERROR without a device. */
EXPORT int32_t qv_paint (QvView *v, int32_t selectMask, void *origin, void *extent, int32_t erase)
{
    (void) selectMask; (void) origin; (void) extent; (void) erase;
    return v == NULL || v->hdc == NULL ? ERROR : SUCCESS;
}
