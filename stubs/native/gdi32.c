/* Stand-in for the Windows GDI font calls part 095 makes (gdi32). Under Mono a Graphics' device context and a
   Font's HFONT are the GDI+ objects themselves; the selected font's tables are read from the file fontconfig
   matches to its family. */
#include <dlfcn.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#define EXPORT __attribute__ ((visibility ("default")))
#define GDI_ERROR 0xFFFFFFFFu
#define SLOTS 16

static void *s_dc[SLOTS], *s_font[SLOTS];

EXPORT void *SelectObject (void *hdc, void *object)
{
    int i, free = -1;
    for (i = 0; i < SLOTS; i++)
    {
        if (s_dc[i] == hdc)
        {
            void *old = s_font[i];
            s_font[i] = object;
            return old;
        }
        if (s_dc[i] == NULL && free < 0)
            free = i;
    }
    if (free >= 0)
    {
        s_dc[free] = hdc;
        s_font[free] = object;
    }
    return NULL;
}

EXPORT int DeleteObject (void *object)
{
    int i;
    for (i = 0; i < SLOTS; i++)
        if (s_font[i] == object)
            s_dc[i] = s_font[i] = NULL;
    return 1;
}

EXPORT int RemoveFontResourceEx (const char *fileName, uint32_t flags, void *reserved)
{
    return fileName != NULL && access (fileName, F_OK) == 0;
}

/* The font file of the GDI+ font selected into hdc: its family name, matched by fontconfig. */
static int fontFile (void *hdc, char *path, size_t size)
{
    void *font = NULL, *family = NULL, *gdiplus, *fc, *pattern, *match;
    uint16_t name[32];
    char utf8[128];
    unsigned char *file = NULL;
    int i, n = 0, result, found = 0;
    for (i = 0; i < SLOTS; i++)
        if (s_dc[i] == hdc && hdc != NULL)
            font = s_font[i];
    gdiplus = dlopen ("libgdiplus.so.0", RTLD_LAZY);
    fc = dlopen ("libfontconfig.so.1", RTLD_LAZY);
    if (font == NULL || gdiplus == NULL || fc == NULL)
        return 0;
    int (*getFamily) (void *, void **) = (int (*) (void *, void **)) dlsym (gdiplus, "GdipGetFamily");
    int (*getName) (void *, uint16_t *, int) = (int (*) (void *, uint16_t *, int)) dlsym (gdiplus, "GdipGetFamilyName");
    if (getFamily == NULL || getName == NULL || getFamily (font, &family) != 0 || getName (family, name, 0) != 0)
        return 0;
    for (i = 0; i < 32 && name[i] != 0 && n < (int) sizeof utf8 - 4; i++)
    {
        if (name[i] < 0x80)
            utf8[n++] = (char) name[i];
        else if (name[i] < 0x800)
        {
            utf8[n++] = (char) (0xC0 | (name[i] >> 6));
            utf8[n++] = (char) (0x80 | (name[i] & 0x3F));
        }
        else
        {
            utf8[n++] = (char) (0xE0 | (name[i] >> 12));
            utf8[n++] = (char) (0x80 | ((name[i] >> 6) & 0x3F));
            utf8[n++] = (char) (0x80 | (name[i] & 0x3F));
        }
    }
    utf8[n] = '\0';
    void *(*create) (void) = (void *(*) (void)) dlsym (fc, "FcPatternCreate");
    int (*addString) (void *, const char *, const char *) = (int (*) (void *, const char *, const char *)) dlsym (fc, "FcPatternAddString");
    int (*substitute) (void *, void *, int) = (int (*) (void *, void *, int)) dlsym (fc, "FcConfigSubstitute");
    void (*defaults) (void *) = (void (*) (void *)) dlsym (fc, "FcDefaultSubstitute");
    void *(*fontMatch) (void *, void *, int *) = (void *(*) (void *, void *, int *)) dlsym (fc, "FcFontMatch");
    int (*getString) (void *, const char *, int, unsigned char **) = (int (*) (void *, const char *, int, unsigned char **)) dlsym (fc, "FcPatternGetString");
    void (*destroy) (void *) = (void (*) (void *)) dlsym (fc, "FcPatternDestroy");
    pattern = create ();
    addString (pattern, "family", utf8);
    substitute (NULL, pattern, 0);
    defaults (pattern);
    match = fontMatch (NULL, pattern, &result);
    if (match != NULL && getString (match, "file", 0, &file) == 0)
    {
        snprintf (path, size, "%s", (const char *) file);
        found = 1;
    }
    if (match != NULL)
        destroy (match);
    destroy (pattern);
    return found;
}

static uint32_t be32 (const unsigned char *p) { return ((uint32_t) p[0] << 24) | ((uint32_t) p[1] << 16) | ((uint32_t) p[2] << 8) | p[3]; }
static uint16_t be16 (const unsigned char *p) { return (uint16_t) ((p[0] << 8) | p[1]); }

