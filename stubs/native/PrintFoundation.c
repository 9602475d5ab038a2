/* Stand-in for the plot engine behind the print foundation's glue (Bentley.MicroStation.PrintFoundation.dll): a plotter
   is read from a .pltcfg file (the printer configuration instance as XML: its Driver, DefaultExtension, each form with
   its Size, Margins, Units and IsDefault, and each paper source) or made for a driver type; print sets open and close
   the output file. Strings the managed side marks Unicode arrive as UTF-16. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/file.h>

#define EXPORT __attribute__ ((visibility ("default")))
#define SUCCESS 0
#define ERROR 32768


typedef uint16_t wchar16;

typedef struct
{
    char name[1024];
    char extension[256];
    char forms[4096];        /* form names, one a line */
    double formSizes[32][6]; /* each form's size, printable offset and printable size, in millimeters */
    int formDefault[32];
    int formCount;
    char sources[1024];      /* paper sources, one a line */
    char prncfgHfs[1024];
    int driver, destination, autoOpen;
    unsigned char *devmode, *devnames;
    int devmodeSize, devnamesSize;
    FILE *output;
} Plotter;

/* PrinterDriver values of the print API */
static const struct { const char *name; int value; const char *extension; } s_drivers[] =
{
    { "CALS", 0, "cal" }, { "DPR", 1, "dpr" }, { "HPGL", 2, "000" }, { "HPGL2", 3, "000" }, { "LORIP", 6, "rle" },
    { "PDF", 8, "pdf" }, { "PostScript", 12, "ps" }, { "SystemPrinter", 14, "" }, { "TIFF", 15, "tif" },
};

static void narrow (const wchar16 *in, char *out, size_t size)
{
    size_t i = 0;
    for (; in != NULL && in[i] != 0 && i + 1 < size; i++) out[i] = in[i] < 128 ? (char) in[i] : '?';
    out[i] = 0;
}

static void widen (const char *in, wchar16 *out, int size)
{
    int i = 0;
    for (; in[i] != 0 && i + 1 < size; i++) out[i] = (unsigned char) in[i];
    if (size > 0) out[i] = 0;
}

static void setDriver (Plotter *p, const char *driverName)
{
    p->driver = 16; /* Unknown */
    for (size_t i = 0; i < sizeof s_drivers / sizeof s_drivers[0]; i++)
        if (strcasecmp (driverName, s_drivers[i].name) == 0)
        {
            p->driver = s_drivers[i].value;
            snprintf (p->extension, sizeof p->extension, "%s", s_drivers[i].extension);
        }
}

/* Each text of element <tag> after *from, appended one a line; returns how many were found. */
static int collect (const char *xml, const char *tag, char *out, size_t size)
{
    char open[64], close[64];
    int count = 0;
    snprintf (open, sizeof open, "<%s>", tag);
    snprintf (close, sizeof close, "</%s>", tag);
    out[0] = 0;
    for (const char *s = strstr (xml, open); s != NULL; s = strstr (s, open))
    {
        s += strlen (open);
        const char *e = strstr (s, close);
        if (e == NULL) break;
        size_t used = strlen (out), len = (size_t) (e - s);
        if (used + len + 2 < size)
        {
            memcpy (out + used, s, len);
            out[used + len] = '\n';
            out[used + len + 1] = 0;
        }
        count++;
        s = e;
    }
    return count;
}

/* The standard paper sizes, in millimeters. */
static const struct { const char *name; double x, y; } s_paperSizes[] =
{
    { "ANSI A", 215.9, 279.4 }, { "Letter", 215.9, 279.4 }, { "ANSI B", 279.4, 431.8 },
    { "ISO A4", 210, 297 }, { "A4", 210, 297 }, { "ISO A3", 297, 420 }, { "A3", 297, 420 },
};

/* The number in <tag> between from and end; the default when there is none. */
static double number (const char *from, const char *end, const char *tag, double defaultValue)
{
    char open[64];
    snprintf (open, sizeof open, "<%s>", tag);
    const char *s = strstr (from, open);
    return s != NULL && s < end ? atof (s + strlen (open)) : defaultValue;
}

/* Millimeters per form unit (Units of the print API: 0 cm, 4 dm, 7 ft, 9 in, 12 m, 15 mils, 18 points, 19 tenths of a
   millimeter; millimeters otherwise). */
