/* Stand-in for the shell's path library (shlwapi.dll): the path functions the parts call. */
#include <string.h>

#define EXPORT __attribute__ ((visibility ("default")))

/* Fits path into cchMax characters (terminator included): a longer path keeps its start and its file name with
   "..." between them; a file name too long by itself is cut and ends in "...". */
EXPORT int PathCompactPathEx (char *out, const char *path, unsigned int cchMax, unsigned int flags)
{
    size_t length, max, nameLength, headLength;
    const char *name;
    if (out == NULL || path == NULL || cchMax == 0) return 0;
    length = strlen (path);
    max = cchMax - 1;
    if (length <= max) { memcpy (out, path, length + 1); return 1; }
    name = path + length;
    while (name > path && name[-1] != '/' && name[-1] != '\\') name--;
    if (name > path) name--;                      /* keep the separator before the name */
    nameLength = strlen (name);
    if (nameLength + 3 > max)
    {
        size_t keep = max > 3 ? max - 3 : 0;
        memcpy (out, name, keep);
        memcpy (out + keep, "...", max - keep);
        out[max] = '\0';
        return 1;
    }
    headLength = max - 3 - nameLength;
    memcpy (out, path, headLength);
    memcpy (out + headLength, "...", 3);
    memcpy (out + headLength + 3, name, nameLength + 1);
    return 1;
}
