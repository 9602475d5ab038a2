/* Stand-in for printprep.dll, the print preparation add-in's interop library: each printprepApi_* function calls the
   managed function the add-in registers when it loads (printprepApi_register). Before that there is no frame
   configuration: counts are 0, keys stay unwritten, formats are empty, saving fails (32768). */
#include <stdint.h>
#include <stddef.h>

#define EXPORT __attribute__((visibility("default")))
#define ERROR 32768

typedef struct
{
    uint16_t *(*getScaleFormat) (void);
    void (*setScaleFormat) (const uint16_t *format);
    uint16_t *(*getCoordFormat) (void);
    void (*setCoordFormat) (const uint16_t *format);
    uint16_t *(*getRotationFormat) (void);
    void (*setRotationFormat) (const uint16_t *format);
    void (*getAreaKeyFromName) (int *key, const uint16_t *name);
    void (*getAreaKeyAtIndex) (int *key, int index);
    void (*getAreaInfo) (int *mode, double *scale, void *center, void *delta, double *rotation, int *view, intptr_t *modelRef, int areaKey);
    int (*getAreaCount) (void);
    int (*getTextCount) (void);
    int (*getArrowCount) (void);
    int (*savePdf) (const char *fileName, int display);
} Functions;

static Functions s_functions;

EXPORT void printprepApi_register (const Functions *functions) { s_functions = *functions; }

EXPORT uint16_t *printprepApi_getScaleFormat (void) { return s_functions.getScaleFormat ? s_functions.getScaleFormat () : NULL; }
EXPORT void printprepApi_setScaleFormat (const uint16_t *format) { if (s_functions.setScaleFormat) s_functions.setScaleFormat (format); }
EXPORT uint16_t *printprepApi_getCoordFormat (void) { return s_functions.getCoordFormat ? s_functions.getCoordFormat () : NULL; }
EXPORT void printprepApi_setCoordFormat (const uint16_t *format) { if (s_functions.setCoordFormat) s_functions.setCoordFormat (format); }
EXPORT uint16_t *printprepApi_getRotationFormat (void) { return s_functions.getRotationFormat ? s_functions.getRotationFormat () : NULL; }
EXPORT void printprepApi_setRotationFormat (const uint16_t *format) { if (s_functions.setRotationFormat) s_functions.setRotationFormat (format); }
EXPORT void printprepApi_getAreaKeyFromName (int *key, const uint16_t *name) { if (s_functions.getAreaKeyFromName) s_functions.getAreaKeyFromName (key, name); }
EXPORT void printprepApi_getAreaKeyAtIndex (int *key, int index) { if (s_functions.getAreaKeyAtIndex) s_functions.getAreaKeyAtIndex (key, index); }
EXPORT void printprepApi_getAreaInfo (int *mode, double *scale, void *center, void *delta, double *rotation, int *view, intptr_t *modelRef, int areaKey)
{
    if (s_functions.getAreaInfo) s_functions.getAreaInfo (mode, scale, center, delta, rotation, view, modelRef, areaKey);
}
EXPORT int printprepApi_getAreaCount (void) { return s_functions.getAreaCount ? s_functions.getAreaCount () : 0; }
EXPORT int printprepApi_getTextCount (void) { return s_functions.getTextCount ? s_functions.getTextCount () : 0; }
EXPORT int printprepApi_getArrowCount (void) { return s_functions.getArrowCount ? s_functions.getArrowCount () : 0; }
EXPORT int printprepApi_savePdf (const char *fileName, int display) { return s_functions.savePdf ? s_functions.savePdf (fileName, display) : ERROR; }