static double millimetersPer (int units)
{
    switch (units)
    {
        case 0: return 10; case 4: return 100; case 7: return 304.8; case 9: return 25.4;
        case 12: return 1000; case 15: return 0.0254; case 18: return 25.4 / 72; case 19: return 0.1;
        default: return 1;
    }
}

/* Adds a form of that size (millimeters; a standard size when none is given) less its margins (left, bottom, right,
   top). */
static void addForm (Plotter *p, const char *name, double x, double y, const double margins[4], int isDefault)
{
    if (p->formCount == 32) return;
    for (size_t i = 0; x <= 0 && i < sizeof s_paperSizes / sizeof s_paperSizes[0]; i++)
        if (strcasecmp (name, s_paperSizes[i].name) == 0) { x = s_paperSizes[i].x; y = s_paperSizes[i].y; }
    double *size = p->formSizes[p->formCount];
    size[0] = x > 0 ? x : 0; size[1] = y > 0 ? y : 0;
    size[2] = margins[0]; size[3] = margins[1];
    size[4] = size[0] - margins[0] - margins[2]; size[5] = size[1] - margins[1] - margins[3];
    p->formDefault[p->formCount++] = isDefault;
    size_t used = strlen (p->forms);
    snprintf (p->forms + used, sizeof p->forms - used, "%s\n", name);
}

/* The forms of a driver type: standard sizes, no margins. */
static void standardForms (Plotter *p, const char *names)
{
    static const double noMargins[4];
    char name[256];
    for (const char *s = names; *s != 0; s += strcspn (s, "\n") + 1)
    {
        snprintf (name, sizeof name, "%.*s", (int) strcspn (s, "\n"), s);
        addForm (p, name, 0, 0, noMargins, 0);
    }
}

/* Each <Form> of the configuration: its FormName (else its DisplayName), Size X and Y and Margins in its Units,
   IsDefault. A configuration that names no forms has its driver's. */
static void readForms (Plotter *p, const char *xml)
{
    char name[256];
    for (const char *s = strstr (xml, "<Form>"); s != NULL; s = strstr (s, "<Form>"))
    {
        const char *e = strstr (s, "</Form>"), *n = strstr (s, "<FormName>"), *d = strstr (s, "<DisplayName>");
        if (e == NULL) break;
        name[0] = 0;
        if (n != NULL && n < e) snprintf (name, sizeof name, "%.*s", (int) strcspn (n + 10, "<"), n + 10);
        else if (d != NULL && d < e) snprintf (name, sizeof name, "%.*s", (int) strcspn (d + 13, "<"), d + 13);
        const char *size = strstr (s, "<Size>"), *margins = strstr (s, "<Margins>"), *isDefault = strstr (s, "<IsDefault>");
        double mm = millimetersPer ((int) number (s, e, "Units", 14));
        double x = size != NULL && size < e ? number (size, e, "X", 0) * mm : 0, y = size != NULL && size < e ? number (size, e, "Y", 0) * mm : 0;
        double m[4] = { 0, 0, 0, 0 };
        if (margins != NULL && margins < e)
        {
            m[0] = number (margins, e, "Left", 0) * mm; m[1] = number (margins, e, "Bottom", 0) * mm;
            m[2] = number (margins, e, "Right", 0) * mm; m[3] = number (margins, e, "Top", 0) * mm;
        }
        if (name[0] != 0) addForm (p, name, x, y, m, isDefault != NULL && isDefault < e && strncasecmp (isDefault + 11, "true", 4) == 0);
        s = e;
    }
    if (p->formCount == 0) standardForms (p, "ANSI A\nANSI B\nISO A4\nISO A3\n");
}

static Plotter *newPlotter (void)
{
    return calloc (1, sizeof (Plotter));
}

EXPORT Plotter *mdlPlot_createPlotterFromFile (const wchar16 *prncfgHfs, void *devmode, void *devnames)
{
    char hfs[1024], value[4096];
    narrow (prncfgHfs, hfs, sizeof hfs);
    FILE *f = fopen (hfs, "rb");
    if (f == NULL) return NULL;
    char *xml = calloc (1, 1 << 20);
    fread (xml, 1, (1 << 20) - 1, f);
    fclose (f);

    Plotter *p = NULL;
    if (collect (xml, "Driver", value, sizeof value) > 0 && (p = newPlotter ()) != NULL)
    {
        value[strcspn (value, "\n")] = 0;
        setDriver (p, value);
        snprintf (p->prncfgHfs, sizeof p->prncfgHfs, "%s", hfs);
        const char *base = strrchr (hfs, '/');
        snprintf (p->name, sizeof p->name, "%s", base != NULL ? base + 1 : hfs);
        char *dot = strrchr (p->name, '.');
        if (dot != NULL) *dot = 0;
        if (collect (xml, "DefaultExtension", value, sizeof value) > 0)
        {
            value[strcspn (value, "\n")] = 0;
            snprintf (p->extension, sizeof p->extension, "%s", value);
        }
        readForms (p, xml);
        collect (xml, "PaperSource", p->sources, sizeof p->sources);
    }
    free (xml);
    return p;
}

