/* Stand-in for the host program's plot engine: print engines, print descriptions and the CAD print handler
   (PrintCadHandler.dll). The handler's exports carry mangled names in the host; the part's dllmap points those
   names at the cadHandler_* functions here.
   A print description is a table of named print parameters (source file, model, view, area, scale...).
   A print renders each handler's description as one page of a plain-text plot into the engine's buffer:
     PLOT <copies> / PAGE <n> / <name>=<value> lines / SCALE <x> <y> / ENDPAGE / ENDPLOT
   EndPrint writes that buffer to the output file (print) or keeps it as the preview bytes (preview).
   Status: 0 success, 32768 error, 32769 aborted. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/file.h>
#include <unistd.h>

#define EXPORT __attribute__((visibility("default")))
#define SUCCESS 0
#define ERROR 32768
#define ABORTED 32769
#define MAX_PARAMS 64

typedef struct
{
    int count;
    char names[MAX_PARAMS][64];
    char values[MAX_PARAMS][1024];
} PrintDescription;

typedef struct
{
    char output[1024];
    int preview, copies, aborted, printing, pages;
    char *plot;
    size_t size, capacity;
} PrintEngine;

typedef struct
{
    PrintEngine *engine;
    PrintDescription *desc;
    double scaleX, scaleY;
    int begun, cancelled;
} CadPrintHandler;

static PrintEngine *s_globalEngine;
static int s_globalLocked;

static void append (PrintEngine *e, const char *text)
{
    size_t n = strlen (text);
    if (e->size + n + 1 > e->capacity)
        {
        e->capacity = (e->size + n + 1) * 2;
        e->plot = realloc (e->plot, e->capacity);
        }
    memcpy (e->plot + e->size, text, n + 1);
    e->size += n;
}

/* Print descriptions */
EXPORT PrintDescription *printDesc_allocate (void)
{
    return calloc (1, sizeof (PrintDescription));
}

EXPORT void printDesc_free (PrintDescription *d)
{
    free (d);
}

EXPORT int printDesc_setValue (PrintDescription *d, const char *name, const char *value)
{
    int i;
    if (!d || !name)
        return ERROR;
    for (i = 0; i < d->count && strcmp (d->names[i], name); i++)
        ;
    if (i == d->count)
        {
        if (d->count == MAX_PARAMS)
            return ERROR;
        d->count++;
        snprintf (d->names[i], sizeof d->names[i], "%s", name);
        }
    snprintf (d->values[i], sizeof d->values[i], "%s", value ? value : "");
    return SUCCESS;
}

/* Copies the value into buf; returns its length, or -1 when the description has no such parameter. */
EXPORT int printDesc_getValue (PrintDescription *d, const char *name, char *buf, int bufSize)
{
    int i;
    for (i = 0; d && name && i < d->count; i++)
        if (!strcmp (d->names[i], name))
            {
            if (buf && bufSize > 0)
                snprintf (buf, bufSize, "%s", d->values[i]);
            return (int) strlen (d->values[i]);
            }
    return -1;
}

EXPORT void printDesc_copy (PrintDescription *to, const PrintDescription *from)
{
    if (to && from)
        *to = *from;
}

/* Print engines */
EXPORT PrintEngine *plotEngine_create (void)
{
    PrintEngine *e = calloc (1, sizeof (PrintEngine));
    e->copies = 1;
    return e;
}

EXPORT void plotEngine_free (PrintEngine *e)
{
    if (!e)
        return;
    free (e->plot);
    e->plot = NULL;
    e->size = e->capacity = 0;
}

EXPORT void plotEngine_delete (PrintEngine *e)
{
    if (s_globalEngine == e)
        s_globalEngine = NULL;
    plotEngine_free (e);
    free (e);
}

EXPORT void plotEngine_setJob (PrintEngine *e, const char *output, int preview, int copies)
{
    snprintf (e->output, sizeof e->output, "%s", output ? output : "");
    e->preview = preview;
    e->copies = copies > 0 ? copies : 1;
    e->aborted = 0;
    e->pages = 0;
}

EXPORT void plotEngine_requestAbort (PrintEngine *e)
{
    if (e)
        e->aborted = 1;
}

EXPORT int plotEngine_getPlotSize (PrintEngine *e)
{
    return e ? (int) e->size : 0;
}

EXPORT int plotEngine_getPageCount (PrintEngine *e)
{
    return e ? e->pages : 0;
}

EXPORT void plotEngine_copyPlot (PrintEngine *e, unsigned char *buf, int bufSize)
{
    if (e && e->plot && buf)
        memcpy (buf, e->plot, (size_t) bufSize < e->size ? (size_t) bufSize : e->size);
}

