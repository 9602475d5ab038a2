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