/* PrinterDriverConfigurationType: 0 and 5 the system printer; the file types a PDF file printer. */
EXPORT Plotter *mdlPlot_createPlotterFromType (int type, void *devmode, void *devnames)
{
    if (type == 1) return NULL; /* Unspecified */
    Plotter *p = newPlotter ();
    if (p == NULL) return NULL;
    int system = type == 0 || type == 5 || type == 10 || type == 11;
    setDriver (p, system ? "SystemPrinter" : "PDF");
    snprintf (p->name, sizeof p->name, "%s", system ? "Default system printer" : "Default print file");
    standardForms (p, system ? "Letter\nA4\n" : "ANSI A\nANSI B\nISO A4\nISO A3\n");
    snprintf (p->sources, sizeof p->sources, "%s", system ? "Automatically Select\n" : "");
    p->destination = system ? 0 : 1;
    return p;
}

EXPORT int mdlPlot_plotterGetString (Plotter *p, int item, wchar16 *value, int size)
{
    const char *s = item == 0 ? p->name : item == 1 ? p->extension : item == 2 ? p->forms : item == 3 ? p->sources : item == 4 ? p->prncfgHfs : NULL;
    if (s == NULL) return ERROR;
    widen (s, value, size);
    return SUCCESS;
}

EXPORT int mdlPlot_plotterSetString (Plotter *p, int item, const wchar16 *value)
{
    if (item != 0) return ERROR;
    narrow (value, p->name, sizeof p->name);
    return SUCCESS;
}

EXPORT int mdlPlot_plotterGetInt (Plotter *p, int item)
{
    return item == 0 ? p->driver : item == 1 ? p->destination : item == 2 ? p->autoOpen : 0;
}

EXPORT int mdlPlot_plotterSetInt (Plotter *p, int item, int value)
{
    if (item == 1) p->destination = value;
    else if (item == 2) p->autoOpen = value;
    else return ERROR;
    return SUCCESS;
}

/* which 0: devmode, 1: devnames. With no buffer, the size. */
EXPORT int mdlPlot_plotterGetDeviceInfo (Plotter *p, int which, unsigned char *buffer, int size)
{
    unsigned char *data = which == 0 ? p->devmode : p->devnames;
    int dataSize = which == 0 ? p->devmodeSize : p->devnamesSize;
    if (buffer != NULL) memcpy (buffer, data, size < dataSize ? size : dataSize);
    return dataSize;
}

/* The devmode and devnames blocks start with their size (a 32-bit int), as the global blocks the glue passes. */
EXPORT int mdlPlot_plotterSetDeviceInfo (Plotter *p, unsigned char *devmode, unsigned char *devnames)
{
    if (p->driver != 14) return ERROR; /* only a system printer has device settings */
    if (devmode != NULL) { int n = *(int *) devmode; free (p->devmode); p->devmode = malloc (n); memcpy (p->devmode, devmode, n); p->devmodeSize = n; }
    if (devnames != NULL) { int n = *(int *) devnames; free (p->devnames); p->devnames = malloc (n); memcpy (p->devnames, devnames, n); p->devnamesSize = n; }
    return SUCCESS;
}

/* A print set writes one output file; a system printer prints to no file. The set holds its file locked while it is
   open: the plot engine (PrintCadHandler.c, in this process or a print worker's) adds each definition's plot after it. */
EXPORT int mdlPlot_beginPrintSet (Plotter *p, const wchar16 *outputHfs)
{
    char hfs[1024];
    if (p->driver == 14) return SUCCESS;
    narrow (outputHfs, hfs, sizeof hfs);
    if (p->output != NULL) return ERROR;
    if ((p->output = fopen (hfs, "wb")) == NULL) return ERROR;
    flock (fileno (p->output), LOCK_EX);
    fprintf (p->output, p->driver == 8 ? "%%PDF-1.4\n%% print set of %s\n" : "print set of %s\n", p->name);
    fflush (p->output);
    return SUCCESS;
}

