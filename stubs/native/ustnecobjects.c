/* Stand-in for the host's EC objects library allocator (its operator new) and the C++ runtime's operator delete,
   as the GCS add-in's native glue calls them. The glue was built for a 32-bit host and keeps pointers in 32-bit
   slots, so blocks come from the low 2 GB of the address space. */
#define _GNU_SOURCE
#include <stddef.h>
#include <sys/mman.h>

#define EXPORT __attribute__((visibility("default")))
#define HEADER 16

EXPORT void *ecobjects_new (unsigned int size)
{
    static size_t next = 0x10000000;
    size_t total = (size_t) size + HEADER;
    char *block = MAP_FAILED;
    /* Ask for addresses below 2 GB, moving on past those taken. */
    while (next + total < 0x80000000u)
    {
        block = mmap ((void *) next, total, PROT_READ | PROT_WRITE, MAP_PRIVATE | MAP_ANONYMOUS, -1, 0);
        next += (total + 0xFFF) & ~(size_t) 0xFFF;
        if (block != MAP_FAILED && (size_t) block + total < 0x80000000u)
            break;
        if (block != MAP_FAILED)
            munmap (block, total);
        block = MAP_FAILED;
    }
    if (block == MAP_FAILED)
        return NULL;
    *(size_t *) block = total;
    return block + HEADER;
}

EXPORT void crt_delete (void *pointer)
{
    char *block;
    if (pointer == NULL)
        return;
    block = (char *) pointer - HEADER;
    munmap (block, *(size_t *) block);
}