/* The whole font file, or NULL. */
static unsigned char *readFont (void *hdc, long *length)
{
    char path[1024];
    unsigned char *data;
    FILE *f;
    if (!fontFile (hdc, path, sizeof path) || (f = fopen (path, "rb")) == NULL)
        return NULL;
    fseek (f, 0, SEEK_END);
    *length = ftell (f);
    fseek (f, 0, SEEK_SET);
    data = malloc ((size_t) *length);
    if (data != NULL && fread (data, 1, (size_t) *length, f) != (size_t) *length)
    {
        free (data);
        data = NULL;
    }
    fclose (f);
    return data;
}

/* Table tag as GDI takes it (first character in the low byte); 0 is the whole file. */
static const unsigned char *findTable (const unsigned char *data, long length, uint32_t tag, uint32_t *size)
{
    int i, count = length >= 12 ? be16 (data + 4) : 0;
    if (tag == 0)
    {
        *size = (uint32_t) length;
        return data;
    }
    for (i = 0; i < count && 12 + 16 * (i + 1) <= length; i++)
    {
        const unsigned char *record = data + 12 + 16 * i;
        uint32_t recordTag = record[0] | (record[1] << 8) | (record[2] << 16) | ((uint32_t) record[3] << 24);
        uint32_t offset = be32 (record + 8);
        *size = be32 (record + 12);
        if (recordTag == tag && offset + *size <= (uint32_t) length)
            return data + offset;
    }
    return NULL;
}

EXPORT uint32_t GetFontData (void *hdc, uint32_t table, uint32_t offset, void *buffer, uint32_t size)
{
    long length;
    uint32_t tableSize, copied;
    unsigned char *data = readFont (hdc, &length);
    const unsigned char *start = data != NULL ? findTable (data, length, table, &tableSize) : NULL;
    if (start == NULL || offset > tableSize)
    {
        free (data);
        return GDI_ERROR;
    }
    copied = tableSize - offset;
    if (buffer != NULL && size != 0)
    {
        if (size < copied)
            copied = size;
        memcpy (buffer, start + offset, copied);
    }
    free (data);
    return copied;
}

/* GLYPHSET of the font's Unicode cmap (format 4): runs of characters that map to a glyph. */
EXPORT uint32_t GetFontUnicodeRanges (void *hdc, void *glyphSet)
{
    long length;
    uint32_t cmapSize, ranges = 0, glyphs = 0;
    unsigned char *data = readFont (hdc, &length);
    const unsigned char *cmap = data != NULL ? findTable (data, length, 'c' | ('m' << 8) | ('a' << 16) | ((uint32_t) 'p' << 24), &cmapSize) : NULL;
    const unsigned char *sub = NULL;
    int i, segments, run = -1, c;
    for (i = 0; cmap != NULL && i < be16 (cmap + 2); i++)
    {
        const unsigned char *record = cmap + 4 + 8 * i;
        int platform = be16 (record), encoding = be16 (record + 2);
        if ((platform == 3 && encoding == 1) || platform == 0)
            if (be16 (cmap + be32 (record + 4)) == 4)
                sub = cmap + be32 (record + 4);
    }
    if (sub == NULL)
    {
        free (data);
        return 0;
    }
    segments = be16 (sub + 6) / 2;
    for (i = 0; i < segments; i++)
    {
        const unsigned char *ends = sub + 14, *starts = ends + 2 * segments + 2, *deltas = starts + 2 * segments;
        const unsigned char *rangeOffsets = deltas + 2 * segments;
        int start = be16 (starts + 2 * i), end = be16 (ends + 2 * i), delta = be16 (deltas + 2 * i);
        int rangeOffset = be16 (rangeOffsets + 2 * i);
        for (c = start; c <= end && c < 0xFFFF; c++)
        {
            int glyph = rangeOffset == 0 ? (c + delta) & 0xFFFF
                : be16 (rangeOffsets + 2 * i + rangeOffset + 2 * (c - start));
            if (glyph != 0 && rangeOffset != 0)
                glyph = (glyph + delta) & 0xFFFF;
            if (glyph != 0)
            {
                if (run < 0 || c != run)
                {
                    if (glyphSet != NULL)
                        *(uint32_t *) ((char *) glyphSet + 16 + 4 * ranges) = (uint32_t) c;
                    ranges++;
                }
                if (glyphSet != NULL)
                    *(uint32_t *) ((char *) glyphSet + 16 + 4 * (ranges - 1)) += 1u << 16;
                glyphs++;
                run = c + 1;
            }
        }
    }
    free (data);
    if (glyphSet != NULL)
    {
        uint32_t *header = glyphSet;
        header[0] = 16 + 4 * ranges;
        header[1] = 0;
        header[2] = glyphs;
        header[3] = ranges;
    }
    return 16 + 4 * ranges;
}