EXPORT int mdlPlot_endPrintSet (Plotter *p, int isSuccess)
{
    if (p->output == NULL) return p->driver == 14 ? SUCCESS : ERROR;
    fseek (p->output, 0, SEEK_END);
    if (p->driver == 8) fprintf (p->output, "%%%%EOF\n");
    fclose (p->output);
    p->output = NULL;
    return isSuccess ? SUCCESS : ERROR;
}

/* Forms: the plotter form record holds, in millimeters, the form's size at 0, its printable offset at 16 and its
   printable size at 32; at 48 whether it is the configuration's default form. */
EXPORT void *mdlPlot_allocatePlotterForm (int flags)
{
    return calloc (1, 256);
}

EXPORT void mdlPlot_freePlotterForm (void *form)
{
    free (form);
}

/* Fills the form record with the plotter's form of that index. */
EXPORT int mdlPlot_plotterGetForm (Plotter *p, int index, unsigned char *form)
{
    if (p == NULL || form == NULL || index < 0 || index >= p->formCount) return ERROR;
    memcpy (form, p->formSizes[index], sizeof p->formSizes[index]);
    memcpy (form + 48, &p->formDefault[index], sizeof (int));
    return SUCCESS;
}

/* Forms are identical when their records (size, tiling, printable area) match. */
EXPORT int CopyPlotterFormSettings (const void *form1, const void *form2, int orientation, int comparePrintableArea)
{
    return form1 != NULL && form2 != NULL && memcmp (form1, form2, comparePrintableArea ? 256 : 128) == 0;
}

/* Features: each start is counted; the feature type is its index. */
static int s_featureCount;
EXPORT int mdlPlot_startFeature (const wchar16 *name) { return name == NULL ? -1 : s_featureCount++; }
EXPORT void mdlPlot_endFeature (int featureType) { }

/* No document management system is connected to this session. */
EXPORT int mdlPlot_isPWIntegratedSession (void) { return getenv ("PW_INTEGRATED_SESSION") != NULL; }

/* Publishing to the connected service needs its sign-in, which this process does not have. */
EXPORT int IsPlotEnabled (int outputErrorMsg)
{
    if (outputErrorMsg) fprintf (stderr, "Print: publishing is not available: not signed in\n");
    return 0;
}

static unsigned char s_preferences[256];
EXPORT void *mdlPlot_getPreferences (void) { return s_preferences; }

EXPORT void mdlPlot_DBERRVW (const wchar16 *text, int flags) { char s[2048]; narrow (text, s, sizeof s); fprintf (stderr, "Print error: %s\n", s); }
EXPORT void mdlPlot_DBMSGVW (const wchar16 *text, int flags) { char s[2048]; narrow (text, s, sizeof s); printf ("Print: %s\n", s); }

/* The plot engine keeps the configuration instance it was given, as XML. */
EXPORT int mdlPlot_applyPrinterConfigXml (void *prnCfg, const wchar16 *xml)
{
    if (prnCfg == NULL || xml == NULL) return ERROR;
    size_t n = 0;
    while (xml[n] != 0) n++;
    char *copy = malloc (n + 1);
    narrow (xml, copy, n + 1);
    free (*(char **) prnCfg);
    *(char **) prnCfg = copy;
    return SUCCESS;
}

/* Monikers: names are the moniker's file name unless PLT_FORCE_NAMES asks for the moniker string itself. */
EXPORT int PlotBaseMoniker_ForceNames (void) { return getenv ("PLT_FORCE_NAMES") != NULL; }
EXPORT void PlotBaseMoniker_GetDisplayNameFromMonikerString (const char *moniker, char *displayName, int numChars)
{
    if (numChars <= 0) return;
    snprintf (displayName, numChars, "%s", moniker != NULL ? moniker : "");
}

/* The paper units a new form starts in: millimeters (the value of Units.Millimeters in the print API stand-in). */
EXPORT int mdlPlot_getDefaultOSUnits (void) { return 14; }

/* The first folder of a ";"-separated search path variable; empty when unset. */
static void firstDirOf (const char *variable, char *firstDir, int numChars)
{
    const char *path = getenv (variable);
    const char *end;
    if (numChars <= 0) return;
    if (path == NULL) path = "";
    end = strchr (path, ';');
    snprintf (firstDir, numChars, "%.*s", (int) (end != NULL ? end - path : (long) strlen (path)), path);
}

/* The first folder of the printer configuration search path MS_PLTCFG_PATH. The caller's StringBuilder is marshalled
   CharSet.Auto, which Mono passes as UTF-8. */
