/* Stand-in for the host's display-list renderer (qvision.dll) that the print organizer's preview calls: views, caches
   (display lists), elements with their primitives, symbology, clips and textures are kept in memory; there is no
   drawing engine, so painting a view draws nothing and reports how many elements it holds. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define EXPORT __attribute__ ((visibility ("default")))
#define SUCCESS 0
#define ERROR 32768

typedef struct { double x, y; } DPoint2d;
typedef struct { double x, y, z; } DPoint3d;
typedef struct { float red, green, blue; } QVrgb;

typedef struct QvElem
{
    uint32_t id;
    double zDepth;
    int primitives;     /* line strips, shapes, curves, mosaics and icons added */
    int complexDepth;   /* open complex strings or shapes */
    int ended;
    struct QvElem *next;
} QvElem;

typedef struct { QvElem *elements; int searchIndex; } QvCache;

typedef struct
{
    void *hdc;
    DPoint2d clientExtent, origin, extent;
    QVrgb background;
    uint32_t attributes, dlistAttributes, wireframeFlags;
    void *matSymb;
    int clipDepth;
    int assigned;       /* elements assigned to the view */
    int painted;        /* elements the last paint went over */
} QvView;

typedef struct { uint32_t lineColor, fillColor, rasterPattern; int rasterWidth; } QvMatSymb;

typedef struct QvTexture { uint32_t id; int xSize, ySize; struct QvTexture *next; } QvTexture;
static QvTexture *s_textures;

EXPORT void *qv_createView (void) { return calloc (1, sizeof (QvView)); }
EXPORT void qv_deleteView (QvView *v) { free (v); }
EXPORT void qv_resetView (QvView *v) { if (v != NULL) v->assigned = v->painted = v->clipDepth = 0; }
EXPORT void qv_setViewAttributes (QvView *v, uint32_t flags) { if (v != NULL) v->attributes = flags; }
EXPORT void qv_setDispListAttributes (QvView *v, uint32_t flags) { if (v != NULL) v->dlistAttributes = flags; }
EXPORT void qv_viewWireframe (QvView *v, int32_t allViewlets, uint32_t flags) { (void) allViewlets; if (v != NULL) v->wireframeFlags = flags; }
EXPORT void qv_selectMainList (QvView *v) { (void) v; }

/* Installs the device context and the view's placement; ERROR without a view or device. */
EXPORT int32_t qv_assignDC (QvView *v, void *hdc, DPoint2d *clientExtent, DPoint2d *origin, DPoint2d *extent, QVrgb *background)
{
    if (v == NULL || hdc == NULL) return ERROR;
    v->hdc = hdc;
    if (clientExtent != NULL) v->clientExtent = *clientExtent;
    if (origin != NULL) v->origin = *origin;
    if (extent != NULL) v->extent = *extent;
    if (background != NULL) v->background = *background;
    return SUCCESS;
}

EXPORT int32_t qv_defineFrustum2d (QvView *v, DPoint3d *farLowerLeft, DPoint3d *farLowerRight, DPoint3d *farUpperLeft, DPoint3d *nearLowerLeft, double scale)
{
    (void) nearLowerLeft; (void) scale;
    if (v == NULL || farLowerLeft == NULL || farLowerRight == NULL || farUpperLeft == NULL) return ERROR;
    v->origin.x = farLowerLeft->x;
    v->origin.y = farLowerLeft->y;
    v->extent.x = farLowerRight->x - farLowerLeft->x;
    v->extent.y = farUpperLeft->y - farLowerLeft->y;
    return SUCCESS;
}

EXPORT void *qv_createCache (int32_t enableSearchIndex)
{
    QvCache *c = calloc (1, sizeof (QvCache));
    if (c != NULL) c->searchIndex = enableSearchIndex;
    return c;
}

EXPORT void qv_resetCache (QvCache *c)
{
    if (c == NULL) return;
    while (c->elements != NULL) { QvElem *e = c->elements; c->elements = e->next; free (e); }
}

EXPORT void qv_deleteCache (QvCache *c) { qv_resetCache (c); free (c); }

EXPORT void *qv_beginElement2d (QvCache *c, uint32_t elemID, void *transform, double zDepth)
{
    (void) transform;
    if (c == NULL) return NULL;
    QvElem *e = calloc (1, sizeof (QvElem));
    if (e == NULL) return NULL;
    e->id = elemID;
    e->zDepth = zDepth;
    e->next = c->elements;
    c->elements = e;
    return e;
}

