/* Stand-in for the host's word-processor library (wordlib) that part 095 calls: a picked symbol is inserted into
   the stand-in's text buffer; resource and SHX fonts are not converted (the stand-in has none). */
#include <stdint.h>

#define EXPORT __attribute__ ((visibility ("default")))

static uint16_t s_text[1024];
static int s_length;

EXPORT void wordlib_symbolSelectorInsertText (uint16_t charPoint)
{
    if (s_length < 1023)
        s_text[s_length++] = charPoint;
    s_text[s_length] = 0;
}

EXPORT void wordlib_symbolSelectorSynchFavoriteFile (void) { }

EXPORT int wordlib_convertRSCSHXFont (const char *fontName) { return 0; }

/* The text inserted so far (UTF-16), for the stand-in's callers. */
EXPORT const uint16_t *standin_insertedText (void) { return s_text; }