EXPORT void mdlPlot_getMsPltcfgPathFirstDir (char *firstDir, int numChars) { firstDirOf ("MS_PLTCFG_PATH", firstDir, numChars); }
EXPORT void mdlPlot_getMsPrintDefPathFirstDir (char *firstDir, int numChars) { firstDirOf ("MS_PRINTDEF_PATH", firstDir, numChars); }
EXPORT void mdlPlot_getMsPentableFirstDir (char *firstDir, int numChars) { firstDirOf ("MS_PENTABLE", firstDir, numChars); }
EXPORT void mdlPlot_getMsDesignScriptPathFirstDir (char *firstDir, int numChars) { firstDirOf ("MS_DESIGNSCRIPT", firstDir, numChars); }
EXPORT void mdlPlot_getMsDefFirstDir (char *firstDir, int numChars) { firstDirOf ("MS_DEF", firstDir, numChars); }

static int hasExtension (const char *hfs, const char *extension)
{
    const char *dot = hfs != NULL ? strrchr (hfs, '.') : NULL;
    return dot != NULL && strcasecmp (dot + 1, extension) == 0;
}

/* The first bytes of the file (at most size-1), text-terminated; 0 when it cannot be read. */
static size_t readHead (const char *hfs, char *head, size_t size)
{
    FILE *f = fopen (hfs, "rb");
    size_t n;
    if (f == NULL) return 0;
    n = fread (head, 1, size - 1, f);
    fclose (f);
    head[n] = 0;
    return n;
}

/* A printer configuration file: a .pltcfg file that names its driver (its first bytes kept in s_pltcfgHead). */
static char s_pltcfgHead[1 << 16];
EXPORT int mdlPlot_isPltcfgFile (const char *fileHfs)
{
    return hasExtension (fileHfs, "pltcfg") && readHead (fileHfs, s_pltcfgHead, sizeof s_pltcfgHead) > 0 && strstr (s_pltcfgHead, "<Driver>") != NULL;
}

/* A printer configuration file whose driver is the system printer. */
EXPORT int mdlPlot_isSystemPrinterConfigurationFile (const char *fileHfs)
{
    return mdlPlot_isPltcfgFile (fileHfs) && strstr (s_pltcfgHead, "<Driver>SystemPrinter</Driver>") != NULL;
}

/* A print set file: a .pset file holding a package (a zip archive, "PK" first). */
EXPORT int mdlPlot_isPsetFile (const char *fileHfs)
{
    char head[4];
    return hasExtension (fileHfs, "pset") && readHead (fileHfs, head, sizeof head) >= 2 && head[0] == 'P' && head[1] == 'K';
}

/* A batch print job file: an existing .job file. */
EXPORT int mdlPlot_isJobFile (const char *fileHfs)
{
    FILE *f;
    if (!hasExtension (fileHfs, "job") || (f = fopen (fileHfs, "rb")) == NULL) return 0;
    fclose (f);
    return 1;
}

/* The printer configuration file of that name: the name itself when it is a file, else the first folder of
   MS_PLTCFG_PATH holding it (".pltcfg" added to a name without extension). 0: found, 1: not found. */
EXPORT int mdlPlot_findPrinterConfigurationFile (const char *fileLfs, char *fileHfs, int numChars, int silent)
{
    char name[1024], candidate[2048];
    const char *path = getenv ("MS_PLTCFG_PATH");
    FILE *f;
    if (fileLfs == NULL || numChars <= 0) return 1;
    snprintf (name, sizeof name, "%s%s", fileLfs, strrchr (fileLfs, '.') != NULL && strrchr (fileLfs, '.') > strrchr (fileLfs, '/') ? "" : ".pltcfg");
    if ((f = fopen (name, "rb")) != NULL)
    {
        fclose (f);
        snprintf (fileHfs, numChars, "%s", name);
        return 0;
    }
    while (path != NULL && *path != 0 && name[0] != '/')
    {
        const char *end = strchr (path, ';');
        int len = (int) (end != NULL ? end - path : (long) strlen (path));
        snprintf (candidate, sizeof candidate, "%.*s%s%s", len, path, len > 0 && path[len - 1] == '/' ? "" : "/", name);
        if ((f = fopen (candidate, "rb")) != NULL)
        {
            fclose (f);
            snprintf (fileHfs, numChars, "%s", candidate);
            return 0;
        }
        path = end != NULL ? end + 1 : NULL;
    }
    return 1;
}
