/* Stand-in for the legacy topographic engine that reads the old program's files (.pnt, .geo, .cad,
 * .irr, .pol, .stq, .sec, .dso, .grd) into its own memory for the converters of part 037.
 * Those file formats are not in the project, so this engine reads none of them: every load
 * reports "not read" (NULL), and the converters answer Succeed = false. */
#include <stddef.h>
#include <stdint.h>

void *TgEngine_Load(const uint16_t *fileName, int kind)
{
    (void)fileName;
    (void)kind;
    return NULL;
}

void TgEngine_Free(void *document)
{
    (void)document;
}