EXPORT void plotEngine_setGlobal (PrintEngine *e)
{
    s_globalEngine = e;
}

EXPORT PrintEngine *plotEngine_getGlobal (void)
{
    return s_globalEngine;
}

EXPORT void plotEngine_setLocked (int locked)
{
    s_globalLocked = locked;
}

EXPORT int plotEngine_isLocked (void)
{
    return s_globalLocked;
}

/* Nonzero when the global engine's print was aborted. */
EXPORT int plotEngine_abortPrint (void)
{
    return s_globalEngine && s_globalEngine->aborted ? ABORTED : SUCCESS;
}

EXPORT int plotEngine_beginPrint (void)
{
    char line[64];
    PrintEngine *e = s_globalEngine;
    if (!e || e->printing)
        return ERROR;
    if (e->aborted)
        return ABORTED;
    e->size = 0;
    append (e, "");
    snprintf (line, sizeof line, "PLOT %d\n", e->copies);
    append (e, line);
    e->printing = 1;
    return SUCCESS;
}

/* Ends the plot; a print writes it to the output file, a preview keeps it for the caller. The file of an open print
   set (its plotter holds it locked, see PrintFoundation.c) gets the plot after the set's pages before it; any other
   output file is written anew. */
EXPORT int plotEngine_endPrint (void)
{
    FILE *f;
    PrintEngine *e = s_globalEngine;
    if (!e || !e->printing)
        return ERROR;
    e->printing = 0;
    if (e->aborted)
        return ABORTED;
    append (e, "ENDPLOT\n");
    if (e->preview)
        return SUCCESS;
    if (!e->output[0] || !(f = fopen (e->output, "ab")))
        return ERROR;
    if (!flock (fileno (f), LOCK_SH | LOCK_NB))
        ftruncate (fileno (f), 0);
    fwrite (e->plot, 1, e->size, f);
    fclose (f);
    return SUCCESS;
}

/* CAD print handlers */
EXPORT CadPrintHandler *cadHandler_create (PrintEngine *e, PrintDescription *d, double scaleX, double scaleY)
{
    CadPrintHandler *h;
    if (!e || !d)
        return NULL;
    h = calloc (1, sizeof (CadPrintHandler));
    h->engine = e;
    h->desc = d;
    h->scaleX = scaleX;
    h->scaleY = scaleY;
    return h;
}

EXPORT void cadHandler_delete (CadPrintHandler *h)
{
    free (h);
}

EXPORT void cadHandler_cancel (CadPrintHandler *h)
{
    if (h)
        {
        h->cancelled = 1;
        plotEngine_requestAbort (h->engine);
        }
}

/* A description needs its source file to be printed. */
EXPORT int64_t cadHandler_preDriverBeginPrint (CadPrintHandler *h)
{
    if (!h || h->cancelled)
        return ERROR;
    return printDesc_getValue (h->desc, "SourceFile", NULL, 0) > 0 ? SUCCESS : ERROR;
}

EXPORT int64_t cadHandler_postDriverBeginPrint (CadPrintHandler *h)
{
    if (!h || h->cancelled || !h->engine->printing)
        return ERROR;
    h->begun = 1;
    return SUCCESS;
}

/* Renders the print area the description names as one page of the plot. */
EXPORT int64_t cadHandler_print (CadPrintHandler *h)
{
    char line[1200];
    int i;
    PrintEngine *e;
    if (!h || !h->begun || h->cancelled)
        return ERROR;
    e = h->engine;
    if (e->aborted)
        return ABORTED;
    snprintf (line, sizeof line, "PAGE %d\n", ++e->pages);
    append (e, line);
    /* A preview's plot is read as the preview stream (command letters, each with its packed operands), so a preview
       page carries no parameter lines. */
    for (i = 0; !e->preview && i < h->desc->count; i++)
        {
        snprintf (line, sizeof line, "%s=%s\n", h->desc->names[i], h->desc->values[i]);
        append (e, line);
        }
    snprintf (line, sizeof line, "SCALE %g %g\nENDPAGE\n", h->scaleX, h->scaleY);
    append (e, line);
    return SUCCESS;
}

EXPORT int64_t cadHandler_postDriverEndPrint (CadPrintHandler *h)
{
    return h && h->begun && !h->engine->printing ? SUCCESS : ERROR;
}

EXPORT int64_t cadHandler_printComplete (CadPrintHandler *h)
{
    if (!h)
        return ERROR;
    h->begun = 0;
    return h->cancelled ? ABORTED : SUCCESS;
}
