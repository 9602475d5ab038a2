/* Stand-in for the few kernel32.dll functions the parts call with no device open: closing a handle that is not an
   open file (nothing is open here, so it fails as the host system does) and the unhandled-exception filter
   (there is none to replace: the previous one is reported as none). */
#include <stdint.h>

int CloseHandle (void *handle)
{
    return 0;
}

void *SetUnhandledExceptionFilter (void *newFilter)
{
    return 0;
}

/* No Windows module is loaded in this process under its DLL name, so a named lookup finds none. */
void *GetModuleHandle (const char *moduleName)
{
    return 0;
}

/* Global memory: every block is fixed (GMEM_FIXED), so its handle is its address and locking gives the address back.
   GMEM_ZEROINIT (0x40) clears it. GlobalFree returns 0 on success. */
#include <stdlib.h>
#include <string.h>

void *GlobalAlloc (unsigned int flags, size_t bytes)
{
    void *block = malloc (bytes > 0 ? bytes : 1);
    if (block != 0 && (flags & 0x40) != 0) memset (block, 0, bytes);
    return block;
}

void *GlobalLock (void *hMem)
{
    return hMem;
}

int GlobalUnlock (void *hMem)
{
    return 0;
}

void *GlobalFree (void *hMem)
{
    free (hMem);
    return 0;
}

/* Critical sections: the caller's record (24 bytes or more) holds a pointer to a recursive mutex made here. */
#include <pthread.h>

void InitializeCriticalSection (void *section)
{
    pthread_mutexattr_t attributes;
    pthread_mutex_t *mutex = malloc (sizeof (pthread_mutex_t));
    pthread_mutexattr_init (&attributes);
    pthread_mutexattr_settype (&attributes, PTHREAD_MUTEX_RECURSIVE);
    pthread_mutex_init (mutex, &attributes);
    pthread_mutexattr_destroy (&attributes);
    *(pthread_mutex_t **) section = mutex;
}

void EnterCriticalSection (void *section) { pthread_mutex_lock (*(pthread_mutex_t **) section); }
void LeaveCriticalSection (void *section) { pthread_mutex_unlock (*(pthread_mutex_t **) section); }

void DeleteCriticalSection (void *section)
{
    pthread_mutex_t *mutex = *(pthread_mutex_t **) section;
    pthread_mutex_destroy (mutex);
    free (mutex);
}
