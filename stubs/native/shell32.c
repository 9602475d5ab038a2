/* Stand-in for the shell32.dll icon functions: there is no shell here, so a file has no icon (SHGetFileInfo fails)
   and an indexed shell icon is a blank 16x16 one. An icon handle under Mono's System.Drawing is a GDI+ bitmap, so
   the blank icon is made by libgdiplus. */
#include <dlfcn.h>
#include <stdint.h>
#include <stddef.h>

#define PixelFormat32bppARGB 0x26200A

int SHGetFileInfo (const char *path, uint32_t attributes, void *info, uint32_t size, uint32_t flags)
{
    return 0;
}

void *ExtractIcon (void *instance, const char *file, uint32_t index)
{
    typedef int (*CreateBitmap) (int, int, int, int, void *, void **);
    void *gdiplus = dlopen ("libgdiplus.so.0", RTLD_LAZY);
    CreateBitmap create = gdiplus != NULL ? (CreateBitmap) dlsym (gdiplus, "GdipCreateBitmapFromScan0") : NULL;
    void *bitmap = NULL;
    if (create == NULL || create (16, 16, 0, PixelFormat32bppARGB, NULL, &bitmap) != 0)
        return NULL;
    return bitmap;
}