EXPORT int32_t qv_endElement (QvElem *e) { if (e == NULL) return ERROR; e->ended = 1; return SUCCESS; }

EXPORT void *qv_defineMatSymb (uint32_t lineColor, uint32_t fillColor, int32_t rasterWidth, uint32_t rasterPattern)
{
    QvMatSymb *m = calloc (1, sizeof (QvMatSymb));
    if (m == NULL) return NULL;
    m->lineColor = lineColor;
    m->fillColor = fillColor;
    m->rasterWidth = rasterWidth;
    m->rasterPattern = rasterPattern;
    return m;
}

EXPORT void qv_setViewMatSymb (QvView *v, void *matSymb, uint32_t multiMatIndex) { (void) multiMatIndex; if (v != NULL) v->matSymb = matSymb; }

/* Clips: only the depth of the view's clip stack is kept. */
EXPORT void qv_defineTransClip (QvElem *e, uint32_t clipID, int32_t viewRelative, void *mtx, double zDepth, void *planes) { (void) e; (void) clipID; (void) viewRelative; (void) mtx; (void) zDepth; (void) planes; }
EXPORT void qv_defineTransClipFill (QvView *v, uint32_t clipID, int32_t viewRelative, void *mtx, double zDepth, QvElem *e) { (void) v; (void) clipID; (void) viewRelative; (void) mtx; (void) zDepth; (void) e; }
EXPORT int32_t qv_pushTransClip (QvView *v, uint32_t clipID) { (void) clipID; if (v == NULL) return ERROR; v->clipDepth++; return SUCCESS; }
EXPORT void qv_popTransClip (QvView *v) { if (v != NULL && v->clipDepth > 0) v->clipDepth--; }

static void addPrimitive (QvElem *e) { if (e != NULL) e->primitives++; }
EXPORT void qv_addLineStrip2d (QvElem *e, int32_t numPoints, DPoint2d *points) { if (numPoints > 0 && points != NULL) addPrimitive (e); }
EXPORT void qv_addShape2d (QvElem *e, int32_t numPoints, DPoint2d *points, int32_t fill) { (void) fill; if (numPoints > 0 && points != NULL) addPrimitive (e); }
EXPORT void qv_addBezier2d (QvElem *e, int32_t order, int32_t numPoles, DPoint2d *poles, double *weights, int32_t weighted) { (void) order; (void) weights; (void) weighted; if (numPoles > 0 && poles != NULL) addPrimitive (e); }
EXPORT void qv_beginComplexString (QvElem *e) { if (e != NULL) e->complexDepth++; }
EXPORT void qv_beginComplexShape (QvElem *e, int32_t fill) { (void) fill; if (e != NULL) e->complexDepth++; }
EXPORT void qv_addDisconnect (QvElem *e) { (void) e; }
EXPORT void qv_endComplex (QvElem *e) { if (e != NULL && e->complexDepth > 0) e->complexDepth--; }

/* Textures: their ids and sizes; the texels stay with the caller. */
EXPORT void qv_defineTile (uint32_t tileID, const char *name, int32_t xSize, int32_t ySize, int32_t enableAlpha, uint32_t format, const uint8_t *texels)
{
    (void) name; (void) enableAlpha; (void) format; (void) texels;
    QvTexture *t = calloc (1, sizeof (QvTexture));
    if (t == NULL) return;
    t->id = tileID;
    t->xSize = xSize;
    t->ySize = ySize;
    t->next = s_textures;
    s_textures = t;
}

EXPORT void qv_addMosaic2d (QvElem *e, int32_t numX, int32_t numY, uint32_t *textureIDs, DPoint2d *verts) { if (numX > 0 && numY > 0 && textureIDs != NULL && verts != NULL) addPrimitive (e); }

EXPORT void qv_deleteTexture (uint32_t tileID)
{
    for (QvTexture **p = &s_textures; *p != NULL; p = &(*p)->next)
        if ((*p)->id == tileID) { QvTexture *t = *p; *p = t->next; free (t); return; }
}

EXPORT void qv_assignElementToView (QvView *v, QvElem *e, int32_t viewMode) { (void) viewMode; if (v != NULL && e != NULL) v->assigned++; }

/* No drawing engine: the paint goes over the view's elements and draws nothing; ERROR without a device. */
EXPORT int32_t qv_paint (QvView *v, int32_t selectMask, void *origin, void *extent, int32_t erase)
{
    (void) selectMask; (void) origin; (void) extent; (void) erase;
    if (v == NULL || v->hdc == NULL) return ERROR;
    v->painted = v->assigned;
    return SUCCESS;
}

